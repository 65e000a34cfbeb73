/*
 * Places level chunks at growing offsets as the tagged owner moves, alternating between two
 * themes. In LateUpdate, once the owner has moved more than DistanceToGenerateWorld since the last
 * trigger, one chunk from the current theme's WorldClass is placed. GetObjectFromPool creates each
 * prefab of a theme once, then recycles the oldest instance. When a theme has placed as many
 * chunks as it has prefabs, presentworld flips.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public enum WorldENUM
{
    world1, world2
}

[System.Serializable]
public class WorldClass
{
    /// <summary>
    /// CreateNewWorld uses the first entry whose theme matches presentworld.
    /// </summary>
    public WorldENUM enumWorld;
    public List<GameObject> WorldPrefabs = new List<GameObject>();
    /// <summary>
    /// Counts the prefabs already instantiated; at the prefab count, chunks come from PoolList
    /// instead.
    /// </summary>
    [HideInInspector]
    public int instantiationCount = 0;
    /// <summary>
    /// Instances in use order; index 0 is the oldest and is recycled next.
    /// </summary>
    [HideInInspector]
    public List<GameObject> PoolList = new List<GameObject>();

}

public class Worldgenerator : AceWorldCreator
{
    public string OwerTag = "Player";
    public WorldENUM presentworld;
    public WorldClass[] worldsArray;

    [Range(0, 1000)]
    public float Distance_X;
    [Range(1, 10)]
    float Multiply_Distance_X = 1f;
    [Range(0, 1000)]
    public float Distance_Y;
    [Range(1, 10)]
    float Multiply_Distance_Y = 1f;
    [Range(0, 1000)]
    public float Distance_Z;
    [Range(1, 10)]
    float Multiply_Distance_Z = 1f;
    [Range(0, 500)]
    public float DistanceToGenerateWorld = 10f;
    Transform Owner;
    public Vector3 last_ownerPosition;
    /// <summary>
    /// Slot of the next chunk: with Distance_Z 50 and a count of 2, it lands at z=100.
    /// </summary>
    public int ExistingWorldPrefabsOnSceneCount = 2;
    public bool isRandomizeWorldArrangment;
    int tempChangeWorldCount = 0;
    void Start()
    {
        Owner = GameObject.FindGameObjectWithTag(OwerTag).GetComponent<Transform>();
        if (Owner == null)
        {
            DistanceToGenerateWorld = Owner.position.z;
        }
        ErrorDisplay();
        randomizingListObjects();
    }


    // Update is called once per frame 
    public void LateUpdate()
    {
        // Measured from the owner's position at the last trigger, in all three axes.
        if (Vector3.Distance(Owner.position, last_ownerPosition) > DistanceToGenerateWorld)
        {
            CreateNewWorld();
            last_ownerPosition = Owner.position;
        }
    }
    void changeWorlds()
    {
        if (presentworld == WorldENUM.world1)
        {
            presentworld = WorldENUM.world2;
        }
        else
        {
            presentworld = WorldENUM.world1;
        }
    }
    void CreateNewWorld()
    {
        // One chunk per call: the loop stops at the first entry of the present theme, so a theme
        // switched inside it places nothing until the next call.
        foreach (WorldClass worldClass in worldsArray)
        {
            if (worldClass.enumWorld == presentworld)
            {
                GameObject temp_object = GetObjectFromPool(worldClass);

                // A recycled object gains another suffix on each reuse.
                temp_object.name += "-" + (int)presentworld;
                float tempX = Distance_X * Multiply_Distance_X * ExistingWorldPrefabsOnSceneCount;
                float tempY = Distance_Y * Multiply_Distance_Y * ExistingWorldPrefabsOnSceneCount;
                float tempZ = Distance_Z * Multiply_Distance_Z * ExistingWorldPrefabsOnSceneCount;
                temp_object.transform.position = new Vector3(tempX, tempY, tempZ);


                ExistingWorldPrefabsOnSceneCount++;
                tempChangeWorldCount++;
                // With 3 prefabs per theme, every third chunk flips presentworld, so the themes
                // alternate in runs of three; ErrorDisplay logs an error when the themes' prefab
                // counts differ.
                if (tempChangeWorldCount == worldClass.WorldPrefabs.Count)
                {
                    changeWorlds();
                    tempChangeWorldCount = 0;
                }
                break;
            }
        }

    }

    public GameObject GetObjectFromPool(WorldClass selectedWorldClass)
    {
        GameObject TempObj;
        if (selectedWorldClass.instantiationCount < selectedWorldClass.WorldPrefabs.Count)
        {
            TempObj = Instantiate(selectedWorldClass.WorldPrefabs[selectedWorldClass.instantiationCount]);
            selectedWorldClass.PoolList.Add(TempObj);
            selectedWorldClass.instantiationCount++;
        }
        else
        {
            // The pool is full, so the oldest instance is reused and moved to the back.
            TempObj = selectedWorldClass.PoolList[0];
            selectedWorldClass.PoolList.RemoveAt(0);
            selectedWorldClass.PoolList.Add(TempObj);
        }
        return TempObj;
    }
    void ErrorDisplay()
    {
        for (int i = 0; i < worldsArray.Length; i++)
        {

            // Each entry is compared with the first, logging once per mismatch.
            if (worldsArray[0].WorldPrefabs.Count != worldsArray[i].WorldPrefabs.Count)
            {
                Debug.LogError(" world prefabs must have same count ");
            }

        }


    }
    void randomizingListObjects()
    {
        // Runs once in Start, before any instantiation, fixing the order in which prefabs are
        // first created.
        if (isRandomizeWorldArrangment == false)
        {
            return;
        }
        foreach (WorldClass AllWorld in worldsArray)
        {
            randomizeList(AllWorld.WorldPrefabs);
        }

    }
    public void randomizeList(List<GameObject> AllObjects)
    {
        for (int i = 0; i < AllObjects.Count; i++)
        {
            GameObject tempObj = AllObjects[i];
            // The int Range excludes its upper bound, so the swap draws from the unshuffled tail
            // i..Count-1.
            int RandomNum = UnityEngine.Random.Range(i, AllObjects.Count);
            AllObjects[i] = AllObjects[RandomNum];
            AllObjects[RandomNum] = tempObj;
        }

    }
}
