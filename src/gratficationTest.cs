using UnityEngine;
 
public class gratficationTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// Sends three sample messages once at start, each with null.
	AceEvents.GratificationText (  "Awesome",	null);
		AceEvents.GratificationText (  "Excellent",	null);
		AceEvents.GratificationText (  "Superb Playing",	null);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
