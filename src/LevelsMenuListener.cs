using UnityEngine;

/// <summary>
/// The Level Mode menu. CurrentbuttonClicked is the level being played, which the after-battle
/// screen reads once the menu is gone.
/// </summary>
public class LevelsMenuListener : MonoBehaviour
{
    public static LevelsMenuListener Share;
    public int CurrentbuttonClicked;

    void Awake()
    {
        Share = this;
    }
}
