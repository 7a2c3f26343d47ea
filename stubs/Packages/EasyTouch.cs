// Stand-in for the Easy Touch package (not the real package), written from the game's calls: touch
// buttons by name, pressed by the host.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ETCButton : MonoBehaviour
{
    public Sprite normalSprite;
    public Sprite pressedSprite;

    /// <summary>Shows the normal sprite on the button's image.</summary>
    public void ApllyState()
    {
        Image image = GetComponent<Image>();
        if (image != null) image.sprite = normalSprite;
    }
}

public static class ETCInput
{
    private static readonly HashSet<string> held = new HashSet<string>();
    private static readonly HashSet<string> down = new HashSet<string>();

    public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
    public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }

    internal static void Set(string buttonName, bool pressed)
    {
        if (pressed && held.Add(buttonName)) down.Add(buttonName);
        if (!pressed) held.Remove(buttonName);
    }

    internal static void EndFrame() { down.Clear(); }

    internal static void ResetAll()
    {
        held.Clear();
        down.Clear();
    }
}
