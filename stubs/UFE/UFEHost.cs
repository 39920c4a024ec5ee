// Not the fighting engine's API: the host's controls over the engine stand-in. The host registers
// screen templates, reads which screens were asked for, shows one, ends a fight and resets the engine.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UFEHost
{
	// Screen name (Start…Screen without "Start" and "Screen"; StartGame is "Battle") → template.
	public static Dictionary<string, GameObject> Templates = new Dictionary<string, GameObject>();
	// Every screen asked for, in order, template or not ("Pause" for PauseGame(true)).
	public static List<string> Shown = new List<string>();
	// The live copy of the screen shown last.
	public static GameObject Current;

	// Ends the fight with player winner (1 or 2) on top: the battle GUI keeps the stars, the
	// engine's OnGameEnds goes out, then the after-battle screen is shown over the fight.
	public static void EndFight(int winner, int stars)
	{
		if (winner != 1 && winner != 2) throw new ArgumentOutOfRangeException("winner");
		if (DefaultBattleGUI.Share != null) DefaultBattleGUI.Share.starsAcheived = stars;
		UFE.GameEnds(UFE.Fighter(winner), UFE.Fighter(3 - winner));
		UFE.StartVersusModeAfterBattleScreen();
	}

	// Shows that screen as the engine's Start…Screen call does.
	public static void Show(string screen)
	{
		UFE.Show(screen);
	}

	// All engine statics back to their defaults, config excepted (the host sets UFE.config).
	public static void Reset()
	{
		Templates.Clear();
		Shown.Clear();
		Current = null;
		UFE.Clear();
	}
}
