/*
 * Covers fighter selection and the preview screen opened from the main menu: locks and scrolling,
 * team slots, the unlock-all purchase, and power and stamina upgrades. It also covers unlocking a
 * fighter with coins or with watched ads. Fighters are numbered from 17, so the one-based cell i
 * in the selection grid stands for fighter 16 + i and item "Player" plus that number, as with cell
 * 3 and Player19. Coin balances are set with updateCoins and checked after each purchase.
 */
using System.Linq;
using Stores;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FighterTests : Play
{
    static PlayerSelectionMenuListener Selection()
    {
        Do("tap MainMenuListener.editPlayerButtonClicked");
        return PlayerSelectionMenuListener.Share;
    }

    /// <summary>
    /// SelectCells is zero-based from fighter 17, and the second child of each cell is its lock
    /// overlay.
    /// </summary>
    static bool Locked(int fighter)
    {
        return PlayerSelectionMenuListener.Share.SelectCells[fighter - 17].transform.GetChild(1).gameObject.activeSelf;
    }

    [Fact]
    public void SelectionOpensWithLocksAndScrolls()
    {
        // Fighters 17 and 18 start unlocked, unlocking 25 clears its lock, and 19 stays locked.
        GameConstants.unlockItem("Player25");
        PlayerSelectionMenuListener select = Selection();
        Assert.True(GameConstants.isItemUnlocked("Player18"));
        Assert.False(Locked(17));
        Assert.False(Locked(18));
        Assert.False(Locked(25));
        Assert.True(Locked(19));
        // A right scroll moves the normalized position past 0.1, and a left scroll moves it back.
        Do("tap PlayerSelectionMenuListener.RightScrollClicked");
        float right = select.scrolRect.horizontalNormalizedPosition;
        Assert.True(right > 0.1f);
        Do("tap PlayerSelectionMenuListener.LeftScrollClicked");
        Assert.True(select.scrolRect.horizontalNormalizedPosition < right);
    }

    [Fact]
    public void ChooseTheTeam()
    {
        GameConstants.unlockItem("Player21");
        PlayerSelectionMenuListener select = Selection();
        Assert.Equal("1", select.finalCells[0].transform.GetChild(2).name);
        // Dragging into the two final slots and confirming saves 21 as the current player with 18
        // as player 2, and the header avatar changes to Avatar 5.
        Do("drag 14 Final 2", "drag 5 Final 1", "tap PlayerSelectionMenuListener.DoneButtonClicked");
        Assert.Equal(21, GameConstants.getCurrentPlayer());
        Assert.Equal(18, GameConstants.getCurrentPlayer2());
        Assert.True(Shown("MainMenu"));
        Assert.Equal("Avatar 5", HeaderMenuListener.Share.avatar.sprite.name);

        Selection();
        // Going back discards the new drag, so player 2 stays 18.
        Do("drag 7 Final 2", "tap PlayerSelectionMenuListener.back");
        Assert.Equal(18, GameConstants.getCurrentPlayer2());
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void UnlockAllPlayers()
    {
        GameConstants.unlockItem("Player20");
        PlayerSelectionMenuListener select = Selection();
        // Without a paid purchase nothing unlocks and the button stays; with Store.Pays
        // succeeding, every lock clears, the flag becomes 1, fighter 30 unlocks and the button
        // hides.
        Do("tap PlayerSelectionMenuListener.UnlockAllPlayersButtonByinApp");
        Assert.Equal(0, GameConstants.AllPlayersUnlocked());
        Assert.True(select.unlockAllBtn.activeSelf);
        Store.Pays = id => true;
        Do("tap PlayerSelectionMenuListener.UnlockAllPlayersButtonByinApp");
        Assert.DoesNotContain(select.locks, l => l.activeSelf);
        Assert.Equal(1, GameConstants.AllPlayersUnlocked());
        Assert.True(GameConstants.isItemUnlocked("Player30"));
        Assert.False(select.unlockAllBtn.activeSelf);
    }

    [Fact]
    public void PreviewShowsFighterAndGoesBack()
    {
        // Cell 4 is fighter 20: health 875 over 1750 fills the power bar to 0.5, the gauge shows
        // stamina over 70, and the price is itemPrice[3].
        GameConstants.setHealth(20, 875);
        Selection();
        Do("tap PlayerSelectionMenuListener.PlayerCellClicked 4");
        PlayerPreviewMenuListener preview = PlayerPreviewMenuListener.Share;
        Assert.True(Shown("PlayerPreviewMenu"));
        Assert.False(Shown("PlayerSelectionMenu"));
        Assert.Equal(GameConstants.itemPrice[3].ToString(), preview.price.text);
        Assert.Equal(0.5f, preview.ownPower.fillAmount, 3);
        Assert.Equal(GameConstants.getStamina(20) / 70f, preview.ownGauge.fillAmount, 3);
        Assert.True(preview.buybutton.activeSelf);
        // The preview spawns a Fighter 4 clone under PlayerPosition, and back returns to
        // selection.
        Assert.Equal("Fighter 4(Clone)", preview.PlayerPosition.transform.GetChild(0).name);
        Do("tap PlayerPreviewMenuListener.back");
        Assert.True(Shown("PlayerSelectionMenu"));
        Assert.False(Shown("PlayerPreviewMenu"));

        // Owned fighter 17 shows the upgrade panel instead of the buy button.
        Do("tap PlayerSelectionMenuListener.PlayerCellClicked 1");
        Assert.False(PlayerPreviewMenuListener.Share.buybutton.activeSelf);
        Assert.True(PlayerPreviewMenuListener.Share.updatePanel.activeSelf);
    }

    [Fact]
    public void Upgrades()
    {
        // From 60 coins, a power upgrade adds 100 health for 50 coins, leaving 10, which shows in
        // the header and as health over 1750 on the bar.
        GameConstants.updateCoins(60);
        Selection();
        Do("tap PlayerSelectionMenuListener.PlayerCellClicked 1");
        int health = GameConstants.getHealth(17);
        Do("tap PlayerPreviewMenuListener.addPower");
        Assert.Equal(health + 100, GameConstants.getHealth(17));
        Assert.Equal(10, GameConstants.getCoins());
        Assert.Equal("10", HeaderMenuListener.Share.coinsText.text);
        Assert.Equal((health + 100) / 1750f, PlayerPreviewMenuListener.Share.ownPower.fillAmount, 3);

        int stamina = GameConstants.getStamina(17);
        // With only 10 coins a stamina upgrade is refused, and the alert asks for 40.
        Do("tap PlayerPreviewMenuListener.addStamina");
        Assert.Equal(stamina, GameConstants.getStamina(17));
        Assert.Equal(40, CoinsAlertDialog.requiredCoins);
        Assert.Contains("40", Texts());

        GameConstants.updateCoins(500);
        // A full gauge bar blocks the upgrade without spending anything, while an empty one lets
        // it add 10 stamina.
        PlayerPreviewMenuListener.Share.ownGauge.fillAmount = 1;
        Do("tap PlayerPreviewMenuListener.addStamina");
        Assert.Equal(500, GameConstants.getCoins());
        PlayerPreviewMenuListener.Share.ownGauge.fillAmount = 0;
        Do("tap PlayerPreviewMenuListener.addStamina");
        Assert.Equal(stamina + 10, GameConstants.getStamina(17));
    }

    [Fact]
    public void BuyWithCoins()
    {
        // One coin short, the unlock shows "Not Enough Coins." and fighter 19 stays locked.
        int price = GameConstants.itemPrice[2];
        GameConstants.updateCoins(price - 1);
        Selection();
        Do("tap PlayerSelectionMenuListener.PlayerCellClicked 3", "tap PlayerPreviewMenuListener.buy");
        Assert.Equal(price.ToString(), WatchAddAlertDialogEditePlayer.Share.price.text);
        Do("tap WatchAddAlertDialogEditePlayer.UnlockPlayerWithCoins");
        Assert.Contains("Not Enough Coins.", Texts());
        Assert.False(GameConstants.isItemUnlocked("Player19"));

        Do("tap AlertDialogManager.okButtonClicked");
        // With the price plus 5, the unlock leaves 5 coins, clears the lock, closes the dialog and
        // hides the buy button.
        GameConstants.updateCoins(price + 5);
        Do("tap WatchAddAlertDialogEditePlayer.UnlockPlayerWithCoins");
        Assert.True(GameConstants.isItemUnlocked("Player19"));
        Assert.Equal(5, GameConstants.getCoins());
        Assert.False(Locked(19));
        Assert.False(Shown("UnlockCharacterDialog"));
        Assert.False(PlayerPreviewMenuListener.Share.buybutton.activeSelf);
    }

    [Fact]
    public void UnlockWithAds()
    {
        Selection();
        // Cell 6 is fighter 22; each ad counts toward TotalAdds6, and the second ad unlocks the
        // fighter without spending coins.
        Do("tap PlayerSelectionMenuListener.PlayerCellClicked 6", "tap PlayerPreviewMenuListener.buy", "tap WatchAddAlertDialogEditePlayer.UnlockPlayerWithAdds");
        WatchAddAlertDialogEditePlayer dialog = WatchAddAlertDialogEditePlayer.Share;
        Assert.Equal(1, GameConstants.getAddNumber("TotalAdds6"));
        Assert.Equal("1", dialog.NumberOfAdds.text);
        Assert.False(GameConstants.isItemUnlocked("Player22"));
        Do("tap WatchAddAlertDialogEditePlayer.UnlockPlayerWithAdds");
        Assert.Equal("2", dialog.NumberOfAdds.text);
        Assert.Equal(2f, dialog.TotalAdds.value);
        Assert.True(GameConstants.isItemUnlocked("Player22"));
        Assert.Equal(0, GameConstants.getCoins());
        Assert.False(Locked(22));
    }
}
