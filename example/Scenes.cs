// The example's two scenes, built in code from blank placeholders through the stand-in engine, with
// the game's own classes set up as a scene would set them. The tests build on them too.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Builders are handed to the engine by name. The helpers below all build through Make, so every
/// object is placed relative to its parent and a chunk's contents stay with the chunk.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Only Ground boxes are given this layer. The player's mask is 1 &lt;&lt; 8 = 256, so its rays
    /// stop on ground and ignore triggers, pickups, enemies and rocks.
    /// </summary>
    public const int GroundLayer = 8;

    /// <summary>
    /// Must run before any scene is loaded by name; these are the names Program takes as its first
    /// argument, with Game as the default.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Game", BuildGame);
        Engine.RegisterScene("MainMenu", BuildMainMenu);
    }

    /// <summary>The ad manager kept across scenes, created once before the first one.</summary>
    public static AceAdManager CreateAdManager()
    {
        // Built outside both scene builders, so loading Game or MainMenu does not make another;
        // ids gets two entries, both null.
        AceAdManager manager = new GameObject("AceAdManager").AddComponent<AceAdManager>();
        manager.ids = new string[2];
        return manager;
    }

    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        // The parent is set before localPosition, so x and y are offsets from the parent, or world
        // coordinates when the parent is null.
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        // Activation comes last, so an object made inactive still has its place, and components
        // added afterwards sit on an inactive object until it is switched on.
        g.SetActive(active);
        return g;
    }

    public static BoxCollider2D Box(string name, Transform parent, float x, float y, float width, float height, bool trigger = false)
    {
        // The collider keeps a zero offset, so the box is centred on (x, y). For example,
        // Box("Barrel", forest2, 8, 0.5, 1, 1, true) spans x 7.5 to 8.5 and y 0 to 1 within the
        // chunk.
        BoxCollider2D box = Make(name, parent, x, y).AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    public static GameObject Ground(Transform parent, float left, float right)
    {
        // Centred between left and right and one unit tall at y -0.5, so its top lies at y 0;
        // Ground(chunk, 0, 20) gives a box 20 wide centred at x 10.
        GameObject ground = Box("Ground", parent, (left + right) / 2, -0.5f, right - left, 1).gameObject;
        ground.layer = GroundLayer;
        return ground;
    }

    public static EnemyContoller Enemy(Transform parent, float x, EnemyContoller.enemyType type)
    {
        // A 2 by 4 box centred at height 1 spans y -1 to 3.
        GameObject enemy = Box("Enemy", parent, x, 1, 2, 4).gameObject;
        enemy.AddComponent<Rigidbody2D>();
        EnemyContoller controller = enemy.AddComponent<EnemyContoller>();
        controller.EnemyAnim = enemy.AddComponent<Animator>();
        controller.currentType = type;
        return controller;
    }

    static T UI<T>(string name, Transform parent, bool active = true) where T : Behaviour
    {
        // With active false the component is added to an already inactive object, as happens for
        // the energy button.
        return Make(name, parent, 0, 0, active).AddComponent<T>();
    }

    static GameObject Chunk(string name, bool ice, params float[] bananas)
    {
        // Each chunk has 20 units of ground from its own x 0, a world-change trigger one unit in,
        // and a banana trigger with coinControl at each given x, resting on the ground at y 0.5.
        Transform chunk = Engine.Prefab(name).transform;
        Ground(chunk, 0, 20);
        Box(ice ? "ChangeWorld_ICE" : "ChangeWorld_Forest", chunk, 1, 2, 1, 4, true);
        foreach (float x in bananas)
            Box("banana", chunk, x, 0.5f, 0.5f, 0.5f, true).gameObject.AddComponent<coinControl>();
        return chunk.gameObject;
    }

    static GameObject Rock(string name)
    {
        // The rock is a child of a holder named with an s added, such as Rocks or IceRocks. The
        // rock itself is returned, not the holder, and it travels -6 units along x per second of
        // game time.
        GameObject rock = Box(name, Engine.Prefab(name + "s").transform, 0, 0, 2, 2).gameObject;
        rock.AddComponent<AutoMoveAndRotate>().moveUnitsPerSecond = new Vector3(-6, 0, 0);
        return rock;
    }

    static void BuildGame()
    {
        GameObject forest1 = Chunk("Forest1", false, 4, 6, 8, 10), forest2 = Chunk("Forest2", false);
        Box("Barrel", forest2.transform, 8, 0.5f, 1, 1, true);
        Box("Magnet", forest2.transform, 14, 0.5f, 1, 1, true);
        GameObject ice1 = Chunk("Ice1", true, 4, 8), ice2 = Chunk("Ice2", true);
        Enemy(ice2.transform, 12, EnemyContoller.enemyType.type1);
        Box("RockTrigger", ice2.transform, 16, 1, 1, 4, true);
        Worldgenerator generator = Make("Worldgenerator").AddComponent<Worldgenerator>();
        generator.worldsArray = new[]
        {
            new WorldClass { enumWorld = WorldENUM.world1, WorldPrefabs = new List<GameObject> { forest1, forest2 } },
            new WorldClass { enumWorld = WorldENUM.world2, WorldPrefabs = new List<GameObject> { ice1, ice2 } },
        };
        // Distance_X equals the 20-unit width that every Chunk gives its ground.
        generator.Distance_X = 20;
        generator.DistanceToGenerateWorld = 19;

        GameObject startingWorld = Make("StartingWorld");
        // The start ground runs from -10 to 40, so the player at x 0 is 10 units from its left
        // end; the startingWorld trigger sits one unit past its right end.
        Ground(startingWorld.transform, -10, 40);
        Box("startingWorld", startingWorld.transform, 41, 2, 1, 4, true);

        // Placed one unit up, above the ground's top at y 0.
        GameObject playerObject = Make("Player", null, 0, 1);
        playerObject.tag = "Player";
        playerObject.AddComponent<Rigidbody2D>();
        Animator animator = playerObject.AddComponent<Animator>();
        animator.AddBehaviour("SingleJump", new trailEnabler());
        animator.AddBehaviour("DoubleJump", new trailEnabler());
        Player player = playerObject.AddComponent<Player>();
        // No line here adds a Controller2D, so this lookup depends on adding Player having brought
        // one.
        playerObject.GetComponent<Controller2D>().collisionMask = 1 << GroundLayer;
        player.playerAnim = animator;
        player.maximumWorldHeight = 10;
        player.bannaCollectionValue = 0.25f;
        player.peelParticle = Make("PeelParticle", playerObject.transform).AddComponent<ParticleSystem>();
        player.bananaCounterParticle = Make("BananaCounterParticle", playerObject.transform).AddComponent<ParticleSystem>();
        player.powerUp = Make("PowerUp", playerObject.transform, 0, 0, false);
        player.MagnetPower = Box("MagnetPower", playerObject.transform, 0, 0, 8, 8, true).gameObject;
        // Box has no active parameter, so the magnet field is switched off after it is built.
        player.MagnetPower.SetActive(false);
        player.MagnetPartical = Make("MagnetPartical", playerObject.transform, 0, 0, false);
        player.ReSpawnParticle = Make("ReSpawnParticle", playerObject.transform, 0, 0, false);
        player.barrelPartical = Engine.Prefab("BarrelPartical");
        player.WoodPartical = Engine.Prefab("WoodPartical");
        player.StandingRockPartical = Engine.Prefab("StandingRockPartical");
        player.IceStandingRockPartical = Engine.Prefab("IceStandingRockPartical");
        player.ForestRockPartical = Engine.Prefab("ForestRockPartical");
        player.IceRockpartical = Engine.Prefab("IceRockpartical");
        player.ForestRocks = new[] { Rock("Rock") };
        player.IceRocks = new[] { Rock("IceRock") };

        cameraMoveMent camera = Make("Main Camera", null, 0, 3).AddComponent<cameraMoveMent>();
        camera.ONoffset = new Vector3(5, 0, 0);

        // Starts hidden; Gamecontroller's addBanannas action switches it off and on again.
        GameObject popup = Make("KillCounter", null, 0, 0, false);
        killCounter kills = popup.AddComponent<killCounter>();
        kills.killCount = UI<Text>("KillCount", popup.transform);
        kills.BCount = UI<Text>("BCount", popup.transform);
        Gamecontroller controller = Make("Gamecontroller").AddComponent<Gamecontroller>();
        controller.forestParticles = Make("ForestParticles");
        // Forest particles start on and ice particles off, so Program reports forest until
        // iceParticles is switched on.
        controller.iceParticles = Make("IceParticles", null, 0, 0, false);
        controller.killCounterPopup = popup;
        controller.startingWorld = startingWorld;
        // A child of the player that starts off; the EnableTrail and DisableTrail actions switch
        // it.
        controller.trail = Make("Trail", playerObject.transform, 0, 0, false);

        GameObject canvas = Make("Canvas");
        Ace_InGameUiController ui = canvas.AddComponent<Ace_InGameUiController>();
        ui.scoreText = UI<Text>("Score", canvas.transform);
        ui.distanceText = UI<Text>("Distance", canvas.transform);
        ui.gratificationText = UI<Text>("Gratification", canvas.transform);
        ui.energyBar = UI<Image>("EnergyBar", canvas.transform);
        // Starts empty; the two fill events later set it to the value they send.
        ui.energyBar.fillAmount = 0;
        // AceButton sends its object's name, here Jump, as the sender of buttonDown; this button
        // is kept only in the hierarchy, not in a field.
        UI<AceButton>("Jump", canvas.transform);
        // Hidden until EnergyActivateButton is raised; a press sends the name
        // EnergyActivateButton.
        ui.energyButton = UI<AceButton>("EnergyActivateButton", canvas.transform, false).gameObject;
        ui.magnetIcon = Make("MagnetIcon", canvas.transform, 0, 0, false);
        ui.gameOverPanel = Make("GameOverPanel", canvas.transform);
        ui.watchVideoButton = UI<WatchVideo>("WatchVideo", ui.gameOverPanel.transform).gameObject;
        // Switched off only after the WatchVideo child is built under it; OnGameEnd shows the
        // panel and OnPlayerRespawn hides it.
        ui.gameOverPanel.SetActive(false);

        AceSoundManager sounds = Make("AceSoundManager").AddComponent<AceSoundManager>();
        var names = new[] { "Banana", "Barrel", "Enemy", "FallDown", "Magnet", "MagnetLoop", "Rock", "Wood" };
        // AceSoundManager finds clips by these names, so a sound raised under any other name plays
        // nothing.
        sounds.sounds = System.Array.ConvertAll(names, n => new SoundsAndName { name = n, clip = new AudioClip(n) });
        Make("RestartLevel").AddComponent<RestartLevel>();
    }

    static void BuildMainMenu()
    {
        GameObject canvas = Make("Canvas");
        // TotalCurrency rewrites this text every frame from the saved coin total.
        canvas.AddComponent<TotalCurrency>().currencyText = UI<Text>("Coins", canvas.transform);
        // Hides itself on enable unless a video is reported available.
        UI<WatchvideotoGetcoins>("VideoForCoins", canvas.transform);
    }
}
