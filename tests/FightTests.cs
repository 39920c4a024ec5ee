/*
 * Runs fights and their side systems through the harness: the warm-up entrance, the combo gauge
 * and buttons, the first-level tutorial, and the object-catch combo. It also covers floating
 * damage numbers, blood overlays, the pause menu and the knockout summary. Fight unlocks five
 * items, opens multi-enemy mode from the main menu, overrides the game mode, and starts the battle
 * from the loading screen before handing back the battle GUI. Timings are checked with the wait
 * command and Host.FrameTime, and two tests also check that no logged line starts with "error".
 */
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : Play
{
    // The fight as the loading screen starts it.
    static DefaultBattleGUI Fight(GameMode mode = GameMode.MultiEnimies)
    {
        GameConstants.setUnlockedItems(5);
        Do("tap MainMenuListener.multiEnemiesButtonClicked");
        UFE.gameMode = mode;
        Do("tap LoadingBattleScreen.StartBattle");
        return DefaultBattleGUI.Share;
    }

    /// <summary>
    /// Compares the current state on animator layer 0 by name.
    /// </summary>
    static bool Playing(GameObject fighter, string state)
    {
        return fighter.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    [Fact]
    public void Entrance()
    {
        // Seed 1 fixes the warm-up stage, and the material textures must match the variation set
        // for the stage drawn: 1, 2, or otherwise 3.
        Random.InitState(1);
        Do("open WarmUp");
        WarmUpPlayersMenuListenerBoxing warm = WarmUpPlayersMenuListenerBoxing.Share;
        int stage = warm.StageNumber;
        Texture[] set = stage == 1 ? warm.texturesArrayVariation1 : stage == 2 ? warm.texturesArrayVariation2 : warm.texturesArrayVariation3;
        Assert.Equal(set, warm.materialsArray.Select(m => m.mainTexture));
        Assert.True(warm.check1);
        // Camera 1 travels along the tunnel, ending up closer to its end after 1 s than it was at
        // the start.
        Vector3 start = warm.Cam1.transform.position;
        Do("wait 1");
        Assert.True(Vector3.Distance(warm.Cam1.transform.position, warm.EndTunnelPos.transform.position) < Vector3.Distance(start, warm.EndTunnelPos.transform.position));
        // By 15 s the first button shows and both fighters play their entrance states; by 21.2 s
        // they have moved on to jump states.
        Do("wait 14");
        Assert.True(warm.Button1.activeSelf);
        Assert.True(Playing(warm.player1, "Entrance"));
        Assert.True(Playing(warm.PlayerPartner, "Entrance1"));
        Do("wait 6.2");
        Assert.True(Playing(warm.player1, "Jump"));
        Assert.True(Playing(warm.PlayerPartner, "Jump1"));
        // The second button reveals player 2 with the bridge's enemy name. Some 20 s later that
        // enemy becomes player 2's character, the field of view is 30 and the loading screen
        // shows.
        Do("tap WarmUpPlayersMenuListenerBoxing.WarmupPlayer2Button");
        Assert.True(warm.Button2.activeSelf);
        Assert.True(warm.player2.activeSelf);
        Assert.Equal(UFEBridgeScript.instance.enemyName, warm.player2Name.text);
        Do("wait 20.1");
        Assert.Same(UFE.config.characters[UFEBridgeScript.instance.enemyIndex], UFE.config.player2Character);
        Assert.Equal(30f, Camera.main.fieldOfView);
        Assert.Equal("LoadingBattle", UFEHost.Shown.Last());
        Assert.False(Shown("WarmUpPlayersMenuListenerBoxing"));
    }

    [Fact]
    public void ComboGauge()
    {
        // Stamina is set for fighters 17 and 18; one second into the fight player 1's gauge sits
        // between 45 and 55, and player 2's has started to fill.
        GameConstants.setStamina(17, 65);
        GameConstants.setStamina(18, 13);
        Fight();
        ComboManager combo = ComboManager.Share;
        Do("wait 1");
        float gauge = UFE.config.player1Character.currentGaugePoints;
        Assert.InRange(gauge, 45f, 55f);
        Assert.True(UFE.config.player2Character.currentGaugePoints > 0);
        // The opponent's gauge fills by the second, whatever the frame rate.
        float opponent = UFE.config.player2Character.currentGaugePoints;
        // Halving the frame time for one second still adds about a tenth of the maximum gauge,
        // give or take a point, so the fill follows elapsed time rather than frame count.
        Host.FrameTime = 0.01f;
        Do("wait 1");
        Host.FrameTime = 0.02f;
        Assert.InRange(UFE.config.player2Character.currentGaugePoints - opponent, UFE.config.player2Character.maxGaugePoints / 10f - 1, UFE.config.player2Character.maxGaugePoints / 10f + 1);

        // At 500 points the object-combo button's first child shows; at 1000 the button for the
        // first unlocked combo appears within 0.7 s.
        UFE.config.player1Character.currentGaugePoints = 500;
        Do("wait 0.1");
        Assert.True(combo.ObjectComboBtn.transform.GetChild(0).gameObject.activeSelf);
        UFE.config.player1Character.currentGaugePoints = 1000;
        Do("wait 0.7");
        Assert.True(combo.ComboButtons[GameConstants.getunlockComboSelect(0) - 1].activeSelf);
        // Emptying the gauge hides both buttons and moves the combo sequence number to 1.
        UFE.config.player1Character.currentGaugePoints = 0;
        Do("wait 0.1");
        Assert.False(combo.ComboButtons[GameConstants.getunlockComboSelect(0) - 1].activeSelf);
        Assert.False(combo.ObjectComboBtn.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1, GameConstants.comboSeqNo);

        // After a third combo the gauge fills and falls again before its button shows.
        GameConstants.comboSeqNo = 3;
        // Dropping a full gauge to zero within 0.1 s leaves no combo button shown 0.7 s later and
        // logs no error.
        UFE.config.player1Character.currentGaugePoints = 1000;
        Do("wait 0.1");
        UFE.config.player1Character.currentGaugePoints = 0;
        Do("wait 0.7");
        Assert.DoesNotContain(combo.ComboButtons, b => b.activeSelf);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("error"));
    }

    [Fact]
    public void Tutorial()
    {
        // Map level 1 turns the tutorial on, and after half a second its right arrow and first
        // prompt show.
        GameConstants.MapLevelNo = 1;
        Fight(GameMode.MapMode);
        TutorialManager tutorial = TutorialManager.Share;
        Do("wait 0.5");
        Assert.True(tutorial.arrowRight.enabled);
        Assert.True(tutorial.TutorialButtonText[0].enabled);
        // Pushing right, left, up and down in turn, one frame each, completes the movement step.
        foreach ((string axis, float value) in new[] { ("P1KeyboardHorizontal", 1f), ("P1KeyboardHorizontal", -1f), ("P1KeyboardVertical", 1f), ("P1KeyboardVertical", -1f) })
        {
            CF2Input.SetAxis(axis, value);
            Host.Step();
        }
        Assert.False(tutorial.arrowDown.enabled);
        Do("wait 1.1");
        // The next step asks for Double1, and stunning the opponent moves the tutorial on to the
        // third or fourth prompt.
        Assert.Equal("Double1", tutorial.ButtonName);
        Assert.True(tutorial.TutorialButtonText[1].enabled);
        tutorial.Opponent.GetComponent<ControlsScript>().currentSubState = SubStates.Stunned;
        Do("wait 1.1");
        Assert.True(tutorial.TutorialButtonText[2].enabled || tutorial.TutorialButtonText[3].enabled);
        Do("wait 4");
        // The last step shows the block arrow, and blocking for 4 s closes the tutorial.
        Assert.Equal("Finish", tutorial.ButtonName);
        Assert.True(tutorial.blockArrow.enabled);
        tutorial.Player.GetComponent<ControlsScript>().currentSubState = SubStates.Blocking;
        Do("wait 4");
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("error"));

        Boot.Start();
        // On map level 4 the tutorial object is inactive from the start.
        GameConstants.MapLevelNo = 4;
        Fight();
        Host.Step();
        Assert.False(TutorialManager.Share.gameObject.activeSelf);
    }

    [Fact]
    public void ObjectCombo()
    {
        Fight();
        // Player 2 is taken off CPU control while the knife combo runs and is back on CPU once it
        // ends.
        UFE.SetCPU(2, false);
        GameObject thing = Boot.Make("Knife");
        thing.AddComponent<CatchAndStabObject>();
        Host.Step();
        // The hand is the first child three levels down under Player1; the knife moves toward it,
        // targets it, and is destroyed within 3.6 s.
        Transform hand = GameObject.Find("Player1").transform.GetChild(0).GetChild(0).GetChild(0);
        float before = Vector3.Distance(thing.transform.position, hand.position);
        Do("wait 0.5");
        Assert.True(Vector3.Distance(thing.transform.position, hand.position) < before);
        Assert.Same(hand, thing.GetComponent<CatchAndStabObject>().target);
        Do("wait 3.1");
        Assert.True(thing == null);
        Assert.True(UFE.GetCPU(2));
    }

    [Fact]
    public void DamageNumbers()
    {
        Fight();
        FloatingTextController.Initialize();
        Transform fighter = GameObject.Find("Player2").transform;
        // A value of 30 creates the light pop-up and 31.4 the heavy one, which displays 31; both
        // are parented to the canvas in creation order.
        FloatingTextController.CreateFloatingText(30, fighter);
        FloatingTextController.CreateFloatingText(31.4f, fighter);
        Transform canvas = GameObject.Find("Canvas").transform;
        Assert.Equal(2, canvas.childCount);
        Assert.Equal("PopUpTextParentLight(Clone)", canvas.GetChild(0).name);
        Assert.Equal("30", canvas.GetChild(0).GetComponent<FloatingText>().damageText.text);
        Assert.Equal("PopUpTextParentHeavy(Clone)", canvas.GetChild(1).name);
        Assert.Equal("31", canvas.GetChild(1).GetComponent<FloatingText>().damageText.text);
    }

    [Fact]
    public void Blood()
    {
        Fight();
        InGameEffectsMenuManager effects = InGameEffectsMenuManager.instance;
        // Blood for both fighters appears between 0.1 and 0.3 s later and is gone by 1.1 s, while
        // the low-power sprite shows and hides at once.
        effects.displayOwnPlayerBoold();
        effects.displayOpponentPlayerBoold();
        Do("wait 0.1");
        Assert.False(effects.ownPlayerBlood.activeSelf);
        Do("wait 0.2");
        Assert.True(effects.ownPlayerBlood.activeSelf);
        Assert.True(effects.opponentPlayerBlood.activeSelf);
        Do("wait 0.8");
        Assert.False(effects.ownPlayerBlood.activeSelf);
        Assert.False(effects.opponentPlayerBlood.activeSelf);
        effects.displayOwnLowPowerSprite();
        Assert.True(effects.ownPlayerLowPowerBlood.activeSelf);
        effects.hideOwnLowPowerSprite();
        Assert.False(effects.ownPlayerLowPowerBlood.activeSelf);

        // A second effects manager is destroyed within a frame, leaving the first as the instance.
        GameObject second = Boot.Make("Effects 2");
        second.AddComponent<InGameEffectsMenuManager>();
        Host.Step();
        Assert.True(second == null);
        Assert.Same(effects, InGameEffectsMenuManager.instance);
    }

    [Fact]
    public void Pause()
    {
        Fight();
        Do("open Pause");
        // Pausing hides the HUD so no HUD-tagged object is found, and resuming shows it again.
        GameObject hud = GameObject.FindGameObjectWithTag("HUD");
        Assert.Null(hud);
        Do("tap DefaultPauseScreen.ResumeGame");
        Assert.False(UFE.isPaused);
        Assert.True(DefaultPauseScreen.hud.activeSelf);

        // Restart keeps player 1 as character 17 and uses enemyIndex 5 for player 2, then returns
        // unpaused to the loading screen.
        UFEBridgeScript.instance.enemyIndex = 5;
        UFE.PauseGame(true);
        Host.Step();
        Do("tap DefaultPauseScreen.RestartGame");
        Assert.Same(UFE.config.characters[17], UFE.config.player1Character);
        Assert.Same(UFE.config.characters[5], UFE.config.player2Character);
        Assert.Equal("LoadingBattle", UFEHost.Shown.Last());
        Assert.False(UFE.isPaused);

        Do("tap LoadingBattleScreen.StartBattle");
        // Leaving for the main menu clears TagCounter and destroys the battle GUI.
        GameConstants.TagCounter = 2;
        UFE.PauseGame(true);
        Host.Step();
        Do("tap DefaultPauseScreen.GoToMainMenu");
        Assert.Equal(0, GameConstants.TagCounter);
        Assert.True(DefaultBattleGUI.Share == null);
        Assert.Equal("MainMenu", UFEHost.Shown.Last());
        Assert.True(Shown("MainMenu"));

        // With no ads object in the scene, a restart still resets and reloads the fight.
        Fight();
        Object.Destroy(GameObject.FindGameObjectWithTag("UI"));
        // TagCounter is raised to 2 so the restart can be seen to clear it.
        GameConstants.TagCounter = 2;
        UFE.PauseGame(true);
        Host.Step();
        Do("tap DefaultPauseScreen.RestartGame");
        Assert.Equal(0, GameConstants.TagCounter);
        Assert.Equal("LoadingBattle", UFEHost.Shown.Last());
    }

    [Fact]
    public void KnockoutEnd()
    {
        // With the player as winner against enemy 2 in match 3, next level shows and quit hides;
        // next level moves on to enemy 3.
        UFEBridgeScript.instance.winnerName = GameConstants.getPlayerName();
        UFEBridgeScript.instance.enemyIndex = 2;
        UFEGameConstants.setKnockoutMatchNumber(3);
        Object.Instantiate(Resources.Load("SubMenus/KnockoutEndSummary"));
        Host.Step();
        KnockoutManager knockout = Live<KnockoutManager>();
        Assert.True(knockout.nextLevelBtn.activeSelf);
        Assert.False(knockout.quitBtn.activeSelf);
        Do("tap KnockoutManager.playNextLevelBtnClicked");
        Assert.Equal(3, UFEBridgeScript.instance.enemyIndex);
        Assert.True(Shown("SuddenDeathTournament"));
        Object.Destroy(knockout.gameObject);

        // Against enemy 4, next level stays hidden and quit returns to the main menu.
        UFEBridgeScript.instance.enemyIndex = 4;
        Object.Instantiate(Resources.Load("SubMenus/KnockoutEndSummary"));
        Host.Step();
        Assert.False(Live<KnockoutManager>().nextLevelBtn.activeSelf);
        Do("tap KnockoutManager.quitBtnClicked");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("KnockoutEndSummary"));

        // When someone else wins, next level hides and quit shows.
        UFEBridgeScript.instance.winnerName = "someone else";
        Object.Instantiate(Resources.Load("SubMenus/KnockoutEndSummary"));
        Host.Step();
        Assert.False(Live<KnockoutManager>().nextLevelBtn.activeSelf);
        Assert.True(Live<KnockoutManager>().quitBtn.activeSelf);
    }
}
