/*
 * Keeps this object at the target's position plus a fixed offset, after other updates have run and
 * in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    private void LateUpdate()
    {
        if(target)
        {
            transform.position=target.position+offset;
        }
    }
}
