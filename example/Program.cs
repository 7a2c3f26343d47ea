using System;
using System.Collections.Generic;
using System.Linq;
using CreativeSpore.SmartColliders;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// The game's start. The example does the engine's part only: it loads the first scene, runs
/// frames, presses keys and sends the contacts a physics engine would, and tells each step from
/// the game's own state. The level data and PlayerPrefs stay in the data folder, so a later start
/// goes on from this one's progress.
/// </summary>
public static class Program
{
    private static List<string> s_lines;
    private static GameObject s_player;

    public static int Main(string[] args)
    {
        Host.Echo = false;
        foreach (string line in PlayThrough(Application.persistentDataPath)) Console.WriteLine(line);
        foreach (Exception e in Host.Exceptions) Console.WriteLine("script error: " + e.Message);
        return Host.Exceptions.Count == 0 ? 0 : 1;
    }

    /// <summary>Starts the game on the given data folder and plays it through once; returns the step lines.</summary>
    public static List<string> PlayThrough(string dataFolder)
    {
        s_lines = new List<string>();
        s_player = null;
        Host.Reset(dataFolder);
        Scenes.RegisterScenes();

        // 1-2: the first scene holds the managers and the title.
        Host.Load(Scenes.Title);
        Host.Frames(2);
        bool copied = Host.Logs.Contains("unity in Android!!!>>>>>>>>>>>");
        Say("1 Boot ({0}): {1} kept across scenes; ad SDK {2}; language {3}; music {4}; level data {5}", Scene(),
            string.Join(", ", new MonoBehaviour[] { GameManager.Instance, XmlManager.Instance, MusicManager.instance, SoundManager.instance, PlayerInfo.instance, GoogleAdmob.Instance, AdSdkManager.Instance }.Select(m => m.name)),
            AdSdkManager.Instance.GetComponents<MonoBehaviour>().First(b => b != AdSdkManager.Instance).GetType().Name, PlayerPrefs.GetInt("Language"), MusicManager.instance.GetComponent<AudioSource>().clip.name,
            copied ? "copied to " + Application.persistentDataPath + " (first run)" : "already saved (no copy)");

        Player title = Object.FindObjectOfType<Player>();
        Host.Run(1f);
        float ran = title.transform.position.x;
        title.TopToStart();
        int stopped = Object.FindObjectsOfType<BgMove>().Count(move => !move.enabled);
        Host.Frames(2);
        Say("2 Title: the player ran to x {0:0.0}; TopToStart stopped {1} BgMove, reported '{2}', loaded {3}",
            ran, stopped, Host.Logs.Last(l => l.StartsWith("QuickSDK")), Scene());

        // 3: the map.
        Map("3");
        GameObject.Find(Scenes.World1_1).GetComponent<ChooseLevelBtn>().LevelBtnEvent();
        Host.Frame();
        float pressed = Time.time;
        Say("  pressed World1-1: {0} loads {1}", Scene(), GameManager.Instance.loadSceneName);

        // 4: the transition.
        Until(() => Scene() == Scenes.World1_1);
        Say("4 {0}: Loading loaded {1} after {2:0.0} s", Scenes.Transition, Scene(), Time.time - pressed);

        PlayWorld1_1();

        // 6: the victory panel counts the seconds left into coins, then back to the map.
        VectoryManager victory = Object.FindObjectOfType<VectoryManager>();
        int seconds = (int)GameTimer.instance.Timer;
        int coins = PlayerPrefs.GetInt("Coins");
        Until(() => GameTimer.instance.Timer <= 0);
        Say("6 {0}: {1} star(s) shown, {2} s left counted into coins {3} -> {4}; BackToMap",
            victory.name, victory.vectoryStars.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf),
            seconds, coins, victory.vectoryCoinsText.text);
        victory.BackToMap();
        Host.Frames(2);
        Map("6");
        return s_lines;
    }

    /// <summary>5: walk right, hit the box from below, take the mushroom, stomp the Egg, take the star, reach the flag.</summary>
    private static void PlayWorld1_1()
    {
        s_player = GameObject.FindGameObjectWithTag(Tags.player);
        Box box = Object.FindObjectOfType<Box>();
        Egg egg = Object.FindObjectOfType<Egg>();
        GameObject star = GameObject.Find("Star1");
        PassLevelTrigger flag = Object.FindObjectOfType<PassLevelTrigger>();
        egg.GetComponent<SmartRectCollider2D>().SkinBottomRayContacts[0] = true;
        Until(() => Grounded());
        Say("5 {0}: {1} at x 0, timer {2}, music {3}, Star1 {4}", Scene(), Form(), GameTimer.instance.TimerText.text,
            MusicManager.instance.GetComponent<AudioSource>().clip.name, star ? "to take" : "already earned (hidden)");

        WalkTo(box.transform.position.x);
        Host.Press(KeyCode.Space);
        Until(() => Bounds(s_player).max.y >= Bounds(box.gameObject).min.y);
        Host.SmartCollisionStay(box.gameObject, s_player, Vector2.down);
        Rigidbody2D body = s_player.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(body.velocity.x, 0);
        Host.Release(KeyCode.Space);
        Until(() => Grounded());
        Mushroom mushroom = Object.FindObjectOfType<Mushroom>();
        Say("  walked right to the {0} and hit it from below: a {1} comes out, box sprite {2}", box.name, mushroom.name, Sprite(box.gameObject));

        // The mushroom stands on the box, walks off once its Appear clip ends in Run, and falls to the floor.
        SmartRectCollider2D rays = mushroom.GetComponent<SmartRectCollider2D>();
        rays.SkinBottomRayContacts[0] = true;
        Host.Run(0.5f);
        mushroom.GetComponent<Animator>().Play("Run");
        Until(() => Bounds(mushroom.gameObject).min.x > Bounds(box.gameObject).max.x);
        rays.SkinBottomRayContacts[0] = false;
        Until(() => Bounds(mushroom.gameObject).min.y <= 0);
        rays.SkinBottomRayContacts[0] = true;
        WalkTo(Bounds(mushroom.gameObject).min.x - Bounds(s_player).extents.x);
        Host.TriggerEnter(mushroom.gameObject, s_player);
        Host.Run(1.1f);
        Say("  took the mushroom at x {0:0.0}: {1}", s_player.transform.position.x, Form());

        Host.Press(KeyCode.RightArrow);
        Until(() => egg.transform.position.x - s_player.transform.position.x <= 2f);
        Host.Press(KeyCode.Space);
        Until(() => body.velocity.y < 0);
        // The jump comes down on the Egg: the player's feet touch its top.
        s_player.transform.position = new Vector3(egg.transform.position.x, Bounds(egg.gameObject).max.y, 0);
        Host.TriggerEnter(egg.gameObject, s_player);
        bool dying = egg.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Die");
        float bounce = body.velocity.y;
        Host.Release(KeyCode.Space);
        Host.Release(KeyCode.RightArrow);
        Until(() => Grounded());
        Host.Run(1f);
        Say("  stomped the Egg at x {0:0.0}: Die {1}, the player bounced up at {2:0.0}, the Egg is gone {3}",
            s_player.transform.position.x, dying, bounce, !egg);

        if (star)
        {
            WalkTo(star.transform.position.x);
            Host.TriggerEnter(star, s_player);
            Host.Frame();
            Say("  took {0}: level stars held {1}", star.name, string.Join(", ", UnlockLevelStarManager.Instance.starList));
        }

        WalkTo(flag.transform.position.x);
        Host.TriggerEnter(flag.gameObject, s_player);
        Host.Frame();
        XmlManager.Instance.LoadXml();
        Say("  reached the flag: {0} state {1}, {2} state {3}, form kept {4}, panel shown {5}", Scene(), Info(Scene()).state,
            flag.transform.GetChild(0).name, Info(flag.transform.GetChild(0).name).state, GameManager.Instance.mamioState,
            GameUImanager.instance.VectoryPanel.activeSelf ? GameUImanager.instance.VectoryPanel.name : "none");
    }

    /// <summary>Prints the map: the shown world, the counters, the panels and World1's level states.</summary>
    private static void Map(string step)
    {
        MenuManager menu = Object.FindObjectOfType<MenuManager>();
        DataShow data = DataShow.instance;
        PanelSwitch panels = Object.FindObjectOfType<PanelSwitch>();
        ChooseLevelBtn first = GameObject.Find(Scenes.World1_1).GetComponent<ChooseLevelBtn>();
        string[] shown = panels.allPanels.Where(p => p.activeSelf).Select(p => p.name).ToArray();
        Say("{0} Map ({1}): {2} shown; stars {3}, lives {4}, coins {5}, bullets {6}; panels shown: {7}; fingertip {8}", step, Scene(),
            menu.levelMaps.First(m => m.activeSelf).name, data.openLevelStarText.text, data.lifeValueText.text, data.coinsText.text,
            data.bulletText.text, shown.Length == 0 ? "none" : string.Join(", ", shown), first.m_fingertip.activeSelf ? "on World1-1" : "off");
        Say("  World1: {0}", string.Join(", ", Scenes.World1Levels.Select(State)));
    }

    private static string State(string level)
    {
        LevelInfo info = Info(level);
        string[] states = { "locked", "openable", "open", "passed" };
        string text = level + " " + states[info.state];
        if (info.state == 1 && info.price > 0) text += " (" + info.price + " star)";
        int stars = info.star1 + info.star2 + info.star3;
        return stars > 0 ? text + " " + new string('*', stars) : text;
    }

    private static LevelInfo Info(string level)
    {
        return XmlManager.Instance.levelInfoDict[level];
    }

    private static string Form()
    {
        return s_player.transform.Cast<Transform>().First(t => t.gameObject.activeSelf && t.tag.StartsWith("Player_")).name;
    }

    private static string Sprite(GameObject go)
    {
        return go.GetComponent<SpriteRenderer>().sprite.name;
    }

    private static Bounds Bounds(GameObject go)
    {
        return go.GetComponent<Collider2D>().bounds;
    }

    private static bool Grounded()
    {
        return s_player.GetComponent<SmartPlatformController>().IsGrounded;
    }

    /// <summary>Holds the right arrow until the player reaches x.</summary>
    private static void WalkTo(float x)
    {
        Host.Press(KeyCode.RightArrow);
        Until(() => s_player.transform.position.x >= x);
        Host.Release(KeyCode.RightArrow);
    }

    /// <summary>Runs frames until done, at most 20 s. In a level it plays the physics engine's part
    /// for the player: the floor is at y = 0, and the player's bottom rays touch it while standing there.</summary>
    private static void Until(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            if (frame == 1200) throw new InvalidOperationException("not reached in 20 s, in " + Scene());
            Host.Frame();
            if (s_player)
            {
                Rigidbody2D body = s_player.GetComponent<Rigidbody2D>();
                bool onFloor = s_player.transform.position.y <= 0 && body.velocity.y <= 0;
                if (onFloor) s_player.transform.position = new Vector3(s_player.transform.position.x, 0, 0);
                s_player.GetComponent<SmartPlatformCollider>().SkinBottomRayContacts[0] = onFloor;
            }
        }
    }

    private static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    private static void Say(string format, params object[] args)
    {
        s_lines.Add(string.Format(format, args));
    }
}
