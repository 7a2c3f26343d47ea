using CreativeSpore.SmartColliders;
using UnityEngine;

/// <summary>
/// Enemies as the level scenes hold them, and the level's end.
/// </summary>
public static partial class Scenes
{
    /// <summary>An Egg under its EnemyManager, which keeps it active only while the manager is seen.</summary>
    public static Egg BuildEgg(Vector3 position)
    {
        GameObject root = Make("EggManager");
        root.transform.position = position;
        Renderer(root);
        root.AddComponent<EnemyManager>();
        GameObject go = Make("Egg", root.transform);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<Animator>();
        go.AddComponent<SmartRectCollider2D>();
        Renderer(go);
        Egg egg = go.AddComponent<Egg>();
        egg.smokeEffect = Effect("Smoke");
        egg.walkSpeed = 1f;
        egg.thisDieReboundForce = 5f;
        return egg;
    }

    /// <summary>The level's flag; its first child names the level it makes openable.</summary>
    public static PassLevelTrigger BuildFlag(Vector3 position, string nextLevel)
    {
        GameObject go = Make("Flag");
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        Make(nextLevel, go.transform);
        return go.AddComponent<PassLevelTrigger>();
    }
}
