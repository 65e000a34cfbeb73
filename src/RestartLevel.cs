using UnityEngine;

public class RestartLevel : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Reloads the active scene by name, resetting its objects.
            Application.LoadLevel(Application.loadedLevelName);
        }
	}
}
