// Stands in for the tween asset (iTween), written for this project from how its scripts call it.
// Each call adds a tween to the target that runs over frames: "time" (default 1 s), "delay",
// "easetype", "looptype", "ignoretimescale", then "oncomplete" is sent to "oncompletetarget"
// (default the target) with "oncompleteparams". Keys in any case.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these curves exist in this stub; iTween's own EaseType also has spring, elastic and
	/// punch.
	/// </summary>
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		linear, easeInBack, easeOutBack, easeInOutBack, easeInBounce, easeOutBounce, easeInOutBounce
	}

	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	float time, delay, elapsed;
	EaseType ease;
	LoopType loop;
	bool unscaled, started, backwards;
	Action<float> apply;

	/// <summary>
	/// An odd count silently drops the last unpaired argument here, whereas iTween's Hash logs an
	/// error and returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fade"); }

	// A new tween replaces the target's running tween of the same kind.
	static void Launch(GameObject target, Hashtable args, string kind)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind)
			{
				old.kind = null;
				Destroy(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		tween.time = tween.Has("time") ? tween.F("time") : 1;
		tween.delay = tween.Has("delay") ? tween.F("delay") : 0;
		tween.ease = Parse(tween.args["easetype"], EaseType.easeOutExpo, EaseType.linear);
		tween.loop = Parse(tween.args["looptype"], LoopType.none, LoopType.none);
		tween.unscaled = tween.Has("ignoretimescale") && Convert.ToBoolean(tween.args["ignoretimescale"]);
		if (kind == "scale")
		{
			// Starts at the given scale at once and grows back to the current one.
			Vector3 to = target.transform.localScale;
			target.transform.localScale = tween.Vector("scale", to);
			tween.apply = t => target.transform.localScale = Vector3.LerpUnclamped(tween.Vector("scale", to), to, t);
		}
		if (tween.time <= 0 && tween.delay <= 0)
		{
			tween.Step(0);
		}
	}

	void Update()
	{
		if (kind != null) Step(unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
	}

	void Step(float dt)
	{
		if (delay > 0)
		{
			delay -= dt;
			if (delay > 0) return;
			dt = -delay;
		}
		if (!started)
		{
			started = true;
			Begin();
		}
		elapsed += dt;
		float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		apply(Curve(ease, backwards ? 1 - p : p));
		if (p < 1) return;
		if (loop == LoopType.none || time <= 0)
		{
			Complete();
			return;
		}
		elapsed = 0;
		backwards = loop == LoopType.pingPong && !backwards;
	}

	// Start values are taken when the tween starts, after its delay.
	void Begin()
	{
		Transform t = transform;
		Vector3 from = kind == "move" || kind == "moveby" ? t.position : t.eulerAngles;
		Vector3 to;
		switch (kind)
		{
			case "move":
			case "moveby":
				to = kind == "move" ? Vector("position", from) : from + t.rotation * Vector("amount", Vector3.zero);
				apply = k => t.position = Vector3.LerpUnclamped(from, to, k);
				break;
			case "rotate":
				to = Vector("rotation", from);
				Vector3 turn = new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
				apply = k => t.rotation = Quaternion.Euler(from + turn * k);
				break;
			case "rotateby":
				Vector3 turns = Vector("amount", Vector3.zero) * 360;
				Quaternion start = t.rotation;
				apply = k => t.rotation = start * Quaternion.Euler(turns * k);
				break;
			case "fade":
				float alpha = Has("alpha") ? F("alpha") : F("amount");
				List<Action<float>> parts = new List<Action<float>>();
				Collect(t, alpha, parts);
				apply = k => parts.ForEach(part => part(k));
				break;
		}
	}

	// Alpha of the UI graphics and material colours of the object and its children.
	static void Collect(Transform t, float alpha, List<Action<float>> parts)
	{
		Graphic graphic = t.GetComponent<Graphic>();
		if (graphic != null)
		{
			Color c = graphic.color;
			parts.Add(k => graphic.color = new Color(c.r, c.g, c.b, Mathf.LerpUnclamped(c.a, alpha, k)));
		}
		Renderer renderer = t.GetComponent<Renderer>();
		if (renderer != null && renderer.material != null)
		{
			Material m = renderer.material;
			Color c = m.color;
			parts.Add(k => m.color = new Color(c.r, c.g, c.b, Mathf.LerpUnclamped(c.a, alpha, k)));
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Collect(t.GetChild(i), alpha, parts);
		}
	}

	void Complete()
	{
		kind = null;
		Destroy(this);
		GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
		if (Has("oncomplete")) target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
	}

	bool Has(string key) { return args.ContainsKey(key) && args[key] != null; }
	float F(string key) { return Convert.ToSingle(args[key], CultureInfo.InvariantCulture); }

	// A vector key, then "x", "y" and "z" keys over it.
	Vector3 Vector(string key, Vector3 v)
	{
		if (args[key] is Vector3) v = (Vector3)args[key];
		if (Has("x")) v.x = F("x");
		if (Has("y")) v.y = F("y");
		if (Has("z")) v.z = F("z");
		return v;
	}

	static T Parse<T>(object value, T missing, T unknown) where T : struct
	{
		T parsed;
		if (value is T) return (T)value;
		if (value == null) return missing;
		return Enum.TryParse(value.ToString(), true, out parsed) ? parsed : unknown;
	}

	static float Curve(EaseType e, float t)
	{
		string n = e.ToString();
		Func<float, float> f;
		if (n.EndsWith("Quad")) f = x => x * x;
		else if (n.EndsWith("Cubic")) f = x => x * x * x;
		else if (n.EndsWith("Sine")) f = x => 1 - Mathf.Cos(x * Mathf.PI / 2);
		else if (n.EndsWith("Expo")) f = x => x <= 0 ? 0 : Mathf.Pow(2, 10 * (x - 1));
		else if (n.EndsWith("Back")) f = x => x * x * (2.70158f * x - 1.70158f);
		else if (n.EndsWith("Bounce")) f = x => 1 - BounceOut(1 - x);
		else return t;
		if (n.StartsWith("easeInOut")) return t < 0.5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
		if (n.StartsWith("easeOut")) return 1 - f(1 - t);
		return f(t);
	}

	static float BounceOut(float x)
	{
		if (x < 1 / 2.75f) return 7.5625f * x * x;
		if (x < 2 / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
		if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
		x -= 2.625f / 2.75f;
		return 7.5625f * x * x + 0.984375f;
	}
}
