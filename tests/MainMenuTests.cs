/*
 * Drives the main menu through the same taps, keys and waits a player would make. It then checks
 * the screens, saved values, ads, music and purchases that follow. Each test starts from the
 * session the Play base constructor builds. Coins, saved prefs and store answers set in one test
 * therefore don't reach the next. Where one test covers several buttons, it calls Boot.Start()
 * again between them to begin from the main menu once more.
 */
using System.Linq;
using Stores;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Gets the fresh session and the Do, Shown and Texts helpers from Play.
/// </summary>
public class MainMenuTests : Play
{
    [Fact]
    public void StartShowsMenuCoinsFighterBannerAndMusic()
    {
        // At start the coin header reads 0, the first fighter model idles, the banner ad is shown
        // and the background clip is playing. The disable-ads button is visible while ads have not
        // been bought off.
        Assert.True(Shown("MainMenu"));
        Assert.Equal("0", HeaderMenuListener.Share.coinsText.text);
        GameObject model = MainMenuListener.Share.Player;
        Assert.Equal("Fighter 1(Clone)", model.name);
        Assert.True(model.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
        Assert.Contains("banner", Advertisement.Shown);
        AudioSource music = BackgroundMusicController.instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Same(BackgroundMusicController.instance.BMSound, music.clip);
        Assert.True(MainMenuListener.Share.DisableAdButton.activeSelf);

        // NO_ADS is set and the menu is built again so the disable-ads button is read from a menu
        // created with ads off. Tapping Stats first moves away from the current main menu.
        PlayerPrefs.SetInt("NO_ADS", 1);
        Do("tap MainMenuListener.PressStats");
        OpenMainMenu();
        Assert.False(MainMenuListener.Share.DisableAdButton.activeSelf);
    }

    // The stats menu, outside this project, goes back to the main menu.
    static void OpenMainMenu()
    {
        // Host.Step() advances the host once so the new menu's setup is in place before the next
        // assertion reads it.
        Object.Instantiate(Resources.Load("Menus/MainMenu"));
        Host.Step();
    }

    [Fact]
    public void SoundIsStoredAndShownInSettings()
    {
        // Passing true turns sound off. The saved sound flag and both the music and sound-effect
        // config flags then read false.
        Do("tap MainMenuListener.SoundOnOff true");
        Assert.False(ControllerScript.isSoundOn());
        Assert.False(UFE.config.music);
        Assert.False(UFE.config.soundfx);
        Do("tap MainMenuListener.Settings");
        Assert.True(MainMenuListener.Share.settingsCanvas.activeSelf);
        Assert.False(MainMenuListener.Share.menuCanvas.activeSelf);
        // The test reads the music toggle's off state from whether the image on its child at index
        // 1 is enabled.
        Assert.False(MainMenuListener.Share.musicToggle.transform.GetChild(1).GetComponent<Image>().enabled);
        // Settings is tapped again after sound is turned back on, so the toggle is read from the
        // settings screen as it opens.
        Do("tap MainMenuListener.SoundOnOff false", "tap MainMenuListener.Settings");
        Assert.True(ControllerScript.isSoundOn());
        Assert.True(MainMenuListener.Share.musicToggle.transform.GetChild(1).GetComponent<Image>().enabled);
        Do("tap MainMenuListener.Menu");
        Assert.True(MainMenuListener.Share.menuCanvas.activeSelf);
        Assert.False(MainMenuListener.Share.settingsCanvas.activeSelf);
    }

    [Fact]
    public void ExitButtonAndBackKeyQuit()
    {
        Do("tap MainMenuListener.exitButton");
        Assert.True(Host.QuitAsked);
        // Restarting gives a new main menu, so the Escape key path is checked separately from the
        // exit button.
        Boot.Start();
        Do("key Escape");
        Assert.True(Host.QuitAsked);
    }

    [Fact]
    public void PlayOpensEpisodeMenuAfterDelay()
    {
        // The switch is delayed. After 0.4 s the main menu is still shown, and after a further 0.3
        // s the episode menu has replaced it.
        Do("tap MainMenuListener.PressPlay", "wait 0.4");
        Assert.True(Shown("MainMenu"));
        Do("wait 0.3");
        Assert.True(Shown("EpisodeMenu"));
        Assert.False(Shown("MainMenu"));
    }

    [Fact]
    public void EditPlayerOpensFighterSelection()
    {
        Do("tap MainMenuListener.editPlayerButtonClicked");
        Assert.True(Shown("PlayerSelectionMenu"));
        Assert.False(Shown("MainMenu"));
    }

    [Fact]
    public void ModesOpenTheirScreens()
    {
        // Quick start selects map mode and sets player 2 to be CPU controlled.
        Do("tap MainMenuListener.quickStartButtonClicked");
        Assert.True(Shown("MapMenu"));
        Assert.Equal(GameMode.MapMode, UFE.gameMode);
        Assert.True(UFE.GetCPU(2));
        Boot.Start();
        Do("tap MainMenuListener.GoToCareerModeScreen");
        Assert.True(Shown("SuddenDeathTournament"));
        Assert.Equal(GameMode.KnockoutMode, UFE.gameMode);
        Boot.Start();
        Do("tap MainMenuListener.settingButtonClicked");
        // The options screen goes through UFEHost, so the last screen name it recorded is checked
        // instead of a root object.
        Assert.Equal("Options", UFEHost.Shown.Last());
        Boot.Start();
        Do("tap MainMenuListener.PressStats");
        Assert.True(Shown("StatsMenu"));
        Assert.False(Shown("MainMenu"));
    }

    [Fact]
    public void ClearAllErasesData()
    {
        // Starting from 300 coins makes the clear visible as a drop to 0.
        GameConstants.updateCoins(300);
        Do("tap MainMenuListener.clearAllClicked");
        Assert.Equal(0, GameConstants.getCoins());
        Assert.Contains("Game Data Restored!", Texts());
    }

    [Fact]
    public void LinksOpenPages()
    {
        // The four taps open pages in tap order, so Host.Opened holds them at indexes 0 to 3. The
        // rate-us tap also logs an event.
        Do("tap MainMenuListener.RateUsButtonClicked", "tap MainMenuListener.moreGames", "tap MainMenuListener.YoutubeLink", "tap MainMenuListener.FacebookLink");
        Assert.Equal("https://play.google.com/store/apps/details?id=" + AdConstants.packageName, Host.Opened[0]);
        Assert.Equal(AdConstants.developerAccountLink, Host.Opened[1]);
        Assert.Contains("youtube", Host.Opened[2]);
        Assert.Contains("facebook", Host.Opened[3]);
        Assert.Equal("RateUs", Host.Events[0]);
    }

    [Fact]
    public void FreeCoinsVideo()
    {
        // A rewarded video grants 100 coins and the header text updates to match.
        Do("tap MainMenuListener.WatchVideoAdsClicked");
        Assert.Equal(100, GameConstants.getCoins());
        Assert.Equal("100", HeaderMenuListener.Share.coinsText.text);
        Assert.Contains("You Got 100 Coins", Texts());
        Assert.Contains("rewardedVideo", Advertisement.Shown);

        // OK closes the reward alert before the dialog path is tried. That second grant brings the
        // total to 200.
        Do("tap AlertDialogManager.okButtonClicked", "tap MainMenuListener.CoinsVideoClicked", "tap CoinsVideoDialogManager.WatchVideoAdsClicked");
        Assert.Equal(200, GameConstants.getCoins());

        // With no ad ready, the tap grants nothing: coins stay at 200 and the no-video message is
        // shown.
        Do("set Advertisement.Ready false", "tap AlertDialogManager.okButtonClicked", "tap MainMenuListener.WatchVideoAdsClicked");
        Assert.Equal(200, GameConstants.getCoins());
        Assert.Contains("No Video Available ", Texts());
    }

    [Fact]
    public void PurchasesUnpaidGrantNothing()
    {
        // Store.Pays refuses every id here, as set in Play, so neither buying nor restoring
        // unlocks anything and ads stay on.
        Do("tap MainMenuListener.AdsBlock", "tap MainMenuListener.RestorePurchase");
        Assert.True(AdConstants.shoudDisplayAds());
        IAPGameConstants.IAP_UnlockCharacters();
        IAPGameConstants.IAP_UnlockModes();
        Assert.Equal(0, GameConstants.AllPlayersUnlocked());
        Assert.Equal(0, GameConstants.GetUnlockMode());
    }

    [Fact]
    public void PaidPurchasesGrantWhatTheySay()
    {
        // Every purchase id now counts as paid.
        Store.Pays = id => true;
        Do("tap MainMenuListener.AdsBlock");
        Assert.False(AdConstants.shoudDisplayAds());
        Assert.Equal("banner hidden", Advertisement.Shown.Last());
        IAPGameConstants.IAP_UnlockCharacters();
        Assert.True(GameConstants.isItemUnlocked("Player30"));
        IAPGameConstants.IAP_UnlockModes();
        Assert.Equal(1, GameConstants.GetUnlockMode());
        // Local saves are wiped, so the ad-free flag and unlocked mode checked next can only come
        // back through the restore.
        PlayerPrefs.DeleteAll();
        IAPGameConstants.IAP_RestorePurchases();
        Assert.False(AdConstants.shoudDisplayAds());
        Assert.Equal(1, GameConstants.GetUnlockMode());
    }

    [Fact]
    public void InfiniteBattleFromMainMenu()
    {
        // Infinite battle stays locked, with a message, until five items are unlocked.
        Do("tap MainMenuListener.multiEnemiesButtonClicked");
        Assert.Contains("complete 5 levels", Texts());
        Do("tap AlertDialogManager.okButtonClicked");
        GameConstants.setUnlockedItems(5);
        // With five unlocked, the battle starts against enemy index 1 and records a maximum
        // infinite level of 1. The main menu is left and the header is hidden.
        Do("tap MainMenuListener.multiEnemiesButtonClicked");
        Assert.Equal(1, UFEBridgeScript.instance.enemyIndex);
        Assert.Same(UFE.config.characters[1], UFE.config.player2Character);
        Assert.Same(UFE.config.characters[17], UFE.config.player1Character);
        Assert.Equal("LoadingBattle", UFEHost.Shown.Last());
        Assert.False(UFEBridgeScript.instance.HeaderMenu.activeSelf);
        Assert.Equal(1, GameConstants.getMaximumInfinteLevelPlayed());
        Assert.False(Shown("MainMenu"));
    }
}
