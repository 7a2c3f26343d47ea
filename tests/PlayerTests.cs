/*
 * Tests of the player, driven through a Host that fakes key presses, frames, elapsed time and
 * physics contacts. PlayerTest supplies the helpers: it reports ground contact in place of the
 * engine's rays, loads a level after setting the form the player should start in, and picks a form
 * child by its tag. Each test then presses keys or raises triggers and checks velocity, facing,
 * animator state, the PlayerPrefs counters "NowBulletNum" and "ReviveMushroom", UI labels and
 * which player object exists. The tests set these counters before loading the level, because the
 * player reads them during play.
 */
using System.Linq;
using CreativeSpore.SmartColliders;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Helpers of the player's tests: the test says what the physics engine would.</summary>
public abstract class PlayerTest : GameTest
{
    protected static SmartPlatformController Controller(GameObject player)
    {
        return player.GetComponent<SmartPlatformController>();
    }

    /// <summary>Sets whether the player's bottom rays touch the ground.</summary>
    protected static void Stand(GameObject player, bool grounded)
    {
        // Writes only the first bottom ray's contact flag, and the player's physics checks read it
        // back on later frames.
        player.GetComponent<SmartPlatformCollider>().SkinBottomRayContacts[0] = grounded;
    }

    /// <summary>Boots, sets the form PassLevelTrigger would have kept, then loads the level.</summary>
    protected static GameObject Level(int mamioState, System.Action content = null)
    {
        // Order matters: Boot creates GameManager.Instance, and mamioState must be set before the
        // level loads so the player starts in that form, as the form theory below checks.
        Boot();
        GameManager.Instance.mamioState = mamioState;
        return Level(content);
    }

    protected static GameObject Form(GameObject player, string tag)
    {
        // Cast<Transform>() enumerates direct children only, and First throws
        // InvalidOperationException when no child carries the tag, so a missing form fails loudly
        // instead of returning null.
        return player.transform.Cast<Transform>().First(t => t.gameObject.tag == tag).gameObject;
    }

    protected static GameObject Find(string name)
    {
        // GameObject.Find only sees active objects, so Assert.Null on it passes for objects that
        // were destroyed or deactivated.
        return GameObject.Find(name);
    }
}

public class PlayerTests : PlayerTest
{
    [Fact]
    public void WalksJumpsOnlyFromTheGroundAndShootsOnlyWithABullet()
    {
        GameObject player = Level();
        SmartPlatformController controller = Controller(player);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Stand(player, true);
        controller.isShoot = true;
        PlayerPrefs.SetInt("NowBulletNum", 1);
        // Clearing the recorded triggers makes the list checked below hold only what this test
        // causes.
        controller.m_animator.triggers.Clear();

        Host.Touch("Left", true);
        Host.Frame();
        // One frame of walking left gives a horizontal speed of 3 and flips the scale's x to -1 to
        // face left.
        Assert.Equal(new Vector2(-3f, 0f), body.velocity);
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.Equal(1f, controller.horizontalCoefficient);

        Host.Touch("Left", false);
        Host.Press(KeyCode.Space);
        Host.Frame();
        // A grounded Space press sets the upward speed to 8 and starts the jump sound.
        Assert.Equal(new Vector2(0f, 8f), body.velocity);
        Assert.True(SoundManager.instance.jumpAudio.isPlaying);
        Stand(player, false);
        Host.Run(0.5f);
        Stand(player, true);
        Host.Run(0.5f);
        // After half a second in the air and half a second back on the ground, the vertical speed
        // has settled to 0.
        Assert.Equal(0f, body.velocity.y);

        // Releasing and leaving the ground first makes the next press a fresh one made in the air,
        // which must not jump: the speed stays downward.
        Host.Release(KeyCode.Space);
        Stand(player, false);
        Host.Frame();
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.True(body.velocity.y < 0);
        // The triggers must appear in exactly this order, one per change of movement state across
        // the walk, the jump, the landing and the airborne press.
        Assert.Equal(new[] { "Walking", "Jumping", "Idle", "Jumping" }, controller.m_animator.triggers);

        Host.Press(KeyCode.F);
        Host.Frame();
        Bullet bullet = Assert.Single(Object.FindObjectsOfType<Bullet>());
        // The bullet takes the player's facing: -1, matching the scale set by walking left.
        Assert.Equal(-1f, bullet.moveDirection);
        Assert.Equal(0, PlayerPrefs.GetInt("NowBulletNum"));
        Assert.Equal("Player_Shoot", SoundManager.instance.playerAudio.lastPlayed.name);
        Host.Release(KeyCode.F);
        Host.Frame();
        Host.Press(KeyCode.F);
        Host.Frame();
        // With the count at 0 a second press after a release spawns nothing, so the first bullet
        // is still the only one.
        Assert.Single(Object.FindObjectsOfType<Bullet>());
    }

    /// <summary>
    /// mamioState 1 shows the small form, 2 the big form unarmed, and 3 the big form with the gun.
    /// </summary>
    [Theory]
    [InlineData(1, Tags.Player_Small, false)]
    [InlineData(2, Tags.Player_Big, false)]
    [InlineData(3, Tags.Player_Big, true)]
    public void StartShowsTheKeptFormWithItsCollidersAndGun(int mamioState, string shown, bool armed)
    {
        GameObject player = Level(mamioState);
        bool big = shown == Tags.Player_Big;

        Assert.True(Form(player, shown).activeSelf);
        // The small form must be active exactly when the big one is not.
        Assert.NotEqual(big, Form(player, Tags.Player_Small).activeSelf);
        Assert.Same(Form(player, shown).GetComponent<Animator>(), Controller(player).m_animator);
        // Each of the three colliders has one height per form; the asserted values are compared
        // exactly.
        Assert.Equal(big ? 1.468519f : 0.8449966f, player.GetComponent<BoxCollider2D>().size.y);
        Assert.Equal(big ? 1.326531f : 0.7273249f, player.GetComponent<SmartPlatformCollider>().Size.y);
        Assert.Equal(big ? 1.309223f : 0.7052612f, Find("PlayerBoxCollider").GetComponent<BoxCollider2D>().size.y);
        Assert.Equal(armed, Controller(player).isShoot);
    }

    [Fact]
    public void AScriptedPlayerKeepsItsStateAndAFrozenOneOnlyFollowsTheGround()
    {
        GameObject player = Level();
        SmartPlatformController controller = Controller(player);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Stand(player, true);
        // With isUpdate set, the controller keeps a state set from code and ignores input: two
        // frames of Left and Space leave the speed at zero, the facing unchanged and the animator
        // on Walking.
        controller.isUpdate = true;
        controller.SetNextState(SmartPlatformController.eState.Walking);
        Host.Press(KeyCode.LeftArrow);
        Host.Press(KeyCode.Space);
        Host.Frames(2);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(1f, player.transform.localScale.x);
        Assert.True(controller.m_animator.GetCurrentAnimatorStateInfo(0).IsName("Walking"));

        controller.isUpdate = false;
        // With isUpdate and isMove both cleared, the player stays still, its horizontal
        // coefficient drops to 0 and the animator falls back to Idle.
        controller.isMove = false;
        Host.Frames(2);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(0f, controller.horizontalCoefficient);
        Assert.True(controller.m_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }

    [Fact]
    public void ABulletRollsHopsAndEndsAtAWallOffScreenOrInAnEnemy()
    {
        GameObject player = Level(() => Scenes.BuildEgg(new Vector3(4, 0, 0)));
        GameObject ground = Scenes.Make("Ground");
        ground.AddComponent<BoxCollider2D>();
        Stand(player, true);
        Controller(player).isShoot = true;
        // Three bullets, one for each of the three shots this test fires.
        PlayerPrefs.SetInt("NowBulletNum", 3);

        Bullet bullet = Shoot();
        float x = bullet.transform.position.x;
        Host.Run(0.5f);
        // Half a second moves the bullet 3 units, a horizontal speed of 6, checked to one decimal
        // place.
        Assert.Equal(x + 3f, bullet.transform.position.x, 1);
        Rigidbody2D body = bullet.GetComponent<Rigidbody2D>();
        float speed = body.velocity.y;
        Host.CollisionEnter(bullet.gameObject, ground, Vector2.down);
        Host.CollisionEnter(bullet.gameObject, ground, Vector2.down);
        // Two downward ground contacts in a row leave the vertical speed 6 above what it was
        // before them.
        Assert.Equal(speed + 6f, body.velocity.y);
        Host.Frame();
        Assert.True(bullet);
        // Unity's bool conversion on an object turns false once it is destroyed; a contact from
        // the side counts as a wall and removes the bullet by the next frame.
        Host.CollisionEnter(bullet.gameObject, ground, Vector2.right);
        Host.Frame();
        Assert.False(bullet);

        bullet = Shoot();
        // A bullet moved far off-screen to x 100 is removed within two frames.
        bullet.transform.position = new Vector3(100, 0, 0);
        Host.Frames(2);
        Assert.False(bullet);

        bullet = Shoot();
        GameObject egg = Find("Egg");
        Host.TriggerEnter(egg, bullet.gameObject);
        Host.Frame();
        Assert.False(bullet);
        Assert.True(egg.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Die"));
        // All three bullets have been fired, so the label reads "0" after the egg is hit and plays
        // Die.
        Assert.Equal("0", Find("Bullets").GetComponent<UnityEngine.UI.Text>().text);
    }

    /// <summary>
    /// Presses and releases with a frame each, so every call starts from a released key.
    /// FindObjectOfType returns a single bullet, and the callers check that the previous bullet is
    /// gone before they shoot again.
    /// </summary>
    private static Bullet Shoot()
    {
        Host.Press(KeyCode.F);
        Host.Frame();
        Host.Release(KeyCode.F);
        Host.Frame();
        return Object.FindObjectOfType<Bullet>();
    }

    [Fact]
    public void AHitShrinksTheBigFormWithAShortStealthAndKillsTheSmallForm()
    {
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        PlayerPrefs.SetInt("NowBulletNum", 4);
        // The player starts in form 3, big and armed, with the egg placed 1 unit away.
        GameObject player = Level(3, () => Scenes.BuildEgg(new Vector3(1, 0, 0)));
        SmartPlatformController controller = Controller(player);
        Host.Frame();
        GameObject egg = Find("Egg");

        Host.TriggerEnter(egg, player);
        Assert.False(controller.isShoot);
        Assert.Equal(0, PlayerPrefs.GetInt("NowBulletNum"));
        // The first hit takes the gun, sets the bullets to 0, drops the form to 1 and plays
        // Player_BeAttacked, all before any frame runs.
        Assert.Equal(1, GameManager.Instance.mamioState);
        Assert.Equal("Player_BeAttacked", SoundManager.instance.playerAudio.lastPlayed.name);
        Host.Run(1.1f);
        // After 1.1 s the swap is visible: the small form is active and the big one hidden.
        Assert.True(Form(player, Tags.Player_Small).activeSelf);
        Assert.False(Form(player, Tags.Player_Big).activeSelf);

        // A touch right after the first hit, and a direct Danger() call, both land during the
        // stealth and must leave the player moving.
        Host.TriggerEnter(egg, player);
        controller.Danger();
        Assert.True(controller.isMove);
        Host.Run(1.2f);
        Assert.False(controller.isStealth);
        Host.TriggerEnter(egg, player);
        Assert.False(controller.isMove);
        // Once the stealth is over after 1.2 s, a hit on the small form stops the player and costs
        // one life, from 3 down to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("ReviveMushroom"));
    }

    [Theory]
    [InlineData("KillsOnTouch")]
    [InlineData("KillCollider")]
    [InlineData("Timer")]
    public void LosingTheLastLifeOpensTheGameOverPanel(string killer)
    {
        PlayerPrefs.SetInt("ReviveMushroom", 1);
        PlayerPrefs.SetInt("NowBulletNum", 2);
        GameObject player = Level(() =>
        {
            Scenes.Make("Spikes").AddComponent<BoxCollider2D>().gameObject.AddComponent<KillsOnTouch>();
            Scenes.BuildKillCollider(new Vector3(0, -5, 0));
        });
        if (killer == "KillsOnTouch") Host.TriggerEnter(Find("Spikes"), player);
        if (killer == "KillCollider") Host.TriggerEnter(Find("KillCollider"), Find("PlayerBoxCollider"));
        if (killer == "Timer") GameTimer.instance.Timer = 1;
        Host.Run(1f);
        Assert.False(Controller(player).isMove);
        Assert.Equal(0, PlayerPrefs.GetInt("ReviveMushroom"));
        Assert.Equal(0, PlayerPrefs.GetInt("NowBulletNum"));
        // With one life, the death zeroes lives and bullets and opens the game-over panel within a
        // second.
        Assert.True(GameUImanager.instance.GameOverPanel.activeSelf);

        float timer = GameTimer.instance.Timer;
        Host.Run(3f);
        // After game over the timer stays frozen and the same player object remains, so no restart
        // happens.
        Assert.Equal(timer, GameTimer.instance.Timer);
        Assert.Same(player, GameObject.FindGameObjectWithTag(Tags.player));
    }

    [Fact]
    public void ADeathWithALifeLeftRestartsTheLevelOnce()
    {
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        GameObject player = Level(() => Scenes.Make("Spikes").AddComponent<BoxCollider2D>().gameObject.AddComponent<KillsOnTouch>());
        Host.TriggerEnter(Find("Spikes"), player);
        Host.TriggerEnter(Find("Spikes"), player);
        // Two touches in a row cost only one life, 3 down to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("ReviveMushroom"));

        Host.Run(1.4f);
        Assert.Same(player, GameObject.FindGameObjectWithTag(Tags.player));
        Host.Run(0.2f);
        // The player object is still there at 1.4 s and has been replaced by 1.6 s, when the level
        // reloads.
        Assert.NotSame(player, GameObject.FindGameObjectWithTag(Tags.player));
        Assert.Equal("World1-1", SceneManager.GetActiveScene().name);
        Assert.Equal("1", Find("Lives").GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(GameUImanager.instance.GameOverPanel.activeSelf);
    }

    [Fact]
    public void ADeathPastACheckpointRestartsThereWithKeysAndStarsKept()
    {
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        GameObject player = Level(() =>
        {
            Scenes.BuildCheckPoint(new Vector3(20, 0, 0));
            Scenes.BuildKey("Key1", new Vector3(5, 0, 0));
            Scenes.BuildKey("Key2", new Vector3(7, 0, 0));
            Scenes.BuildDoor(new Vector3(8, 0, 0));
            Scenes.BuildLevelStar("Star2", new Vector3(6, 0, 0));
            Scenes.BuildKillCollider(new Vector3(30, -5, 0));
        });
        Host.TriggerEnter(Find("Key1"), player);
        Host.TriggerEnter(Find("Key2"), player);
        // Two keys were picked up and the door spends one, which leaves keyNum at 1.
        Host.SmartCollisionStay(Find("Door"), player, Vector2.left); // one key spent
        Host.TriggerEnter(Find("Star2"), player);
        Host.TriggerEnter(Find("CheckPoint"), player);
        Assert.Same(Find("CheckPoint").transform, Controller(player).CheckPoint);
        Host.TriggerEnter(Find("KillCollider"), Find("PlayerBoxCollider"));
        Host.Run(1.6f);

        // The restart replaces the player, so it must be looked up again by tag.
        player = GameObject.FindGameObjectWithTag(Tags.player);
        Assert.Equal(20f, player.transform.position.x);
        Assert.Same(Find("CheckPoint").transform, Controller(player).CheckPoint);
        Assert.Null(Find("Key1"));
        Assert.Null(Find("Key2"));
        Assert.Equal(1, KeysManager.instance.keyNum);
        Assert.Null(Find("Star2"));
        Assert.Equal(new[] { "Star2" }, UnlockLevelStarManager.Instance.starList);
        Camera camera = Camera.main;
        Vector3 root = camera.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DParallax>().RootPosition;
        // The parallax root sits half a view width to the right of the checkpoint, at the view's
        // half-height; for example, orthographicSize 5 with aspect 2 gives (30, 5, 0).
        Assert.Equal(new Vector3(20f + camera.orthographicSize * camera.aspect, camera.orthographicSize, 0), root);
    }
}
