/*
 * Exercises the title screen and the world map: starting from the title, which world the map opens
 * on, and how each level button shows and handles its saved state. It also covers the panels for
 * star unlocks, settings, shop and language, the four counters and the coin-purchase callback.
 * Most tests go through Map, which boots, lets the test write saved data, then loads the map so
 * its startup code reads that data. Level state is saved in the XML through XmlManager, while
 * stars, lives, coins, bullets and settings live in PlayerPrefs, and tests check both after acting
 * on the UI.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The title, the world map ("Level") and its panels.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// The scene an opened level loads first; loadSceneName carries the level it leads to.
    /// </summary>
    private const string Transition = "TransitionScene";

    /// <summary>Boots, lets the test change the saved data, then loads the map.</summary>
    private static void Map(Action before = null)
    {
        // The callback runs after Boot and before the map loads, so anything it saves is already
        // there when the map's buttons and menus read it. Two frames then pass before the test
        // looks.
        Boot();
        before?.Invoke();
        Host.Scene(Scenes.Map, Scenes.BuildMap);
        SceneManager.LoadScene(Scenes.Map);
        Host.Frames(2);
    }

    private static void Save(string level, string info, int value) { XmlManager.Instance.UpdateXml(level, info, value); }

    private static int State(string level)
    {
        // Reloads the XML so the state written by the code under test is read back from the saved
        // file.
        XmlManager.Instance.LoadXml();
        return XmlManager.Instance.levelInfoDict[level].state;
    }

    private static T One<T>() where T : Object { return Object.FindObjectOfType<T>(); }
    private static ChooseLevelBtn Button(string level) { return GameObject.Find(level).GetComponent<ChooseLevelBtn>(); }
    private static string Scene() { return SceneManager.GetActiveScene().name; }
    private static bool[] Active(params GameObject[] objects) { return objects.Select(o => o.activeSelf).ToArray(); }
    /// <summary>
    /// The order is open-level stars, lives, coins, bullets, matching the expected arrays below.
    /// </summary>
    private static string[] Counters(DataShow d) { return new[] { d.openLevelStarText.text, d.lifeValueText.text, d.coinsText.text, d.bulletText.text }; }

    private static ShopManager OpenShop()
    {
        One<PanelSwitch>().Shop();
        return One<ShopManager>();
    }

    // ---- Player (title) ----

    [Fact]
    public void TopToStartStopsTheTitleReportsTheFirstOpenLevelAndLoadsTheMap()
    {
        // World1-1 is passed and World1-2 is at 1, so the report names World1-2. TopToStart stops
        // both background scrollers and the title animator, and the map becomes the active scene
        // one frame later.
        Boot();
        Save("World1-1", "State", 3);
        Save("World1-2", "State", 1);
        Host.Scene(Scenes.Map, Scenes.BuildMap);
        Host.Build(Scenes.BuildTitle); // beside the boot objects, so QuickSDKManager is there
        Host.Frame();
        One<Player>().TopToStart();

        Assert.Equal(2, Object.FindObjectsOfType<BgMove>().Count(move => !move.enabled));
        Assert.False(One<Player>().GetComponent<Animator>().enabled);
        Assert.Equal(new[] { "QuickSDK EnterGame World1-2" }, Host.Logs.Where(l => l.StartsWith("QuickSDK")));
        Host.Frame();
        Assert.Equal(Scenes.Map, Scene());
    }

    [Fact]
    public void TheLineResetsTheTitleTheLinksWorkAndNoQuickSdkIsNoReport()
    {
        // Loaded as its own scene, the title has no SDK manager beside it, so TopToStart logs no
        // report yet still reaches the map. Over one second the title player and camera move, and
        // entering the Line trigger puts both back at their start positions. The three link
        // buttons each open a web page.
        Boot();
        Host.Scene(Scenes.Title, Scenes.BuildTitle);
        SceneManager.LoadScene(Scenes.Title);
        Host.Frame();
        Player title = One<Player>();
        Vector3 playerStart = title.player.transform.position;
        Vector3 cameraStart = title.m_camera.transform.position;
        Host.Run(1f);
        Assert.NotEqual(playerStart, title.player.transform.position);
        Assert.NotEqual(cameraStart, title.m_camera.transform.position);

        Host.TriggerEnter(title.gameObject, GameObject.Find("Line"));
        Assert.Equal(playerStart, title.player.transform.position);
        Assert.Equal(cameraStart, title.m_camera.transform.position);

        title.MoreGames();
        title.Comment();
        title.Share();
        Assert.Contains(Host.Logs, l => l.StartsWith("OpenURL https://"));

        title.TopToStart();
        Host.Frame();
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("QuickSDK"));
        Assert.Equal(Scenes.Map, Scene());
    }

    // ---- MenuManager ----

    [Fact]
    public void EachPassedBossLevelOpensOneMoreWorldAndOnlyOpenWorldsSwitch()
    {
        // Only a boss at state 3 opens the next world: World1-Boss passed opens world two, while
        // World2-Boss at 2 does not open world three. A locked world's button does nothing. An
        // open one switches the visible map, moves the button effect onto itself and plays UI_Btn.
        Map(() =>
        {
            Save("World1-Boss", "State", 3);
            Save("World2-Boss", "State", 2);
        });
        MenuManager menu = One<MenuManager>();
        Assert.Equal(new[] { true, true, false, false, false }, menu.levelMapMenuBtns.Select(b => b.GetComponent<Image>().sprite == menu.unlockSprite));
        Assert.Equal(new[] { true, false, false, false, false }, Active(menu.levelMaps));

        menu.levelMapMenuBtnEvent(menu.levelMapMenuBtns[2]);
        Assert.Equal(new[] { true, false, false, false, false }, Active(menu.levelMaps));
        menu.levelMapMenuBtnEvent(menu.levelMapMenuBtns[1]);
        Assert.Equal(new[] { false, true, false, false, false }, Active(menu.levelMaps));
        Assert.Equal(menu.levelMapMenuBtns[1].transform.position, menu.btnEffect.transform.position);
        Assert.Equal("UI_Btn", SoundManager.instance.GetComponent<AudioSource>().lastPlayed.name);
    }

    [Theory]
    [InlineData("World2-3", 1, 1)]
    [InlineData("World1-Boss", 1, 1)]
    [InlineData("World1-Boss", 2, 0)]
    [InlineData("World5-2", 1, 4)]
    public void ComingBackShowsTheLastWorldOrAfterABossTheNextOneJustOpened(string level, int nextFirstState, int shown)
    {
        // Every boss is passed, so all worlds are open. The map shows the world of the last level:
        // World2-3 gives index 1 and World5-2 gives index 4. After a boss, it shows the next world
        // only while that world's first level is still at 1. So World1-Boss gives index 1, but
        // with World2-1 at 2 it stays on index 0.
        Map(() =>
        {
            foreach (string boss in new[] { "World1-Boss", "World2-Boss", "World3-Boss", "World4-Boss" }) Save(boss, "State", 3);
            Save("World2-1", "State", nextFirstState);
            GameManager.Instance.loadSceneName = level;
        });
        Assert.Equal(shown, Array.FindIndex(One<MenuManager>().levelMaps, m => m.activeSelf));
    }

    // ---- ChooseLevelBtn ----

    [Theory]
    [InlineData(0, 0, "LevelLocked", false, null)]
    [InlineData(1, 0, "LevelLocked", true, null)]
    [InlineData(2, 0, "LevelOpen", false, null)]
    [InlineData(3, 0, "LevelPassed", false, null)]
    [InlineData(3, 1, "LevelPassed", false, "1")]
    [InlineData(3, 2, "LevelPassed", false, "2")]
    [InlineData(3, 3, "LevelPassed", false, "3")]
    public void ALevelButtonShowsItsState(int state, int stars, string sprite, bool isNew, string starsShown)
    {
        // States 0 and 1 both use the locked sprite, with the New mark only at 1. State 2 is open.
        // State 3 is passed and shows the star group, with only the child named by the saved star
        // count active; stars Star1 to StarN are saved as 1.
        Map(() =>
        {
            Save("World1-2", "State", state);
            for (int i = 1; i <= stars; i++) Save("World1-2", "Star" + i, 1);
        });
        ChooseLevelBtn button = Button("World1-2");
        Assert.Equal(sprite, button.GetComponent<Image>().sprite.name);
        Assert.Equal(isNew, button.transform.Find("New").gameObject.activeSelf);
        Transform icons = button.transform.Find("Stars");
        Assert.Equal(starsShown != null, icons.gameObject.activeSelf);
        if (starsShown != null) Assert.Equal(new[] { starsShown }, icons.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
    }

    [Fact]
    public void TheFingertipShowsOnceEverAndAnOpenLevelLoadsThroughTheTransition()
    {
        // The fingertip starts on World1-1 and moves. Tapping the level hides it and loads the
        // transition with World1-1 as the target, and after returning to the map the fingertip
        // stays hidden.
        Map();
        GameObject tip = Button("World1-1").m_fingertip;
        Vector3 start = tip.transform.position;
        Host.Run(0.5f);
        Assert.True(tip.activeSelf);
        Assert.NotEqual(start, tip.transform.position);

        Button("World1-1").LevelBtnEvent();
        Assert.False(tip.activeSelf);
        Host.Frame();
        Assert.Equal(Transition, Scene());
        Assert.Equal("World1-1", GameManager.Instance.loadSceneName);

        SceneManager.LoadScene(Scenes.Map);
        Host.Frames(2);
        Assert.False(Button("World1-1").m_fingertip.activeSelf);
    }

    [Fact]
    public void LevelBtnEventIgnoresALockedLevelPricesAPricedOneAndOpensAFreeOne()
    {
        // World1-3B keeps its default saved state, and tapping it changes nothing. World1-2 at
        // state 1 with its saved price opens the star-cost panel showing 1 instead of loading.
        // World1-3A at state 1 with Price 0 is saved at state 2 and loads straight through the
        // transition.
        Map(() =>
        {
            Save("World1-2", "State", 1);
            Save("World1-3A", "State", 1);
            Save("World1-3A", "Price", 0);
        });
        PanelSwitch panels = One<PanelSwitch>();
        Button("World1-3B").LevelBtnEvent();
        Host.Frame();
        Assert.Equal(Scenes.Map, Scene());
        Assert.False(panels.CostStarUnlockLevelPanel.activeSelf);

        Button("World1-2").LevelBtnEvent();
        Host.Frame();
        Assert.Equal(Scenes.Map, Scene());
        Assert.True(panels.CostStarUnlockLevelPanel.activeSelf);
        Assert.Equal("1", panels.CostStarText.text);

        Button("World1-3A").LevelBtnEvent();
        Host.Frame();
        Assert.Equal(Transition, Scene());
        Assert.Equal("World1-3A", GameManager.Instance.loadSceneName);
        Assert.Equal(2, State("World1-3A"));
    }

    // ---- PanelSwitch ----

    [Fact]
    public void CostStarSpendsTheStarsOpensTheLevelAndLoadsIt()
    {
        // With 3 stars, CostStar on World1-3B spends 2, leaving 1. It saves the level at state 2
        // and loads it through the transition.
        Map(() => Save("World1-3B", "State", 1));
        PlayerPrefs.SetInt("Star", 3);
        Button("World1-3B").LevelBtnEvent();
        One<PanelSwitch>().CostStar();
        Host.Frame();

        Assert.Equal(1, PlayerPrefs.GetInt("Star"));
        Assert.Equal(2, State("World1-3B"));
        Assert.Equal(Transition, Scene());
        Assert.Equal("World1-3B", GameManager.Instance.loadSceneName);
    }

    [Fact]
    public void CostStarWithTooFewStarsShowsTheNotEnoughPanelAndSpendsNothing()
    {
        // One star is too few for World1-3B. Only the not-enough panel, third in allPanels, is
        // left open; the star count and the level state stay as they were, and the map remains.
        Map(() => Save("World1-3B", "State", 1));
        PlayerPrefs.SetInt("Star", 1);
        Button("World1-3B").LevelBtnEvent();
        PanelSwitch panels = One<PanelSwitch>();
        panels.CostStar();
        Host.Frame();

        Assert.Equal(new[] { false, false, true, false }, Active(panels.allPanels));
        Assert.Equal(1, PlayerPrefs.GetInt("Star"));
        Assert.Equal(1, State("World1-3B"));
        Assert.Equal(Scenes.Map, Scene());
    }

    [Fact]
    public void SettingAndShopHideTheOtherPanels()
    {
        // Setting and Shop each open their own panel and hide the rest, including a not-enough
        // panel left open. Close then hides the shop.
        Map();
        PanelSwitch panels = One<PanelSwitch>();
        panels.NotEnoughStarPanel.SetActive(true);
        panels.Setting();
        Assert.Equal(new[] { true, false, false, false }, Active(panels.allPanels));
        panels.Shop();
        Assert.Equal(new[] { false, true, false, false }, Active(panels.allPanels));
        panels.Close(panels.shopPanel);
        Assert.Equal(new[] { false, false, false, false }, Active(panels.allPanels));
    }

    [Fact]
    public void TheBuyCoinsPromptOpensTheShopAndClosingItResetsTheRun()
    {
        // Starting from a level, the coin revive loads the map with the shop open. Closing the
        // shop in that case resets the run: lives go back to 3, and bullets, stars, checkpoint and
        // keys are cleared. The form returns to 1, time scale to 1, and the prompt flag is
        // cleared. The key count is seen as 0 only after the level loads again.
        Level();
        Host.Scene(Scenes.Map, Scenes.BuildMap);
        GameUImanager.instance.CostCoinsResurrection(); // fewer than 1000 coins
        Host.Frames(2);
        PanelSwitch panels = One<PanelSwitch>();
        Assert.Equal(new[] { false, true, false, false }, Active(panels.allPanels));

        PlayerPrefs.SetInt("ReviveMushroom", 1);
        PlayerPrefs.SetInt("NowBulletNum", 4);
        GameManager.Instance.unlockLevelStarList.Add("Star1");
        GameManager.Instance.KeysNamesList.Add("Key1");
        GameManager.Instance.isGoCheckPoint = true;
        GameManager.Instance.mamioState = 2;
        Time.timeScale = 0;
        One<ShopManager>().CloseThisPanel();

        Assert.False(panels.shopPanel.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("ReviveMushroom"));
        Assert.Equal(0, PlayerPrefs.GetInt("NowBulletNum"));
        Assert.Empty(GameManager.Instance.unlockLevelStarList);
        Assert.False(GameManager.Instance.isGoCheckPoint);
        Assert.Equal(1, GameManager.Instance.mamioState);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.Instance.isRemindCostMoneyBuyCoins);
        SceneManager.LoadScene("World1-1");
        Host.Frames(2);
        Assert.Equal(0, KeysManager.instance.keyNum);
    }

    // ---- Settings ----

    [Fact]
    public void SettingsToggleAndSaveMusicAndSound()
    {
        // Both settings start on. Turning music off saves 1 and stops the music; turning it on
        // again saves 0 and plays it. Sound works the same way, and the choice still shows after
        // the panel is closed and reopened.
        Map();
        PanelSwitch panels = One<PanelSwitch>();
        panels.Setting();
        Settings settings = One<Settings>();
        AudioSource music = MusicManager.instance.GetComponent<AudioSource>();
        Assert.Equal(new[] { true, false, true, false }, Active(settings.musicON, settings.musicOFF, settings.soundON, settings.soundOFF));

        settings.musicBtnEvent();
        Assert.Equal(new[] { false, true }, Active(settings.musicON, settings.musicOFF));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.False(music.isPlaying);
        settings.musicBtnEvent();
        Assert.Equal(new[] { true, false }, Active(settings.musicON, settings.musicOFF));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.True(music.isPlaying);

        settings.soundBtnEvent();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        panels.Close(panels.settingPanel);
        panels.Setting();
        Assert.Equal(new[] { false, true }, Active(settings.soundON, settings.soundOFF));
    }

    // ---- LanguageController, LanguageTransform, LanguageSpriteTransform ----

    [Fact]
    public void TheStoredLanguageShowsOnEnableAndAButtonSwitchesItAtOnce()
    {
        // Language 1 selects the SimpleChinese logo, title text and checkmark as soon as the map
        // and the panel enable. The DifficultChinese button saves 2 and switches the mark, the
        // title and the logo at once, without reopening anything.
        Map(() => PlayerPrefs.SetInt("Language", 1));
        Image logo = One<LanguageSpriteTransform>().GetComponent<Image>();
        Assert.Equal("LogoSimpleChinese", logo.sprite.name);
        One<PanelSwitch>().Setting();
        LanguageController language = One<LanguageController>();
        LanguageTransform title = One<LanguageTransform>();
        Func<bool[]> marks = () => Active(language.EnglishBtn.transform.GetChild(0).gameObject, language.SimpleChineseBtn.transform.GetChild(0).gameObject, language.DifficultChineseBtn.transform.GetChild(0).gameObject);
        Assert.Equal(new[] { false, true, false }, marks());
        Assert.Equal(new[] { false, true, false }, Active(title.English, title.SimpleChinese, title.DifficultChinese));

        language.DifficultChineseBtnEvent(language.DifficultChineseBtn);
        Assert.Equal(2, PlayerPrefs.GetInt("Language"));
        Assert.Equal(new[] { false, false, true }, marks());
        Assert.Equal(new[] { false, false, true }, Active(title.English, title.SimpleChinese, title.DifficultChinese));
        Assert.Equal("LogoDifficultChinese", logo.sprite.name);
    }

    // ---- DataShow ----

    [Fact]
    public void DataShowSeedsTheFirstRunOnlyAndShowsTheFourCounters()
    {
        // The first start seeds 0 stars, 3 lives, 0 coins and 5 bullets. Values changed afterwards
        // survive a second start, which shows them as stored instead of seeding again.
        Map();
        Assert.Equal(new[] { "0", "3", "0", "5" }, Counters(One<DataShow>()));
        PlayerPrefs.SetInt("Star", 4);
        PlayerPrefs.SetInt("ReviveMushroom", 1);
        PlayerPrefs.SetInt("Coins", 70);
        PlayerPrefs.SetInt("MaxBulletNum", 7);

        Host.Reset(Application.persistentDataPath); // the game's second start
        Map();
        Assert.Equal(new[] { "4", "1", "70", "7" }, Counters(One<DataShow>()));
    }

    // ---- ShopManager ----

    [Fact]
    public void ShopPurchasesPayWithCoins()
    {
        // 2300 coins cover one bullet upgrade, one life and one unlock star exactly, leaving 0
        // coins. Bullets go from 5 to 6, lives from 3 to 4 and stars from 0 to 1, and the upgrade
        // text then offers 7.
        Map();
        PlayerPrefs.SetInt("Coins", 2300);
        ShopManager shop = OpenShop();
        shop.BuyBullet();
        shop.BuyLife();
        shop.BuyUnolockLevelStar();

        Assert.Equal(new[] { "1", "4", "0", "6" }, Counters(One<DataShow>()));
        Assert.Contains("<size=40>7</size>", shop.maxBulletNumText_English.text);
        Assert.Equal("UI_BuyBtn", SoundManager.instance.GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void ShopRefusesEachPurchaseWithoutEnoughCoins()
    {
        // At 499 coins each of the three purchases is refused, and all counters keep their
        // starting values.
        Map();
        PlayerPrefs.SetInt("Coins", 499);
        ShopManager shop = OpenShop();
        shop.BuyBullet();
        shop.BuyLife();
        shop.BuyUnolockLevelStar();
        Assert.Equal(new[] { "0", "3", "499", "5" }, Counters(One<DataShow>()));
    }

    [Fact]
    public void TheBulletUpgradeStopsAtTenWithItsPriceHidden()
    {
        // At 9 bullets the shop offers 10 with its price shown. The purchase costs 1000 (5000 →
        // 4000) and hides the price. A second purchase at 10 changes nothing, and the price stays
        // hidden after the map reloads.
        Map();
        PlayerPrefs.SetInt("Coins", 5000);
        PlayerPrefs.SetInt("MaxBulletNum", 9);
        ShopManager shop = OpenShop();
        Assert.Contains("<size=40>10</size>", shop.maxBulletNumText_English.text);
        Assert.True(shop.costPriceBullet.activeSelf);
        shop.BuyBullet();
        Assert.False(shop.costPriceBullet.activeSelf);
        shop.BuyBullet();
        Assert.Equal(10, PlayerPrefs.GetInt("MaxBulletNum"));
        Assert.Equal(4000, PlayerPrefs.GetInt("Coins"));

        SceneManager.LoadScene(Scenes.Map);
        Host.Frames(2);
        Assert.False(OpenShop().costPriceBullet.activeSelf);
    }

    [Fact]
    public void ClosingTheShopWithoutThePromptKeepsTheRun()
    {
        // Without the buy-coins prompt, closing the shop only hides it, and the one life stays.
        Map();
        PlayerPrefs.SetInt("ReviveMushroom", 1);
        OpenShop().CloseThisPanel();
        Assert.False(One<PanelSwitch>().shopPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ReviveMushroom"));
    }

    // ---- GameManager.CostMoneyBuyCoinsSuccess ----

    [Fact]
    public void ThePurchaseCallbackAddsFiveThousandCoins()
    {
        // The callback adds 5000 to the stored coins, 120 → 5120, and updates the map's coin text
        // at once.
        Map();
        PlayerPrefs.SetInt("Coins", 120);
        GameManager.Instance.CostMoneyBuyCoinsSuccess();
        Assert.Equal(5120, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("5120", One<DataShow>().coinsText.text);
    }
}
