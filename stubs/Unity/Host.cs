// Not Unity's API: the host's controls over this stand-in of the Unity engine (frames, assets, scene,
// bindings, input, and what the engine was asked), written for this project.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine;

public static class Host
{
	public static float FrameTime = 0.02f;
	public static List<string> Opened = new(), Events = new(), ScenesLoaded = new(), Log = new();
	public static bool QuitAsked;
	// The GUILayout button with this text is pressed at the next OnGUI.
	public static string Clicked;

	// Destroys every live object at once; clears assets, PlayerPrefs, time, input, records, Random's seed,
	// coroutines and Invokes.
	public static void Reset()
	{
		Eng.Reset();
		PlayerPrefs.DeleteAll();
		Input.EndFrame();
		SetTouches();
		SetMouse(Vector3.zero, false);
		Input.EndFrame();
		Random.InitState(Random.DefaultSeed);
		foreach (List<string> list in new[] { Opened, Events, ScenesLoaded, Log })
			list?.Clear();
		QuitAsked = false;
		Clicked = null;
	}

	public static void Step() => Eng.Step();
	// Whether a live script waits for its Start.
	public static bool Starting() => Eng.behaviours.Exists(b => !b.started && Eng.Runs(b));
	// Frames until that many unscaled seconds have passed, at least one.
	public static void Run(float seconds)
	{
		for (int i = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3)); i > 0; i--)
			Eng.Step();
	}

	// While open, new objects are assets: no lifecycle, no Find, not roots. `using (Host.Assets()) { ... }`
	public static IDisposable Assets()
	{
		Eng.assetDepth++;
		return new Scope();
	}
	sealed class Scope : IDisposable
	{
		bool closed;
		public void Dispose()
		{
			Eng.assetDepth -= closed ? 0 : 1;
			closed = true;
		}
	}
	public static void Register(string path, Object asset) => Eng.registry[path] = asset;

	public static List<GameObject> Roots() => Eng.objects.FindAll(g => g.transform.parent == null);
	public static IEnumerable<GameObject> All() => Eng.AllLive();

	public static void Bind(UnityEventBase e, Object target, string method) => e.Bind(target, method, false, null);
	public static void Bind(UnityEventBase e, Object target, string method, object arg) => e.Bind(target, method, true, arg);
	public static object BoundArgument(UnityEventBase e, int index) => e.m_Calls[index].Argument;

	public static void PressKey(KeyCode key) => Input.down.Add(key);
	public static void SetTouches(params Touch[] touches) => Input.touchList = (Touch[])(touches ?? new Touch[0]).Clone();
	public static void SetMouse(Vector3 position, bool buttonDown)
	{
		Input.mouse = position;
		Input.mouseDown |= buttonDown && !Input.mouseHeld;
		Input.mouseHeld = buttonDown;
	}
}
