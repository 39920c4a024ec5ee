using UnityEngine;

/// <summary>
/// The bridge between the game's menus and the fighting engine: it puts the chosen fighters into
/// the engine, starts the fight, and keeps who won once the engine ends the game.
/// </summary>
public class UFEBridgeScript : MonoBehaviour
{
    public enum MenuState
    {
        MAIN_MENU,
        MAP_MENU
    }

    public static MenuState state;
    public static UFEBridgeScript instance;

    public GameObject HeaderMenu;
    // Indices into UFE.config.characters; the player's fighters sit 16 above them.
    public int enemyIndex = 1;
    public int enemy2Index = 8;
    public string enemyName;
    public string winnerName;
    public string looserName;
    // "me" when the local fighter won the last game.
    public string Category;

    bool cameraSaved;
    Vector3 cameraPosition;
    Quaternion cameraRotation;
    float cameraFieldOfView;
    float cameraNearClipPlane;

    void Awake()
    {
        instance = this;
        SaveCamera();
    }

    void OnEnable()
    {
        UFE.OnGameEnds += OnGameEnds;
    }

    void OnDisable()
    {
        UFE.OnGameEnds -= OnGameEnds;
    }

    void OnGameEnds(ControlsScript winner, ControlsScript loser)
    {
        bool playerWon = winner.playerNum == UFE.GetLocalPlayer();
        Category = playerWon ? "me" : "enemy";
        winnerName = playerWon ? GameConstants.getPlayerName() : enemyName;
        looserName = playerWon ? enemyName : GameConstants.getPlayerName();
    }

    // Same selection as PauseScreen.RestartGame.
    public void selectMyPlayer()
    {
        GameConstants.playerLife = GameConstants.getHealth(GameConstants.getCurrentPlayer());
        UFE.SetPlayer1(UFE.config.characters[GameConstants.getCurrentPlayer()]);
    }

    public void selectEnemy()
    {
        enemyName = UFE.config.characters[enemyIndex].characterName;
        UFE.SetPlayer2(UFE.config.characters[enemyIndex]);
    }

    public void fightMenuCalled()
    {
        UFE.StartLoadingBattleScreen();
    }

    public void GoToKnockoutModeScreen()
    {
        UFE.gameMode = GameMode.KnockoutMode;
        Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
    }

    // Called from over a finished fight: the engine's main menu screen ends the fight and takes
    // the place of the after-battle screen.
    public void mainMenuCalled()
    {
        UFE.StartMainMenuScreen();
    }

    /// <summary>
    /// Puts the main camera back as it was when the game started; the fight moves it and narrows
    /// its view.
    /// </summary>
    public void setCameraToInitialPosition()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return;
        }
        if (!cameraSaved)
        {
            SaveCamera();
            return;
        }
        cam.transform.position = cameraPosition;
        cam.transform.rotation = cameraRotation;
        cam.fieldOfView = cameraFieldOfView;
        cam.nearClipPlane = cameraNearClipPlane;
    }

    void SaveCamera()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return;
        }
        cameraPosition = cam.transform.position;
        cameraRotation = cam.transform.rotation;
        cameraFieldOfView = cam.fieldOfView;
        cameraNearClipPlane = cam.nearClipPlane;
        cameraSaved = true;
    }
}
