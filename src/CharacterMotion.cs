/*
 * Each frame, turns the character to face its horizontal input: y 180 for negative input, 0 for
 * positive, and unchanged at zero. It also sends the input's magnitude to the Animator's "Forward"
 * parameter.
 */
using UnityEngine;

public class CharacterMotion : MonoBehaviour
{
    private Animator animator;

    private void Start()
    {
        animator=GetComponent<Animator>();
    }

    private void Update()
    {
        float x=Input.GetAxis("Horizontal");
        Vector3 euler=transform.localEulerAngles;
        if(x<0.0f)
        {
            euler.y=180.0f;
        }
        else if(x>0.0f)
        {
            euler.y=0.0f;
        }
        transform.localRotation=Quaternion.Euler(euler);
        animator.SetFloat("Forward",Mathf.Abs(x));
    }
}
