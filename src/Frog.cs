/*
 * Controls a hopping enemy that lands facing the player and jumps toward them. While alive, Update
 * counts Timer and fires the Jumping trigger every timeInterval seconds. jump moves it sideways
 * with an iTween tween and upward with an impulse. Landing is recognised once isStopItween is set,
 * which stops the tween and restarts the count. Player, bullet and death handling follow the same
 * pattern as the other enemies, with a 45° stomp cone.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;


public class Frog : MonoBehaviour {
    bool isRendering;
    float lastTime;
    float curtTime;
    float Timer;
    public float attackDistance;
    float frog_PlayerDistance;
    public float jumpSpeed = 5f;
    public float timeInterval = 1.5f;

    bool isStopItween;
    bool isDying;
    [HideInInspector]
    public bool isCheckIsRender = true;
    public GameObject smokeEffect;
    Rigidbody2D m_rigidbody2d;
    CreativeSpore.SmartColliders.SmartRectCollider2D m_smartRectCollider2d;
    [HideInInspector]
    public GameObject player;
    Animator m_Animator;
    public float thisDieReboundForce;
    private void Awake()
    {
        m_rigidbody2d = GetComponent<Rigidbody2D>();
        m_smartRectCollider2d = GetComponent<CreativeSpore.SmartColliders.SmartRectCollider2D>();
        m_Animator = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        isRendering = curtTime == lastTime ? false : true;
        lastTime = curtTime;
        if (!isDying)
        {
            // A wall ahead stops the sideways tween; the jump impulse and gravity still carry it
            // up and down.
            if (m_smartRectCollider2d.SkinRightRayContacts.Contains(true))
            {
                iTween.Stop(gameObject);
            }
            if (m_smartRectCollider2d.SkinBottomRayContacts.Contains(true))
            {
                // Turns to face the player whenever it stands on ground; equal x keeps the current
                // facing.
                if (transform.position.x - player.transform.position.x > 0)
                {
                    transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, 1);
                }
                else if (transform.position.x - player.transform.position.x < 0)
                {
                    transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, 1);
                }
                // isStopItween is only set 0.1 s after takeoff, so the ground contact at the
                // moment of jumping is not taken as a landing.
                if (isStopItween)
                {
                    m_Animator.SetTrigger("Landing");
                    iTween.Stop(gameObject);
                    Timer = 0;
                    isStopItween = false;
                    isCheckIsRender = true;
                }
            }
            // Timer restarts at touchdown, so with timeInterval 1.5 the next Jumping trigger comes
            // about 1.5 s after landing, or mid-air if a flight lasts longer.
            if (Timer > timeInterval)
            {
                m_Animator.SetTrigger("Jumping");
                Timer = 0;
                return;
            }
            else
            {
                Timer += Time.deltaTime;
            }
        }
        else
        {
            Timer = 0;
        }
    }

    void OnSmartTriggerStay2D(CreativeSpore.SmartColliders.SmartContactPoint smartContactPoint)
    {
    }

	void OnTriggerEnter2D(Collider2D coll)
	{

        if (coll.gameObject.tag == "Player")
        {
            float angle = Vector2.Dot(transform.up, new Vector2(coll.gameObject.transform.position.x - transform.position.x, coll.gameObject.transform.position.y - transform.position.y).normalized);
            if (coll.gameObject.GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().isInvincible)
            {
                Kill();
            }
            else if (angle > Mathf.Cos(45 * Mathf.Deg2Rad))
            {
                // Clearing vertical speed before the upward impulse gives every stomp the same
                // bounce.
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
            if (coll.gameObject.tag == "Bullet")
            {
                Kill();
                Destroy(coll.gameObject);
            }
        }
	}
    private void OnWillRenderObject()
    {
        curtTime = Time.time;
    }
    void Kill()
    {
        isDying = true;
        SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
        iTween.Stop(gameObject);
        m_Animator.SetTrigger("Dying");
        // Holds the body still with colliders off for the Dying animation; smoke appears at 0.5 s
        // and the parent is removed at 1 s.
        m_rigidbody2d.gravityScale = 0;
        foreach (var item in this.GetComponentsInChildren<Collider2D>())
        {
            item.enabled = false;
        }
        m_smartRectCollider2d.enabled = false;
        m_rigidbody2d.velocity = Vector2.zero;

       Invoke("playDieEffect", 0.5f);
        Destroy(transform.parent.gameObject,1f);
    }
    void playDieEffect()
    {
        Destroy(Instantiate(smokeEffect, transform.position, Quaternion.identity), 2f);
    }
    void jump()
    {
        if (!isDying)
        {
            Hashtable hash = new Hashtable();
            float offsetX = 0;
            //当距离小于攻击距离时，青蛙才会跳到玩家的位置
            if (Vector2.Distance(transform.position, player.transform.position) <= attackDistance)
            {
                // In range it jumps exactly the horizontal gap, toward the facing set while
                // grounded. A player 2 units left with attackDistance 3 gives offsetX -2; a player
                // 5 units left gives -3.
                frog_PlayerDistance = Mathf.Abs(transform.position.x - player.transform.position.x);
                offsetX = frog_PlayerDistance * (transform.localScale.x > 0 ? 1 : -1);
            }
            else
            {
                offsetX = attackDistance * ((transform.localScale.x > 0 ? 1 : -1));
            }
            hash.Add("x", offsetX);
            hash.Add("time", 0.7f);
            hash.Add("EaseType", iTween.EaseType.linear);
            // iTween supplies the horizontal motion over 0.7 s, while the impulse below supplies
            // the rise and gravity the fall.
            iTween.MoveAdd(gameObject, hash);
            m_rigidbody2d.AddForce(transform.up * jumpSpeed, ForceMode2D.Impulse);
            isCheckIsRender = false;
            Invoke("SetIsStopItweenTrue", 0.1f);
        }
    }
    void SetIsStopItweenTrue()
    {
        isStopItween = true;
    }
}
