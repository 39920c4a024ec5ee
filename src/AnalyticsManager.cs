/*
 * Sends Unity Analytics custom events. Each method builds a dictionary of parameters and passes it
 * under a fixed event name to Analytics.CustomEvent, with enum values sent as their names through
 * ToString. No state is kept between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Sends one analytics event per call; the scripts reach it through
/// GenericSingletonClass&lt;AnalyticsManager&gt;.Instance.
/// </summary>
public class AnalyticsManager : GenericSingletonClass<AnalyticsManager>
{
    public enum rewardedstate
    {
        FREE_COINS,
        UNLOCK_PLAYER,
        UNLOCK_LEVEL,
        EXTRA_LIFE,
        NO_VIDEO
    }

    public enum buttonState
    {
        RESTART,
        NEXT_OPPONENT
    }

    public enum levelState
    {
        LEVEL_ENDED,
        HIGH_LEVEL_ENDED
    }

    /// <summary>
    /// Sends an empty parameter dictionary, so the event carries only its name.
    /// </summary>
    public void rateus()
    {
        Analytics.CustomEvent("RateUs", new Dictionary<string, object>());
    }

    public void moregames()
    {
        Analytics.CustomEvent("MoreGames", new Dictionary<string, object>());
    }

    // player and level are -1 when they do not apply.
    public void rewarded_watch(rewardedstate state, int player, int level)
    {
        // For example, rewarded_watch(rewardedstate.FREE_COINS, -1, -1) sends state "FREE_COINS"
        // with player and level both -1.
        Analytics.CustomEvent("RewardedWatch", new Dictionary<string, object>
        {
            { "state", state.ToString() }, { "player", player }, { "level", level }
        });
    }

    public void button_state(buttonState state)
    {
        Analytics.CustomEvent("ButtonState", new Dictionary<string, object> { { "state", state.ToString() } });
    }

    public void LevelStatus(levelState state, int level)
    {
        Analytics.CustomEvent("LevelStatus", new Dictionary<string, object>
        {
            { "state", state.ToString() }, { "level", level }
        });
    }

    /// <summary>
    /// The parameters come in the order level then player, the reverse of rewarded_watch.
    /// </summary>
    public void characterDeath(int level, int player)
    {
        Analytics.CustomEvent("CharacterDeath", new Dictionary<string, object>
        {
            { "level", level }, { "player", player }
        });
    }
}
