/*
 * Picks up a key when the player touches its trigger: plays a sound, records the key with
 * KeysManager and removes the object.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            SoundManager.instance.PlayOtherSound(SoundManager.instance.propAudio, SoundManager.instance.Prop_key);
            KeysManager.instance.GetKey(gameObject);
            Destroy(gameObject);
        }
    }
}
