/*
 * Spawns big enemies one at a time, up to the count GameManager sets to be killed. The first
 * attempt comes after 5 seconds and the rest every 10.
 */
using UnityEngine;

public class BigZombieSpawner : MonoBehaviour
{
    public Transform[] spawnPoints;
    public GameObject bigZombiePrefab;
    public int bigZombiesToBeSpawned;
    public int bigZombiesSpawned;


    // Start is called before the first frame update
    void Start()
    {
        bigZombiesToBeSpawned = (int)GameManager._instance.bigZombieToBeKilled;
        InvokeRepeating("SpawnBigZombie", 5f, 10f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void SpawnBigZombie()
    {
        // With int arguments the upper bound 2 is excluded, so only spawnPoints 0 and 1 are ever
        // used.
        int spawnPointIndex = Random.Range(0, 2);
        Vector2 finalSpawnPoint = spawnPoints[spawnPointIndex].position;
        GameObject bigZombie = GameObject.FindGameObjectWithTag("BigZombie");
        // A new one is made only while no object tagged BigZombie exists and the cap isn't
        // reached. With a target of 3, at most 3 appear, each after the previous is gone.
        if (!bigZombie && bigZombiesSpawned<bigZombiesToBeSpawned)
        {
            Instantiate(bigZombiePrefab, finalSpawnPoint, Quaternion.identity);
            bigZombiesSpawned++;
        }
    }

    
}
