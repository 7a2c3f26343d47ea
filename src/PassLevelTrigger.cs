/*
 * Ends a level when the player reaches this trigger. It sends the player to its idle animation,
 * then PassLevel stops invincibility audio, resumes music, plays the flag sound and runs Init.
 * Init clears the checkpoint flag and writes collected stars to XML and to the PlayerPrefs star
 * count. It also marks the scene's state as 3, banks coins, clears temporary star and key data and
 * opens the victory panel. Last, the player's active form is recorded in GameManager.mamioState.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CreativeSpore.SmartColliders;

public class PassLevelTrigger : MonoBehaviour
{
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
        if (coll.gameObject.tag == "Player")
        {
            coll.gameObject.GetComponent<SmartPlatformController>().isUpdate = true;
            // The trigger name comes from the enum name, so the Animator needs a trigger literally
            // named Idle.
            coll.gameObject.GetComponent<SmartPlatformController>().m_animator.SetTrigger(SmartPlatformController.eState.Idle.ToString());

            PassLevel();
            // This runs after PassLevel, so the bullet count it reads is whatever remains at level
            // end.
            saveMamioState(coll.gameObject);
            Debug.Log("Pass Game!!!");
        }
    }

    /// <summary>
    /// Passes the active level and makes the level named by the first child openable.
    /// </summary>
    protected void PassLevel()
    {
        SoundManager.instance.invincibleSoundStop();
        MusicManager.instance.musicContinue();
        SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Player_PassLevelFlag);

        Init();

        // The key check uses the dictionary as already loaded, while the state is read after
        // LoadXml reloads it. Only a level still at 0 is raised to 1, and a higher state is never
        // lowered.
        if (XmlManager.Instance.levelInfoDict.ContainsKey(transform.GetChild(0).gameObject.name))
        {
            XmlManager.Instance.LoadXml();
            if (XmlManager.Instance.levelInfoDict[transform.GetChild(0).gameObject.name].state == 0)
            {
                XmlManager.Instance.UpdateXml(transform.GetChild(0).gameObject.name, "State", 1);
            }
        }
    }

    private void Init()
    {
        //通关后是否保存数据都赋为零，如果为不保存则需要在通关之前关闭物体
        GameManager.Instance.isGoCheckPoint = false;

        // Star data saved here is written to XML just below, then discarded by RemoveStarData.
        UnlockLevelStarManager.Instance.SaveStarData();

        if (GameManager.Instance.unlockLevelStarList.Count > 0)
        {
            foreach (var item in GameManager.Instance.unlockLevelStarList)
            {
                // Each listed star sets its flag in the scene's XML entry to 1 and adds one to the
                // global "Star" count.
                XmlManager.Instance.UpdateXml(SceneManager.GetActiveScene().name, item, 1);
                int starNum = PlayerPrefs.GetInt("Star", 0);
                starNum++;
                PlayerPrefs.SetInt("Star", starNum);
            }
        }

        XmlManager.Instance.UpdateXml(SceneManager.GetActiveScene().name, "State", 3);
        // Coins are banked with the current multiplier before it resets to 1, so a bonus
        // multiplier applies only to this level's coins.
        CoinsManager.instance.save();
        CoinsManager.instance.coins_Multiple = 1;

        UnlockLevelStarManager.Instance.RemoveStarData();
        if (KeysManager.instance != null)
        {
            KeysManager.instance.RemoveKeyData();
        }

        OpenVectoryPanel();
    }

    /// <summary>Opens the victory panel; the boss level's flag opens its own.</summary>
    protected virtual void OpenVectoryPanel()
    {
        GameUImanager.instance.setVectoryPanelActiveTrue();
    }

    private void saveMamioState(GameObject player)
    {
        // The active direct child decides the form: small gives 1, and big gives 2 with no bullets
        // or 3 with bullets. If no active child matches, mamioState keeps its earlier value.
        foreach (Transform t in player.transform)
        {
            if (t.gameObject.activeInHierarchy)
            {
                if (t.gameObject.tag == "Player_Small")
                {
                    GameManager.Instance.mamioState = 1;
                }
                else if (t.gameObject.tag == "Player_Big")
                {
                    if (PlayerPrefs.GetInt("NowBulletNum", 0) == 0)
                    {
                        GameManager.Instance.mamioState = 2;
                    }
                    else if (PlayerPrefs.GetInt("NowBulletNum", 0) > 0)
                    {
                        GameManager.Instance.mamioState = 3;
                    }
                }
            }
        }
    }
}
