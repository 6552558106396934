/*
 * Fills SimplePool once per application run. The object survives scene loads, and the first Start
 * that finds the static preloaded flag false sets it and runs Preload. Preload spawns a fixed
 * batch of each prefab at the origin and then despawns the whole batch, reusing one 70-slot array
 * for every batch.
 */
using UnityEngine;

public class PreloadPrefabs : MonoBehaviour {
    public GameObject[] scoreparticle = new GameObject[10];
    public GameObject flashtrail;
    public GameObject[] effect = new GameObject[3];
    public GameObject particlefruit;
    /// <summary>
    /// Static, so the check in Start holds across all instances and scene loads. It is set before
    /// Preload runs.
    /// </summary>
    public static bool preloaded;
    void Awake() {
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        if (!preloaded)
        {
            preloaded = true;
            Preload();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void Preload()
    {
        
        // Sized for the largest batch of 70; smaller batches only fill and read back the first
        // entries.
        GameObject[] temporaryData = new GameObject[70];
        // Every instance in a batch is spawned before any is despawned, so SimplePool is asked for
        // that many objects alive at the same time.
        for (int i = 0; i < 70; i++)
        {
            temporaryData[i] = SimplePool.Spawn(particlefruit, Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < 70; i++)
        {
            SimplePool.Despawn(temporaryData[i]);
        }
        //scoreparticle
        for (int i = 0; i < 70; i++)
        {
            // Score particles 0 to 3 and 9 get batches of 70, 30, 60, 10 and 40; entries 4 to 8
            // are not spawned here.
            temporaryData[i] = SimplePool.Spawn(scoreparticle[0], Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < 70; i++)
        {
            SimplePool.Despawn(temporaryData[i]);
        }
        //scoreparticle
        for (int i = 0; i < 30; i++)
        {
            temporaryData[i] = SimplePool.Spawn(scoreparticle[1], Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < 30; i++)
        {
            SimplePool.Despawn(temporaryData[i]);
        }
        //scoreparticle
        for (int i = 0; i < 60; i++)
        {
            temporaryData[i] = SimplePool.Spawn(scoreparticle[2], Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < 60; i++)
        {
            SimplePool.Despawn(temporaryData[i]);
        }
        //scoreparticle
        for (int i = 0; i < 10; i++)
        {
            temporaryData[i] = SimplePool.Spawn(scoreparticle[3], Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < 10; i++)
        {
            SimplePool.Despawn(temporaryData[i]);
        }
        //scoreparticle
        for (int i = 0; i < 40; i++)
        {
            temporaryData[i] = SimplePool.Spawn(scoreparticle[9], Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < 40; i++)
        {
            SimplePool.Despawn(temporaryData[i]);
        }
        //effect
        for (int i = 0; i < 30; i++)
        {
            // The three effects get 30, 30 and 20 instances, then the flash trail gets 30.
            temporaryData[i] = SimplePool.Spawn(effect[0], Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < 30; i++)
        {
            SimplePool.Despawn(temporaryData[i]);
        }
        //effect
        for (int i = 0; i < 30; i++)
        {
            temporaryData[i] = SimplePool.Spawn(effect[1], Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < 30; i++)
        {
            SimplePool.Despawn(temporaryData[i]);
        }
        //effect
        for (int i = 0; i < 20; i++)
        {
            temporaryData[i] = SimplePool.Spawn(effect[2], Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < 20; i++)
        {
            SimplePool.Despawn(temporaryData[i]);
        }
        for (int i = 0; i < 30; i++)
        {
            temporaryData[i] = SimplePool.Spawn(flashtrail, Vector3.zero, Quaternion.identity);
        }
        for (int i = 0; i < 30; i++)
        {
            SimplePool.Despawn(temporaryData[i]);
        }
    }
}
