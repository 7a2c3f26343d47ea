/*
 * Runs a growth mushroom that plays its appear animation, then walks along the ground in the Run
 * state and turns around on a side contact. It is destroyed after disAppearTime seconds
 * off-screen. A small player touching it starts growing; a big player only gets the sound, and the
 * mushroom goes in both cases.
 */
using UnityEngine;

public class Mushroom : MonoBehaviour
{
    private bool isRendering;
    private float lastTime;
    private float curtTime;
    private float Timer=0;//计时器
    public float disAppearTime=5;//5s后消失

    public float walkSpeed;//沿水平方向运动的速度

    private Rigidbody2D m_rigidbody2d;
    private Animator m_animator;
    private CreativeSpore.SmartColliders.SmartRectCollider2D m_smartRectCollider2d;
    void Awake()
    {
        m_rigidbody2d = this.GetComponent<Rigidbody2D>();
        m_animator = this.GetComponent<Animator>();
        m_smartRectCollider2d = GetComponent<CreativeSpore.SmartColliders.SmartRectCollider2D>();
        this.gameObject.tag = "Mushroom";
    }
    void Start()
    {
        m_animator.SetTrigger("Appear");

    }

    void Update()
    {
        

        // curtTime changes only in OnWillRenderObject; any frame it was drawn resets the timer, so
        // only a continuous 5 s off-screen removes it.
        isRendering = (curtTime != lastTime);
        lastTime = curtTime;
        if (isRendering)
        {
            Timer = 0;
        }
        else
        {
            Timer += Time.deltaTime;
        }
        
        if (Timer > disAppearTime)
        {//若计时器超过时间限制，则摧毁此物体
            Destroy(gameObject);
        }

        if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
        {
            // Any hit reported by the collider's right-side skin rays flips the sprite by negating
            // the x scale.
            if (m_smartRectCollider2d.SkinRightRayContacts.Contains(true))
            {
                transform.localScale=new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            // Mathf.Sign of the x scale sets the walking direction, so flipping the scale reverses
            // the movement too.
            transform.Translate(Vector3.right * walkSpeed * Time.deltaTime * Mathf.Sign(transform.localScale.x));
        }

        
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            SoundManager.instance.PlayOtherSound(SoundManager.instance.propAudio, SoundManager.instance.Player_StateLevelUp);
            foreach (Transform child in coll.gameObject.transform)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    if (child.gameObject.tag == "Player_Small")
                    {
                        // The GrowUp component is added with growing switched on, so the change
                        // starts on its next Update.
                        coll.gameObject.AddComponent<GrowUp>().isGrowUp=true;
                    }
                }
            }
            Destroy(gameObject);
        }
    }
    private void OnWillRenderObject()
    {
        curtTime = Time.time;

    }
}
