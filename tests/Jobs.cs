using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests take the stand-in's shared scene one at a time.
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

    static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Array.ForEach(lines, Scenes.Run);
        return output.ToString();
    }

    [Fact]
    public void MenuOpensWithTheSavedSettings()
    {
        Assert.Equal(10f, PlayerPrefs.GetFloat("sense"));
        PlayerPrefs.SetInt("controller", 1);
        Run("UIManager StartGame", "frames 1", "LevelController MainMenu", "frames 1");
        Assert.Equal(UI.switchSprites[5], UI.switchButtons[1].sprite);
    }

    [Fact]
    public void StartGameBuildsTheLevel()
    {
        Level level = Get<GameManager>().levels[0];
        level.spawnSide = SetupSide.side.Left;
        level.rotate = true;
        level.spawnChance = 100;
        Run("UIManager StartGame", "frames 15");
        Assert.Equal("59", LevelController.timeText.text);
        Assert.Equal(-1.8f, LevelController.player.transform.position.x, 3);
        Assert.Equal(45f, GameObject.Find("Sphere0(Clone)").transform.localEulerAngles.y);
        // 16, 16 and 32 places on the rings, less those at 0, 90, 180 and 270 degrees
        Assert.Equal(52, GameObject.scene.Count(o => o.GetComponent<Gem>() != null));
    }

    [Fact]
    public void TimeUpLosesAndTheRewardWorksOnce()
    {
        string printed = Run("UIManager StartGame", "frames 1", "LevelController time 0", "PlayerSettings gems 5", "frames 1");
        Assert.Contains("Play Lose", printed);
        Assert.Equal("+ 5 Gems collected!", LevelController.gemsColleted[0].text);
        Assert.Equal(5, PlayerPrefs.GetInt("gems"));
        Run("LevelController playAD rewardedvideo", "frames 1");
        Assert.Equal(29.9f, LevelController.time, 3);
        Run("LevelController time 0", "frames 1");
        Assert.False(LevelController.rewardButton.GetComponent<Button>().enabled);
    }

    [Fact]
    public void InterstitialOnlyWhileAdsAreNotRemoved()
    {
        string printed = Run("UIManager StartGame", "frames 1", "LevelController playAD interstitial", "PlayerSettings purchased 1", "LevelController playAD interstitial");
        Assert.Equal("Ad video\n", printed);
    }

    [Fact]
    public void MazeTiltsByDragOrTiltTimesSensitivity()
    {
        Run("UIManager StartGame", "frames 2", "drag 1 0", "frames 1");
        Transform maze = LevelController.maze.transform;
        Assert.Equal(-1f, maze.eulerAngles.z, 3);
        Run("PlayerSettings controllerType 1", "PlayerSettings sensitivity 20", "tilt 0 1", "frames 1");
        Assert.Equal((2f, -1f), (maze.eulerAngles.x, maze.eulerAngles.z));
    }

    [Fact]
    public void GemsAddTheirValueAndTheFinishWins()
    {
        Get<GameManager>().levels[0].spawnChance = 100;
        Run("UIManager StartGame", "frames 1");
        Gem gem = GameObject.scene.Select(o => o.GetComponent<Gem>()).First(g => g != null);
        Run("touch " + gem.gameObject.name, "touch Finish(Clone)", "frames 1");
        Assert.DoesNotContain(gem.gameObject, GameObject.scene);
        Assert.Equal("+ " + gem.value + " Gems collected!", LevelController.gemsColleted[1].text);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Run("LevelController NextLevel", "frames 1");
        Assert.Equal("Level 2", LevelController.levelText[1].text);
    }

    [Fact]
    public void RestartAndTheFinalMenuAfterLevel100()
    {
        Run("UIManager StartGame", "frames 1");
        LevelController.levelState = LevelState.state.Lose;
        Run("touch Finish(Clone)", "LevelController RestartGame 0", "frames 1");
        Assert.Equal(LevelState.state.Game, LevelController.levelState);
        Settings.lastLevel = 99;
        Run("touch Finish(Clone)", "frames 1", "LevelController NextLevel", "frames 1");
        Assert.True(UI.finalMenu.activeSelf);
        Assert.Equal(0, Settings.lastLevel);
    }

    [Fact]
    public void PauseStopsTheClock()
    {
        Run("UIManager StartGame", "frames 1", "LevelController time 20", "LevelController Pause 0", "frames 3");
        Assert.Equal(20f, LevelController.time);
        Assert.False(LevelController.clock.enabled);
        Run("LevelController Pause 1");
        Assert.True(LevelController.clock.enabled);
    }

    [Fact]
    public void StylesAreSelectedAndBoughtWithGems()
    {
        Run("PlayerSettings gems 600", "UIManager SelectStyle 1", "UIManager SelectButton 500", "UIManager SelectStyle 3", "UIManager SelectButton 1000");
        Assert.Equal(1, PlayerPrefs.GetInt("Style-1"));
        Assert.Equal(100, Settings.gems);
        Assert.True(UI.gemMenu.activeSelf);
        Run("UIManager ResetStyle");
        Assert.Equal(1, Settings.currentStyle);
        Run("UIManager SelectStyle 0", "UIManager SelectButton 0");
        Assert.Same(Settings.styles[0].sphere, Settings.sphere);
    }

    [Fact]
    public void ControllerAndSensitivityAreSaved()
    {
        Run("UIManager SwitchControllerType 1", "Slider value 0.25", "frames 1", "UIManager SaveState");
        Assert.Equal(1, PlayerPrefs.GetInt("controller"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("sense"));
    }

    [Fact]
    public void RemoveAdsAnswersUnpaidUnlessPaid()
    {
        Run("IAPButton Purchase", "UIManager AdMenu");
        Assert.True(UI.adsMenu[0].activeSelf);
        IAPButton.paid = true;
        Run("IAPButton Purchase", "UIManager AdMenu");
        Assert.Equal(1, PlayerPrefs.GetInt("purchased"));
        Assert.True(UI.adsMenu[1].activeSelf);
    }

    [Fact]
    public void LinksOpenAndSoundsPlay()
    {
        string printed = Run("UIManager OpenSocialMedia 0", "UIManager StartGame", "frames 1", "SoundController PlayAudio 1");
        Assert.Equal("Open social://maze\nOpen https://example.com/maze\nPlay Gem\n", printed);
    }

    [Fact]
    public void GemsByRarityAndPointsTurnAroundThePivot()
    {
        CalculateMazeSettings maze = new CalculateMazeSettings();
        Assert.Equal(4, maze.RandomGem(2, 2, 2, 2));
        Assert.Equal(1, maze.RandomGem(0, 0, 0, 2));
        Assert.Equal(0, maze.RandomGem(0, 0, 0, 0));
        Vector3 turned = maze.RotatePointAroundPivot(new Vector3(1, 0, 2), new Vector3(1, 0, 1), new Vector3(0, 90, 0));
        Assert.Equal("(2, 0, 1)", turned.ToString());
    }
}
