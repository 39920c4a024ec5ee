// Stand-in for the Unity engine (Behaviour, MonoBehaviour, lifecycle, coroutines, Invoke, the frame loop),
// written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Behaviour : Component
{
	[SerializeField] bool m_Enabled = true;
	internal bool onEnabled;

	public bool enabled
	{
		get => m_Enabled;
		set
		{
			if (m_Enabled != value)
			{
				m_Enabled = value;
				if (go != null && go.live && go.activeInHierarchy)
				{
					if (value)
						Eng.Wake(this);
					else
						Eng.Sleep(this);
				}
			}
		}
	}
	public bool isActiveAndEnabled => m_Enabled && go != null && go.activeInHierarchy;

	// What a built-in component does when it becomes enabled on an active object, and back.
	internal virtual void EngineEnable() { }
	internal virtual void EngineDisable() { }
}

public class MonoBehaviour : Behaviour
{
	internal bool awoken, started;

	public static void print(object message) => Debug.Log(message);

	public Coroutine StartCoroutine(IEnumerator routine)
	{
		if (!Eng.CanRun(this))
		{
			Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
			return null;
		}
		var co = new Coroutine { owner = this };
		co.stack.Push(routine ?? throw new NullReferenceException("routine is null"));
		Eng.routines.Add(co);
		Eng.Advance(co);
		return co;
	}
	public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
	// By name, on the most derived class; a value needs a method that takes one.
	public Coroutine StartCoroutine(string methodName, object value)
	{
		MethodInfo m = Eng.Find(GetType(), methodName, 1) ?? (value == null ? Eng.Find(GetType(), methodName, 0) : null);
		if (m == null)
		{
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		// A method that is no coroutine is simply called.
		if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
		{
			if (Eng.CanRun(this))
				Eng.Call(this, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			return null;
		}
		Coroutine co = Eng.CanRun(this) ? StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null)) : StartCoroutine((IEnumerator)null);
		if (co != null)
			co.method = methodName;
		return co;
	}
	public void StopCoroutine(Coroutine routine) => Eng.Stop(c => c == routine && c.owner == this);
	public void StopCoroutine(string methodName) => Eng.Stop(c => c.method == methodName && c.owner == this);
	public void StopAllCoroutines() => Eng.Stop(c => c.owner == this);

	public void Invoke(string methodName, float time) => Eng.invokes.Add(new Eng.Inv { mb = this, name = methodName, due = Eng.time + time, frame = Eng.frame });
}

public class YieldInstruction
{
}

public sealed class WaitForSeconds : YieldInstruction
{
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction
{
	internal MonoBehaviour owner;
	internal readonly Stack<IEnumerator> stack = new();
	internal object wait;
	internal int frame;
	internal double until;
	internal string method;
	internal bool done;
	internal Coroutine() { }
}

// The engine's state and frame loop; Host drives it.
internal static class Eng
{
	internal const double Eps = 1e-4;
	internal static readonly List<GameObject> objects = new();
	internal static readonly List<MonoBehaviour> behaviours = new();
	internal static readonly List<Coroutine> routines = new();
	internal static readonly List<Inv> invokes = new();
	internal static readonly List<(Object obj, double due)> doomed = new();
	internal static readonly Dictionary<string, Object> registry = new();
	static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
	internal static int assetDepth, frame;
	internal static bool inFixed, sceneLoad;
	internal static double time, unscaledTime, fixedAcc;
	internal static float deltaTime, timeScale = 1f;

	internal class Inv
	{
		internal MonoBehaviour mb;
		internal string name;
		internal double due;
		internal int frame;
	}

	internal static void Born(GameObject g)
	{
		g.asset = assetDepth > 0;
		g.live = !g.asset;
		if (g.live)
			objects.Add(g);
	}
	// A copy made by Instantiate comes alive once it is complete.
	internal static void Bring(GameObject root)
	{
		foreach (GameObject g in Tree(root))
		{
			Born(g);
			g.comps.ForEach(c => { if (g.live && c is MonoBehaviour mb) behaviours.Add(mb); });
		}
		if (root.live && root.activeInHierarchy)
			Activate(root);
	}
	internal static List<GameObject> Tree(GameObject g, List<GameObject> list = null)
	{
		list ??= new List<GameObject>();
		list.Add(g);
		g.tr.kids.ForEach(k => Tree(k.go, list));
		return list;
	}
	// Every live object, root by root in creation order, depth first.
	internal static List<GameObject> AllLive()
	{
		var list = new List<GameObject>();
		objects.FindAll(g => g.tr.parentT == null).ForEach(g => Tree(g, list));
		return list;
	}

	internal static void Attached(Component c)
	{
		if (c.go.live && c is MonoBehaviour mb)
			behaviours.Add(mb);
		if (c.go.live && c.go.activeInHierarchy)
			Wake(c);
	}
	// Awake the first time the component is on an active object, then OnEnable if it is enabled.
	internal static void Wake(Component c)
	{
		if (c is MonoBehaviour mb && !mb.awoken)
		{
			mb.awoken = true;
			Send(mb, "Awake");
			if (mb.destroyed || !mb.go.activeInHierarchy)
				return;
		}
		if (c is Behaviour b && b.enabled && !b.onEnabled)
		{
			b.onEnabled = true;
			b.EngineEnable();
			if (b is MonoBehaviour m)
				Send(m, "OnEnable");
		}
	}
	internal static void Sleep(Component c)
	{
		if (c is Behaviour b && b.onEnabled)
		{
			b.onEnabled = false;
			b.EngineDisable();
			if (b is MonoBehaviour m)
				Send(m, "OnDisable");
		}
	}
	internal static void ActiveChanged(GameObject g, bool was)
	{
		if (g.live && !was && g.activeInHierarchy)
			Activate(g);
		else if (g.live && was && !g.activeInHierarchy)
			Deactivate(g);
	}
	static void Activate(GameObject g)
	{
		foreach (Component c in g.comps.ToArray())
		{
			if (!g.activeInHierarchy)
				return;
			if (!c.destroyed)
				Wake(c);
		}
		foreach (Transform k in g.tr.kids.ToArray())
		{
			if (g.activeInHierarchy && k.go.activeSelf)
				Activate(k.go);
		}
	}
	// OnDisable, and the object's coroutines end.
	static void Deactivate(GameObject g)
	{
		Array.ForEach(g.comps.ToArray(), Sleep);
		Stop(co => co.owner.go == g);
		foreach (Transform k in g.tr.kids.ToArray())
		{
			if (k.go.activeSelf)
				Deactivate(k.go);
		}
	}

	static bool IsAsset(Object o) => (o as GameObject ?? (o as Component)?.gameObject)?.asset == true;
	internal static void Destroy(Object o, float t)
	{
		if (IsAsset(o))
			Debug.LogError("Destroying assets is not permitted to avoid data loss.");
		else if (!Object.IsNull(o))
			doomed.Add((o, time + t));
	}
	internal static void DestroyNow(Object o, bool checkAsset)
	{
		if (checkAsset && IsAsset(o))
			Debug.LogError("Destroying assets is not permitted to avoid data loss.");
		else if (Object.IsNull(o))
		{
		}
		else if (o is GameObject g)
		{
			if (g.live && g.activeInHierarchy)
				Deactivate(g);
			Kill(g);
			g.tr.parentT?.kids.Remove(g.tr);
		}
		else if (o is Transform)
			Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
		else if (o is Component c)
		{
			if (c.go.live && c.go.activeInHierarchy)
				Sleep(c);
			End(c);
			c.go.comps.Remove(c);
			c.destroyed = true;
		}
		else
			o.destroyed = true;
	}
	// OnDestroy for a component that woke; its coroutines and Invokes end.
	static void End(Component c)
	{
		if (c is MonoBehaviour mb)
		{
			Stop(co => co.owner == mb);
			invokes.RemoveAll(i => i.mb == mb);
			if (mb.awoken)
				Send(mb, "OnDestroy");
			behaviours.Remove(mb);
		}
	}
	static void Kill(GameObject g)
	{
		Array.ForEach(g.comps.ToArray(), End);
		Array.ForEach(g.tr.kids.ToArray(), k => Kill(k.go));
		g.comps.ForEach(c => c.destroyed = true);
		g.destroyed = true;
		objects.Remove(g);
	}

	internal static bool CanRun(MonoBehaviour b) => !b.destroyed && b.go.live && b.go.activeInHierarchy;
	internal static bool Runs(MonoBehaviour b) => b.awoken && b.enabled && CanRun(b);

	// A message is looked up by name from the most derived class up, private ones too.
	internal static MethodInfo Find(Type type, string name, int args)
	{
		if (!methods.TryGetValue((type, name, args), out MethodInfo found))
		{
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
					m => m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition);
			}
			methods[(type, name, args)] = found;
		}
		return found;
	}
	internal static object Send(MonoBehaviour mb, string name)
	{
		MethodInfo m = Find(mb.GetType(), name, 0);
		return m == null ? null : Call(mb, m, null);
	}
	// As in Unity, an exception in a script is logged (Host.Log, "error: ...") and the frame goes on.
	internal static object Call(object target, MethodInfo m, object[] args)
	{
		try
		{
			return m.Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			Fault(e.InnerException ?? e, m.DeclaringType.Name + "." + m.Name);
			return null;
		}
	}
	static void Fault(Exception e, string where)
	{
		Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ") " + e.StackTrace?.Split('\n')[0].Trim());
	}

	// Runs a coroutine to its next yield; a yielded IEnumerator runs nested at once.
	internal static void Advance(Coroutine co)
	{
		while (!co.done)
		{
			IEnumerator top = co.stack.Peek();
			bool more;
			try
			{
				more = top.MoveNext();
			}
			catch (Exception e)
			{
				co.done = true;
				Fault(e, co.owner.GetType().Name + " coroutine");
				return;
			}
			if (co.done)
				return;
			if (!more)
			{
				co.stack.Pop();
				co.done = co.stack.Count == 0;
				// Whoever yielded this coroutine goes on at once.
				if (co.done)
					routines.FindAll(r => r.wait == co && !r.done).ForEach(Advance);
				continue;
			}
			if (top.Current is IEnumerator nested)
			{
				co.stack.Push(nested);
				continue;
			}
			co.wait = top.Current;
			co.frame = frame;
			co.until = top.Current is WaitForSeconds w ? time + w.seconds : 0;
			return;
		}
	}
	// Not before the next frame; WaitForSeconds in scaled time; a yielded Coroutine when it ends.
	static bool Ready(Coroutine co) => co.wait is Coroutine c ? c.done : frame > co.frame && time + Eps >= co.until;
	internal static void Stop(Predicate<Coroutine> which) => routines.ForEach(co => co.done |= which(co));

	static void Each(MonoBehaviour[] snap, string message)
	{
		foreach (MonoBehaviour b in snap)
		{
			if (b.started && Runs(b))
				Send(b, message);
		}
	}

	internal static void Step()
	{
		frame++;
		deltaTime = Host.FrameTime * timeScale;
		time += deltaTime;
		unscaledTime += Host.FrameTime;
		MonoBehaviour[] snap = behaviours.ToArray();
		foreach (MonoBehaviour b in snap)
		{
			if (!b.started && Runs(b))
			{
				b.started = true;
				if (Send(b, "Start") is IEnumerator e)
					b.StartCoroutine(e);
			}
		}
		// Fixed steps follow scaled time: one a frame at timeScale 1, none while it is 0.
		for (fixedAcc += deltaTime; fixedAcc + Eps >= Host.FrameTime; fixedAcc -= Host.FrameTime)
		{
			// Only Time.deltaTime reads inFixed, so Time.time inside FixedUpdate is still the
			// frame's time, while Unity returns Time.fixedTime there.
			inFixed = true;
			Each(snap, "FixedUpdate");
			inFixed = false;
		}
		Each(snap, "Update");
		foreach (Coroutine co in routines.ToArray())
		{
			if (!co.done && Ready(co))
				Advance(co);
		}
		routines.RemoveAll(c => c.done);
		foreach (Inv iv in invokes.ToArray())
		{
			if (iv.frame < frame && time + Eps >= iv.due && invokes.Remove(iv))
			{
				MethodInfo m = Find(iv.mb.GetType(), iv.name, 0);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + iv.mb.GetType().Name + "." + iv.name + " couldn't be called.");
				else
					Call(iv.mb, m, null);
			}
		}
		Each(snap, "LateUpdate");
		// OnGUI runs once a frame here, while Unity calls it at least twice a frame (layout and
		// repaint) and again for each input event.
		Each(snap, "OnGUI");
		EndOfFrame();
		Input.EndFrame();
	}

	// A loaded scene replaces the roots that are not DontDestroyOnLoad; then the due Destroys.
	static void EndOfFrame()
	{
		if (sceneLoad)
		{
			sceneLoad = false;
			objects.FindAll(g => g.tr.parentT == null && !g.ddol).ForEach(g => DestroyNow(g, false));
		}
		for (List<(Object, double)> due; (due = doomed.FindAll(d => d.due <= time + Eps)).Count > 0;)
		{
			doomed.RemoveAll(d => d.due <= time + Eps);
			due.ForEach(d => DestroyNow(d.Item1, false));
		}
	}

	internal static void Reset()
	{
		objects.FindAll(g => g.tr.parentT == null).ForEach(g => DestroyNow(g, false));
		objects.Clear();
		behaviours.Clear();
		routines.Clear();
		invokes.Clear();
		doomed.Clear();
		registry.Clear();
		assetDepth = frame = 0;
		inFixed = sceneLoad = false;
		time = unscaledTime = fixedAcc = 0;
		deltaTime = Host.FrameTime;
		timeScale = 1f;
	}
}
