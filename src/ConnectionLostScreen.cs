/*
 * Offers two exits after a lost connection: the main menu or the network game screen.
 */
using UnityEngine;

public class ConnectionLostScreen : UFEScreen {
	public virtual void GoToMainMenu() {
		UFE.StartMainMenuScreen();
	}
	public virtual void GoToNetworkGameScreen() {
		UFE.GoToNetworkGameScreen();
	}
}
