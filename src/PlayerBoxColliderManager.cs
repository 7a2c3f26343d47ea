/*
 * Lives on a child of the player that carries a trigger BoxCollider2D. It resizes that collider to
 * the active body form, and kills the player when the trigger meets a KillPlayerCollider.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;

public class PlayerBoxColliderManager : MonoBehaviour {



    private void Awake()
    {


    }

    /// <summary>
    /// 设置：玻珠碰撞盒大小为人物碰撞盒大小
    /// </summary>
    public void SetBoxColliderSize(GameObject Player,BoxCollider2D m_BoxCollider2d)
    {
        // If no child is active with a form tag the collider keeps its old size; if several are,
        // the last one in child order wins.
        foreach (Transform child in Player.transform)
        {
            if (child.gameObject.activeInHierarchy)
            {
                if (child.gameObject.tag == Tags.Player_Big)
                {
                    m_BoxCollider2d.offset = new Vector2(0.002515554f, 0.6986618f);
                    m_BoxCollider2d.size = new Vector2(0.3054023f, 1.309223f);
                }
                else if (child.gameObject.tag == Tags.Player_Small)
                {
                    m_BoxCollider2d.offset = new Vector2(-0.01368693f, 0.4252863f);
                    m_BoxCollider2d.size = new Vector2(0.290499f, 0.7052612f);
                }
            }
        }
    }

    private void Start()
    {


    }




    private void Update()
    {

    }




    /// <summary> 
    /// 碰撞进入
    /// </summary> 
    /// <param name="coll">碰撞</param>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == Tags.KillPlayerCollider)
        {
            // The parent must carry a SmartPlatformController.
            transform.parent.gameObject.GetComponent<SmartPlatformController>().Kill();
        }
    }
}
