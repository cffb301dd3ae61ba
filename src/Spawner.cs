using System.Collections;
using UnityEngine;

/// <summary>
/// major change in this script to manage waving in our game. We have selected one spawn only and also the data about it.
/// so we are able to change logic on each wave if we want in it
/// aslo if we want to change number of waves we can just extend our wave list
/// </summary>
public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Must hold at least one wave; nextWave indexes it and wraps back to 0 after the last entry.
    /// </summary>
    public Wave[] waves;
    public int nextWave=0;


    /// <summary>
    /// Copied into waveCountdown at Start and after every completed wave, so it is the pause before
    /// each wave.
    /// </summary>
    public float timeBetweenWaves;
    public float waveCountdown;


    public GameObject player;

    public enum SpawningState { Spawning,Waiting,Counting};
    public SpawningState state = SpawningState.Counting;

    public Transform[] spawnPoints;
    public Transform selectedSpawnPoint;
    public int spawnPoint=0;
    public float smallestDistance;

    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public float spawnAnotherWaveCountdown = 20f;
    public float timeToFindSpawnPointAgain;
    public float countdown;
    public float enemysearchCountdown;
   

    [System.Serializable]
    public class Wave {
        public string name;
        public GameObject enemy;
        public float enemyHealth;
        public int count; // no of enemies in each wave we want
        public float rateToSpawnEnemies; //rate at which enemies will be spawn
    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        waveCountdown = timeBetweenWaves;
        FindNearestSpawnPoint();
    }

   

    /// <summary>
    /// Runs the spawn point refresh before the wave logic so a new wave spawns at the point nearest
    /// the player as of the last refresh.
    /// </summary>
    void Update()
    {
        // Starts at 0 in the field, so the first frame refreshes the spawn point again after
        // Start.
        countdown -= Time.deltaTime;
        if (countdown <= 0)
        {
            FindNearestSpawnPoint();
            countdown = timeToFindSpawnPointAgain;
        }
        if (state == SpawningState.Waiting)
        {
            // Returning while enemies live keeps waveCountdown frozen, so the wave gap only runs
            // after a wave is cleared.
            if (!EnemyIsAlive())
            {
                WaveCompleted();
            }
            else
            {
                return;
            }

        }

        
        if (waveCountdown <= 0)
        {
            // Without this guard every frame with waveCountdown at or below 0 would start another
            // coroutine while one is still spawning.
            if (state!=SpawningState.Spawning)
            {
                StartCoroutine(SpawnWave(waves[nextWave]));
            }
        }
        else {
            waveCountdown -= Time.deltaTime;
        }
        
    }

    /// <summary>
    /// Picks the spawn point closest to the player; on equal distances the lower index wins because
    /// only a strictly smaller distance replaces it. spawnPoints must not be empty.
    /// </summary>
    public void FindNearestSpawnPoint()
    {
        smallestDistance = Vector2.
                Distance(player.transform.position, spawnPoints[0].position);
        spawnPoint = 0;
        selectedSpawnPoint = spawnPoints[0];
        for (int i = 1; i < spawnPoints.Length; i++)
        {
            float distance = Vector2.Distance(player.transform.position, spawnPoints[i].position);
            if (distance < smallestDistance)
            {
                smallestDistance = distance;
                spawnPoint = i;
                selectedSpawnPoint = spawnPoints[i];

            }
        }
    }


    /// <summary>
    /// Resets every field a pooled enemy may still carry from its last life before it is shown
    /// again.
    /// </summary>
    void Spawn(float enemyHealth)
    {  
        // Integer Random.Range excludes the upper bound, so the offset is -3..2 on x and -2..1 on
        // y.
        Vector3 pos = new Vector3(Random.Range(-3, 3), Random.Range(-2, 2), 0);
        GameObject pooledObject = NewObjectPoolerScript.current.GetPooledObject(); 
        // An empty pool silently drops this enemy, so a wave can have fewer enemies than its
        // count.
        if (pooledObject == null) return;  
        pooledObject.transform.position = selectedSpawnPoint.position + pos;  
        pooledObject.transform.rotation = selectedSpawnPoint.rotation;
        pooledObject.GetComponent<Enemy>().enemyHealth = enemyHealth;
        pooledObject.GetComponent<Enemy>().enemyHPBar.maxValue = enemyHealth;
        pooledObject.GetComponent<Enemy>().enemyHPBar.minValue = 0;  
        pooledObject.GetComponent<Enemy>().enemyHPBar.value = enemyHealth;   
        pooledObject.GetComponent<Enemy>().speed = pooledObject.GetComponent<Enemy>().zombieSpeed;  
        pooledObject.GetComponent<Enemy>().timer = pooledObject.GetComponent<Enemy>().timerLimit;
        pooledObject.GetComponent<Enemy>().enemyHPBar.gameObject.SetActive(false);//zombie hp bar false at first    
        // Activated last so the enemy never runs a frame with old health or position.
        pooledObject.SetActive(true);

    }

    /// <summary>
    /// The tag search is throttled to once a second; between searches this reports enemies as
    /// alive, so a cleared wave is noticed up to about a second late.
    /// </summary>
    bool EnemyIsAlive() {

        enemysearchCountdown -= Time.deltaTime;
       
        if (enemysearchCountdown <= 0f) {
            enemysearchCountdown = 1f;
            if (GameObject.FindGameObjectWithTag("Enemy") == null)
            {
                return false; //mean all enemies are died
            }
        }
             
        return true ;
    }



    //this is  the main logic for spwaning the wave it has all the enemies and check the number of wave it has
    //once individual wave complete it move to next wave until it is finished
    //and then it looped again cause i want to make this game a practice game
    IEnumerator SpawnWave(Wave _wave)
    {
        Debug.Log("Spawning Wave: " + _wave.name);
        state = SpawningState.Spawning;
        for (int i = 0; i < _wave.count; i++)
        {
            Spawn(_wave.enemyHealth);
            // With rateToSpawnEnemies 2 the wait is 0.5 s between enemies; a rate of 0 gives an
            // infinite wait and the wave never reaches Waiting.
            yield return new WaitForSeconds(1f / _wave.rateToSpawnEnemies);
        }
        state = SpawningState.Waiting;
        yield break;
    }

    public void WaveCompleted() {
        Debug.Log("Wave Completed");
        state = SpawningState.Counting;
        waveCountdown = timeBetweenWaves;
        // Wraps to the first wave after the last, so waves repeat forever.
        if (nextWave + 1 > waves.Length - 1)
        {
            nextWave = 0;
            Debug.Log("All waves completed....Looping NOW");
        }
        else
        {
            nextWave++;
        }

    }

    public void SpawnEnemy(GameObject _enemy) {

        // Integer ranges give -6..2 on x and -3..2 on y.
        Vector3 pos = new Vector3(Random.Range(-6, 3), Random.Range(-3, 3), 0); //for enemies positioning on X and Y axis
        Instantiate(_enemy, selectedSpawnPoint.position+pos, Quaternion.identity); // here we can add particles
        Debug.Log("Spawning Enemy: " + _enemy.name);

    }
}
