/*
 * Builds the title scene and the world map scene in code. BuildMap makes the five maps first, then
 * the panels through BuildPanels and BuildSettings. Next come World1's level buttons, which all
 * point at the one star-cost panel and text made by BuildPanels, and last the DataShow counters.
 * The names in World1Levels are both button object names and keys into XmlManager's level
 * dictionary, which Program reads. Only the first map starts active, and every panel starts
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The title scene and the world map ("Level") with its panels: settings, language, shop, the star
/// cost of a level and the counters. Register them with Host.Scene(Scenes.Title, Scenes.BuildTitle)
/// and Host.Scene(Scenes.Map, Scenes.BuildMap).
/// </summary>
public static partial class Scenes
{
    public const string Title = "Title";
    /// <summary>
    /// The map scene's name is "Level", not "Map"; Program loads and compares scenes by these
    /// strings.
    /// </summary>
    public const string Map = "Level";

    /// <summary>
    /// Program's Map prints the level states in this order. Each name is also a button under World1
    /// and a key in XmlManager.Instance.levelInfoDict.
    /// </summary>
    public static readonly string[] World1Levels = { "World1-1", "World1-2", "World1-3A", "World1-3B", "World1-4", "World1-5", "World1-Care", "World1-Boss" };

    /// <summary>The title: the running player and the camera scroll right (BgMove) until TopToStart;
    /// touching the Line puts them back.</summary>
    public static void BuildTitle()
    {
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // Both the camera and the player carry a BgMove; after TopToStart, Program counts how many
        // of them are disabled.
        camera.AddComponent<BgMove>();

        GameObject go = Make("Player");
        go.AddComponent<Animator>();
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<BgMove>();
        Player title = go.AddComponent<Player>();
        title.player = go;
        title.m_camera = camera;

        GameObject line = Make("Line");
        // The Line trigger sits 10 units to the right of the player, which starts at x 0.
        line.transform.position = new Vector3(10, 0, 0);
        line.AddComponent<BoxCollider2D>().isTrigger = true;
    }

    /// <summary>The world map: five maps with their buttons (World1's level buttons on the first), the
    /// panels, the counters and a translated logo.</summary>
    public static void BuildMap()
    {
        GameObject canvas = Make("Canvas");
        MenuManager menu = Make("MenuManager", canvas.transform).AddComponent<MenuManager>();
        menu.unlockSprite = Blank("MapUnlocked");
        menu.lockedSprite = Blank("MapLocked");
        menu.btnEffect = Make("BtnEffect", canvas.transform);
        // The two arrays are matched by index: map i and its menu button share index i.
        menu.levelMaps = new GameObject[5];
        menu.levelMapMenuBtns = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            menu.levelMaps[i] = Make("World" + (i + 1), canvas.transform);
            // Only World1 starts active; Program's Map reports the first active map as the one
            // shown.
            menu.levelMaps[i].SetActive(i == 0);
            menu.levelMapMenuBtns[i] = Make(i.ToString(), canvas.transform);
            // The menu buttons are named 0 to 4 and placed in a row at y -4, one unit apart.
            menu.levelMapMenuBtns[i].transform.position = new Vector3(i, -4, 0);
            menu.levelMapMenuBtns[i].AddComponent<Image>();
        }

        GameObject logo = Make("Logo", canvas.transform);
        logo.AddComponent<Image>();
        LanguageSpriteTransform logoLanguage = logo.AddComponent<LanguageSpriteTransform>();
        logoLanguage.EnglishSprite = Blank("LogoEnglish");
        logoLanguage.SimpleChineseSprite = Blank("LogoSimpleChinese");
        logoLanguage.DifficultChineseSprite = Blank("LogoDifficultChinese");

        // The panels are built before the level buttons because each button takes the shared cost
        // panel and its text. The logo is passed in so the language picker can list it.
        PanelSwitch panels = BuildPanels(canvas.transform, logo);
        // One sprite per level state is shared by all eight buttons.
        Sprite passed = Blank("LevelPassed");
        Sprite open = Blank("LevelOpen");
        Sprite locked = Blank("LevelLocked");
        foreach (string level in World1Levels)
        {
            GameObject go = Make(level, menu.levelMaps[0].transform);
            go.AddComponent<Image>();
            GameObject stars = Make("Stars", go.transform);
            // Each button gets a Stars child holding children 1, 2 and 3, and then a New child.
            for (int i = 1; i <= 3; i++) Make(i.ToString(), stars.transform);
            Make("New", go.transform);
            ChooseLevelBtn button = go.AddComponent<ChooseLevelBtn>();
            button.CostStarUnlockLevelPanel = panels.CostStarUnlockLevelPanel;
            button.CostStarText = panels.CostStarText;
            button.passBtnLevel = passed;
            button.notPassBtnLevel = open;
            button.notOpenBtnLevel = locked;
            // Only World1-1 has a fingertip; it starts hidden, and Program's Map prints whether it
            // is showing.
            if (level == "World1-1")
            {
                button.m_fingertip = Make("FingerTip", go.transform);
                button.m_fingertip.AddComponent<FingerTip>();
                button.m_fingertip.SetActive(false);
            }
        }

        // DataShow's four labels are the counters that Program's Map prints as stars, lives, coins
        // and bullets.
        DataShow data = Make("DataShow", canvas.transform).AddComponent<DataShow>();
        data.openLevelStarText = Label("Stars", data.transform);
        data.lifeValueText = Label("Lives", data.transform);
        data.coinsText = Label("Coins", data.transform);
        data.bulletText = Label("Bullets", data.transform);
    }

    /// <summary>The panels PanelSwitch opens, all hidden at start.</summary>
    private static PanelSwitch BuildPanels(Transform canvas, GameObject logo)
    {
        PanelSwitch panels = Make("PanelSwitch", canvas).AddComponent<PanelSwitch>();
        panels.settingPanel = BuildSettings(canvas, logo);
        panels.shopPanel = BuildShop(canvas);
        panels.NotEnoughStarPanel = Make("NotEnoughStarPanel", canvas);
        panels.CostStarUnlockLevelPanel = Make("CostStarUnlockLevelPanel", canvas);
        panels.CostStarText = Label("CostStarText", panels.CostStarUnlockLevelPanel.transform);
        // allPanels lists all four panels. Program's Map names only the active ones, so a panel
        // left out of this list would never be reported.
        panels.allPanels = new[] { panels.settingPanel, panels.shopPanel, panels.NotEnoughStarPanel, panels.CostStarUnlockLevelPanel };
        // Each panel is hidden only after allPanels is filled, so all four start inactive.
        foreach (GameObject panel in panels.allPanels) panel.SetActive(false);
        return panels;
    }

    /// <summary>Music and sound switches, and the language picker with its translated title; it also
    /// refreshes the logo.</summary>
    private static GameObject BuildSettings(Transform canvas, GameObject logo)
    {
        GameObject panel = Make("SettingPanel", canvas);
        Settings settings = panel.AddComponent<Settings>();
        settings.musicON = Make("MusicON", panel.transform);
        settings.musicOFF = Make("MusicOFF", panel.transform);
        settings.soundON = Make("SoundON", panel.transform);
        settings.soundOFF = Make("SoundOFF", panel.transform);

        LanguageController language = Make("Language", panel.transform).AddComponent<LanguageController>();
        language.EnglishBtn = Make("EnglishBtn", language.transform);
        language.SimpleChineseBtn = Make("SimpleChineseBtn", language.transform);
        language.DifficultChineseBtn = Make("DifficultChineseBtn", language.transform);
        // Looping over language.transform visits only the three buttons. Each Mark is added under
        // a button, not under Language, so the list being looped over does not grow.
        foreach (Transform button in language.transform) Make("Mark", button);

        LanguageTransform title = Make("SettingTitle", panel.transform).AddComponent<LanguageTransform>();
        title.English = Label("English", title.transform).gameObject;
        title.SimpleChinese = Label("SimpleChinese", title.transform).gameObject;
        title.DifficultChinese = Label("DifficultChinese", title.transform).gameObject;
        // The settings title goes into the text list, and the logo, which carries a
        // LanguageSpriteTransform, goes into the sprite list.
        language.languageTransformList.Add(title.gameObject);
        language.languageTransformSpriteList.Add(logo);
        return panel;
    }

    private static GameObject BuildShop(Transform canvas)
    {
        GameObject panel = Make("ShopPanel", canvas);
        ShopManager shop = panel.AddComponent<ShopManager>();
        shop.maxBulletNumText_English = Label("MaxBulletEnglish", panel.transform);
        shop.maxBulletNumText_ChineseSimplified = Label("MaxBulletChineseSimplified", panel.transform);
        shop.maxBulletNumText_ChineseTraditional = Label("MaxBulletChineseTraditional", panel.transform);
        shop.costPriceBullet = Make("CostPriceBullet", panel.transform);
        shop.bulletPriceText = Label("BulletPrice", shop.costPriceBullet.transform);
        // Prices are set as label text only: 1000 for bullets, 800 for a life and 500 for a level
        // star.
        shop.bulletPriceText.text = "1000";
        shop.lifePriceText = Label("LifePrice", panel.transform);
        shop.lifePriceText.text = "800";
        shop.unlockLevelStarPriceText = Label("StarPrice", panel.transform);
        shop.unlockLevelStarPriceText.text = "500";
        // adBtn is the only shop field given a Button component.
        shop.adBtn = Make("AdBtn", panel.transform).AddComponent<Button>();
        return panel;
    }
}
