/*
 * Drives the victory panel. On enable it stops the level timer and shows the remaining time, the
 * coins and the collected stars. For normal levels, it then counts the remaining time down into
 * coins, one unit per step. Leaving through BackToMap, or after a rewarded video, settles the coin
 * total so the payout is the same however far the count got. It then clears this level's data and
 * loads the Level scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VectoryManager : MonoBehaviour
{
    public GameObject vectoryStars;
    public Text surplusTimeText;
    public Text vectoryCoinsText;
    public LevelType m_LevelType = LevelType.normalLevel;

    private float timer;
    private int addCoinCount;
    private int remainTimer;

    private Coroutine countDownCor;

    void OnEnable()
    {
        addCoinCount = 0;
        // Whole seconds left when the panel opens. The final payout is based on this value, not on
        // how far the count ran.
        remainTimer = (int)GameTimer.instance.Timer;
        GameManager.Instance.isEnemyControlHide = true;
        foreach (Transform child in vectoryStars.transform)
        {
            child.gameObject.SetActive(false);
        }

        GameTimer.instance.StopCountDown();

        timer = GameTimer.instance.Timer;
        surplusTimeText.text = GameTimer.instance.Timer.ToString();
        vectoryCoinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();

        XmlManager.Instance.LoadXml();
        if (XmlManager.Instance.levelInfoDict.ContainsKey(SceneManager.GetActiveScene().name))
        {
            LevelInfo mInfo = XmlManager.Instance.levelInfoDict[SceneManager.GetActiveScene().name];
            // Shows as many star children as stars collected, in order. For example, star1 = 1 and
            // star3 = 1 show children 0 and 1.
            for (int i = 0; i < mInfo.star1 + mInfo.star2 + mInfo.star3; i++)
            {
                vectoryStars.transform.GetChild(i).gameObject.SetActive(true);

                if(QuickSDKManager.Instance != null)
                {
                    QuickSDKManager.Instance.UpdateRoleInfo(SceneManager.GetActiveScene().name + " 通关！");
                }
            }
        }

        if (m_LevelType == LevelType.normalLevel)
        {
            // Boss levels skip the count, so their coins come only from the settlement in
            // BackToMap or WatchAdDoubleCoins.
            Invoke("onEnableEvent", 1f);
        }
    }

    void OnDisable()
    {
        GameManager.Instance.isEnemyControlHide = false;
    }


    public enum LevelType { normalLevel, bossLevel };

    void onEnableEvent()
    {
        countDownCor = StartCoroutine(CountDown());
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    IEnumerator CountDown()
    {
        while (GameTimer.instance.Timer > 0)
        {
            yield return new WaitForSeconds(Time.deltaTime / 2f);
            // Each step turns one unit of time into a coin, saves it to PlayerPrefs and counts it
            // in addCoinCount.
            GameTimer.instance.Timer--;
            surplusTimeText.text = GameTimer.instance.Timer.ToString();
            int mCoins = PlayerPrefs.GetInt("Coins",0);
            mCoins += 1;
            addCoinCount++;
            PlayerPrefs.SetInt("Coins", mCoins);
            vectoryCoinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
        }
        // Cleared only once the count is over, so leaving the panel stops a count still running.
        countDownCor = null;
    }


    //go to map level scene
    public void BackToMap()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);

        if (countDownCor != null)
        {
            StopCoroutine(countDownCor);
        }
        // Tops the payout up to exactly remainTimer coins. With 30 remaining and 12 already
        // counted, 18 more are added.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + remainTimer - addCoinCount);
        CoinsManager.instance.showCoinsText();
        _GotoMap();
    }

    private void _GotoMap()
    {
        UnlockLevelStarManager.Instance.RemoveStarData();
        if (KeysManager.instance != null)
        {
            KeysManager.instance.RemoveKeyData();
        }

        GameManager.Instance.isGoCheckPoint = false;
        SceneManager.LoadScene("Level");
        Time.timeScale = 1;

        AdSdkManager.Instance.OpenInterstitialAdvertising(1f);
    }

    public void WatchAdDoubleCoins()
    {
        AdSdkManager.Instance.OpenVideoAdvertising(() =>
        {
            if (countDownCor != null)
            {
                StopCoroutine(countDownCor);
            }
            // The same settlement, doubled. With 30 remaining and 12 counted, 48 more are added,
            // for 60 in total.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + remainTimer * 2 - addCoinCount);
            CoinsManager.instance.showCoinsText();
            _GotoMap();
        });
    }
}
