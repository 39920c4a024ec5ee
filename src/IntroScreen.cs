/*
 * Intro screen whose action starts the main menu, passing 0 to it.
 */
using UnityEngine;

public class IntroScreen : UFEScreen {
    public virtual void GoToMainMenu () {
        UFE.StartMainMenuScreen(0);
    }
}
