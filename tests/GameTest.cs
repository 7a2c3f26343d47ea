using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts from a reset engine (objects, time, prefs, scene) with a new data folder.</summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Echo = false;
        Host.Reset();
    }

    /// <summary>Loads the boot scene, as the engine does at start, and runs its Start messages.</summary>
    protected static void Boot()
    {
        Host.Scene("Boot", Scenes.BuildBoot);
        Host.Load("Boot");
        Host.Frames(2);
    }

    /// <summary>Boots, then loads a level scene (World1-1 unless named) with the player at start.</summary>
    protected static GameObject Level(Action content = null, string scene = "World1-1", Vector3 start = default(Vector3))
    {
        Boot();
        Host.Scene(scene, () => Scenes.BuildLevel(start, content));
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Host.Frames(2);
        return GameObject.FindGameObjectWithTag(Tags.player);
    }

    public virtual void Dispose()
    {
        Assert.Empty(Host.Exceptions);
    }
}
