using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The main menu's video-for-coins button: shown only when a video is ready; a press asks for it.
/// </summary>
public class WatchvideotoGetcoins : MonoBehaviour, IPointerDownHandler
{
    public static bool isVideoAvailable;

    void OnEnable()
    {
        if (AceEvents.CheckIfVideoAvailable != null)
            AceEvents.CheckIfVideoAvailable(null, null);
        gameObject.SetActive(isVideoAvailable);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (AceEvents.showVideo != null)
            AceEvents.showVideo(null, null);
    }
}
