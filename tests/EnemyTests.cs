/*
 * Tests each enemy's reaction to stomps, side touches, bullets and invincible touches, and each
 * enemy's own movement. Build maps an enemy name to a scene helper; the two mini-boss names are
 * instantiated from prefabs held by a boss or boss manager built ten times farther out. Ground,
 * ledge and wall contacts are faked by setting entries of each enemy's ray-contact arrays between
 * frames. Several tests also check that an enemy is deactivated off screen and returns when seen,
 * and that the victory panel hides its parent.
 */
using CreativeSpore.SmartColliders;
using UnityEngine;
using Xunit;

/// <summary>The enemies, and the roots that keep them active only while seen.</summary>
public class EnemyTests : PlayerTest
{
    private static GameObject Build(string enemy, Vector3 at)
    {
        switch (enemy)
        {
            case "Egg": return Scenes.BuildEgg(at).gameObject;
            case "Cow": return Scenes.BuildCow(at).gameObject;
            case "Frog": return Scenes.BuildFrog(at).gameObject;
            case "Worm": return Scenes.BuildWorm(at).gameObject;
            case "Crocodile": return Scenes.BuildCrocodile(at, at).gameObject;
            // at * 10 keeps the boss itself away from the test point; only the mini-boss instance
            // is placed at at.
            case "Egg_MiniBoss": return Object.Instantiate(Scenes.BuildEggBoss(at * 10).miniBoss, at, Quaternion.identity);
            // Any other name, here Frog_MiniBoss, builds the frog boss and clones the mini-boss
            // prefab from its manager.
            default:
                Scenes.BuildFrogBoss(at * 10);
                return Object.Instantiate(Find("Frog_Boss_Manager").GetComponent<Frog_Boss_Manager>().frog_Mini_BossPrefab, at, Quaternion.identity);
        }
    }

    /// <summary>
    /// The enemies' ground and wall sensing reads this collider's contact arrays, so the tests set
    /// entries by hand to fake floors, ledges and walls.
    /// </summary>
    private static SmartRectCollider2D Rays(Component enemy)
    {
        return enemy.GetComponent<SmartRectCollider2D>();
    }

    /// <summary>
    /// Rows list which touches kill which enemy: "above" is a stomp, "slant" a touch about 30°
    /// above the side, "side" a level touch, "bullet" a bullet trigger, and "invincible" a side
    /// touch while invincible.
    /// </summary>
    [Theory]
    [InlineData("Egg", "above", true)]
    [InlineData("Egg", "slant", false)]
    [InlineData("Cow", "slant", true)]
    [InlineData("Cow", "side", false)]
    [InlineData("Cow", "bullet", true)]
    [InlineData("Cow", "invincible", true)]
    [InlineData("Frog", "above", true)]
    [InlineData("Frog", "slant", false)]
    [InlineData("Frog", "bullet", true)]
    [InlineData("Frog", "invincible", true)]
    [InlineData("Crocodile", "above", false)]
    [InlineData("Crocodile", "bullet", true)]
    [InlineData("Crocodile", "invincible", true)]
    [InlineData("Worm", "above", false)]
    [InlineData("Worm", "bullet", true)]
    [InlineData("Worm", "invincible", true)]
    [InlineData("Egg_MiniBoss", "above", true)]
    [InlineData("Egg_MiniBoss", "slant", false)]
    [InlineData("Egg_MiniBoss", "bullet", true)]
    [InlineData("Egg_MiniBoss", "invincible", true)]
    [InlineData("Frog_MiniBoss", "above", true)]
    [InlineData("Frog_MiniBoss", "slant", false)]
    [InlineData("Frog_MiniBoss", "bullet", true)]
    [InlineData("Frog_MiniBoss", "invincible", true)]
    public void AStompOfAStomperABulletOrAnInvincibleTouchKillsAndAnyOtherTouchHurts(string enemy, string touch, bool dies)
    {
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        GameObject go = null;
        GameObject player = Level(() => go = Build(enemy, new Vector3(3, 0, 0)));
        Stand(player, true);
        Host.Frame();
        if (touch == "bullet")
        {
            GameObject bullet = Object.Instantiate(Scenes.BulletPrefab());
            Host.TriggerEnter(go, bullet);
            Host.Frame();
            // The bullet must be gone one frame after its hit.
            Assert.False(bullet);
        }
        else
        {
            Controller(player).isInvincible = touch == "invincible";
            // The player is placed 1 unit from the enemy: straight up, at (0.87, 0.5), which is
            // about 30° above level, or level to the right.
            Vector3 offset = touch == "above" ? Vector3.up : touch == "slant" ? new Vector3(0.87f, 0.5f, 0) : Vector3.right;
            player.transform.position = go.transform.position + offset;
            Host.TriggerEnter(go, player);
        }
        // Only a killing stomp bounces the player to a y speed of 5. isMove must equal dies, so it
        // ends false after a touch that hurts.
        bool stomped = dies && (touch == "above" || touch == "slant");
        Assert.Equal(stomped ? 5f : 0f, player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(dies, Controller(player).isMove);

        // After 1.1 s a killed enemy is destroyed and a Smoke clone exists; a survivor remains and
        // no smoke appears.
        Host.Run(1.1f);
        Assert.Equal(!dies, (bool)go);
        Assert.Equal(dies, Find("Smoke(Clone)") != null);
    }

    [Fact]
    public void AnEggWalksAtThePlayerTurnsAtAWallAndActsOnlyWhileSeenUntilTheVictoryHidesIt()
    {
        Egg egg = null;
        Stand(Level(() => egg = Scenes.BuildEgg(new Vector3(4, 0, 0))), true);
        // Grounded, the egg walks left toward the player at about 1 unit per second.
        Rays(egg).SkinBottomRayContacts[0] = true;
        float x = egg.transform.position.x;
        Host.Run(1f);
        Assert.Equal(x - 1f, egg.transform.position.x, 1);
        // One frame with a right-side wall ray set turns it, and it then moves +1 per second.
        Rays(egg).SkinRightRayContacts[1] = true;
        Host.Frame();
        Rays(egg).SkinRightRayContacts[1] = false;
        x = egg.transform.position.x;
        Host.Run(1f);
        Assert.Equal(x + 1f, egg.transform.position.x, 1);

        // At x 40 it is off screen: it is deactivated and stays at 40 instead of walking.
        egg.transform.position = new Vector3(40, 0, 0);
        Host.Run(1f);
        Assert.False(egg.gameObject.activeSelf);
        Assert.Equal(40f, egg.transform.position.x, 1);
        // Back at x 5 it is active again within three frames and resumes walking right.
        egg.transform.position = new Vector3(5, 0, 0);
        Host.Frames(3);
        Assert.True(egg.gameObject.activeSelf);
        Assert.True(egg.transform.position.x > 5f);

        GameUImanager.instance.setVectoryPanelActiveTrue();
        Host.Frame();
        Assert.False(egg.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void ACowWalksTurnsAtALedgeAndChargesAGroundedPlayerOnItsLevelBreakingOnlyBreakableBricks()
    {
        Cow cow = null;
        GameObject player = Level(() => cow = Scenes.BuildCow(new Vector3(8, 0, 0)));
        Rigidbody2D body = cow.GetComponent<Rigidbody2D>();
        // With all three bottom rays touching, the cow walks right at an x speed of 0.05.
        for (int i = 0; i < 3; i++) Rays(cow).SkinBottomRayContacts[i] = true;
        Host.Run(0.5f);
        Assert.Equal(0.05f, body.velocity.x, 2);
        // Clearing the middle ray for one frame reads as a ledge: the cow flips to scale x −1 and
        // its speed drops below 0.05.
        Rays(cow).SkinBottomRayContacts[1] = false;
        Host.Frame();
        Rays(cow).SkinBottomRayContacts[1] = true;
        Assert.Equal(-1f, cow.transform.localScale.x);
        Assert.True(body.velocity.x < 0.05f);

        // It does not charge a player 1 unit higher. Nor does it charge one at its level set with
        // Stand(player, false) and no gravity; after both it is still in Walk.
        player.transform.position = new Vector3(5, 1, 0);
        Stand(player, true);
        Host.Run(1.5f);
        player.transform.position = new Vector3(5, 0, 0);
        Stand(player, false);
        player.GetComponent<Rigidbody2D>().gravityScale = 0;
        Host.Run(1.5f);
        Animator animator = cow.GetComponent<Animator>();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"));

        // A grounded player at the cow's level puts it in Aggro within 1.1 s.
        Stand(player, true);
        Host.Run(1.1f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Aggro"));
        float x = cow.transform.position.x;
        // A breakable brick touched at the start of the charge survives. One touched 0.6 s later
        // breaks with BoxFracture, and an unbreakable one never does.
        Brick early = Scenes.BuildBrick(BrickType.CanDestroy, cow.transform.position);
        Host.TriggerEnter(cow.gameObject, early.gameObject);
        Host.Run(0.6f);
        Brick hard = Scenes.BuildBrick(BrickType.NotDestroy, cow.transform.position);
        Brick soft = Scenes.BuildBrick(BrickType.CanDestroy, cow.transform.position);
        Host.TriggerEnter(cow.gameObject, hard.gameObject);
        Host.TriggerEnter(cow.gameObject, soft.gameObject);
        Host.Frame();
        Assert.True(early);
        Assert.True(hard);
        Assert.False(soft);
        Assert.Equal("BoxFracture", SoundManager.instance.boxAudio.lastPlayed.name);

        // The charge ends after 3 to 4 units leftward, back in Walk.
        Host.Run(1.5f);
        Assert.InRange(x - cow.transform.position.x, 3f, 4f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"));

        Host.Run(1.6f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Aggro"));
        // During the next charge a one-frame wall contact stops it: within 0.9 s it is in Walk and
        // has moved under 0.3 either way.
        Rays(cow).SkinRightRayContacts[0] = true;
        Host.Frame();
        Rays(cow).SkinRightRayContacts[0] = false;
        x = cow.transform.position.x;
        Host.Run(0.9f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"));
        Assert.InRange(cow.transform.position.x - x, -0.3f, 0.3f);
    }

    [Fact]
    public void AFrogJumpsAtThePlayerWhenItsAnimationSaysLandsAndStaysActiveOffScreenOnlyMidJump()
    {
        Frog frog = null;
        Stand(Level(() => frog = Scenes.BuildFrog(new Vector3(2, 0, 0))), true);
        Animator animator = frog.GetComponent<Animator>();
        // Grounded near the player, the frog reaches Jumping by 1.6 s and faces it with scale x
        // −1.
        Rays(frog).SkinBottomRayContacts[0] = true;
        Host.Run(1.6f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Jumping"));
        Assert.Equal(-1f, frog.transform.localScale.x);

        frog.SendMessage("jump"); // the Jumping clip's event
        // Clearing the ground ray lets it leave the floor; jump has set its y speed to 5.
        Rays(frog).SkinBottomRayContacts[0] = false;
        Assert.Equal(5f, frog.GetComponent<Rigidbody2D>().velocity.y);
        Host.Run(0.5f);
        // Lifted 40 units off screen mid-jump, it stays active and reaches x 0, 2 units toward the
        // player. Landing puts it in Landing, and two frames later it is deactivated.
        frog.transform.position += new Vector3(0, 40, 0);
        Host.Run(0.3f);
        Assert.True(frog.gameObject.activeSelf);
        Assert.Equal(0f, frog.transform.position.x, 2);
        Rays(frog).SkinBottomRayContacts[0] = true;
        Host.Frame();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Landing"));
        Host.Frames(2);
        Assert.False(frog.gameObject.activeSelf);

        // Moved to x 6 and jumped again, it covers 3 units to x 3 in 0.8 s.
        frog.transform.position = new Vector3(6, 0, 0);
        Host.Frames(2);
        frog.SendMessage("jump");
        Rays(frog).SkinBottomRayContacts[0] = false;
        Host.Run(0.8f);
        Assert.Equal(3f, frog.transform.position.x, 2);
        // Showing the victory panel deactivates the frog's parent.
        GameUImanager.instance.setVectoryPanelActiveTrue();
        Host.Frame();
        Assert.False(frog.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void ACrocodilePatrolsWhileSeenAndPausesWhileThePlayerIsNearUntilTheVictoryHidesIt()
    {
        Crocodile crocodile = null;
        GameObject player = Level(() => crocodile = Scenes.BuildCrocodile(new Vector3(3, 0, 0), new Vector3(5, 0, 0)));
        Stand(player, true);
        Transform croc = crocodile.transform;
        Host.Run(1f);
        // Starting at x 3, the crocodile is at x 4 after one second and must still be there at
        // every later check.
        Assert.Equal(4f, croc.position.x, 1);
        GameObject area = croc.parent.gameObject;
        // Entering and leaving its parent's trigger area does not move it from x 4.
        Host.TriggerEnter(area, player);
        Host.Run(1f);
        Assert.Equal(4f, croc.position.x, 1);
        Host.TriggerExit(area, player);
        Host.Run(2f);
        Assert.Equal(4f, croc.position.x, 1);

        // With the player 30 units away it stays at x 4.
        player.transform.position = new Vector3(-30, 0, 0);
        Host.Run(1f);
        Assert.Equal(4f, croc.position.x, 1);
        // A bullet kills it within 1.05 s; the area must still be deactivated by the victory panel
        // afterwards.
        Host.TriggerEnter(croc.gameObject, Object.Instantiate(Scenes.BulletPrefab()));
        Host.Run(1.05f);
        Assert.False(croc);
        Host.TriggerEnter(area, player);
        GameUImanager.instance.setVectoryPanelActiveTrue();
        Host.Frame();
        Assert.False(area.activeSelf);
    }

    [Fact]
    public void AWormCrawlsAlongItsSurfaceAndTurnsRoundACorner()
    {
        Worm worm = null;
        Stand(Level(() => worm = Scenes.BuildWorm(new Vector3(3, 0, 0))), true);
        Vector3 start = worm.transform.position;
        // In the first 0.5 s the worm moves 1 right and 0.5 down.
        Host.Run(0.5f);
        Assert.Equal(start.x + 1f, worm.transform.position.x, 1);
        Assert.Equal(start.y - 0.5f, worm.transform.position.y, 1);

        // A contact on the first bottom ray turns it to 270° about z and starts Crouch.
        Rays(worm).SkinBottomRayContacts[0] = true;
        Host.Frame();
        Assert.Equal(270f, worm.transform.eulerAngles.z, 1);
        Animator animator = worm.GetComponent<Animator>();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Crouch"));
        animator.Play("Walk"); // the Crouch clip is over
        // Turned, it now moves 0.5 left and 1 down per 0.5 s; 0.6 s later it has turned again, to
        // 180°.
        start = worm.transform.position;
        Host.Run(0.5f);
        Assert.Equal(start.x - 0.5f, worm.transform.position.x, 1);
        Assert.Equal(start.y - 1f, worm.transform.position.y, 1);
        Assert.Equal(270f, worm.transform.eulerAngles.z, 1);
        Host.Run(0.6f);
        Assert.Equal(180f, worm.transform.eulerAngles.z, 1);
    }
}
