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
        Host.Scene(Scenes.Boot, Scenes.BuildBoot);
        Host.Load(Scenes.Boot);
        Host.Frames(2);
    }

    public virtual void Dispose()
    {
        Assert.Empty(Host.Exceptions);
    }
}
