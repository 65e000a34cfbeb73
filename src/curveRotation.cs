/*
 * Turns the object about z by sampling curve with a looping 0–1 time value, keeping a fixed 90° x
 * tilt.
 */
using UnityEngine;
 
public class curveRotation : MonoBehaviour {
	
	public AnimationCurve curve;
	public float speed;
	float increment=0;
	private Transform thisTransform;
	// Use this for initialization
	void Start () {
		thisTransform=GetComponent<Transform>();
	}
	
	 
	void Update () {
		increment+=speed*Time.deltaTime;
		thisTransform.rotation=Quaternion.Euler(90,0,curve.Evaluate(increment));
		// Resetting after 1 repeats the curve; at speed 0.5, one cycle takes about two seconds.
		if (increment>1) {
		increment=0.0f;
		}
		 
	}
}
