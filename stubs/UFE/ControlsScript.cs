// Stands in for the fighting-engine asset's fighter (ControlsScript), written for this project
// from how its scripts call it: which player and character it is, its current move and sub-state,
// and the end of a pin-down (the fighter gets up or stays down; either way time runs again).
using System;
using UnityEngine;

public class ControlsScript : MonoBehaviour
{
	// Player 1's fighter, set by the engine when a fight starts.
	public static ControlsScript Share1;

	public int playerNum;
	public UFE3D.CharacterInfo myInfo;
	public MoveInfo currentMove;
	public SubStates currentSubState;
	// How the last pin-down ended: true got up, false stayed down, null none yet.
	public bool? getsUp;

	public void PinUp()
	{
		getsUp = true;
		currentSubState = SubStates.Resting;
		Time.timeScale = 1;
	}

	public void DontPinUp()
	{
		getsUp = false;
		Time.timeScale = 1;
	}
}

// A move the fighter is playing, known by its name.
[Serializable]
public class MoveInfo
{
	public string name;
}
