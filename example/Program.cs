/*
 * Runs the game from its loader scene and prints its state twice. First it waits for the main menu
 * (build index 2) and reports the scene, music and money. Then it presses through the intro and
 * starts shop 1, and reports the player's health, money, held weapon and crowd counts.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 100);
        EngineHost.Frames(5);
        AudioSource music = Loader.Music.GetComponent<AudioSource>();
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Music: " + (music.isPlaying ? music.clip.name : "silent"));
        // menu
        EngineHost.Frames(30);
        // Child 0 of MoneyStatus is the "Value" label that Menu.MainScreen creates first under it.
        Console.WriteLine("Menu money: " + Menu.Get("MoneyStatus").transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        // level: from the first-run screen to the map, then shop 1 started
        EngineHost.Press(Menu.Get("Intro"), Menu.Main.GetMainMap);
        // PlayShop counts shops from 1, so this presses map shop index 0.
        Menu.PlayShop(1);
        EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Shop_1", 200);
        EngineHost.Frames(150);
        PlayerController player = LevelPlayer.Player;
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Player health: " + player.health + "/" + player.allHealth + ", money: " + PlayerPrefs.GetInt("Money"));
        Console.WriteLine("Weapon held: " + player.weapons.Find(w => w.activeSelf).name);
        // Shoppers leave out persons whose names start with "Sec", the naming Menu.Guard gives
        // guards.
        Console.WriteLine("Shoppers: " + Level.All<BasePersonController>().FindAll(p => !p.name.StartsWith("Sec")).Count + ", zombies: " + Level.All<Zombie>().Count);
    }
}
