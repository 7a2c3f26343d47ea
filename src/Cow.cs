/*
 * Drives a ground enemy that walks, turns at walls and ledges, and charges the player. Update acts
 * only while a camera has drawn it since the last frame: OnWillRenderObject stamps curtTime and
 * Update compares it with lastTime. A charge is an iTween move started by Rush. Its update
 * callback keeps attackTimer at zero and lets it break bricks, and its completion, or a wall hit,
 * calls setState to return to walking. Player, bullet and brick contacts arrive through
 * OnTriggerEnter2D, and Kill freezes the body and destroys the parent object a second later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cow : MonoBehaviour {

    public float walkSpeed = 0.1f;
    bool isRendering;
    float lastTime;
    float curtTime;
    bool isDying;
    bool isAttack;
    public float attackDistance;
    private float attackTimeInterval = 1f;
    float attackTimer;
    public float moveDistance;
    bool isChangeDirection = true;
    public float thisDieReboundForce;
    Animator m_animator;
    CreativeSpore.SmartColliders.SmartRectCollider2D m_smartRectCollider2d;
    Rigidbody2D m_rigidbody2d;
    float m_turnTimer;

    [HideInInspector]
    public GameObject player;


    public GameObject smokeEffect;
    bool isCollisionBrick;
    private void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_smartRectCollider2d = GetComponent<CreativeSpore.SmartColliders.SmartRectCollider2D>();
        m_rigidbody2d = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        m_animator.SetTrigger("Walk");
    }

    void Update()
    {

        // curtTime only changes when this object is rendered, so equal stamps mean it stayed off
        // screen since the previous Update.
        isRendering = curtTime == lastTime ? false : true;
        lastTime = curtTime;
        if (!isDying&&isRendering)
        {
            if (m_turnTimer > 0)
            {
                m_turnTimer -= Time.deltaTime;
            }
            // Running into a wall cancels a charge and returns to the walk state.
            if (m_smartRectCollider2d.SkinRightRayContacts.Contains(true))
            {
                iTween.Stop(gameObject);
                setState();

            }
            //这是让角色碰到墙壁后可以换方向走。
            if (isChangeDirection)
            {
                if (m_smartRectCollider2d.SkinBottomRayContacts.Contains(true))
                {

                    if (m_turnTimer <= 0)
                    {
                        // Keeps going only while the middle bottom ray touches ground and no wall
                        // is ahead. A ledge or a wall flips the facing, and the 0.7 s turn timer
                        // stops it flipping straight back.
                        if (m_smartRectCollider2d.SkinBottomRayContacts[1] && !m_smartRectCollider2d.SkinRightRayContacts.Contains(true))
                        {
                            //do nothing
                        }
                        else
                        {
                            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                            m_turnTimer = 0.7f;
                        }
                    }
                }
            }
            if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
            {
                // Adds a small impulse every walk frame toward the facing side, scaled by
                // deltaTime so the push per second does not depend on frame rate.
                m_rigidbody2d.AddForce(transform.localScale.x > 0 ? transform.right * walkSpeed * Time.deltaTime : -transform.right * walkSpeed * Time.deltaTime, ForceMode2D.Impulse);
            }
            //攻击角色
            if (Vector2.Distance(transform.position, player.transform.position) <= attackDistance && player.GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().IsGrounded && Mathf.Abs(transform.position.y - player.transform.position.y) < 0.7f)
            {
                // Player must be in range, grounded and within 0.7 units vertically; attackTimer
                // grows only while all three hold and keeps its value when they stop holding.
                attackTimer += Time.deltaTime;
                if (isChangeDirection)
                {
                    if (player.transform.position.x - transform.position.x > 0)
                    {
                        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                    }
                    else
                    {
                        transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                    }
                }
                if (attackTimer > attackTimeInterval)
                {
                    m_animator.SetTrigger("Aggro");
                    Rush(transform.localScale.x);
                    // Turning is locked until setState runs, so the charge keeps its direction.
                    isChangeDirection = false;
                    attackTimer = 0;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            // Dot of transform.up with the unit direction to the player is 1 straight above and 0
            // level beside. Above cos 75° ≈ 0.26 counts as a stomp, so a player 45° above (0.71)
            // kills the cow, while one level beside (0) takes damage.
            float angle = Vector2.Dot(transform.up, new Vector2(coll.transform.position.x - transform.position.x, coll.transform.position.y - transform.position.y).normalized);
            if (coll.gameObject.GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().isInvincible)
            {
                Kill();
            }
            else if (angle > Mathf.Cos(75 * Mathf.Deg2Rad))
            {
                // Clearing the player's vertical speed first makes the bounce the same whatever
                // the fall speed.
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
        if (coll.tag == "Brick")
        {
            // Bricks break only during a charge, while isCollisionBrick is set.
            if (coll.gameObject.GetComponent<Brick>().brickType == BrickType.CanDestroy && isCollisionBrick)
            {
                SoundManager.instance.PlayOtherSound(SoundManager.instance.boxAudio, SoundManager.instance.BoxFracture);
                Destroy(coll.gameObject);
            }
        }
        if (coll.gameObject.tag == "Bullet")
        {
            Kill();
            Destroy(coll.gameObject);
        }
    }
    void Kill()
    {
        SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
        isDying = true;
        iTween.Stop(gameObject);

        m_animator.SetTrigger("Die");

        // Zero gravity, disabled colliders and zero velocity hold the body in place while Die
        // plays; smoke appears at 0.8 s and the parent object is destroyed at 1 s.
        m_rigidbody2d.gravityScale = 0;
        foreach (var item in this.GetComponentsInChildren<Collider2D>())
        {
            item.enabled = false;
        }
        m_smartRectCollider2d.enabled = false;
        m_rigidbody2d.velocity = Vector2.zero;

        Invoke("playEffect", 0.8f);
        Destroy(transform.parent.gameObject, 1f);
    }

    void playEffect()
    {
        Destroy(Instantiate(smokeEffect, transform.position, Quaternion.identity), 2f);
    }

    void Rush(float direction)
    {
        Hashtable hash = new Hashtable();
        // Moves by moveDistance toward the facing sign after a 0.5 s wind-up, over 1.5 s.
        hash.Add("x", Mathf.Sign(direction) * moveDistance);
        hash.Add("delay", 0.5f);
        hash.Add("time", 1.5f);
        hash.Add("EaseType", iTween.EaseType.easeOutQuad);
        hash.Add("oncomplete", "setState");
        hash.Add("oncompletetarget", gameObject);
        hash.Add("onupdate", "setAttackTimer");
        hash.Add("onupdatetarget", gameObject);
        iTween.MoveAdd(gameObject, hash);
    }
    void setState()
    {
        m_animator.SetTrigger("Walk");
        isChangeDirection = true;
        attackTimer = 0;
        isCollisionBrick = false;
    }
    void setAttackTimer()
    {
        attackTimer = 0;
        isCollisionBrick = true;
    }
    private void OnWillRenderObject()
    {
        curtTime = Time.time;
    }
}
