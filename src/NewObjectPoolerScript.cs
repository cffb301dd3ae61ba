/*
 * Keeps a pool of alien objects. Start fills it with pooledAmount inactive copies, each a random
 * pick from three prefabs. GetPooledObject hands out the first inactive one or, if willGrow is
 * set, a new copy. An object counts as free whenever it is inactive in the hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class NewObjectPoolerScript : MonoBehaviour
{
    public static NewObjectPoolerScript current;
    public int pooledAmount = 5;
    public int alienYellowCount;

    public bool willGrow = true;

    public GameObject pooledObject;
    public GameObject pooledObject2;
    public GameObject pooledObject3;

    List<GameObject> pooledObjects;

    private void Awake()
    {
        current = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            // Each prefab is picked with a chance of one in three.
            int random = Random.Range(0, 3);
            switch (random)
            {
                case 0:
                    GameObject obj = Instantiate(pooledObject);
                    alienYellowCount++;
                    // Each new copy gets the next sorting order, 1 through pooledAmount, so later
                    // copies draw above earlier ones.
                    obj.GetComponent<SortingGroup>().sortingOrder = alienYellowCount;
                    obj.SetActive(false);
                    pooledObjects.Add(obj);
                    break;
                case 1:
                    GameObject obj1 = Instantiate(pooledObject2);
                    alienYellowCount++;
                    obj1.GetComponent<SortingGroup>().sortingOrder = alienYellowCount;
                    obj1.SetActive(false);
                    pooledObjects.Add(obj1);
                    break;
                case 2:
                    GameObject obj2 = Instantiate(pooledObject3);
                    alienYellowCount++;
                    obj2.GetComponent<SortingGroup>().sortingOrder = alienYellowCount;
                    obj2.SetActive(false);
                    pooledObjects.Add(obj2);
                    break;

            }






        }


    }


    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // The first inactive object in list order is reused.
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        if (willGrow)
        {
            // Growth copies only the first prefab; the copy is added to the pool and returned as
            // instantiated.
            GameObject obj = Instantiate(pooledObject);
            pooledObjects.Add(obj);
            return obj;
        }
        // Null when every object is in use and growth is off.
        return null;
    }
}
