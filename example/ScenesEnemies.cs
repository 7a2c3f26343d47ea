using CreativeSpore.SmartColliders;
using UnityEngine;

/// <summary>
/// Enemy bodies, the Egg, and the level's end. The host says what the physics engine would: an
/// enemy stands while its bottom rays touch (SkinBottomRayContacts).
/// </summary>
public static partial class Scenes
{
    /// <summary>An enemy's body: a rigidbody unless it keeps to walls (Worm), a trigger collider, its
    /// animator, its smart collider and its sprite.</summary>
    private static GameObject Body(GameObject go, bool rigidbody = true)
    {
        if (rigidbody) go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<Animator>();
        go.AddComponent<SmartRectCollider2D>();
        Renderer(go);
        return go;
    }

    /// <summary>An enemy's body under its root (EnemyManager or FrogManager), which keeps it active only
    /// while the root is seen.</summary>
    private static GameObject ManagedBody<TManager>(string name, Vector3 position, bool rigidbody = true) where TManager : Component
    {
        GameObject root = Make(name + "Manager");
        root.transform.position = position;
        Renderer(root);
        root.AddComponent<TManager>();
        return Body(Make(name, root.transform), rigidbody);
    }

    /// <summary>An Egg under its EnemyManager, which keeps it active only while the manager is seen.</summary>
    public static Egg BuildEgg(Vector3 position)
    {
        Egg egg = ManagedBody<EnemyManager>("Egg", position).AddComponent<Egg>();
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
