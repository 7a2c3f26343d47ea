/*
 * Drives a brick the player can push sideways. Awake locks its vertical movement and rotation, and
 * Start sets its physics; after one second the vertical lock is released so gravity, scaled by
 * four, applies. Each frame the stay message records the touching player and slides the brick
 * while a grounded player presses into its side. Update then stops the brick if that player's feet
 * touch nothing.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using CreativeSpore.SmartColliders;

public class PushBrick : MonoBehaviour {

    Rigidbody2D m_rigidbody2d;

    GameObject Player;

    bool isCanPush;

    private void Awake()
    {
 
        m_rigidbody2d = GetComponent<Rigidbody2D>();
        m_rigidbody2d.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;

        //如果有可碰撞子物体
        if (transform.childCount > 0)
        {
            foreach (Transform obj in transform)
            {
                // Every child must carry a Collider2D; taking it out of the composite lets it
                // collide with its own shape.
                obj.GetComponent<Collider2D>().usedByComposite = false;
            }
        }

    }



    private void Start ()
    {
        m_rigidbody2d.mass = 1;
        m_rigidbody2d.drag = 0;
        m_rigidbody2d.angularDrag = 0;
        m_rigidbody2d.gravityScale = 4;

        StartCoroutine(SetFreezePositionYTrue());
    }

    IEnumerator SetFreezePositionYTrue()
    {
        yield return new WaitForSeconds(1f);
        m_rigidbody2d.constraints = RigidbodyConstraints2D.FreezeRotation;
    }

	private void Update ()
    {
        // True while any left or right key or on-screen button is held.
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) || ETCInput.GetButton("Right") || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) || ETCInput.GetButton("Left"))
        {
            isCanPush = true;
        }
        else
        {
            isCanPush = false;
        }

        // When none of the bottom skin rays of the player touching the brick touch anything, the
        // brick is stopped. A player jumping or falling off never drags it along. The touch is
        // forgotten each frame; the stay message sets it again while it lasts.
        if (Player != null && !Player.GetComponent<SmartPlatformCollider>().SkinBottomRayContacts.Contains(true))
        {
            m_rigidbody2d.velocity = Vector2.zero;
        }
        Player = null;
    }




    private void OnSmartCollisionStay2D(SmartCollision2D collision)
    {
        if (collision.gameObject.tag == Tags.player)
        {
            Player = collision.gameObject;

            // Any vertical component in the normal, even a small one, ends handling here, after
            // the player has been recorded for Update.
            if (collision.contacts[0].normal.y != 0)
            {
                return;
            }

            if (collision.gameObject.GetComponent<SmartPlatformController>().IsGrounded)
            {
                if (collision.gameObject.GetComponent<SmartPlatformController>().horizontalCoefficient > 0 && collision.contacts[0].normal.x != 0 && collision.contacts[0].normal.y != 1 && Player.GetComponent<SmartPlatformCollider>().SkinBottomRayContacts.Contains(true))
                {
                    // The brick moves along its own right axis, signed by the player's facing, at
                    // 2 × 1.84 = 3.68 units per second, e.g. about 0.061 units in a 60 fps frame.
                    transform.Translate(Vector2.right * Mathf.Sign(collision.gameObject.transform.localScale.x) * Time.deltaTime * 2 *1.84f);
                }
            }
        }
    }






}
