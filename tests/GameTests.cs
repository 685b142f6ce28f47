using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played through the example's scene and the calls its typed commands make.
/// </summary>
public class GameTests
{
    static TemelHareket Ball => TemelHareket.Instance;
    static LevelManager Levels => LevelManager.Instance;

    /// <summary>
    /// A fresh install, or one whose saved level is the given one.
    /// </summary>
    static void Launch(int level = -1)
    {
        PlayerPrefs.DeleteAll();
        if (level >= 0)
        {
            PlayerPrefs.SetInt("PlayerLevel", level);
        }
        Advertisement.result = ShowResult.Finished;
        Game.Launch();
    }
    static void Play()
    {
        Game.Wait(1.6f);
        Game.Command("click Play");
    }
    static void WaitUntil(Func<bool> done, float seconds = 20)
    {
        for (float t = 0; t < seconds && !done(); t += 0.02f)
        {
            Game.Wait(0.02f);
        }
        Assert.True(done());
    }

    [Fact]
    public void LaunchBuildsTheSavedLevelAndShowsTheBestScore()
    {
        Launch(2);
        PlayerPrefs.SetInt("HigScore", 42);
        Assert.Contains("not shown", Game.Command("click Play"));
        Game.Wait(1.6f);
        Transform path = Levels.PathParent;
        int[] parts = Levels.LevellerVeAyarlar[2].LevelParts;
        Assert.Equal(parts.Length, path.childCount);
        float end = path.position.z;
        for (int i = 0; i < parts.Length; i++)
        {
            float length = Levels.PrefabYolUzunluk[parts[i]] * 1.7f;
            Assert.Equal(end + length / 2, path.GetChild(i).position.z, 0.01);
            end += length;
        }
        Assert.Equal("WonTag", path.GetChild(parts.Length - 1).GetChild(0).gameObject.tag);
        Assert.Equal(end - path.position.z, Levels.LevelSeeSlider.maxValue, 0.01);
        Assert.Equal("42", MainScript.Instance.HighScoreText.text);
        Assert.DoesNotContain("not shown", Game.Command("click Play"));
    }

    [Fact]
    public void WinningLevelOneSavesLevelTwoAndNextLevelOpensIt()
    {
        Launch();
        Play();
        Transform obstacle = GameObject.FindGameObjectWithTag("Engel").transform;
        WaitUntil(() => Ball.transform.position.z > obstacle.position.z - 3);
        Game.Command("hold");
        Game.Command("release");
        WonScript won = Ball.GetComponent<WonScript>();
        WaitUntil(() => won.KazanmaCanvas.enabled);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal((int)Levels.Score, PlayerPrefs.GetInt("HigScore"));
        Game.Command("click NextLevel");
        Game.Wait(2.1f);
        Assert.Equal(2, Levels.NowLevel);
        Assert.True(MainScript.Instance.PlayerAnimator.GetBool("StartingNewLevel"));
    }

    [Fact]
    public void MusicAndSoundTapsUnmuteAndAreKept()
    {
        Launch();
        Game.Wait(0.02f);
        MainScript main = MainScript.Instance;
        Game.Command("click Settings");
        Assert.True(main.SettingsCanvas.enabled && main.MusicCrossImage.enabled && main.SoundCrossImage.enabled);
        Game.Command("click Music");
        Assert.False(main.MusicCrossImage.enabled);
        Game.Command("click Sound");
        Assert.False(main.SoundCrossImage.enabled);
        Game.Command("click CloseSettings");
        Assert.True(main.MainCanvas.enabled && !main.SettingsCanvas.enabled);
        Game.Launch();
        Game.Wait(0.02f);
        Assert.False(GameObject.FindGameObjectWithTag("BackMusic").GetComponent<AudioSource>().mute);
        Assert.False(Ball.GetComponent<AudioSource>().mute);
    }
}
