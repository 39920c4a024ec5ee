/*
 * Shows damage numbers as UI pop-ups. Initialize must run first to find the "Canvas" object and
 * load the light and heavy prefabs from Resources. After that, CreateFloatingText places a copy
 * under that canvas.
 */
using UnityEngine;

public class FloatingTextController : MonoBehaviour
{

	static FloatingText popupTextLight;
	static FloatingText popupTextHeavy;
	static GameObject canvas;

	public static void Initialize()
	{
		canvas = GameObject.Find("Canvas");

		if (!popupTextLight)
			popupTextLight = Resources.Load<FloatingText>("Prefabs/PopUpTextParentLight");

		if (!popupTextHeavy)
			popupTextHeavy = Resources.Load<FloatingText>("Prefabs/PopUpTextParentHeavy");
	}

	public static void CreateFloatingText(float damage, Transform location)
	{
		// A target at (1, 0) is jittered to x 0.8–1.2 and raised to y 7–9 before projection to
		// screen space.
		Vector2 _location = Camera.main.WorldToScreenPoint(new Vector2(location.position.x+Random.Range(-0.2f, 0.2f), location.position.y + Random.Range(7f, 9f)));
		// Damage 30 uses the light prefab, and 30.5 uses the heavy one.
		if (damage <= 30)
		{
			FloatingText instance = Instantiate(popupTextLight);

			instance.transform.SetParent(canvas.transform, false);
			instance.transform.position = _location;
			instance.SetText(damage);
		}
		else
		{
			FloatingText instance = Instantiate(popupTextHeavy);

			instance.transform.SetParent(canvas.transform, false);
			instance.transform.position = _location;
			instance.SetText(damage);
		}
	}

}
