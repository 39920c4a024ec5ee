/*
 * Runs the versus menu screen. Each fixed update applies the default navigation, with cancel going
 * to GoToMainMenu. On show it highlights the first selectable option and stops sounds at once if
 * asked. It then plays the music and load sound after delayBeforePlayingMusic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DefaultVersusModeScreen : VersusModeScreen {


    #region editor public variables

    public AudioClip onLoadSound;
    public AudioClip music;
    public AudioClip selectSound;
    public AudioClip cancelSound;
    public AudioClip moveCursorSound;
    public bool stopPreviousSoundEffectsOnLoad;
    public float delayBeforePlayingMusic = 0.1f;

    #endregion


    #region event methods

    public override void DoFixedUpdate() {
        base.DoFixedUpdate();
        this.DefaultNavigationSystem(moveCursorSound, selectSound, cancelSound, GoToMainMenu);
    }

    public override void OnShow() {
        base.OnShow();
        this.HighlightOption(this.FindFirstSelectable());
        if (music != null) UFE.DelayLocalAction(delegate() { UFE.PlayMusic(music); }, delayBeforePlayingMusic);
        if (stopPreviousSoundEffectsOnLoad) UFE.StopSounds();
        if (onLoadSound != null) UFE.DelayLocalAction(delegate() { UFE.PlaySound(onLoadSound); }, delayBeforePlayingMusic);
    }

    #endregion
}
