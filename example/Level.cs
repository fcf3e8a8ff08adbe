using UnityEngine;

/// <summary>
/// Scenes 3..7 "Shop_1".."Shop_5": a level's objects.
/// </summary>
public static class Level
{
    public static void Build(int scene)
    {
    }
}
