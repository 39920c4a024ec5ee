using UnityEngine;

[AddComponentMenu("ControlFreak-Demos-CS/SimpleRotatorCS")]
public
class SimpleRotatorCS : MonoBehaviour {

	public Vector3	rotSpeed	= new Vector3(0, 90.0f, 0);
	
	Quaternion initialRot;
	Vector3 curRot;

	// Use this for initialization
	void Start () {
		initialRot = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
		curRot += rotSpeed * Time.deltaTime;
		// Angles accumulate without wrapping, and the spin is applied on top of the starting
		// rotation.
		transform.localRotation = Quaternion.Euler(curRot) * initialRot;
	}
	
}
