/*
 * Drives the splash screen, main menu, level list and vehicle choice through the shared GameTest
 * helpers, advancing time with Scenes.Run or Engine.Step and then checking the active scene, saved
 * PlayerPrefs, UI object states and the recorded ad and platform calls. Each test sets any prefs
 * it needs before loading a scene, because the scenes read them when they start.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashPassesTrimmedIdsLoadsAdsAndMovesOnInBuildOrder()
    {
        // With ads enabled, the splash hands out the test ad ids and starts Unity ads within the
        // first 4 seconds. The loading ad follows between 4.0 and 4.1 seconds, and the switch to
        // MainMenu comes between 6.0 and 6.1 seconds.
        Scenes.Run(4);
        Assert.Equal("test-AdmobBannerIdTop", AdsManager.AdmobBannerIdTop);
        Assert.Equal("test-FacebookNativeIdRight", NativeAdTest_Right.FacebookNativeIdRight);
        Assert.Contains("AdsManager.InitUnityadd(test-UnityId)", Printed.ToString());
        Assert.Equal(0, Count("ShowGameLoadingAds"));
        Scenes.Run(0.1f);
        Assert.Equal(1, Count("ShowGameLoadingAds"));
        Scenes.Run(1.9f);
        Assert.Equal("Splash", Active);
        Scenes.Run(0.1f);
        Assert.Equal("MainMenu", Active);
    }

    [Fact]
    public void SplashSkipsAllAdsForAPlayerWhoRemovedThem()
    {
        // Removeads is set before the first step so the splash sees it at start. The menu then
        // arrives between 2.0 and 2.1 seconds, with no AdsManager call recorded at all.
        PlayerPrefs.SetInt("Removeads", 1);
        Scenes.Run(2);
        Assert.Equal("Splash", Active);
        Scenes.Run(0.1f);
        Assert.Equal("MainMenu", Active);
        Assert.Equal(0, Count("AdsManager."));
    }

    [Fact]
    public void SoundOffAndOnAreSavedSwapButtonsAndRestoredAtStart()
    {
        Load("MainMenu");
        Engine.Step(0.1f);
        Scenes.Menu.OnButtonClick("SoundOff");
        Assert.Equal(0, PlayerPrefs.GetInt("IsSoundOn"));
        Assert.True(AudioListener.pause);
        Assert.True(Scenes.Menu.SoundOnBtn.activeSelf);
        Assert.False(Scenes.Menu.SoundOffBtn.activeSelf);
        // The pause is forced off after reloading. Seeing it on again after one step proves the
        // menu restores IsSoundOn = 0 at start, not just on the click.
        Load("MainMenu");
        AudioListener.pause = false;
        Engine.Step(0.1f);
        Assert.True(AudioListener.pause);
        // Gameplay music is started first, so the clip check after SoundOn shows the click
        // switches back to the menu music.
        Sound.PlayBG(Sound.GPSound, 1);
        Scenes.Menu.OnButtonClick("SoundOn");
        Assert.Equal(1, PlayerPrefs.GetInt("IsSoundOn"));
        Assert.False(AudioListener.pause);
        Assert.False(Scenes.Menu.SoundOnBtn.activeSelf);
        Assert.True(Scenes.Menu.SoundOffBtn.activeSelf);
        Assert.Same(Sound.MMSound, Sound.Music.clip);
    }

    [Fact]
    public void MenuButtonsOpenLinksTheQuitDialogueAndTheLevelList()
    {
        Load("MainMenu");
        Engine.Step(0.1f);
        foreach (var link in new[] { "RateUs", "MoreApps", "Link1" }) Scenes.Menu.OnButtonClick(link);
        // Each of the three link buttons opens one store page, so exactly three such calls are
        // expected.
        Assert.Equal(3, Count("Application.OpenURL https://play.google.com/store/apps/"));
        Scenes.Menu.OnButtonClick("Quit");
        Assert.True(Scenes.Menu.QuitDialogue.activeSelf);
        Scenes.Menu.OnButtonClick("DontQuit");
        Assert.False(Scenes.Menu.QuitDialogue.activeSelf);
        Scenes.Menu.OnButtonClick("YesQuit");
        Assert.Equal(1, Count("Application.Quit"));
        // Clicking NoAds by itself leaves AdsOn at 1 and Removeads at 0.
        Scenes.Menu.OnButtonClick("NoAds");
        Assert.Equal(1, PlayerPrefs.GetInt("AdsOn"));
        Assert.Equal(0, PlayerPrefs.GetInt("Removeads"));
        // The clip is cleared first, so the next assertion shows that even an unrecognised button
        // name plays the click sound.
        Sound.Effects.clip = null;
        Scenes.Menu.OnButtonClick("Unknown");
        Assert.Same(Sound.BtnClick, Sound.Effects.clip);
        Engine.Step(0.1f);
        Assert.Equal("MainMenu", Active);
        Scenes.Menu.OnButtonClick("Play");
        Engine.Step(0.1f);
        Assert.Equal("LevelSelection", Active);
    }

    [Fact]
    public void LevelListUnlocksUpToMaxPlayedAndSavesTheChoice()
    {
        PlayerPrefs.SetInt("abcd", 1);
        PlayerPrefs.SetInt("MaxPlayed", 2);
        PlayerPrefs.SetInt("LevelIndex", 1);
        Load("LevelSelection");
        Engine.Step(0.1f);
        var list = Scenes.LevelList;
        // With MaxPlayed = 2, buttons 0, 1 and 2 are interactable and every later one is locked.
        Assert.All(list.LevelBtns[..3], b => Assert.True(b.GetComponent<UnityEngine.UI.Button>().interactable));
        Assert.All(list.LevelBtns[3..], b => Assert.False(b.GetComponent<UnityEngine.UI.Button>().interactable));
        // The selector marks the saved LevelIndex (1) and not the first button.
        Assert.True(list.LvlBtnSelector[1].activeSelf);
        Assert.False(list.LvlBtnSelector[0].activeSelf);
        list.ControlIndex(1);
        Assert.Equal(1, PlayerPrefs.GetInt("ControlIndex"));
        list.BackTolevels();
        Assert.False(list.ControlsMenu.activeSelf);
        list.OtherGameLink();
        Assert.Equal(1, Count("Application.OpenURL"));
        list.BackToMain();
        Engine.Step(0.1f);
        // Going back to the main menu shows one interstitial before MainMenu becomes active.
        Assert.Equal(1, Count("ShowUnityVungleFB_IntersitialAds"));
        Assert.Equal("MainMenu", Active);
        Load("LevelSelection");
        Engine.Step(0.1f);
        Scenes.LevelList.SelectLevel(2);
        Engine.Step(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelIndex"));
        // SelectLevel both saves the index and sets the static Currentlevel, which later scenes
        // can read without PlayerPrefs.
        Assert.Equal(2, LevelSelection.Currentlevel);
        Assert.Equal("VehicleSelection", Active);
    }

    [Fact]
    public void FirstLaunchWipesSavedDataOnlyOnce()
    {
        PlayerPrefs.SetInt("Coins", 5);
        // The first load wipes the saved Coins value. The second load keeps it, so the wipe
        // happens once, not on every load of LevelSelection.
        Load("LevelSelection");
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        PlayerPrefs.SetInt("Coins", 5);
        Load("LevelSelection");
        Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void ChosenLookIsSavedAndGamePlayLoads()
    {
        Load("VehicleSelection");
        // The chosen look is saved as CarIndex before GamePlay becomes active one step later.
        Scenes.Looks.SelectVehicle(1);
        Engine.Step(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("CarIndex"));
        Assert.Equal("GamePlay", Active);
    }
}
