/*
 * On Start, spawns 20 coins in a row. Each coin sits minDistanceBetweenCoins to the right of the
 * previous one, on a y picked at random from three fixed lanes. Example: spawner x 0 and a spacing
 * of 1.5 place coins at x 1.5, 3 and so on up to 30; the first coin is offset from the spawner,
 * not placed on it.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour
{
    public GameObject coinPrefab;

    public int maxCoinsInOneLine;

    public float minDistanceBetweenCoins;

    public float maxDistanceBetweenCoins;

    public int randomYPos;

    private float[] randomYPositions = { -12.5f, -15.5f, -18f };

    // Start is called before the first frame update
    void Start()
    {
        SpawnCoins();
    }

    public void SpawnCoins()
    {
        Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        {
            for (int i = 0; i < 20; i++)
            {
                // The integer Range excludes its upper bound, so the index is always 0, 1 or 2.
                float randomY = randomYPositions[Random.Range(0, randomYPositions.Length)];

                Vector3 coinPos = new Vector3(pos.x + minDistanceBetweenCoins, randomY, transform.position.z);
                Instantiate(coinPrefab, coinPos, Quaternion.identity);

                pos = coinPos;
            }
        }
    }
}
