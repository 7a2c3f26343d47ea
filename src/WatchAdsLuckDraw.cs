/*
 * Runs a reward panel, paused while open, where a rewarded video unlocks the pick of one card.
 * Opening shows each card's possible reward face up with its button disabled. WatchAds turns the
 * cards face down and starts the video, and the success callback enables the buttons. A pick rolls
 * one of five rewards at random, whichever card was chosen, shows it on that card, and applies it
 * through the player, CoinsManager, BulletManager or ReviveMushroomManager. It then disables every
 * card, and Close resumes time.
 */
using CreativeSpore.SmartColliders;
using UnityEngine;
using UnityEngine.UI;

public class WatchAdsLuckDraw : MonoBehaviour
{
    /// <summary>
    /// These are parallel arrays: Rewards[i] is the face shown on rewardCards[i] when the panel
    /// opens, so Rewards needs at least as many entries as rewardCards.
    /// </summary>
    public GameObject[] rewardCards;
    public GameObject[] Rewards;
    public GameObject cardBack;
    public GameObject coins_Double;
    public GameObject coins_Mutiple50;
    public GameObject oneLife;
    public GameObject bullet;
    public GameObject egg;
    public GameObject WatchAdsBtn;
    public GameObject LoadAdFailedPanel;

    /// <summary>
    /// Looked up once in Awake by the Player tag; rewards 0 and 4 need it to be present.
    /// </summary>
    GameObject player;

    private void OnEnable()
    {
        for (int i = 0; i < rewardCards.Length; i++)
        {
            // Each card holds at most one face as its first child, and the old face is destroyed
            // before a new one is parented.
            if (rewardCards[i].transform.childCount > 0)
            {
                Destroy(rewardCards[i].transform.GetChild(0).gameObject);
            }
            GameObject cardContent = Instantiate(Rewards[i], rewardCards[i].transform.position, Quaternion.identity);
            // Parenting the face and then resetting its local scale and position centres it on the
            // card at the card's own scale.
            cardContent.transform.parent = rewardCards[i].transform;
            cardContent.transform.localScale = Vector3.one;
            cardContent.transform.localPosition = Vector3.zero;
            // Buttons stay off until a video succeeds, so no card can be picked before the ad.
            rewardCards[i].GetComponent<Button>().enabled = false;
        }

        WatchAdsBtn.SetActive(true);

        // The game stays paused while the panel is open, each time it opens. Only Close sets
        // timeScale back to 1.
        Time.timeScale = 0;
    }

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Cards are flipped face down before the video ad result is known, their buttons still
    /// disabled. WatchADSuccess enables them, and repeats the flip, only while isWatchAdsLuckDraw
    /// is still set.
    /// </summary>
    public void WatchAds()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);

        for (int i = 0; i < rewardCards.Length; i++)
        {
            rewardCards[i].GetComponent<Button>().enabled = false;
            if (rewardCards[i].transform.childCount > 0)
            {
                Destroy(rewardCards[i].transform.GetChild(0).gameObject);
            }
            GameObject cardContent = Instantiate(cardBack, rewardCards[i].transform.position, Quaternion.identity);
            cardContent.transform.parent = rewardCards[i].transform;
            cardContent.transform.localScale = Vector3.one;
            cardContent.transform.localPosition = Vector3.zero;
        }

        WatchAdsBtn.SetActive(false);
        GoogleAdmob.Instance.InitAdmobInterstitialAd();
        
        // Passes WatchADSuccess as the callback the ad SDK invokes when the video completes
        // successfully.
        AdSdkManager.Instance.OpenVideoAdvertising(WatchADSuccess);

        // Set after the video request. WatchADSuccess acts only while this flag is true and then
        // clears it.
        GameManager.Instance.isWatchAdsLuckDraw = true;
    }

    public void LoadADFailed()
    {
        // Only shows the failure panel: the cards and the watch button stay as WatchAds left them.
        LoadAdFailedPanel.SetActive(true);
    }

    public void WatchADSuccess()
    {
        //调用观看视频广告成功后回调函数

        if (GameManager.Instance.isWatchAdsLuckDraw)
        {
            for (int i = 0; i < rewardCards.Length; i++)
            {
                rewardCards[i].GetComponent<Button>().enabled = true;
                if (rewardCards[i].transform.childCount > 0)
                {
                    Destroy(rewardCards[i].transform.GetChild(0).gameObject);
                }
                GameObject cardContent = Instantiate(cardBack, rewardCards[i].transform.position, Quaternion.identity);
                cardContent.transform.parent = rewardCards[i].transform;
                cardContent.transform.localScale = Vector3.one;
                cardContent.transform.localPosition = Vector3.zero;
            }

            WatchAdsBtn.SetActive(false);
            Debug.Log(">>>>>>>>>>>>>>>>>WatchADSuccess!!!");
            // Clearing the flag makes any repeated success callback do nothing until WatchAds runs
            // again.
            GameManager.Instance.isWatchAdsLuckDraw = false;
        }
    }

    public void CardBtnEvent(GameObject obj)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.GetItem);

        // With int bounds, Random.Range excludes the maximum, so awardsType is 0 to 4, each
        // equally likely.
        int awardsType = Random.Range(0, 5);

        if (awardsType == 0)
        {
            if (obj.transform.childCount > 0)
            {
                Destroy(obj.transform.GetChild(0).gameObject);
            }
            GameObject cardContent = Instantiate(bullet, obj.transform.position, Quaternion.identity);
            cardContent.transform.parent = obj.transform;
            cardContent.transform.localScale = Vector3.one;
            cardContent.transform.localPosition = Vector3.zero;

            // Switches the player to the big form: children tagged Player_Big are shown, those
            // tagged Player_Small are hidden, and other children are left as they are.
            foreach (Transform child in player.transform)  //切换大小人
            {
                if (child.gameObject.tag == "Player_Big")
                {
                    child.gameObject.SetActive(true);
                }
                else if (child.gameObject.tag == "Player_Small")
                {
                    child.gameObject.SetActive(false);
                }
            }
            // Enables shooting on the player's SmartPlatformController before BulletManager adds a
            // bullet.
            player.GetComponent<SmartPlatformController>().isShoot = true;

            BulletManager.instance.GetBullet();
        }
        else if (awardsType == 1)
        {
            if (obj.transform.childCount > 0)
            {
                Destroy(obj.transform.GetChild(0).gameObject);
            }
            GameObject cardContent = Instantiate(coins_Double, obj.transform.position, Quaternion.identity);
            cardContent.transform.parent = obj.transform;
            cardContent.transform.localScale = Vector3.one;
            cardContent.transform.localPosition = Vector3.zero;

            // Sets the coin multiplier to 2 on CoinsManager; nothing is written to PlayerPrefs
            // here.
            CoinsManager.instance.coins_Multiple = 2;
        }
        else if (awardsType == 2)
        {
            if (obj.transform.childCount > 0)
            {
                Destroy(obj.transform.GetChild(0).gameObject);
            }
            GameObject cardContent = Instantiate(coins_Mutiple50, obj.transform.position, Quaternion.identity);
            cardContent.transform.parent = obj.transform;
            cardContent.transform.localScale = Vector3.one;
            cardContent.transform.localPosition = Vector3.zero;

            int coinsNum = PlayerPrefs.GetInt("Coins", 0);
            // Adds 50 directly to the saved coins, so 120 becomes 170, then CoinsManager redraws
            // its text.
            PlayerPrefs.SetInt("Coins", coinsNum + 50);

            CoinsManager.instance.showCoinsText();
        }
        else if (awardsType == 3)
        {
            //一条命

            if (obj.transform.childCount > 0)
            {
                Destroy(obj.transform.GetChild(0).gameObject);
            }
            GameObject cardContent = Instantiate(oneLife, obj.transform.position, Quaternion.identity);
            cardContent.transform.parent = obj.transform;
            cardContent.transform.localScale = Vector3.one;
            cardContent.transform.localPosition = Vector3.zero;

            // Adds one revive mushroom through ReviveMushroomManager rather than writing
            // PlayerPrefs directly, as the shop does.
            ReviveMushroomManager.instance.AddReviveMushroom();
        }
        else if (awardsType == 4)
        {
            //恐龙蛋

            if (obj.transform.childCount > 0)
            {
                Destroy(obj.transform.GetChild(0).gameObject);
            }
            GameObject cardContent = Instantiate(egg, obj.transform.position, Quaternion.identity);
            cardContent.transform.parent = obj.transform;
            cardContent.transform.localScale = Vector3.one;
            cardContent.transform.localPosition = Vector3.zero;

            // The egg reward only switches the player to the big form; unlike the bullet reward,
            // it does not enable shooting.
            foreach (Transform child in player.transform)  //切换大小人
            {
                if (child.gameObject.tag == "Player_Big")
                {
                    child.gameObject.SetActive(true);
                }
                else if (child.gameObject.tag == "Player_Small")
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        // Every card is disabled after a pick, so each successful video allows only one pick.
        for (int i = 0; i < rewardCards.Length; i++)
        {
            rewardCards[i].GetComponent<Button>().enabled = false;
        }
    }

    public void Close()
    {
        // Resumes the time that OnEnable paused, before the panel is hidden.
        Time.timeScale = 1;

        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        gameObject.SetActive(false);
    }

}
