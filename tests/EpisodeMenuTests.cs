/*
 * Exercises the episode menu reached from the main menu's play button: the daily challenge timer
 * and counter, the back button, and each mode button with its level thresholds. It also covers the
 * knockout and infinite-battle entries, the unlock-all purchase and the daily challenge launch.
 * Boot.Start is called between parts of a test to begin again from a fresh state. The unlock-all
 * purchase only succeeds once Store.Pays is replaced.
 */
using System;
using System.Linq;
using Stores;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EpisodeMenuTests : Play
{
    /// <summary>
    /// Taps play and waits 0.7 s, after which EpisodeMenuScript.Share is used by the caller.
    /// </summary>
    static void OpenEpisodeMenu()
    {
        Do("tap MainMenuListener.PressPlay", "wait 0.7");
    }

    [Fact]
    public void DailyTimer()
    {
        // A PlayDate two hours back and a NextDate 22 hours ahead keep the challenge locked with
        // 21-something hours left, so the label starts with "21:" and the counter stays 0.
        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddHours(-2).ToString());
        PlayerPrefs.SetString("NextDate", DateTime.Now.AddHours(22).ToString());
        OpenEpisodeMenu();
        EpisodeMenuScript menu = EpisodeMenuScript.Share;
        Assert.False(menu.dailyChallengeButton.GetComponent<Button>().interactable);
        Assert.StartsWith("21:", menu.remainingTime.text);
        Assert.Equal(0, GameConstants.getDailyCounter());

        // Without those saved dates the challenge is open: the label reads "Play!!" and the daily
        // counter becomes 1.
        Boot.Start();
        UnityEngine.Random.InitState(3);
        OpenEpisodeMenu();
        menu = EpisodeMenuScript.Share;
        Assert.True(menu.dailyChallengeButton.GetComponent<Button>().interactable);
        Assert.Equal("Play!!", menu.remainingTime.text);
        Assert.Equal(1, GameConstants.getDailyCounter());
        // Seed 3 fixes the two enemy picks; the first lies from 1 to 7 and the second from 8 to
        // 14, and the first is unchanged half a second later.
        int enemy = menu.enemyRand;
        Assert.InRange(enemy, 1, 7);
        Assert.InRange(menu.enemyRand2, 8, 14);
        Do("wait 0.5");
        Assert.Equal(enemy, menu.enemyRand);
    }

    [Fact]
    public void BackToMainMenu()
    {
        OpenEpisodeMenu();
        Do("tap EpisodeMenuScript.Back");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("EpisodeMenu"));
    }

    [Fact]
    public void ModeChoice()
    {
        OpenEpisodeMenu();
        // Mode 1 goes straight to the levels menu, and mode 2 opens combo selection with modeId 2.
        Do("tap EpisodeMenuScript.comboSelectionMenu 1");
        Assert.True(Shown("LevelsMenu"));
        Assert.False(Shown("EpisodeMenu"));
        Boot.Start();
        OpenEpisodeMenu();
        Do("tap EpisodeMenuScript.comboSelectionMenu 2");
        Assert.True(Shown("ComboSelectionMenu"));
        Assert.Equal(2, GameConstants.modeId);
        Boot.Start();
        OpenEpisodeMenu();
        Do("tap EpisodeMenuScript.comboSelectionMenu 3");
        // Modes 3 and 4 stay locked here and show alerts asking for 5 and 10 completed levels,
        // leaving the episode menu open.
        Assert.Contains("complete 5 levels", Texts());
        Do("tap AlertDialogManager.okButtonClicked", "tap EpisodeMenuScript.comboSelectionMenu 4");
        Assert.Contains("complete 10 levels", Texts());
        Assert.True(Shown("EpisodeMenu"));
        // Quick start opens the levels menu in map mode.
        Do("tap AlertDialogManager.okButtonClicked", "tap EpisodeMenuScript.quickStartButtonClicked");
        Assert.True(Shown("LevelsMenu"));
        Assert.Equal(GameMode.MapMode, UFE.gameMode);
    }

    [Fact]
    public void ModeThresholdsOpenWithLevelsOrUnlockAll()
    {
        // Five unlocked items open mode 3, nine are not enough for mode 4, and SetUnlockMode(1)
        // opens mode 4 whatever the level count.
        GameConstants.setUnlockedItems(5);
        OpenEpisodeMenu();
        Do("tap EpisodeMenuScript.comboSelectionMenu 3");
        Assert.Equal(3, GameConstants.modeId);
        Assert.False(Shown("EpisodeMenu"));
        Boot.Start();
        GameConstants.setUnlockedItems(9);
        OpenEpisodeMenu();
        Do("tap EpisodeMenuScript.comboSelectionMenu 4");
        Assert.NotEqual(4, GameConstants.modeId);
        Boot.Start();
        GameConstants.SetUnlockMode(1);
        OpenEpisodeMenu();
        Do("tap EpisodeMenuScript.comboSelectionMenu 4");
        Assert.Equal(4, GameConstants.modeId);
    }

    [Fact]
    public void KnockoutMode()
    {
        OpenEpisodeMenu();
        // Knockout asks for 10 levels; once met, the same tap opens SuddenDeathTournament with
        // modeId 4 and knockout mode.
        Do("tap EpisodeMenuScript.GoToCareerModeScreen");
        Assert.Contains("complete 10 levels", Texts());
        Do("tap AlertDialogManager.okButtonClicked");
        GameConstants.setUnlockedItems(10);
        Do("tap EpisodeMenuScript.GoToCareerModeScreen");
        Assert.True(Shown("SuddenDeathTournament"));
        Assert.Equal(4, GameConstants.modeId);
        Assert.Equal(GameMode.KnockoutMode, UFE.gameMode);
    }

    [Fact]
    public void InfiniteBattle()
    {
        // With fighter 20 as the current player, row 0 of InfinitePairs supplies both enemy
        // indices, and the loading screen is shown.
        GameConstants.saveCurrentPlayer(20);
        OpenEpisodeMenu();
        Do("tap EpisodeMenuScript.multiEnemiesButtonClicked");
        Assert.Contains("complete 5 levels", Texts());
        Do("tap AlertDialogManager.okButtonClicked");
        GameConstants.setUnlockedItems(5);
        Do("tap EpisodeMenuScript.multiEnemiesButtonClicked");
        Assert.Equal(GameConstants.InfinitePairs[0, 0], UFEBridgeScript.instance.enemyIndex);
        Assert.Equal(GameConstants.InfinitePairs[0, 1], UFEBridgeScript.instance.enemy2Index);
        Assert.Equal(GameMode.MultiEnimies, UFE.gameMode);
        Assert.Equal("LoadingBattle", UFEHost.Shown.Last());
    }

    [Fact]
    public void InfiniteBattleClashTakesRowSeven()
    {
        // Both own fighters are set to row 0's enemies offset by 16, so that row clashes and row 7
        // is chosen instead.
        GameConstants.saveCurrentPlayer2(16 + GameConstants.InfinitePairs[0, 0]);
        GameConstants.saveCurrentPlayer(16 + GameConstants.InfinitePairs[0, 1]);
        GameConstants.setUnlockedItems(5);
        OpenEpisodeMenu();
        Do("tap EpisodeMenuScript.multiEnemiesButtonClicked");
        Assert.Equal(GameConstants.InfinitePairs[7, 0], UFEBridgeScript.instance.enemyIndex);
        Assert.Equal(GameConstants.InfinitePairs[7, 1], UFEBridgeScript.instance.enemy2Index);
    }

    [Fact]
    public void UnlockAllModesAndComingSoon()
    {
        OpenEpisodeMenu();
        Do("tap EpisodeMenuScript.UnlockAllModes2");
        // Without a paid purchase the unlock mode stays 0 and no alert appears.
        Assert.Equal(0, GameConstants.GetUnlockMode());
        Assert.False(Shown("AlertDialog"));
        // With the purchase stubbed to succeed, the unlock is confirmed, and mode 4 then opens
        // without ten levels.
        Store.Pays = id => true;
        Do("tap EpisodeMenuScript.UnlockAllModes2");
        Assert.Contains("You Unlocked All Modes", Texts());
        Do("tap AlertDialogManager.okButtonClicked", "tap EpisodeMenuScript.ComingSoon");
        Assert.Contains("Coming Soon :)", Texts());
        Do("tap AlertDialogManager.okButtonClicked", "tap EpisodeMenuScript.comboSelectionMenu 4");
        Assert.Equal(4, GameConstants.modeId);
    }

    [Fact]
    public void DailyChallenge()
    {
        OpenEpisodeMenu();
        Do("tap EpisodeMenuScript.playDailyChallengeButton");
        Assert.Equal(GameMode.DailyChallenge, UFE.gameMode);
        Assert.True(Shown("VersusMenu"));
        // The challenge-played count becomes 1, and the last logged event records it.
        Assert.Equal(1, GameConstants.getDailyChallengePlayed());
        Assert.Equal("Daily DailyChallenge=1", Host.Events.Last());
    }
}
