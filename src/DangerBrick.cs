using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Platform that collapses 1 s after the player stands on it.
/// </summary>
public class DangerBrick : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnSmartCollisionStay2D(CreativeSpore.SmartColliders.SmartCollision2D collision)
    {
        // transform.up, opposite to Brick, so only contact from above counts. This runs on every
        // stay frame and so starts a new coroutine each frame; the earliest one destroys the
        // platform.
        if (collision.collider.tag == "Player" && Vector2.Dot(transform.up, collision.contacts[0].normal) > CreativeSpore.SmartColliders.SmartRectCollider2D.k_OneSideSlopeNormThreshold)
        {
            StartCoroutine(DestroyThis());
        }
    }
    IEnumerator DestroyThis()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
