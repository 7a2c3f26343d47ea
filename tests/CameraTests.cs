/*
 * Checks the main camera's setup and the level music chosen by scene name. Also covers camera
 * zones that ease the camera's bounding box once the player leaves them. The rest are objects that
 * move with the camera or a target: a sliding background, a wrapping sprite strip, a canvas-sized
 * background, a follower, a 2D look-at and an input-driven character. Level-based tests place the
 * player with Stand, which grounds it, moves it and runs three frames, so the camera rests on that
 * point before anything is read. The other tests build a bare object with Host.Build and step
 * frames themselves.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using CreativeSpore.SmartColliders;
using UnityEngine;
using Xunit;

/// <summary>The camera, its zones, and the backgrounds and props that follow it.</summary>
public class CameraTests : GameTest
{
    /// <summary>Puts the player on the ground at the point, so the camera comes to rest there.</summary>
    private static void Stand(GameObject player, float x, float y)
    {
        // Marking the first bottom ray as touching makes the player count as standing, so it stays
        // at the given y instead of falling.
        player.GetComponent<SmartPlatformCollider>().SkinBottomRayContacts[0] = true;
        player.transform.position = new Vector3(x, y, 0);
        Host.Frames(3);
    }

    [Fact]
    public void TheCameraTakesItsPixelSizeSizesItsChildCamerasAndTurnsVerticalParallaxOff()
    {
        Level();
        Camera main = Camera.main;
        Camera background = main.transform.Find("Background Camera").GetComponent<Camera>();
        // Expected size is 1080 / (2 × 69) ≈ 7.8261, checked to four places; the Background Camera
        // child must match it exactly.
        Assert.Equal(1080f / (2 * 69f), main.orthographicSize, 4);
        Assert.Equal(main.orthographicSize, background.orthographicSize);
        Assert.False(main.GetComponent<ProCamera2DParallax>().ParallaxVertical);
    }

    /// <summary>
    /// Each row maps a scene name to the clip the music manager must pick; World9-9 expects
    /// BGM_Title.
    /// </summary>
    [Theory]
    [InlineData("World1-3B", "BGM_Land")]
    [InlineData("World4-3A", "BGM_Snow")]
    [InlineData("World1-Care", "BGM_Sky")]
    [InlineData("World4-2B", "BGM_Sea")]
    [InlineData("World3-4", "BGM_Sand")]
    [InlineData("World3-3", "BGM_Desert")]
    [InlineData("World2-Ship", "BGM_Cave")]
    [InlineData("World5-2", "BGM_World5_1_3")]
    [InlineData("World5-4", "BGM_World5_4")]
    [InlineData("World3-Boss", "BGM_Boss")]
    [InlineData("World9-9", "BGM_Title")]
    public void TheLevelMusicIsChosenByTheSceneName(string scene, string music)
    {
        Level(scene: scene);
        AudioSource audio = MusicManager.instance.GetComponent<AudioSource>();
        Assert.Equal(music, audio.clip.name);
        Assert.True(audio.isPlaying);
    }

    /// <summary>
    /// Each row sets one side flag and places the player 3 units below or left of the zone's centre
    /// at x 10. The box eases only when the flag names that same side.
    /// </summary>
    [Theory]
    [InlineData(true, false, false, false, 0f, -3f, true)]
    [InlineData(false, true, false, false, 0f, -3f, false)]
    [InlineData(false, false, true, false, -3f, 0f, true)]
    [InlineData(false, false, false, true, -3f, 0f, false)]
    public void CameraRectCtrlEasesTheBoxOnceThePlayerLeavesOnTheSetSide(bool down, bool up, bool left, bool right, float x, float y, bool eases)
    {
        CameraRectCtrl zone = null;
        GameObject player = Level(() => zone = Scenes.BuildCameraRect(new Vector3(10, 0, 0), new Vector3(0, -5, 0), new Vector3(40, 15, 0)));
        PixelPerfectCameraCtrl box = Camera.main.GetComponent<PixelPerfectCameraCtrl>();
        // The box starts at (−20, −10, 40, 20); an eased result moves x to 0 and y to −5, while
        // width 40 and height 20 stay.
        box.BoundingBox = new Rect(-20, -10, 40, 20);
        zone.PlayerIsOnThisDown = down;
        zone.PlayerIsOnThisUp = up;
        zone.PlayerIsOnThisLeft = left;
        zone.PlayerIsOnThisRight = right;
        Stand(player, 10 + x, y);

        // The exit trigger starts the ease. At 0.5 s the box is partway and at 3.7 s it is done; a
        // further second must not change it.
        Host.TriggerExit(zone.gameObject, player);
        Host.Run(0.5f);
        Rect halfway = box.BoundingBox;
        Host.Run(3.2f);
        Rect eased = box.BoundingBox;
        Host.Run(1f);
        Assert.Equal(eased, box.BoundingBox);
        if (!eases)
        {
            Assert.Equal(new Rect(-20, -10, 40, 20), eased);
            return;
        }
        // Halfway, x must lie between −19 and −1, strictly inside the move from −20 to 0.
        Assert.InRange(halfway.x, -19f, -1f);
        Assert.Equal(0f, eased.x, 1);
        Assert.Equal(-5f, eased.y, 1);
        Assert.Equal(40f, eased.width, 1);
        Assert.Equal(20f, eased.height, 1);
        // The camera's x equals the box's left edge plus half the view width (orthographicSize ×
        // aspect), so the view's left edge sits on xMin.
        Assert.Equal(eased.xMin + Camera.main.orthographicSize * Camera.main.aspect, Camera.main.transform.position.x, 3);
    }

    [Fact]
    public void TheBackgroundSlidesItsShareOfTheCameraPathAndSitsOnTheCameraBottom()
    {
        BackGroundManager background = null;
        GameObject player = Level(() =>
        {
            background = Scenes.BuildBackGround(0, 10, 110, 90);
            background.isVerticalAdapt = true;
        });
        // At player x 5 the background stays at the origin. At x 60 it has slid 10 units, and with
        // isVerticalAdapt its y is the camera's bottom edge, 4 − orthographicSize.
        Stand(player, 5, 4);
        Assert.Equal(Vector3.zero, background.transform.position);

        Stand(player, 60, 4);
        Assert.Equal(10f, background.transform.position.x, 4);
        Assert.Equal(4f - Camera.main.orthographicSize, background.transform.position.y, 4);
    }

    [Fact]
    public void TheSpriteStripScrollsWithTheCameraAndWrapsAtItsEnds()
    {
        SpriteCycleParallax strip = null;
        GameObject player = Level(() => strip = Scenes.BuildSpriteCycle(3, 2f, new Vector2(0.5f, 0.5f)));
        // Xs rereads the three children's local x on each call, so it reflects every move.
        float[] Xs() => new[] { strip.transform.GetChild(0).localPosition.x, strip.transform.GetChild(1).localPosition.x, strip.transform.GetChild(2).localPosition.x };
        Assert.Equal(new[] { 0f, 2f, 4f }, Xs());

        // At x 6 every child shifts by 3, half the camera's move; the one that would reach 7 wraps
        // back by the strip length 6 (3 × 2) to 1. At x −6 the shift is −3, and the child at −3
        // wraps forward to 3.
        Stand(player, 6, 4);
        Assert.Equal(new[] { 3f, 5f, 1f }, Xs());
        Assert.Equal(2f, strip.transform.localPosition.y);
        Stand(player, -6, 4);
        Assert.Equal(new[] { 3f, -1f, 1f }, Xs());
    }

    [Fact]
    public void BgAdaptCameraSizesItsSpriteToTheScaledCanvas()
    {
        // A canvas of 1920 × 1080 at scale 0.01 spans 19.2 × 10.8 world units, and the sprite's
        // size must match that after one frame.
        SpriteRenderer background = null;
        Host.Build(() =>
        {
            GameObject canvas = new GameObject("Canvas", typeof(RectTransform)) { tag = Tags.Canvas };
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920, 1080);
            canvas.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            background = Scenes.Renderer(Scenes.Make("Background"));
            background.gameObject.AddComponent<BgAdaptCamera>();
        });
        Host.Frame();
        Assert.Equal(19.2f, background.size.x, 3);
        Assert.Equal(10.8f, background.size.y, 3);
    }

    [Fact]
    public void FollowKeepsItsOffsetFromTheTarget()
    {
        Transform target = Scenes.Make("Target").transform;
        Follow follow = null;
        Host.Build(() =>
        {
            follow = Scenes.Make("Follower").AddComponent<Follow>();
            follow.target = target;
            follow.offset = new Vector3(1, 2, 0);
        });
        // The target moves after the follower is built, so the offset must be applied per frame:
        // (5,−1,0) + (1,2,0) = (6,1,0).
        target.position = new Vector3(5, -1, 0);
        Host.Frame();
        Assert.Equal(new Vector3(6, 1, 0), follow.transform.position);
    }

    [Fact]
    public void LookAt2DTurnsItsUpTowardTheTarget()
    {
        LookAt2D look = null;
        Host.Build(() =>
        {
            look = Scenes.Make("Arrow").AddComponent<LookAt2D>();
            look.Target = Scenes.Make("Target").transform;
        });
        // The target lies up and left at 45°, so the arrow's up becomes (−0.7071, 0.7071).
        look.Target.position = new Vector3(-3, 3, 0);
        Host.Frame();
        Assert.Equal(-0.7071f, look.transform.up.x, 3);
        Assert.Equal(0.7071f, look.transform.up.y, 3);
    }

    [Fact]
    public void CharacterMotionFacesTheInputAndSetsTheSpeed()
    {
        GameObject character = null;
        Host.Build(() =>
        {
            character = Scenes.Make("Character");
            character.AddComponent<Animator>();
            character.AddComponent<CharacterMotion>();
        });
        Animator animator = character.GetComponent<Animator>();
        // Input −0.5 faces the character left (right.x −1) with Forward 0.5, its magnitude. Zero
        // input keeps the last facing and sets Forward to 0. Input 1 faces right with Forward 1.
        Host.SetAxis("Horizontal", -0.5f);
        Host.Frame();
        Assert.Equal(-1f, character.transform.right.x, 4);
        Assert.Equal(0.5f, animator.GetFloat("Forward"));

        Host.SetAxis("Horizontal", 0f);
        Host.Frame();
        Assert.Equal(-1f, character.transform.right.x, 4);
        Assert.Equal(0f, animator.GetFloat("Forward"));

        Host.SetAxis("Horizontal", 1f);
        Host.Frame();
        Assert.Equal(1f, character.transform.right.x, 4);
        Assert.Equal(1f, animator.GetFloat("Forward"));
    }
}
