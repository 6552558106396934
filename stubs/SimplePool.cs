// Working replacement of SimplePool, the outside pooling script: copies of a prefab are kept
// inactive in its pool and handed out again instead of being made anew.
using System.Collections.Generic;
using UnityEngine;

public static class SimplePool
{
    static readonly Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (!pools.TryGetValue(prefab, out Stack<GameObject> pool))
        {
            pools[prefab] = pool = new Stack<GameObject>();
        }
        GameObject obj = null;
        // A copy destroyed since, by a scene load, compares equal to null and is passed over.
        while (obj == null && pool.Count > 0)
        {
            obj = pool.Pop();
        }
        if (obj == null)
        {
            obj = Object.Instantiate(prefab, position, rotation);
            prefabs[obj] = prefab;
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// An object that no pool made is destroyed.
    /// </summary>
    public static void Despawn(GameObject obj)
    {
        if (prefabs.TryGetValue(obj, out GameObject prefab))
        {
            obj.SetActive(false);
            pools[prefab].Push(obj);
        }
        else
        {
            Object.Destroy(obj);
        }
    }
}
