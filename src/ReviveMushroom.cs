/*
 * Runs an extra-life mushroom that rises out of its box with physics off, then turns into a solid
 * body once it has left the box. Touching the player plays a sound, adds one life through
 * ReviveMushroomManager and removes the mushroom.
 */
using System.Collections;
using UnityEngine;

public class ReviveMushroom : MonoBehaviour
{
    private Rigidbody2D m_Rigidbody2d;
    private CreativeSpore.SmartColliders.SmartRectCollider2D m_SmartRectCollider2d;
    private SpriteRenderer m_spriteRenderer;
    private void Awake()
    {
        m_Rigidbody2d = GetComponent<Rigidbody2D>();
        m_SmartRectCollider2d = GetComponent<CreativeSpore.SmartColliders.SmartRectCollider2D>();
        m_spriteRenderer = GetComponent<SpriteRenderer>();

        // The rigidbody is kinematic and the smart collider disabled while the mushroom rises, and
        // sorting order -1 draws it under sprites at order 0.
        m_Rigidbody2d.isKinematic = true;
        m_SmartRectCollider2d.enabled = false;
        m_spriteRenderer.sortingOrder = -1;
    }
    // Start is called before the first frame update
    void Start()
    {
        moveUp(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            SoundManager.instance.PlayOtherSound(SoundManager.instance.propAudio, SoundManager.instance.Prop_Life);
            ReviveMushroomManager.instance.AddReviveMushroom();
            Destroy(gameObject);
        }
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        // Physics and normal draw order come back only when it leaves an object tagged ReviveBox.
        if (coll.gameObject.tag == "ReviveBox")
        {
            m_Rigidbody2d.isKinematic = false;
            m_SmartRectCollider2d.enabled = true;
            m_spriteRenderer.sortingOrder = 0;
        }

    }
    private void moveUp(GameObject obj)//SpriteRenderer不是MonoBehaviour的子类，所以不能用
    {
        Hashtable table = new Hashtable();
        // Rises by 1.2 times its sprite height over 2 s; for example, a 1-unit sprite rises 1.2
        // units.
        table.Add("y", GetComponent<SpriteRenderer>().size.y*1.2f);
        table.Add("time", 2f);
        iTween.MoveAdd(obj, table);
    }
}
