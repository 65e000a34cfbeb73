/*
 * Makes the camera follow the Player-tagged object along x only: each frame it moves toward the
 * target's x plus offset.x and keeps its own y and z. AceEvents swaps offset between ONoffset and
 * OFFoffset as special powers start and stop. Start must find the Player before Update runs.
 */
using UnityEngine;
 
public class cameraMoveMent : MonoBehaviour {
	 
	public Vector3  offset;
	public Vector3 ONoffset;
	 public Vector3 OFFoffset;
	 Transform targetTransform;
	 Transform thisTransform;
	 public bool canMoveOnY;
	 Vector3 targetVector;

	void OnEnable()
	{
		AceEvents.OnSpecialPowerActive+= OnSpecialPowerActive;
		AceEvents.OnSpecialPowerDeActive+= OnSpecialPowerDeActive;
		
	}
	void OnDisable()
	{
		// Unsubscribing here stops the static events from calling a disabled or destroyed camera.
		AceEvents.OnSpecialPowerActive-= OnSpecialPowerActive;
		AceEvents.OnSpecialPowerDeActive-= OnSpecialPowerDeActive;
		
	}
	
	void OnSpecialPowerActive(object obj ,System.EventArgs args)
	{
		offset = ONoffset;
	}
	
	void OnSpecialPowerDeActive(object obj ,System.EventArgs args)
	{
		offset=OFFoffset;
	}
	// Use this for initialization
	void Start () {
		targetTransform = GameObject.FindGameObjectWithTag ("Player").GetComponent <Transform>();
		thisTransform=this.transform;
	}
	
	// Update is called once per frame
	public void Update () {
		if (thisTransform.position.y > targetTransform.position.y) {
			
			canMoveOnY=true;
		}
	if (canMoveOnY) {
		targetVector=new Vector3 (targetTransform.position.x+offset.x,thisTransform.position.y,thisTransform.position.z);			
		}else{
		targetVector=new Vector3 (targetTransform.position.x+offset.x,thisTransform.position.y,thisTransform.position.z);			

		}
		// A fixed 0.3 blend closes 30% of the remaining gap each frame, so a 10-unit gap becomes
		// 7, then 4.9; the speed depends on frame rate.
		thisTransform.position=Vector3.Lerp(this.transform.position,targetVector,0.3f);


	}
}
