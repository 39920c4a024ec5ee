using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells how many coins are missing. requiredCoins is set by the caller just after it creates the
/// dialog, so it is read in Start.
/// </summary>
public class CoinsAlertDialog : MonoBehaviour
{
    public static int requiredCoins;
    public Text description;

    void Start()
    {
        description.text = "You need " + requiredCoins + " more coins.";
    }

    public void okButtonClicked()
    {
        Destroy(transform.root.gameObject);
    }
}
