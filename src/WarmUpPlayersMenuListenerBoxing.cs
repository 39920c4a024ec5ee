/*
 * Plays the pre-fight boxing entrance. Awake places the shared stage, and Start hides the
 * fighters, picks one of three texture sets and starts a timed coroutine chain. Delay flies Cam1
 * through the tunnel, WarmupPlayer1Button walks the player and partner up the ramp and poses them,
 * and WarmupPlayer2 does the same for the opponent pair before StartGame is invoked. The
 * coroutines only set targets and the check and Upercheck flags; FixedUpdate reads these each
 * physics step to move the active camera, aim it and walk the current pair. StartGame hands off to
 * the fight or story screen and destroys this rig and all four fighters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class WarmUpPlayersMenuListenerBoxing : MonoBehaviour {

    /// <summary>
    /// CamPostion, TunnelPosition, MovePoint, PlayerPosition and PlayerPartnerPosition are
    /// reassigned by the coroutines as the camera, look target, camera goal and two walkers that
    /// FixedUpdate drives.
    /// </summary>
    public GameObject player1, Cam1, Cam2, TunnelPosition, CamPostion,
                      MovePoint, PlayerPosition, PlayerPartnerPosition, player2;
    public Transform Player1Position, GroundPosition, Helicopter, Helicopter2, Player2Position, GroundPosition2, PlayerPartnerGroundPosition, OpponentPartnerGroundPosition;
    public GameObject PlayerPartner, EnemyPartner,
                      // Ramp mode
                      PlayerWalkRampFace;


   
    public Text player1Name, player2Name;
    public GameObject playerStage;
    public GameObject DisableObjects, DisableObjects2;

    public float speed = 10.0f;
    /// <summary>
    /// Set in Awake to the most recently woken instance.
    /// </summary>
    public static WarmUpPlayersMenuListenerBoxing Share;
    public Material[] Skyboxes;

    Camera mainCamera;


    /// <summary>
    /// Places and turns the shared stage before Start runs; Delay repeats the same placement.
    /// </summary>
    void Awake()
    {
        Debug.Log("Awake warm up"); 
        Share = this;
        HeaderMenuListener.Share.Stage.SetActive(true);
        HeaderMenuListener.Share.Stage.transform.position = new Vector3(0, 0.3600006f, 0.1099987f);
        HeaderMenuListener.Share.Stage.transform.rotation = Quaternion.Euler(0, 180, 0);
        HeaderMenuListener.Share.StageDisabledObjects.SetActive(true);
       
    }
   

    public GameObject StartTunnelPos, EndTunnelPos, LookAtTunnelPos1, LookAtTunnelPos2,
        movePoint1, movePoint2, movePoint3, movePoint4, movePoint5, movePoint6, movePoint7, movePoint8,
       PlayerFace1, PlayerFace2, PlayerWalk1, PlayerWalk1end,
       PlayerWalkCameraPoint1,
       PlayerWalkCameraPoint2, PlayerWalkFace, PlayerWalkFace1, GroundPositionStand1, Button1, Button2;
    /// <summary>
    /// Of these, FixedUpdate reads only check1, which drives the tunnel fly-through.
    /// </summary>
    public bool check1, check2, check3, check4, check5,
                check6, check7;

    public GameObject PlayerPartnerWalk1;
    public GameObject PlayerPartnerWalk1End;
    public GameObject GroundPositionPartnerStand1;
    /// <summary>
    /// Upercheck1 moves CamPostion toward MovePoint at normal speed, and Upercheck2 at double speed
    /// while also walking the current pair; check1 takes precedence over both, and Upercheck1 over
    /// Upercheck2.
    /// </summary>
    public bool Upercheck1, Upercheck2;

  

    // Use this for initialization
    void Start()
    {
        // Fighters are looked up by tag, so they must already exist when Start runs.
        player1 = GameObject.FindGameObjectWithTag("Player1");
        player2 = GameObject.FindGameObjectWithTag("Player2");

        PlayerPartner = GameObject.FindGameObjectWithTag("PlayerPartner");
        EnemyPartner = GameObject.FindGameObjectWithTag("EnemyPartner");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
       
        Cam2.SetActive(false);
       
        // Both name plates stay hidden until each fighter's own entrance.
        player1Name.gameObject.transform.parent.gameObject.SetActive(false);

        player2Name.gameObject.transform.parent.gameObject.SetActive(false);
       
        UFEBridgeScript.instance.HeaderMenu.SetActive(false);
		BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().Stop ();

       
        // Integer Random.Range excludes 4, so StageNumber is 1, 2 or 3, and each picks a texture
        // set whose first four textures go into the first four materials.
        StageNumber = UnityEngine.Random.Range(1, 4);
        if (StageNumber == 1)
        {
            materialsArray[0].mainTexture = texturesArrayVariation1[0];

            materialsArray[1].mainTexture = texturesArrayVariation1[1];

            materialsArray[2].mainTexture = texturesArrayVariation1[2];

            materialsArray[3].mainTexture = texturesArrayVariation1[3];
        }


        if (StageNumber == 2)
        {
            materialsArray[0].mainTexture = texturesArrayVariation2[0];

            materialsArray[1].mainTexture = texturesArrayVariation2[1];

            materialsArray[2].mainTexture = texturesArrayVariation2[2];

            materialsArray[3].mainTexture = texturesArrayVariation2[3];
        }

        if (StageNumber == 3)
        {
            materialsArray[0].mainTexture = texturesArrayVariation3[0];

            materialsArray[1].mainTexture = texturesArrayVariation3[1];

            materialsArray[2].mainTexture = texturesArrayVariation3[2];

            materialsArray[3].mainTexture = texturesArrayVariation3[3];
        }


        // This handle lets WarmupPlayer2Button stop the running chain; it is later replaced by the
        // handle of WarmupPlayer1Button.
        firstPlayersSkip = StartCoroutine(Delay());
		// The music stopped above restarts with the crowd clip.
		BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().clip = BackgroundMusicController.instance.CrowedSound;
		BackgroundMusicController.instance.play ();

    }

    /// <summary>
    /// Moves the camera through three timed legs (4 s, 4.5 s, then 6 s) before starting the player
    /// entrance.
    /// </summary>
    IEnumerator Delay()
    {

        HeaderMenuListener.Share.Stage.transform.position = new Vector3(0, 0.3600006f, 0.1099987f);
        HeaderMenuListener.Share.Stage.transform.rotation = Quaternion.Euler(0, 180, 0);
        // Parking all four fighters at y -50 keeps them out of view during the fly-through.
        player1.transform.position = new Vector3(0, -50, 0);
        PlayerPartner.transform.position = new Vector3(0, -50, 0);
        EnemyPartner.transform.position = new Vector3(0, -50, 0);

        player2.transform.position = new Vector3(0, -50, 0);
        // On map levels 1 to 3, when getCurrentPlayer() minus 26 equals 1, the whole intro is
        // skipped: StartGame is invoked with no delay and the coroutine ends.
        if(GameConstants.MapLevelNo==1 || GameConstants.MapLevelNo==2 || GameConstants.MapLevelNo == 3)
        {
            if(GameConstants.getCurrentPlayer()-26==1)
            {
                Invoke("StartGame", 0);
                yield break;
            }
        }
        // check1 makes FixedUpdate pull Cam1 toward EndTunnelPos at four times speed; with speed
        // 10 and a 0.02 s fixed step that is 0.8 units per step.
        Cam1.transform.position = StartTunnelPos.transform.position;
        check1 = true;

        //start tunal 
        
        yield return new WaitForSeconds(4f);
        //for bot tunnel
        
        Cam1.transform.position = movePoint3.transform.position;

        // After 4 s Cam1 jumps to movePoint3; with check1 off, Upercheck1 slides it toward
        // movePoint4 while looking at LookAtTunnelPos2.
        check2 = true;
        check1 = false;
        Upercheck1 = true;
        CamPostion = Cam1;
        TunnelPosition = LookAtTunnelPos2;
        MovePoint = movePoint4;
        yield return new WaitForSeconds(4.5f);
        //back to main tunnel

        Cam1.transform.position = movePoint1.transform.position;

        // After 4.5 s the same mode runs from movePoint1 toward movePoint2, looking at
        // LookAtTunnelPos1; after 6 more seconds the player entrance starts and its handle
        // replaces firstPlayersSkip.
        check2 = false;
        check3 = true;
        CamPostion = Cam1;
        TunnelPosition = LookAtTunnelPos1;
        MovePoint = movePoint2;
        yield return new WaitForSeconds(6f);
        //end tunal 
        firstPlayersSkip = StartCoroutine(WarmupPlayer1Button());

        //last point
        yield return new WaitForSeconds(14f);


    }

    /// <summary>
    /// Switches from Cam1 to Cam2, shows the skip button, scales the player pair to 5.2 and places
    /// them at the ramp start, and hides the opponent pair until its turn.
    /// </summary>
    public IEnumerator WarmupPlayer1Button()
    {
        Cam1.SetActive(false);
        check3 = false;
        Button1.SetActive(true);
        player1.transform.localScale = Vector3.one * 5.2f;
        player1.transform.localPosition = new Vector3(0, 0, 0);
        player1.transform.localRotation = Quaternion.Euler(0, 0, 0);
        player1.transform.position = PlayerWalk1.transform.position;
        PlayerPartner.transform.localPosition = new Vector3(0, 0, 0);
        PlayerPartner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        PlayerPartner.transform.position = PlayerPartnerWalk1.transform.position;
        PlayerPartner.transform.localScale = Vector3.one * 5.2f;
        player2.transform.localScale = Vector3.one * 5.2f;
        player2.transform.localRotation = Quaternion.Euler(0, 270, 0);
        EnemyPartner.transform.localScale = Vector3.one * 5.2f;
        EnemyPartner.transform.localRotation = Quaternion.Euler(0, 270, 0);
        player2.gameObject.SetActive(false);
        EnemyPartner.gameObject.SetActive(false);
        player1Name.text = GameConstants.getPlayerName();

        player1Name.gameObject.transform.parent.gameObject.SetActive(true);

        player2Name.gameObject.transform.parent.gameObject.SetActive(false);
        // An Animator is added when missing, then given the controller loaded from Resources by
        // name, so the player and partner can play Entrance and Entrance1.
        Animator anm1 = player1.GetComponent<Animator>();
        if (anm1 == null)
        {
            anm1 = player1.AddComponent<Animator>();

        }
        anm1.runtimeAnimatorController = Resources.Load("MC_ControllerNew") as RuntimeAnimatorController;
        anm1.Play("Entrance");

        
        Animator anm2 = PlayerPartner.GetComponent<Animator>();
        if (anm2 == null)
        {
           
            anm2 = PlayerPartner.AddComponent<Animator>();

        }
        anm2.runtimeAnimatorController = Resources.Load("MC_ControllerNew") as RuntimeAnimatorController;

        anm2.Play("Entrance1");


        Cam2.SetActive(true);
        Cam2.transform.position = PlayerWalkCameraPoint1.transform.position;
        Cam2.transform.localRotation = Quaternion.Euler(-4.770f, 180, 0);

            // Clearing Upercheck1 lets Upercheck2 walk player1 and partner toward the ramp ends
            // while Cam2 heads to PlayerWalkCameraPoint2, aimed at PlayerWalkFace hung 0.15 above
            // PlayerWalkRampFace.
            Upercheck1 = false;
            check6 = true;
        Upercheck2 = true;
        // The spine bone is found now but used only after the walk, as the parent of the face
        // target.
        Transform playerSpine = SearchHierarchyForBone(player1.transform, "mixamorig:Spine");
        PlayerWalkFace.transform.parent = PlayerWalkRampFace.transform;
        PlayerWalkFace.transform.localPosition = new Vector3(0, 0.15f, 0);
        CamPostion = Cam2;
        TunnelPosition = PlayerWalkFace;
        MovePoint = PlayerWalkCameraPoint2;
        PlayerPosition = player1;
        PlayerPartnerPosition = PlayerPartner;

        yield return new WaitForSeconds(6f);
        HeaderMenuListener.Share.StageDisabledObjects.SetActive(false);
        check6 = false;
        Upercheck2 = false;
        // After 6 s each of the pair is parented to its ground point, zeroed there and turned -160
        // degrees.
        player1.transform.parent = GroundPosition;
        player1.transform.localPosition = new Vector3(0, 0, 0);
        player1.transform.localRotation = Quaternion.Euler(0, -160, 0);

        PlayerPartner.transform.parent = PlayerPartnerGroundPosition;
        PlayerPartner.transform.localPosition = new Vector3(0, 0, 0);
        PlayerPartner.transform.localRotation = Quaternion.Euler(0, -160, 0);

        Cam2.transform.position = movePoint5.transform.position;

        // PlayerFace1 rides the spine 0.1 up, so the Upercheck1 camera follows the body while
        // sliding from movePoint5 toward movePoint6.
        PlayerFace1.transform.parent = playerSpine;


        PlayerFace1.transform.localPosition = new Vector3(0, .1f, 0);
        check4 = true;
            Upercheck1 = true;
        CamPostion = Cam2;
        TunnelPosition = PlayerFace1;
        MovePoint = movePoint6;

        anm1.Play("Jump");
        anm2.Play("Jump1");

        // Without the skip button, this waits 14 s before the opponent entrance.
        yield return new WaitForSeconds(14f);

        StartCoroutine(WarmupPlayer2());




    }

    /// <summary>
    /// Stopping the coroutine in firstPlayersSkip keeps its own 14 s wait from starting
    /// WarmupPlayer2 a second time.
    /// </summary>
    public void WarmupPlayer2Button()
    {
        StopCoroutine(firstPlayersSkip);
        StartCoroutine(WarmupPlayer2());
    }
    /// <summary>
    /// Mirrors the player entrance for the opponent pair, reusing the same walk and camera points,
    /// then invokes StartGame after 14 s.
    /// </summary>
    IEnumerator WarmupPlayer2()
    {
        Button1.SetActive(false);
        Button2.SetActive(true);
        // Moving the player pair under the standing points before their local transforms are
        // zeroed puts them there.
        player1.transform.parent = GroundPositionStand1.transform;
        PlayerPartner.transform.parent = GroundPositionPartnerStand1.transform;
        check4 = false;
        Upercheck1 = false;

        // A zero wait still defers the rest until a later frame.
        yield return new WaitForSeconds(0f);
        HeaderMenuListener.Share.StageDisabledObjects.SetActive(true);
        player2.gameObject.SetActive(true);
        EnemyPartner.gameObject.SetActive(true);
        player1Name.gameObject.transform.parent.gameObject.SetActive(false);
        player2Name.gameObject.transform.parent.gameObject.SetActive(true);
        player2Name.text = UFEBridgeScript.instance.enemyName;

        player1.transform.localPosition = new Vector3(0, 0, 0);
        player1.transform.localRotation = Quaternion.Euler(0, 0, 0);

        PlayerPartner.transform.localPosition = new Vector3(0, 0, 0);
        PlayerPartner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        player2.transform.position = PlayerWalk1.transform.position;
        EnemyPartner.transform.position = PlayerPartnerWalk1.transform.position;
        Animator anm2 = player2.GetComponent<Animator>();
        if (anm2 == null)
        {
            anm2 = player2.AddComponent<Animator>();

        }
        anm2.runtimeAnimatorController = Resources.Load("MC_ControllerNew") as RuntimeAnimatorController;
        anm2.Play("Entrance");

        Animator anm3 = EnemyPartner.GetComponent<Animator>();
        if (anm3 == null)
        {
            anm3 = EnemyPartner.AddComponent<Animator>();

        }
        anm3.runtimeAnimatorController = Resources.Load("MC_ControllerNew") as RuntimeAnimatorController;
        anm3.Play("Entrance1");
        Cam2.transform.position = PlayerWalkCameraPoint1.transform.position;
        Cam2.transform.localRotation = Quaternion.Euler(-4.770f, 180, 0);
        Transform opponentSpine = SearchHierarchyForBone(player2.transform, "mixamorig:Spine");
        PlayerWalkFace1.transform.parent = PlayerWalkRampFace.transform;
        PlayerWalkFace1.transform.localPosition = new Vector3(0, 0.15f, 0);
        check7 = true;
        Upercheck2 = true;
        player2.transform.localRotation = Quaternion.Euler(0, 0, 0);
        EnemyPartner.transform.localRotation = Quaternion.Euler(0, 0, 0);
        CamPostion = Cam2;
        TunnelPosition = PlayerWalkFace1;
        MovePoint = PlayerWalkCameraPoint2;
        PlayerPosition = player2;
        PlayerPartnerPosition = EnemyPartner;

        yield return new WaitForSeconds(6f);
        HeaderMenuListener.Share.StageDisabledObjects.SetActive(false);
        check7 = false;
        Upercheck2 = false;
        // Upercheck1 takes over once Upercheck2 is cleared, moving Cam2 from movePoint7 toward
        // movePoint8 while looking at PlayerFace2 on the opponent's spine.
        Upercheck1 = true;
        player2.transform.parent = GroundPosition2;
        player2.transform.localPosition = new Vector3(0, 0, 0);
        player2.transform.localRotation = Quaternion.Euler(0, 90, 0);
        EnemyPartner.transform.parent = OpponentPartnerGroundPosition;
        EnemyPartner.transform.localPosition = new Vector3(0, 0, 0);
        EnemyPartner.transform.localRotation = Quaternion.Euler(0, 90, 0);

        Cam2.transform.position = movePoint7.transform.position;
        PlayerFace2.transform.parent = opponentSpine;

        PlayerFace2.transform.localPosition = new Vector3(0, 0, 0);
        check5 = true;

        CamPostion = Cam2;
        TunnelPosition = PlayerFace2;
        MovePoint = movePoint8;
        //anim animation
        anm2.Play("Jump");
        anm3.Play("Jump1");
        // Invoke fires on this component even after the coroutine has finished.
        Invoke("StartGame", 14f);

    }


    /// <summary>
    /// Tunnel mode uses fixedDeltaTime; the other modes use Time.deltaTime, which Unity reports as
    /// the fixed step inside FixedUpdate, so with speed 10 and 0.02 s Upercheck1 moves 0.2 units
    /// per step and Upercheck2 moves 0.4.
    /// </summary>
    void FixedUpdate()
    {

        if (check1)
        {
            float distanceMove = speed * Time.fixedDeltaTime;

            Cam1.transform.position = Vector3.MoveTowards(Cam1.transform.position
                                                             , EndTunnelPos.transform.position, distanceMove * 4);


        }

        else if (Upercheck1)
        {
            CamPostion.transform.LookAt(TunnelPosition.transform);

            float distanceMove = speed * Time.deltaTime;

            CamPostion.transform.position = Vector3.MoveTowards(CamPostion.transform.position
                                                        , MovePoint.transform.position, distanceMove * 1);
        }

        else if (Upercheck2)
        {
            CamPostion.transform.LookAt(TunnelPosition.transform);

            float distanceMove = speed * Time.deltaTime;

            CamPostion.transform.position = Vector3.MoveTowards(CamPostion.transform.position
                                                        , MovePoint.transform.position, distanceMove * 2);

            
            // Either pair walks to PlayerWalk1end and PlayerPartnerWalk1End, since WarmupPlayer2
            // starts the opponents at the same points as the player pair.
            PlayerPosition.transform.position = Vector3.MoveTowards(PlayerPosition.transform.position
                                                       , PlayerWalk1end.transform.position, distanceMove * 2);

            PlayerPartnerPosition.transform.position = Vector3.MoveTowards(PlayerPartnerPosition.transform.position
                                                     , PlayerPartnerWalk1End.transform.position, distanceMove * 2);

        }
    }

    /// <summary>
    /// Clears the last camera mode and hides the banner when shouldBannerShowInMatch is 1 and a
    /// UI-tagged object exists, then opens the fight or story screen.
    /// </summary>
    public void StartGame()
    {
        HeaderMenuListener.Share.StageDisabledObjects.SetActive(false);
        check5 = false;
        Upercheck1 = false;
        GameObject ui = GameObject.FindGameObjectWithTag("UI");

        if (AdConstants.shouldBannerShowInMatch == 1 ){
            if (ui != null)
            {
                ui.GetComponent<AdController>().HideBannerAd();
            }
            
        }


        // Outside story mode an enemy is chosen before the fight menu opens.
        if (UFE.gameMode != GameMode.StoryMode)
        {
            UFEBridgeScript.instance.selectEnemy();
            UFEBridgeScript.instance.fightMenuCalled();

        }

        else
        {
            UFE.StartStoryModeOpeningScreen();
        }



        // The main camera gets a 30 degree field of view and a 0.1 near plane for the fight.
        mainCamera.fieldOfView = 30f;
        mainCamera.nearClipPlane = 0.1f;

        // Destroys this rig's root object and the four fighters found in Start.
        Destroy(this.transform.root.gameObject);
        Destroy(player1);
        Destroy(player2);
        Destroy(PlayerPartner);
        Destroy(EnemyPartner);

    }

    /// <summary>
    /// Depth-first search by exact name that checks a node before its children; returns the first
    /// match, or null if none.
    /// </summary>
    Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.name == name)
        {
            return current;
        }
        for (int i = 0; i < current.childCount; ++i)
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The material and texture arrays are indexed 0 to 3 by Start, so each needs at least four
    /// entries.
    /// </summary>
    public Material[] materialsArray;
    public Texture[] texturesArrayVariation1;
    public Texture[] texturesArrayVariation2;
    public Texture[] texturesArrayVariation3;

    Coroutine firstPlayersSkip;

    public int StageNumber;

    /// <summary>
    /// Forwards a button click clip to the music controller.
    /// </summary>
    public void ButtonSound(AudioClip ButtonSound)
    {
        BackgroundMusicController.instance.playButtonSound(ButtonSound);
    }
}
