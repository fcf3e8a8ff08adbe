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
    }
}
