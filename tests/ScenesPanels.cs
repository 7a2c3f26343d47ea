using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// More of the level's UI: the curtain drawn over a transfer, the shoot button a gate takes over, the
/// lucky draw after an ad, and the tips shown with the lives.
/// </summary>
public static partial class Scenes
{
    private static Transform Canvas()
    {
        return GameObject.FindGameObjectWithTag(Tags.Canvas).transform;
    }

    /// <summary>The curtain a CurtainManager fills and empties (open at start).</summary>
    public static Image BuildCurtain()
    {
        Image curtain = Make("Curtain", Canvas(), Tags.Curtain).AddComponent<Image>();
        curtain.fillAmount = 0;
        return curtain;
    }

    /// <summary>The touch shoot button; its child marks it while a gate takes it over.</summary>
    public static ETCButton BuildShootButton()
    {
        GameObject go = Make("Shoot", Canvas());
        go.AddComponent<Image>();
        Make("GateMark", go.transform).SetActive(false);
        ETCButton button = go.AddComponent<ETCButton>();
        button.normalSprite = Blank("ShootButton");
        button.pressedSprite = button.normalSprite;
        return button;
    }

    /// <summary>The lucky draw: three cards showing their rewards until an ad turns them; one pick gives
    /// a reward. It pauses the game while open.</summary>
    public static WatchAdsLuckDraw BuildLuckDraw()
    {
        GameObject panel = Make("LuckDrawPanel", Canvas());
        WatchAdsLuckDraw draw = panel.AddComponent<WatchAdsLuckDraw>();
        draw.rewardCards = new GameObject[3];
        draw.Rewards = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            draw.rewardCards[i] = Make("Card" + i, panel.transform);
            draw.rewardCards[i].AddComponent<Button>();
            draw.Rewards[i] = Prefab("RewardFace" + i);
        }
        draw.cardBack = Prefab("CardBack");
        draw.bullet = Prefab("BulletReward");
        draw.coins_Double = Prefab("DoubleCoinsReward");
        draw.coins_Mutiple50 = Prefab("FiftyCoinsReward");
        draw.oneLife = Prefab("LifeReward");
        draw.egg = Prefab("EggReward");
        draw.WatchAdsBtn = Make("WatchAdsBtn", panel.transform);
        draw.LoadAdFailedPanel = Make("LoadAdFailedPanel", panel.transform);
        draw.LoadAdFailedPanel.AddComponent<LoadAdFailed>();
        draw.LoadAdFailedPanel.SetActive(false);
        return draw;
    }

    /// <summary>Tips, one shown at a time, and the lives.</summary>
    public static LifeTips BuildLifeTips(Transform parent, int tips)
    {
        GameObject panel = Make("LifeTips", parent);
        LifeTips lifeTips = panel.AddComponent<LifeTips>();
        lifeTips.Tips = new GameObject[tips];
        for (int i = 0; i < tips; i++) lifeTips.Tips[i] = Make("Tip" + i, panel.transform);
        lifeTips.lifeText = Label("TipsLives", panel.transform);
        return lifeTips;
    }
}
