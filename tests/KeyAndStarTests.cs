/*
 * Tests a level's key and star pickups. A key raises the key count and lights its icon, then is
 * spent on the first door touched. A star already recorded as earned in the save data is not
 * shown, and a picked star is listed and lights its icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KeyAndStarTests : PlayerTest
{
    [Fact]
    public void AKeyOpensOneDoor()
    {
        GameObject first = null, second = null;
        GameObject player = Level(() =>
        {
            Scenes.BuildKey("Key1", new Vector3(2, 0, 0));
            first = Scenes.BuildDoor(new Vector3(4, 0, 0));
            second = Scenes.BuildDoor(new Vector3(6, 0, 0));
        });
        GameObject icons = Find("KeyIcons");
        Assert.False(icons.transform.GetChild(0).gameObject.activeSelf);

        Host.TriggerEnter(Find("Key1"), player);
        Host.Frame();
        Assert.Null(Find("Key1"));
        Assert.Equal(1, KeysManager.instance.keyNum);
        Assert.True(icons.transform.GetChild(0).gameObject.activeSelf);

        // Both doors are touched before one frame, but the single key opens only the first; the
        // count returns to 0 and the icon goes off.
        Host.SmartCollisionStay(first, player, Vector2.left);
        Host.SmartCollisionStay(second, player, Vector2.left);
        Host.Frame();
        Assert.False(first);
        Assert.True(second);
        Assert.Equal(0, KeysManager.instance.keyNum);
        Assert.False(icons.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void AnEarnedLevelStarStaysHiddenAndAPickedOneLightsTheNextIcon()
    {
        Boot();
        // Boot runs first so XmlManager exists to record Star1 as earned for World1-1 before the
        // level loads.
        XmlManager.Instance.UpdateXml("World1-1", "Star1", 1);
        GameObject player = Level(() =>
        {
            Scenes.BuildLevelStar("Star1", new Vector3(2, 0, 0));
            Scenes.BuildLevelStar("Star2", new Vector3(4, 0, 0));
        });
        Assert.Null(Find("Star1"));
        Image[] icons = Find("StarIcons").GetComponentsInChildren<Image>();
        // The icons are cleared so the test sees which ones picking Star2 sets to white: the first
        // two, not the third.
        foreach (Image icon in icons) icon.color = Color.clear;

        Host.TriggerEnter(Find("Star2"), player);
        Host.Frame();
        Assert.Null(Find("Star2"));
        Assert.Equal(new[] { "Star2" }, UnlockLevelStarManager.Instance.starList);
        Assert.Equal(Color.white, icons[0].color);
        Assert.Equal(Color.white, icons[1].color);
        Assert.Equal(Color.clear, icons[2].color);
        Assert.Equal("Prop_BigStar", SoundManager.instance.propAudio.lastPlayed.name);
    }
}
