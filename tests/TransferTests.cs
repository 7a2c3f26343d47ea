/*
 * Runs each kind of exit through the test host and checks the player's state as time passes. Each
 * test builds a level with a curtain and one exit, makes the player touch it, then advances time
 * with Host.Run. It checks the freeze, the teleport, the curtain's fill and the return of control.
 * The Run durations add up, so each check falls at a point counted from the send.
 */
using CreativeSpore.SmartColliders;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Exits and gates that move the player behind the curtain (CurtainManager).</summary>
public class TransferTests : PlayerTest
{
    /// <summary>
    /// Frozen means all three are off together: the controller can't move, the rigidbody isn't
    /// simulated and smart-platform collision is disabled.
    /// </summary>
    private static void AssertFrozen(GameObject player, bool frozen)
    {
        Assert.Equal(frozen, !Controller(player).isMove);
        Assert.Equal(frozen, !player.GetComponent<Rigidbody2D>().simulated);
        Assert.Equal(frozen, !player.GetComponent<SmartPlatformCollider>().EnableCollision2D);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AnExitWalksThePlayerOnDrawsTheCurtainTeleportsAndGivesTheControlsBack(bool horizontal)
    {
        GameObject exit = null;
        GameObject player = Level(horizontal ? 2 : 1, () =>
        {
            Scenes.BuildCurtain();
            exit = Scenes.BuildPipe(new Vector3(1, 0, 0), new Vector3(50, 5, 0), horizontal).gameObject;
        });
        Stand(player, horizontal);
        // For a horizontal pipe the right arrow is held, and a contact from above in that state
        // must leave the player free.
        if (horizontal)
        {
            Host.SmartCollisionStay(exit, player, Vector2.left);
            Host.Press(KeyCode.RightArrow);
            Host.Frame();
            Host.SmartCollisionStay(exit, player, Vector2.up);
            AssertFrozen(player, false);
        }
        Host.SmartCollisionStay(exit, player, horizontal ? Vector2.left : Vector2.down);
        // The player freezes once contact comes from the pipe's side (left) or top (down), and
        // releasing the arrow afterwards doesn't undo it.
        Host.Release(KeyCode.RightArrow);
        AssertFrozen(player, true);
        Assert.True(Controller(player).isUpdate);
        Assert.False(GameManager.Instance.isOutCameraDie);

        Vector3 start = player.transform.position;
        float width = player.GetComponent<BoxCollider2D>().bounds.size.x;
        // With a width of 1, after 1.52 s the horizontal walk ends at start plus (2.5, 0.2, 0) and
        // the vertical one at start plus (0, 3.5, 0).
        Host.Run(1.52f);
        Vector3 walk = horizontal ? new Vector3(2.5f * width, 0.2f, 0) : new Vector3(0, 3.5f * width, 0);
        Assert.Equal(0f, Vector3.Distance(start + walk, player.transform.position), 3);
        Assert.False(Controller(player).isUpdate);
        Assert.Equal(horizontal ? 0.5f : 1f, player.transform.localScale.y);
        Image curtain = GameObject.FindGameObjectWithTag(Tags.Curtain).GetComponent<Image>();
        Host.Run(0.5f);
        Assert.Equal(0.5f, curtain.fillAmount, 1);
        Host.Run(0.55f);
        Assert.Equal(new Vector3(50, 5, 0), player.transform.position);
        // The parallax root sits half a view up and right of the exit: with orthographicSize 5 and
        // aspect 2 it is (60, 10, 0).
        Assert.Equal(new Vector3(50 + Camera.main.orthographicSize * Camera.main.aspect, 5 + Camera.main.orthographicSize, 0),
            Camera.main.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DParallax>().RootPosition);
        Host.Run(1.4f);
        AssertFrozen(player, true);
        Assert.Equal(Vector3.one, player.transform.localScale);
        // Control returns between 3.97 s and 4.07 s after the send.
        Host.Run(0.1f);
        AssertFrozen(player, false);
        Host.Run(1.5f);
        Assert.Null(exit.GetComponent<CurtainManager>());
        Assert.Equal(0f, curtain.fillAmount);
    }

    [Fact]
    public void ATransferSendsThePlayerOnTouch()
    {
        GameObject player = Level(() =>
        {
            Scenes.BuildCurtain();
            Scenes.BuildTransfer(new Vector3(1, 0, 0), new Vector3(-20, 3, 0));
        });
        // A transfer sends on the first trigger contact with no walk-in, so the teleport comes
        // about a second later.
        Host.TriggerEnter(Find("Transfer"), player);
        AssertFrozen(player, true);
        Assert.NotNull(Find("Transfer").GetComponent<CurtainManager>());
        Host.Run(1.02f);
        Assert.Equal(new Vector3(-20, 3, 0), player.transform.position);
        Host.Run(1.5f);
        AssertFrozen(player, false);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AGateTakesOverTheShootButtonWhileThePlayerIsInsideAndSendsHimOnAPress(bool key)
    {
        ETCButton button = null;
        GameObject player = Level(3, () =>
        {
            Scenes.BuildCurtain();
            button = Scenes.BuildShootButton();
            Scenes.BuildGate(new Vector3(1, 0, 0), new Vector3(30, 0, 0));
        });
        GameObject gate = Find("Gate");
        Image image = button.GetComponent<Image>();
        Host.Press(KeyCode.F); // before the player is inside: not a use of the gate
        Host.Frame();
        Host.Release(KeyCode.F);
        Host.TriggerEnter(gate, player);
        // Entering swaps the shoot button's sprite and turns shooting off, but the player stays
        // free until the button is used.
        Assert.Equal("TransferGate", image.sprite.name);
        Assert.False(Controller(player).isShoot);
        Host.TriggerStay(gate, player);
        Assert.True(button.transform.GetChild(0).gameObject.activeSelf);
        AssertFrozen(player, false);

        if (key) Host.Press(KeyCode.F);
        else Host.Touch("NewShoot", true);
        Host.Frame(); // no physics step in the press's frame, two in the next
        // These two stays stand for the two physics steps after the press, and only one curtain
        // may start from them.
        Host.TriggerStay(gate, player);
        Host.TriggerStay(gate, player);
        AssertFrozen(player, true);
        Assert.Single(gate.GetComponents<CurtainManager>());
        Host.Run(1.02f);
        Assert.Equal(new Vector3(30, 0, 0), player.transform.position);
        Host.Run(1f);
        AssertFrozen(player, false);

        // Leaving restores the shoot sprite and shooting and hides the button's first child.
        Host.TriggerExit(gate, player);
        Assert.Equal("ShootButton", image.sprite.name);
        Assert.True(Controller(player).isShoot);
        Assert.False(button.transform.GetChild(0).gameObject.activeSelf);
    }
}
