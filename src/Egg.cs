/*
 * Runs a simple walker enemy that faces the player once in Start, then moves straight at walkSpeed
 * by translating its transform and turns round on a wall contact. It only moves while rendered,
 * using the same timestamp test as the other enemies. The player kills it by stomping, by being
 * invincible, or with a bullet.
 */
using UnityEngine;


public class Egg : MonoBehaviour {

    public GameObject smokeEffect;

    public float walkSpeed;

    public float thisDieReboundForce;

    /// <summary>
    /// Starts true, though Update overwrites it on the first frame.
    /// </summary>
    bool isRendering = true;
    float lastTime;
    float curtTime;
    bool isDying;
    GameObject player;
    Rigidbody2D m_rigidbody2d;
    Animator m_animator;
    CreativeSpore.SmartColliders.SmartRectCollider2D m_smartRectCollider2d;
     private void Awake()
    {
        m_rigidbody2d = GetComponent<Rigidbody2D>();
        m_animator = GetComponent<Animator>();
        m_smartRectCollider2d = GetComponent<CreativeSpore.SmartColliders.SmartRectCollider2D>();
    }

    // Use this for initialization
    void Start () {
        m_animator.SetTrigger("Walk");
        player = GameObject.FindGameObjectWithTag("Player");
        if(player.transform.position.x-transform.position.x>0)
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
        else
        {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
	}
	
	// Update is called once per frame
	void Update () {
        isRendering = curtTime == lastTime ? false : true;
        lastTime = curtTime;
        if (!isDying&&isRendering)
        {
            if (m_smartRectCollider2d.SkinRightRayContacts.Contains(true))
            {
                // Negating the scale flips the facing; the Translate below reads the new sign in
                // the same frame.
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            // Translate bypasses the rigidbody, so it moves walkSpeed units per second toward the
            // facing side regardless of forces.
            transform.Translate(Vector3.right * walkSpeed * Time.deltaTime * Mathf.Sign(transform.localScale.x));

        }
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            if (coll.gameObject.GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().isInvincible)
            {
                Kill();
            }
            else if (Vector2.Dot(transform.up, new Vector2(coll.gameObject.transform.position.x - transform.position.x, coll.gameObject.transform.position.y - transform.position.y).normalized) > Mathf.Cos(45 * Mathf.Deg2Rad))
            {
                // The stomp test uses cos 45° ≈ 0.71, a narrower cone than the cow's 75°. A player
                // 30° off vertical gives 0.87 and counts; one at 60° gives 0.5 and takes damage
                // instead.
                coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(coll.gameObject.GetComponent<Rigidbody2D>().velocity.x, 0);
                coll.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * thisDieReboundForce, ForceMode2D.Impulse);
                Kill();
            }
            else
            {
                if (coll.gameObject.GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().isStealth == false)
                {
                    coll.gameObject.GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().Danger();
                }
            }
        }
        else
        {
            // Bullets kill it and are removed; other tags are ignored.
            if (coll.gameObject.tag == "Bullet")
            {
                Kill();
                Destroy(coll.gameObject);
            }
        }
    }

    public void Kill()
    {
        SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
        isDying = true;
        m_animator.SetTrigger("Die");

        // Freezes the body and turns off every collider so the dying egg cannot hit anything;
        // smoke appears at 0.6 s and the parent is destroyed at 1 s.
        m_rigidbody2d.gravityScale = 0;
        foreach (var item in this.GetComponentsInChildren<Collider2D>())
        {
            item.enabled = false;
        }
        m_rigidbody2d.velocity = Vector2.zero;
        m_smartRectCollider2d.enabled = false;

        Invoke("playDieEffect", 0.6f);
        Destroy(transform.parent.gameObject,1f);
    }
    void playDieEffect()
    {
        Destroy(Instantiate(smokeEffect, transform.position, Quaternion.identity), 2f);
    }
    private void OnWillRenderObject()
    {
        curtTime = Time.time;
    }
}
