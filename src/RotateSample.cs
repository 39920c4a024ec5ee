using UnityEngine;

public class RotateSample : MonoBehaviour
{
	void Start()
	{	
		//auto start with a hash example:
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
