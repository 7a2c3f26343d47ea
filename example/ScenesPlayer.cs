using UnityEngine;

/// <summary>
/// The player's bullet template, and the level stars the player meets.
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
