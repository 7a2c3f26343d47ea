/*
 * Runs the player's invincibility for invincibleTime seconds. On Awake it spawns a star effect
 * sized for the active form, parents it to the player and switches to the invincibility sound.
 * Update counts down, then clears the controller's invincible flag, removes the effect, restores
 * the music and deletes this component.
 */
using UnityEngine;

public class Invincible : MonoBehaviour
{
    /// <summary>
    /// It is only read in Update, so a caller can change it right after AddComponent, even though
    /// Awake has already run.
    /// </summary>
    [HideInInspector] public float invincibleTime = 20;//无敌的时间
    private GameObject m_SmallStarEffect;
    private GameObject m_BigStarEffect;
    private GameObject m_Effect;
    
    void Awake()
    {
        m_SmallStarEffect = GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().smallStarEffect;
        m_BigStarEffect = GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().bigStarEffect;
        // The effect is placed above the player's position by the box collider's height.
        float addY = GetComponent<BoxCollider2D>().size.y;//获取box2dcollider的大小,设置纵坐标的偏移量

        foreach (Transform child in transform)
        {
            if (child.gameObject.activeInHierarchy)
            {
                if (child.gameObject.tag == "Player_Big")
                {
                    //生成特效，设置两者之间的父子关系
                    m_Effect = Instantiate(m_BigStarEffect, new Vector3(transform.position.x, transform.position.y + addY, transform.position.z), Quaternion.identity);
                    // Parenting makes the effect follow the player, and m_Effect keeps it so
                    // Update can destroy it later.
                    m_Effect.transform.parent = transform;
                }
                else if (child.gameObject.tag == "Player_Small")
                {
                    m_Effect = Instantiate(m_SmallStarEffect, new Vector3(transform.position.x, transform.position.y + addY, transform.position.z), Quaternion.identity);
                    m_Effect.transform.parent = transform;
                }
            }
        }

        SoundManager.instance.invincibleSoundPlay();
        MusicManager.instance.musicPause();
    }
    void Start()
    {
        
    }

    
    void Update()
    {
        // Counts down by frame time; for example, with the default of 20 it expires after about 20
        // s of play.
        invincibleTime -= Time.deltaTime;

        if (invincibleTime <= 0)
        {//若是该组件到时间了，既消失了
            GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().isInvincible = false;

            Destroy(m_Effect);//摧毁特效
            SoundManager.instance.invincibleSoundStop();
            MusicManager.instance.musicContinue();
            Destroy(this);
        }
    }
}
