/*
 * Caps the frame rate at 30 and lowers the full-screen resolution once at startup, then logs the
 * system memory size.
 */
using UnityEngine;

public class AceResolutionManager : MonoBehaviour {
    private void Start() {
        LowerFrameRateAndResolution();
        Debug.Log(SystemInfo.systemMemorySize);
    }
    void LowerFrameRateAndResolution(){
        Application.targetFrameRate = 30;

        if (Screen.width > 1500) {
            //lowresolution
            SetResolution(1280,720);
        }
        else {
            // Divides both sides by 1.55 and truncates, so a 1280x720 screen becomes 825x464.
            SetResolution((int)(Screen.width/1.55f),(int)(Screen.height/1.55f));
        }
    }
    
    void SetResolution(int width, int height){
        // Skips the change when the platform reports no supported resolutions.
        if (Screen.resolutions.Length > 0) {
            Screen.SetResolution(width,height, true);
        }
    }
}
