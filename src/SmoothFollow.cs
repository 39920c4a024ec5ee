using UnityEngine;

/// <summary>
/// Smooth follow.
/// </summary>
public class SmoothFollow : MonoBehaviour
{

    //Target
    public Transform target;
    public bool shouldTrack = false;

    //Distance
    public float distance = 10.0f;

    //Height
    public float height = 5.0f;

    //Height Damping
    public float heightDamping = 2.0f;

    //Rotation
    public float rotationDamping = 3.0f;


	void LateUpdate ()
	{

		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
				
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle,wantedRotationAngle,rotationDamping * Time.deltaTime);
				
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight,wantedHeight,heightDamping * Time.deltaTime);
				
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0,currentRotationAngle,0);
				
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
				
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
				
		// Always look at the target
		transform.LookAt (target, Vector3.up);
	
    }

		// Use this for initialization
	void Start () {
			}
	
		// Update is called once per frame
	void Update () {

		}
}
