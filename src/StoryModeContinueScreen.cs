/*
 * Continue prompt for story mode: retry the battle or go to game over.
 */
using UnityEngine;

public class StoryModeContinueScreen : UFEScreen {
    public virtual void RepeatBattle () {
        UFE.StartStoryModeBattle();
    }

    public virtual void GoToGameOverScreen () {
        UFE.StartStoryModeGameOverScreen();
    }
}
