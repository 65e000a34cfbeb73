/*
 * Starts the Game scene through the base class's helpers and checks the running player over timed
 * frames. The tests cover how it moves and jumps, what pickups, enemies and hazards do to its
 * state and the UI, and how game over, respawn and reload go. The last test checks Controller2D's
 * collisions on bare objects. Objects are placed ahead of the player with Scenes, and the player
 * is sometimes moved back by hand to stay on a known stretch. Two-phase tests call Reset and Start
 * again.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void RunsRightOverTheGroundSpeedingUpAndShowsDistance()
    {
        Start();
        Seconds(3);
        // After 180 frames the player is 30 to 40 along, at y 0.5, with moveSpeed grown past 6.
        Assert.InRange(X, 30, 40);
        Assert.Equal(0.5f, Y, 2);
        Assert.True(player.moveSpeed > 6);
        // Distance is shown as x in thousands with three decimals, so x 35 shows 0.035.
        Assert.Equal((X / 1000).ToString("0.000"), ui.distanceText.text);
        GameObject startingWorld = Gamecontroller.Static.startingWorld;
        RunTo(42);
        // By x 42 the starting world is destroyed, so it tests as false.
        Assert.False(startingWorld);
        Seconds(1);
        Assert.Equal(0.5f, Y, 2);
    }

    [Fact]
    public void JumpHopsThenJumpsHighAndLandsBackToRun()
    {
        Start();
        Seconds(1);
        // A one-frame Space press gives a hop of 1.5 to 3. The Jump click in the air then climbs
        // more than 3 above that.
        Tap(KeyCode.Space);
        float hop = Peak(10);
        Engine.Click("Jump");
        float high = Peak(60);
        Assert.InRange(hop, 1.5f, 3);
        Assert.True(high > hop + 3);
        Seconds(2);
        Assert.Equal(0.5f, Y, 2);
        Assert.True(InState(player.playerAnim, "Run"));
    }

    /// <summary>The peak of a Jump-button hop, then Space pressed in the air and released at the given
    /// frame, with or without a third press in the air.</summary>
    static float Jumps(int releaseAt, bool thirdPress)
    {
        // Reset is needed here because one test calls this helper several times.
        Reset();
        Start();
        Seconds(1);
        Engine.Click("Jump");
        Engine.Frames(5);
        Engine.Press(KeyCode.Space);
        float peak = 0;
        for (int frame = 1; frame <= 90; frame++)
        {
            if (frame == releaseAt)
                Engine.Release(KeyCode.Space);
            if (frame == 10 && thirdPress)
                Engine.Click("Jump");
            // Peak(1) runs one frame and returns that frame's y, so peak ends as the highest y
            // over the 90 frames.
            peak = System.Math.Max(peak, Peak(1));
        }
        return peak;
    }

    [Fact]
    public void NoThirdJumpEarlyReleaseCapsAndDownHopsThenDrops()
    {
        float high = Jumps(90, false);
        // A third Jump click at frame 10 changes nothing, because there is no third jump.
        // Releasing at frame 3 lowers the peak by more than 2.
        Assert.Equal(high, Jumps(90, true));
        Assert.True(Jumps(3, false) < high - 2);

        Seconds(1);
        Tap(KeyCode.S);
        // A tapped S gives a small hop above 0.6 and sets IsDown. Half a second later IsDown is
        // cleared and the player is back on the ground.
        Assert.True(Peak(2) > 0.6f);
        Assert.True(player.GetComponent<Controller2D>().collisions.IsDown);
        Seconds(0.5f);
        Assert.False(player.GetComponent<Controller2D>().collisions.IsDown);
        Assert.Equal(0.5f, Y, 2);
    }

    [Fact]
    public void BananasFlyToThePlayerAndFillEnergyAndScoreABarrelEmptiesIt()
    {
        Start();
        RunTo(48.5f);
        // Three bananas by x 48.5 give a score of 3 and a bar at 0.75, a quarter each. The energy
        // button waits for a full bar.
        Assert.Equal("3", ui.scoreText.text);
        Assert.Equal(0.75f, ui.energyBar.fillAmount, 3);
        Assert.False(ui.energyButton.activeSelf);
        foreach (coinControl coin in Object.FindObjectsOfType<coinControl>())
            Assert.True(coin.transform.position.x > X);
        // The fourth banana, by x 50, fills the bar and shows the button. By x 70 a barrel has
        // emptied both.
        RunTo(50);
        Assert.Equal(1f, ui.energyBar.fillAmount);
        Assert.True(ui.energyButton.activeSelf);
        RunTo(70);
        Assert.Equal(0f, ui.energyBar.fillAmount);
        Assert.False(ui.energyButton.activeSelf);
    }

    [Fact]
    public void PowerUpNeedsFullEnergyGoesFasterAndEnds()
    {
        Start();
        cameraMoveMent camera = Object.FindObjectOfType<cameraMoveMent>();
        RunTo(30);
        // At x 30 the bar is not full, so E does nothing: the camera offset stays 0 and ten frames
        // cover less than 3.
        Tap(KeyCode.E);
        Engine.Frame();
        Assert.Equal(0f, camera.offset.x);
        float before = X;
        Engine.Frames(10);
        Assert.True(X - before < 3);

        RunTo(50);
        Engine.Click("EnergyActivateButton");
        Engine.Frame();
        Assert.Equal(5f, camera.offset.x);
        Assert.True(player.powerUp.activeSelf);
        // Kept on the collected stretch, so no banana refills the bar.
        for (int i = 0; i < 11; i++)
        {
            // Each round is ten frames, 110 in all. The player covers more than 3.5 a round while
            // Specialpower lasts, and is put back to the round's starting x after each one.
            before = X;
            Engine.Frames(10);
            Assert.True(X - before > 3.5f || !player.Specialpower);
            player.transform.position = new Vector3(before, Y);
        }
        Assert.Equal(0f, camera.offset.x);
        Assert.False(player.Specialpower);
        Assert.False(ui.energyButton.activeSelf);
        // Once the power-up ends, ten frames at normal speed cover 1.8 to 2.2.
        Engine.Frames(10);
        Assert.InRange(X - before, 1.8f, 2.2f);
    }

    [Fact]
    public void SwipeRightWithFullEnergyStartsThePowerUp()
    {
        Start();
        RunTo(55);
        Input.mousePosition = new Vector3(100, 100);
        // With the bar full by x 55, holding Space while the pointer moves a quarter of the screen
        // width to the right starts the power-up.
        Engine.Press(KeyCode.Space);
        Engine.Frame();
        Input.mousePosition = new Vector3(100 + Screen.width / 4, 100);
        Engine.Frame();
        Assert.True(player.Specialpower);
    }

    [Fact]
    public void EnemyFromAboveDiesAndBouncesFromTheSideKills()
    {
        Start();
        Seconds(1);
        // Lifted to y 3 with an enemy 0.8 ahead, the player lands on it within 8 frames. The enemy
        // dies, the kill counter shows +1, the score shows 5, and the player bounces back above 3.
        player.transform.position = new Vector3(X, 3);
        EnemyContoller enemy = Scenes.Enemy(null, X + 0.8f, EnemyContoller.enemyType.type1);
        Engine.Frames(8);
        Assert.Equal(EnemyContoller.enemyStates.None, enemy.currentState);
        Assert.True(InState(enemy.EnemyAnim, "Dead"));
        Assert.Equal("+1", Object.FindObjectOfType<killCounter>().killCount.text);
        Assert.Equal("5", ui.scoreText.text);
        Assert.True(Peak(10) > 3);

        Seconds(2);
        // An enemy met at ground level 2 ahead kills the player within a second.
        Scenes.Enemy(null, X + 2, EnemyContoller.enemyType.type1);
        Seconds(1);
        Assert.Equal(playerState2.Dead, player.presentstate);
    }

    static GameObject Hazard(string name, float ahead)
    {
        GameObject hazard = Scenes.Box(name, null, X + ahead, 0.5f, 1, 1, name != "Rock").gameObject;
        if (name == "Rock")
            hazard.AddComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>();
        return hazard;
    }

    [Theory]
    [InlineData("Wood")]
    [InlineData("StandingRock")]
    [InlineData("Rock")]
    public void WoodAndRocksKillUnlessPoweredUpWhichSmashesRocks(string name)
    {
        Start();
        Seconds(1);
        Hazard(name, 3);
        // Without the power-up, a hazard 3 ahead kills within a second.
        Seconds(1);
        Assert.Equal(playerState2.Dead, player.presentstate);

        Reset();
        Start();
        RunTo(55);
        // E at x 55, with the bar full, starts the power-up. Twenty frames on, the player is still
        // running, both kinds of rock are deactivated and the wood is left.
        Tap(KeyCode.E);
        GameObject hazard = Hazard(name, 5);
        Engine.Frames(20);
        Assert.Equal(playerState2.RunAndJump, player.presentstate);
        Assert.Equal(name != "Wood", !hazard.activeInHierarchy);
    }

    [Fact]
    public void FallingBelowTheTrackKills()
    {
        Start();
        Seconds(1);
        player.transform.position = new Vector3(-20, 0.5f);
        Seconds(1);
        Assert.Equal(playerState2.Dead, player.presentstate);
    }

    [Fact]
    public void MagnetLastsTenSecondsPlusFivePerSavedLevel()
    {
        // A saved Magnet level of 2 gives 10 + 5 × 2 = 20 seconds.
        PlayerPrefs.SetInt("Magnet", 2);
        Start();
        Seconds(1);
        Scenes.Box("Magnet", null, X + 1.1f, 0.5f, 1, 1, true);
        Engine.Frames(2);
        Assert.True(ui.magnetIcon.activeSelf);
        AudioSource loop = Object.FindObjectOfType<AceSoundManager>().gameObject.GetComponents<AudioSource>()[1];
        Assert.True(loop.isPlaying && loop.loop && loop.clip.name == "MagnetLoop");
        // Kept on the starting ground, away from the enemy, for the magnet's 20 seconds.
        for (int i = 0; i < 39; i++)
        {
            // Thirty-nine rounds of 30 frames make 19.5 s, with the player held at x 10. The
            // magnet is still on after them, and 0.6 s more takes it past its 20 s.
            Engine.Frames(30);
            player.transform.position = new Vector3(10, Y);
        }
        Assert.True(player.MagnetPower.activeSelf);
        Seconds(0.6f);
        Assert.False(player.MagnetPower.activeSelf);
        Assert.False(ui.magnetIcon.activeSelf);
        Assert.False(loop.isPlaying);
    }

    [Fact]
    public void RockTriggerRollsARockInFromAheadAtMostOnceASecond()
    {
        Start();
        Seconds(1);
        Scenes.Box("RockTrigger", null, X + 2, 1, 1, 4, true);
        Scenes.Box("RockTrigger", null, X + 4, 1, 1, 4, true);
        // Both triggers, 2 apart, are crossed within 15 frames, yet only one rock appears, 30 to
        // 40 ahead. Running into it kills the player.
        Engine.Frames(15);
        UnityStandardAssets.Utility.AutoMoveAndRotate[] rocks = Object.FindObjectsOfType<UnityStandardAssets.Utility.AutoMoveAndRotate>();
        UnityStandardAssets.Utility.AutoMoveAndRotate rock = Assert.Single(rocks);
        Assert.InRange(rock.transform.position.x - X, 30, 40);
        RunTo(rock.transform.position.x);
        Assert.Equal(playerState2.Dead, player.presentstate);
    }

    [Fact]
    public void ChangeWorldTriggersSwitchTheParticles()
    {
        Start();
        Gamecontroller controller = Gamecontroller.Static;
        RunTo(82);
        // By x 82 the ice particles are on, and a forest trigger 2 ahead switches to the forest
        // ones within half a second.
        Assert.True(controller.iceParticles.activeSelf);
        Assert.False(controller.forestParticles.activeSelf);
        Scenes.Box("ChangeWorld_Forest", null, X + 2, 1, 1, 4, true);
        Seconds(0.5f);
        Assert.True(controller.forestParticles.activeSelf);
    }

    [Fact]
    public void GameOverShowsPanelAndAdThenWatchingRespawnsAndRReloads()
    {
        Start();
        RunTo(110);
        // By x 110 the player is dead. No interstitial shows in the first 1.5 s; the AdMob one
        // shows within the next second, along with the game-over panel and the watch-video button.
        string shown = Output(() => Seconds(1.5f));
        Assert.Equal(playerState2.Dead, player.presentstate);
        Assert.DoesNotContain("interstitial shown", shown);
        shown = Output(() => Seconds(1));
        Assert.Contains("[AdMob] interstitial shown", shown);
        Assert.True(ui.gameOverPanel.activeSelf);
        Assert.True(ui.watchVideoButton.activeSelf);

        Engine.Click("WatchVideo");
        // Watching a video hides the panel and respawns the player near y 2 with its particle.
        // Three seconds later the player has run more than 30 further, and the particle is off 1.1
        // s after that.
        Engine.Frame();
        Assert.False(ui.gameOverPanel.activeSelf);
        Assert.Equal(2f, Y, 1);
        Assert.True(player.ReSpawnParticle.activeSelf);
        float respawnedAt = X;
        Seconds(3);
        Assert.Equal(playerState2.RunAndJump, player.presentstate);
        Assert.True(X > respawnedAt + 30);
        Seconds(1.1f);
        Assert.False(player.ReSpawnParticle.activeSelf);

        Tap(KeyCode.R);
        // R reloads the Game scene, and the player starts again between x 0 and 1.
        Engine.Frame();
        Assert.InRange(X, 0, 1);
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void HitsAreIgnoredForIgnoreCollisionTimeAfterARespawn()
    {
        Start();
        Seconds(1);
        new WatchVideo().PlayerRestart();
        Scenes.Box("Wood", null, X + 10, 0.5f, 1, 1, true);
        // Wood 10 ahead is reached within 2 s without harm. From 4.1 s after the respawn, wood 3
        // ahead kills again.
        Seconds(2);
        Assert.Equal(playerState2.RunAndJump, player.presentstate);
        Seconds(2.1f);
        Scenes.Box("Wood", null, X + 3, 0.5f, 1, 1, true);
        Seconds(1);
        Assert.Equal(playerState2.Dead, player.presentstate);
    }

    [Fact]
    public void Controller2DLandsOnGroundAndDropsThroughThroughPlatforms()
    {
        GameObject ground = Scenes.Ground(null, -5, 5);
        GameObject platform = Scenes.Box("Platform", null, 0, 1.5f, 4, 0.2f).gameObject;
        platform.layer = Scenes.GroundLayer;
        platform.tag = "Through";
        Controller2D mover = Scenes.Make("Mover", null, 0, 4).AddComponent<Controller2D>();
        mover.collisionMask = 1 << Scenes.GroundLayer;

        // From y 4, a fall of 5 stops on the platform at 2.1. Rising 1 after that leaves y 3.1
        // with nothing below.
        mover.Move(new Vector3(0, -5), Vector2.right, false);
        Assert.True(mover.collisions.below);
        Assert.Equal(2.1f, mover.transform.position.y, 2);

        mover.Move(new Vector3(0, 1), Vector2.right, false);
        Assert.False(mover.collisions.below);
        Assert.Equal(3.1f, mover.transform.position.y, 2);

        // With IsDown set, twenty steps of 0.2 pass through the Through platform and stop on the
        // ground at 0.5, and IsDown stays set.
        mover.collisions.IsDown = true;
        for (int i = 0; i < 20; i++)
            mover.Move(new Vector3(0, -0.2f), Vector2.right, false);
        Assert.True(mover.collisions.below);
        Assert.True(mover.collisions.IsDown);
        Assert.Equal(0.5f, mover.transform.position.y, 2);

        Scenes.Box("Wall", null, 3, 0.5f, 1, 1).gameObject.layer = Scenes.GroundLayer;
        // A move of 5 to the right stops against the wall at x 2.
        mover.Move(new Vector3(5, 0), Vector2.right, false);
        Assert.True(mover.collisions.right);
        Assert.Equal(2f, mover.transform.position.x, 2);
    }
}
