// Stand-in for the Unity engine (GameObject and Component), written for this project.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public sealed class GameObject : Object
{
	internal readonly List<Component> comps = new();
	internal Transform tr;
	internal bool activeSelfF = true, live, asset, ddol;
	string m_Tag = "Untagged";
	public int layer;

	public GameObject() : this("New Game Object") { }
	public GameObject(string name) : this(name, null) { }
	public GameObject(string name, params Type[] components)
	{
		this.name = name;
		tr = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
		tr.go = this;
		comps.Add(tr);
		Eng.Born(this);
		foreach (Type t in components ?? Type.EmptyTypes)
			AddComponent(t);
	}
	internal GameObject(bool building) { }

	public Transform transform => tr;
	public GameObject gameObject => this;
	/// <summary>
	/// Any string is accepted here and null becomes "Untagged"; Unity throws for a tag that is not
	/// defined in the project's tag list.
	/// </summary>
	public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
	public bool CompareTag(string tag) => m_Tag == tag;
	public bool activeSelf => activeSelfF;
	public bool activeInHierarchy => !destroyed && activeSelfF && (tr.parentT == null || tr.parentT.go.activeInHierarchy);

	public void SetActive(bool value)
	{
		if (activeSelfF != value)
		{
			bool was = activeInHierarchy;
			activeSelfF = value;
			Eng.ActiveChanged(this, was);
		}
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(Type type)
	{
		if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			throw new ArgumentException("AddComponent: " + type + " is not a concrete Component type.");
		if (typeof(Transform).IsAssignableFrom(type))
		{
			if (type == typeof(RectTransform) && !(tr is RectTransform))
				UseRect();
			return tr;
		}
		foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
		{
			if (GetComponent(rc.m_Type0) == null)
				AddComponent(rc.m_Type0);
		}
		var c = (Component)Copier.New(type);
		c.go = this;
		comps.Add(c);
		Eng.Attached(c);
		return c;
	}

	// A UI component turns the object's Transform into a RectTransform, as in Unity.
	void UseRect()
	{
		Transform old = tr;
		tr = new RectTransform { go = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
		tr.parentT = old.parentT;
		if (tr.parentT != null)
			tr.parentT.kids[tr.parentT.kids.IndexOf(old)] = tr;
		tr.kids.AddRange(old.kids);
		tr.kids.ForEach(k => k.parentT = tr);
		comps[comps.IndexOf(old)] = tr;
		old.destroyed = true;
	}

	public T GetComponent<T>()
	{
		T[] all = GetComponents<T>();
		return all.Length > 0 ? all[0] : default;
	}
	public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);
	public Component[] GetComponents(Type type) => comps.FindAll(type.IsInstanceOfType).ToArray();
	public T[] GetComponents<T>()
	{
		var list = new List<T>();
		comps.ForEach(c => { if (c is T t) list.Add(t); });
		return list.ToArray();
	}
	public T GetComponentInChildren<T>(bool includeInactive = false)
	{
		T[] all = GetComponentsInChildren<T>(includeInactive);
		return all.Length > 0 ? all[0] : default;
	}
	public T[] GetComponentsInChildren<T>(bool includeInactive = false)
	{
		var list = new List<T>();
		foreach (GameObject g in Eng.Tree(this))
		{
			if (includeInactive || g.activeInHierarchy)
				list.AddRange(g.GetComponents<T>());
		}
		return list.ToArray();
	}
	public T GetComponentInParent<T>(bool includeInactive = false)
	{
		for (Transform t = tr; t != null; t = t.parentT)
		{
			T[] c = includeInactive || t.go.activeInHierarchy ? t.go.GetComponents<T>() : new T[0];
			if (c.Length > 0)
				return c[0];
		}
		return default;
	}

	public void SendMessage(string methodName) => SendMessage(methodName, null);
	// To every script on the object that has the method (with or without the value); an error if none has.
	public void SendMessage(string methodName, object value)
	{
		bool any = false;
		foreach (Component c in comps.ToArray())
		{
			int n = value != null ? 1 : 0;
			MethodInfo m = c is MonoBehaviour && !c.destroyed ? Eng.Find(c.GetType(), methodName, n) ?? Eng.Find(c.GetType(), methodName, 1 - n) : null;
			if (m != null)
			{
				any = true;
				Eng.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
		if (!any)
			Debug.LogError("SendMessage " + methodName + " has no receiver!");
	}

	// By name, or by a path of names ("a/b/c", "/root/child"); live, active objects only.
	public static GameObject Find(string name)
	{
		string[] path = name.Split('/');
		foreach (GameObject g in Eng.AllLive())
		{
			Transform t = g.tr;
			int i = path.Length - 1;
			for (; i >= 0 && t != null && path[i] == t.name; i--)
				t = t.parentT;
			if (g.activeInHierarchy && (i < 0 || i == 0 && path[0] == "" && t == null))
				return g;
		}
		return null;
	}
	public static GameObject FindGameObjectWithTag(string tag)
	{
		GameObject[] all = FindGameObjectsWithTag(tag);
		return all.Length > 0 ? all[0] : null;
	}
	/// <summary>
	/// A tag that no object carries gives an empty array here, whether or not the tag is defined;
	/// Unity throws for a tag that is not defined.
	/// </summary>
	public static GameObject[] FindGameObjectsWithTag(string tag) => Eng.AllLive().FindAll(g => g.activeInHierarchy && g.m_Tag == tag).ToArray();
}

public class Component : Object
{
	internal GameObject go;

	public GameObject gameObject => go;
	public Transform transform => go?.transform;
	public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; } }
	public string tag { get => go.tag; set => go.tag = value; }
	public bool CompareTag(string tag) => go.CompareTag(tag);
	public T GetComponent<T>() => go.GetComponent<T>();
	public Component GetComponent(Type type) => go.GetComponent(type);
	public T[] GetComponents<T>() => go.GetComponents<T>();
	public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
}
