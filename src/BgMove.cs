/*
 * Slides the object along its own right axis at one world unit per second.
 */
using UnityEngine;

public class BgMove : MonoBehaviour
{
    void Start()
    {
        
    }

    
    void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime);
    }
}
