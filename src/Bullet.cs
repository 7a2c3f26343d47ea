/*
 * Moves a projectile sideways in moveDirection while it spins. It bounces upward on ground contact
 * and is destroyed when it hits a wall or goes a frame without being rendered.
 */
using System.Collections;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [HideInInspector]public float moveDirection = 1.0f;
    private bool isRendering;
    private float lastTime;
    private float curtTime;

    public float horizontalSpeed;//x轴方向子弹运动的速度
    public float verticalSpeed;//跳出来的初始速度，随着震动数值增大
    public float rotateSpeed;//子弹旋转速度

    private bool isAddForce=true;//先让子弹自己跳起来
    private void Awake()
    {
        this.gameObject.tag = "Bullet";
    }
    void Start()
    {

    }

    void Update()
    {
        // curtTime changes only when OnWillRenderObject runs, which is when a camera draws the
        // bullet. If it hasn't changed since the last Update, nothing rendered it and the bullet
        // is destroyed.
        isRendering = (curtTime != lastTime);
        lastTime = curtTime;
        if (!isRendering)
        {
            Destroy(gameObject);
        }

        //子弹进行平移
        transform.Translate(Vector3.right * horizontalSpeed * moveDirection * Time.deltaTime);

        //子弹进行旋转
        transform.Rotate(Vector3.forward * rotateSpeed);

    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        //只让子弹自己跳一次
        if (isAddForce)
        {
            // The upward impulse is twice verticalSpeed and is applied at most once per 0.1 s
            // window, so contacts close together don't stack bounces.
            GetComponent<Rigidbody2D>().AddForce(Vector3.up * verticalSpeed * 2, ForceMode2D.Impulse);
        }
        isAddForce = false;
        StartCoroutine(setIsAddForceTrue());//0.1s后又可以Addforce
        //当子弹碰到墙壁时开始销毁
        if (coll.contacts[0].normal.x != 0)
        {
            Destroy(gameObject);
        }
    }
    IEnumerator setIsAddForceTrue()
    {
        yield return new WaitForSeconds(0.1f);
        isAddForce = true;
    }
    private void OnWillRenderObject()
    {
        curtTime = Time.time;
    }
}
