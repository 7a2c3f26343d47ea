/*
 * Plays each boss fight in a built level and checks the boss's movement, its minions, the hits it
 * takes and what its death does to the saved level data. Level, from the base class, builds a
 * scene with the given builder and returns the player. The helpers here stand in for a hit by
 * placing the player just above a boss or its tail and firing a trigger. AssertPassed reloads the
 * level data and expects the boss level at state 3, the next level at state 1, and the boss
 * victory panel shown instead of the normal one.
 */
using System.Linq;
using CreativeSpore.SmartColliders;
using UnityEngine;
using Xunit;

/// <summary>The bosses; each one's death passes the boss level (BossLevelPassTrigger).</summary>
public class BossTests : PlayerTest
{
    private static void Stomp(Component boss, GameObject player)
    {
        // The player is set one unit above the boss before the trigger fires, so the contact
        // arrives as a stomp from above.
        player.transform.position = boss.transform.position + Vector3.up;
        Host.TriggerEnter(boss.gameObject, player);
    }

    private static bool Is(Component enemy, string state)
    {
        return enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    private static void AssertPassed(string level, string next)
    {
        XmlManager.Instance.LoadXml();
        Assert.Equal(3, XmlManager.Instance.levelInfoDict[level].state);
        Assert.Equal(1, XmlManager.Instance.levelInfoDict[next].state);
        Assert.True(GameUImanager.instance.BossLevelVectoryPanel.activeSelf);
        Assert.False(GameUImanager.instance.VectoryPanel.activeSelf);
    }

    [Fact]
    public void TheEggBossSpeedsUpAndCallsMinionsAfterEachOfThreeStompsAndTheFourthKillsAllAndPasses()
    {
        Egg_Boss boss = null;
        GameObject player = Level(() =>
        {
            boss = Scenes.BuildEggBoss(new Vector3(6, 0, 0));
            Scenes.BuildBossFlag("World2-1");
        }, "World1-Boss");
        Stand(player, true);
        float x = boss.transform.position.x;
        Host.Run(0.5f);
        // The boss walks left at 3 units a second: 0.5 s moves it 1.5 units.
        Assert.Equal(x - 1.5f, boss.transform.position.x, 1);

        Stomp(boss, player);
        Assert.Equal(5f, player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(3, boss.HP);
        x = boss.transform.position.x;
        Host.Run(2f);
        // After a stomp it runs faster, covering 10 units in 2 s, which is 5 units a second.
        Assert.Equal(x - 10f, boss.transform.position.x, 1);
        Assert.Equal(3, boss.miniBosses.childCount);
        Host.Run(0.2f);
        Assert.Equal(2f, boss.walkSpeed);
        Host.Run(1f);
        Egg_MiniBoss[] minions = boss.miniBosses.GetComponentsInChildren<Egg_MiniBoss>();
        Assert.Equal(3, minions.Length);

        Stomp(boss, player);
        Stomp(boss, player);
        Host.Run(0.7f);
        Assert.Equal(5, boss.miniBosses.childCount);
        Stomp(boss, player);
        Assert.True(Is(boss, "Die"));
        Assert.All(boss.miniBosses.GetComponentsInChildren<Egg_MiniBoss>(), m => Assert.True(Is(m, "Die")));
        AssertPassed("World1-Boss", "World2-1");
        Host.Run(1.05f);
        Assert.False(boss);
        // After 1.05 s the boss is destroyed, so a destroyed Object compares false, and miniBosses
        // holds no children.
        Assert.Equal(0, boss.miniBosses.childCount);
    }

    [Fact]
    public void TheFrogBossCallsAMinionAfterEachLandingUpToThreeAndItsThirdStompKillsAllAndPasses()
    {
        Frog_Boss boss = null;
        GameObject player = Level(() =>
        {
            boss = Scenes.BuildFrogBoss(new Vector3(4, 0, 0));
            Scenes.BuildBossFlag("World3-1");
        }, "World2-Boss");
        Stand(player, true);
        SmartRectCollider2D rays = boss.GetComponent<SmartRectCollider2D>();
        // The boss's bottom ray contact is set by hand; the loop below clears it for leaving the
        // ground and sets it again for landing.
        rays.SkinBottomRayContacts[0] = true;
        Host.Run(1.6f);
        Assert.True(Is(boss, "Jumping"));
        Transform minions = Find("Frog_Boss_Manager").transform;
        for (int jump = 1; jump <= 4; jump++)
        {
            float x = boss.transform.position.x;
            boss.SendMessage("jump"); // the Jumping clip's event
            rays.SkinBottomRayContacts[0] = false;
            Host.Run(0.8f);
            Assert.Equal(x + 3f, boss.transform.position.x, 2);
            rays.SkinBottomRayContacts[0] = true;
            Host.Frame();
            Assert.True(Is(boss, "Landing"));
            Host.Run(0.45f);
            // A minion appears between 0.45 and 0.55 s after each landing, up to three: the counts
            // go 0 to 1, 1 to 2 and 2 to 3, and the fourth jump adds none.
            Assert.Equal(System.Math.Min(jump - 1, 3), minions.childCount);
            Host.Run(0.1f);
            Assert.Equal(System.Math.Min(jump, 3), minions.childCount);
        }

        Stomp(boss, player);
        // The first stomp throws the player back and up to (-5, 8.65) while the boss keeps
        // jumping; the third stomp kills it.
        Assert.Equal(new Vector2(-5f, 8.65f), player.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Is(boss, "Jumping"));
        Stomp(boss, player);
        Stomp(boss, player);
        Assert.True(Is(boss, "Dying"));
        Assert.All(minions.GetComponentsInChildren<Frog_MiniBoss>(), m => Assert.True(Is(m, "Dying")));
        AssertPassed("World2-Boss", "World3-1");
    }

    private static Worm_Boss WormBoss(string scene, out GameObject player)
    {
        Worm_Boss boss = null;
        player = Level(() =>
        {
            boss = Scenes.BuildWormBoss(new Vector3(2, -4, 0), 3);
            Scenes.BuildBossFlag("World4-1");
        }, scene, new Vector3(-40, 0, 0));
        Stand(player, true);
        return boss;
    }

    private static void HitTheTail(Worm_Boss boss, GameObject player, int hits)
    {
        GameObject tail = boss.transform.GetChild(0).gameObject;
        for (int hit = 1; hit <= hits; hit++)
        {
            player.transform.position = tail.transform.position + Vector3.up;
            // Velocity is cleared before each hit, so the 50 checked afterwards comes from that
            // hit alone.
            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Host.TriggerEnter(tail, player);
            Assert.Equal(50f, player.GetComponent<Rigidbody2D>().velocity.y);
        }
    }

    [Fact]
    public void TheWormBossRisesUnderARandomBrickSmashesItSinksAndThreeHitsOnItsTailKillItAndPass()
    {
        Worm_Boss boss = WormBoss("World3-Boss", out GameObject player);
        Host.Run(0.7f);
        // After 0.7 s exactly one brick sits 0.24 units left of the boss's x: the brick it is
        // rising under.
        GameObject brick = boss.Bricks_List.Single(b => b.transform.position.x + 0.24f == boss.transform.position.x);
        Host.Run(2.98f);
        // About 3.68 s in, the boss has risen to y ≈ 0.07, and the test then fires its contact
        // with that brick.
        Assert.Equal(0.07f, boss.transform.position.y, 2);
        Host.TriggerEnter(boss.gameObject, brick);
        Host.Frame();
        Assert.False(brick);
        // The smashed brick is destroyed and taken out of Bricks_List, leaving two.
        Assert.Equal(2, boss.Bricks_List.Count);
        Assert.Equal("BoxFracture", SoundManager.instance.boxAudio.lastPlayed.name);
        Host.Run(1.5f);
        Assert.Equal(-3.43f, boss.transform.position.y, 1);
        Assert.Contains(boss.Bricks_List, b => b.transform.position.x + 0.24f == boss.transform.position.x);

        Host.Run(2f);
        HitTheTail(boss, player, 1);
        Host.Run(1.5f);
        // Between hits the boss has sunk below -3.4 again; two more hits make three, and the third
        // kills it.
        Assert.True(boss.transform.position.y < -3.4f);
        HitTheTail(boss, player, 2);
        Assert.True(Is(boss, "Die"));
        AssertPassed("World3-Boss", "World4-1");
        Host.Run(1.05f);
        Assert.False(boss);
    }

    [Fact]
    public void InWorld5_1TheWormBossWaitsToBeSeenAndItsDeathDoesNotPassTheLevel()
    {
        Worm_Boss boss = WormBoss("World5-1", out GameObject player);
        Host.Run(1f);
        // In World5-1 the boss stays at x = 2 while the player is far away; once the player is at
        // the origin, it moves within 0.75 s.
        Assert.Equal(2f, boss.transform.position.x);
        player.transform.position = Vector3.zero;
        Host.Run(0.75f);
        Assert.NotEqual(2f, boss.transform.position.x);
        HitTheTail(boss, player, 3);
        Assert.True(Is(boss, "Die"));
        Assert.False(GameUImanager.instance.BossLevelVectoryPanel.activeSelf);
    }
}
