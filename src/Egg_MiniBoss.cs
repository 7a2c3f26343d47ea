/*
 * A minion that faces the player's side at spawn, walks, and turns around when its right-side skin
 * rays report contact. It dies to a stomp from above, to any touch while the player is invincible,
 * or to a bullet. Dying freezes it, plays the Die animation and a smoke effect, and destroys it
 * after 1 s.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;


public class Egg_MiniBoss : MonoBehaviour
{
    public GameObject smokeEffect;
    /// <summary>
    /// Units per second. The sign of localScale.x supplies the direction.
    /// </summary>
    public float walkSpeed;
    public float thisDieReboundForce;

    private bool isDying = false;
    private GameObject player;
    private Rigidbody2D m_rigidbody2d;
    private Animator m_animator;
    private SmartRectCollider2D m_smartRectCollider2d;

    private void Awake()
    {
        m_rigidbody2d = GetComponent<Rigidbody2D>();
        m_animator = GetComponent<Animator>();
        m_smartRectCollider2d = GetComponent<SmartRectCollider2D>();
    }

    // Use this for initialization
    void Start()
    {
        m_animator.SetTrigger("Walk");
        player = GameObject.FindGameObjectWithTag("Player");
        // Set once at spawn to face the player. The walk never re-aims after that, only reverses
        // on contact.
        if (player.transform.position.x - transform.position.x > 0)
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
        else
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * -1, transform.localScale.y, transform.localScale.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDying)
        {
            if (m_smartRectCollider2d.SkinRightRayContacts.Contains(true))
            {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
            }
            // Moves in world space along x, signed by the current facing.
            transform.Translate(Vector3.right * walkSpeed * Time.deltaTime * Mathf.Sign(transform.localScale.x), Space.World);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // An invincible player kills the minion on any contact, before the stomp angle
            // matters.
            if (coll.gameObject.GetComponent<SmartPlatformController>().isInvincible)
            {
                Kill();
            }
            else
            {
                float bodyDirectionDotProduct = Vector2.Dot(transform.up, new Vector2(coll.gameObject.transform.position.x - transform.position.x, coll.gameObject.transform.position.y - transform.position.y).normalized);
                // Same 45° cone as the boss: a dot above about 0.707 means the player came from
                // above.
                if (bodyDirectionDotProduct > Mathf.Cos(45 * Mathf.Deg2Rad))
                {
                    coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(coll.gameObject.GetComponent<Rigidbody2D>().velocity.x, 0);
                    coll.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * thisDieReboundForce, ForceMode2D.Impulse);
                    Kill();
                }
                else if (!coll.gameObject.GetComponent<SmartPlatformController>().isStealth)
                {
                    coll.gameObject.GetComponent<SmartPlatformController>().Danger();
                }
            }
        }
        // A bullet kills the minion and is destroyed by the hit.
        if (coll.gameObject.tag == "Bullet")
        {
            Kill();
            Destroy(coll.gameObject);
        }
    }

    /// <summary>
    /// Public so that Egg_Boss.Kill can clear all its minions. The object is destroyed after 1 s;
    /// a minion already dying stays under miniBosses until then and is not killed again.
    /// </summary>
    public void Kill()
    {
        if (isDying)
        {
            return;
        }
        SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
        isDying = true;
        m_animator.SetTrigger("Die");
        m_rigidbody2d.gravityScale = 0;
        // Disabling every collider on this object and its children stops further trigger hits
        // during the second before destruction.
        foreach (Collider2D eachCollider in GetComponentsInChildren<Collider2D>())
        {
            eachCollider.enabled = false;
        }
        m_rigidbody2d.velocity = Vector2.zero;
        m_smartRectCollider2d.enabled = false;
        // Smoke appears at 0.6 s, before the object is destroyed at 1 s, and the smoke itself
        // lasts 2 s.
        Invoke("playDieEffect", 0.6f);
        Destroy(gameObject, 1f);
    }

    void playDieEffect()
    {
        Destroy(Instantiate(smokeEffect, transform.position, Quaternion.identity), 2f);
    }

    void OnWillRenderObject()
    {
    }
}
