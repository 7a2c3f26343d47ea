/*
 * Handles a crocodile enemy's 2D trigger contacts: a bullet kills it and is destroyed, while a
 * player kills it only when invincible and otherwise gets Danger() called. Kill plays the death
 * animation and sound, stops patrolling, disables colliders, spawns smoke after 0.55 s and
 * destroys the crocodile after 1 s.
 */
using UnityEngine;

public class Crocodile : MonoBehaviour
{
    public GameObject smokeEffect;
    private Animator m_animator;

    void Awake()
    {
        //注册鳄鱼的tag
        gameObject.tag = "Crocodile";
        m_animator = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Bullet")
        {
            Kill();
            Destroy(coll.gameObject);
            // Returning here stops a bullet contact from also reaching the player check.
            return;
        }

        if(coll.gameObject.tag == "Player")
        {
            if (coll.gameObject.GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().isInvincible)
            {
                Kill();
            }
            else
            {
                coll.gameObject.GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().Danger();
            }
        }
    }

    void Kill()
    {
        m_animator.SetTrigger("Die");
        SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
        //关闭巡逻脚本
        Destroy(GetComponent<PatrolBehaviour>());

        // Disabling every child collider keeps later triggers from calling Kill again during the
        // death delay.
        foreach (Collider2D c in GetComponentsInChildren<Collider2D>())
        {
            c.enabled = false;
        }
        // This 0.55 s delay ends before the 1 s destroy, so the smoke still spawns.
        Invoke("playEffect", 0.55f);
        //销毁自己
        Destroy(gameObject, 1f);
    }

    void playEffect()
    {
        Destroy(Instantiate(smokeEffect, transform.position, Quaternion.identity), 2f);
    }
}
