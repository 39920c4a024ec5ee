/*
 * On Start, passes the inspector values to a single iTween RotateTo call toward angles x, y, z;
 * later edits have no effect.
 */
using UnityEngine;

public class RotateSample1 : MonoBehaviour {
    public float x=0;
    public float y = 0;
    public float z = 0;

    public float Delay=0;
    public float TimeCompletion=0;
    public string EaseType;
    public string loopType;


	// Use this for initialization
	void Start () {
        iTween.RotateTo(gameObject, iTween.Hash("x", x, "y", y, "z", z, "easeType", EaseType, "loopType", loopType, "delay", Delay, "time", TimeCompletion));

    }
}
