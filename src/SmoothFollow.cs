using UnityEngine;
public class SmoothFollow : MonoBehaviour {

	// The target we are following
	[SerializeField]
	public Transform target;
	/// <summary>
	/// A zero default freezes rotation; e.g. 2 at 60 fps closes about 1/30 of the gap each frame.
	/// </summary>
	[SerializeField]
	private float rotationDamping;
	/// <summary>
	/// Same scale as rotationDamping; zero keeps the camera's height.
	/// </summary>
	[SerializeField]
	private float heightDamping;
	// The distance in the x-z plane to the target
	[SerializeField]
	private float distance = 10.0f;
	// the height we want the camera to be above the target
	[SerializeField]
	private float height = 5.0f;
	// Use this for initialization
	void Start(){

	}
	/// <summary>
	/// LateUpdate lets the target finish moving this frame first.
	/// </summary>
	void LateUpdate() {
		if (!target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Uses the damped angle, so the camera swings behind gradually.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt(target);
	}
}
