using System;
using UnityEngine;

public enum currentWorld
{
    forest, ice
}

/// <summary>
/// The game scene's controller: switches the theme's particles and carries out the actions raised
/// through AceEvents.AceActionCall.
/// </summary>
public class Gamecontroller : MonoBehaviour
{
    public static Gamecontroller Static;
    public GameObject forestParticles;
    public GameObject iceParticles;
    public GameObject killCounterPopup;
    public GameObject startingWorld;
    public GameObject trail;

    void OnEnable()
    {
        Static = this;
        AceEvents.AceActionCall += OnAction;
    }

    void OnDisable()
    {
        AceEvents.AceActionCall -= OnAction;
    }

    public void swithcParticles(currentWorld world)
    {
        forestParticles.SetActive(world == currentWorld.forest);
        iceParticles.SetActive(world == currentWorld.ice);
    }

    void OnAction(object action, EventArgs args)
    {
        switch ((string)action)
        {
            case "addBanannas":
                // Turning the popup off and on lets killCounter count the kill and add its score.
                killCounterPopup.SetActive(false);
                killCounterPopup.SetActive(true);
                break;
            case "DestroyStartingWorld":
                Destroy(startingWorld);
                break;
            case "EnableTrail":
                trail.SetActive(true);
                break;
            case "DisableTrail":
                trail.SetActive(false);
                break;
        }
    }
}
