/*
 * Drives the in-fight combo gauges for both fighters. Every frame it fills player one's gauge from
 * stamina and player two's gauge at a level-dependent rate, then reacts when player one's gauge
 * crosses full or half. INIT runs once after Start: it collects the combo buttons and chooses the
 * opponent's fill rate. Update then schedules Combo when the gauge fills and DisableCombo when it
 * drops again, and SliderCheck and ButtonCheck make each of these transitions fire once. Combo and
 * DisableCombo share GameConstants.comboSeqNo, so the button that DisableCombo hides is the one
 * Combo showed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UFE3D;

public class ComboManager : MonoBehaviour
{
    public GameObject CFinputButtons;
    public Slider ComboSlider;
    public bool SliderCheck;
    public bool ButtonCheck;
    int randomenumber;
    /// <summary>
    /// Set in Awake so other scripts can reach the live instance as ComboManager.Share.
    /// </summary>
    public static ComboManager Share;
    /// <summary>
    /// Player one's gauge as a fraction of its maximum, recomputed in each Update; 1 means full.
    /// </summary>
    public float CurrentGauge;
    public float CurrentGauge2;
    public float OppGaugeVar;
    public GameObject CFButtons;
    public GameObject[] ComboButtons;
    public GameObject ObjectComboBtn;
    /// <summary>
    /// Edge flag for the half-gauge button: true while the button is hidden, so showing it and
    /// hiding it each run once per crossing.
    /// </summary>
    bool ObjectComboOn = true;
    int comboindex;
    int comboCounter;
    bool zeroIndex;
    int[] deck;
    void Awake()
    {
        randomenumber = 5;
        comboCounter = 0;
        Share = this;
        deck = Deck();
    }

    void Start()
    {
        ObjectComboBtn = GameObject.FindGameObjectWithTag("ObjectComboBtn");
        ObjectComboBtn.transform.GetChild(0).gameObject.SetActive(false);

        StartCoroutine("INIT");

    }
    public IEnumerator INIT()
    {
        yield return new WaitForSeconds(0.5f);

        // On map level 2 with a player index below 19, player one starts with the slider full and
        // 500 gauge points.
        if ((GameConstants.MapLevelNo == 2) && ((GameConstants.getCurrentPlayer() - 16) < 3))
        {
            ComboSlider.value = 1f;
            UFE.config.player1Character.currentGaugePoints = 500.0f;
        }
        else
        {
            ComboSlider.value = 0f;
        }
        CFinputButtons = GameObject.FindGameObjectWithTag("GameController");
        ButtonCheck = false;

        CFButtons = GameObject.FindGameObjectWithTag("ComboButton");
        if (CFButtons != null)
        {
            CFButtons.SetActive(true);

            foreach (Transform child in CFButtons.transform)
            {
                if (child.name == "ComboButton")
                {
                    // Buttons fill the array in child order, so the array must already be sized
                    // for every child named ComboButton.
                    ComboButtons[comboindex] = child.gameObject;
                    comboindex++;
                }
            }
        }
        SliderCheck = true;

        yield return new WaitForSeconds(0.2f);

        foreach (GameObject go in ComboButtons)
        {
            go.SetActive(false);
        }
        if (CurrentGauge2 <= 1f)
        {
            // Multiples of 5 are tested before the ranges, so levels such as 5, 10 and 30 take
            // this branch. At level 10, 18/(10/5) is 9, giving current points plus a ninth of the
            // maximum.
            if (GameConstants.MapLevelNo % 5 == 0 && GameConstants.MapLevelNo != 0)
            {
                OppGaugeVar = UFE.config.player2Character.currentGaugePoints + UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / (18 / (GameConstants.MapLevelNo / 5));
            }
            else if (GameConstants.MapLevelNo > 0 && GameConstants.MapLevelNo <= 5)
                OppGaugeVar = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 24;
            else if (GameConstants.MapLevelNo > 5 && GameConstants.MapLevelNo <= 10)
                OppGaugeVar = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 20;
            else if (GameConstants.MapLevelNo > 10 && GameConstants.MapLevelNo <= 15)
                OppGaugeVar = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 16;
            else if (GameConstants.MapLevelNo > 15 && GameConstants.MapLevelNo <= 20)
                OppGaugeVar = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 12;
            else if (GameConstants.MapLevelNo > 20 && GameConstants.MapLevelNo <= 25)
                OppGaugeVar = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 8;
            else if (GameConstants.MapLevelNo > 25 && GameConstants.MapLevelNo <= 30)
                OppGaugeVar = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 4;
            else if (UFE.gameMode == GameMode.DailyChallenge)
                OppGaugeVar = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 2;
            else
            {
                // Reached when no level range matched and the mode is not a daily challenge.
                OppGaugeVar = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 10;
            }
        }
    }
    void Update()
    {
        CurrentGauge = (UFE.config.player1Character.currentGaugePoints) / UFE.config.player1Character.maxGaugePoints;
        CurrentGauge2 = (UFE.config.player2Character.currentGaugePoints) / UFE.config.player2Character.maxGaugePoints;

        if (CurrentGauge <= 1f)
        {
            if ((UFE.gameMode != GameMode.MapMode) || ((UFE.gameMode == GameMode.MapMode) && !((GameConstants.MapLevelNo < 2) && ((GameConstants.getCurrentPlayer() - 16) < 3))))
            {
                // Fills at stamina divided by 1.3 per second. It is skipped only in map mode below
                // level 2 with a player index under 19.
                UFE.config.player1Character.currentGaugePoints += (((GameConstants.getStamina(GameConstants.getCurrentPlayer())) / 1.3f)) * Time.deltaTime;
            }
        }

        if (CurrentGauge2 <= 1f)
        {
            // OppGaugeVar is in points per second, so it is scaled by frame time.
            UFE.config.player2Character.currentGaugePoints += OppGaugeVar * Time.deltaTime;
        }
        if (CurrentGauge >= 1f)
        {
            // SliderCheck is cleared at once, so the 0.6 second Invoke is queued a single time per
            // full gauge; DisableCombo sets it back.
            if (SliderCheck == true || (GameConstants.TagOp == true && SliderCheck == true))
            {
                Invoke("Combo", 0.6f);
                SliderCheck = false;
            }



        }
        else
        {
            if (ButtonCheck == true)
            {
                // Runs only after Combo has shown a button, once the gauge has dropped below full.
                StartCoroutine("DisableCombo");
                ButtonCheck = false;
            }
        }

        // At half gauge the object combo button appears; dropping under half hides it again and
        // empties the slider.
        if (CurrentGauge >= 0.5)
        {
            if (ObjectComboOn == true)
            {
                ObjectCombo();
                ObjectComboOn = false;
            }
        }
        else
        {
            if (ObjectComboOn == false)
            {
                DisableObjectCombo();
                ObjectComboOn = true;
            }
        }

    }
    public void ObjectCombo()
    {
        ObjectComboBtn.transform.GetChild(0).gameObject.SetActive(true);
    }
    public void DisableObjectCombo()
    {
        ObjectComboBtn.transform.GetChild(0).gameObject.SetActive(false);
        ComboSlider.value = 0f;
    }

    public void Combo()
    {
        ButtonCheck = true;
        // comboSeqNo cycles through slots 0 to 2. A slot value of 0 means nothing is assigned, so
        // the next slot is tried. A value n shows ComboButtons[n - 1]; for example, 3 shows the
        // third button.
        if (GameConstants.comboSeqNo > 2)
            GameConstants.comboSeqNo = 0;
        if (GameConstants.getunlockComboSelect(GameConstants.comboSeqNo) != 0)
            ComboButtons[GameConstants.getunlockComboSelect(GameConstants.comboSeqNo) - 1].SetActive(true);
        else
        {
            GameConstants.comboSeqNo++;
            Combo();
        }
    }
    public IEnumerator DisableCombo()
    {
        yield return new WaitForSeconds(0.0f);
        ComboSlider.value = 0f;
        // Hides the button Combo showed, which relies on comboSeqNo being unchanged since then.
        // The increment afterwards moves to the next slot.
        ComboButtons[GameConstants.getunlockComboSelect(GameConstants.comboSeqNo) - 1].SetActive(false);

        SliderCheck = true;
        GameConstants.comboSeqNo++;

    }
    int[] Deck()
    {
        // Builds a shuffled permutation of 0 to 5 with an inside-out shuffle: each i goes to a
        // random position j at or before it, and the value that was at j moves to i.
        int numberOfCards = 6;
        int[] cardDeck = new int[numberOfCards];
        for (int i = 0; i < numberOfCards; i++)
        {
            int j = Random.Range(0, i + 1);
            cardDeck[i] = cardDeck[j];
            cardDeck[j] = i;
        }
        return cardDeck;
    }
    public void SliderSet(float f)
    {
        ComboSlider.value = f;
    }
}
