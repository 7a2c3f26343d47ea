/*
 * Tests of platforms, props and scenery, built by Scenes helpers either inside a level with a
 * player or alone through Host.Build. Each test advances frames or time and raises faked contacts
 * or triggers, then checks positions, velocities, layers, object lifetimes or logged messages. The
 * tests reuse PlayerTest's helpers for loading levels, ground contact and lookup by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Platforms and props (FingerTip has its own test).</summary>
public class PropTests : PlayerTest
{
    [Fact]
    public void APushBrickHoldsStillForASecondThenFallsAndAGroundedPlayerWalkingIntoItPushesIt()
    {
        PushBrick brick = null;
        // The lambda runs while the level is being built, and capturing brick gives the test a
        // handle to the object it creates.
        GameObject player = Level(() => brick = Scenes.BuildPushBrick(new Vector3(1, 0, 0)));
        Rigidbody2D body = brick.GetComponent<Rigidbody2D>();
        Stand(player, true);
        Host.Press(KeyCode.RightArrow);
        Host.Frame();
        // Every frame repeats both the side contact and the contact from above, and the grounded
        // player keeps holding Right.
        for (int i = 0; i < 30; i++)
        {
            Host.SmartCollisionStay(brick.gameObject, player, Vector2.left);
            Host.SmartCollisionStay(brick.gameObject, player, Vector2.up);
            Host.Frame();
        }
        // Thirty frames of pushing move the brick 1.84 to the right, checked to two decimals,
        // while its y stays 0 because it has not yet started to fall.
        Assert.Equal(1f + 1.84f, brick.transform.position.x, 2);
        Assert.Equal(0f, brick.transform.position.y);

        Host.Run(0.5f);
        // Half a second later the brick is falling.
        Assert.True(body.velocity.y < 0);
        Stand(player, false);
        Host.SmartCollisionStay(brick.gameObject, player, Vector2.left);
        Host.Frame();
        // A push from a player who is off the ground stops the brick's velocity for that frame
        // without moving it sideways.
        Assert.Equal(Vector2.zero, body.velocity);
        Host.SmartCollisionStay(brick.gameObject, player, Vector2.left);
        Assert.Equal(1f + 1.84f, brick.transform.position.x, 2);

        Host.Run(0.1f); // the player jumps away from the brick: it falls on
        Assert.True(body.velocity.y < 0);
    }

    [Fact]
    public void ADangerBrickGoesASecondAfterThePlayerStandsOnItButNotWhenHitFromBelow()
    {
        GameObject player = Level(() =>
        {
            Scenes.BuildDangerBrick(new Vector3(1, 0, 0));
            // Renamed so the two bricks can be found apart: the first is touched from above, the
            // other from below.
            Scenes.BuildDangerBrick(new Vector3(3, 0, 0)).name = "Other";
        });
        Host.SmartCollisionStay(Find("DangerBrick"), player, Vector2.up);
        Host.SmartCollisionStay(Find("Other"), player, Vector2.down);
        Host.Run(0.95f);
        Assert.NotNull(Find("DangerBrick"));
        Host.Run(0.1f);
        // The brick stood on disappears between 0.95 s and 1.05 s after the touch; the one hit
        // from below stays.
        Assert.Null(Find("DangerBrick"));
        Assert.NotNull(Find("Other"));
    }

    [Fact]
    public void ALiftBoardRisesAndLeavingThePlateAreaPutsItBackAtTheStart()
    {
        Level(() => Scenes.BuildLift(new Vector3(0, -3, 0), new Vector3(0, 0, 0), 2f));
        GameObject board = Find("LiftBoard");
        GameObject plate = Find("LiftPlate");
        Host.Run(1f);
        // In one second the board rises 2 units from y -3 to -1.
        Assert.Equal(-1f, board.transform.position.y, 1);
        Host.TriggerEnter(plate, board);
        Assert.Equal(0, board.layer);
        Host.TriggerStay(plate, board);
        // Entering the plate leaves layer 0, staying sets 15, and leaving clears it back to 0.
        Assert.Equal(15, board.layer);
        Host.TriggerExit(plate, board);
        Assert.Equal(0, board.layer);
        Host.Frame();
        // On the frame after leaving, the board returns to its start and takes layer 15 again.
        Assert.Equal(new Vector3(0, -3, 0), board.transform.position);
        Assert.Equal(15, board.layer);
    }

    [Fact]
    public void CircularPlatformsSpreadEvenlyAndTurnOncePerPeriod()
    {
        CircularMovingObjects circle = null;
        Host.Build(() => circle = Scenes.BuildCircle(new Vector3(5, 5, 0), 4, 2f, 4f));
        Host.Frame();
        Vector3[] first = circle.ObjectList.Select(t => t.localPosition).ToArray();
        // With four objects on a circle of radius 2, neighbours start a quarter turn apart, at
        // (2,0,0) and (0,2,0) local.
        Assert.Equal(0f, Vector3.Distance(new Vector3(2, 0, 0), first[0]), 3);
        Assert.Equal(0f, Vector3.Distance(new Vector3(0, 2, 0), first[1]), 3);
        Host.Run(1f);
        Assert.Equal(0f, Vector3.Distance(first[1], circle.ObjectList[0].localPosition), 3);
        // One second moves object 0 to object 1's start, a quarter turn; in world space object 3
        // reaches object 0's start, offset by the centre (5,5,0).
        Assert.Equal(0f, Vector3.Distance(first[0] + new Vector3(5, 5, 0), circle.ObjectList[3].position), 3);
    }

    [Fact]
    public void AOneWayPlatformWaitsForThePlayerThenPatrolsItsPathEvenUnseen()
    {
        GameObject player = Level(() => Scenes.BuildOneWayPlatform(new Vector3(2, 0, 0), new Vector3(4, 0, 0), 2f));
        Transform platform = Find("OneWayPlatform").transform;
        Host.Run(1f);
        // Without the player the platform stays at x 2.
        Assert.Equal(2f, platform.position.x);
        Host.TriggerEnter(platform.gameObject, player);
        Host.Run(0.5f);
        Assert.Equal(3f, platform.position.x, 1);
        Host.Run(0.75f);
        // At 2 units per second it reaches x 3 after 0.5 s and the end at 4 after another 0.5 s,
        // then turns back: 0.25 s more gives 3.5.
        Assert.Equal(3.5f, platform.position.x, 1);
    }

    [Fact]
    public void ThePirateShipRocksByNoiseRoundItsZAxis()
    {
        Transform ship = null;
        Host.Build(() => ship = Scenes.BuildPirateShip(Vector3.zero).PirateShip.transform);
        float[] angles = Enumerable.Range(0, 20).Select(i =>
        {
            Host.Run(0.25f);
            float z = ship.eulerAngles.z;
            // eulerAngles.z lies in the range 0 to 360; subtracting 360 above 180 maps it to a
            // signed angle.
            return z > 180f ? z - 360f : z;
        }).ToArray();
        Assert.All(angles, a => Assert.InRange(a, -20f, 20f));
        // Twenty samples taken 0.25 s apart stay within ±20 degrees and take more than ten
        // different values, while x and y stay at 0.
        Assert.True(angles.Distinct().Count() > 10);
        Assert.Equal(Vector3.zero, new Vector3(ship.eulerAngles.x, ship.eulerAngles.y, 0));
    }

    [Fact]
    public void BgMoveSlidesRightWhileTimeRuns()
    {
        Transform go = null;
        Host.Build(() => go = Scenes.Make("Background").AddComponent<BgMove>().transform);
        Host.Run(1f);
        Assert.Equal(1f, go.position.x, 3);
        Time.timeScale = 0;
        Host.Run(1f);
        // The background moves 1 unit per second, and with timeScale 0 it does not move at all.
        Assert.Equal(1f, go.position.x, 3);
    }

    [Fact]
    public void ABlockBreakEffectIsGone2Point1SecondsAfterItStarts()
    {
        GameObject effect = null;
        Host.Build(() => effect = Scenes.Make("BrickBreakEffect").AddComponent<BlockBreak>().gameObject);
        Host.Run(2.05f);
        Assert.True(effect);
        Host.Run(0.1f);
        // The effect still exists at 2.05 s and is gone by 2.15 s.
        Assert.False(effect);
    }

    [Fact]
    public void SandNoticesThePlayerStayingInIt()
    {
        GameObject player = Level(() => Scenes.BuildSand(new Vector3(1, 0, 0)));
        Host.TriggerStay(Find("Sand"), Find("PlayerBoxCollider"));
        // Staying in the sand with the PlayerBoxCollider child logs nothing; only the player root
        // triggers the message.
        Assert.DoesNotContain("InTheSand!!!", Host.Logs);
        Host.TriggerStay(Find("Sand"), player);
        Assert.Contains("InTheSand!!!", Host.Logs);
    }
}
