/*
 * Shows a knockout summary from static descriptionText, which must be set before the object wakes;
 * OK destroys the whole root object.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnockoutSummaryManager : MonoBehaviour {
    
	public Text descriptionLabel;
    public static string descriptionText;
    public static KnockoutSummaryManager Share;

	// Use this for initialization
	void Awake()
    {
        Share = this;
        descriptionLabel.text = descriptionText;
       
	}
    
	public void closeButtonClicked()
    {
        
    }
	
	public void okButtonClicked()
	{
        Destroy(transform.root.gameObject);
	}
	
}
