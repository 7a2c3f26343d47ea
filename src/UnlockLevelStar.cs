/*
 * Controls one collectible star in a level. It hides itself if it is already collected, and on
 * player contact it plays a sound, reports itself to UnlockLevelStarManager and is destroyed.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class UnlockLevelStar : MonoBehaviour
{

    private void Awake()
    {
        if (XmlManager.Instance != null)
        {
            XmlManager.Instance.LoadXml();
            // The star hides when the saved value is 1 in the slot matching this object's name,
            // Star1 to Star3. Other names never match.
            if (XmlManager.Instance.levelInfoDict.ContainsKey(SceneManager.GetActiveScene().name))
            {
                LevelInfo mInfo = XmlManager.Instance.levelInfoDict[SceneManager.GetActiveScene().name];
                if (mInfo.star1 == 1 && gameObject.name == "Star1")
                {
                    gameObject.SetActive(false);
                    return;
                }
                if (mInfo.star2 == 1 && gameObject.name == "Star2")
                {
                    gameObject.SetActive(false);
                    return;
                }
                if (mInfo.star3 == 1 && gameObject.name == "Star3")
                {
                    gameObject.SetActive(false);
                    return;
                }
            }
        }
    }

    void Start()
    {
        // Also hides a star whose name UnlockLevelStarManager already lists, whether or not the
        // XML record has it.
        if ((UnlockLevelStarManager.Instance.starList.Count > 0) && UnlockLevelStarManager.Instance.starList.Contains(gameObject.name))
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            SoundManager.instance.PlayOtherSound(SoundManager.instance.propAudio, SoundManager.instance.Prop_BigStar);

            UnlockLevelStarManager.Instance.GetStar(gameObject);

            Destroy(gameObject);
        }
    }
}
