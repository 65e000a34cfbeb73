using UnityEngine;

/// <summary>
/// Base of the world creators; the player hands each one its transform when enabled.
/// </summary>
public class AceWorldCreator : MonoBehaviour
{
    public Transform Player;
}
