/*
 * Plays fights to their end in map, knockout, daily and versus modes, then checks the after-battle
 * screen's text and buttons and the coins, unlocks, stars, win and loss counters and analytics
 * events the game saved. EngineScreens instead opens engine screens and checks where their buttons
 * lead. End sets the mode, picks both fighters through the engine bridge, opens the fight and
 * feeds scripted commands to Do. Within one test, Boot.Start() comes before each further case,
 * which then sets its own level, match number or enemy.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class AfterFightTests : Play
{
    // A fight in that mode, ended by the engine with that winner and stars.
    static DefaultVersusModeAfterBattleScreen End(GameMode mode, int winner, int stars)
    {
        UFE.gameMode = mode;
        UFEBridgeScript.instance.selectMyPlayer();
        UFEBridgeScript.instance.selectEnemy();
        UFEBridgeScript.instance.fightMenuCalled();
        Do("tap LoadingBattleScreen.StartBattle", "ko " + winner + " " + stars, "wait 0.1");
        return DefaultVersusModeAfterBattleScreen.Share;
    }

    // A won versus fight with its coins collected: the main buttons are up.
    static void Won()
    {
        End(GameMode.VersusMode, 1, 1);
        // The 2.1 s wait matches CollectCoins, where the header shows the collected coins and the
        // main buttons only after 1 s plus 1.1 s.
        Do("tap DefaultVersusModeAfterBattleScreen.CollectCoins", "wait 2.1");
    }

    static void Level(int level)
    {
        // Host.Step runs once before LevelsMenuListener.Share is used; both the clicked button and
        // GameConstants.MapLevelNo get the level, and Level(2) then ends with "Level 2 cleared!".
        Object.Instantiate(Resources.Load("Menus/LevelsMenu"));
        Host.Step();
        LevelsMenuListener.Share.CurrentbuttonClicked = level;
        GameConstants.MapLevelNo = level;
    }

    [Fact]
    public void MapModeWinAndLoss()
    {
        // Two unlocked items before this two-star win on level 2 become three, with "tag" unlocked
        // and the fourth success button shown.
        GameConstants.setUnlockedItems(2);
        Level(2);
        DefaultVersusModeAfterBattleScreen after = End(GameMode.MapMode, 1, 2);
        Assert.Equal("Level 2 cleared!", after.instruction.text);
        // The win credits 100 coins, while the multiple-coin label offers 200.
        Assert.Equal(100, GameConstants.getCoins());
        Assert.Equal("200", after.multipleCoinLabel.text);
        Assert.Equal(3, GameConstants.getUnlockedItems());
        Assert.True(GameConstants.isItemUnlocked("tag"));
        Assert.True(after.levelSuccessButtons.transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal(2, GameConstants.getStarsCount(2));
        Assert.Equal(1, GameConstants.getMatchesWon());
        // Host.Events holds Analytics.CustomEvent calls as "Name key=value", so this matches the
        // level-end event by state and level.
        Assert.Contains("LevelStatus state=LEVEL_ENDED level=2", Host.Events);

        Boot.Start();
        Level(1);
        // With three items already unlocked, a three-star win on level 1 leaves the count at 3 and
        // coins at 150.
        GameConstants.setUnlockedItems(3);
        after = End(GameMode.MapMode, 1, 3);
        Assert.Equal(150, GameConstants.getCoins());
        Assert.Equal(3, GameConstants.getUnlockedItems());

        Boot.Start();
        Level(4);
        // Winner 2 with no stars is a loss: the failed text, one lost match, the main buttons, and
        // a video as the last ad shown that is not a banner entry.
        after = End(GameMode.MapMode, 2, 0);
        Assert.Equal("Level - 4 Failed", after.instruction.text);
        Assert.Equal(1, GameConstants.getMatchesLost());
        Assert.True(after.MainButtons.activeSelf);
        Assert.Equal("video", UnityEngine.Advertisements.Advertisement.Shown.Last(s => s != "banner" && s != "banner hidden"));
    }

    [Fact]
    public void Knockout()
    {
        // A first knockout win gives 20 coins, a match number of 1 and the next-battle button.
        DefaultVersusModeAfterBattleScreen after = End(GameMode.KnockoutMode, 1, 3);
        Assert.Equal(20, GameConstants.getCoins());
        Assert.Equal(1, UFEGameConstants.getKnockoutMatchNumber());
        Assert.True(after.nextBattleButton.activeSelf);

        Boot.Start();
        // Winning at match 3, started through UFE.StartGame against enemy index 8, shows the
        // winner summary and moves the match number to 4.
        UFEGameConstants.setKnockoutMatchNumber(3);
        Do("tap MainMenuListener.exitButton");
        UFEBridgeScript.instance.enemyIndex = 8;
        UFE.gameMode = GameMode.KnockoutMode;
        UFE.StartGame();
        Do("ko 1 2");
        Assert.Contains("KnockoutEndSummary: WINNER !!!", Texts());
        Assert.Equal(4, UFEGameConstants.getKnockoutMatchNumber());

        Boot.Start();
        UFEGameConstants.setKnockoutMatchNumber(3);
        // A loss at match 3 resets the match number to 0.
        after = End(GameMode.KnockoutMode, 2, 0);
        Assert.Contains("KnockoutEndSummary: KNOCKED OUT !!!", Texts());
        Assert.Equal(0, UFEGameConstants.getKnockoutMatchNumber());
        Assert.Equal("You Got KNOCKED OUT !!!", after.instruction.text);
    }

    [Fact]
    public void Daily()
    {
        // After PressPlay, a daily win gives 550 coins and saves EpisodeMenuScript.Share.newDate
        // under PlayDate.
        Do("tap MainMenuListener.PressPlay", "wait 0.7");
        DefaultVersusModeAfterBattleScreen after = End(GameMode.DailyChallenge, 1, 1);
        Assert.Equal("You WON Today's Challenge!!", after.instruction.text);
        Assert.Equal(550, GameConstants.getCoins());
        Assert.Equal(EpisodeMenuScript.Share.newDate.ToString(), PlayerPrefs.GetString("PlayDate"));

        Boot.Start();
        Do("tap MainMenuListener.PressPlay", "wait 0.7");
        // A daily loss gives no coins and still leaves PlayDate set.
        after = End(GameMode.DailyChallenge, 2, 0);
        Assert.Equal("You Lost Today's Challenge :(", after.instruction.text);
        Assert.Equal(0, GameConstants.getCoins());
        Assert.True(PlayerPrefs.HasKey("PlayDate"));
    }

    [Fact]
    public void Versus()
    {
        UFEBridgeScript.instance.enemyIndex = 3;
        DefaultVersusModeAfterBattleScreen after = End(GameMode.VersusMode, 1, 1);
        Assert.Equal("Well done, you just smashed " + UFEBridgeScript.instance.looserName, after.instruction.text);
        Assert.True(after.nextBattleButton.activeSelf);
        Boot.Start();
        // A versus loss hides the next-battle button and counts one lost match.
        after = End(GameMode.VersusMode, 2, 0);
        Assert.Equal("You lost, better luck next time!", after.instruction.text);
        Assert.False(after.nextBattleButton.activeSelf);
        Assert.Equal(1, GameConstants.getMatchesLost());
        Do("tap DefaultVersusModeAfterBattleScreen.GoToMainMenu");
        Assert.Equal("MainMenu", UFEHost.Shown.Last());
    }

    [Fact]
    public void CollectCoins()
    {
        Level(3);
        DefaultVersusModeAfterBattleScreen after = End(GameMode.MapMode, 1, 2);
        // After 1 s the header's origin coin is active; after 1.1 s more it shows 100 coins, the
        // main buttons replace the success buttons and the rating dialog is up.
        Do("tap DefaultVersusModeAfterBattleScreen.CollectCoins", "wait 1");
        Assert.True(HeaderMenuListener.Share.OriginCoin.activeSelf);
        Do("wait 1.1");
        Assert.Equal("100", HeaderMenuListener.Share.coinsText.text);
        Assert.True(after.MainButtons.activeSelf);
        Assert.False(after.levelSuccessButtons.activeSelf);
        Assert.True(Shown("5StarRatingDialog"));

        Boot.Start();
        Level(3);
        after = End(GameMode.MapMode, 1, 2);
        // Watching the video instead leaves 300 coins, sets coinsMultiple and clears
        // DoubleCoinsButton.
        Do("tap DefaultVersusModeAfterBattleScreen.WatchVideoAdsClicked", "wait 2.1");
        Assert.Equal(300, GameConstants.getCoins());
        Assert.True(after.coinsMultiple);
        Assert.False(GameConstants.DoubleCoinsButton);
    }

    [Fact]
    public void AfterBattleButtons()
    {
        UFEBridgeScript.instance.enemyIndex = 3;
        Won();
        // RepeatBattle returns to LoadingBattle with characters[3] still player 2 and logs a
        // RESTART event.
        Do("tap DefaultVersusModeAfterBattleScreen.RepeatBattle");
        Assert.Equal("LoadingBattle", UFEHost.Shown.Last());
        Assert.Same(UFE.config.characters[3], UFE.config.player2Character);
        Assert.Contains("ButtonState state=RESTART", Host.Events);
        Won();
        Do("tap DefaultVersusModeAfterBattleScreen.NextBattle");
        Assert.Equal("NextBattle", UFEHost.Shown.Last());
        Assert.Contains("ButtonState state=NEXT_OPPONENT", Host.Events);
        // Each tap leaves the screen, so Won runs again before every button, paired with the
        // screen expected last in UFEHost.Shown.
        foreach ((string button, string screen) in new[] { ("GoToCharacterSelectionScreen", "CharacterSelection"), ("GoToStageSelectionScreen", "StageSelection"), ("GoToMainMenu", "MainMenu") })
        {
            Won();
            Do("tap DefaultVersusModeAfterBattleScreen." + button);
            Assert.Equal(screen, UFEHost.Shown.Last());
        }
        Won();
        // RateUsButtonClicked opens a link holding AdConstants.packageName, the last entry of
        // Host.Opened.
        Do("tap DefaultVersusModeAfterBattleScreen.RateUsButtonClicked", "tap DefaultVersusModeAfterBattleScreen.CoinsVideoClicked");
        Assert.Contains(AdConstants.packageName, Host.Opened.Last());
        Assert.True(Shown("CoinsVideoDialog"));
        Do("tap DefaultVersusModeAfterBattleScreen.AdsBlock");
        Assert.True(AdConstants.shoudDisplayAds());
    }

    [Fact]
    public void EngineScreens()
    {
        // Each row opens a screen, taps one of its buttons and names the screen that must then be
        // shown last.
        foreach ((string screen, string button, string next) in new[]
        {
            ("Intro", "IntroScreen.GoToMainMenu", "MainMenu"), ("Credits", "CreditsScreen.GoToMainMenuScreen", "MainMenu"),
            ("ConnectionLost", "ConnectionLostScreen.GoToMainMenu", "MainMenu"), ("ConnectionLost", "ConnectionLostScreen.GoToNetworkGameScreen", "NetworkGame"),
            ("StoryModeContinue", "StoryModeContinueScreen.RepeatBattle", "StoryModeBattle"), ("StoryModeContinue", "StoryModeContinueScreen.GoToGameOverScreen", "StoryModeGameOver"),
        })
        {
            Do("open " + screen, "tap " + button);
            Assert.Equal(next, UFEHost.Shown.Last());
        }
        int shown = 0;
        Do("open StoryMode");
        // The live screen's nextScreenAction is swapped for a counter that must run exactly once.
        Live<StoryModeScreen>().nextScreenAction = () => shown++;
        Do("tap StoryModeScreen.GoToNextScreen");
        Assert.Equal(1, shown);

        AudioClip music = new AudioClip { name = "versus" };
        // The music is set on the template before opening, so the opened screen's music appears as
        // UFE.music after 0.2 s.
        UFEHost.Templates["VersusMode"].GetComponent<DefaultVersusModeScreen>().music = music;
        Do("open VersusMode", "wait 0.2");
        Assert.Same(music, UFE.music);
        Assert.Equal("Fight", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
        Do("key Escape");
        Assert.Equal("MainMenu", UFEHost.Shown.Last());
        Do("open VersusMode", "tap DefaultVersusModeScreen.GoToMainMenu");
        Assert.Equal("MainMenu", UFEHost.Shown.Last());
        Assert.False(Shown("DefaultVersusModeScreen"));
    }
}
