/*
 * Serves as the base for every test class. The constructor clears the engine, AceEvents listeners,
 * the button hook, saved prefs and ad state, then registers the scenes. The helpers run frames at
 * sixty a second, press keys, read the player and capture console output. Tests run one at a time
 * because all of this state is static.
 */
using System;
using System.IO;
using System.Reflection;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine, no listeners, no saved prefs and every ad network filled.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Reset();
        Scenes.Register();
    }

    protected static void Reset()
    {
        // Script errors are not thrown while the old state is being cleared, and are thrown again
        // once everything is reset.
        Engine.ThrowScriptErrors = false;
        Engine.Reset();
        // Every public field of AceEvents is set to null, so no listener left from an earlier test
        // is called.
        foreach (FieldInfo field in typeof(AceEvents).GetFields())
            field.SetValue(null, null);
        AceButton.buttonDown = null;
        PlayerPrefs.DeleteAll();
        Chartboost.Reset();
        Advertisement.Reset();
        InterstitialAd.Fill = Chartboost.Fill = Advertisement.Fill = AdColony.Fill = true;
        Engine.ThrowScriptErrors = true;
    }

    protected static Player player { get { return UnityEngine.Object.FindObjectOfType<Player>(); } }
    protected static Ace_InGameUiController ui { get { return UnityEngine.Object.FindObjectOfType<Ace_InGameUiController>(); } }
    protected static float X { get { return player.transform.position.x; } }
    protected static float Y { get { return player.transform.position.y; } }

    /// <summary>As the example starts: the ad manager, its first frame, then the scene.</summary>
    protected static AceAdManager Start(string scene = "Game")
    {
        AceAdManager ads = Scenes.CreateAdManager();
        Engine.Frame();
        Engine.LoadScene(scene);
        return ads;
    }

    protected static void Seconds(float seconds)
    {
        // The count is sixty frames a second, so 1.1 s is 66 frames and 0.6 s is 36.
        Engine.Frames((int)Math.Round(seconds * 60));
    }

    /// <summary>Runs until the player's x passes the given one.</summary>
    protected static void RunTo(float x)
    {
        // The loop stops after 6000 frames, which is 100 s, if the player never gets there.
        for (int i = 0; i < 6000 && X < x; i++)
            Engine.Frame();
    }

    /// <summary>The highest y the player reaches in the given frames.</summary>
    protected static float Peak(int frames)
    {
        // Starting at MinValue makes the first frame's y the peak, and zero frames return
        // MinValue.
        float peak = float.MinValue;
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            peak = Math.Max(peak, Y);
        }
        return peak;
    }

    protected static void Tap(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame();
        // The key is released after the frame, so it is held for that frame alone and reads as up
        // on the next one.
        Engine.Release(key);
    }

    protected static bool InState(Animator animator, string state)
    {
        return animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash(state);
    }

    protected static string Output(Action action)
    {
        var writer = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(writer);
        // Console output is restored even when the action throws.
        try { action(); }
        finally { Console.SetOut(console); }
        return writer.ToString();
    }
}
