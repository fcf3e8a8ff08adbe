using UnityEngine;

/// <summary>
/// Scene 0: ZScene, which loads the main menu, and the music object that lives on.
/// </summary>
public static class Loader
{
    public static DontDestroy Music;

    public static void Build()
    {
        new GameObject("ZScene").AddComponent<ZScene>();
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioListener>();
        Music = music.AddComponent<DontDestroy>();
        for (int i = 1; i <= 3; i++)
        {
            Music.menuMusic.Add(new AudioClip { name = "menu_" + i });
        }
    }
}
