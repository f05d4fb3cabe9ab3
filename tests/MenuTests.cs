/*
 * Checks scene 0 by clicking buttons on the Menu, Settings, Localization, Level and Achievements
 * objects, then reading panels, Screen, the audio mixer, console output and PlayerPrefs. A later
 * Start restarts on the prefs left so far, which is how saving is tested, and several tests pass
 * through other scenes (20, 29, 30, 55, 56) to check chapter loading and unlocking.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu's jobs, scene 0.</summary>
public class MenuTests : Play
{
    [Fact]
    public void PanelsOpenAndCloseBackToThePanelTheyCameFrom()
    {
        Start(0);
        // Each row gives the open button, the close button, the panel and the panel it replaces;
        // the sound row opens from the settings panel that the achievement row's close button
        // leaves shown.
        foreach (var (open, close, panel, from) in new[] {
            ("Settings", "ExitSettings", "SettingsPref", "MenuPref"),
            ("HelpMenuOpen", "HelpMenuClose", "HelpMenuPref", "MenuPref"),
            ("SelectChapter", "BackFromChapters", "Chapters", "MenuPref"),
            ("OpenAchiveMenu", "CloseAchiveMenu", "AchiveMenuPref", "SettingsPref"),
            ("OpenSoundMenu", "CloseSoundMenu", "SoundSettingsPref", "SettingsPref") })
        {
            Run("click Menu " + open);
            // The button name is the failure message, so a failing row names itself.
            Assert.True(Active(panel) && !Active(from), open);
            Run("click Menu " + close);
            Assert.True(!Active(panel) && Active(from), close);
        }
    }

    [Fact]
    public void NewGameKeepsLanguageAchievementsAndDisplayThenLoadsChapterOne()
    {
        // SetEng here is what earns Achive_1, checked below; Fullscreen exists though no display
        // setting was touched, so the menu wrote it on its own.
        Start(0, "click Localization SetEng\nset Level level 25\nclick Level Save\nclick Menu YesOrNoNewGame");
        Assert.True(Active("YesOrNoNewGamePanel"));
        Run("click Menu NoNewGame");
        Assert.False(Active("YesOrNoNewGamePanel"));
        Run("click Menu YesOrNoNewGame\nclick Menu YesNewGame");
        Assert.True(Get<Animator>("Fading").GetBool("Fade"));
        Assert.Equal(1, PlayerPrefs.GetInt("Lang"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achive_1"));
        Assert.True(PlayerPrefs.HasKey("Fullscreen"));
        // Only the saved Level is wiped, so the game starts over at scene 20; 0.9 s and then 0.2 s
        // bracket the one-second fade.
        Assert.False(PlayerPrefs.HasKey("Level"));
        Run("wait 0.9");
        Assert.Equal(0, Scene);
        Run("wait 0.2");
        Assert.Equal(20, Scene);
    }

    [Fact]
    public void ContinueLoadsTheSavedLevel()
    {
        Start(0, "set Level level 7\nclick Level Save");
        Start(0, "click Menu Continue\nwait 1.1");
        Assert.Equal(7, Scene);
    }

    [Fact]
    public void ChaptersTwoAndThreeStayLockedUntilTheChapterBeforeIsFinished()
    {
        Start(0, "click Menu SelectChapter");
        Assert.True(Active("blockChapter2") && Active("blockChapter3"));
        Run("click Menu StartGameSecond\nclick Menu StartGameThird\nwait 1.1");
        Assert.Equal(0, Scene);
        // Starting scene 29 unlocks chapter 2, which begins at scene 30; starting scene 55 unlocks
        // chapter 3 at scene 56; chapter 1 begins at 20.
        Start(29);
        Start(0, "click Menu SelectChapter\nclick Menu StartGameThird\nwait 1.1");
        Assert.True(!Active("blockChapter2") && Active("blockChapter3") && Scene == 0);
        Run("click Menu StartGameSecond\nwait 1.1");
        Assert.Equal(30, Scene);
        Start(55);
        Start(0, "click Menu SelectChapter\nclick Menu StartGameThird\nwait 1.1");
        Assert.Equal(56, Scene);
        Start(0, "click Menu StartGameFirst\nwait 1.1");
        Assert.Equal(20, Scene);
    }

    [Fact]
    public void EndOfChapterSavesTheNextLevelAndLoadsTheChapterASecondLater()
    {
        Start(0, "click Menu EndOfChapter");
        // Level 21 is stored at once, while scene 20 loads a second later.
        Assert.Equal(21, PlayerPrefs.GetInt("Level"));
        Run("wait 0.9");
        Assert.Equal(0, Scene);
        Run("wait 0.2");
        Assert.Equal(20, Scene);
    }

    [Fact]
    public void QuitAsksFirstAndTheLinkOpensTheAddress()
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // Console output is captured to catch the OpenURL line from the link button, and it is
        // restored before any assert so a failing test leaves the console as it was.
        Console.SetOut(output);
        Start(0, "click Menu ExitGame");
        Assert.True(Active("Quastionit"));
        Run("click Menu NoExit\nclick Menu VK");
        Assert.False(Active("Quastionit"));
        // After YesExit the quit question stays up even though NoExit is clicked next.
        Run("click Menu ExitGame\nclick Menu YesExit\nclick Menu NoExit");
        Console.SetOut(console);
        Assert.Contains("OpenURL https://vk.com", output.ToString());
        Assert.True(Application.isQuitting && Active("Quastionit"));
    }

    [Fact]
    public void VolumeSliderSetsTheMixerAndIsSaved()
    {
        Start(0);
        Assert.Equal(0.53f, Get<Slider>("VolumeSlider").value);
        Run("set VolumeSlider value 0.8\nclick Menu StartChechingVolume");
        Get<AudioChange>("Audio").Mixer.audioMixer.GetFloat("MasterVolume", out float decibels);
        Assert.Equal(12f, decibels, 3);
        Assert.True(Get<AudioSource>("TestSound").isPlaying);
        Start(0);
        Assert.Equal(0.8f, Get<Slider>("VolumeSlider").value);
    }

    [Fact]
    public void DisplaySettingsAreAppliedSavedAndRestoredAndResetAsks()
    {
        Start(0, "set FullscreenToggle isOn False\nset ResolutionDropdown value 1");
        // The windowed 1280 by 720 mode applies at once, before any restart.
        Assert.Equal((false, 1280, 720), (Screen.fullScreen, Screen.width, Screen.height));
        Start(0);
        Assert.False(Get<Toggle>("FullscreenToggle").isOn || Screen.fullScreen);
        Assert.Equal(1, Get<Dropdown>("ResolutionDropdown").value);
        Run("click Localization SetEng\nclick Settings Reset");
        Assert.True(Active("ResetMessage"));
        Run("click Settings ResetNo");
        Assert.False(Active("ResetMessage"));
        // Reset also sets the language back to 0, clears Achive_1 (earned by the SetEng click
        // above) and returns to fullscreen 1366 by 768.
        Run("click Settings Reset\nclick Settings ResetYes");
        Assert.False(Active("ResetMessage"));
        Assert.True(Screen.fullScreen && Get<Toggle>("FullscreenToggle").isOn);
        Assert.Equal(0, Get<LcalizationId>("Localization").Id_Lang);
        Assert.False(Get<AchivmentsManager>("Achievements").CompleteAchive_1);
        Assert.Equal((1366, 768), (Screen.width, Screen.height));
    }

    [Fact]
    public void LanguageIsSavedAndTextsShowRussianOrEnglish()
    {
        Start(0, "click Localization SetEng");
        Start(0);
        Assert.Equal("New game", Get<Text>("Title").text);
        Run("click Localization SetRus");
        Assert.Equal("Новая игра", Get<Text>("Title").text);
        // Language 2 is stored, yet the title keeps its Russian text.
        Run("click Localization SetDeu");
        Assert.Equal(2, PlayerPrefs.GetInt("Lang"));
        Assert.Equal("Новая игра", Get<Text>("Title").text);
    }

    [Fact]
    public void AchievementsShowThePopupHideItTwoSecondsLaterAndSurviveARestart()
    {
        Start(0, "click Localization SetEng");
        Assert.True(Active("AchiveMessage"));
        Run("wait 1.9");
        Assert.True(Active("AchiveMessage"));
        Run("wait 0.2");
        Assert.False(Active("AchiveMessage"));
        // Restarting into each of these scenes shows the popup; the scene number is the failure
        // message.
        foreach (int scene in new[] { 4, 29, 55, 57, 54 })
        {
            Start(scene);
            Assert.True(Active("AchiveMessage"), "scene " + scene);
        }
        // Nineteen clicks leave the eggs achievement locked; after the 4.1 s wait one more unlocks
        // it and shows the popup.
        Start(0, string.Concat(System.Linq.Enumerable.Repeat("click Achievements CountingEggs\n", 19)));
        Assert.False(Get<AchivmentsManager>("Achievements").CompleteAchive_Eggs);
        Run("wait 4.1\nclick Achievements CountingEggs");
        Assert.True(Active("AchiveMessage"));
        // The first two secret calls show no popup; the third does.
        Run("wait 4.1\nclick Achievements secretAchive1\nclick Achievements secretAchive2");
        Assert.False(Active("AchiveMessage"));
        Run("click Achievements secretAchive3");
        Assert.True(Active("AchiveMessage"));
        // On this restart every earned flag loads back, and the menu shows no popup for them.
        Start(0);
        var achievements = Get<AchivmentsManager>("Achievements");
        Assert.True(achievements.CompleteAchive_1 && achievements.CompleteAchive_3 && achievements.CompleteAchive_Chapter_1
            && achievements.CompleteAchive_Chapter_2 && achievements.CompleteAchive_Chapter_3 && achievements.CompleteAchive_Secret2
            && achievements.CompleteAchive_Eggs && achievements.CompleteAchive_FinalSecret);
        Assert.False(Active("AchiveMessage"));
    }

    [Fact]
    public void OpenAchievementMenuShowsEachUnlockedCellInPlaceOfItsPlaceholder()
    {
        // Achive_1 is earned by SetEng, but its cell stays inactive until the achievement menu
        // opens.
        Start(0, "click Localization SetEng\nclick Menu Settings");
        Assert.False(Active("Achive_1"));
        Run("click Menu OpenAchiveMenu");
        Assert.True(Active("Achive_1") && !Active("Achive_1_Hiding"));
        Assert.True(!Active("Achive_2") && Active("Achive_2_Hiding"));
    }
}
