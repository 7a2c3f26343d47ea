/*
 * Drives a crawling enemy that moves only while a camera renders it and follows surface edges by
 * turning its own frame. Each frame it presses along its local down axis, and in the first 60% of
 * each Walk cycle it steps along its local right axis. When some bottom rays touch ground but the
 * ray at index 1 does not, it rotates 90 degrees and waits before it can turn again. It hurts a
 * player who is not invincible. A bullet or an invincible player kills it, and its parent object
 * is removed a second later.
 */
using CreativeSpore.SmartColliders;
using UnityEngine;

public class Worm : MonoBehaviour
{
    private bool isRendering = false;
    private float lastTime;
    private float curtTime;

    public float walkSpeed;

    public GameObject smokeEffect;

    private Animator m_animator;
    private SmartRectCollider2D m_smartRectCollider2d;
    private BoxCollider2D m_boxCollider2d;

    private float turnTimer;

    private bool isDying;

    private void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_smartRectCollider2d = GetComponent<SmartRectCollider2D>();
        m_boxCollider2d = GetComponent<BoxCollider2D>();
    }
    // Start is called before the first frame update
    void Start()
    {
        m_animator.SetTrigger("Walk");
    }

    // Update is called once per frame
    void Update()
    {
        // curtTime changes only if OnWillRenderObject ran since the last Update, so an off-screen
        // worm freezes in place.
        isRendering = curtTime == lastTime ? false : true;
        lastTime = curtTime;

        if (!isDying && isRendering)
        {
            transform.Translate(-Vector3.up * walkSpeed * 0.5f * Time.deltaTime, Space.Self);

            if (turnTimer > 0)
            {
                turnTimer -= Time.deltaTime;
            }
            // Example: bottom contacts [true, false, false] trigger a turn, while [false, false,
            // false] do not, because the worm is touching nothing.
            if (turnTimer <= 0 && m_smartRectCollider2d.SkinBottomRayContacts.Contains(true) && !m_smartRectCollider2d.SkinBottomRayContacts[1])
            {

                // Turning 90 degrees about z also turns the local down and right axes, so the
                // worm's movement follows the new surface.
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z - 90);
                m_animator.SetTrigger("Crouch");
                // The cooldown only counts down on visible, living frames, so the next turn needs
                // a second of such frames.
                turnTimer = 1f;
            }

            if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
            {
                // normalizedTime % 1 is the position within the current loop, so forward motion
                // comes in bursts during the first 60% of each cycle.
                if (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 <= 0.6)
                {
                    transform.Translate(Vector3.right * walkSpeed * Time.deltaTime, Space.Self);
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            if (coll.gameObject.GetComponent<SmartPlatformController>().isInvincible)
            {
                Kill();
            }
            else
            {
                coll.gameObject.GetComponent<SmartPlatformController>().Danger();
            }
        }
        if (coll.gameObject.tag == "Bullet")
        {
            Kill();
            // The bullet is destroyed along with the kill.
            Destroy(coll.gameObject);
        }
    }

    private void Kill()
    {
        isDying = true;
        SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
        m_animator.SetTrigger("Die");
        // Turning off both colliders stops further triggers and platform contacts during the death
        // animation.
        GetComponent<Collider2D>().enabled = false;
        m_smartRectCollider2d.enabled = false;
        Invoke("playEffect", 0.5f);
        // The parent is destroyed, so the worm must have one. The smoke at 0.5 seconds fires
        // before that happens.
        Destroy(transform.parent.gameObject, 1f);
    }

    private void playEffect()
    {
        var effect = Instantiate(smokeEffect, transform.position, Quaternion.identity);
        // The smoke instance removes itself after two seconds.
        Destroy(effect, 2);
    }

    private void OnWillRenderObject()
    {
        curtTime = Time.time;
    }
}
