/*
 * Runs one level of the game: it reads the level's main mission and two sub missions from
 * Configurations, shows the matching counters, polls every frame whether the main mission's goal
 * is reached, and then switches the car into its Lift state. Awake sets up a single shared
 * instance and loads saved health and coins. Start loads the saved stats and calls
 * InitializingLevel, which must run before the Update polling so the goal thresholds are set.
 * Update also handles pause, the round countdown, camera hand-offs between car and player, and
 * death. Progress, stars, unlocks and cooldowns are kept in PlayerPrefs, and the success and
 * failure panels report the results.
 */
using System.Collections;
using System.Collections.Generic;
using Configs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The single live instance, exposed through Instance; Awake sets it and destroys any later
    /// copy.
    /// </summary>
    public static GameManager _instance = null;

    /// <summary>
    /// Completion flags for the main mission and the two sub missions; they choose the star sprites
    /// on the success and failure panels.
    /// </summary>
    internal bool mission1Complete, mission2Complete, mission3Complete;

    /// <summary>
    /// Countdown in seconds before the round starts; while it is above zero, controls stay
    /// disabled, the stopwatch is not started and no mission is polled.
    /// </summary>
    public float roundStartTime;

    public GameObject enemySpawner;
    /// <summary>
    /// Set by ActivateEnemySpawner so Update enables the spawner only once.
    /// </summary>
    public bool enemySpawnerActivedOnce;
    public CameraFollow cameraFollow;
    public Car car;
    public GameObject carObj;
    public GameObject playerObj;
    public GameObject[] playerParts;
    public GameObject cameraObj;
    public float smoothSpeed;
    /// <summary>
    /// Set at the start of MoveToPositionPlayer and MoveToPositionCar so that Update, which checks
    /// the car state every frame, starts each camera move only once.
    /// </summary>
    public bool cameraTargetToPlayerChangedOnce;
    public bool cameraTargetToCarChangedOnce;
    /// <summary>
    /// Shared by every main-mission check: the first goal reached puts the car into Lift and blocks
    /// all later triggers.
    /// </summary>
    public bool liftCallOnce;

    /// <summary>
    /// Star sprites: index 1 marks a completed mission and index 0 an incomplete one.
    /// </summary>
    public Sprite[] starSp;
    public float timerInSeconds;

    /// <summary>
    /// Maximum health: the Inspector value plus the saved bonus added in Awake, raised by 5 on each
    /// level-up.
    /// </summary>
    [HideInInspector] public int playerHP;
    /// <summary>
    /// Coin total that is persisted by SaveCoins, unlike coins, which is only shown on the result
    /// panels.
    /// </summary>
    internal int playerCoins;
    public int playerHealthBonus;
    public int playerLevel;
    public int playerExp;
    /// <summary>
    /// Experience threshold for the next level; it doubles on each level-up.
    /// </summary>
    public int expForNextLevel;
    public int levelCompletionCondition;

    [Space] public int enemiesToBeKilled;
    public int enemiesKilled;
    private Vector3 velocity = Vector3.zero;

    [Space]
    [Space]
    public Vector3 playerPosition;

    public float distanceToCover;
    public float distanceCovered;

    public float bigZombieToBeKilled;
    public float bigZombieKilled;

    /// <summary>
    /// Coins and experience earned in this round, shown on the success and failure panels.
    /// </summary>
    public int coins, exp;
    public float remHealth;
    private PlayerController player;

    public int tNTBoxesDestroyed;
    public int playerMissionSuccessCoinsReward;

    public StopwatchTimer stopwatchTimer;

    public Text coinsText, expText;
    public GameObject successPanel;
    public GameObject mainMissionPanel;
    public Text mainMissionPanelText;

    public Text coinsTextFailed, expTextFailed;
    public GameObject failedPanel;

    public GameObject barrierInfoPanel;

    public GameObject timerUI;
    public GameObject zombieCounterUI;
    public GameObject distanceCounterUI;
    public GameObject blueCoinsCounterUI;
    public GameObject tntCounterUI;
    public GameObject bigZombieCounterUI;

    public string backupFriend;
    public bool backupFriendSaveTimerCalled;
    public GameObject grandpa;

    public int zombiesKilledWithMelee;
    public int blueCoinsCollected;
    public int obstaclesDestroyed;
    public bool useM3, useAWP, dual96g;

    public GameObject pauseScreen;
    public bool paused;

    public int playerKills, playerDeaths;
    /// <summary>
    /// Latches once a failure or death has been handled, so the lose sound, the MissionFailed call
    /// and the death count happen only once.
    /// </summary>
    public bool playerDeathCheck;

    public int totalPlayerStars;

    public string activeScene;


    public static GameManager Instance
    {
        get { return _instance; }
    }

    public GameObject levelUpEffect;
    public GameObject mobileControls, disableControls;
    public GameObject bigZombieSpawner;
    public GameObject rightArrow, leftArrow;

    public Text[] mission1Text;
    public Text[] mission2Text;
    public Text[] mission3Text;
    public Image[] failedStarImg;
    public Image[] clearStarImg;

    /// <summary>
    /// Keeps the first GameManager. A second one destroys its own GameObject and returns before
    /// touching any saved data.
    /// </summary>
    private void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;

        // The saved bonus is added to the Inspector's base health. For example, a base of 100 with
        // a saved bonus of 15 gives a playerHP of 115.
        playerHealthBonus = PlayerPrefs.GetInt("PlayerHPBonus");
        playerHP += PlayerPrefs.GetInt("PlayerHPBonus");
        playerCoins = PlayerPrefs.GetInt("PlayerCoins");
    }

    private void Start()
    {
        // Controls start blocked; Update hides this blocker once roundStartTime reaches zero.
        disableControls.SetActive(true);

        activeScene = SceneManager.GetActiveScene().name;

        totalPlayerStars = PlayerPrefs.GetInt("TotalStars");
        playerKills = PlayerPrefs.GetInt("PlayerKills");
        playerDeathCheck = false;
        useM3 = false;
        useAWP = false;
        backupFriend = PlayerPrefs.GetString("FriendSlot");
        backupFriendSaveTimerCalled = false;

        stopwatchTimer = FindObjectOfType<StopwatchTimer>();

        // This requires an object tagged Player that has a PlayerController; without one, the
        // GetComponent call here throws.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        playerPosition = player.transform.position;

        //Player exp & lvl & exp required for next level
        playerLevel = PlayerPrefs.GetInt("PlayerLevel");
        expForNextLevel = PlayerPrefs.GetInt("ToNextLevel");
        playerExp = PlayerPrefs.GetInt("PlayerExp");
        // A saved level of 0 is treated as a new profile, so the first threshold is set to 10
        // experience.
        if (playerLevel == 0)
        {
            PlayerPrefs.SetInt("ToNextLevel", 10);
            expForNextLevel = PlayerPrefs.GetInt("ToNextLevel");
        }

        // This must follow the loading of the player and stats, because it sets the goal
        // thresholds that Update polls.
        InitializingLevel();

        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions
            .mainMission != MissionType.ProtectChopper)
        {
            // The player parts stay hidden until MoveToPositionPlayer shows them when the car
            // stops. ProtectChopper levels skip this and keep them visible from the start.
            foreach (var part in playerParts)
            {
                part.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Marks the spawner as activated before enabling it, so Update does not call this again.
    /// </summary>
    public void ActivateEnemySpawner()
    {
        enemySpawnerActivedOnce = true;
        enemySpawner.SetActive(true);
    }

    void Update()
    {
        // Escape toggles the pause in any scene except MainMenu. The pause itself is applied
        // further down, through Time.timeScale.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (activeScene != "MainMenu" && !paused)
            {
                PauseGame();
            }
            else if (activeScene != "MainMenu" && paused)
            {
                ResumeGame();
            }
        }

        // This counts down in scaled time, so the countdown stands still while the game is paused.
        if (roundStartTime > 0)
            roundStartTime -= Time.deltaTime;

        // This runs every frame, so experience gained at any time is checked and saved without a
        // separate call.
        LevelUP();

        // After the countdown, this branch runs every frame: it re-hides the blocker, keeps the
        // stopwatch running and polls the main mission's goal.
        if (roundStartTime <= 0)
        {
            disableControls.SetActive(false);
            stopwatchTimer.startStopwatch = true;
            LevelComplete(levelCompletionCondition);
        }

        if (roundStartTime <= 0 && !enemySpawnerActivedOnce)
        {
            ActivateEnemySpawner();
        }


        // The car state drives the camera. Stop moves the camera over to the player and Go moves
        // it onto the car, and each move runs once because of its flag.
        switch (car.currentCarState)
        {
            case Car.CarState.Stop:
                if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
                        .levelMissions.mainMission != MissionType.ProtectChopper && !cameraTargetToPlayerChangedOnce)
                {
                    Vector3 position = playerObj.transform.position;
                    // The z of -10 keeps the camera in front of the 2D scene.
                    position.z = -10;
                    StartCoroutine(MoveToPositionPlayer(cameraObj.transform, position, 1));
                }


                break;
            case Car.CarState.Go:
                if (!cameraTargetToCarChangedOnce)
                {
                    Vector3 position = carObj.transform.position;
                    position.z = -10;
                    // The camera is placed at y -12 and 5 units ahead of the car on x, rather than
                    // centred on it.
                    position.y = -12;
                    position.x += 5;
                    StartCoroutine(MoveToPositionCar(cameraObj.transform, position, 1));
                }


                break;
        }

        // In Protect levels, the death of the grandpa also ends the level; the player's death is
        // handled below. The failure panel opens after a 3 second delay.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions
            .mainMission == MissionType.Protect)
        {
            // The grandpa's death counts as a failure only while the player is still alive; the
            // player's own death is handled below.
            if (player.playerHealth > 0 && grandpa.GetComponent<Grandpa>().health <= 0)
            {
                if (playerDeathCheck == false)
                {
                    AudioManager._instance.PlaySound("Lose");
                    Invoke("MissionFailed", 3f);
                    SaveCoins();
                    playerDeathCheck = true;
                }
            }
        }

        // This block leaves playerDeathCheck unset, so the next block still runs in the same frame
        // and counts the death. With the two blocks swapped, the latch would be set first and
        // MissionFailed would never be scheduled.
        if (player.playerHealth <= 0 && playerDeathCheck == false)
        {
            AudioManager._instance.PlaySound("Lose");
            Invoke("MissionFailed", 3f);
            SaveCoins();
        }

        // The player's death is counted once; playerDeathCheck then stops the checks above.
        if (player.playerHealth <= 0 && playerDeathCheck == false)
        {
            playerDeaths = PlayerPrefs.GetInt("PlayerDeath");
            playerDeaths++;
            PlayerPrefs.SetInt("PlayerDeath", playerDeaths);
            playerDeathCheck = true;
        }

        // Time.timeScale is rewritten every frame from paused, so the pause methods only change
        // the flag and any timeScale set elsewhere lasts only until the next Update.
        if (paused)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }

        // The kill count is written to PlayerPrefs every frame.
        PlayerPrefs.SetInt("PlayerKills", playerKills);
    }

    /// <summary>
    /// Waits 1 second, eases obj toward targetPos, then snaps it there, sets the car speed to 15
    /// and turns camera following back on.
    /// </summary>
    public IEnumerator MoveToPosition(Transform obj, Vector3 targetPos, float duration = 1.5f)
    {
        yield return new WaitForSeconds(1);

        float elapsedTime = 0;
        while (elapsedTime < duration)
        {
            // The lerp starts from the current position, so each frame covers a growing share of
            // the remaining gap. The move slows as it closes in, and the final assignment after
            // the loop snaps it to the target.
            obj.position = Vector3.Lerp(obj.position, targetPos, (elapsedTime / duration));
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        obj.position = targetPos;
        car.carMoveSpeed = 15;
        cameraFollow.enabled = true;
    }

    /// <summary>
    /// Hands the camera from the car to the player. The flag is set before the first yield, and
    /// StartCoroutine runs the coroutine up to that yield at once, so Update in later frames does
    /// not start a second copy.
    /// </summary>
    public IEnumerator MoveToPositionPlayer(Transform obj, Vector3 targetPos, float duration = 1)
    {
        cameraTargetToPlayerChangedOnce = true;
        cameraFollow.enabled = false;
        yield return new WaitForSeconds(.5f);
        // The player parts appear 0.5 s after the car stops, and the camera starts moving 1 s
        // after that.
        foreach (var part in playerParts)
        {
            part.SetActive(true);
        }

        yield return new WaitForSeconds(1);

        float elapsedTime = 0;
        while (elapsedTime < duration)
        {
            obj.position = Vector3.Lerp(obj.position, targetPos, (elapsedTime / duration));
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        obj.position = targetPos;
        cameraFollow.target = playerObj;
        // Putting the car into End takes Update out of the Stop case, so this camera move is not
        // retriggered.
        car.currentCarState = Car.CarState.End;
        cameraFollow.enabled = true;
        Debug.Log("reached");
    }

    /// <summary>
    /// Hands the camera to the car. The car is held at speed 0 while the camera travels and is
    /// released at speed 15 when it arrives.
    /// </summary>
    public IEnumerator MoveToPositionCar(Transform obj, Vector3 targetPos, float duration = 1)
    {
        car.carMoveSpeed = 0;

        cameraTargetToCarChangedOnce = true;
        cameraFollow.enabled = false;
        yield return new WaitForSeconds(1);
        float elapsedTime = 0;
        while (elapsedTime < duration)
        {
            obj.position = Vector3.Lerp(obj.position, targetPos, (elapsedTime / duration));
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        obj.position = targetPos;
        cameraFollow.target = carObj;
        car.carMoveSpeed = 15;
        cameraFollow.enabled = true;
        Debug.Log("reached");
    }

    /// <summary>
    /// Switches the follow target at once and sets the flag, so Update's Go branch does not start
    /// the animated move to the car.
    /// </summary>
    public IEnumerator ChangeCameraTargetToCar()
    {
        cameraTargetToCarChangedOnce = true;
        cameraFollow.target = carObj;
        yield return true;
    }

    /// <summary>
    /// Hides every counter and the big-zombie spawner, then shows only the ones the main mission
    /// uses. It copies the configured numbers into the goal fields, and into PlayerData thresholds,
    /// that the mission checks compare against.
    /// </summary>
    public void InitializingLevel()
    {
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions
                .mainMission == MissionType.Protect)
        {
            // The grandpa is hidden here; the Protect case of the switch below shows it again.
            grandpa.SetActive(false);
        }

        timerUI.SetActive(false);
        zombieCounterUI.SetActive(false);
        distanceCounterUI.SetActive(false);
        blueCoinsCounterUI.SetActive(false);
        tntCounterUI.SetActive(false);
        bigZombieCounterUI.SetActive(false);
        if (bigZombieSpawner != null)
        {
            bigZombieSpawner.SetActive(false);
        }

        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions
            .mainMission)
        {
            case MissionType.Survive:
                timerUI.SetActive(true);
                timerInSeconds = Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat;
                break;
            case MissionType.KillZombies:
                zombieCounterUI.SetActive(true);
                // Float goals are cast to int by truncation, so a configured 12.7 becomes a goal
                // of 12 kills.
                enemiesToBeKilled = (int) Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat;
                break;
            case MissionType.TravelDistance:
                distanceCounterUI.SetActive(true);
                distanceToCover = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
                    .levelMissions.missionFloat;

                break;


            case MissionType.Protect:
                grandpa.SetActive(true);
                distanceCounterUI.SetActive(true);
                distanceToCover = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
                    .levelMissions.missionFloat;

                break;
            case MissionType.CollectBlueTicket:
                PlayerData.Instance.blueCoinsToBeCollected = (int) Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat;
                blueCoinsCounterUI.SetActive(true);

                break;
            case MissionType.ProtectChopper:
                timerInSeconds = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
                    .levelMissions.missionFloat;
                timerUI.SetActive(true);
                StartCoroutine(WaitAndEnableChopperUI());
                break;
            case MissionType.BlowUpTNT:
                PlayerData.Instance.tNTBoxesToDestroy = (int) Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat;
                tntCounterUI.SetActive(true);

                break;

            case MissionType.KillBigZombie:
                bigZombieToBeKilled = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
                    .levelMissions.missionFloat;
                bigZombieCounterUI.SetActive(true);
                bigZombieSpawner.SetActive(true);
                break;
        }


        // Mission2 and mission3 write to the same threshold fields. When both sub missions are of
        // one type, the mission3 value set later wins, and a TravelDistance or KillZombies sub
        // mission replaces the main mission's distanceToCover or enemiesToBeKilled.
        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mission2)
        {
            case SubMissionType.Health:
                PlayerData.Instance.healthToRemain = Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat2;

                break;
            case SubMissionType.TimeSpend:
                PlayerData.Instance.timeToSpend = Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat2;

                break;
            case SubMissionType.TravelDistance:
                distanceToCover = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
                    .levelMissions.missionFloat2;

                break;
            case SubMissionType.KillZombies:
                enemiesToBeKilled = (int) Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat2;

                break;
            case SubMissionType.HealthOfDependent:
                PlayerData.Instance.healthToRemain = Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat2;

                break;
            case SubMissionType.DestroyObstacles:
                PlayerData.Instance.obstaclesToBeDestroyed = (int) Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat2;

                break;
            case SubMissionType.KillByMeleWeapon:
                PlayerData.Instance.zombiesToBeKilledWithMelee = (int) Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat2;

                break;
            case SubMissionType.CollectCoins:
                PlayerData.Instance.coinsToBeCollected =
                    (int) Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions
                        .missionFloat2;

                break;
            default:
                break;
        }

        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mission3)
        {
            case SubMissionType.Health:
                PlayerData.Instance.healthToRemain = Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat3;

                break;
            case SubMissionType.TimeSpend:
                PlayerData.Instance.timeToSpend = Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat3;

                break;
            case SubMissionType.TravelDistance:
                distanceToCover = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
                    .levelMissions.missionFloat3;

                break;
            case SubMissionType.KillZombies:
                enemiesToBeKilled = (int) Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat3;

                break;
            case SubMissionType.HealthOfDependent:
                PlayerData.Instance.healthToRemain = Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat3;

                break;
            case SubMissionType.DestroyObstacles:
                PlayerData.Instance.obstaclesToBeDestroyed = (int) Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat3;

                break;
            case SubMissionType.KillByMeleWeapon:
                PlayerData.Instance.zombiesToBeKilledWithMelee = (int) Configurations.Instance.worldData[LevelManager.worldId]
                    .levelData[LevelManager.levelId].levelMissions.missionFloat3;

                break;
            case SubMissionType.CollectCoins:
                PlayerData.Instance.coinsToBeCollected =
                    (int) Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions
                        .missionFloat3;

                break;
            default:
                break;
        }

        // The main mission title is shown in the mission panel and copied into every mission1Text;
        // the sub mission titles fill mission2Text and mission3Text.
        mainMissionPanelText.text = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
            .levelMissions.missionTitle;
        mainMissionPanel.SetActive(true);

        for (int i = 0; i < mission1Text.Length; i++)
        {
            mission1Text[i].text = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
                .levelMissions.missionTitle;
        }

        for (int i = 0; i < mission2Text.Length; i++)
        {
            mission2Text[i].text = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
                .levelMissions.missionTitle2;
        }

        for (int i = 0; i < mission3Text.Length; i++)
        {
            mission3Text[i].text = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId]
                .levelMissions.missionTitle3;
        }
    }

    /// <summary>
    /// Shows the barrier info panel 6 seconds of scaled time after a ProtectChopper level starts.
    /// </summary>
    IEnumerator WaitAndEnableChopperUI()
    {
        yield return new WaitForSeconds(6);
        barrierInfoPanel.SetActive(true);
    }

    /// <summary>
    /// Clears the paused flag and destroys the objects tagged MenuManager and AudioManager before
    /// loading MainMenu. The loaded scene can then create its own copies of them without
    /// duplicates.
    /// </summary>
    public void NextLevel()
    {
        paused = false;
        Destroy(GameObject.FindGameObjectWithTag("MenuManager"));
        Destroy(GameObject.FindGameObjectWithTag("AudioManager"));
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Dispatches to the goal check for the main mission. The checks compare the live counters with
    /// the thresholds set in InitializingLevel, and a met goal moves the car to Lift once.
    /// </summary>
    public void LevelComplete(int levelComplete)
    {
        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions
            .mainMission)
        {
            case MissionType.Survive:
                TimerBased();
                break;
            case MissionType.KillZombies:
                EnemiesKilled(enemiesToBeKilled);
                break;
            case MissionType.TravelDistance:
                DistanceCovered(distanceToCover);
                break;
            case MissionType.Protect:
                ProtectGrandpa();
                break;
            case MissionType.CollectBlueTicket:
                LuckySeven();
                break;
            case MissionType.ProtectChopper:
                LoneSurvivor();
                break;
            case MissionType.BlowUpTNT:
                BlowUP();
                break;
            case MissionType.KillBigZombie:
                BigZombieKilled();
                break;
        }
    }

    /// <summary>
    /// Starts the cooldown of the backup friend in use. The current time is saved as a
    /// DateTime.ToBinary string under that friend's key, and its speedup is reset to 0. For any
    /// other value, only the friend slot is cleared.
    /// </summary>
    public void BackupSaveTimer()
    {
        backupFriendSaveTimerCalled = true;
        if (backupFriend == "Rock")
        {
            PlayerPrefs.SetString("RockCooldownTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("RockSpeedup", 0);
        }
        else if (backupFriend == "T101")
        {
            PlayerPrefs.SetString("T101CooldownTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("T101Speedup", 0);
        }
        else if (backupFriend == "Ninja")
        {
            PlayerPrefs.SetString("NinjaCooldownTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("NinjaSpeedup", 0);
        }
        else if (backupFriend == "Caveman")
        {
            PlayerPrefs.SetString("CavemanCooldownTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("CavemanSpeedup", 0);
        }

        PlayerPrefs.SetString("FriendSlot", string.Empty);
    }

    /// <summary>
    /// Marks the first sub mission as done. Its key uses mission index 1, with 0 for the main
    /// mission and 2 for the other sub mission.
    /// </summary>
    void Mission2Done()
    {
        mission2Complete = true;

        string key = string.Format("WORLD_{0}LEVEL_{1}MISSION_{2}", LevelManager.worldId, LevelManager.levelId, 1);

        // TotalStars is incremented only when PlayerPrefs has no entry under this key, so
        // replaying a cleared mission does not add another star.
        if (!PlayerPrefs.HasKey(key))
        {
            int totalStars = PlayerPrefs.GetInt("TotalStars");
            totalStars++;
            PlayerPrefs.SetInt("TotalStars", totalStars);
        }

        if (!PlayerPrefz.GetBool(key, false))
        {
            PlayerPrefz.SetBool(key, true);
        }
    }

    void Mission3Done()
    {
        mission3Complete = true;

        string key = string.Format("WORLD_{0}LEVEL_{1}MISSION_{2}", LevelManager.worldId, LevelManager.levelId, 2);

        if (!PlayerPrefs.HasKey(key))
        {
            int totalStars = PlayerPrefs.GetInt("TotalStars");
            totalStars++;
            PlayerPrefs.SetInt("TotalStars", totalStars);
        }
        if (!PlayerPrefz.GetBool(key, false))
        {
            PlayerPrefz.SetBool(key, true);
        }
    }

    /// <summary>
    /// Records the main mission as cleared, unlocks the next level's key (levelId + 1), evaluates
    /// both sub missions and then saves PlayerPrefs, so that all the writes reach disk together.
    /// </summary>
    public void CheckMissionStatus()
    {
        mission1Complete = true;

        string key = string.Format("WORLD_{0}LEVEL_{1}MISSION_{2}", LevelManager.worldId, LevelManager.levelId, 0);

        if (!PlayerPrefs.HasKey(key))
        {
            int totalStars = PlayerPrefs.GetInt("TotalStars");
            totalStars++;
            PlayerPrefs.SetInt("TotalStars", totalStars);
        }

        PlayerPrefz.SetBool(key, true);

        PlayerPrefz.SetBool(
            string.Format("WORLD_{0}LEVEL_{1}UNLOCKED", LevelManager.worldId, LevelManager.levelId + 1), true);



        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mission2)
        {
            case SubMissionType.Health:
                if (HealthRemaining() >= PlayerData.Instance.healthToRemain)
                {
                    Mission2Done();
                }

                break;
            case SubMissionType.TimeSpend:
                // TimeSpend passes when the stopwatch reading is at or under the limit. For
                // example, a limit of 90 passes at 75 seconds and fails at 95.
                if (stopwatchTimer.seconds <= PlayerData.Instance.timeToSpend)
                {
                    Mission2Done();
                }

                break;
            case SubMissionType.TravelDistance:
                // DistanceCover truncates the distance before the comparison, so 29.9 units counts
                // as 29 against a goal of 30.
                if (DistanceCover() >= distanceToCover)
                {
                    Mission2Done();
                }

                break;
            case SubMissionType.KillZombies:
                if (enemiesKilled >= enemiesToBeKilled)
                {
                    Mission2Done();
                }

                break;
            case SubMissionType.HealthOfDependent:
                // This reads the grandpa's Grandpa component, so that object must have one even on
                // levels without the Protect mission.
                if (grandpa.GetComponent<Grandpa>().health >= PlayerData.Instance.healthToRemain)
                {
                    Mission2Done();
                }

                break;
            case SubMissionType.DestroyObstacles:
                if (obstaclesDestroyed >= PlayerData.Instance.obstaclesToBeDestroyed)
                {
                    Mission2Done();
                }

                break;
            case SubMissionType.KillByMeleWeapon:
                if (zombiesKilledWithMelee >= PlayerData.Instance.zombiesToBeKilledWithMelee)
                {
                    Mission2Done();
                }

                break;
            case SubMissionType.UseM3:

                if (useM3)
                {
                    Mission2Done();
                }

                break;
            case SubMissionType.UseAWP:
                if (useAWP)
                {
                    Mission2Done();
                }

                break;
            case SubMissionType.CollectCoins:
                if (coins >= PlayerData.Instance.coinsToBeCollected)
                {
                    Mission2Done();
                }

                break;

            default:
                break;
        }

        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mission3)
        {
            case SubMissionType.Health:
                if (HealthRemaining() >= PlayerData.Instance.healthToRemain)
                {
                    Mission3Done();
                }

                break;
            case SubMissionType.TimeSpend:
                if (stopwatchTimer.seconds <= PlayerData.Instance.timeToSpend)
                {
                    Mission3Done();
                }

                break;
            case SubMissionType.TravelDistance:
                if (DistanceCover() >= distanceToCover)
                {
                    Mission3Done();
                }

                break;
            case SubMissionType.KillZombies:
                if (enemiesKilled >= enemiesToBeKilled)
                {
                    Mission3Done();
                }

                break;
            case SubMissionType.HealthOfDependent:
                if (grandpa.GetComponent<Grandpa>().health >= PlayerData.Instance.healthToRemain)
                {
                    Mission3Done();
                }

                break;
            case SubMissionType.DestroyObstacles:
                if (obstaclesDestroyed >= PlayerData.Instance.obstaclesToBeDestroyed)
                {
                    Mission3Done();
                }

                break;
            case SubMissionType.KillByMeleWeapon:
                if (zombiesKilledWithMelee >= PlayerData.Instance.zombiesToBeKilledWithMelee)
                {
                    Mission3Done();
                }

                break;
            case SubMissionType.UseM3:

                if (useM3)
                {
                    Mission3Done();
                }

                break;
            case SubMissionType.UseAWP:
                if (useAWP)
                {
                    Mission3Done();
                }

                break;
            case SubMissionType.CollectCoins:
                if (coins >= PlayerData.Instance.coinsToBeCollected)
                {
                    Mission3Done();
                }

                break;

            default:
                break;
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Straight-line distance from the start position captured in Start to where the player is now,
    /// truncated to a whole number.
    /// </summary>
    private int DistanceCover()
    {
        float distance = Vector3.Distance(playerPosition, player.transform.position);
        return (int) distance;
    }

    private void BigZombieKilled()
    {
        if (bigZombieKilled >= bigZombieToBeKilled && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }
    }

    private void ProtectGrandpa()
    {
        // Measured in 2D from the grandpa's own start position, not the player's. When the goal is
        // reached, the grandpa's BoxCollider2D is turned off.
        distanceCovered = Vector2.Distance(grandpa.GetComponent<Grandpa>().startPos,
            grandpa.transform.position);
        if (distanceCovered >= distanceToCover && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
            grandpa.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    private void BlowUP()
    {
        if (tNTBoxesDestroyed >= PlayerData.Instance.tNTBoxesToDestroy && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }
    }

    private void LuckySeven()
    {
        if (blueCoinsCollected >= PlayerData.Instance.blueCoinsToBeCollected && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }
    }


    /// <summary>
    /// Health as a percentage of maximum health: the current health divided by playerHP, scaled by
    /// 100. The result is also stored in remHealth.
    /// </summary>
    private float HealthRemaining()
    {
        return remHealth = (player.playerHealth / playerHP) * 100;
    }

    private void EnemiesKilled(int enemiesToKill)
    {
        // The comparison uses the field enemiesToBeKilled, whatever value is passed in. While the
        // kills are still below the goal, mission1Complete is reset to false every frame.
        enemiesToKill = enemiesToBeKilled;
        if (enemiesKilled >= enemiesToKill)
        {
            if (!liftCallOnce)
            {
                car.currentCarState = Car.CarState.Lift;
                ShowArrowIndicator();
                liftCallOnce = true;
            }
        }
        else
        {
            mission1Complete = false;
        }
    }

    private void DistanceCovered(float distanceToBeCovered)
    {
        // This is the same measure as DistanceCover, kept as a float and stored in
        // distanceCovered.
        distanceCovered = Vector3.Distance(playerPosition, player.transform.position);

        if (distanceCovered >= distanceToBeCovered && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }
    }

    void TimerBased()
    {
        // The Timer component is enabled on every poll, and its remaining time reaching 0 or less
        // completes the mission.
        FindObjectOfType<Timer>().enabled = true;
        Timer timer = FindObjectOfType<Timer>();
        if (timer.timer <= 0 && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }
    }

    /// <summary>
    /// Points toward the car only when it is more than 10 units away in 2D: right if the car's x is
    /// greater, left if it is smaller, and no arrow at equal x.
    /// </summary>
    void ShowArrowIndicator()
    {
        if (Vector2.Distance(carObj.transform.position, playerObj.transform.position) > 10)
        {
            if (carObj.transform.position.x > playerObj.transform.position.x)
            {
                StartCoroutine(ArrowIndicatorRight());
            }

        }

        if (Vector2.Distance(carObj.transform.position, playerObj.transform.position) > 10)
        {
            if (carObj.transform.position.x < playerObj.transform.position.x)
            {
                StartCoroutine(ArrowIndicatorLeft());
            }

        }
    }

    IEnumerator ArrowIndicatorRight()
    {
        rightArrow.SetActive(true);

        // The arrow stays up for 7 seconds of scaled time, so a pause extends how long it is
        // visible.
        yield return new WaitForSeconds(7);
        rightArrow.SetActive(false);
    }

    IEnumerator ArrowIndicatorLeft()
    {
        leftArrow.SetActive(true);

        yield return new WaitForSeconds(7);
        leftArrow.SetActive(false);
    }

    void LoneSurvivor()
    {
        FindObjectOfType<Timer>().enabled = true;
        Timer timer = FindObjectOfType<Timer>();
        if (timer.timer <= 0 && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();

            liftCallOnce = true;
        }
    }

    /// <summary>
    /// This runs every frame and grants at most one level per call. For example, with 25 experience
    /// and a threshold of 10, one frame levels up and raises the threshold to 20, the next frame
    /// levels up again and raises it to 40, and then the leveling stops. Experience is not reduced
    /// on level-up.
    /// </summary>
    void LevelUP()
    {
        bool effectAdded = false;

        if (playerExp >= expForNextLevel)
        {
            playerLevel++;
            if (!effectAdded)
            {
                // The effect spawns 1 unit above the Player-tagged object and is destroyed after
                // 2.5 seconds.
                var clone = Instantiate(levelUpEffect,
                    GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0, 1, 0),
                    Quaternion.identity);
                effectAdded = true;
                Destroy(clone, 2.5f);
            }

            expForNextLevel *= 2;
            // Each level adds 5 to the saved bonus, to maximum health and to current health, so
            // the gain carries into later sessions through Awake.
            playerHealthBonus += 5;
            playerHP += 5;
            player.playerHealth += 5;

            PlayerPrefs.SetInt("PlayerHPBonus", playerHealthBonus);
            PlayerPrefs.SetInt("PlayerLevel", playerLevel);
            PlayerPrefs.SetInt("ToNextLevel", expForNextLevel);
            PlayerPrefs.SetInt("PlayerExp", playerExp);
        }
        else
        {
            PlayerPrefs.SetInt("PlayerExp", playerExp);
        }
    }

    /// <summary>
    /// Persists only playerCoins; the round's coins and exp are used for display only.
    /// </summary>
    public void SaveCoins()
    {
        PlayerPrefs.SetInt("PlayerCoins", playerCoins);
    }

    public void MissionSuccess()
    {
        // The pause is applied 1 second later, through PauseGameCo, so the win sound and the panel
        // can start first.
        StartCoroutine(PauseGameCo());
        AudioManager._instance.PlaySound("Win");
        mobileControls.SetActive(false);
        successPanel.SetActive(true);
        // The reward is added both to the persisted total and to the round's displayed coins, and
        // the total is saved straight away.
        playerCoins += playerMissionSuccessCoinsReward;
        SaveCoins();
        coins += playerMissionSuccessCoinsReward;
        expText.text = exp.ToString();
        coinsText.text = coins.ToString();
        clearStarImg[0].sprite = mission1Complete ? starSp[1] : starSp[0];
        clearStarImg[1].sprite = mission2Complete ? starSp[1] : starSp[0];
        clearStarImg[2].sprite = mission3Complete ? starSp[1] : starSp[0];
        // Using a backup friend in the level starts its cooldown, whether the level was won or
        // lost.
        BackupSaveTimer();
    }

    public void MissionFailed()
    {
        StartCoroutine(PauseGameCo());
        mobileControls.SetActive(false);
        failedPanel.SetActive(true);
        expTextFailed.text = exp.ToString();
        coinsTextFailed.text = coins.ToString();
        failedStarImg[0].sprite = mission1Complete ? starSp[1] : starSp[0];
        failedStarImg[1].sprite = mission2Complete ? starSp[1] : starSp[0];
        failedStarImg[2].sprite = mission3Complete ? starSp[1] : starSp[0];
        BackupSaveTimer();
        // Update sets timeScale from paused on the next frame, so this zero holds only until
        // paused becomes true through PauseGameCo.
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Leaves the level for MainMenu, destroying the tagged MenuManager and AudioManager objects
    /// first, just as NextLevel does.
    /// </summary>
    public void Retry()
    {
        paused = false;
        Destroy(GameObject.FindGameObjectWithTag("MenuManager"));
        Destroy(GameObject.FindGameObjectWithTag("AudioManager"));

        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Only sets the flag and swaps the UI; Update applies the pause by setting Time.timeScale to
    /// 0.
    /// </summary>
    public void PauseGame()
    {
        paused = true;
        mobileControls.SetActive(false);
        pauseScreen.SetActive(true);
    }

    public void ResumeGame()
    {
        mobileControls.SetActive(true);
        pauseScreen.SetActive(false);
        paused = false;
    }

    /// <summary>
    /// Reloads the current scene by build index, with paused cleared first so the new round does
    /// not start paused.
    /// </summary>
    public void RetryLevel()
    {
        paused = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so this delay only finishes while timeScale is above 0.
    /// </summary>
    IEnumerator PauseGameCo()
    {
        yield return new WaitForSeconds(1f);
        paused = true;
    }
}
