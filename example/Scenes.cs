using UnityEngine;

/// <summary>
/// The engine's part: the build settings' scene list, and the objects of each scene, built when
/// the scene activates (Unity would load them from the scene files).
/// </summary>
public static class Scenes
{
    public static readonly string[] Names = { "Loader", "FirstMainMenu", "MainMenu", "Shop_1", "Shop_2", "Shop_3", "Shop_4", "Shop_5" };

    /// <summary>Starts the game as the player would: the loader scene, scene 0.</summary>
    public static void Start()
    {
        EngineHost.Reset();
        EngineHost.SetScenes(Names);
        EngineHost.SceneActivated += Build;
        EngineHost.StartScene(0);
        EngineHost.Build(Loader.Build);
    }

    static void Build(int index)
    {
        if (index == 1 || index == 2)
        {
            Menu.Build(index);
        }
        else if (index >= 3)
        {
            Level.Build(index);
        }
    }
}
