/*
 * Builds the parts every level scene shares. BuildLevel makes the player first, passes it to
 * BuildCamera as the follow target, adds the UI, then runs the caller's content. Prefab and Effect
 * put templates under one inactive root that is kept across loads and rebuilt when missing.
 * Renderer, Label and Icons add the sprites, texts and images that the other builders attach. The
 * player, camera and UI are ordinary objects of the loaded scene.
 */
using System;
using CreativeSpore.SmartColliders;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What every level scene holds: the prefab templates, the player with its two forms, the main
/// camera and the level's UI.
/// </summary>
public static partial class Scenes
{
    /// <summary>The prefab templates: they live under an inactive root and never wake. Like assets, they
    /// outlast scene loads.</summary>
    public static Transform Prefabs { get; private set; }

    /// <summary>
    /// Each call adds a new child, even when one of that name already exists, so two calls with
    /// "Smoke" leave two templates. The component types are added in the order given.
    /// </summary>
    public static GameObject Prefab(string name, params Type[] components)
    {
        // Rebuilds the root when it was never made or when Unity has destroyed it, because a
        // destroyed object converts to false.
        if (Prefabs == null || !Prefabs)
        {
            GameObject root = Make("Prefabs");
            // The root is made inactive before any template is added, so no template is ever
            // active in the hierarchy.
            root.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(root);
            Prefabs = root.transform;
        }
        GameObject go = Make(name, Prefabs);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    public static SpriteRenderer Renderer(GameObject go, float width = 1f, float height = 1f)
    {
        // Reuses a SpriteRenderer already on the object and only swaps its sprite. The sprite is
        // named after the object, so Renderer(small, 4f, 4f) gives a 4 by 4 sprite named
        // Player_Small.
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>() ?? go.AddComponent<SpriteRenderer>();
        renderer.sprite = Blank(go.name, width, height);
        return renderer;
    }

    public static Text Label(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    /// <summary>An object with children named 0, 1, ... each holding an Image.</summary>
    public static GameObject Icons(string name, Transform parent, int count)
    {
        GameObject go = Make(name, parent);
        // Children are named by index, so a count of 3 gives children 0, 1 and 2.
        for (int i = 0; i < count; i++) Make(i.ToString(), go.transform).AddComponent<Image>();
        return go;
    }

    /// <summary>An effect template, such as smoke or the star's glow.</summary>
    public static GameObject Effect(string name)
    {
        // An effect template carries only a sprite: no collider and no script.
        GameObject effect = Prefab(name);
        Renderer(effect);
        return effect;
    }

    /// <summary>The player: the root with its body and colliders, the small form (shown) and the big form.</summary>
    public static GameObject BuildPlayer(Vector3 position)
    {
        GameObject player = Make("Player", null, Tags.player);
        player.transform.position = position;
        // With gravityScale 1 the body falls; Program's Until then holds it at the floor, y = 0.
        player.AddComponent<Rigidbody2D>().gravityScale = 1f;
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<SmartPlatformCollider>();
        SmartPlatformController controller = player.AddComponent<SmartPlatformController>();
        controller.smallStarEffect = Effect("SmallStarEffect");
        controller.bigStarEffect = Effect("BigStarEffect");
        controller.bullet = BulletPrefab();
        controller.walkSpeed = 3f;
        controller.jumpSpeed = 8f;

        // The Player_ tag prefix is how Program's Form picks the shown form: it takes the first
        // active child whose tag starts with it.
        GameObject small = Make("Player_Small", player.transform, Tags.Player_Small);
        small.transform.localScale = new Vector3(0.18f, 0.18f, 1);
        small.AddComponent<Animator>();
        Renderer(small, 4f, 4f);
        small.AddComponent<PlayerManager>();

        GameObject big = Make("Player_Big", player.transform, Tags.Player_Big);
        big.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        big.AddComponent<Animator>();
        Renderer(big, 4f, 4f);
        big.AddComponent<PlayerManager>();
        // Hidden, so the small form is the only active form at the start; the big form differs
        // here only in its larger scale.
        big.SetActive(false);

        // A third child with its own trigger collider, separate from the root's non-trigger
        // BoxCollider2D.
        GameObject boxCollider = Make("PlayerBoxCollider", player.transform);
        boxCollider.AddComponent<BoxCollider2D>().isTrigger = true;
        boxCollider.AddComponent<PlayerBoxColliderManager>();
        return player;
    }

    /// <summary>The main camera: it follows the player, keeps to its bounding box and sets its size in pixels.</summary>
    public static Camera BuildCamera(GameObject target)
    {
        GameObject go = Make("Main Camera", null, "MainCamera");
        // Starts over the target in x and y; z of -10 places it in front of objects set at z 0.
        go.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, -10);
        Camera camera = go.AddComponent<Camera>();
        go.AddComponent<ProCamera2D>().AddCameraTarget(target.transform);
        go.AddComponent<ProCamera2DPixelPerfect>();
        go.AddComponent<PixelPerfectCameraCtrl>();
        ProCamera2DParallax parallax = go.AddComponent<ProCamera2DParallax>();
        GameObject background = Make("Background Camera", go.transform);
        // The background camera is a child, so it moves with the main camera. LayerMask 1 << 8 is
        // the mask with only bit 8 set, and Speed 0.5 is this layer's parallax rate.
        parallax.ParallaxLayers.Add(new ProCamera2DParallaxLayer { ParallaxCamera = background.AddComponent<Camera>(), Speed = 0.5f, LayerMask = 1 << 8 });
        go.AddComponent<SetSonCameraSize>();
        return camera;
    }

    /// <summary>The level's UI: counters, timer, stars, keys and the panels GameUImanager opens.</summary>
    public static void BuildLevelUI()
    {
        // Created with a RectTransform from the start, as a UI parent needs, and tagged Canvas.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.tag = Tags.Canvas;

        Label("Coins", canvas.transform).gameObject.AddComponent<CoinsManager>();
        Label("Bullets", canvas.transform).gameObject.AddComponent<BulletManager>();
        Label("Lives", canvas.transform).gameObject.AddComponent<ReviveMushroomManager>();
        // GameTimer sits on the Timer label but writes to a separate TimerText label, which is the
        // one Program reads for the shown time.
        Label("Timer", canvas.transform).gameObject.AddComponent<GameTimer>().TimerText = Label("TimerText", canvas.transform);

        UnlockLevelStarManager stars = Make("LevelStars", canvas.transform).AddComponent<UnlockLevelStarManager>();
        // Six level-star icons here, against three on each victory panel.
        stars.stars = Icons("StarIcons", canvas.transform, 6);
        stars.whiteStarSprite = Blank("WhiteStar");
        stars.yellowStarSprite = Blank("YellowStar");

        GameUImanager ui = Make("GameUI", canvas.transform).AddComponent<GameUImanager>();
        ui.keys = Icons("KeyIcons", canvas.transform, 3);
        ui.pausePanel = Make("PausePanel", canvas.transform);
        ui.pausePanel.SetActive(false);
        ui.GameOverPanel = Make("GameOverPanel", canvas.transform);
        ui.GameOverPanel.SetActive(false);
        // Both victory panels come back hidden from VictoryPanel; Program reads
        // VectoryPanel.activeSelf to tell whether reaching the flag opened it.
        ui.VectoryPanel = VictoryPanel("VectoryPanel", canvas.transform, VectoryManager.LevelType.normalLevel);
        ui.BossLevelVectoryPanel = VictoryPanel("BossLevelVectoryPanel", canvas.transform, VectoryManager.LevelType.bossLevel);

        Make("Keys", canvas.transform).AddComponent<KeysManager>();
    }

    private static GameObject VictoryPanel(string name, Transform parent, VectoryManager.LevelType type)
    {
        GameObject panel = Make(name, parent);
        VectoryManager victory = panel.AddComponent<VectoryManager>();
        victory.m_LevelType = type;
        // Program counts the active children among these three icons as the number of stars shown.
        victory.vectoryStars = Icons("VectoryStars", panel.transform, 3);
        victory.surplusTimeText = Label("SurplusTime", panel.transform);
        victory.vectoryCoinsText = Label("VectoryCoins", panel.transform);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>A level scene: the player at the start, the camera, the UI, then the level's own objects.</summary>
    public static GameObject BuildLevel(Vector3 start, Action content = null)
    {
        GameObject player = BuildPlayer(start);
        BuildCamera(player);
        BuildLevelUI();
        // Content runs last, after the player, camera and UI exist; with null content the level
        // holds only those shared parts.
        content?.Invoke();
        return player;
    }
}
