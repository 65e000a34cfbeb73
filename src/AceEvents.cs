using System;

/// <summary>
/// The static event hub. Fields, not events, so any class can raise one as AceEvents.X(value, null),
/// the value riding as sender.
/// </summary>
public static class AceEvents
{
    public static EventHandler OnGameStart, OnGameEnd, OnPlayerRespawn, OnPlayerMagnetPickUp;
    public static EventHandler OnSpecialPowerActive, OnSpecialPowerDeActive;
    public static EventHandler EnergyActivateButton, EnergyDeActivateButton, Increasefillbar, Decreasefillbar;
    public static EventHandler OnBananaFillAnimActivate, OnBananaFillAnimDeActivate;
    public static EventHandler AddScore, AddDistance, GratificationText, AceActionCall;
    public static EventHandler playSingleshotsounds, playloopsounds, stoploopsounds;
    public static EventHandler showAdd, showVideo, CheckIfVideoAvailable;
}
