/*
 * Exercises each item a box or level can give: the grow mushroom, the flower, the invincibility
 * star, coins and the extra-life mushroom. HitBox bumps a named box from below by reporting a
 * collision stay with a downward normal, waits a frame for the item to spawn, and returns the
 * first object of that type. Each test then runs host time so the item can move or its effect can
 * finish, touches the player, and checks form, collider, PlayerPrefs and audio.
 */
using CreativeSpore.SmartColliders;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickupTests : PlayerTest
{
    private static T HitBox<T>(GameObject player, string box) where T : Component
    {
        Host.SmartCollisionStay(Find(box), player, Vector2.down);
        Host.Frame();
        return Object.FindObjectOfType<T>();
    }

    [Fact]
    public void AMushroomWalksInRunTurnsAtAWallGrowsASmallPlayerAndAHitShrinksItBack()
    {
        // The mushroom waits until its Run state plays, then moves about one unit per half second.
        // One frame of right skin contact turns it around, so another half second brings it back
        // to x. Touching it makes the player big after 1.1 seconds, with the taller collider.
        // Danger turns it small again and sets the big form's scale back to 0.3.
        GameObject player = Level(() => Scenes.BuildBox(BoxType.GrowUpBox, new Vector3(0, 2, 0)));
        Stand(player, true);
        Mushroom mushroom = HitBox<Mushroom>(player, "GrowUpBox");
        float x = mushroom.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, mushroom.transform.position.x);

        mushroom.GetComponent<Animator>().Play("Run");
        Host.Run(0.5f);
        Assert.Equal(x + 1f, mushroom.transform.position.x, 1);
        mushroom.GetComponent<SmartRectCollider2D>().SkinRightRayContacts[0] = true;
        Host.Frame();
        mushroom.GetComponent<SmartRectCollider2D>().SkinRightRayContacts[0] = false;
        Host.Run(0.5f);
        Assert.Equal(x, mushroom.transform.position.x, 1);

        Host.TriggerEnter(mushroom.gameObject, player);
        Host.Run(1.1f);
        GameObject big = Form(player, Tags.Player_Big);
        Assert.True(big.activeSelf);
        Assert.False(Form(player, Tags.Player_Small).activeSelf);
        Assert.Equal(1.468519f, player.GetComponent<BoxCollider2D>().size.y);
        Assert.True(big.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));

        Controller(player).Danger();
        Host.Run(1.1f);
        Assert.False(big.activeSelf);
        Assert.Equal(new Vector3(0.3f, 0.3f, 0.3f), big.transform.localScale);
        Assert.True(Form(player, Tags.Player_Small).activeSelf);
        Assert.Equal(0.8449966f, player.GetComponent<BoxCollider2D>().size.y);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void AFlowerRisesAndArmsThePlayerGrowingASmallOne(int mamioState)
    {
        // The flower rises from y 1 to 2. Touching it arms the player with MaxBulletNum bullets,
        // here 5, and adds a GrowUp only when the player is small (form 1). Either way the big
        // form is active 1.1 seconds later and the flower is destroyed.
        PlayerPrefs.SetInt("MaxBulletNum", 5);
        GameObject player = Level(mamioState);
        Stand(player, true);
        Flower flower = Object.Instantiate(Scenes.FlowerPrefab(), new Vector3(0, 1, 0), Quaternion.identity).GetComponent<Flower>();
        Host.Run(2.1f);
        Assert.Equal(2f, flower.transform.position.y, 3);

        Host.TriggerEnter(flower.gameObject, player);
        Assert.True(Controller(player).isShoot);
        Assert.Equal(5, PlayerPrefs.GetInt("NowBulletNum"));
        Assert.Equal(mamioState == 1, player.GetComponent<GrowUp>() != null);
        Host.Run(1.1f);
        Assert.True(Form(player, Tags.Player_Big).activeSelf);
        Assert.False(flower);
    }

    [Fact]
    public void AStarMakesThePlayerInvincibleForTwentySeconds()
    {
        // The egg is marked grounded by its bottom skin contact. The star rises to y 3, and after
        // leaving the box and landing on it again it moves right at 3. Touching the player
        // destroys the star, adds one Invincible with its effect, and swaps the music for the
        // invincible sound; a second star adds no second Invincible. While invincible, an egg dies
        // on contact and Danger does not stop movement. After 20 seconds every change is undone.
        GameObject player = Level(() =>
        {
            Scenes.BuildBox(BoxType.InvincibleBox, new Vector3(0, 2, 0));
            Scenes.BuildEgg(new Vector3(1, 0, 0)).GetComponent<SmartRectCollider2D>().SkinBottomRayContacts[0] = true;
        });
        Stand(player, true);
        SmartPlatformController controller = Controller(player);
        AudioSource music = MusicManager.instance.GetComponent<AudioSource>();
        InvincibleStar star = HitBox<InvincibleStar>(player, "InvincibleBox");
        Host.Run(2f);
        Assert.Equal(3f, star.transform.position.y, 3);
        Host.TriggerExit(star.gameObject, Find("InvincibleBox"));
        Host.Frame();
        Host.CollisionEnter(star.gameObject, Find("InvincibleBox"), Vector2.down);
        Assert.Equal(3f, star.GetComponent<Rigidbody2D>().velocity.x);

        Host.CollisionEnter(star.gameObject, player, Vector2.left);
        Host.Frame();
        Assert.False(star);
        Assert.True(controller.isInvincible);
        Assert.NotNull(player.transform.Find("SmallStarEffect(Clone)"));
        Assert.True(SoundManager.instance.invincibleAudio.isPlaying);
        Assert.False(music.isPlaying);
        Host.TriggerEnter(Object.Instantiate(Scenes.InvincibleStarPrefab()), player);
        Assert.Single(player.GetComponents<Invincible>());

        GameObject egg = Find("Egg");
        Host.TriggerEnter(egg, player);
        Assert.True(egg.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Die"));
        controller.Danger();
        Assert.True(controller.isMove);

        Host.Run(20f);
        Assert.False(controller.isInvincible);
        Assert.Null(player.GetComponent<Invincible>());
        Assert.Null(player.transform.Find("SmallStarEffect(Clone)"));
        Assert.False(SoundManager.instance.invincibleAudio.isPlaying);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void CoinsPoppedFromABigBoxGrowJumpAndCountWithTheMultiplierAtTheEnd()
    {
        // The big box pops 3 to 8 coins, all moving upward, that grow to scale 1 within 1.5
        // seconds. One popped and one placed coin make the text show 102. With multiplier 2 at the
        // flag, the stored total becomes 100 + 2 × 2 = 104.
        PlayerPrefs.SetInt("Coins", 100);
        GameObject player = Level(() =>
        {
            Scenes.BuildBox(BoxType.BigBox, new Vector3(0, 2, 0));
            Object.Instantiate(Scenes.CoinPrefab(), new Vector3(2, 0, 0), Quaternion.identity);
            Scenes.BuildFlag(new Vector3(10, 0, 0), "World1-2");
        });
        Host.SmartCollisionStay(Find("BigBox"), player, Vector2.down);
        Host.Frame();
        Coins[] popped = System.Array.FindAll(Object.FindObjectsOfType<Coins>(), c => c.coinsType == CoinsType.UseRigidbody);
        Assert.InRange(popped.Length, 3, 8);
        Assert.All(popped, c => Assert.True(c.GetComponent<Rigidbody2D>().velocity.y > 0));
        Host.Run(1.5f);
        Assert.All(popped, c => Assert.Equal(1f, c.transform.localScale.x, 3));

        Host.CollisionEnter(popped[0].gameObject, player, Vector2.left);
        Host.TriggerEnter(Find("Coin(Clone)"), player);
        Host.Frame();
        Assert.False(popped[0]);
        Assert.Equal("102", Find("Coins").GetComponent<Text>().text);
        CoinsManager.instance.coins_Multiple = 2;
        Host.TriggerEnter(Find("Flag"), player);
        Assert.Equal(104, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void ALifeMushroomFromAReviveBoxAddsALife()
    {
        // The life mushroom rises to y 3.2. Leaving the box trigger makes its body non-kinematic,
        // and touching it destroys it and raises the stored lives from 3 to 4.
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        GameObject player = Level(() => Scenes.BuildBox(BoxType.ReviveBox, new Vector3(0, 2, 0)));
        ReviveMushroom life = HitBox<ReviveMushroom>(player, "ReviveBox");
        Host.Run(2f);
        Assert.Equal(3.2f, life.transform.position.y, 3);
        Host.TriggerExit(life.gameObject, Find("ReviveBox"));
        Assert.False(life.GetComponent<Rigidbody2D>().isKinematic);

        Host.TriggerEnter(life.gameObject, player);
        Host.Frame();
        Assert.False(life);
        Assert.Equal(4, PlayerPrefs.GetInt("ReviveMushroom"));
        Assert.Equal("3", Find("Lives").GetComponent<Text>().text);
    }
}
