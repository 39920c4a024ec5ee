// Stand-in for the Unity engine (UI: canvas, graphics, mesh effects, selectables), written for this project.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public int sortingOrder;
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite;
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
		public Vector2 uv0;
	}

	// The vertices and triangles of a graphic's mesh while it is built.
	public class VertexHelper
	{
		readonly List<UIVertex> verts = new();
		readonly List<int> indices = new();

		public int currentVertCount => verts.Count;
		public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = verts[i];
		public void SetUIVertex(UIVertex vertex, int i) => verts[i] = vertex;
		public void AddVert(UIVertex v) => verts.Add(v);
		public void AddVert(Vector3 position, Color32 color, Vector2 uv0) => verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 });
		public void AddTriangle(int idx0, int idx1, int idx2) => indices.AddRange(new[] { idx0, idx1, idx2 });
		// One vertex per triangle corner, in index order.
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			indices.ForEach(i => stream.Add(verts[i]));
		}
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
	}

	/// <summary>
	/// This stub only holds onClick; Unity's Button also invokes it itself on pointer clicks and
	/// submit events while active and interactable.
	/// </summary>
	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] ButtonClickedEvent m_OnClick = new();
		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		[SerializeField] bool m_IsOn;
		public ToggleEvent onValueChanged = new();

		// A change tells onValueChanged the new value.
		public bool isOn
		{
			get => m_IsOn;
			set
			{
				if (m_IsOn != value)
				{
					m_IsOn = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		[SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new();

		public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
		public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
		// Clamped to the range; a change tells onValueChanged.
		public float value
		{
			get => m_Value;
			set
			{
				float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
				if (v != m_Value)
				{
					m_Value = v;
					m_OnValueChanged.Invoke(v);
				}
			}
		}
	}

	/// <summary>
	/// Here a stored value clamped to 0..1; in Unity the position is read from and written to the
	/// content's place within the viewport, so nothing moves in this stub.
	/// </summary>
	public class ScrollRect : UIBehaviour
	{
		[SerializeField] float m_Horizontal;
		public float horizontalNormalizedPosition { get => m_Horizontal; set => m_Horizontal = Mathf.Clamp01(value); }
	}

	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode
		{
			ConstantPixelSize = 0,
			ScaleWithScreenSize = 1,
			ConstantPhysicalSize = 2
		}

		public ScaleMode uiScaleMode;
		public Vector2 referenceResolution = new Vector2(800f, 600f);
		public float matchWidthOrHeight;
	}
}
