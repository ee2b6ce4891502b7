/*
 * Spawns pickup prefabs by name from one lazily created, scene-persistent instance. Awake loads
 * every GameObject under Resources/pickups into a name lookup and a name list. Spawn with a null
 * name picks one of those names at random.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickupSpawner : MonoBehaviour
{
    static PickupSpawner _instance;
    static PickupSpawner Instance
    {
        get
        {
            // Creating the component runs Awake at once, and Awake sets _instance, so the getter
            // can return it straight after.
            if (_instance == null)
            {
                GameObject newInstance = new GameObject("PickupSpawner");
                newInstance.AddComponent<PickupSpawner>();
            }
            return _instance;
        }
    }

    Dictionary<string, GameObject> pickups;
    List<string> names;

    void Awake()
    {
        // A second spawner removes itself so only the first loaded lookup is used.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        // Keeps the spawner and its loaded prefabs across scene loads.
        DontDestroyOnLoad(gameObject);

        pickups = new Dictionary<string, GameObject>();
        names = new List<string>();

        Object[] resources = Resources.LoadAll("pickups", typeof(GameObject));
        foreach(Object pickup in resources)
        {
            GameObject pickupObject = pickup as GameObject;
            // Dictionary.Add throws on a repeated key, so two prefabs with the same name stop
            // loading.
            pickups.Add(pickupObject.name, pickupObject);
            names.Add(pickupObject.name);
        }
    }

    public static void Spawn(string name, Vector3 location)
    {
        if (name == null)
        {
            // Random.Range with ints excludes the upper bound, so every index from 0 to Count-1 is
            // possible.
            name = Instance.names[Random.Range(0, Instance.names.Count)];
            // Recursion runs once, now with a non-null name, taking the lookup path below.
            Spawn(name, location);
        }
        else
        {
            if (Instance.pickups.ContainsKey(name) == false)
            {
                Debug.LogWarning("Attempting to spawn missing pickup: " + name);
            }
            else
            {
                GameObject prefab = Instance.pickups[name];
                Instantiate(prefab, location, Quaternion.identity);
            }
        }
    }
}
