using UnityEngine;

/// <summary>
/// The enemies and bosses only the tests build, and the boss level's end. The host says what the
/// physics engine would: an enemy stands while its bottom rays touch (SkinBottomRayContacts).
/// </summary>
public static partial class Scenes
{
    public static Cow BuildCow(Vector3 position)
    {
        Cow cow = ManagedBody<EnemyManager>("Cow", position).AddComponent<Cow>();
        cow.smokeEffect = Effect("Smoke");
        cow.attackDistance = 4f;
        cow.moveDistance = 3f;
        cow.thisDieReboundForce = 5f;
        return cow;
    }

    /// <summary>A Frog under its FrogManager; its Jumping animation calls jump().</summary>
    public static Frog BuildFrog(Vector3 position)
    {
        Frog frog = ManagedBody<FrogManager>("Frog", position).AddComponent<Frog>();
        frog.smokeEffect = Effect("Smoke");
        frog.attackDistance = 3f;
        frog.thisDieReboundForce = 5f;
        return frog;
    }

    /// <summary>A Worm under its EnemyManager; it crawls along its own right and round corners.</summary>
    public static Worm BuildWorm(Vector3 position)
    {
        Worm worm = ManagedBody<EnemyManager>("Worm", position, false).AddComponent<Worm>();
        worm.smokeEffect = Effect("Smoke");
        worm.walkSpeed = 2f;
        return worm;
    }

    /// <summary>A Crocodile patrolling from its place to end, the only child of the CrocodileManager's
    /// trigger area that pauses the patrol while the player is inside.</summary>
    public static Crocodile BuildCrocodile(Vector3 position, Vector3 end)
    {
        GameObject area = Make("CrocodileManager");
        area.transform.position = position;
        area.AddComponent<BoxCollider2D>().isTrigger = true;
        area.AddComponent<CrocodileManager>();
        GameObject go = Make("Crocodile", area.transform);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<Animator>();
        Renderer(go);
        PatrolBehaviour patrol = go.AddComponent<PatrolBehaviour>();
        patrol.pathPoints = new[] { Make("CrocodilePathStart").transform, Make("CrocodilePathEnd").transform };
        patrol.pathPoints[0].position = position;
        patrol.pathPoints[1].position = end;
        Crocodile crocodile = go.AddComponent<Crocodile>();
        crocodile.smokeEffect = Effect("Smoke");
        return crocodile;
    }

    /// <summary>The egg boss with its minion template and the object that holds the minions.</summary>
    public static Egg_Boss BuildEggBoss(Vector3 position)
    {
        GameObject go = Body(Make("Egg_Boss"));
        go.transform.position = position;
        Egg_Boss boss = go.AddComponent<Egg_Boss>();
        boss.smokeEffect = Effect("Smoke");
        boss.thisDieReboundForce = 5f;
        boss.miniBosses = Make("MiniBosses").transform;
        Egg_MiniBoss mini = Body(Prefab("Egg_MiniBoss")).AddComponent<Egg_MiniBoss>();
        mini.smokeEffect = Effect("Smoke");
        mini.walkSpeed = 2f;
        mini.thisDieReboundForce = 5f;
        boss.miniBoss = mini.gameObject;
        return boss;
    }

    /// <summary>The frog boss and its Frog_Boss_Manager, which holds the minions it calls in.</summary>
    public static Frog_Boss BuildFrogBoss(Vector3 position)
    {
        Frog_MiniBoss mini = Body(Prefab("Frog_MiniBoss")).AddComponent<Frog_MiniBoss>();
        mini.smokeEffect = Effect("Smoke");
        mini.attackDistance = 3f;
        mini.thisDieReboundForce = 5f;
        Make("Frog_Boss_Manager").AddComponent<Frog_Boss_Manager>().frog_Mini_BossPrefab = mini.gameObject;

        GameObject go = Body(Make("Frog_Boss"));
        go.transform.position = position;
        Frog_Boss boss = go.AddComponent<Frog_Boss>();
        boss.smokeEffect = Effect("Smoke");
        boss.attackDistance = 3f;
        boss.thisDieReboundForce = 5f;
        return boss;
    }

    /// <summary>The worm boss under a row of breakable bricks (BrokenBricks), with its TailCollider.</summary>
    public static Worm_Boss BuildWormBoss(Vector3 position, int bricks)
    {
        GameObject row = Make("BrokenBricks");
        for (int i = 0; i < bricks; i++) BuildBrick(BrickType.CanDestroy, new Vector3(position.x + 2 * i, 1, 0)).transform.SetParent(row.transform);
        GameObject go = Make("Worm_Boss");
        go.transform.position = position;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<Animator>();
        Renderer(go);
        GameObject tail = Make("TailCollider", go.transform);
        tail.AddComponent<BoxCollider2D>().isTrigger = true;
        tail.AddComponent<TailCollider>();
        Worm_Boss boss = go.AddComponent<Worm_Boss>();
        boss.smokeEffect = Effect("Smoke");
        boss.BrokenBricks = row;
        return boss;
    }

    /// <summary>The boss level's end: a boss's death passes the level through it; its first child names
    /// the first level of the next world.</summary>
    public static BossLevelPassTrigger BuildBossFlag(string nextLevel)
    {
        GameObject go = Make("BossLevelPassTrigger");
        Make(nextLevel, go.transform);
        return go.AddComponent<BossLevelPassTrigger>();
    }
}
