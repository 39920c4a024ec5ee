// Stand-in for the Unity engine (Object: fake null, Destroy, Instantiate with deep copy), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
	[NonSerialized] internal bool destroyed;
	string m_Name = "";

	public virtual string name { get => m_Name; set => m_Name = value; }
	public override string ToString() => name + " (" + GetType().FullName + ")";
	public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
	public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

	// A destroyed object equals null and is false, as in Unity.
	internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
	public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => !IsNull(o);

	public static void Destroy(Object obj) => Eng.Destroy(obj, 0f);
	public static void Destroy(Object obj, float t) => Eng.Destroy(obj, t);
	public static void DestroyImmediate(Object obj) => Eng.DestroyNow(obj, true);
	public static void DontDestroyOnLoad(Object target)
	{
		GameObject g = target as GameObject ?? (target as Component)?.gameObject;
		if (g != null && g.transform.parent != null)
			Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
		else if (g != null)
			g.ddol = true;
	}
	/// <summary>
	/// Returns the first match in creation order, depth first; Unity doesn't fix which match it
	/// returns, so code that relies on this order may find another object under Unity.
	/// </summary>
	public static T FindObjectOfType<T>() where T : Object
	{
		foreach (GameObject g in Eng.AllLive())
		{
			T c = g.activeInHierarchy ? g.GetComponent<T>() : null;
			if (c != null && (!(c is Behaviour b) || b.enabled))
				return c;
		}
		return null;
	}

	public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
	public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position, rotation);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		=> (T)Clone(original, parent, position, rotation);

	static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
	{
		if (IsNull(original))
			throw new ArgumentException("The Object you want to instantiate is null.");
		var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		GameObject src = original as GameObject ?? (original as Component)?.gameObject;
		if (src == null)
		{
			var o = (Object)Copier.New(original.GetType());
			Copier.CopyFields(original, o, map, 0);
			o.name = original.name + "(Clone)";
			return o;
		}
		GameObject root = Build(src, map);
		foreach (KeyValuePair<object, object> p in map)
		{
			if (p.Key is Component)
				Copier.CopyFields(p.Key, p.Value, map, 0);
		}
		root.name = src.name + "(Clone)";
		Transform t = root.transform;
		if (src.transform.parent != null)
		{
			t.position = src.transform.position;
			t.rotation = src.transform.rotation;
			t.localScale = src.transform.lossyScale;
		}
		t.Attach(parent, pos.HasValue);
		if (pos.HasValue)
		{
			t.position = pos.Value;
			t.rotation = rot.Value;
		}
		Eng.Bring(root);
		return original is GameObject ? root : (Object)map[original];
	}

	// The bare copy of a tree: objects, components (fields come next) and structure.
	static GameObject Build(GameObject src, Dictionary<object, object> map)
	{
		var g = new GameObject(true) { name = src.name, tag = src.tag, layer = src.layer, activeSelfF = src.activeSelfF };
		map[src] = g;
		foreach (Component c in src.comps)
		{
			var n = (Component)Copier.New(c.GetType());
			n.go = g;
			g.comps.Add(n);
			map[c] = n;
		}
		g.tr = (Transform)map[src.transform];
		foreach (Transform k in src.transform.kids)
		{
			GameObject kc = Build(k.gameObject, map);
			kc.tr.parentT = g.tr;
			g.tr.kids.Add(kc.tr);
		}
		return g;
	}
}

// Copies what Unity serializes: public or [SerializeField] fields of serializable types; references
// to objects inside the copied tree point at their copies.
static class Copier
{
	static readonly Dictionary<Type, List<FieldInfo>> fields = new();

	internal static object New(Type t)
	{
		try
		{
			return Activator.CreateInstance(t, true);
		}
		catch (MissingMethodException)
		{
			return RuntimeHelpers.GetUninitializedObject(t);
		}
	}

	static List<FieldInfo> Fields(Type type)
	{
		if (!fields.TryGetValue(type, out List<FieldInfo> list))
		{
			list = new List<FieldInfo>();
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
						&& Serializable(f.FieldType, false))
					{
						list.Add(f);
					}
				}
			}
			fields[type] = list;
		}
		return list;
	}

	static bool Serializable(Type t, bool inner)
	{
		if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			return true;
		if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			return !inner && (!t.IsArray || t.GetArrayRank() == 1) && Serializable(t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0], true);
		return !(t.Namespace ?? "").StartsWith("System") && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t)
			&& t.IsDefined(typeof(SerializableAttribute), false);
	}

	internal static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
	{
		foreach (FieldInfo f in Fields(src.GetType()))
			f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
	}

	static object Copy(object v, Type type, Dictionary<object, object> map, int depth)
	{
		if (v == null)
		{
			// Unity's serializer leaves no array, list or plain serializable class null.
			if (type == typeof(string) || typeof(Object).IsAssignableFrom(type) || depth > 7)
				return null;
			v = type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : New(type);
		}
		if (v is Object o)
			return map.TryGetValue(o, out object m) ? m : o;
		Type t = v.GetType();
		if (t.IsValueType || v is string)
			return v;
		if (v is Array a)
		{
			Array r = Array.CreateInstance(t.GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++)
				r.SetValue(Copy(a.GetValue(i), t.GetElementType(), map, depth + 1), i);
			return r;
		}
		if (v is IList l)
		{
			var r = (IList)New(t);
			foreach (object e in l)
				r.Add(Copy(e, t.GetGenericArguments()[0], map, depth + 1));
			return r;
		}
		object n = New(t);
		CopyFields(v, n, map, depth + 1);
		return n;
	}
}
