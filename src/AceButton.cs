using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on-screen button: a press raises buttonDown with the button object's name as sender.
/// </summary>
public class AceButton : MonoBehaviour, IPointerDownHandler
{
    public static EventHandler buttonDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (buttonDown != null)
            buttonDown(gameObject.name, null);
    }
}
