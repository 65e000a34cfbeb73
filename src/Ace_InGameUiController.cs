/*
 * Keeps the game scene's HUD in step with AceEvents, subscribing in OnEnable and unsubscribing in
 * OnDisable. Each handler casts the event's sender to the type it expects, so raisers must send an
 * int score, a float distance or fill, a string text and an int magnet duration. Score is the only
 * value it accumulates; distance and fill are shown exactly as sent. At game end it asks for a
 * video check before it decides whether to offer the watch-video button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene's UI: score, distance, energy bar and button, gratification text, magnet icon, and
/// the game-over panel with its watch-video button.
/// </summary>
public class Ace_InGameUiController : MonoBehaviour
{
    /// <summary>
    /// Static and not set here; OnGameEnd reads it straight after raising CheckIfVideoAvailable, so
    /// a handler of that event can update it first.
    /// </summary>
    public static bool isVideoAvailable;
    public Text scoreText;
    public Text distanceText;
    public Text gratificationText;
    public Image energyBar;
    public GameObject energyButton;
    public GameObject magnetIcon;
    public GameObject gameOverPanel;
    public GameObject watchVideoButton;
    /// <summary>
    /// Running total for this instance, starting at 0; scoreText keeps whatever it showed until the
    /// first AddScore arrives.
    /// </summary>
    int score;

    void OnEnable()
    {
        AceEvents.AddScore += AddScore;
        AceEvents.AddDistance += AddDistance;
        // Both fill events share one handler because the sender carries the bar's new fill, not a
        // change to it.
        AceEvents.Increasefillbar += SetFillbar;
        AceEvents.Decreasefillbar += SetFillbar;
        AceEvents.EnergyActivateButton += EnergyActivateButton;
        AceEvents.EnergyDeActivateButton += EnergyDeActivateButton;
        AceEvents.GratificationText += GratificationText;
        AceEvents.OnPlayerMagnetPickUp += OnPlayerMagnetPickUp;
        AceEvents.OnGameEnd += OnGameEnd;
        AceEvents.OnPlayerRespawn += OnPlayerRespawn;
    }

    void OnDisable()
    {
        AceEvents.AddScore -= AddScore;
        AceEvents.AddDistance -= AddDistance;
        AceEvents.Increasefillbar -= SetFillbar;
        AceEvents.Decreasefillbar -= SetFillbar;
        AceEvents.EnergyActivateButton -= EnergyActivateButton;
        AceEvents.EnergyDeActivateButton -= EnergyDeActivateButton;
        AceEvents.GratificationText -= GratificationText;
        AceEvents.OnPlayerMagnetPickUp -= OnPlayerMagnetPickUp;
        AceEvents.OnGameEnd -= OnGameEnd;
        AceEvents.OnPlayerRespawn -= OnPlayerRespawn;
    }

    void AddScore(object amount, EventArgs args)
    {
        // The sender must be a boxed int, or the cast throws; with score 10, AddScore(5) makes it
        // 15 and shows "15".
        score += (int)amount;
        scoreText.text = score.ToString();
    }

    void AddDistance(object distance, EventArgs args)
    {
        // The sender must be a boxed float; 12.3456f is shown as "12.346".
        distanceText.text = ((float)distance).ToString("0.000");
    }

    void SetFillbar(object fill, EventArgs args)
    {
        energyBar.fillAmount = (float)fill;
    }

    void EnergyActivateButton(object obj, EventArgs args)
    {
        energyButton.SetActive(true);
    }

    void EnergyDeActivateButton(object obj, EventArgs args)
    {
        energyButton.SetActive(false);
    }

    void GratificationText(object text, EventArgs args)
    {
        gratificationText.text = (string)text;
    }

    /// <summary>
    /// Shows the magnet icon for the seconds the magnet lasts.
    /// </summary>
    void OnPlayerMagnetPickUp(object seconds, EventArgs args)
    {
        magnetIcon.SetActive(true);
        // Each pickup starts its own timer, and whichever timer ends first hides the icon.
        StartCoroutine(AceHelper.waitThenCallback((int)seconds, () => magnetIcon.SetActive(false)));
    }

    void OnGameEnd(object obj, EventArgs args)
    {
        // Raised before isVideoAvailable is read so that the flag reflects the check; the ad
        // request follows once the panel is up.
        if (AceEvents.CheckIfVideoAvailable != null)
            AceEvents.CheckIfVideoAvailable(null, null);
        gameOverPanel.SetActive(true);
        watchVideoButton.SetActive(isVideoAvailable);
        if (AceEvents.showAdd != null)
            AceEvents.showAdd(null, null);
    }

    void OnPlayerRespawn(object obj, EventArgs args)
    {
        // Only the panel is hidden; the score total carries on from where it stood.
        gameOverPanel.SetActive(false);
    }
}
