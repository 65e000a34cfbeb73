/*
 * Xunit tests that drive the game through its test harness: each builds or starts a scene,
 * advances frames or time, then checks positions, names and states. The first two tests cover
 * world generation: chunks of a theme placed 20 units apart ahead of the player, and then the
 * oldest chunks reused. Later tests cover shuffling of prefab lists, the enemy state machine, and
 * the two camera followers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void ChunksOfTheThemeArePlacedAheadThenTheThemeSwitches()
    {
        Start();
        Worldgenerator generator = Object.FindObjectOfType<Worldgenerator>();
        Assert.Same(player.transform, generator.Player);
        RunTo(58);
        List<GameObject> forest = generator.worldsArray[0].PoolList;
        Assert.Equal(new[] { "Forest1(Clone)-0", "Forest2(Clone)-0" }, forest.Select(c => c.name));
        // Forest chunks and the first next-theme chunk together sit at x 40, 60 and 80, each 20
        // units apart.
        Assert.Equal(new[] { 40f, 60f, 80f }, forest.Concat(generator.worldsArray[1].PoolList).Select(c => c.transform.position.x));
        Assert.Equal(WorldENUM.world2, generator.presentworld);
    }

    /// <summary>
    /// Builds one WorldClass per argument, with the argument's index cast to WorldENUM and prefabs
    /// named "Theme{index}Chunk{i}". For example, Generator(2, 2) gives two themes of two prefabs
    /// each, spaced 20 apart, plus a Player-tagged owner to move.
    /// </summary>
    static (Worldgenerator, GameObject) Generator(params int[] prefabsPerTheme)
    {
        GameObject owner = Scenes.Make("Owner");
        owner.tag = "Player";
        Worldgenerator generator = Scenes.Make("Worldgenerator").AddComponent<Worldgenerator>();
        generator.worldsArray = prefabsPerTheme.Select((count, theme) => new WorldClass
        {
            enumWorld = (WorldENUM)theme,
            WorldPrefabs = Enumerable.Range(0, count).Select(i => Engine.Prefab("Theme" + theme + "Chunk" + i)).ToList(),
        }).ToArray();
        generator.Distance_X = 20;
        generator.DistanceToGenerateWorld = 19;
        return (generator, owner);
    }

    [Fact]
    public void OneChunkPerCallEachPrefabOnceThenTheOldestReused()
    {
        var (generator, owner) = Generator(2, 2);
        var placed = new List<GameObject>();
        var at = new List<float>();
        // Each pass moves the owner 20 units and runs one frame, then records the chunk with the
        // greatest x, which is the one just placed.
        for (int call = 0; call < 6; call++)
        {
            owner.transform.position += new Vector3(20, 0);
            Engine.Frame();
            placed.Add(generator.worldsArray.SelectMany(w => w.PoolList).OrderBy(c => c.transform.position.x).Last());
            at.Add(placed[call].transform.position.x);
        }
        Assert.Equal(new[] { 40f, 60f, 80f, 100f, 120f, 140f }, at);
        // The first four placements use each prefab once, in theme order.
        Assert.Equal(new[] { "Theme0Chunk0", "Theme0Chunk1", "Theme1Chunk0", "Theme1Chunk1" }, placed.Take(4).Select(c => c.name.Split('(')[0]));
        // Placements five and six reuse the instances from placements one and two rather than
        // instantiating new ones.
        Assert.Same(placed[0], placed[4]);
        Assert.Same(placed[1], placed[5]);
        // Exactly four Theme objects exist after six placements, which confirms the reuse.
        Assert.Equal(4, Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("Theme")));
    }

    [Fact]
    public void ShuffleKeepsThePrefabsAndUnequalCountsAreLogged()
    {
        // Counts 5 and 4 differ on purpose, to trigger the logged warning.
        var (generator, owner) = Generator(5, 4);
        generator.isRandomizeWorldArrangment = true;
        List<GameObject> before = generator.worldsArray[0].WorldPrefabs.ToList();
        string log = Output(Engine.Frame);
        Assert.Contains("world prefabs must have same count", log);
        // Comparing name-sorted lists allows the shuffle to reorder prefabs but not add or drop
        // any.
        Assert.Equal(before.OrderBy(p => p.name), generator.worldsArray[0].WorldPrefabs.OrderBy(p => p.name));
    }

    [Fact]
    public void EnemiesIdleRunTurnAtBordersAndAttack()
    {
        // The player sits at x 100, far from both enemies.
        GameObject farPlayer = Scenes.Make("Player", null, 100, 0);
        farPlayer.tag = "Player";
        EnemyContoller idler = Scenes.Enemy(null, 0, EnemyContoller.enemyType.type1);
        EnemyContoller runner = Scenes.Enemy(null, 50, EnemyContoller.enemyType.type2);
        Engine.Frames(60);
        Assert.Equal(EnemyContoller.enemyStates.Idle, idler.currentState);
        Assert.Equal(0.5f, idler.transform.localScale.x);
        // In 60 frames the runner moved from x 50 to 49, one unit in the negative x direction.
        Assert.Equal(49f, runner.transform.position.x, 2);
        Assert.True(InState(runner.EnemyAnim, "Run"));

        // A border at 48 turns the runner around, which shows as a local x scale of -1.
        Scenes.Box("Border", null, 48, 1, 1, 4, true);
        Engine.Frames(30);
        Assert.Equal(-1f, runner.transform.localScale.x);
        // A second border at 49 leaves the scale at -1, and the runner has moved past 49.5.
        Scenes.Box("Border", null, 49, 1, 1, 4, true);
        Engine.Frames(30);
        Assert.Equal(-1f, runner.transform.localScale.x);
        Assert.True(runner.transform.position.x > 49.5f);

        // A Player-tagged box with a Rigidbody2D placed on the runner puts it into Attack, which
        // disables its collider and makes its body kinematic.
        GameObject touching = Scenes.Box("PlayerBody", null, runner.transform.position.x, 1, 1, 1).gameObject;
        touching.tag = "Player";
        touching.AddComponent<Rigidbody2D>();
        Engine.Frame();
        Assert.Equal(EnemyContoller.enemyStates.Attack, runner.currentState);
        Assert.False(runner.GetComponent<BoxCollider2D>().enabled);
        Assert.True(runner.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(InState(runner.EnemyAnim, "Attack"));

        // ResetEnemy returns the runner to Run and re-enables its collider and dynamic body.
        runner.ResetEnemy();
        Assert.Equal(EnemyContoller.enemyStates.Run, runner.currentState);
        Assert.True(runner.GetComponent<BoxCollider2D>().enabled);
        Assert.False(runner.GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void CameraFollowsThePlayersXAndSmoothFollowTrailsDamped()
    {
        Start();
        Transform camera = Object.FindObjectOfType<cameraMoveMent>().transform;
        Seconds(2);
        Assert.InRange(camera.position.x, X - 1, X);
        Assert.Equal(3f, camera.position.y);

        Transform target = Scenes.Make("Target", null, 5, 2).transform;
        SmoothFollow follow = Scenes.Make("Follower").AddComponent<SmoothFollow>();
        follow.target = target;
        // heightDamping is private, so reflection sets it to 6.
        typeof(SmoothFollow).GetField("heightDamping", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(follow, 6f);
        Engine.Frame();
        // After one frame, x and z already match target x 5 and z -10, while y has only risen to
        // 0.7.
        Assert.Equal(5f, follow.transform.position.x, 3);
        Assert.Equal(-10f, follow.transform.position.z, 3);
        Assert.Equal(0.7f, follow.transform.position.y, 3);
        // The follower pitches slightly upward, so its x euler angle wraps to between 350 and 360.
        Assert.InRange(follow.transform.eulerAngles.x, 350, 360);
        Seconds(3);
        // After three seconds the damped height settles near 7.
        Assert.Equal(7f, follow.transform.position.y, 1);
    }
}
