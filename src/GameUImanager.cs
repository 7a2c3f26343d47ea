/*
 * Handles the in-level UI buttons: pausing, the game-over and victory panels, going back to the
 * level map, showing collected keys, and reviving the player with coins or a video ad. It exposes
 * itself through the static instance set in Awake. The panel handlers clear the two ad-watch flags
 * on GameManager and prepare an interstitial ad before showing their panel. The map-return paths
 * clear this level's star, key, checkpoint and bullet data, load the Level scene and set time
 * scale back to 1.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;
using UnityEngine.SceneManagement;


public class GameUImanager : MonoBehaviour
{

    public static GameUImanager instance;

    public GameObject pausePanel;
    public GameObject GameOverPanel;
    public GameObject VectoryPanel;
    public GameObject BossLevelVectoryPanel;
    public GameObject keys;
    private GameObject player;

    void Awake()
    {
        instance = this;
        player = GameObject.FindGameObjectWithTag("Player");
        // The UI object stays active only when ads are enabled. Otherwise it is switched off right
        // after instance and player are set.
        gameObject.SetActive(AdSdkManager.Instance.adEnabled);
    }

    public void pauseBtnEvent()
    {
        GameManager.Instance.isWatchAdsResurrection = false;
        GameManager.Instance.isWatchAdsLuckDraw = false;
        GoogleAdmob.Instance.InitAdmobInterstitialAd();
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        pausePanel.SetActive(true);
        // Freezes scaled time while the game is paused. Close and the map-return methods set it
        // back to 1.
        Time.timeScale = 0;
        AdSdkManager.Instance.OpenInterstitialAdvertising(1f);
    }

    public void Close(GameObject obj)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        obj.SetActive(false);
        Time.timeScale = 1;
    }

    //click Quit
    public void BackToMap()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);

        UnlockLevelStarManager.Instance.RemoveStarData();
        if (KeysManager.instance != null)
        {
            KeysManager.instance.RemoveKeyData();
        }

        GameManager.Instance.isGoCheckPoint = false;
        BulletManager.instance.SetBulletZero();
        SceneManager.LoadScene("Level");
        // timeScale is global, so restoring it after LoadScene still applies in the next scene.
        Time.timeScale = 1;
        AdSdkManager.Instance.OpenInterstitialAdvertising(1f);
    }

    public void setGameOverPanelActiveTrue()
    {
        GameManager.Instance.isWatchAdsResurrection = false;
        GameManager.Instance.isWatchAdsLuckDraw = false;
        GoogleAdmob.Instance.InitAdmobInterstitialAd();
        GameOverPanel.SetActive(true);
    }

    public void setVectoryPanelActiveTrue()
    {
        GameManager.Instance.isWatchAdsResurrection = false;
        GameManager.Instance.isWatchAdsLuckDraw = false;
        GoogleAdmob.Instance.InitAdmobInterstitialAd();
        VectoryPanel.SetActive(true);
    }

    public void setBossLevelVectoryPanelActiveTrue()
    {
        GameManager.Instance.isWatchAdsResurrection = false;
        GameManager.Instance.isWatchAdsLuckDraw = false;
        GoogleAdmob.Instance.InitAdmobInterstitialAd();
        BossLevelVectoryPanel.SetActive(true);
    }

    public void IntializeGameData()
    {
        GameManager.Instance.isWatchAdsResurrection = false;
        GameManager.Instance.isWatchAdsLuckDraw = false;
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        if (KeysManager.instance != null)
        {
            KeysManager.instance.RemoveKeyData();
        }

        // Unlike BackToMap, this path also resets the stored revive count to 3 before leaving.
        PlayerPrefs.SetInt("ReviveMushroom", 3);

        UnlockLevelStarManager.Instance.RemoveStarData();

        GameManager.Instance.isGoCheckPoint = false;
        BulletManager.instance.SetBulletZero();
        SceneManager.LoadScene("Level");
        Time.timeScale = 1;

        AdSdkManager.Instance.OpenInterstitialAdvertising(1f);
    }

    public void KeysShowManager(int keyNum)
    {
        // With zero or a negative count, every key icon is hidden.
        if (keyNum <= 0)
        {
            foreach (Transform r in keys.transform)
            {
                r.gameObject.SetActive(false);
            }
        }
        else
        {
            foreach (Transform r in keys.transform)
            {
                r.gameObject.SetActive(false);
            }

            // Keys are shown only if enough child icons exist. With 3 children, keyNum 2 shows
            // children 0 and 1, while keyNum 5 leaves them all hidden.
            if (keys.transform.childCount >= keyNum)
            {
                for (int i = 0; i < keyNum; i++)
                {
                    keys.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
    }

    public void CostCoinsResurrection()
    {
        Time.timeScale = 1;
        int mCoin = PlayerPrefs.GetInt("Coins", 0);

        // A revive costs 1000 coins. With 1500 stored, the player restarts at once and 500 are
        // saved. With fewer than 1000, GameManager is flagged to prompt buying coins and the Level
        // scene loads instead.
        if (mCoin >= 1000)
        {
            PlayerPrefs.SetInt("ReviveMushroom", 1);
            StartCoroutine(player.GetComponent<SmartPlatformController>().RestartGame(0f));
            PlayerPrefs.SetInt("Coins", mCoin - 1000);
        }
        else
        {
            GameManager.Instance.isRemindCostMoneyBuyCoins = true;
            SceneManager.LoadScene("Level");
        }
    }

    public void WatchAdResurrection()
    {
        Time.timeScale = 1;

        // The restart is passed as the callback and runs only when AdSdkManager invokes it.
        AdSdkManager.Instance.OpenVideoAdvertising(() =>
        {
            StartCoroutine(player.GetComponent<SmartPlatformController>().RestartGame(0f));
        });

    }
}
