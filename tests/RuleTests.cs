/*
 * Checks rules that follow rewards and purchases outside the menu taps: a rewarded ad opening the
 * next level, and interstitial ads stopping once ads are bought off. Both tests start from the
 * fresh session Play builds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void RewardForALevelOpensTheNextLevelButton()
    {
        // Builds 30 level buttons, each at x = level × 10, with four parts of which only part 3
        // starts active.
        Transform levels = Boot.Make("LevelsMenu").transform;
        for (int level = 1; level <= 30; level++)
        {
            Transform button = Boot.Make(level.ToString(), levels).transform;
            button.position = new Vector3(level * 10, 0, 0);
            for (int part = 0; part < 4; part++)
            {
                Boot.Make("Part " + part, button).SetActive(part == 3);
            }
        }
        GameObject unlock = Boot.Make("UnlockImage", levels);
        // With 2 items unlocked and the unlock-button flag set, the rewarded state unlocks level
        // 3. The third button's parts 0 and 2 show and part 3 hides, the flag clears and no coins
        // are given. The unlock image moves to x = 40, which is button 4, the next locked level.
        GameConstants.setUnlockedItems(2);
        GameConstants.LevelUnlockButton = true;
        AdConstants.currentState = AdConstants.States.OnRewarded;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        Host.Step();
        Assert.Equal(3, GameConstants.getUnlockedItems());
        Transform third = levels.GetChild(2);
        Assert.True(third.GetChild(0).gameObject.activeSelf && third.GetChild(2).gameObject.activeSelf);
        Assert.False(third.GetChild(3).gameObject.activeSelf);
        Assert.Equal(new Vector3(40, 0, 0), unlock.transform.position);
        Assert.True(GameConstants.isItemUnlocked("tag"));
        Assert.False(GameConstants.LevelUnlockButton);
        Assert.Equal(0, GameConstants.getCoins());

        // At 29 unlocked the reward opens level 30, the last one, so the unlock image is hidden.
        GameConstants.setUnlockedItems(29);
        GameConstants.LevelUnlockButton = true;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        Host.Step();
        Assert.False(unlock.activeSelf);
    }

    [Fact]
    public void InterstitialsStopOnceAdsAreBoughtOff()
    {
        // An interstitial "video" is shown at start. After the list is cleared and NO_ADS is set,
        // a new main menu shows none, while the rewarded video still plays when asked for.
        Assert.Contains("video", Advertisement.Shown);
        Advertisement.Shown.Clear();
        PlayerPrefs.SetInt("NO_ADS", 1);
        Object.Instantiate(Resources.Load("Menus/MainMenu"));
        Host.Step();
        Assert.Empty(Advertisement.Shown);
        Do("tap MainMenuListener.WatchVideoAdsClicked");
        Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
    }
}
