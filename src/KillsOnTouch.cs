/*
 * Kills an object tagged "Player" as soon as it enters this trigger, through its
 * SmartPlatformController.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;

public class KillsOnTouch : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            coll.gameObject.GetComponent<SmartPlatformController>().Kill();
        }
    }
}
