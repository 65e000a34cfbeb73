using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The game-over watch-video button: a press asks for a rewarded video; the reward restarts the player.
/// </summary>
public class WatchVideo : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        if (AceEvents.showVideo != null)
            AceEvents.showVideo(null, null);
    }

    public void PlayerRestart()
    {
        if (AceEvents.OnPlayerRespawn != null)
            AceEvents.OnPlayerRespawn(null, null);
    }
}
