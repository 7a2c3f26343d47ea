using UnityEngine;

/// <summary>
/// Camera zones and backgrounds of a level: a trigger that sets the camera's box, a background that
/// slides with the camera, and a strip of sprites that scrolls endlessly.
/// </summary>
public static partial class Scenes
{
    /// <summary>A trigger that, once the player leaves it on the set side, eases the camera's box to
    /// the rectangle from start (bottom-left) to end (top-right).</summary>
    public static CameraRectCtrl BuildCameraRect(Vector3 position, Vector3 start, Vector3 end)
    {
        GameObject go = Make("CameraRect");
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        CameraRectCtrl rect = go.AddComponent<CameraRectCtrl>();
        rect.startTransform = Make("Start", go.transform).transform;
        rect.startTransform.position = start;
        rect.endTransform = Make("End", go.transform).transform;
        rect.endTransform.position = end;
        rect.m_Camera = GameObject.FindGameObjectWithTag("MainCamera");
        return rect;
    }

    /// <summary>A background that travels from its place to bgOverX while the camera goes from startX to overX.</summary>
    public static BackGroundManager BuildBackGround(float x, float startX, float overX, float bgOverX)
    {
        GameObject go = Make("BackGround");
        go.transform.position = new Vector3(x, 0, 0);
        Renderer(go, 20f, 10f);
        BackGroundManager background = go.AddComponent<BackGroundManager>();
        background.startTransform = Make("BgStart").transform;
        background.startTransform.position = new Vector3(startX, 0, 0);
        background.overTransform = Make("BgOver").transform;
        background.overTransform.position = new Vector3(overX, 0, 0);
        background.bgOverTransform = Make("BgEnd").transform;
        background.bgOverTransform.position = new Vector3(bgOverX, 0, 0);
        return background;
    }

    /// <summary>A strip of sprites laid edge to edge that scrolls with the main camera.</summary>
    public static SpriteCycleParallax BuildSpriteCycle(int count, float width, Vector2 factor)
    {
        GameObject go = Make("SpriteCycle");
        SpriteCycle cycle = go.AddComponent<SpriteCycle>();
        for (int i = 0; i < count; i++)
        {
            cycle.spriteRenderers.Add(Renderer(Make("Sprite" + i, go.transform), width, 1f));
        }
        SpriteCycleParallax parallax = go.AddComponent<SpriteCycleParallax>();
        parallax.factor = factor;
        return parallax;
    }
}
