/*
 * Pause menu actions for leaving, resuming or restarting a match. Each path unpauses through UFE
 * before changing screens. The leave and restart paths first zero the shared GameConstants tag
 * counters and tear down BattleGUI, so the next screen starts from empty tag state. The in-match
 * banner ad is touched only when the ad flag equals 1 and a UI-tagged object exists.
 */
using UnityEngine;

public class PauseScreen : UFEScreen
{
    public virtual void GoToMainMenu()
    {
        GameConstants.TagCounter = 0;
        GameConstants.TagCounterOp = 0;
        GameConstants.TagFull = false;

        if (BattleGUI.Share != null)
        {
            BattleGUI.Share.DestroyAll();
        }
        UFE.PauseGame(false);
        UFE.StartMainMenuScreen();
        GameObject ui = GameObject.FindGameObjectWithTag("UI");
        if (
            (AdConstants.shouldBannerShowInMatch == 1)
            && (ui != null)
        )
        {
            ui.GetComponent<AdController>().HideBannerAd();
        }
    }

    public virtual void ResumeGame()
    {
        GameObject ui = GameObject.FindGameObjectWithTag("UI");
        if (
            (AdConstants.shouldBannerShowInMatch == 1)
            && (ui != null)
        )
        {
            ui.GetComponent<AdController>().HideBannerAd();
        }
        UFE.PauseGame(false);
        UFE.EnableCanvasScaler();
        DefaultPauseScreen.hud.SetActive(true);
    }

    public virtual void RestartGame()
    {
        GameObject ui = GameObject.FindGameObjectWithTag("UI");

        if (
            (AdConstants.shouldBannerShowInMatch == 1)
            && (ui != null)
        )
        {
            ui.GetComponent<AdController>().HideBannerAd();
        }

        // The banner is hidden and then shown again under the same condition, which leaves it
        // visible for the reloaded match.
        Debug.Log("restart...................");
        if (AdConstants.shouldBannerShowInMatch == 1 && ui != null)
        {
            ui.GetComponent<AdController>().ShowBannerAd();
        }

        GameConstants.TagCounter = 0;
        GameConstants.TagCounterOp = 0;
        GameConstants.TagFull = false;

        if (BattleGUI.Share != null)
        {
            Debug.Log("destroy all after restart");
            BattleGUI.Share.DestroyAll();
        }
        // Player 1 is set from the current player index and player 2 from the bridge's enemyIndex
        // before the loading screen rebuilds the match.
        UFE.SetPlayer1(UFE.config.characters[GameConstants.getCurrentPlayer()]);
        UFE.SetPlayer2(UFE.config.characters[UFEBridgeScript.instance.enemyIndex]);

        UFE.PauseGame(false);
        UFE.StartLoadingBattleScreen();
    }
}
