using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one global state (scene, objects, frames), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The level tests' start: a level loaded as the menu loads it, with the menu's keys.</summary>
public static class LevelFromMenu
{
    /// <summary>
    /// What the menu leaves in PlayerPrefs, beyond its first-run defaults, when a player past the
    /// first game starts a shop: the difficulty and hero values chosen and what SelectShop/StartShop
    /// write.
    /// </summary>
    static void MenuPrefs(int scene)
    {
        PlayerPrefs.SetString("FirstGame", "no");
        PlayerPrefs.SetString("Difficulty_str", "norm");
        PlayerPrefs.SetFloat("Difficulty", 1f);
        PlayerPrefs.SetFloat("HeroHelath", 1f);
        PlayerPrefs.SetFloat("HeroSpeed", 1f);
        PlayerPrefs.SetFloat("HeroLucky", 1f);
        PlayerPrefs.SetInt("CountShops", Math.Max(1, PlayerPrefs.GetInt("CountShops")));
        PlayerPrefs.SetInt("MinSale", 10 + 5 * (scene - 3));
        PlayerPrefs.SetInt("selectShop", scene - 2);
        PlayerPrefs.SetFloat("MooveSpeed", PlayerPrefs.GetString("Speed") == "yes" ? 6f : 5f);
    }

    /// <summary>
    /// Loads a level as the menu does (LoadSceneAsync), with the menu's keys (MenuPrefs) and then the
    /// given choices, and runs until it is active and its objects have started.
    /// </summary>
    public static PlayerController Open(int scene, params (string key, object value)[] choices)
    {
        MenuPrefs(scene);
        foreach (var (key, value) in choices)
        {
            if (value is string s) PlayerPrefs.SetString(key, s);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetInt(key, (int)value);
        }
        SceneManager.LoadSceneAsync(scene);
        EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == scene, 100);
        EngineHost.Frame();
        return GameObject.Find("Player").GetComponent<PlayerController>();
    }
}
