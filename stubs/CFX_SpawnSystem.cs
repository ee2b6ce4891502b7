// Stand-in for the CFX effects pool (CFX_SpawnSystem): hands out an instance of the effect prefab, active as asked.
using UnityEngine;

public static class CFX_SpawnSystem
{
    public static GameObject GetNextObject(GameObject sourceObj, bool activateObject)
    {
        GameObject instance = (GameObject)Object.Instantiate(sourceObj);
        instance.SetActive(activateObject);
        return instance;
    }
}
