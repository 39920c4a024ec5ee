using UnityEngine;

public static class UFEGameConstants
{
    // Matches won in the current knockout run; 0 starts a new run.
    public static int getKnockoutMatchNumber()
    {
        return PlayerPrefs.GetInt("KNOCKOUT_MATCH_NUMBER", 0);
    }

    public static void setKnockoutMatchNumber(int number)
    {
        PlayerPrefs.SetInt("KNOCKOUT_MATCH_NUMBER", number);
        PlayerPrefs.Save();
    }
}
