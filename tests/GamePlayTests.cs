/*
 * Drives the GamePlay scene through the GameTest helpers, which load the scene, step frames and
 * dismiss the objective before a test acts. Each test then calls GameManager or InstructionSystem
 * directly, steps frames of 0.1 s, and checks the visible screens, PlayerPrefs, Time.timeScale,
 * the music clip and how often each AdsManager call was printed. Counts match the line AdsManager
 * prints for a call, such as "ShowLevelPauseCompleteQuitAds(Pause)".
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
    [Fact]
    public void LevelStartShowsOnlyTheChosenLevelWithThePlayerAndTypesTheObjective()
    {
        // LevelIndex 2 picks the third level object, and CarIndex 1 picks the second material in
        // PlayerMat.
        PlayerPrefs.SetInt("LevelIndex", 2);
        PlayerPrefs.SetInt("CarIndex", 1);
        Load("GamePlay");
        Engine.Step(0.1f);
        var game = GameManager.Instance;
        // Only the first four levels are checked, and only Levels[2] should be active.
        Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll(game.Levels[..4], l => l.activeSelf));
        Assert.All(game.AllCars, car => Assert.False(car.activeSelf));
        // Build put each level's PlayerPos at x equal to its index, so level 2 places the car at x
        // 2.
        Assert.Equal(2, game.PlayerCar.transform.position.x);
        Assert.Equal("Look1", game.PlayerRend.material.name);
        Assert.Same(Sound.GPSound, Sound.Music.clip);
        // Thirty frames of 0.1 s give the objective time to be written out in full.
        Scenes.Run(3);
        Assert.Equal(game.ObjStr[2], InstructionSystem.instance.ObjText.text);
    }

    [Fact]
    public void MessagesTypeInRealTimeWhileFrozenAndOkObjClearsThem()
    {
        var game = Play();
        var instructions = InstructionSystem.instance;
        instructions.ShowMessage("Hey");
        // At this point the first letter shows and game time is nearly stopped.
        Assert.Equal("H", instructions.ObjText.text);
        Assert.True(Time.timeScale < 0.001f);
        // Below timeScale 0.001, a 0.1 s step adds under 0.0001 s of game time, so the second
        // letter can only come from a wait in real time.
        Engine.Step(0.1f);
        Assert.Equal("He", instructions.ObjText.text);
        instructions.OkObj();
        Assert.Equal("", instructions.ObjText.text);
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.CamScript.IsCrosshairEnabled);
        Assert.False(instructions.ObjectiveBg.activeSelf);
        // One more frame after OkObj shows that nothing goes on writing into the cleared text.
        Engine.Step(0.1f);
        Assert.Equal("", instructions.ObjText.text);
        instructions.NoDelayMessage("Run");
        Assert.Equal("Run", instructions.ObjText.text);
        Assert.True(instructions.ObjectiveBg.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelAndShowsTheCoins()
    {
        var game = Play();
        // Seven coins earned on level 0 should be the number the completed screen shows.
        game.GPcoinsMethod(7);
        game.OnLevelComplete();
        Engine.Step(0.1f);
        // Completing level 0 with no MaxPlayed stored raises it from 0 to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("MaxPlayed"));
        Assert.True(game.LevelCompletedBg.activeSelf);
        Assert.Equal("7", game.CoinsText.text);
        Assert.True(Time.timeScale < 0.001f);
        Assert.Equal(1, Count("ShowLevelPauseCompleteQuitAds(levelcomplete)"));
        Assert.Equal(1, Count("ShowAdmobSmallBannerTopRight"));
        Assert.Same(Sound.LevelComplete, Sound.Music.clip);
    }

    [Fact]
    public void MaxPlayedGrowsOnlyFromTheHighestLevelAndNeverPast14()
    {
        // With MaxPlayed at 3, completing level 1 must leave it at 3. With MaxPlayed at 14,
        // completing level 14, the last of 15, must not go past 14.
        PlayerPrefs.SetInt("MaxPlayed", 3);
        LevelSelection.Currentlevel = 1;
        Play(1).OnLevelComplete();
        Engine.Step(0.1f);
        Assert.Equal(3, PlayerPrefs.GetInt("MaxPlayed"));
        PlayerPrefs.SetInt("MaxPlayed", 14);
        LevelSelection.Currentlevel = 14;
        Play(14).OnLevelComplete();
        Engine.Step(0.1f);
        Assert.Equal(14, PlayerPrefs.GetInt("MaxPlayed"));
    }

    [Fact]
    public void LevelFailedShowsTheScreenAfterGameTimeAndTheAdAfterRealTime()
    {
        var game = Play();
        game.OnLevelFailed();
        // Run(1.4f) is 14 frames, so the failed screen is still hidden at 1.4 s of game time and
        // shows one frame later, at 1.5 s.
        Scenes.Run(1.4f);
        Assert.False(game.LevelFailedBg.activeSelf);
        Scenes.Run(0.1f);
        Assert.True(game.LevelFailedBg.activeSelf);
        Assert.True(Time.timeScale < 0.001f);
        Assert.Same(Sound.LevelFail, Sound.Music.clip);
        // Game time is frozen by now, so the ad waits 1.5 s of real time: 14 frames are too few
        // and the 15th shows it.
        Scenes.Run(1.4f);
        Assert.Equal(0, Count("ShowLevelFailedAds"));
        Scenes.Run(0.1f);
        Assert.Equal(1, Count("ShowLevelFailedAds"));
        Assert.Equal(1, Count("ShowAdmobSmallBannerTopLeft"));
    }

    [Fact]
    public void NoLevelCompleteAfterAFailure()
    {
        var game = Play();
        // Completing the level in the same frame as the failure must neither show the completed
        // screen nor raise MaxPlayed.
        game.OnLevelFailed();
        game.OnLevelComplete();
        Scenes.Run(2);
        Assert.False(game.LevelCompletedBg.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("MaxPlayed"));
    }

    [Fact]
    public void PauseMenuButtons()
    {
        var game = Play();
        // Any slowed time scale, here 0.1, goes back to 1 on OkObj.
        Time.timeScale = 0.1f;
        game.OnButtonClick("OkObj");
        Assert.Equal(1, Time.timeScale);
        game.OnButtonClick("Pause");
        Assert.True(game.LevelPausedBg.activeSelf);
        Assert.True(AudioListener.pause);
        Assert.True(Time.timeScale < 0.001f);
        Assert.Equal(1, Count("ShowLevelPauseCompleteQuitAds(Pause)"));
        game.OnButtonClick("Resume");
        Assert.False(game.LevelPausedBg.activeSelf);
        Assert.False(AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
        game.OnButtonClick("Restart");
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        Assert.Equal("GamePlay", Active);
        // The reload built a new GameManager, and Instance now points to it.
        Assert.NotSame(game, GameManager.Instance);
        GameManager.Instance.OnButtonClick("Next");
        Engine.Step(0.1f);
        Assert.Equal("LevelSelection", Active);
        // Next has left GamePlay, so Play loads it again before the MainMenu button is tried.
        Play().OnButtonClick("MainMenu");
        Engine.Step(0.1f);
        Assert.Equal("Splash", Active);
    }

    [Fact]
    public void CoinsAddToTheStoredTotalWithAPlusTextUnderTheScore()
    {
        var game = Play();
        // Coins is set after Play, so the stored total is 10 + 5 + 3 = 18, while levelScore counts
        // only this level's 8.
        PlayerPrefs.SetInt("Coins", 10);
        game.GPcoinsMethod(5);
        game.GPcoinsMethod(3);
        Assert.Equal(18, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(8, game.levelScore);
        // Each GPcoinsMethod call adds one child under ScoreCanvas, and the second child carries
        // the last amount, "+3".
        Assert.Equal(2, game.ScoreCanvas.transform.childCount);
        Assert.Equal("+3", game.ScoreCanvas.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void CrosshairSwitchesAndReviveUnfreezes()
    {
        var game = Play();
        game.HideCrossHair();
        Assert.False(game.CamScript.IsCrosshairEnabled);
        game.ShowHideCrossHair(true);
        Assert.True(game.CamScript.IsCrosshairEnabled);
        // The time scale is set almost to zero so that revive has to restore it to 1.
        Time.timeScale = 0.00001f;
        game.revive();
        Assert.Equal(1, Time.timeScale);
    }
}
