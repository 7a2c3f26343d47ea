/*
 * Builds a brick of the given type with a collider, a renderer, a coin from CoinPrefab, a blank
 * hard-box sprite and a break effect carrying BlockBreak.
 */
using UnityEngine;

/// <summary>
/// The brick, which only the tests build.
/// </summary>
public static partial class Scenes
{
    public static Brick BuildBrick(BrickType type, Vector3 position)
    {
        GameObject go = Make("Brick");
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>();
        Renderer(go);
        Brick brick = go.AddComponent<Brick>();
        brick.brickType = type;
        brick.coin = CoinPrefab();
        brick.hardBoxSprite = Blank("HardBrick");
        brick.BrickBreakEffect = Effect("BrickBreakEffect");
        brick.BrickBreakEffect.AddComponent<BlockBreak>();
        return brick;
    }
}
