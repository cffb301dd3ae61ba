/*
 * Swaps the sky, background and road sprites for the current world, then scatters decoration
 * prefabs at random whole-number points inside a rectangle on the road. Start reads the current
 * level's mission data from Configurations. Only when the level's scene name is "World1" does it
 * call one of three placement routines: a TNT variant, a blue-ticket variant that also places slot
 * machines, or a plain variant. In each routine, every new point must lie at least
 * minDistanceBetweenObjects from the point placed just before it. That previous point carries over
 * from the decoration loop into the slot-machine or TNT-box loop. Each instance's sorting order is
 * then moved by one, depending on whether it sits above or below that previous point.
 */
using UnityEngine;

public class EnvManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by LevelManager.worldId in Awake, so it needs an entry for every world id that can
    /// be active; each entry supplies the three sprites assigned there.
    /// </summary>
    public WorldSprites[] worldSprites;

    public SpriteRenderer skyRend;
    public SpriteRenderer bgRend;
    public SpriteRenderer roadRend;

    public GameObject cylinderPrefab;
    public GameObject plasticTrashCanPrefab;
    public GameObject tntBoxPrefab;
    public GameObject slotMachinePrefab;
    public GameObject letterBoxPrefab;
    public GameObject televisionPrefab;

    /// <summary>
    /// How many decoration prefabs each routine spawns; with zero the decoration loop is skipped
    /// and the previous point stays at the origin for the slot-machine or TNT loop.
    /// </summary>
    public int decorationItemsNumber;
    /// <summary>
    /// Both this and tntBoxNumber are overwritten in Start with the same missionFloat value, so
    /// inspector values are replaced before any spawning happens.
    /// </summary>
    public int slotMachineNumber;
    public int tntBoxNumber;

    /// <summary>
    /// These are passed to Random.Range with integer arguments, so the max is exclusive: minYPos 0
    /// and maxYPos 3 gives y of 0, 1 or 2. The x bounds work the same way, and positions are always
    /// whole numbers.
    /// </summary>
    public int minYPos;
    public int maxYPos;
    public int minXPos;
    public int maxXPos;

    /// <summary>
    /// Distance is compared against the previous placement only, not against all earlier objects,
    /// so two items that are not consecutive may still land close together. Each redraw loop ends
    /// only once the ranges yield a point this far from the previous one.
    /// </summary>
    public int minDistanceBetweenObjects;

    private void Awake()
    {
        // This runs in Awake, before this component's Start, so the sprites are set before
        // decoration spawns; worldId must be a valid index into worldSprites.
        skyRend.sprite = worldSprites[LevelManager.worldId].sky;
        bgRend.sprite = worldSprites[LevelManager.worldId].bg;
        roadRend.sprite = worldSprites[LevelManager.worldId].road;
    }

    private void Start()
    {
        // The cast truncates toward zero: a missionFloat of 3.7 gives 3.
        slotMachineNumber =
            (int) Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions
                .missionFloat;
        tntBoxNumber =
            (int) Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions
                .missionFloat;
        // Decoration runs only for scene name "World1"; for any other scene the counts are still
        // read but nothing is spawned.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].sceneName ==
            "World1")
        {
            SetUpDecoration();
        }
    }

    void SetUpDecoration()
    {
        // BlowUpTNT and CollectBlueTicket each get their own routine; every other mission type
        // falls back to the plain decoration set.
        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions
            .mainMission)
        {
            case MissionType.BlowUpTNT:
                TNTLevelDecoration();
                break;
            case MissionType.CollectBlueTicket:
                TokensLevelDecoration();
                break;
            default:
                NormalLevelDecoration();
                break;
        }
    }

    /// <summary>
    /// Chooses among all four decoration prefabs and adds no mission objects.
    /// </summary>
    void NormalLevelDecoration()
    {
        // Spawns the decoration items at random spots on the road at the specified item number amount.

        var objectSpawnVectorPrevious = new Vector2(0, 0);
        // The previous point starts at the origin, so the first item must also lie at least
        // minDistanceBetweenObjects from (0, 0).
        var objectSpawnVector = new Vector2(0, 0);
        GameObject go;

        int randomXPos;
        int randomYPos;

        // Each pass spawns exactly one item, once a point far enough from the previous one has
        // been found.
        for (int i = 0; i < decorationItemsNumber; i++)
        {
            randomXPos = Random.Range(minXPos, maxXPos);
            randomYPos = Random.Range(minYPos, maxYPos);
            objectSpawnVector = new Vector2(randomXPos, randomYPos);

            // The while repeats this same test and draws a fresh x and y together on each try.
            // Example with minDistanceBetweenObjects 3: previous (2, 1) and a draw of (3, 1) give
            // distance 1, so it redraws; (6, 1) gives 4 and is kept.
            if (Vector2.Distance(objectSpawnVectorPrevious, objectSpawnVector) < minDistanceBetweenObjects)
            {
                while (Vector2.Distance(objectSpawnVectorPrevious, objectSpawnVector) < minDistanceBetweenObjects)
                {
                    randomXPos = Random.Range(minXPos, maxXPos);
                    randomYPos = Random.Range(minYPos, maxYPos);
                    objectSpawnVector = new Vector2(randomXPos, randomYPos);
                }
            }

            // Integer Random.Range excludes the upper bound, so this picks 0 to 3, one case per
            // prefab, with equal chance.
            switch (Random.Range(0, 4))
            {
                case 0:

                    GameObject plasticTrashCanPrefabCopy = Instantiate(plasticTrashCanPrefab, objectSpawnVector,
                        Quaternion.identity);
                    // go is the same object as the copy, so the lines below read and write one
                    // SortingGroup: the copy's freshly instantiated order moves down or up by one.
                    go = plasticTrashCanPrefabCopy;
                    // A higher y than the previous item lowers the order by one, and a lower y
                    // raises it by one; an equal y leaves it unchanged. Example: an instantiated
                    // order of 5, previous y 2 and this y 4 gives order 4.
                    if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
                    {
                        plasticTrashCanPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }
                    else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
                    {
                        plasticTrashCanPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
                case 1:
                    GameObject cylinderPrefabCopy = Instantiate(cylinderPrefab, objectSpawnVector, Quaternion.identity);
                    go = cylinderPrefabCopy;
                    if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
                    {
                        cylinderPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }
                    else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
                    {
                        cylinderPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
                case 2:
                    GameObject letterBoxPrefabCopy =
                        Instantiate(letterBoxPrefab, objectSpawnVector, Quaternion.identity);
                    go = letterBoxPrefabCopy;
                    if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
                    {
                        letterBoxPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }
                    else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
                    {
                        letterBoxPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
                case 3:
                    // Quaternion.Euler(0, 0, 0) is the same rotation as the Quaternion.identity
                    // used in the other cases.
                    GameObject televisionPrefabCopy = Instantiate(televisionPrefab, objectSpawnVector,
                        Quaternion.Euler(0, 0, 0));
                    go = televisionPrefabCopy;
                    if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
                    {
                        televisionPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }
                    else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
                    {
                        televisionPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
            }

            // This placement becomes the reference for the next one's distance check and sorting
            // step.
            objectSpawnVectorPrevious = objectSpawnVector;
        }
    }

    /// <summary>
    /// Uses only three decoration prefabs and leaves out the television, then places
    /// slotMachineNumber slot machines.
    /// </summary>
    void TokensLevelDecoration()
    {
        // Spawns the decoration items at random spots on the road at the specified item number amount.
        // Also spawns the blue tokens onto the road.

        var objectSpawnVectorPrevious = new Vector2(0, 0);
        var objectSpawnVector = new Vector2(0, 0);
        GameObject go;

        int randomXPos;
        int randomYPos;

        for (int i = 0; i < decorationItemsNumber; i++)
        {
            randomXPos = Random.Range(minXPos, maxXPos);
            randomYPos = Random.Range(minYPos, maxYPos);
            objectSpawnVector = new Vector2(randomXPos, randomYPos);

            if (Vector2.Distance(objectSpawnVectorPrevious, objectSpawnVector) < minDistanceBetweenObjects)
            {
                while (Vector2.Distance(objectSpawnVectorPrevious, objectSpawnVector) < minDistanceBetweenObjects)
                {
                    randomXPos = Random.Range(minXPos, maxXPos);
                    randomYPos = Random.Range(minYPos, maxYPos);
                    objectSpawnVector = new Vector2(randomXPos, randomYPos);
                }
            }

            // The range is 0 to 2, so only the trash can, cylinder and letter box can be picked
            // here.
            switch (Random.Range(0, 3))
            {
                case 0:
                    GameObject plasticTrashCanPrefabCopy = Instantiate(plasticTrashCanPrefab, objectSpawnVector,
                        Quaternion.identity);
                    go = plasticTrashCanPrefabCopy;
                    if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
                    {
                        plasticTrashCanPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }
                    else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
                    {
                        plasticTrashCanPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
                case 1:
                    GameObject cylinderPrefabCopy = Instantiate(cylinderPrefab, objectSpawnVector, Quaternion.identity);
                    go = cylinderPrefabCopy;
                    if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
                    {
                        cylinderPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }
                    else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
                    {
                        cylinderPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
                case 2:
                    GameObject letterBoxPrefabCopy =
                        Instantiate(letterBoxPrefab, objectSpawnVector, Quaternion.identity);
                    go = letterBoxPrefabCopy;
                    if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
                    {
                        letterBoxPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }
                    else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
                    {
                        letterBoxPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
            }

            // Carries the last decoration point into the slot-machine loop, so the first slot
            // machine is spaced from it rather than from the origin.
            objectSpawnVectorPrevious = objectSpawnVector;
        }

        // Runs as many times as the truncated missionFloat read in Start; zero or a negative value
        // places none.
        for (int i = 0; i < slotMachineNumber; i++)
        {
            randomXPos = Random.Range(minXPos, maxXPos);
            randomYPos = Random.Range(minYPos, maxYPos);
            objectSpawnVector = new Vector2(randomXPos, randomYPos);

            // Uses the same distance rule and redraw as the decorations.
            if (Vector2.Distance(objectSpawnVectorPrevious, objectSpawnVector) < minDistanceBetweenObjects)
            {
                while (Vector2.Distance(objectSpawnVectorPrevious, objectSpawnVector) < minDistanceBetweenObjects)
                {
                    randomXPos = Random.Range(minXPos, maxXPos);
                    randomYPos = Random.Range(minYPos, maxYPos);
                    objectSpawnVector = new Vector2(randomXPos, randomYPos);
                }
            }

            GameObject slotMachinePrefabCopy = Instantiate(slotMachinePrefab, objectSpawnVector, Quaternion.Euler(0, 0, 0));
            go = slotMachinePrefabCopy;
            // Uses the same one-step sorting adjustment as the decorations.
            if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
            {
                slotMachinePrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                    go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
            }
            else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
            {
                slotMachinePrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                    go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
            }

            objectSpawnVectorPrevious = objectSpawnVector;
        }
    }

    /// <summary>
    /// Uses the trash can, cylinder and television and leaves out the letter box, then places
    /// tntBoxNumber TNT boxes.
    /// </summary>
    void TNTLevelDecoration()
    {
        // Spawns the decoration items at random spots on the road at the specified item number amount.
        // Also spawns the tnt boxes onto the road.

        var objectSpawnVectorPrevious = new Vector2(0, 0);
        var objectSpawnVector = new Vector2(0, 0);
        GameObject go;

        int randomXPos;
        int randomYPos;

        for (int i = 0; i < decorationItemsNumber; i++)
        {
            randomXPos = Random.Range(minXPos, maxXPos);
            randomYPos = Random.Range(minYPos, maxYPos);
            objectSpawnVector = new Vector2(randomXPos, randomYPos);

            // The prefab index is drawn before the position, so the positional redraws below never
            // change which prefab is chosen.
            int decorationPrefabIndex = Random.Range(0, 3);

            if (Vector2.Distance(objectSpawnVectorPrevious, objectSpawnVector) < minDistanceBetweenObjects)
            {
                while (Vector2.Distance(objectSpawnVectorPrevious, objectSpawnVector) < minDistanceBetweenObjects)
                {
                    randomXPos = Random.Range(minXPos, maxXPos);
                    randomYPos = Random.Range(minYPos, maxYPos);
                    objectSpawnVector = new Vector2(randomXPos, randomYPos);
                }
            }

            // Here case 2 is the television, whereas in the other two routines case 2 is the
            // letter box.
            switch (decorationPrefabIndex)
            {
                case 0:
                    GameObject plasticTrashCanPrefabCopy = Instantiate(plasticTrashCanPrefab, objectSpawnVector,
                        Quaternion.identity);
                    go = plasticTrashCanPrefabCopy;
                    if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
                    {
                        plasticTrashCanPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }
                    else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
                    {
                        plasticTrashCanPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
                case 1:
                    GameObject cylinderPrefabCopy = Instantiate(cylinderPrefab, objectSpawnVector, Quaternion.identity);
                    go = cylinderPrefabCopy;
                    if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
                    {
                        cylinderPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }
                    else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
                    {
                        cylinderPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
                case 2:
                    GameObject televisionPrefabCopy = Instantiate(televisionPrefab, objectSpawnVector,
                        Quaternion.Euler(0, 0, 0));
                    go = televisionPrefabCopy;
                    if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
                    {
                        televisionPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
                    }
                    else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
                    {
                        televisionPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                            go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
                    }

                    break;
            }

            objectSpawnVectorPrevious = objectSpawnVector;
        }

        // Like the slot-machine loop, this starts from the last decoration point and spaces each
        // box only from the one placed just before it.
        for (int i = 0; i < tntBoxNumber; i++)
        {
            randomXPos = Random.Range(minXPos, maxXPos);
            randomYPos = Random.Range(minYPos, maxYPos);
            objectSpawnVector = new Vector2(randomXPos, randomYPos);

            // This redraws until the gap reaches minDistanceBetweenObjects, as the loops above do.
            while (Vector2.Distance(objectSpawnVectorPrevious, objectSpawnVector) < minDistanceBetweenObjects)
            {
                randomXPos = Random.Range(minXPos, maxXPos);
                randomYPos = Random.Range(minYPos, maxYPos);
                objectSpawnVector = new Vector2(randomXPos, randomYPos);
            }

            // TNT boxes use identity rotation and the same sorting step as the decorations.
            GameObject tntBoxPrefabCopy = Instantiate(tntBoxPrefab, objectSpawnVector, Quaternion.identity);
            go = tntBoxPrefabCopy;
            if (objectSpawnVector.y > objectSpawnVectorPrevious.y)
            {
                tntBoxPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                    go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
            }
            else if (objectSpawnVector.y < objectSpawnVectorPrevious.y)
            {
                tntBoxPrefabCopy.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder =
                    go.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
            }

            go = tntBoxPrefabCopy;
            objectSpawnVectorPrevious = objectSpawnVector;
        }
    }

    /// <summary>
    /// Serializable so the worldSprites array can be filled in the inspector; each entry holds one
    /// world's three sprites.
    /// </summary>
    [System.Serializable]
    public struct WorldSprites
    {
        public Sprite sky;
        public Sprite bg;
        public Sprite road;
    }
}
