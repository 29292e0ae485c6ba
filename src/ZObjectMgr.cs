/*
 * Keeps pools of inactive GameObject copies per prefab name, loaded from Resources under Prefabs/,
 * and hands them out by reactivating and moving them. AddNewObject fills a pool up front, and
 * CreateContainer creates each pool list and its zeroed cursor in objectCountContainer together,
 * so the two dictionaries share keys. Spawn2D, Spawn3D and ChangeParent walk a pool round-robin
 * with that cursor. SpawnRegisteredObject instead picks the first inactive copy and grows the pool
 * when none is free. Every spawn method looks up its pool directly, so the pool must be created
 * before spawning from it, or the dictionary lookup throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZObjectMgr : ZSingleton<ZObjectMgr>
{
    /// <summary>
    /// Keyed by the prefab asset name. The copies inside carry an index suffix on their own names,
    /// so they do not match the key.
    /// </summary>
    public Dictionary<string, List<GameObject>> objectContainer = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Index of the next copy that Spawn2D, Spawn3D and ChangeParent hand out for each pool.
    /// </summary>
    public Dictionary<string, int> objectCountContainer = new Dictionary<string, int>();

    /// <summary> Get container from prefab name </summary>
    public List<GameObject> CreateContainer(string prefabName)
    {
        // Both dictionaries get the key at the same time, so every pool has a cursor starting at
        // 0. A second call with the same name returns the existing list, so repeated AddNewObject
        // calls append to one pool.
        if (!objectContainer.ContainsKey(prefabName))
        {
            List<GameObject> newContainer = new List<GameObject>();
            objectContainer.Add(prefabName, newContainer);
            objectCountContainer.Add(prefabName, 0);
            return newContainer;
        }
        else
        {
            return objectContainer[prefabName];
        }

    }

    /// <summary> Register Object, easiest way to regis object is put the object in then fill the object inspector in Editor Scene. 
    /// Then the function will automatically retrieved the name of the prefab you fill and create it according to the capacity you assigned </summary>
    public void AddNewObject(GameObject prefabObject, uint capacity, string objParentName)
    {
        // The pool key is the passed object's name, and the asset is loaded again from Resources
        // by that name, so the name must match a prefab under Resources/Prefabs.
        string prefabName = prefabObject.name;
        GameObject parentObj = GameObject.Find(objParentName);
        // The container is created before the load check, so a failed load still leaves an empty
        // pool registered under this name.
        var prefabContainer = CreateContainer(prefabName);
        GameObject loadedPrefab = LoadPrefab("Prefabs/" + prefabName);
        if (loadedPrefab == null)
        {
            Debug.LogError(" ObjectMgr : Error Instantiating Prefab, pls fix your prefab object > Name : " + prefabName);
            return;
        }

        // Each copy starts inactive and gets the loop index appended to its name; for example,
        // capacity 3 for prefab Coin gives Coin(Clone)0, Coin(Clone)1 and Coin(Clone)2.
        for (int i = 0; i < capacity; i++)
        {
            GameObject objectSpawned = Instantiate(loadedPrefab);
            objectSpawned.gameObject.SetActive(false);
            objectSpawned.transform.name = objectSpawned.transform.name + i;
            if (parentObj != null)
            {
                objectSpawned.transform.parent = parentObj.transform;
            }
            // This is set after parenting and is a world position, so copies sit at the world
            // origin whatever the parent's transform.
            objectSpawned.transform.position = Vector3.zero;
            prefabContainer.Add(objectSpawned);
        }
    }

    public void AddNewObject(string prefabName, uint capacity, GameObject objParent)
    {
        // An empty folder means the prefab is loaded directly from Resources/Prefabs/.
        AddNewObject(prefabName, string.Empty, capacity, string.Empty, objParent);
    }

    public void AddNewObject(string prefabName, uint capacity, string objParentName)
    {
        AddNewObject(prefabName, string.Empty, capacity, objParentName, null);
    }

    /// <summary> This function will spawn the prefab into the scene but in deactivated form. It will help boost performance when spawning an object </summary>
    public void AddNewObject(string prefabName, string folder, uint capacity, string objParentName, GameObject objectParent)
    {
        GameObject parentObj;
        // A given parent object takes priority over the name lookup. If neither gives an object,
        // the copies stay at the scene root.
        if (objectParent)
        {
            parentObj = objectParent.gameObject;
        }
        else
        {
            parentObj = GameObject.Find(objParentName);
        }
        var prefabContainer = CreateContainer(prefabName);
        // The folder is joined without a separator, so it must end in a slash; for example, folder
        // Enemies/ and name Bat load Prefabs/Enemies/Bat.
        GameObject loadedPrefab = LoadPrefab("Prefabs/" + folder + prefabName);
        if (loadedPrefab == null)
        {
            Debug.LogError(" ObjectMgr : Error Instantiating Prefab, please put your prefab to Resources/Prefabs folder, Name : " + prefabName);
            return;
        }

        for (int i = 0; i < capacity; i++)
        {
            GameObject objectSpawned = Instantiate(loadedPrefab);
            objectSpawned.gameObject.SetActive(false);
            objectSpawned.transform.name = objectSpawned.transform.name + i;
            if (parentObj != null)
            {
                objectSpawned.transform.parent = parentObj.transform;
            }
            objectSpawned.transform.position = Vector3.zero;
            prefabContainer.Add(objectSpawned);
        }
    }

    /// <summary>
    /// Makes one active copy at the world origin with no parent, outside any pool. GetObject uses
    /// it when a pool has no free copy.
    /// </summary>
    public GameObject CreateObject(string prefabName)
    {
        GameObject loadedPrefab = LoadPrefab("Prefabs/" + prefabName);
        GameObject objectSpawned = Instantiate(loadedPrefab);
        objectSpawned.gameObject.SetActive(true);
        objectSpawned.transform.name = objectSpawned.transform.name;
        objectSpawned.transform.position = Vector3.zero;
        return objectSpawned;
    }

    /// <summary>
    /// Creates an empty pool and cursor for the object's name, and only logs if no matching prefab
    /// exists. No copies are made, so SpawnRegisteredObject fills this pool on demand.
    /// </summary>
    public void RegisterNewObject(GameObject prefabObject)
    {
        string prefabName = prefabObject.name;
        var prefabContainer = CreateContainer(prefabName);
        GameObject loadedPrefab = LoadPrefab("Prefabs/" + prefabName);
        if (loadedPrefab == null)
        {
            Debug.LogError(" ObjectMgr : Error Instantiating Prefab, pls fix your prefab object > Name : " + prefabName);
        }
    }

    /// <summary> Get object by prefabName </summary>
    public GameObject GetObject(List<GameObject> objList, string prefabName)
    {
        // Returns the first copy that is not active. Activating it is left to the caller.
        foreach (GameObject prefabObject in objList)
        {
            if (!prefabObject.activeSelf)
            {
                return prefabObject;
            }
        }
        // All copies are in use, so the pool grows by one. The new copy is named after the old
        // count; for example, a third object added to a list of 2 for Bat is named Bat2.
        GameObject obj = CreateObject(prefabName);
        obj.name = string.Empty + prefabName + objList.Count;
        objList.Add(obj);
        return obj;
    }


    /// <summary>
    /// Unlike Spawn2D and Spawn3D, this never hands out a copy that is still active.
    /// </summary>
    public GameObject SpawnRegisteredObject(string prefabname, Vector3 position)
    {
        List<GameObject> objList = objectContainer[prefabname];
        GameObject obj = GetObject(objList, prefabname);
        // Clearing velocity keeps a reused physics object from carrying over motion from its
        // previous use.
        if (obj.GetComponent<Rigidbody2D>() != null)
        {
            obj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        if (obj.GetComponent<Rigidbody>() != null)
        {
            obj.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        // This is relative to the pool's parent, so position is in world space only for copies
        // with no parent.
        obj.transform.localPosition = position;
        obj.gameObject.SetActive(true);
        return obj;
    }
    public GameObject Spawn3D(string prefabname, Vector3 position)
    {
        List<GameObject> objList = objectContainer[prefabname];
        // The cursor wraps to 0 once it reaches the list length; with 3 copies, calls return
        // indexes 0, 1, 2, 0 and so on. The chosen copy may still be active and is simply moved.
        // An empty pool makes the index below throw.
        if (objectCountContainer[prefabname] >= objList.Count)
        {
            objectCountContainer[prefabname] = 0;
        }
        GameObject obj = objList[objectCountContainer[prefabname]];
        objectCountContainer[prefabname]++;
        if (obj.GetComponent<Rigidbody2D>() != null)
        {
            obj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        if (obj.GetComponent<Rigidbody>() != null)
        {
            obj.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        obj.transform.localPosition = position;
        obj.gameObject.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Uses the same round-robin as Spawn3D. The Vector2 converts to a Vector3 with z set to 0.
    /// </summary>
    public GameObject Spawn2D(string prefabname, Vector2 position)
    {
        List<GameObject> objList = objectContainer[prefabname];
        if (objectCountContainer[prefabname] >= objList.Count)
        {
            objectCountContainer[prefabname] = 0;
        }
        GameObject obj = objList[objectCountContainer[prefabname]];
        objectCountContainer[prefabname]++;
        if (obj.GetComponent<Rigidbody2D>() != null)
        {
            obj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        if (obj.GetComponent<Rigidbody>() != null)
        {
            obj.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        obj.transform.localPosition = position;
        obj.gameObject.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Takes the next copy round-robin and reparents it. With isEnabled false, its active state and
    /// local position are left unchanged for the caller to set.
    /// </summary>
    public GameObject ChangeParent(string prefabname, GameObject objParent, bool isEnabled = false)
    {
        List<GameObject> objList = objectContainer[prefabname];
        if (objectCountContainer[prefabname] >= objList.Count)
        {
            objectCountContainer[prefabname] = 0;
        }
        GameObject obj = objList[objectCountContainer[prefabname]];
        objectCountContainer[prefabname]++;
        // A null parent keeps the copy under its current parent.
        if (objParent != null)
            obj.transform.parent = objParent.transform;

        if(isEnabled)
        {
            // A zero local position puts the copy exactly at the new parent's origin.
            obj.transform.localPosition = Vector3.zero;
            obj.gameObject.SetActive(true);
        }
        return obj;
    }
    public GameObject ChangeParent(string prefabname, string objParentName, bool isEnabled = false)
    {
        GameObject objParent = GameObject.Find(objParentName);
        // This only logs. The lookup below still throws for a missing name.
        if (!objectContainer.ContainsKey(prefabname))
        {
            Debug.LogWarning("Prefab Missing , Please add object to list via AddObject, Name : " + prefabname);
        }
        List<GameObject> objList = objectContainer[prefabname];
        if (objectCountContainer[prefabname] >= objList.Count)
        {
            objectCountContainer[prefabname] = 0;
        }
        GameObject obj = objList[objectCountContainer[prefabname]];
        objectCountContainer[prefabname]++;
        if (objParent != null)
            obj.transform.parent = objParent.transform;

        if (isEnabled)
        {
            obj.transform.localPosition = Vector3.zero;
            obj.gameObject.SetActive(true);
        }
        return obj;
    }

    /// <summary> To destroy all containers, call this </summary>
    public void DestroyAll()
    {
        foreach (KeyValuePair<string, List<GameObject>> objectList in objectContainer)
        {
            var list = objectList.Value;
            foreach (GameObject gObject in list)
            {
                Destroy(gObject);
            }
        }
        objectContainer.Clear();
        objectCountContainer.Clear();
        objectContainer = new Dictionary<string, List<GameObject>>();
        objectCountContainer = new Dictionary<string, int>();
    }

    /// <summary>
    /// Deactivates every pooled copy but keeps the pools and cursors, so the round-robin methods
    /// continue from their current indexes rather than from 0.
    /// </summary>
    public void ResetAll()
    {
        foreach (KeyValuePair<string, List<GameObject>> objectList in objectContainer)
        {
            var list = objectList.Value;
            foreach (GameObject gObject in list)
            {
                gObject.SetActive(false);
            }
        }
    }

    /// <summary> Load Prefab </summary>
    public GameObject LoadPrefab(string prefabName)
    {
        // The path is relative to a Resources folder, without an extension. A missing asset gives
        // null, which AddNewObject and RegisterNewObject check.
        return (GameObject)Resources.Load(prefabName);
    }

}
