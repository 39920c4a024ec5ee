using UnityEngine;
using UnityEngine.UI;

public class NoVideoAlertDialogManager : MonoBehaviour {

	public static string descriptionText;
	public Text description;

	// Use this for initialization
	void Start () {
		description.text = descriptionText;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void okButtonClicked()
	{
		Destroy(transform.root.gameObject);
	}
}
