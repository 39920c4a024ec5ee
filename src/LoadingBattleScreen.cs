/*
 * Loading screen whose action starts the match, passing 0.1f to StartGame.
 */
using UnityEngine;

public class LoadingBattleScreen : UFEScreen {
    public virtual void StartBattle () {
        UFE.StartGame(0.1f);
    }
}
