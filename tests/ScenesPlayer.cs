using UnityEngine;

/// <summary>
/// Level objects the player meets that only the tests build: checkpoints, kill colliders, keys and
/// doors.
/// </summary>
public static partial class Scenes
{
    /// <summary>A checkpoint; the parallax root is placed from its own position.</summary>
    public static CheckPoint BuildCheckPoint(Vector3 position)
    {
        GameObject go = Make("CheckPoint");
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        CheckPoint checkPoint = go.AddComponent<CheckPoint>();
        checkPoint.targetRootTransform = go.transform;
        return checkPoint;
    }

    /// <summary>A pit's floor: touching it kills the player (PlayerBoxColliderManager).</summary>
    public static GameObject BuildKillCollider(Vector3 position)
    {
        GameObject go = Make("KillCollider", null, Tags.KillPlayerCollider);
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>A key: it sits under the level's KeysManager, which hides it once collected.</summary>
    public static GameObject BuildKey(string name, Vector3 position)
    {
        GameObject go = Make(name, GameObject.Find("Keys").transform);
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<Key>();
        return go;
    }

    public static GameObject BuildDoor(Vector3 position)
    {
        GameObject go = Make("Door");
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Door>();
        return go;
    }
}
