// Stand-in for the Unity engine (UnityEngine.Events: UnityEvent, UnityAction, persistent calls), written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);

// What the inspector stores for one call: target, method, and the fixed argument if there is one.
[Serializable]
public class PersistentCall
{
	[SerializeField] internal Object m_Target, m_Object;
	[SerializeField] internal string m_Method, m_Value;
	[SerializeField] internal int m_Kind;

	// Kinds: 0 the event's own argument, 1 Object, 2 int, 3 float, 4 string, 5 bool.
	internal object Argument => m_Kind switch
	{
		1 => m_Object, 2 => int.Parse(m_Value), 3 => float.Parse(m_Value, CultureInfo.InvariantCulture), 4 => m_Value, 5 => bool.Parse(m_Value), _ => null
	};
}

[Serializable]
public abstract class UnityEventBase
{
	[SerializeField] internal List<PersistentCall> m_Calls = new();
	[NonSerialized] readonly List<Delegate> listeners = new();

	public int GetPersistentEventCount() => m_Calls.Count;
	public Object GetPersistentTarget(int index) => m_Calls[index].m_Target;
	public string GetPersistentMethodName(int index) => m_Calls[index].m_Method;
	public void RemoveAllListeners() => listeners.Clear();
	protected void Add(Delegate d) => listeners.Add(d);
	protected void Remove(Delegate d) => listeners.Remove(d);

	internal void Bind(Object target, string method, bool fixedArg, object arg)
	{
		int kind = !fixedArg ? 0 : arg switch { null or Object => 1, int => 2, float or double => 3, string => 4, bool => 5, _ => -1 };
		if (kind < 0)
			throw new ArgumentException("A bound argument is an int, float, string, bool or Object, not " + arg.GetType());
		m_Calls.Add(new PersistentCall { m_Target = target, m_Method = method, m_Kind = kind, m_Object = arg as Object,
			m_Value = kind > 1 ? System.Convert.ToString(arg is double d ? (float)d : arg, CultureInfo.InvariantCulture) : null });
	}

	// Persistent calls first (skipping destroyed targets), then runtime listeners, as Unity orders them.
	protected void InvokeAll(object[] args)
	{
		try
		{
			foreach (PersistentCall c in m_Calls.ToArray())
			{
				if (c.m_Target != null)
				{
					object[] pass = c.m_Kind == 0 ? args : new[] { c.Argument };
					MethodInfo m = Method(c.m_Target.GetType(), c.m_Method, pass)
						?? throw new MissingMethodException(c.m_Target.GetType().Name, c.m_Method);
					ParameterInfo[] ps = m.GetParameters();
					var actual = new object[ps.Length];
					for (int i = 0; i < ps.Length; i++)
						actual[i] = Convert(i < pass.Length ? pass[i] : null, ps[i].ParameterType);
					m.Invoke(c.m_Target, actual);
				}
			}
			foreach (Delegate d in listeners.ToArray())
				d.DynamicInvoke(args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
		}
	}

	// By name on the target's most derived type, private too: one taking the given arguments, else the
	// one taking none, else one taking a single argument.
	static MethodInfo Method(Type type, string name, object[] args)
	{
		var found = new List<MethodInfo>();
		for (Type t = type; t != null; t = t.BaseType)
		{
			found.AddRange(Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
				m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= Math.Max(1, args.Length)));
		}
		// Unity resolves a persistent call's method from the listener mode and argument type
		// stored with the call. This stub looks the method up by name and argument count on every
		// invoke, with the fallbacks above.
		return found.Find(m => m.GetParameters().Length == args.Length && (args.Length == 0 || args[0] == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
			?? found.Find(m => m.GetParameters().Length == 0) ?? found.Find(m => m.GetParameters().Length == 1);
	}
	static object Convert(object v, Type t)
	{
		if (v == null || t.IsInstanceOfType(v))
			return v == null && t.IsValueType ? Activator.CreateInstance(t) : v;
		return t.IsEnum ? Enum.ToObject(t, v) : System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
	}
}

[Serializable]
public class UnityEvent : UnityEventBase
{
	public void AddListener(UnityAction call) => Add(call);
	public void RemoveListener(UnityAction call) => Remove(call);
	public void Invoke() => InvokeAll(new object[0]);
}

[Serializable]
public class UnityEvent<T0> : UnityEventBase
{
	public void AddListener(UnityAction<T0> call) => Add(call);
	public void RemoveListener(UnityAction<T0> call) => Remove(call);
	public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 });
}
