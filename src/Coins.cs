/*
 * Sets up coins. Every coin starts as a kinematic trigger, so it is untouched by physics.
 * UseRigidbody coins also start at zero scale in Awake, then in Start become dynamic solid bodies
 * with gravity 2, grow to full size over 1.5 s, and burst out in a random direction. Other coin
 * types stay kinematic triggers.
 */
using System.Collections;
using UnityEngine;
using CreativeSpore.SmartColliders;

public class Coins : MonoBehaviour
{
    public CoinsType coinsType;//小金币的类型
    Rigidbody2D m_rigidbody2d;
    CircleCollider2D m_circleCollider2d;
    private void Awake()
    {
        m_rigidbody2d = GetComponent<Rigidbody2D>();
        m_circleCollider2d = GetComponent<CircleCollider2D>();

        //设置rigidbody的类型为 在人为打表之前不受物理影响的类型
        m_rigidbody2d.bodyType = RigidbodyType2D.Kinematic;
        m_circleCollider2d.isTrigger = true;//设置一开始的碰撞为trigger类型

        if (coinsType == CoinsType.UseRigidbody)//如果是金币在一开始生成
        {
            transform.localScale = new Vector3(0, 0, 0);//初始缩放为0
        }
    }
    void Start()
    {

        if (coinsType == CoinsType.UseRigidbody)
        {
            m_rigidbody2d.bodyType = RigidbodyType2D.Dynamic;//开始游戏时的金币，应该受物理影响，落到地上
            m_circleCollider2d.isTrigger = false;//开始游戏时的金币，应该有碰撞体
            m_rigidbody2d.gravityScale = 2;// 开始游戏时的金币，应该有重力
        }
        if (coinsType == CoinsType.UseRigidbody)
        {
            Larger();//放大金币
            coinAddForce();//金币随机方向冒出
        }
        
    }
    private void coinAddForce()
    {
        //通过金币的向量×冲量实现金币跳动效果
        float xAxis = Random.Range(-1f, 1f);
        // Redraws until |x| is between 0.15 and 1, so coins never shoot out nearly straight up.
        while (!(xAxis >= 0.15f && xAxis <= 1f || xAxis >= -1 && xAxis <= -0.15f))
        {
            xAxis = Random.Range(-1f, 1f);
        }

        float yAxis = Random.Range(0.2f, 1.5f);
        // Normalising makes the direction unit length, so only number sets the impulse strength;
        // for example, (0.5, 0.5) becomes about (0.707, 0.707), and number 8 then gives an impulse
        // of about (5.66, 5.66).
        Vector2 dirction = new Vector2(xAxis, yAxis).normalized;//该向量/该向量的模

        // The impulse strength is drawn at random between 7 and 10.
        float number = Random.Range(7f, 10f);//用于往这个向量施加冲量，产生力
        m_rigidbody2d.AddForce(dirction * number, ForceMode2D.Impulse);

    }

    void Update()
    {
        
    }
    private void moveUp(GameObject obj)//SpriteRenderer不是MonoBehaviour的子类，所以不能用
    {
        Hashtable table = new Hashtable();
        table.Add("y", GetComponent<SpriteRenderer>().size.y);
        table.Add("time", 1f);
        iTween.MoveAdd(obj, table);
    }
    private void OnDisable()
    {
        
    }
    private void OnDestroy()
    {
        
    }
    private void Larger()
    {
        Hashtable table = new Hashtable();
        table.Add("scale", new Vector3(1, 1, 1));
        table.Add("time", 1.5f);
        iTween.ScaleTo(gameObject, table);

    }
}
