// Stands in for the fighting-engine asset's front door (UFE), written for this project from how its
// scripts call it. Each Start…Screen call records the screen's name (without "Start" and "Screen")
// in UFEHost.Shown and shows a live copy of the host's template for it, if any, in place of the last.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class UFE
{
	public delegate void GameEndsHandler(ControlsScript winner, ControlsScript loser);
	// Raised when a game ends, with the fighter who won and the one who lost.
	public static event GameEndsHandler OnGameEnds;

	public static UFE3D.GlobalInfo config = new UFE3D.GlobalInfo();
	public static GameMode gameMode;
	public static bool isConnected;
	public static bool isPaused { get; private set; }
	public static bool isTimerPaused { get; private set; }
	public static bool canvasScalerEnabled = true;
	// The music last asked for, whether it plays, and the effects played since StopSounds.
	public static AudioClip music { get; private set; }
	public static bool isPlayingMusic { get; private set; }
	public static readonly List<AudioClip> sounds = new List<AudioClip>();

	// Screens shown over a fight leave it in place; any other screen ends it.
	static readonly string[] overBattle = { "VersusModeAfterBattle", "StoryModeContinue" };
	static readonly bool[] cpu = new bool[3];
	static readonly ControlsScript[] fighters = new ControlsScript[3];
	static readonly UFEController[] controllers = new UFEController[3];
	static readonly List<Delayed> delayed = new List<Delayed>();
	static GameObject battle, pauseScreen;
	static Runner runner;

	class Delayed { public float left; public Action action; }

	// Counts the delayed actions down on the engine's frames (scaled time: a paused game waits).
	class Runner : MonoBehaviour
	{
		void Update()
		{
			delayed.ForEach(d => d.left -= Time.deltaTime);
			List<Delayed> due = delayed.FindAll(d => d.left <= 0);
			delayed.RemoveAll(d => d.left <= 0);
			due.ForEach(d => d.action());
		}
	}

	public static void SetCPU(int player, bool cpuToggle) { cpu[player] = cpuToggle; }
	public static bool GetCPU(int player) { return cpu[player]; }
	public static int GetLocalPlayer() { return 1; }

	public static UFEController GetController(int player)
	{
		if (controllers[player] == null)
		{
			controllers[player] = Run().gameObject.AddComponent<UFEController>();
			controllers[player].player = player;
		}
		return controllers[player];
	}

	public static void SetPlayer(int player, UFE3D.CharacterInfo info)
	{
		if (player == 1) config.player1Character = info; else config.player2Character = info;
	}
	public static void SetPlayer1(UFE3D.CharacterInfo info) { SetPlayer(1, info); }
	public static void SetPlayer2(UFE3D.CharacterInfo info) { SetPlayer(2, info); }

	public static void PauseGame(bool pause)
	{
		if (pause == isPaused) return;
		isPaused = pause;
		Time.timeScale = pause ? 0 : 1;
		if (pause) pauseScreen = Open("Pause", false);
		else Close(pauseScreen);
	}
	public static void PauseTimer() { isTimerPaused = true; }
	public static void ResumeTimer() { isTimerPaused = false; }

	public static void SetMusic(bool on) { config.music = on; isPlayingMusic = on && music != null; }
	/// <summary>
	/// No music plays here: the clip is only recorded, and isPlayingMusic turns on only when music
	/// is enabled and the clip is not null, whereas the engine plays the music itself.
	/// </summary>
	public static void PlayMusic(AudioClip clip) { music = clip; isPlayingMusic = config.music && clip != null; }
	public static void SetSoundFX(bool on) { config.soundfx = on; if (!on) sounds.Clear(); }
	/// <summary>
	/// No sound plays here: the clip is only added to sounds, and only when sound effects are on
	/// and the clip is not null, whereas the engine plays the clip.
	/// </summary>
	public static void PlaySound(AudioClip clip) { if (config.soundfx && clip != null) sounds.Add(clip); }
	public static void StopSounds() { sounds.Clear(); }

	public static void DelayLocalAction(Action action, float seconds)
	{
		Run();
		delayed.Add(new Delayed { left = seconds, action = action });
	}

	public static void EnableCanvasScaler() { canvasScalerEnabled = true; }
	public static void DisableCanvasScaler() { canvasScalerEnabled = false; }

	public static void StartMainMenuScreen(float fadeTime = 0) { Show("MainMenu"); }
	public static void StartOptionsScreen() { Show("Options"); }
	public static void StartCharacterSelectionScreen() { Show("CharacterSelection"); }
	public static void StartStageSelectionScreen() { Show("StageSelection"); }
	public static void StartLoadingBattleScreen() { Show("LoadingBattle"); }
	public static void StartNextBattleScreen() { Show("NextBattle"); }
	public static void StartVersusModeAfterBattleScreen() { Show("VersusModeAfterBattle"); }
	public static void StartStoryModeOpeningScreen() { Show("StoryModeOpening"); }
	public static void StartStoryModeBattle() { Show("StoryModeBattle"); }
	public static void StartStoryModeGameOverScreen() { Show("StoryModeGameOver"); }
	public static void GoToNetworkGameScreen() { Show("NetworkGame"); }

	// The fight: the "Battle" template's copy (or a bare "Battle" object) with fighters
	// "Player1" and "Player2" holding the chosen characters, gauges empty, timer running.
	public static void StartGame(float fadeTime = 0)
	{
		// The engine loads the stage and the fighters' models here; this stub only shows the
		// Battle template, or makes an empty object, and finds or makes Player1 and Player2 under
		// it, each with a ControlsScript.
		battle = Show("Battle");
		if (battle == null) battle = new GameObject("Battle");
		for (int p = 1; p <= 2; p++)
		{
			fighters[p] = null;
			ControlsScript fighter = Fighter(p);
			if (fighter.myInfo != null) fighter.myInfo.currentGaugePoints = 0;
		}
		isTimerPaused = false;
	}

	internal static ControlsScript Fighter(int p)
	{
		if (fighters[p] != null) return fighters[p];
		if (battle == null) battle = new GameObject("Battle");
		Transform found = Find(battle.transform, "Player" + p);
		GameObject go = found != null ? found.gameObject : new GameObject("Player" + p);
		go.transform.SetParent(battle.transform, false);
		ControlsScript cs = go.GetComponent<ControlsScript>();
		if (cs == null) cs = go.AddComponent<ControlsScript>();
		cs.playerNum = p;
		cs.myInfo = p == 1 ? config.player1Character : config.player2Character;
		if (p == 1) ControlsScript.Share1 = cs;
		return fighters[p] = cs;
	}

	internal static void GameEnds(ControlsScript winner, ControlsScript loser)
	{
		if (OnGameEnds != null) OnGameEnds(winner, loser);
	}

	static Transform Find(Transform t, string name)
	{
		if (t.name == name) return t;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform found = Find(t.GetChild(i), name);
			if (found != null) return found;
		}
		return null;
	}

	internal static GameObject Show(string name)
	{
		if (Array.IndexOf(overBattle, name) < 0) EndBattle();
		return Open(name, true);
	}

	static GameObject Open(string name, bool replace)
	{
		UFEHost.Shown.Add(name);
		GameObject template;
		if (!UFEHost.Templates.TryGetValue(name, out template) || template == null) return null;
		if (replace) Close(UFEHost.Current);
		GameObject go = Object.Instantiate(template) as GameObject;
		if (replace) UFEHost.Current = go;
		UFEScreen screen = go.GetComponent<UFEScreen>();
		if (screen != null) screen.OnShow();
		return go;
	}

	static void Close(GameObject go)
	{
		if (go == null || go == battle) return;
		UFEScreen screen = go.GetComponent<UFEScreen>();
		if (screen != null) screen.OnHide();
		Object.Destroy(go);
	}

	static void EndBattle()
	{
		if (UFEHost.Current == battle) UFEHost.Current = null;
		GameObject ended = battle;
		battle = null;
		Close(ended);
		Close(pauseScreen);
		fighters[1] = fighters[2] = null;
	}

	static Runner Run()
	{
		if (runner == null)
		{
			GameObject go = new GameObject("UFE");
			Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		return runner;
	}

	// Every static back to its default except config (UFEHost.Reset).
	internal static void Clear()
	{
		OnGameEnds = null;
		gameMode = default(GameMode);
		isConnected = isPaused = isTimerPaused = isPlayingMusic = false;
		canvasScalerEnabled = true;
		music = null;
		sounds.Clear();
		delayed.Clear();
		Array.Clear(cpu, 0, 3);
		Array.Clear(fighters, 0, 3);
		Array.Clear(controllers, 0, 3);
		battle = pauseScreen = null;
		runner = null;
		ControlsScript.Share1 = null;
		BattleGUI.Share = DefaultBattleGUI.Share = null;
	}
}
