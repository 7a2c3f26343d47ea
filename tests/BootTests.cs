/*
 * Boots the game in the host and checks what the boot scene sets up: managers that live on across
 * scene loads, the level data file copied on first run and extended with World5 levels on an older
 * save, edits made through XmlManager, the stored language, the music and sound settings, and the
 * Loading scene's delay. A test that needs an earlier run writes PlayerPrefs or the save file
 * before it calls Boot.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void SingletonsSurviveSceneLoadsAndASecondCopyDestroysItself()
    {
        Boot();
        GameManager gameManager = GameManager.Instance;
        // Level is built by the boot scene's builder, so every manager arrives a second time; the
        // Single checks pass only if each second copy destroys itself and the first one is kept.
        Host.Scene("Level", Scenes.BuildBoot);
        SceneManager.LoadScene("Level");
        Host.Frames(2);

        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Assert.Same(gameManager, GameManager.Instance);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<XmlManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<MusicManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<PlayerInfo>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GoogleAdmob>());
        Assert.True(AdSdkManager.Instance);
    }

    [Fact]
    public void FirstRunCopiesTheLevelDataAndLoadXmlReadsIt()
    {
        string saved = Path.Combine(Application.persistentDataPath, "LevelInfo.xml");
        Assert.False(File.Exists(saved));
        Boot();

        Assert.True(File.Exists(saved));
        XmlManager.Instance.LoadXml();
        var levels = XmlManager.Instance.levelInfoDict;
        Assert.Equal(2, levels["World1-1"].state);
        Assert.Equal(0, levels["World1-2"].state);
        Assert.Equal(1, levels["World1-2"].price);
        Assert.Equal(2, levels["World2-3"].price);
        Assert.Equal(3, levels["World2-Ship"].price);
        Assert.Equal(0, levels["World4-Boss"].price);
        Assert.Equal(4, levels.Keys.Count(k => k.Contains("Boss")));
    }

    [Fact]
    public void ALaterRunAddsTheWorld5LevelsToAnOlderSave()
    {
        // An older save holding only World1-1, at state 3 with one star; Boot must keep those
        // values and add the World5 levels.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "LevelInfo.xml"),
            "<Levels><Level Name=\"World1-1\"><State>3</State><Star1>1</Star1><Star2>0</Star2><Star3>0</Star3><Price>0</Price></Level></Levels>");
        Boot();

        XmlManager.Instance.LoadXml();
        var levels = XmlManager.Instance.levelInfoDict;
        Assert.Equal(3, levels["World1-1"].state);
        Assert.Equal(1, levels["World1-1"].star1);
        Assert.Equal(1, levels["World5-1"].state);
        Assert.Equal(0, levels["World5-1"].price);
        Assert.Equal(0, levels["World5-4"].state);
        Assert.Equal(3, levels["World5-4"].price);

        XmlManager.Instance.loadXmlInApplication();
        // Splitting on "<Level " gives one piece more than the number of matches, so Length - 1
        // counts the Level elements written back to the file.
        Assert.Equal(5, File.ReadAllText(Path.Combine(Application.persistentDataPath, "LevelInfo.xml")).Split("<Level ").Length - 1);
    }

    [Fact]
    public void UpdateXmlAndUpdateXmlPriceChangeTheSavedFile()
    {
        Boot();
        XmlManager.Instance.UpdateXml("World1-2", "State", 3);
        XmlManager.Instance.UpdateXml("World1-2", "Star2", 1);
        XmlManager.Instance.UpdateXml("World1-2", "Price", 9);
        XmlManager.Instance.UpdateXml("World1-3B", "Price", 9);
        // UpdateXmlPrice resets the prices: World1-2 and World1-3B, both set to 9 above, read back
        // as 1 and 2, while the state and star edits remain.
        XmlManager.Instance.UpdateXmlPrice();

        XmlManager.Instance.LoadXml();
        var levels = XmlManager.Instance.levelInfoDict;
        Assert.Equal(3, levels["World1-2"].state);
        Assert.Equal(1, levels["World1-2"].star2);
        Assert.Equal(1, levels["World1-2"].price);
        Assert.Equal(2, levels["World1-3B"].price);
        Assert.Equal(0, levels["World1-3A"].state);
    }

    [Theory]
    [InlineData("en_US.UTF-8", -1, 0)]
    [InlineData("zh_CN.UTF-8", -1, 1)]
    [InlineData("zh_TW.UTF-8", -1, 2)]
    [InlineData("fr_FR.UTF-8", -1, 0)]
    [InlineData("en_US.UTF-8", 2, 2)] // chosen in the menu before this start
    public void LanguageSettingsStoresTheSystemLanguage(string lang, int saved, int expected)
    {
        string before = Environment.GetEnvironmentVariable("LC_ALL");
        Environment.SetEnvironmentVariable("LC_ALL", lang);
        try
        {
            // A saved value of -1 means no earlier choice; a stored choice wins over the system
            // language, as the last case shows by keeping 2 under en_US.
            if (saved >= 0) PlayerPrefs.SetInt("Language", saved);
            Boot();
            // Taken from the system language: 0 for English and French, 1 for Simplified Chinese
            // and 2 for Traditional Chinese.
            Assert.Equal(expected, PlayerPrefs.GetInt("Language"));
        }
        finally
        {
            // LC_ALL is process-wide, so it is put back even when an assertion fails.
            Environment.SetEnvironmentVariable("LC_ALL", before);
        }
    }

    [Fact]
    public void MusicAndSoundFollowTheirSettings()
    {
        Boot();
        AudioSource music = MusicManager.instance.GetComponent<AudioSource>();
        Assert.Equal("BGM_Title", music.clip.name);
        Assert.True(music.isPlaying);
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        Assert.Equal("UI_Btn", SoundManager.instance.GetComponent<AudioSource>().lastPlayed.name);

        // Host.Reset starts a new run; a stored 1 for Music and for Sound turns each off, so the
        // title clip is set but silent, and neither the button sound nor the jump audio plays.
        Host.Reset();
        PlayerPrefs.SetInt("Music", 1);
        PlayerPrefs.SetInt("Sound", 1);
        Boot();
        music = MusicManager.instance.GetComponent<AudioSource>();
        Assert.Equal("BGM_Title", music.clip.name);
        Assert.False(music.isPlaying);
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        SoundManager.instance.JumpAudioPlay();
        Assert.Null(SoundManager.instance.GetComponent<AudioSource>().lastPlayed);
        Assert.False(SoundManager.instance.jumpAudio.isPlaying);
    }

    [Fact]
    public void LoadingLoadsTheChosenSceneAfterOneAndAHalfSeconds()
    {
        Boot();
        GameManager.Instance.loadSceneName = "World1-1";
        Host.Scene("TransitionScene", () => Scenes.Make("Loading").AddComponent<Loading>());
        SceneManager.LoadScene("TransitionScene");
        Host.Frame();
        Assert.Equal("TransitionScene", SceneManager.GetActiveScene().name);

        // The scene changes between 1.4 and 1.6 seconds, which brackets a 1.5-second wait.
        Host.Run(1.4f);
        Assert.Equal("TransitionScene", SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("World1-1", SceneManager.GetActiveScene().name);
    }
}
