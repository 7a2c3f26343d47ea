/*
 * Checks that FingerTip moves its object from (100, 50) to (65, 85), an offset of (−35, +35), in
 * one second, and is back at the start after another.
 */
using UnityEngine;
using Xunit;

/// <summary>FingerTip: the pointer moves to its offset and back.</summary>
public class FingerTipTests : GameTest
{
    [Fact]
    public void TheFingerTipPingPongsBetweenItsStartAndTheOffset()
    {
        Transform finger = null;
        Host.Build(() =>
        {
            finger = Scenes.Make("FingerTip").transform;
            finger.position = new Vector3(100, 50, 0);
            finger.gameObject.AddComponent<FingerTip>();
        });
        Host.Run(1f);
        Assert.Equal(65f, finger.position.x, 1);
        Assert.Equal(85f, finger.position.y, 1);
        Host.Run(1f);
        Assert.Equal(100f, finger.position.x, 1);
        Assert.Equal(50f, finger.position.y, 1);
    }
}
