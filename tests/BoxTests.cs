/*
 * Drives boxes and bricks through simulated hits from below and checks what they spawn, count,
 * play and turn into. Each test builds its blocks inside the level's build callback, gets the
 * player back from Level, then calls HitFromBelow. ShowBigForm switches the player's form between
 * hits. Time moves only through Host.Run, Host.Frame and Host.Frames. Assertions made straight
 * after a hit therefore see the block's immediate reaction, before any animation or timed removal
 * has run.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Boxes and bricks hit from below by the player.</summary>
public class BoxTests : GameTest
{
    /// <summary>
    /// Vector2.down is the direction the blocks react to; the contact-direction theory below passes
    /// other directions and expects no reaction.
    /// </summary>
    private static void HitFromBelow(Component block, GameObject player)
    {
        Host.SmartCollisionStay(block.gameObject, player, Vector2.down);
    }

    /// <summary>
    /// Switches form only by toggling the two named children, with no growth step; the big-form
    /// results in these tests follow from that alone.
    /// </summary>
    private static void ShowBigForm(GameObject player)
    {
        player.transform.Find("Player_Small").gameObject.SetActive(false);
        player.transform.Find("Player_Big").gameObject.SetActive(true);
    }

    [Fact]
    public void TheCoinBoxCountsACoinRaisesItAndTurnsHard()
    {
        // The block is created inside the build callback, so it is captured through this local and
        // is set only once Level returns.
        Box box = null;
        GameObject player = Level(() => box = Scenes.BuildBox(BoxType.OneCoinBox, new Vector3(0, 2, 0)));
        HitFromBelow(box, player);

        // The hit is handled at once: exactly one coin exists, and the counter and its Text
        // already read 1 before any frame runs.
        Coins coin = Assert.Single(UnityEngine.Object.FindObjectsOfType<Coins>());
        float spawnY = coin.transform.position.y;
        Assert.Equal(1, CoinsManager.instance.noSaveCoinsNum);
        Assert.Equal("1", CoinsManager.instance.GetComponent<UnityEngine.UI.Text>().text);
        // After 0.2 s the coin has risen more than 2 units above its spawn point, and the box
        // shows HardBox and is back at y 2.
        Host.Run(0.2f);
        Assert.True(coin.transform.position.y > spawnY + 2f);
        Assert.Equal("HardBox", box.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(2f, box.transform.position.y, 3);
        // By 0.45 s in total the coin has removed itself; Assert.False passes on a destroyed Unity
        // object because its bool conversion is false.
        Host.Run(0.25f);
        Assert.False(coin);

        // A second hit on the hard box spawns no coin and leaves the count at 1.
        HitFromBelow(box, player);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Coins>());
        Assert.Equal(1, CoinsManager.instance.noSaveCoinsNum);
    }

    /// <summary>
    /// Each row pairs a box type and form with the exact pickup class expected; a GrowUpBox gives a
    /// Mushroom to the small form and a Flower to the big one.
    /// </summary>
    [Theory]
    [InlineData(BoxType.GrowUpBox, false, typeof(Mushroom))]
    [InlineData(BoxType.GrowUpBox, true, typeof(Flower))]
    [InlineData(BoxType.InvincibleBox, false, typeof(InvincibleStar))]
    [InlineData(BoxType.ReviveBox, false, typeof(ReviveMushroom))]
    public void APickupBoxGivesItsPickupOnceThenTurnsHard(BoxType type, bool big, Type pickup)
    {
        Box box = null;
        GameObject player = Level(() => box = Scenes.BuildBox(type, new Vector3(0, 2, 0)));
        if (big) ShowBigForm(player);
        HitFromBelow(box, player);
        Assert.Equal(pickup, Assert.Single(Pickups()).GetType());

        Host.Run(0.25f);
        Assert.Equal("HardBox", box.GetComponent<SpriteRenderer>().sprite.name);
        // Once the box is hard, another hit must leave exactly one pickup and pay no coins.
        HitFromBelow(box, player);
        Host.Frame();
        Assert.Single(Pickups());
        Assert.Equal(0, CoinsManager.instance.noSaveCoinsNum);
    }

    /// <summary>
    /// Matches the exact runtime type with Array.IndexOf, so subclasses of the four types are not
    /// counted; FindObjectsOfType returns active objects only.
    /// </summary>
    private static MonoBehaviour[] Pickups()
    {
        Type[] pickups = { typeof(Mushroom), typeof(Flower), typeof(InvincibleStar), typeof(ReviveMushroom) };
        return Array.FindAll(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(), b => Array.IndexOf(pickups, b.GetType()) >= 0);
    }

    [Fact]
    public void TheBigBoxPays3To8CoinsForEachOf8HitsOnlyAfterEachShakeThenGoes()
    {
        Box box = null;
        GameObject player = Level(() => box = Scenes.BuildBox(BoxType.BigBox, new Vector3(0, 2, 0)));
        int before = 0;
        // Eight rounds: each first hit adds 3 to 8 coins, and a hit one frame later adds none
        // while the box is still reacting.
        for (int hit = 0; hit < 8; hit++)
        {
            HitFromBelow(box, player);
            int coins = UnityEngine.Object.FindObjectsOfType<Coins>().Length;
            Assert.InRange(coins - before, 3, 8);
            Host.Frame();
            HitFromBelow(box, player);
            Assert.Equal(coins, UnityEngine.Object.FindObjectsOfType<Coins>().Length);
            Host.Run(0.25f);
            // The count is retaken after the 0.25 s wait because earlier coins may be gone by
            // then, so each round's range is measured against what still exists.
            before = UnityEngine.Object.FindObjectsOfType<Coins>().Length;
        }
        // After the eighth round the box is not hard, the BigBrick clip has played, and the box is
        // destroyed within 0.3 s.
        Assert.NotEqual("HardBox", box.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("BigBrick", SoundManager.instance.GetComponent<AudioSource>().lastPlayed.name);
        Host.Run(0.3f);
        Assert.False(box);
    }

    /// <summary>
    /// Rows: the player touching with (0,1) or (1,0), and a non-player object touching with (0,−1),
    /// the direction HitFromBelow uses; none may move, pay or change either block.
    /// </summary>
    [Theory]
    [InlineData(0f, 1f, true)]
    [InlineData(1f, 0f, true)]
    [InlineData(0f, -1f, false)]
    public void AContactThatIsNotThePlayerFromBelowChangesNothing(float x, float y, bool byPlayer)
    {
        Box box = null;
        Brick brick = null;
        GameObject player = Level(() =>
        {
            box = Scenes.BuildBox(BoxType.OneCoinBox, new Vector3(0, 2, 0));
            brick = Scenes.BuildBrick(BrickType.CanDestroy, new Vector3(3, 2, 0));
        });
        // The big form is shown so that the breakable brick would break if the contact counted.
        ShowBigForm(player);
        GameObject other = byPlayer ? player : Scenes.Make("Enemy");
        if (!byPlayer) other.AddComponent<BoxCollider2D>();
        Host.SmartCollisionStay(box.gameObject, other, new Vector2(x, y));
        Host.SmartCollisionStay(brick.gameObject, other, new Vector2(x, y));
        // After three frames both blocks are still exactly at y 2. After another 0.25 s there is
        // still no coin, the box keeps its OneCoinBox sprite and the brick still exists.
        Host.Frames(3);
        Assert.Equal(2f, box.transform.position.y);
        Assert.Equal(2f, brick.transform.position.y);
        Host.Run(0.25f);

        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Coins>());
        Assert.Equal(0, CoinsManager.instance.noSaveCoinsNum);
        Assert.Equal("OneCoinBox", box.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(brick);
    }

    [Fact]
    public void ABreakableBrickBreaksWithItsEffectForTheBigFormAndShakesForTheSmall()
    {
        Brick brick = null;
        GameObject player = Level(() => brick = Scenes.BuildBrick(BrickType.CanDestroy, new Vector3(0, 2, 0)));
        HitFromBelow(brick, player); // the small form and its collider child each shake it
        // top records the highest y over 15 frames: the small-form shake lifts the brick 0.2, from
        // 2 to 2.2, then returns it to 2, and no BlockBreak appears.
        float top = 2f;
        for (int i = 0; i < 15; i++)
        {
            Host.Frame();
            top = Math.Max(top, brick.transform.position.y);
        }
        Assert.Equal(2.2f, top, 3);
        Assert.Equal(2f, brick.transform.position.y, 3);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<BlockBreak>());

        // In big form the same hit destroys the brick by the next frame. It leaves one BlockBreak
        // near y 2 and the BoxFracture clip on the box audio source.
        ShowBigForm(player);
        HitFromBelow(brick, player);
        Host.Frame();
        Assert.False(brick);
        BlockBreak effect = Assert.Single(UnityEngine.Object.FindObjectsOfType<BlockBreak>());
        Assert.Equal(2f, effect.transform.position.y, 1);
        Assert.Equal("BoxFracture", SoundManager.instance.boxAudio.lastPlayed.name);
    }

    [Fact]
    public void AnUnbreakableBrickPaysOneCoinOnce()
    {
        Brick brick = null;
        GameObject player = Level(() => brick = Scenes.BuildBrick(BrickType.NotDestroy, new Vector3(0, 2, 0)));
        // Even in big form an unbreakable brick only pays: one coin appears at once, and after
        // 0.25 s the sprite is HardBrick.
        ShowBigForm(player);
        HitFromBelow(brick, player);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Coins>());
        Host.Run(0.25f);
        Assert.Equal("HardBrick", brick.GetComponent<SpriteRenderer>().sprite.name);

        // Hitting the hard brick again neither destroys it nor spawns a coin; the first coin is
        // gone by then, so none remain and the count stays at 1.
        HitFromBelow(brick, player);
        Host.Run(0.5f);
        Assert.True(brick);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Coins>());
        Assert.Equal(1, CoinsManager.instance.noSaveCoinsNum);
    }
}
