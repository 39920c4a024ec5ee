/*
 * Static game settings: the team list, plus sound and app-rating flags kept in PlayerPrefs as 1 or
 * 0.
 */
using UnityEngine;

public static class ControllerScript
{
    static string[] teams = { "USA", "MEX", "BRA", "ARG", "GER", "ENG", "FRA", "ESP", "ITA", "POR", "NED", "JPN" };

    // The player's own team; tournaments never draw it as an opponent.
    public static string team1 = "USA";

    /// <summary>
    /// Returns the array itself, so a caller that writes to it changes the list for every later
    /// caller.
    /// </summary>
    public static string[] getArrayOfTeams()
    {
        return teams;
    }

    public static bool isSoundOn()
    {
        return PlayerPrefs.GetInt("SOUND_ON", 1) == 1;
    }

    public static void toggleSoundOnOff(bool on)
    {
        // Saved before play(), which reads the flag back to start or stop the music.
        PlayerPrefs.SetInt("SOUND_ON", on ? 1 : 0);
        PlayerPrefs.Save();
        if (BackgroundMusicController.instance != null)
        {
            BackgroundMusicController.instance.play();
        }
    }

    public static bool hasUserRatedApp()
    {
        return PlayerPrefs.GetInt("USER_RATED_APP", 0) == 1;
    }

    public static void userHasRatedApp()
    {
        PlayerPrefs.SetInt("USER_RATED_APP", 1);
        PlayerPrefs.Save();
    }
}
