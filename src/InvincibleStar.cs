/*
 * Runs a star pickup that rises out of its box as a kinematic trigger drawn behind other sprites,
 * then turns into a solid falling body once it has left the box. Its first collision pushes it
 * sideways, and it disappears after disAppearTime seconds spent off-screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InvincibleStar : MonoBehaviour
{
    public float disAppearTime = 5;//s后消失
    private bool isRendering;//是否渲染
    private float lastTime;
    private float curtTime;
    private float Timer = 0;//计时器
    public float horizontalSpeed;//水平方向运动的速度

    private bool isAddForce = true;//一开始给星星一个力

    private Rigidbody2D m_rigidbody2d;
    private SpriteRenderer m_spriteRenderer;
    private PolygonCollider2D m_polygonCollider2d;

    private void Awake()
    {
        m_rigidbody2d = GetComponent<Rigidbody2D>();
        m_spriteRenderer = GetComponent<SpriteRenderer>();
        m_polygonCollider2d = GetComponent<PolygonCollider2D>();

        m_rigidbody2d.isKinematic = true;
        m_polygonCollider2d.isTrigger = true;
        m_spriteRenderer.sortingOrder = -1;
    }
    void Start()
    {
        moveUp(this.gameObject);
    }

    void Update()
    {
        // Rendering is detected by comparing curtTime, which only OnWillRenderObject updates,
        // across Updates. Any rendered frame resets the off-screen timer, so only a continuous 5 s
        // out of view destroys the star.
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
        
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (isAddForce)
        {
            // A single sideways impulse of horizontalSpeed, given on the first collision only.
            m_rigidbody2d.AddForce(Vector2.right * horizontalSpeed,ForceMode2D.Impulse);
        }
        isAddForce = false;

   
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        //当特效离开盒子时，让特效受重力影响掉落到地上
        if (coll.gameObject.tag == "InvincibleBox")
        {
            StartCoroutine(restorePhysics());
           
        }
    }
    IEnumerator restorePhysics()
    {
        // Physics comes back at the end of the frame, not inside the trigger callback.
        yield return new WaitForEndOfFrame();
        m_rigidbody2d.isKinematic = false;
        m_polygonCollider2d.isTrigger = false;
        m_spriteRenderer.sortingOrder = 0;
    }
    private void moveUp(GameObject obj)//SpriteRenderer不是MonoBehaviour的子类，所以不能用
    {
        Hashtable table = new Hashtable();
        table.Add("y", 1f);
        table.Add("time", 2f);
        // Rises 1 unit over 2 s.
        iTween.MoveAdd(obj, table);
    }
    private void OnWillRenderObject()
    {
        curtTime = Time.time;
    }

}
