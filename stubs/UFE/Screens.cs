// Stands in for the fighting-engine asset's screens and battle GUI, written for this project from
// how its scripts call them: show/hide hooks, per-frame hook, option choice, the keyboard menu
// (Escape cancels), the battle GUI with player 1's gauge meter, and a player's controller.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UFEScreen : MonoBehaviour
{
	// The option the menu cursor is on.
	public GameObject highlightedOption;

	public virtual void OnShow() { }
	public virtual void OnHide() { }
	public virtual void DoFixedUpdate() { }
	public virtual void SelectOption(int option, int player) { }

	protected virtual void FixedUpdate()
	{
		DoFixedUpdate();
	}

	public GameObject FindFirstSelectable()
	{
		foreach (Selectable s in GetComponentsInChildren<Selectable>())
		{
			if (s.interactable) return s.gameObject;
		}
		return null;
	}

	public void HighlightOption(GameObject option)
	{
		highlightedOption = option;
		if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(option);
	}

	public void DefaultNavigationSystem(AudioClip moveCursorSound, AudioClip selectSound, AudioClip cancelSound, Action cancelAction)
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			UFE.PlaySound(cancelSound);
			if (cancelAction != null) cancelAction();
		}
	}
}

public class VersusModeScreen : UFEScreen
{
	public virtual void GoToMainMenu()
	{
		UFE.StartMainMenuScreen();
	}
}

public class BattleGUI : UFEScreen
{
	public static BattleGUI Share;

	protected virtual void Awake()
	{
		Share = this;
	}

	// Removes the battle GUI object and all it holds.
	public void DestroyAll()
	{
		Destroy(gameObject);
	}
}

public class DefaultBattleGUI : BattleGUI
{
	[Serializable]
	public class PlayerGUI
	{
		public Image gaugeMeter;
	}

	public static new DefaultBattleGUI Share;
	public GameObject Camera;
	public PlayerGUI player1GUI = new PlayerGUI();
	public int starsAcheived;

	protected override void Awake()
	{
		base.Awake();
		Share = this;
		if (player1GUI.gaugeMeter == null)
		{
			GameObject meter = new GameObject("Player1Gauge");
			meter.transform.SetParent(transform, false);
			player1GUI.gaugeMeter = meter.AddComponent<Image>();
		}
	}

	// The gauge meter shows player 1's gauge points.
	void Update()
	{
		UFE3D.CharacterInfo p1 = UFE.config.player1Character;
		if (p1 != null && p1.maxGaugePoints > 0)
		{
			player1GUI.gaugeMeter.fillAmount = Mathf.Clamp01(p1.currentGaugePoints / p1.maxGaugePoints);
		}
	}
}

// A player's input source; online, the screens send their choices through it.
public class UFEController : MonoBehaviour
{
	public int player;

	public void RequestOptionSelection(int option)
	{
		UFEScreen screen = UFEHost.Current != null ? UFEHost.Current.GetComponent<UFEScreen>() : null;
		if (screen != null) screen.SelectOption(option, player);
	}
}
