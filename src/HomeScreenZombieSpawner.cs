using UnityEngine;

public class HomeScreenZombieSpawner : MonoBehaviour
{
    public float maxYPos;
    public float minYPos;

    public float maxXPos;
    public float minXPos;

    public GameObject homeScreenZombiePrefab;
    // Start is called before the first frame update
    void Start()
    {
        // The interval is drawn once, an int from 8 to 14, and stays fixed for the spawner's life.
        InvokeRepeating("Spawn", 2, Random.Range(8, 15));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Spawn()
    {
        // Position is uniform within the inspector rectangle.
        Vector2 pos = new Vector2(Random.Range(minXPos, maxXPos), Random.Range(minYPos, maxYPos));
        Instantiate(homeScreenZombiePrefab, pos, Quaternion.identity);
    }
}
