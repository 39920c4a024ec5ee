// Stand-in for the Unity engine (built-in components and assets: Animator, audio, Camera, materials, renderers,
// colliders, GUILayout), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class ScriptableObject : Object
{
	public static T CreateInstance<T>() where T : ScriptableObject => (T)Copier.New(typeof(T));
}

public class RuntimeAnimatorController : Object
{
}

public abstract class StateMachineBehaviour : ScriptableObject
{
	public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}

public struct AnimatorStateInfo
{
	internal string state;
	public bool IsName(string name) => state != null && (name == state || name == "Base Layer." + state);
}

// Remembers the state it was told to play and its parameters; it animates nothing.
public class Animator : Behaviour
{
	[SerializeField] RuntimeAnimatorController m_Controller;
	[SerializeField] bool m_ApplyRootMotion;
	readonly Dictionary<string, object> parameters = new();
	string state;

	public RuntimeAnimatorController runtimeAnimatorController { get => m_Controller; set => m_Controller = value; }
	public bool applyRootMotion { get => m_ApplyRootMotion; set => m_ApplyRootMotion = value; }
	public void Play(string stateName)
	{
		if (m_Controller == null)
		{
			Debug.LogWarning("Animator is not playing an AnimatorController");
			return;
		}
		state = stateName;
	}
	public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
	public void SetFloat(string name, float value) => parameters[name] = value;
	public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
}

public class AudioClip : Object
{
}

// Remembers what it was told to play: clip and isPlaying (from Play or PlayOneShot until Stop).
public class AudioSource : Behaviour
{
	[SerializeField] AudioClip m_Clip;
	[SerializeField] float m_Volume = 1f;
	public bool loop, mute;
	bool playing;

	public AudioClip clip { get => m_Clip; set => m_Clip = value; }
	public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
	public bool isPlaying => playing;
	public void Play() => playing = isActiveAndEnabled && m_Clip != null;
	public void Stop() => playing = false;
	public void PlayOneShot(AudioClip clip) => playing |= isActiveAndEnabled && clip != null;
	internal override void EngineDisable() => playing = false;
}

public class Camera : Behaviour
{
	public float fieldOfView = 60f, nearClipPlane = 0.3f;

	// The first live, active, enabled camera on an object tagged MainCamera.
	public static Camera main => Eng.AllLive().Find(g => g.activeInHierarchy && g.CompareTag("MainCamera") && g.GetComponent<Camera>()?.enabled == true)
		?.GetComponent<Camera>();

	// Into camera space (z along the view), then the perspective projection onto Screen's pixels.
	public Vector3 WorldToScreenPoint(Vector3 position)
	{
		Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
		float h = c.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * Screen.width / Screen.height;
		return new Vector3(Screen.width * 0.5f * (1f + c.x / w), Screen.height * 0.5f * (1f + c.y / h), c.z);
	}
}

public class Texture : Object
{
}

public class Sprite : Object
{
}

public class Material : Object
{
	public Texture mainTexture;
	public Color color = Color.white;

	public Material() { }
	public Material(Material source)
	{
		name = source.name;
		mainTexture = source.mainTexture;
		color = source.color;
	}
}

public class Renderer : Component
{
	public bool enabled = true;
	public Material sharedMaterial;
	bool instanced;

	// Unity gives the renderer its own copy of the material on first access.
	public Material material
	{
		get
		{
			if (!instanced && sharedMaterial != null)
				sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
			instanced = true;
			return sharedMaterial;
		}
		set
		{
			sharedMaterial = value;
			instanced = true;
		}
	}
}

public class Collider : Component
{
	public bool enabled = true;
}

public class Collision
{
	public GameObject gameObject;
}

public sealed class GUILayoutOption
{
}

// Immediate-mode GUI draws nothing here; a button is pressed only when the host clicks its text.
public static class GUILayout
{
	public static void Label(string text, params GUILayoutOption[] options) { }
	public static bool Button(string text, params GUILayoutOption[] options)
	{
		bool pressed = text == Host.Clicked;
		if (pressed)
			Host.Clicked = null;
		return pressed;
	}
	public static void BeginHorizontal(params GUILayoutOption[] options) { }
	public static void EndHorizontal() { }
}
