using UnityEngine;
public class triggerUsage : MonoBehaviour {

	// Use this for initialization
	void Start(){

	}
	/// <summary>
	/// Receiver for TriggerNotifer when its functionName is set to listener.
	/// </summary>
	void listener(string tagName){
		Debug.Log ("we got an event from object tag :" + tagName);
	}

}
