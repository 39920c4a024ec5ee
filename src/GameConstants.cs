using UnityEngine;

/// <summary>
/// The game's saved progress and the flags shared between menus and fights. What must last goes
/// through PlayerPrefs; the rest lives in static fields for the session.
/// </summary>
public static class GameConstants
{
    public enum GameMode
    {
        MAP
    }

    public static GameMode mode;
    public static int modeId;
    public static int MapLevelNo;
    public static bool tutorialOn = true;

    // Price of fighter n (1 to 14) at [n - 1]; the first two are free.
    public static int[] itemPrice = { 0, 0, 500, 750, 1000, 1250, 1500, 1750, 2000, 2500, 3000, 3500, 4000, 5000 };

    // Rows of two enemy indices for Infinite Battle. Row 7 stands in when row 0 clashes with a
    // chosen fighter.
    public static int[,] InfinitePairs =
    {
        { 1, 8 }, { 2, 9 }, { 3, 10 }, { 4, 11 }, { 5, 12 }, { 6, 13 }, { 7, 14 }, { 6, 11 }
    };
    public static int enemyIndexUpdate;
    public static int PlayerStamina;
    public static bool PlayFirstTime;

    public static int MatchesWon;
    public static int MatchesLost;
    public static int TotalMatches;
    public static int MaximumInfiniteLevelsPlayed;
    public static int Totalwins;

    public static int comboSeqNo;

    public static int TagCounter;
    public static int TagCounterOp;
    public static bool TagFull;
    public static bool TagOp;
    public static GameObject TagButton;
    public static GameObject CFButtons;
    public static GameObject Stage;
    public static bool PinUpButtonClick;
    public static bool PinUpCheck;
    public static string PlayerInAction = "Player1";
    public static int playerLife;

    public static bool CharacterUnlockButton;
    public static bool LevelUnlockButton;
    public static bool DoubleCoinsButton;
    public static bool isfirstTime;
    public static bool isEveryPlayVideoSupported;

    public static int getCoins()
    {
        return PlayerPrefs.GetInt("COINS", 0);
    }

    public static void updateCoins(int coins)
    {
        PlayerPrefs.SetInt("COINS", coins);
        PlayerPrefs.Save();
    }

    // Fighters are ids 17 to 30; the first pick is 17 with 18 as partner.
    public static int getCurrentPlayer()
    {
        return PlayerPrefs.GetInt("CURRENT_PLAYER", 17);
    }

    public static void saveCurrentPlayer(int id)
    {
        PlayerPrefs.SetInt("CURRENT_PLAYER", id);
        PlayerPrefs.Save();
    }

    public static int getCurrentPlayer2()
    {
        return PlayerPrefs.GetInt("CURRENT_PLAYER2", 18);
    }

    public static void saveCurrentPlayer2(int id)
    {
        PlayerPrefs.SetInt("CURRENT_PLAYER2", id);
        PlayerPrefs.Save();
    }

    // The preview bars are full at 1750 health and 70 stamina.
    public static int getHealth(int id)
    {
        return PlayerPrefs.GetInt("HEALTH_" + id, 1000);
    }

    public static void setHealth(int id, int health)
    {
        PlayerPrefs.SetInt("HEALTH_" + id, health);
        PlayerPrefs.Save();
    }

    public static int getStamina(int id)
    {
        return PlayerPrefs.GetInt("STAMINA_" + id, 30);
    }

    public static void setStamina(int id, int stamina)
    {
        PlayerPrefs.SetInt("STAMINA_" + id, stamina);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The name the engine holds for the current fighter, so it matches the winner's name.
    /// </summary>
    public static string getPlayerName()
    {
        return UFE.config.characters[getCurrentPlayer()].characterName;
    }

    public static string getTempPlayerName()
    {
        return getPlayerName();
    }

    public static bool isItemUnlocked(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public static void unlockItem(string key)
    {
        PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.Save();
    }

    public static bool isItemUnlocked2(string key, int value)
    {
        return PlayerPrefs.GetInt(key, 0) == value;
    }

    public static void unlockItem2(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    // "TotalAdds" + n holds the ads watched for fighter n: unlockItem makes it 1, unlockItem2 2.
    public static int getAddNumber(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void unlockLimitedItems()
    {
        unlockItem("Player17");
        unlockItem("Player18");
    }

    public static int AllPlayersUnlocked()
    {
        return PlayerPrefs.GetInt("ALL_PLAYERS_UNLOCKED", 0);
    }

    public static void SetAllPlayersUnlocked()
    {
        for (int id = 17; id <= 30; id++)
        {
            unlockItem("Player" + id);
        }
        PlayerPrefs.SetInt("ALL_PLAYERS_UNLOCKED", 1);
        PlayerPrefs.Save();
    }

    public static int GetUnlockMode()
    {
        return PlayerPrefs.GetInt("UNLOCK_MODE", 0);
    }

    public static void SetUnlockMode(int value)
    {
        PlayerPrefs.SetInt("UNLOCK_MODE", value);
        PlayerPrefs.Save();
    }

    // Levels opened in Level Mode; level 1 is open from the start.
    public static int getUnlockedItems()
    {
        return PlayerPrefs.GetInt("UNLOCKED_ITEMS", 1);
    }

    /// <summary>
    /// Also raises the current fighter's own count, which the main menu's Infinite Battle reads.
    /// </summary>
    public static void setUnlockedItems(int count)
    {
        PlayerPrefs.SetInt("UNLOCKED_ITEMS", count);
        string key = "LEVELSUNLOCKED" + getCurrentPlayer();
        PlayerPrefs.SetInt(key, Mathf.Max(count, PlayerPrefs.GetInt(key, 0)));
        PlayerPrefs.Save();
    }

    public static int getStarsCount(int level)
    {
        return PlayerPrefs.GetInt("LEVEL_STARS_" + level, 0);
    }

    // A replay with fewer stars keeps the best count.
    public static void SetStarsCount(int level, int stars)
    {
        if (stars > getStarsCount(level))
        {
            PlayerPrefs.SetInt("LEVEL_STARS_" + level, stars);
            PlayerPrefs.Save();
        }
    }

    public static int getMatchesWon()
    {
        return PlayerPrefs.GetInt("MATCHES_WON", 0);
    }

    public static void setMatchesWon(int count)
    {
        PlayerPrefs.SetInt("MATCHES_WON", count);
        PlayerPrefs.Save();
    }

    public static int getMatchesLost()
    {
        return PlayerPrefs.GetInt("MATCHES_LOST", 0);
    }

    public static void setMatchesLost(int count)
    {
        PlayerPrefs.SetInt("MATCHES_LOST", count);
        PlayerPrefs.Save();
    }

    public static int getTotalMatches()
    {
        return PlayerPrefs.GetInt("TOTAL_MATCHES", 0);
    }

    public static void setTotalMatches(int count)
    {
        PlayerPrefs.SetInt("TOTAL_MATCHES", count);
        PlayerPrefs.Save();
    }

    public static int getMaximumInfinteLevelPlayed()
    {
        return PlayerPrefs.GetInt("MAX_INFINITE_LEVEL", 0);
    }

    public static void saveMaximumInfinteLevelPlayed(int level)
    {
        PlayerPrefs.SetInt("MAX_INFINITE_LEVEL", level);
        PlayerPrefs.Save();
    }

    // 0 until today's daily enemies are rolled.
    public static int getDailyCounter()
    {
        return PlayerPrefs.GetInt("DAILY_COUNTER", 0);
    }

    public static void setDailyCounter(int value)
    {
        PlayerPrefs.SetInt("DAILY_COUNTER", value);
        PlayerPrefs.Save();
    }

    public static void setDailyEnemy(int enemyIndex)
    {
        PlayerPrefs.SetInt("DAILY_ENEMY", enemyIndex);
        PlayerPrefs.Save();
    }

    public static void setDailyEnemyPartner(int enemyIndex)
    {
        PlayerPrefs.SetInt("DAILY_ENEMY_PARTNER", enemyIndex);
        PlayerPrefs.Save();
    }

    public static int getDailyChallengePlayed()
    {
        return PlayerPrefs.GetInt("DAILY_CHALLENGE_PLAYED", 0);
    }

    public static void setDailyChallengePlayed(int count)
    {
        PlayerPrefs.SetInt("DAILY_CHALLENGE_PLAYED", count);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Combo chosen for slot 0 to 2, counted from 1; 0 means none. Until the player picks, slot n
    /// holds combo n + 1. Any other slot holds none.
    /// </summary>
    public static int getunlockComboSelect(int slot)
    {
        if (slot < 0 || slot > 2)
        {
            return 0;
        }
        return PlayerPrefs.GetInt("COMBO_SELECT_" + slot, slot + 1);
    }
}
