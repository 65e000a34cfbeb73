/*
 * A component with empty Start and Update, so it does nothing.
 */
using UnityEngine;

public class ObjectPlacer : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
