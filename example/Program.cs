// The start: plays the engine's part. It registers the two scenes, creates the persistent ad manager
// (which gets one frame of its own, as in a loading scene), loads the scene named (Game when none
// is), then reads tokens from standard input: a number N runs N frames; any other token is a key
// (KeyCode name), held while the next number runs and released in its last frame, or the name of a
// UI object, pressed in the next frame. Each second of game time it prints what the player sees.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Scenes.CreateAdManager();
        Engine.Frame();
        Engine.LoadScene(args.Length > 0 ? args[0] : "Game");
        var held = new List<KeyCode>();
        string line;
        while ((line = Console.ReadLine()) != null)
            foreach (string token in line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                int frames;
                KeyCode key;
                if (int.TryParse(token, out frames))
                {
                    for (int i = 1; i <= frames; i++)
                    {
                        if (i == frames)
                            held.ForEach(Engine.Release);
                        Engine.Frame();
                        if (Time.frameCount % 60 == 0)
                            Console.WriteLine(Report());
                    }
                    held.Clear();
                }
                else if (Enum.TryParse(token, out key))
                {
                    Engine.Press(key);
                    held.Add(key);
                }
                else if (!Engine.Click(token))
                    Console.WriteLine("Unknown token, passed over: " + token);
            }
    }

    static string Report()
    {
        string time = "t=" + Time.time.ToString("0.0");
        if (TotalCurrency.Static)
            return time + " coins=" + TotalCurrency.Static.currencyText.text;
        Player player = UnityEngine.Object.FindObjectOfType<Player>();
        Ace_InGameUiController ui = UnityEngine.Object.FindObjectOfType<Ace_InGameUiController>();
        if (!player || !ui)
            return time;
        Vector3 p = player.transform.position;
        int hash = player.playerAnim.GetCurrentAnimatorStateInfo(0).shortNameHash;
        string animation = Array.Find(new[] { "Idle", "Run", "SingleJump", "DoubleJump", "Dead" }, s => Animator.StringToHash(s) == hash);
        return string.Format("{0} x={1:0.0} y={2:0.0} {3}/{4} score={5} distance={6} energy={7:0.00}{8}", time, p.x, p.y,
            player.presentstate, animation, ui.scoreText.text, ui.distanceText.text, ui.energyBar.fillAmount,
            (Gamecontroller.Static.iceParticles.activeSelf ? " ice" : " forest") + Shown(ui.energyButton, " energy-button")
            + Shown(ui.magnetIcon, " magnet") + Shown(ui.gameOverPanel, " game-over") + Shown(ui.watchVideoButton, " watch-video"));
    }

    static string Shown(GameObject uiObject, string name)
    {
        return uiObject.activeInHierarchy ? name : "";
    }
}
