/*
 * Story screen that runs its assigned next-screen callback, if one is set.
 */
using UnityEngine;

public class StoryModeScreen : UFEScreen {
	public System.Action nextScreenAction { get; set; }
    public virtual void GoToNextScreen () {
		if(nextScreenAction != null) {
			nextScreenAction();	
		}
    }
}
