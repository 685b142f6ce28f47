using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played through the example's scene and the calls its typed commands make.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Both properties read the singleton on every access, so after a reload they return whichever
    /// instance is current, not one cached from an earlier scene.
    /// </summary>
    static TemelHareket Ball => TemelHareket.Instance;
    static LevelManager Levels => LevelManager.Instance;

    /// <summary>
    /// A fresh install, or one whose saved level is the given one.
    /// </summary>
    static void Launch(int level = -1)
    {
        // With the default of -1 no level is saved, so the game starts from whatever level it uses
        // when no preference exists.
        PlayerPrefs.DeleteAll();
        if (level >= 0)
        {
            PlayerPrefs.SetInt("PlayerLevel", level);
        }
        // Resets the static ad outcome to Finished, so a Skipped value set by an earlier test does
        // not carry over.
        Advertisement.result = ShowResult.Finished;
        Game.Launch();
    }
    static void Play()
    {
        // The first test shows that a click straight after launch answers "not shown", so Play
        // gives the menu 1.6 s before clicking.
        Game.Wait(1.6f);
        Game.Command("click Play");
    }
    static void WaitUntil(Func<bool> done, float seconds = 20)
    {
        // With the default 20 s limit this is at most 1000 steps. The final Assert runs the
        // condition once more, so a timeout fails the test.
        for (float t = 0; t < seconds && !done(); t += 0.02f)
        {
            Game.Wait(0.02f);
        }
        Assert.True(done());
    }
    static string Printed(Action act)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        act();
        Console.SetOut(console);
        return printed.ToString();
    }
    static Dead ReachObstacle(ShowResult ad)
    {
        Launch();
        // Set after Launch, because Launch resets the outcome to Finished.
        Advertisement.result = ad;
        Play();
        // Runs until the ball meets an obstacle and the watch-video offer is shown.
        WaitUntil(() => Dead.Instance.WatchVideoCanvas.enabled);
        return Dead.Instance;
    }

    [Fact]
    public void LaunchBuildsTheSavedLevelAndShowsTheBestScore()
    {
        Launch(2);
        // Set after Launch, because Launch clears every preference.
        PlayerPrefs.SetInt("HigScore", 42);
        Assert.Contains("not shown", Game.Command("click Play"));
        Game.Wait(1.6f);
        Transform path = Levels.PathParent;
        int[] parts = Levels.LevellerVeAyarlar[2].LevelParts;
        Assert.Equal(parts.Length, path.childCount);
        float end = path.position.z;
        // Parts are expected back to back along z from the path's start, each PrefabYolUzunluk
        // entry scaled by 1.7 and centred on its span. For example, lengths 10 and 20 become 17
        // and 34, giving centres at start + 8.5 and start + 34 and a slider maximum of 51.
        for (int i = 0; i < parts.Length; i++)
        {
            float length = Levels.PrefabYolUzunluk[parts[i]] * 1.7f;
            Assert.Equal(end + length / 2, path.GetChild(i).position.z, 0.01);
            end += length;
        }
        // The finish is the first child of the last part, tagged WonTag.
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
        // Waits until the ball is within 3 units of the obstacle, then jumps over it with a single
        // press.
        WaitUntil(() => Ball.transform.position.z > obstacle.position.z - 3);
        Game.Command("hold");
        Game.Command("release");
        WonScript won = Ball.GetComponent<WonScript>();
        WaitUntil(() => won.KazanmaCanvas.enabled);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerLevel"));
        // The saved high score is the level score truncated to an int.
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
        // A fresh install shows both cross images, and each tap hides one.
        Assert.True(main.SettingsCanvas.enabled && main.MusicCrossImage.enabled && main.SoundCrossImage.enabled);
        Game.Command("click Music");
        Assert.False(main.MusicCrossImage.enabled);
        Game.Command("click Sound");
        Assert.False(main.SoundCrossImage.enabled);
        Game.Command("click CloseSettings");
        Assert.True(main.MainCanvas.enabled && !main.SettingsCanvas.enabled);
        // Game.Launch keeps the saved preferences, unlike Launch, so the relaunched audio sources
        // show whether the taps were stored.
        Game.Launch();
        Game.Wait(0.02f);
        Assert.False(GameObject.FindGameObjectWithTag("BackMusic").GetComponent<AudioSource>().mute);
        Assert.False(Ball.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void PlayStartsTheRunUnlessTheSavedLevelHasNoData()
    {
        Launch();
        Play();
        float z = Ball.transform.position.z;
        Game.Wait(0.5f);
        Assert.True(Ball.enabled && MainScript.Instance.CanvasOyun.enabled && !MainScript.Instance.MainCanvas.enabled);
        // Moving more than 4 units in 0.5 s means a forward speed above 8 units per second.
        Assert.True(Ball.transform.position.z > z + 4);
        // Saved level 3 has no level data, so Play keeps the menu and shows a notice instead,
        // which is gone within 5 s.
        Launch(3);
        Play();
        Canvas notice = MainScript.Instance.NotificationCanvas;
        Assert.True(MainScript.Instance.MainCanvas.enabled && !Ball.enabled && notice.enabled);
        Assert.Equal("New Updates Wait", notice.gameObject.GetComponentInChildren<Text>().text);
        Game.Wait(5);
        Assert.False(notice.enabled);
    }

    [Fact]
    public void HoldAndReleaseJumpTwiceAtMostUntilTheLandingEvent()
    {
        Launch();
        Play();
        // The jump starts just after a landing event, so none comes before the third press.
        Game.Wait(0.44f);
        Rigidbody body = Ball.GetComponent<Rigidbody>();
        float y = Ball.transform.position.y;
        Game.Command("hold");
        Game.Wait(0.1f);
        Assert.True(Ball.TouchPosGm.activeInHierarchy);
        Assert.Equal(0.1, Ball.TouchPosImageRect.localScale.x, 0.01);
        Game.Command("release");
        Game.Wait(0.2f);
        Assert.True(Ball.transform.position.y > y + 1);
        Game.Command("hold");
        Game.Command("release");
        Game.Wait(0.1f);
        // The third press comes before any landing event.
        float rising = body.velocity.y;
        Game.Command("hold");
        Game.Command("release");
        Game.Wait(0.02f);
        // The third press adds no lift, so 0.02 s later gravity has only lowered the vertical
        // speed.
        Assert.True(body.velocity.y < rising);
        WaitUntil(() => Ball.transform.position.y < 0.6f);
        AudioSource sound = Ball.GetComponent<AudioSource>();
        sound.oneShots.Clear();
        // Sends the landing event by hand. The ball should spawn Dust at CreateDust's z, play
        // PitClip exactly once and be able to jump again, rising at more than 10.
        Ball.gameObject.SendMessage("CreateStain");
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "Dust" && t.position.z == Ball.CreateDust.position.z);
        Assert.Equal(new[] { Ball.PitClip }, sound.oneShots);
        Game.Command("hold");
        Game.Command("release");
        Game.Wait(0.02f);
        Assert.True(body.velocity.y > 10);
    }

    [Fact]
    public void ScoreGrowsAndAStarAddsTenToFourteenPercentWhileTheBarFollowsTheBall()
    {
        Launch(2);
        Play();
        int stars = GameObject.FindGameObjectsWithTag("Star").Length;
        float score = 0;
        // At most 200 steps, or 4 s, waiting for the first star to be taken.
        for (int i = 0; i < 200 && GameObject.FindGameObjectsWithTag("Star").Length == stars; i++)
        {
            score = Levels.Score;
            Game.Wait(0.02f);
        }
        Assert.True(GameObject.FindGameObjectsWithTag("Star").Length < stars && score > 0);
        // The frame's run adds 5 * 2.7 * 0.02 before the star.
        float run = score + 0.27f;
        // A star multiplies the score by 1.1 to 8/7, about 1.143. For example, a score of 50 plus
        // the 0.27 run gives 50.27, so the accepted range is about 55.29 to 57.46, widened by 0.01
        // on each side.
        Assert.InRange(Levels.Score, run * 1.1f - 0.01f, run * 8 / 7 + 0.01f);
        // The progress bar's value should match the ball's z to within 0.25.
        Assert.Equal(Ball.transform.position.z, Levels.LevelSeeSlider.value, 0.25);
    }

    [Fact]
    public void FallingShowsTheLoseScreenThenAnAdAndPlayAgainReloads()
    {
        Launch(2);
        // The whole run is seeded: with this seed the roll 2 s after losing shows an ad.
        UnityEngine.Random.InitState(2);
        Play();
        Dead dead = Dead.Instance;
        WaitUntil(() => dead.YanmaCanvas.enabled);
        Assert.True(Ball.transform.position.y < -15);
        Assert.Equal(((int)Levels.Score).ToString(), dead.ScoreText.text);
        // For example, a slider value of 30 against a maximum of 120 gives 25, and either 25 or 24
        // is accepted.
        int percent = (int)(Levels.LevelSeeSlider.value / Levels.LevelSeeSlider.maxValue * 100);
        Assert.Contains(dead.YouLoseText.text, new[] { $"% {percent} Completed!", $"% {percent - 1} Completed!" });
        Assert.Equal((int)Levels.Score, PlayerPrefs.GetInt("HigScore"));
        Assert.True(dead.BestScore.activeInHierarchy);
        // Captures what the 2 s after losing print. An ad being shown prints a line starting "Ad:
        // ".
        Assert.Contains("Ad: ", Printed(() => Game.Wait(2)));
        Game.Command("click PlayAgain");
        Game.Wait(1.7f);
        // Play Again reloads the scene, so a new Dead instance replaces the old one.
        Assert.NotSame(dead, Dead.Instance);
        Assert.True(MainScript.Instance.MainCanvas.enabled);
    }

    [Fact]
    public void ObstacleOffersAVideoThatOnlyAFinishedAdTurnsIntoAContinue()
    {
        Dead dead = ReachObstacle(ShowResult.Finished);
        Game.Wait(1);
        // One second into the offer, the scroll bar's size is near half.
        Assert.InRange(dead.myScroll.size, 0.45f, 0.55f);
        Game.Command("click WatchVideo");
        Assert.DoesNotContain("not shown", Game.Command("click Continue"));
        float z = Ball.transform.position.z;
        Game.Wait(1);
        // A finished ad lets Continue remove the obstacle, and the ball then covers more than 5
        // units in 1 s without the lose screen.
        Assert.Null(GameObject.FindGameObjectWithTag("Engel"));
        Assert.True(Ball.transform.position.z > z + 5 && !dead.YanmaCanvas.enabled);

        dead = ReachObstacle(ShowResult.Skipped);
        Game.Command("click WatchVideo");
        // A skipped ad makes Continue answer "not shown", and the lose screen follows.
        Assert.Contains("not shown", Game.Command("click Continue"));
        Game.Wait(2.2f);
        Assert.True(dead.YanmaCanvas.enabled);

        dead = ReachObstacle(ShowResult.Finished);
        // Left untouched for 2.2 s, the offer closes and the lose screen takes its place.
        Game.Wait(2.2f);
        Assert.True(dead.YanmaCanvas.enabled && !dead.WatchVideoCanvas.enabled);
    }

    [Fact]
    public void RateUsOpensTheStoreAddress()
    {
        Launch();
        // The click reaches the stub's OpenURL, so the printed line shows the store address.
        Assert.Contains("Open URL: market://details?id=", Printed(() => Game.Command("click RateUs")));
    }

    [Fact]
    public void CameraFollowsTheBall()
    {
        Launch();
        Play();
        Game.Wait(2);
        MoveCam cam = UnityEngine.Object.FindObjectsOfType<MoveCam>()[0];
        // The camera should stay at most 5 units behind its target in z.
        Assert.InRange(cam.transform.position.z, cam.HedefPoint.position.z - 5, cam.HedefPoint.position.z);
    }

    [Fact]
    public void PortalMovesTheBallToItsExit()
    {
        Launch(2);
        Play();
        Teleport portal = UnityEngine.Object.FindObjectsOfType<Teleport>()[0];
        WaitUntil(() => Ball.transform.position.z > portal.transform.position.z);
        // Just after passing the portal, the ball's z should equal the exit's z.
        Assert.Equal(portal.TeleportPos.position.z, Ball.transform.position.z, 0.01);
    }

    [Fact]
    public void MusicObjectSurvivesReloadsOnlyOnce()
    {
        Launch();
        GameObject music = GameObject.FindGameObjectWithTag("BackMusic");
        SceneManager.LoadScene(0);
        Game.Wait(0.04f);
        // After a reload, exactly one BackMusic object exists, and it is the one from the first
        // scene.
        Assert.Same(music, Assert.Single(GameObject.FindGameObjectsWithTag("BackMusic")));
    }

    [Fact]
    public void StuckBallIsLiftedOnceThenLoses()
    {
        Launch();
        Play();
        Game.Wait(0.5f);
        // With AsilHiz at 0 the ball stalls. Within 2 s it should be lifted above 2.9 without the
        // lose screen, and the lose screen should appear within the next 0.6 s.
        Ball.AsilHiz = 0;
        WaitUntil(() => Ball.transform.position.y > 2.9f, 2);
        Assert.False(Dead.Instance.YanmaCanvas.enabled);
        WaitUntil(() => Dead.Instance.YanmaCanvas.enabled, 0.6f);
    }
}
