/*
 * Drives the whole game through Scenes' command lines, then checks fields, saved prefs and printed
 * text. xUnit makes a new instance for each test, and the constructor resets the shared statics
 * before building the menu again, so every test starts from the same state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class Jobs
{
    public Jobs()
    {
        GameObject.scene.Clear();
        PlayerPrefs.DeleteAll();
        IAPButton.paid = false;
        Time.timeScale = 1;
        Scenes.Start();
    }

    static T Get<T>() => (T)(object)Scenes.Live(typeof(T).Name);

    static PlayerSettings Settings => Get<PlayerSettings>();

    static UIManager UI => Get<UIManager>();

    static LevelController LevelController => Get<LevelController>();

    /// <summary>
    /// Points Console output at a new writer, runs each line and returns everything printed, error
    /// lines included.
    /// </summary>
    static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Array.ForEach(lines, Scenes.Run);
        return output.ToString();
    }

    /// <summary>
    /// Each Prepend puts its line first, so the order is StartGame, then one frame that builds the
    /// level, then the given lines.
    /// </summary>
    static string Play(params string[] lines) => Run(lines.Prepend("frames 1").Prepend("UIManager StartGame").ToArray());

    [Fact]
    public void SettingsAreSavedAndShownInTheMenu()
    {
        Assert.Equal(10f, PlayerPrefs.GetFloat("sense"));
        Run("UIManager SwitchControllerType 1", "Slider value 0.25", "frames 1", "UIManager SaveState", "UIManager StartGame", "frames 1", "LevelController MainMenu", "frames 1");
        // The test expects a slider value of 0.25 to come back as sensitivity 5 after a trip to a
        // level and back. With tilt chosen, the drag switch should show switchSprites[5], Drag.
        Assert.Equal((5f, UI.switchSprites[5]), (Settings.sensitivity, UI.switchButtons[1].sprite));
    }

    [Fact]
    public void StartGameBuildsTheLevel()
    {
        Level level = Get<GameManager>().levels[0];
        (level.spawnSide, level.rotate, level.spawnChance) = (SetupSide.side.Left, true, 100);
        string shown = Play("show");
        Assert.Contains("Ball at (-1.8, 0, 0)", shown);
        Assert.Contains("(Clone) at (0.34, 0, 0.83)", shown);
        Assert.Equal(45f, GameObject.Find("Sphere0(Clone)").transform.localEulerAngles.y);
        Assert.Equal(52, GameObject.scene.Count(o => o.GetComponent<Gem>() != null));
    }

    [Fact]
    public void TimeUpLosesAndAnAdGivesMoreTimeOnce()
    {
        string printed = Play("PlayerSettings gems 5", "LevelController time 0", "frames 1", "LevelController playAD rewardedvideo", "frames 1", "LevelController playAD interstitial", "PlayerSettings purchased 1", "LevelController playAD interstitial");
        // The lose sound plays and the rewarded ad runs. Of the two interstitials, only the first
        // shows, because purchased is set to 1 between them.
        Assert.Equal("Play Lose\nAd rewardedVideo\nAd video\n", printed);
        // The reward leaves 30 seconds, and the next 0.1 s frame takes it to 29.9.
        Assert.Equal(("+ 5 Gems collected!", 29.9f), (LevelController.gemsColleted[0].text, LevelController.time));
        Run("LevelController time 0", "frames 1");
        Assert.False(LevelController.rewardButton.GetComponent<Button>().enabled);
    }

    [Fact]
    public void MazeTiltsByDragOrTiltTimesSensitivity()
    {
        Play("frames 1", "drag 1 0", "frames 1", "PlayerSettings controllerType 1", "PlayerSettings sensitivity 20", "tilt 0 1", "frames 1");
        Vector3 angles = LevelController.maze.transform.eulerAngles;
        // Speed is sensitivity times 0.1 s. A drag x of 1 at sensitivity 10 turns z by -1, then a
        // tilt y of 1 at sensitivity 20 turns x by 2.
        Assert.Equal((2f, -1f), (angles.x, angles.z));
    }

    [Fact]
    public void GemsAddTheirValueAndTheFinishWins()
    {
        Get<GameManager>().levels[0].spawnChance = 100;
        Play("touch Gem1(Clone)", "touch Finish(Clone)", "frames 1");
        // Touching the value-1 gem removes one copy and adds 1, and the finish saves level 1.
        Assert.Equal(51, GameObject.scene.Count(o => o.GetComponent<Gem>() != null));
        Assert.Equal(("+ 1 Gems collected!", 1), (LevelController.gemsColleted[1].text, PlayerPrefs.GetInt("level")));
        Run("LevelController NextLevel", "frames 1");
        Assert.Equal("Level 2", LevelController.levelText[1].text);
    }

    [Fact]
    public void RestartAndTheFinalMenuAfterLevel100()
    {
        Play();
        LevelController.levelState = LevelState.state.Lose;
        Run("touch Finish(Clone)", "LevelController RestartGame 0", "frames 1");
        Assert.Equal("Level 1", LevelController.levelText[1].text);
        // Winning from lastLevel 99 reaches 100, and NextLevel then opens the final menu and sets
        // lastLevel back to 0.
        Settings.lastLevel = 99;
        Run("touch Finish(Clone)", "frames 1", "LevelController NextLevel", "frames 1");
        Assert.Equal((true, 0), (UI.finalMenu.activeSelf, Settings.lastLevel));
    }

    [Fact]
    public void PauseStopsTheClock()
    {
        Play("LevelController time 20", "LevelController Pause 0", "frames 3");
        Assert.Equal((20f, false), (LevelController.time, LevelController.clock.enabled));
        Run("LevelController Pause 1");
        Assert.True(LevelController.clock.enabled);
    }

    [Fact]
    public void StylesAreSelectedAndBoughtWithGems()
    {
        Run("PlayerSettings gems 1100", "UIManager SelectStyle 1", "UIManager SelectButton 1000", "UIManager SelectStyle 3", "UIManager SelectButton 3000", "UIManager ResetStyle");
        // Style 1 costs 1000, leaving 100 of the 1100 gems. Style 3 costs 3000, more than is left,
        // so the gem menu opens instead.
        Assert.Equal((100, 1, true, 1), (Settings.gems, PlayerPrefs.GetInt("Style-1"), UI.gemMenu.activeSelf, Settings.currentStyle));
        Run("UIManager SelectStyle 0", "UIManager SelectButton 0");
        Assert.Same(Settings.styles[0].sphere, Settings.sphere);
    }

    [Fact]
    public void RemoveAdsAnswersUnpaidUnlessPaid()
    {
        // With paid false, the button reports a failure and the ad menu shows its first panel;
        // once paid, it shows the second panel and saves purchased as 1.
        Run("IAPButton Purchase", "UIManager AdMenu");
        Assert.True(UI.adsMenu[0].activeSelf);
        IAPButton.paid = true;
        Run("IAPButton Purchase", "UIManager AdMenu");
        Assert.Equal((true, 1), (UI.adsMenu[1].activeSelf, PlayerPrefs.GetInt("purchased")));
    }

    [Fact]
    public void LinksOpenAndSoundsPlay()
    {
        string printed = Play("UIManager OpenSocialMedia 0", "SoundController PlayAudio 1");
        Assert.Equal("Open social://maze\nOpen https://example.com/maze\nPlay Gem\n", printed);
    }

    [Fact]
    public void GemsGoByRarity()
    {
        CalculateMazeSettings maze = new CalculateMazeSettings();
        // Random.value lies from 0 up to below 1. Limits of 2 therefore always give 4, a 2 in only
        // the last limit gives 1, and all zeros always give 0.
        Assert.Equal((4, 1, 0), (maze.RandomGem(2, 2, 2, 2), maze.RandomGem(0, 0, 0, 2), maze.RandomGem(0, 0, 0, 0)));
    }
}
