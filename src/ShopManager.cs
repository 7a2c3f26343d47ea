/*
 * Drives a shop panel where coins saved in PlayerPrefs buy weapon upgrades, revive mushrooms and
 * level stars. Prices are parsed from the panel's own price labels on each purchase, and every
 * purchase refreshes the shared display through DataShow. The weapon upgrade stops at a
 * MaxBulletNum of 10, and labels in three languages show the next level. When GameManager's
 * costly-item prompt flag is set, closing the panel resets the level's keys, stars, bullets and
 * revives before requesting an interstitial ad.
 */
using CreativeSpore.SmartColliders;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    public Text maxBulletNumText_English;
    public Text maxBulletNumText_ChineseSimplified;
    public Text maxBulletNumText_ChineseTraditional;
    public GameObject costPriceBullet;
    public Button adBtn;

    public Text bulletPriceText;
    public Text lifePriceText;
    public Text unlockLevelStarPriceText;

   private string currentOrderId;

    private bool isBuying;

    private void OnEnable()
    {
        // The ad button follows the ad SDK's enabled flag each time the panel opens.
        adBtn.interactable = AdSdkManager.Instance.adEnabled;
        // Stored values up to 9 show the next level, so 4 shows 5. At 10 or more, the labels stay
        // at 10 and the price object is hidden.
        if (PlayerPrefs.GetInt("MaxBulletNum", 0) <= 9)
        {
            maxBulletNumText_English.text = "Upgrade your weapon to <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> shot Max !";
           maxBulletNumText_ChineseSimplified.text = "升级后，可以扔出最多 <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> 个斧头!";
           maxBulletNumText_ChineseTraditional.text = "升級後，可以扔出最多 <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> 個斧頭!";
        }
        else
        {
            maxBulletNumText_English.text = "Upgrade your weapon to <color=#FFE25CFF><size=40>10</size></color> shot Max !";
           maxBulletNumText_ChineseSimplified.text = "升级后，可以扔出最多 <color=#FFE25CFF><size=40>10</size></color> 个斧头!";
           maxBulletNumText_ChineseTraditional.text = "升級後，可以扔出最多 <color=#FFE25CFF><size=40>10</size></color> 個斧頭!";
            costPriceBullet.SetActive(false);
        }
    }

    /// <summary>
    /// The counter starts at 10000, so the first id is 10001, and it restarts for each new
    /// component instance.
    /// </summary>
    private int _OrderId = 10000;
    private string GetNewOrderId()
    {
        return (++_OrderId).ToString();
    }

    private void Awake()
    {
    }

    public void BuyBullet()
    {
        int coinsNum = PlayerPrefs.GetInt("Coins", 0);

        // The price comes from the label text, so the label must hold a plain integer for
        // int.Parse to succeed.
        if (coinsNum >= int.Parse(bulletPriceText.text))
        {
            SoundManager.instance.PlaySound(SoundManager.instance.UI_BuyBtn);

            int maxBulletNum = PlayerPrefs.GetInt("MaxBulletNum", 0);

            // The cap is checked after the price check and the sound, so at 10 the sound plays but
            // no coins are spent.
            if (maxBulletNum <= 9)
            {
                PlayerPrefs.SetInt("MaxBulletNum", maxBulletNum + 1);
                PlayerPrefs.SetInt("Coins", coinsNum - int.Parse(bulletPriceText.text));
            }
        }

        // The labels are rebuilt whether or not the purchase went through, using the same rule as
        // OnEnable.
        if (PlayerPrefs.GetInt("MaxBulletNum", 0) <= 9)
        {
            maxBulletNumText_English.text = "Upgrade your weapon to <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> shot Max !";
           maxBulletNumText_ChineseSimplified.text = "升级后，可以扔出最多 <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> 个斧头!";
           maxBulletNumText_ChineseTraditional.text = "升級後，可以扔出最多 <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> 個斧頭!";
        }
        else
        {
            maxBulletNumText_English.text = "Upgrade your weapon to <color=#FFE25CFF><size=40>10</size></color> shot Max !";
            maxBulletNumText_ChineseSimplified.text = "升级后，可以扔出最多 <color=#FFE25CFF><size=40>10</size></color> 个斧头!";
            maxBulletNumText_ChineseTraditional.text = "升級後，可以扔出最多 <color=#FFE25CFF><size=40>10</size></color> 個斧頭!";
            costPriceBullet.SetActive(false);
        }

        DataShow.instance.showData();
    }

    public void BuyLife()
    {
        int coinsNum = PlayerPrefs.GetInt("Coins", 0);

        // There is no upper limit here: each purchase adds one revive mushroom as long as the
        // coins cover the price.
        if (coinsNum >= int.Parse(lifePriceText.text))
        {
            SoundManager.instance.PlaySound(SoundManager.instance.UI_BuyBtn);

            int reviveMushroomNum = PlayerPrefs.GetInt("ReviveMushroom", 0);

            PlayerPrefs.SetInt("ReviveMushroom", reviveMushroomNum + 1);
            PlayerPrefs.SetInt("Coins", coinsNum - int.Parse(lifePriceText.text));
        }

        DataShow.instance.showData();
    }

    public void BuyUnolockLevelStar()
    {
        int coinsNum = PlayerPrefs.GetInt("Coins", 0);

        if (coinsNum >= int.Parse(unlockLevelStarPriceText.text))
        {
            SoundManager.instance.PlaySound(SoundManager.instance.UI_BuyBtn);

            int starNum = PlayerPrefs.GetInt("Star", 0);

            PlayerPrefs.SetInt("Star", starNum + 1);
            PlayerPrefs.SetInt("Coins", coinsNum - int.Parse(unlockLevelStarPriceText.text));
        }

        DataShow.instance.showData();
    }

    public void CloseThisPanel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);

        // This flag is set when the costly-item prompt opened the panel. Closing then treats the
        // run as lost: keys, stars and checkpoint are reset, bullets are zeroed, revives go back
        // to 3, and time resumes.
        if (GameManager.Instance.isRemindCostMoneyBuyCoins)
        {
            // KeysManager may not exist in the current scene, so its saved key data is removed
            // only when one is present.
            if (KeysManager.instance != null)
            {
                KeysManager.instance.RemoveKeyData();
            }
            GameManager.Instance.KeysNamesList.Clear(); // on the map the level's KeysManager is gone

            PlayerPrefs.SetInt("ReviveMushroom", 3);  //死亡后重新初始化重生蘑菇数
            UnlockLevelStarManager.Instance.RemoveStarData();
            GameManager.Instance.isGoCheckPoint = false;

            BulletManager.instance.SetBulletZero();

            Time.timeScale = 1;
        }

        // The flag is cleared on every close, so the next opening starts without the prompt state.
        GameManager.Instance.isRemindCostMoneyBuyCoins = false;
        gameObject.SetActive(false);

        // Requests an interstitial ad on each close, after the panel is hidden.
        AdSdkManager.Instance.OpenInterstitialAdvertising(0.3f);
    }
}
