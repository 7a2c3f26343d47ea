/*
 * Runs a power-up that first rises out of its box with physics off, then becomes a normal body
 * once it has left the box. A player touching it gains shooting, and a small player also starts
 * growing.
 */
using System.Collections;
using UnityEngine;
using CreativeSpore.SmartColliders;

public class Flower : MonoBehaviour
{
    private AudioSource m_audio;
    void Awake()
    {
        // Kinematic with the smart collider disabled, so the rise tween moves it freely, and
        // sorting order -1 draws it under sprites at order 0.
        this.GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<SmartRectCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().sortingOrder = -1;
    }
    void Start()
    {
        moveUp(this.gameObject);
    }

    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            SoundManager.instance.PlayOtherSound(SoundManager.instance.propAudio,SoundManager.instance.Player_StateLevelUp);
            // Only the active form child decides the effect: the small form gets a GrowUp
            // component with growing already switched on, plus shooting and a bullet. The big form
            // gets only shooting and a bullet.
            foreach (Transform child in coll.gameObject.transform)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    if (child.gameObject.tag == "Player_Small")
                    {
                        coll.gameObject.AddComponent<GrowUp>().isGrowUp=true;
                        coll.gameObject.GetComponent<SmartPlatformController>().isShoot = true;
                        BulletManager.instance.GetBullet();
                    }
                    else if (child.gameObject.tag == "Player_Big")
                    {
                        coll.gameObject.GetComponent<SmartPlatformController>().isShoot = true;
                        BulletManager.instance.GetBullet();
                    }
                }
            }
            // The flower is removed whatever form the player is in.
            Destroy(gameObject);
        }
        
        
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        // Physics and normal draw order return only once the flower leaves an object tagged
        // GrowUpBox, which is the end of its rise.
        if (coll.gameObject.tag == "GrowUpBox")
        {
            GetComponent<Rigidbody2D>().isKinematic = false;
            GetComponent<SmartRectCollider2D>().enabled = true;
            GetComponent<SpriteRenderer>().sortingOrder = 0;
        }
        
    }
    private void moveUp(GameObject obj)//SpriteRenderer不是MonoBehaviour的子类，所以不能用
    {
        Hashtable table = new Hashtable();
        // Rises by exactly its own sprite height over 2 s.
        table.Add("y", GetComponent<SpriteRenderer>().size.y);
        table.Add("time", 2f);
        iTween.MoveAdd(obj, table);
    }
    private void Shake()
    {
    }
}
