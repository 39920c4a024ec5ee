// Stand-in for the Unity engine (Time, Random, Debug, PlayerPrefs, Resources, Input, Application, Screen,
// attributes), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{
	public static float time => (float)Eng.time;
	public static float deltaTime => Eng.inFixed ? Host.FrameTime : Eng.deltaTime;
	/// <summary>
	/// Setting fixedDeltaTime here also changes every frame's length, because both are
	/// Host.FrameTime; in Unity the fixed step is independent of the frame rate.
	/// </summary>
	public static float fixedDeltaTime { get => Host.FrameTime; set => Host.FrameTime = value; }
	public static float unscaledTime => (float)Eng.unscaledTime;
	public static float unscaledDeltaTime => Host.FrameTime;
	public static int frameCount => Eng.frame;
	public static float timeScale
	{
		get => Eng.timeScale;
		set => Eng.timeScale = value >= 0f ? value : throw new ArgumentException("Time.timeScale can't be negative.");
	}
}

public static class Random
{
	internal const int DefaultSeed = 20240601;
	static System.Random rng = new(DefaultSeed);

	/// <summary>
	/// The seed drives System.Random here, so a seed gives other numbers than it does in Unity.
	/// </summary>
	public static void InitState(int seed) => rng = new System.Random(seed);
	// From 0 to 1, both included.
	public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
	public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
	public static int Range(int minInclusive, int maxExclusive)
	{
		return minInclusive == maxExclusive ? minInclusive
			: minInclusive < maxExclusive ? minInclusive + rng.Next(maxExclusive - minInclusive) : minInclusive - rng.Next(minInclusive - maxExclusive);
	}
}

// Into Host.Log, not the console.
public static class Debug
{
	static string Text(object m) => m == null ? "Null" : m.ToString();
	public static void Log(object message) => Host.Log.Add(Text(message));
	public static void LogWarning(object message) => Host.Log.Add(Text(message));
	public static void LogError(object message) => Host.Log.Add("error: " + Text(message));
}

// Kept in memory.
public static class PlayerPrefs
{
	static readonly Dictionary<string, object> store = new();

	static T Get<T>(string key, T defaultValue) => store.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
	public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
	public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
	public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
	public static void SetInt(string key, int value) => store[key] = value;
	public static void SetFloat(string key, float value) => store[key] = value;
	public static void SetString(string key, string value) => store[key] = value ?? "";
	public static bool HasKey(string key) => store.ContainsKey(key);
	public static void DeleteKey(string key) => store.Remove(key);
	public static void DeleteAll() => store.Clear();
	public static void Save() { }
}

// What Host.Register put under the path; for a component type, that component of a registered object.
public static class Resources
{
	public static Object Load(string path) => Eng.registry.TryGetValue(path, out Object o) && o ? o : null;
	public static T Load<T>(string path) where T : Object => Load(path) is T t ? t : (Load(path) as GameObject)?.GetComponent<T>();
}

public enum TouchPhase
{
	Began = 0,
	Moved = 1,
	Stationary = 2,
	Ended = 3,
	Canceled = 4
}

public struct Touch
{
	public int fingerId;
	public Vector2 position, deltaPosition;
	public TouchPhase phase;
}

// What Host set: keys down for one frame, touches and mouse until changed.
public static class Input
{
	internal static readonly HashSet<KeyCode> down = new();
	internal static Touch[] touchList = new Touch[0];
	internal static Vector3 mouse;
	internal static bool mouseHeld, mouseDown;

	public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	/// <summary>
	/// GetKey is true only in the frame the key was pressed, like GetKeyDown, while Unity keeps it
	/// true as long as the key is held.
	/// </summary>
	public static bool GetKey(KeyCode key) => down.Contains(key);
	public static Touch[] touches => (Touch[])touchList.Clone();
	public static int touchCount => touchList.Length;
	public static Touch GetTouch(int index) => touchList[index];
	public static Vector3 mousePosition => mouse;
	public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
	public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

	internal static void EndFrame()
	{
		down.Clear();
		mouseDown = false;
	}
}

public enum KeyCode
{
	None = 0,
	Backspace = 8,
	Return = 13,
	Escape = 27,
	Space = 32,
	UpArrow = 273
}

public static class Application
{
	/// <summary>
	/// Unlike Unity, nothing opens and Quit doesn't end the program; both only record the request
	/// on Host.
	/// </summary>
	public static void OpenURL(string url) => Host.Opened.Add(url);
	public static void Quit() => Host.QuitAsked = true;
}

public static class Screen
{
	public static int width => 1280;
	public static int height => 720;
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class HeaderAttribute : Attribute
{
	public HeaderAttribute(string header) { }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class RangeAttribute : Attribute
{
	public RangeAttribute(float min, float max) { }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class AddComponentMenu : Attribute
{
	public AddComponentMenu(string menuName) { }
}

// The component that AddComponent adds first when it is missing.
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
	public Type m_Type0;
	public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}
