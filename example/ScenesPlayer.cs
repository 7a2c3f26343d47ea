using UnityEngine;

/// <summary>
/// The player's bullet template, and the level objects the player meets: checkpoints, kill
/// colliders, keys, doors and level stars.
/// </summary>
public static partial class Scenes
{
    public static GameObject BulletPrefab()
    {
        GameObject bullet = Prefab("Bullet", typeof(Rigidbody2D), typeof(CircleCollider2D));
        Renderer(bullet, 0.3f, 0.3f);
        Bullet script = bullet.AddComponent<Bullet>();
        script.horizontalSpeed = 6f;
        script.verticalSpeed = 3f;
        return bullet;
    }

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

    /// <summary>A level star; its name (Star1, Star2 or Star3) keys the saved flag.</summary>
    public static GameObject BuildLevelStar(string name, Vector3 position)
    {
        GameObject go = Make(name);
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<UnlockLevelStar>();
        return go;
    }
}
