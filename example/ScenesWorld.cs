using UnityEngine;

/// <summary>
/// The scenes the game's start passes through: the first scene (the managers beside the title), the
/// world map, the transition and World1-1. RegisterScenes gives the engine a builder for each.
/// </summary>
public static partial class Scenes
{
    public const string Transition = "TransitionScene";
    public const string World1_1 = "World1-1";

    /// <summary>The first scene the engine loads: the managers that live across every scene, and the title.</summary>
    public static void BuildStart()
    {
        BuildBoot();
        BuildTitle();
    }

    /// <summary>The transition: Loading loads the level GameManager.loadSceneName names.</summary>
    public static void BuildTransition()
    {
        Make("Loading").AddComponent<Loading>();
    }

    /// <summary>World1-1: a box with a mushroom, an Egg, the level star Star1 and the flag that makes
    /// World1-2 openable. The floor is at y = 0.</summary>
    public static void BuildWorld1_1()
    {
        BuildLevel(Vector3.zero, () =>
        {
            BuildBox(BoxType.GrowUpBox, new Vector3(3, 2, 0));
            BuildEgg(new Vector3(20, 0, 0));
            BuildLevelStar("Star1", new Vector3(24, 0.5f, 0));
            BuildFlag(new Vector3(28, 0, 0), "World1-2");
        });
    }

    /// <summary>Every scene the start passes through; the first one is Title.</summary>
    public static void RegisterScenes()
    {
        Host.Scene(Title, BuildStart);
        Host.Scene(Map, BuildMap);
        Host.Scene(Transition, BuildTransition);
        Host.Scene(World1_1, BuildWorld1_1);
    }
}
