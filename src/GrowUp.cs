using UnityEngine;
using CreativeSpore.SmartColliders;

/// <summary>
/// Turns the small player form into the big form over transformationTime seconds. It is added at
/// runtime with isGrowUp set, and it freezes movement and gravity during the change, then restores
/// them. When done, it swaps the active child objects and removes itself.
/// </summary>
public class GrowUp:MonoBehaviour
{
    [HideInInspector]public bool isGrowUp=false;//控制是不是开启了变大的开关
    /// <summary>
    /// The scale the small child is pulled toward while growing.
    /// </summary>
    private Vector3 targetScale = new Vector3(0.3f, 0.3f, 1);//目标缩放
    private float timer=0;//计时器
    private float transformationTime = 1f;//完成变大过程所需要的时间
    [HideInInspector] public GameObject player_Small_Child;//player对象的玩家状态子对象
    [HideInInspector] public GameObject player_Big_Child;//player对象的玩家状态子对象
    /// <summary>
    /// Saved in Start so the player's gravity can be restored after it is set to zero during the
    /// change.
    /// </summary>
    private float m_gravity;//player原来的重力值

    void Start()
    {
        
        // Start runs before the first Update, so the gravity and both child references are set
        // before the timer runs.
        m_gravity = GetComponent<Rigidbody2D>().gravityScale;//获取原来的重力值
        foreach (Transform child in transform)
        {
            if (child.gameObject.tag == "Player_Small")
            {
                player_Small_Child = child.gameObject;
            }
            //获取两个子对象
            if (child.gameObject.tag.Equals("Player_Big"))
            {
                player_Big_Child = child.gameObject;
            }
        }
    }

    void Update()
    {

        if (isGrowUp)
        {
            timer += Time.deltaTime;

            if (timer <= transformationTime)
            {
                GetComponent<SmartPlatformController>().isMove = false;//禁止玩家移动
                GetComponent<Rigidbody2D>().gravityScale = 0;//清空玩家重力

                if (player_Small_Child.activeInHierarchy)
                {
                    //通过缩放player_Small_Child实现自然而然为变大
                    player_Small_Child.transform.localScale = Vector3.Slerp(player_Small_Child.transform.localScale, targetScale, timer / transformationTime);


                }


            }
            else if (timer > transformationTime)
            {

                GetComponent<Rigidbody2D>().gravityScale = m_gravity;//恢复玩家重力
                GetComponent<SmartPlatformController>().isMove = true;//恢复玩家移动

                if (player_Small_Child.activeInHierarchy)
                {
                    //！！！！注意：这是完成自然而然变大的最后一帧一定要做的事情
                    player_Small_Child.transform.localScale = new Vector3(0.18f, 0.18f, 1);
                }

                //隐藏player_Small_Child对象
                player_Small_Child.SetActive(false);
                //开启player_Big_child变大的物体
                player_Big_Child.SetActive(true);


                // Removing only this component ends the per-frame updates; the player object
                // stays.
                Destroy(this);//销毁这个组件

            }
        }

    }
}
