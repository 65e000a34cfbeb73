/*
 * Passes trigger entries on to other objects: Start switches the attached collider to trigger
 * mode, then each OnTriggerEnter sends the entering collider's tag to every listed listener.
 */
using UnityEngine;
public class TriggerNotifer : MonoBehaviour {
	public GameObject[] TargetListners;
	public string functionName; 
	// Use this for initialization
	void Start () {
		Collider collider = transform.GetComponent<Collider> ();
		if (!collider.isTrigger) {
			Debug.LogError ("Automaticall setting collider to trigger/plz set it to trigger for gameobject "+this.gameObject.name);
			collider.isTrigger=true;
		}
	}
	
	void OnTriggerEnter(Collider collider){
		foreach (GameObject listner in TargetListners) {
			// SendMessage calls the method named functionName on each listener, so each one needs
			// such a method taking a string, or Unity logs an error.
			listner.SendMessage(functionName,collider.tag);
		}
	}

}
