/*
 * Starts the game from the loader scene and steps frames until build index 2, the MainMenu scene,
 * is active, then checks the music object kept in Loader.Music. In the menu it plays a looped menu
 * clip at the saved Sound volume with its AudioListener off. In Shop_1 its AudioSource and
 * listener are both off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// S1: the loader scene hands over to the main menu; the music object lives on.
public class LoaderTests
{
    public LoaderTests()
    {
        // xUnit builds a new instance for each test, so every test starts from wiped prefs.
        PlayerPrefs.DeleteAll();
        Scenes.Start();
    }

    [Fact]
    public void LoaderOpensMainMenuAndMusicPlaysOnFollowingSound()
    {
        PlayerPrefs.SetString("FirstGame", "no");
        PlayerPrefs.SetFloat("Sound", 0.3f);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 100));
        // A few more frames run after the switch so the menu scene's start-up has run before the
        // music is checked.
        EngineHost.Frames(3);

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("ZScene"));
        AudioSource source = Loader.Music.GetComponent<AudioSource>();
        Assert.True(Loader.Music != null);
        Assert.True(source.isPlaying);
        Assert.Contains(source.clip, Loader.Music.menuMusic);
        Assert.True(source.loop);
        Assert.Equal(0.3f, source.volume);
        Assert.False(Loader.Music.GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void MusicGoesSilentInAShop()
    {
        EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 100);
        SceneManager.LoadSceneAsync("Shop_1");
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Shop_1", 100));
        EngineHost.Frame();

        Assert.True(Loader.Music != null);
        Assert.False(Loader.Music.GetComponent<AudioSource>().enabled);
        Assert.False(Loader.Music.GetComponent<AudioListener>().enabled);
    }
}
