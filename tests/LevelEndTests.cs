/*
 * Exercises how a level ends and what the level's own UI does. The flag and boss triggers save
 * progress and open a victory panel that turns leftover seconds into coins. The pause, leave,
 * restart and revive buttons reset or keep the run, and the lucky draw turns its cards after a
 * rewarded ad. Each test seeds PlayerPrefs and the level XML, builds a level through the
 * PlayerTest helpers, drives it with Host triggers, frames and timed runs, then checks both the
 * saved data and the live manager singletons. A rewarded ad completes only when the test calls
 * Reward after the code under test has asked for a video, so the assertions between the two show
 * the state while the ad is pending.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The level's end and its victory panel, the level's own UI, the lucky draw.</summary>
public class LevelEndTests : PlayerTest
{
    /// <summary>
    /// Reads the stored total, so it changes only when the code under test writes coins back, not
    /// when the on-screen counter moves.
    /// </summary>
    private static int Coins { get { return PlayerPrefs.GetInt("Coins"); } }

    /// <summary>
    /// Counts all OpenInterstitialAd requests in the host's recorded Android calls. Tests compare
    /// it with absolute totals, so a pause that also shows an interstitial adds to the count.
    /// </summary>
    private static int Interstitials { get { return Host.AndroidCalls.Count(c => c.method == "OpenInterstitialAd"); } }

    private static LevelInfo Saved(string level)
    {
        // Reloads before reading so the entry reflects what UpdateXml wrote during the test, not
        // an earlier in-memory copy.
        XmlManager.Instance.LoadXml();
        return XmlManager.Instance.levelInfoDict[level];
    }

    private static void Reward()
    {
        // Fires the ad SDK component's video-reward callback directly, which is how these tests
        // finish a rewarded video the code under test has requested.
        AdSdkManager.Instance.GetComponent<GLinkSDK>().OnVideoReward("");
    }

    // ---- PassLevelTrigger ----

    [Theory]
    [InlineData(1, 0, 0, 1)]
    [InlineData(2, 0, 2, 2)]
    [InlineData(3, 4, 3, 3)]
    public void TheFlagPassesTheLevelSavesStarsAndCoinsKeepsTheFormAndOpensALockedNextLevel(int form, int bullets, int nextBefore, int nextAfter)
    {
        // Rows pair the player form and bullets with the next level's state before and after the
        // flag. A hidden next level at 0 opens to 1, while one already at 2 or 3 keeps its state.
        // The run collects Star2, Key1 and one coin while the multiplier is 2, so the saved total
        // is 100 + 1 × 2 = 102.
        PlayerPrefs.SetInt("Coins", 100);
        PlayerPrefs.SetInt("NowBulletNum", bullets);
        Boot();
        // Written after Boot and before the level is built, so the flag sees this state when it
        // updates the next level.
        XmlManager.Instance.UpdateXml("World1-2", "State", nextBefore);
        GameObject player = Level(form, () =>
        {
            Scenes.BuildFlag(new Vector3(10, 0, 0), "World1-2");
            Scenes.BuildLevelStar("Star2", new Vector3(2, 0, 0));
            Scenes.BuildKey("Key1", new Vector3(3, 0, 0));
        });
        Host.TriggerEnter(Find("Star2"), player);
        Host.TriggerEnter(Find("Key1"), player);
        // The coin, multiplier, checkpoint flag and audio are each put into a non-default state,
        // so the single flag touch can be seen resetting every one of them.
        CoinsManager.instance.AddOneCoins();
        CoinsManager.instance.coins_Multiple = 2;
        GameManager.Instance.isGoCheckPoint = true;
        SoundManager.instance.invincibleAudio.Play();
        AudioSource music = MusicManager.instance.GetComponent<AudioSource>();
        music.Pause();

        // One trigger does the whole ending. It keeps the form, swaps the invincible sound for the
        // flag sound and resumes the music. It marks World1-1 passed with its collected star, adds
        // that star to the global Star count and banks the coins. It then clears the run's stars,
        // keys and checkpoint before showing the normal victory panel, not the boss one.
        Host.TriggerEnter(Find("Flag"), player);
        Assert.True(Controller(player).isUpdate);
        Assert.Equal(form, GameManager.Instance.mamioState);
        Assert.Equal("Player_PassLevelFlag", SoundManager.instance.otherAudio.lastPlayed.name);
        Assert.False(SoundManager.instance.invincibleAudio.isPlaying);
        Assert.True(music.isPlaying);
        Assert.Equal(3, Saved("World1-1").state);
        Assert.Equal(1, Saved("World1-1").star2);
        Assert.Equal(1, PlayerPrefs.GetInt("Star"));
        Assert.Equal(nextAfter, Saved("World1-2").state);
        Assert.Equal(102, Coins);
        Assert.Equal(1, CoinsManager.instance.coins_Multiple);
        Assert.Empty(GameManager.Instance.unlockLevelStarList);
        Assert.Empty(UnlockLevelStarManager.Instance.starList);
        Assert.Empty(KeysManager.instance.keysNames);
        Assert.False(GameManager.Instance.isGoCheckPoint);
        Assert.True(GameUImanager.instance.VectoryPanel.activeSelf);
        Assert.False(GameUImanager.instance.BossLevelVectoryPanel.activeSelf);
    }

    // ---- VectoryManager ----

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheVictoryPanelShowsTheStarsCountsSecondsIntoCoinsAndPaysTheRestOrTwiceAllAfterTheAd(bool ad)
    {
        // Star3 was saved by an earlier run and Star1 is collected now. The panel therefore lights
        // two stars from the left, [true, true, false], showing the count rather than which stars
        // were taken. Timer 30 gives the seconds to convert.
        PlayerPrefs.SetInt("Coins", 100);
        Boot();
        XmlManager.Instance.UpdateXml("World1-1", "Star3", 1);
        GameObject player = Level(() =>
        {
            Scenes.BuildFlag(new Vector3(10, 0, 0), "World1-2");
            Scenes.BuildLevelStar("Star1", new Vector3(2, 0, 0));
        });
        Host.TriggerEnter(Find("Star1"), player);
        GameTimer.instance.Timer = 30;
        Host.TriggerEnter(Find("Flag"), player);
        VectoryManager victory = GameUImanager.instance.VectoryPanel.GetComponent<VectoryManager>();
        Assert.Equal(new[] { true, true, false }, victory.vectoryStars.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf));
        Assert.Equal("30", victory.surplusTimeText.text);
        Assert.Equal("100", victory.vectoryCoinsText.text);

        // Nothing is paid in the first second. After that about one second turns into one coin per
        // frame, so ten frames pay 9 to 11, and the coin and time texts follow the same numbers.
        Host.Run(1f);
        Assert.Equal(100, Coins);
        Host.Frames(10);
        // The paid amount is derived from how far the timer fell, since each converted second
        // became exactly one coin.
        int paid = 30 - (int)GameTimer.instance.Timer;
        Assert.InRange(paid, 9, 11);
        Assert.Equal(100 + paid, Coins);
        Assert.Equal((100 + paid).ToString(), victory.vectoryCoinsText.text);
        Assert.Equal(GameTimer.instance.Timer.ToString(), victory.surplusTimeText.text);

        // Without the ad, BackToMap pays the seconds still left at once: 100 + 30 = 130. With the
        // ad, counting goes on for two frames before the reward arrives, then the total becomes
        // 100 + 2 × 30 = 160, twice every second. Either way one interstitial is requested, and
        // the next frame shows the map with the total unchanged.
        if (ad)
        {
            victory.WatchAdDoubleCoins();
            Host.Frames(2);
            Assert.Equal(100 + paid + 2, Coins);
            Reward();
        }
        else
        {
            victory.BackToMap();
        }
        int expected = ad ? 160 : 130;
        Assert.Equal(expected, Coins);
        Assert.Equal(1, Interstitials);
        Host.Frame();
        Assert.Equal(Scenes.Map, SceneManager.GetActiveScene().name);
        Assert.Equal(expected, Coins);
    }

    // ---- BossLevelPassTrigger ----

    [Fact]
    public void PassingTheFirstBossOpensWorld2WhichTheMapThenShowsAndItsPanelPaysAllSecondsOnLeaving()
    {
        // PassBossLevel marks the boss level passed, opens World2-1 at state 1 and shows the boss
        // panel instead of the normal one. That panel pays nothing over time, so coins are still
        // 100 after two seconds, and BackToMap then pays all 20 seconds at once. Because
        // loadSceneName is the boss level and its next world was just opened, the map shows the
        // second world.
        PlayerPrefs.SetInt("Coins", 100);
        Level(() => Scenes.BuildBossFlag("World2-1"), "World1-Boss");
        GameManager.Instance.loadSceneName = "World1-Boss";
        GameTimer.instance.Timer = 20;
        BossLevelPassTrigger.instance.PassBossLevel();
        Assert.Equal(3, Saved("World1-Boss").state);
        Assert.Equal(1, Saved("World2-1").state);
        Assert.True(GameUImanager.instance.BossLevelVectoryPanel.activeSelf);
        Assert.False(GameUImanager.instance.VectoryPanel.activeSelf);
        Host.Run(2f);
        Assert.Equal(100, Coins);

        // The map scene is registered before BackToMap, so the load it triggers has a builder.
        Host.Scene(Scenes.Map, Scenes.BuildMap);
        GameUImanager.instance.BossLevelVectoryPanel.GetComponent<VectoryManager>().BackToMap();
        Assert.Equal(120, Coins);
        Host.Frames(2);
        GameObject[] maps = Object.FindObjectOfType<MenuManager>().levelMaps;
        Assert.Equal(new[] { false, true, false, false, false }, maps.Select(m => m.activeSelf));
    }

    // ---- GameUImanager, LifeTips ----

    [Fact]
    public void PauseStopsTimeUntilClose()
    {
        // Pausing stops time, requests an interstitial and clears isWatchAdsLuckDraw, and the
        // timer stays put through two seconds of host time. After Close, 1.05 seconds lowers it by
        // one whole second; the extra 0.05 leaves room past the tick.
        Level();
        GameUImanager ui = GameUImanager.instance;
        GameManager.Instance.isWatchAdsLuckDraw = true;
        ui.pauseBtnEvent();
        Assert.True(ui.pausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(GameManager.Instance.isWatchAdsLuckDraw);
        Assert.Equal(1, Interstitials);
        float timer = GameTimer.instance.Timer;
        Host.Run(2f);
        Assert.Equal(timer, GameTimer.instance.Timer);

        ui.Close(ui.pausePanel);
        Assert.False(ui.pausePanel.activeSelf);
        Host.Run(1.05f);
        Assert.Equal(timer - 1, GameTimer.instance.Timer);
    }

    /// <summary>
    /// The button's handler is called by name through reflection, so both exits share one test
    /// body. Both clear the run's stars, keys, checkpoint, bullets and form, restore time scale 1
    /// and land on the map. Only IntializeGameData refills lives to 3, while BackToMap leaves the
    /// 1. Two interstitials are counted: one from pauseBtnEvent and one from the button.
    /// </summary>
    [Theory]
    [InlineData("BackToMap", 1)]
    [InlineData("IntializeGameData", 3)]
    public void LeavingForTheMapOrRestartingClearsTheRunAndARestartRefillsTheLives(string button, int lives)
    {
        PlayerPrefs.SetInt("ReviveMushroom", 1);
        PlayerPrefs.SetInt("NowBulletNum", 4);
        GameObject player = Level(3, () =>
        {
            Scenes.BuildKey("Key1", new Vector3(2, 0, 0));
            Scenes.BuildLevelStar("Star1", new Vector3(3, 0, 0));
            Scenes.BuildCheckPoint(new Vector3(4, 0, 0));
        });
        Host.TriggerEnter(Find("Key1"), player);
        Host.TriggerEnter(Find("Star1"), player);
        Host.TriggerEnter(Find("CheckPoint"), player);
        GameUImanager.instance.pauseBtnEvent();

        typeof(GameUImanager).GetMethod(button).Invoke(GameUImanager.instance, null);
        Assert.Equal(lives, PlayerPrefs.GetInt("ReviveMushroom"));
        Assert.Empty(GameManager.Instance.unlockLevelStarList);
        Assert.Empty(GameManager.Instance.KeysNamesList);
        Assert.False(GameManager.Instance.isGoCheckPoint);
        Assert.Equal(0, PlayerPrefs.GetInt("NowBulletNum"));
        Assert.Equal(1, GameManager.Instance.mamioState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, Interstitials);
        Host.Frame();
        Assert.Equal(Scenes.Map, SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// With three icons, 2 shows the first two, while 4 is above the icon count and hides them all.
    /// </summary>
    [Fact]
    public void KeyIconsShowTheKeysOnlyUpToTheirNumber()
    {
        Level();
        Transform icons = Find("KeyIcons").transform;
        GameUImanager.instance.KeysShowManager(2);
        Assert.Equal(new[] { true, true, false }, icons.Cast<Transform>().Select(t => t.gameObject.activeSelf));
        GameUImanager.instance.KeysShowManager(4);
        Assert.All(icons.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AfterTheLastLifeAThousandCoinsOrAWatchedAdRestartTheLevel(bool ad)
    {
        // With one life and 1200 coins, Kill opens the game-over panel. The coin path costs 1000,
        // leaving 200, and ReviveMushroom ends at 1; the ad path keeps 1200 and leaves it at 0.
        // Either way the level reloads on the next frame with a new player, but on the ad path the
        // old player stays until Reward.
        PlayerPrefs.SetInt("ReviveMushroom", 1);
        PlayerPrefs.SetInt("Coins", 1200);
        GameObject player = Level();
        Controller(player).Kill();
        Assert.True(GameUImanager.instance.GameOverPanel.activeSelf);
        if (ad)
        {
            GameUImanager.instance.WatchAdResurrection();
            Host.Frames(2);
            Assert.Same(player, GameObject.FindGameObjectWithTag(Tags.player));
            Reward();
        }
        else
        {
            GameUImanager.instance.CostCoinsResurrection();
        }
        Host.Frame();
        Assert.NotSame(player, GameObject.FindGameObjectWithTag(Tags.player));
        Assert.Equal("World1-1", SceneManager.GetActiveScene().name);
        Assert.Equal(ad ? 1200 : 200, Coins);
        Assert.Equal(ad ? 0 : 1, PlayerPrefs.GetInt("ReviveMushroom"));
    }

    [Fact]
    public void LifeTipsShowsOneTipAndTheLives()
    {
        // With two lives, exactly one of the tips is active and the text reads "=2".
        PlayerPrefs.SetInt("ReviveMushroom", 2);
        LifeTips tips = null;
        Host.Build(() => tips = Scenes.BuildLifeTips(null, 3));
        Assert.Single(tips.Tips, t => t.activeSelf);
        Assert.Equal("=2", tips.lifeText.text);
    }

    // ---- WatchAdsLuckDraw ----

    private static string Face(GameObject card)
    {
        // Each card holds exactly one child, the face prefab it shows, so that child's name tells
        // which face is up.
        return Assert.Single(card.transform.Cast<Transform>()).name;
    }

    /// <summary>A click reaches the handler only while the card's button is enabled.</summary>
    private static void Pick(WatchAdsLuckDraw draw, GameObject card)
    {
        if (card.GetComponent<Button>().enabled) draw.CardBtnEvent(card);
    }

    /// <summary>
    /// Each seed fixes Random so that picking the middle card yields that row's reward. The draw
    /// pauses time as soon as it is built and shows faces 0 to 2 with locked buttons. WatchAds asks
    /// for a video and hides its button, but the cards unlock and turn to their backs only once the
    /// reward arrives. A second pick is ignored, so card 0 keeps its back. Bullet and egg rewards
    /// grow the player, only bullets arm it with MaxBulletNum 7, and the coin rewards show in the
    /// multiplier and the coin text.
    /// </summary>
    [Theory]
    [InlineData(14, "BulletReward")]
    [InlineData(1, "DoubleCoinsReward")]
    [InlineData(9, "FiftyCoinsReward")]
    [InlineData(0, "LifeReward")]
    [InlineData(4, "EggReward")]
    public void AfterTheAdTheCardsTurnAndOnePickGivesItsReward(int seed, string reward)
    {
        PlayerPrefs.SetInt("Coins", 100);
        PlayerPrefs.SetInt("ReviveMushroom", 2);
        PlayerPrefs.SetInt("MaxBulletNum", 7);
        GameObject player = Level(() => Scenes.BuildLuckDraw());
        WatchAdsLuckDraw draw = Object.FindObjectOfType<WatchAdsLuckDraw>();
        GameObject[] cards = draw.rewardCards;
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new[] { "RewardFace0(Clone)", "RewardFace1(Clone)", "RewardFace2(Clone)" }, cards.Select(Face));
        Assert.All(cards, c => Assert.False(c.GetComponent<Button>().enabled));

        draw.WatchAds();
        Assert.Equal("OpenVideoAd", Host.AndroidCalls.Last().method);
        Assert.False(draw.WatchAdsBtn.activeSelf);
        Assert.All(cards, c => Assert.False(c.GetComponent<Button>().enabled)); // until the ad is watched
        Host.Frame();
        Reward();
        Host.Frame();
        Assert.All(cards, c => Assert.Equal("CardBack(Clone)", Face(c)));
        Assert.All(cards, c => Assert.True(c.GetComponent<Button>().enabled));

        Random.InitState(seed);
        Pick(draw, cards[1]);
        Pick(draw, cards[0]);
        Host.Frame();
        Assert.Equal(reward + "(Clone)", Face(cards[1]));
        Assert.Equal("CardBack(Clone)", Face(cards[0]));
        Assert.Equal(reward == "BulletReward" || reward == "EggReward", Form(player, Tags.Player_Big).activeSelf);
        Assert.Equal(reward == "BulletReward", Controller(player).isShoot);
        Assert.Equal(reward == "BulletReward" ? 7 : 0, PlayerPrefs.GetInt("NowBulletNum"));
        Assert.Equal(reward == "DoubleCoinsReward" ? 2 : 1, CoinsManager.instance.coins_Multiple);
        Assert.Equal(reward == "FiftyCoinsReward" ? "150" : "100", Find("Coins").GetComponent<Text>().text);
        Assert.Equal(reward == "LifeReward" ? 3 : 2, PlayerPrefs.GetInt("ReviveMushroom"));

        // A failed ad load shows its panel. Close restores time scale 1 and hides the draw, and
        // enabling the draw again pauses time again.
        draw.LoadADFailed();
        Assert.True(draw.LoadAdFailedPanel.activeSelf);
        draw.Close();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(draw.gameObject.activeSelf);
        draw.gameObject.SetActive(true);
        Assert.Equal(0f, Time.timeScale);
    }
}
