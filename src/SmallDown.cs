using UnityEngine;
using CreativeSpore.SmartColliders;

/// <summary>
/// Shrinks the big player form toward the small form's scale over transformationTime seconds once
/// the component is added; there is no start flag. At the end it swaps the active child objects and
/// removes itself.
/// </summary>
public class SmallDown : MonoBehaviour
{
    private float timer = 0;//计时器
    private float transformationTime = 1f;//完成变小过程所需要的时间
    [HideInInspector] public GameObject player_Small_Child;//player对象的玩家状态子对象
    [HideInInspector] public GameObject player_Big_Child;//player对象的玩家状态子对象
    Vector3 targetScale=new Vector3(0.18f,0.18f,1);//目标缩放
    void Start()
    {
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
        timer += Time.deltaTime;

        // Mathf.Clamp01 keeps the Slerp factor at or below 1; because the start is the current
        // scale each frame, the shrink speeds up toward the end.
        if (timer <= transformationTime)
        {
            if (player_Big_Child.activeInHierarchy)
            {
                //通过缩放player_Big_Child实现自然而然变小
                player_Big_Child.transform.localScale = Vector3.Slerp(player_Big_Child.transform.localScale, targetScale, Mathf.Clamp01(timer / transformationTime));

            }

        }

        else if (timer > transformationTime)
        {

            //Bug，渲染问题，不会在SlowDown的最后一帧进行渲染，会在下一帧进行渲染
            //所以不能及时隐藏player_Big_child对象
            player_Big_Child.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

            //隐藏player_Big_Child对象
            player_Big_Child.SetActive(false);
            //开启player_Small_Child对象
            player_Small_Child.SetActive(true);
            // Only this component is removed; the player object keeps running.
            Destroy(this);//销毁这个组件
        }

    }
}
