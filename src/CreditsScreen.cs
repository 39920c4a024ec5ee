/*
 * Credits screen whose only action returns the player to the main menu.
 */
using UnityEngine;

public class CreditsScreen : UFEScreen {
    public virtual void GoToMainMenuScreen () {
        UFE.StartMainMenuScreen();
    }
}
