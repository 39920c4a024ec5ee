/*
 * Drives the game's pop-up dialogs through scripted taps: the restore alert, the coins-for-video
 * offer, the no-video notice, the knockout summary, the star-rating prompt and the pin-down
 * stand-up prompt. Each test opens a dialog from a menu or a SubMenus prefab, taps a button, and
 * checks that the dialog is gone. It then checks what changed: confirm-event counts, coins, the
 * rated flag, the opened store link, the time scale or logged events.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Xunit;

public class DialogTests : Play
{
    [Fact]
    public void AlertDialog()
    {
        int confirmed = 0;
        // Counts how often the confirm event fires, so a tap on the close path can be told apart
        // from a tap on OK.
        AlertDialogManager.AlertDialogConfirmButtonClicked += () => confirmed++;
        Do("tap MainMenuListener.clearAllClicked");
        AlertDialogManager alert = AlertDialogManager.Share;
        Assert.Equal("Game Data Restored!", alert.descriptionLabel.text);
        // The close button exists only when enableCloseButton is set before the dialog opens.
        Assert.True(alert.closeButton == null);
        Do("tap AlertDialogManager.okButtonClicked");
        Assert.Equal(1, confirmed);
        Assert.False(Shown("AlertDialog"));

        AlertDialogManager.enableCloseButton = true;
        // With the close button enabled, neither this close tap nor the OK tap after it raises the
        // confirm count past 1.
        Do("tap MainMenuListener.clearAllClicked", "tap AlertDialogManager.closeButtonClicked", "tap MainMenuListener.clearAllClicked", "tap AlertDialogManager.okButtonClicked");
        Assert.Equal(1, confirmed);
        Assert.False(Shown("AlertDialog"));
    }

    [Fact]
    public void CoinsVideoNoVideoAndKnockoutSummary()
    {
        int confirmed = 0;
        CoinsVideoDialogManager.CoinsVideoDialogConfirmButtonClicked += () => confirmed++;
        Do("tap MainMenuListener.CoinsVideoClicked", "tap CoinsVideoDialogManager.okButtonClicked");
        Assert.Equal(1, confirmed);
        Assert.False(Shown("CoinsVideoDialog"));
        CoinsVideoDialogManager.enableCloseButton = true;
        Do("tap MainMenuListener.CoinsVideoClicked", "tap CoinsVideoDialogManager.closeButtonClicked");
        Assert.False(Shown("CoinsVideoDialog"));
        // Watching the video leaves the confirm count unchanged but credits 100 coins.
        Do("tap MainMenuListener.CoinsVideoClicked", "tap CoinsVideoDialogManager.WatchVideoAdsClicked");
        Assert.Equal(1, confirmed);
        Assert.Equal(100, GameConstants.getCoins());

        // The description is a static field, so it has to be set before the dialog opens to appear
        // in its text.
        NoVideoAlertDialogManager.descriptionText = "No Video Available";
        Do("open NoVideoAlertDialog");
        Assert.Contains("No Video Available", Texts());
        Do("tap NoVideoAlertDialogManager.okButtonClicked");
        Assert.False(Shown("NoVideoAlertDialogManager"));

        Object.Instantiate(Resources.Load("SubMenus/KnockoutEndSummary"));
        Do("tap KnockoutSummaryManager.okButtonClicked");
        Assert.False(Shown("KnockoutEndSummary"));
    }

    [Fact]
    public void RatingDialog()
    {
        Object.Instantiate(Resources.Load("SubMenus/5StarRatingDialog"));
        Host.Step();
        GiveStarDialogManager rating = Live<GiveStarDialogManager>();
        Assert.False(rating.OkButton.activeSelf);
        // Star index 2 is zero-based and lights the first three stars; until a star is tapped the
        // OK button stays hidden.
        Do("tap GiveStarDialogManager.starButtonClicked 2");
        bool[] lit = rating.stars.Select(s => s.transform.GetChild(0).GetComponent<Image>().enabled).ToArray();
        Assert.Equal(new[] { true, true, true, false, false }, lit);
        // OK opens the store page for the app's package, marks the app as rated, and closes the
        // dialog.
        Do("tap GiveStarDialogManager.okClicked");
        Assert.Equal("https://play.google.com/store/apps/details?id=" + AdConstants.packageName, Host.Opened.Last());
        Assert.True(ControllerScript.hasUserRatedApp());
        Assert.False(Shown("5StarRatingDialog"));

        Object.Instantiate(Resources.Load("SubMenus/5StarRatingDialog"));
        Do("tap GiveStarDialogManager.exitButtonClicked");
        Assert.False(Shown("5StarRatingDialog"));
    }

    [Fact]
    public void PinDownPrompt()
    {
        // The game is started before the prompt opens, and opening it pauses play at time scale 0.
        UFE.StartGame();
        Do("open PinUpDialog");
        PinUpDialogListener pin = PinUpDialogListener.Share;
        Assert.Equal(0f, Time.timeScale);
        // An empty fill image counts as the countdown running out: the fighter stays down, the
        // prompt closes and time resumes.
        pin.fillImg.GetComponent<Image>().fillAmount = 0;
        Host.Step();
        Assert.False(ControlsScript.Share1.getsUp);
        Assert.False(Shown("PinUpDialogListener"));
        Assert.Equal(1f, Time.timeScale);

        // Standing up through a rewarded ad logs a RewardedWatch event for the extra life.
        Do("open PinUpDialog", "tap PinUpDialogListener.StandUp");
        Assert.True(ControlsScript.Share1.getsUp);
        Assert.False(Shown("PinUpDialogListener"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("RewardedWatch state=EXTRA_LIFE player=-1 level=-1", Host.Events);

        // With no ad ready, the stand-up tap fails and the prompt stays open even after its timer
        // empties, until the close button is tapped.
        Advertisement.Ready = false;
        Do("open PinUpDialog", "tap PinUpDialogListener.StandUp");
        PinUpDialogListener.Share.fillImg.GetComponent<Image>().fillAmount = 0;
        Host.Step();
        Assert.True(Shown("PinUpDialogListener"));
        Do("tap PinUpDialogListener.CloseButton");
        Assert.False(ControlsScript.Share1.getsUp);
        Assert.False(Shown("PinUpDialogListener"));
    }
}
