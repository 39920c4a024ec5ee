/*
 * Shows demo canvases. Start hides all four, and each public method turns one on without hiding
 * the others.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DemoSceneRun : MonoBehaviour
{
    public GameObject MainMenuCan;
    public GameObject SideMenuCan;
    public GameObject VSMenuCan;
    public GameObject YouWonCan;

    // Use this for initialization
    void Start()
    {

        MainMenuCan.SetActive(false);
        SideMenuCan.SetActive(false);
        VSMenuCan.SetActive(false);
        YouWonCan.SetActive(false);
    }
    public void MainMenu()
    {
        MainMenuCan.SetActive(true);
    }
    public void SideMenu()
    {
        SideMenuCan.SetActive(true);
    }
    public void VSMenu()
    {
        VSMenuCan.SetActive(true);
    }
    public void YouWon()
    {
        YouWonCan.SetActive(true);
    }
    public void Reset()
    {
        // Build index 0 is the first scene in the build list, so this restarts the demo from
        // scratch.
        SceneManager.LoadScene(0);
    }
}
