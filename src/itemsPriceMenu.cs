/*
 * Holds static, writable tables of integers indexed by item position: prices for each cosmetic
 * category, values per gym upgrade level, and enemy unlock prices. The tables differ in length, so
 * each index must be checked against its own array.
 */
using UnityEngine;

public class itemsPriceMenu  {
    public static int[] glovePrice = new int[] { 0, 60, 70, 100, 100, 100};
    public static int[] beardPrice = new int[] { 0, 70, 80, 100, 100, 100};
    public static int[] moustachePrice = new int[] { 0, 60, 60, 100, 100, 100  };
    public static int[] shortsPrice = new int[] { 0, 80, 80, 100, 100, 100 };
    public static int[] tattoosPrice = new int[] { 70, 70, 70, 100, 100, 200 };
    /// <summary>
    /// Only three entries, so any index of 3 or above throws IndexOutOfRangeException.
    /// </summary>
    public static int[] skinPrice = new int[] { 0, 150, 200};
    public static int[] hairPrice = new int[] { 0, 70,80,100,120, 120 };
    public static int[] playerGymUpgradeLevel = new int[] {0,15, 30, 45, 70, 100, 120, 150, 200, 210, 250 };
    public static int[] shoesPrice = new int[] { 0, 80, 80, 100, 100, 100 };
    public static int[] unlockEnemyPrice = new int[] { 70, 70, 60, 60, 60, 50, 50, 50,0};
}
