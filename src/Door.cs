/*
 * Opens for a player touching it while holding at least one key: it plays a sound, spends one key
 * and removes itself.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    private void OnSmartCollisionStay2D(CreativeSpore.SmartColliders.SmartCollision2D collision)
    {
        if (collision.collider.tag == "Player" && KeysManager.instance.keyNum > 0)
        {
            SoundManager.instance.PlayOtherSound(SoundManager.instance.propAudio, SoundManager.instance.Player_CheckPoint);
            KeysManager.instance.UseKey();
            Destroy(gameObject);
        }
    }
}
