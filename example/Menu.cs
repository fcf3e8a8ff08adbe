using UnityEngine;

/// <summary>
/// Scenes 1 "FirstMainMenu" and 2 "MainMenu": the main menu's objects.
/// </summary>
public static class Menu
{
    public static void Build(int scene)
    {
    }
}
