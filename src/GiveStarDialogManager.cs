/*
 * Star-rating dialog: tapping a star lights it and every star before it and reveals the OK button.
 * OK reports the rating to analytics, opens the app's store page, records that the user has rated
 * and destroys the dialog.
 */
using UnityEngine;

public class GiveStarDialogManager : MonoBehaviour
{
    public GameObject[] stars;
    public int starNumber;
    public GameObject OkButton;
    void Start()
    {
        OkButton.SetActive(false);
    }
    void Update()
    {
    }
    void OnCollisionEnter(Collision col)
    {
        print(col.gameObject.name);
    }

    public void starButtonClicked(GameObject buttonClicked)
    {
        // Button names must be integer indices into stars; a button named 2 lights stars 0 to 2.
        starNumber = int.Parse(buttonClicked.name);
        foreach (GameObject star in stars)
        {
            star.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
        Debug.Log("Star No: " + starNumber);
        for (int i = 0; i <= starNumber; i++)
        {
            stars[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
        }
        OkButton.SetActive(true);
    }
    public void exitButtonClicked()
    {
        Destroy(transform.root.gameObject);
    }
    public void okClicked()
    {
        rateNowButtonClicked();
    }
    private void rateNowButtonClicked()
    {

        GenericSingletonClass<AnalyticsManager>.Instance.rateus();
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + AdConstants.packageName);
        ControllerScript.userHasRatedApp();
        Destroy(transform.root.gameObject);
    }
}
