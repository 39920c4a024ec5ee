// Stand-in for the Unity engine (Transform and RectTransform: hierarchy and space math), written for this project.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
	[SerializeField] Vector3 m_LocalPosition;
	[SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
	[SerializeField] Vector3 m_LocalScale = Vector3.one;
	internal Transform parentT;
	internal readonly List<Transform> kids = new();

	internal Transform() { }

	public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
	public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value.normalized; }
	public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
	public Vector3 position
	{
		get => parentT != null ? parentT.TransformPoint(m_LocalPosition) : m_LocalPosition;
		set => m_LocalPosition = parentT != null ? parentT.InverseTransformPoint(value) : value;
	}
	public Quaternion rotation
	{
		get => parentT != null ? parentT.rotation * m_LocalRotation : m_LocalRotation;
		set => localRotation = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value;
	}
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public Vector3 lossyScale => parentT != null ? Vector3.Scale(parentT.lossyScale, m_LocalScale) : m_LocalScale;
	public Vector3 forward => rotation * Vector3.forward;

	// Local to world through each parent's position, rotation and scale, and back.
	public Vector3 TransformPoint(Vector3 p)
	{
		Vector3 q = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
		return parentT != null ? parentT.TransformPoint(q) : q;
	}
	public Vector3 InverseTransformPoint(Vector3 p)
	{
		Vector3 q = Quaternion.Inverse(m_LocalRotation) * ((parentT != null ? parentT.InverseTransformPoint(p) : p) - m_LocalPosition);
		return Div(q, m_LocalScale);
	}
	static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x != 0 ? a.x / b.x : 0, b.y != 0 ? a.y / b.y : 0, b.z != 0 ? a.z / b.z : 0);

	public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
	public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
	public void LookAt(Vector3 worldPosition, Vector3 worldUp)
	{
		if (worldPosition != position)
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
	}

	public Transform parent { get => parentT; set => SetParent(value, true); }
	public void SetParent(Transform p) => SetParent(p, true);
	public void SetParent(Transform p, bool worldPositionStays)
	{
		for (Transform t = p; t != null; t = t.parentT)
		{
			if (t == this)
			{
				Debug.LogError("A transform cannot be the child of itself or of its own children.");
				return;
			}
		}
		if (!ReferenceEquals(p, parentT))
		{
			bool was = go.activeInHierarchy;
			Attach(p, worldPositionStays);
			Eng.ActiveChanged(go, was);
		}
	}
	internal void Attach(Transform p, bool stays)
	{
		Vector3 wp = position, ws = lossyScale;
		Quaternion wr = rotation;
		parentT?.kids.Remove(this);
		parentT = p;
		p?.kids.Add(this);
		if (stays)
		{
			position = wp;
			rotation = wr;
			m_LocalScale = p != null ? Div(ws, p.lossyScale) : ws;
		}
	}

	public Transform root => parentT != null ? parentT.root : this;
	public int childCount => kids.Count;
	public Transform GetChild(int index) => kids[index];
	// A child by name, or by a path of names below this one; inactive ones too.
	public Transform Find(string path)
	{
		Transform t = this;
		foreach (string part in path.Split('/'))
			t = t?.kids.Find(k => k.name == part);
		return t;
	}
	/// <summary>
	/// A transform without a parent keeps its place in this stub, whereas Unity's SetSiblingIndex
	/// reorders it among the scene's root objects.
	/// </summary>
	public void SetSiblingIndex(int index)
	{
		List<Transform> s = parentT?.kids;
		if (s != null)
		{
			s.Remove(this);
			s.Insert(Mathf.Clamp(index, 0, s.Count), this);
		}
	}
	public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
}

public sealed class RectTransform : Transform
{
	[SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
	[SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f), m_Pivot = new Vector2(0.5f, 0.5f);

	internal RectTransform() { }

	public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
	public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
	public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
	public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }

	// The anchors' share of the parent's size plus sizeDelta, placed around the pivot.
	public Rect rect
	{
		get
		{
			Vector2 s = m_SizeDelta, p = parentT is RectTransform r ? r.rect.size : Vector2.zero;
			s += new Vector2(p.x * (m_AnchorMax.x - m_AnchorMin.x), p.y * (m_AnchorMax.y - m_AnchorMin.y));
			return new Rect(-m_Pivot.x * s.x, -m_Pivot.y * s.y, s.x, s.y);
		}
	}
}
