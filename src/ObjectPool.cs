/*
 * Recycles instances per prefab. GetObject hands out the most recently returned inactive copy, or
 * instantiates a new one, and parents and activates it. Restore deactivates a copy, parks it under
 * the pool's own transform and puts it back on its prefab's list. Every copy is made through
 * MakeCopy, which records its prefab, so only objects this pool created can be restored.
 * CreatePool warms a pool with n inactive copies.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool Instance;
    private Dictionary<GameObject, List<GameObject>> m_Pools = new Dictionary<GameObject, List<GameObject>>();
    // Each copy's prefab, so Restore knows its pool.
    private Dictionary<GameObject, GameObject> m_Prefabs = new Dictionary<GameObject, GameObject>();

    private void Awake()
    {
        Instance = this;
    }

    public void CreatePool(GameObject prefab, int n)
    {
        for (int i = 0; i < n; i++)
        {
            Restore(MakeCopy(prefab));
        }
    }

    public T GetObject<T>(GameObject prefab, Transform parent) where T : Component
    {
        return GetObject(prefab, parent).GetComponent<T>();
    }

    public GameObject GetObject(GameObject prefab, Transform parent)
    {
        List<GameObject> pool = GetPool(prefab);
        GameObject go;
        if (pool.Count > 0)
        {
            // Taking from the end means removal shifts no other entries.
            go = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            go = MakeCopy(prefab);
        }
        // With false, the copy keeps its local position, rotation and scale under the new parent
        // instead of its world ones.
        go.transform.SetParent(parent, false);
        go.SetActive(true);
        return go;
    }

    public void Restore(GameObject go)
    {
        go.SetActive(false);
        go.transform.SetParent(transform, false);
        // An object this pool did not create has no entry, and the dictionary indexer throws
        // KeyNotFoundException.
        List<GameObject> pool = GetPool(m_Prefabs[go]);
        // A second Restore of the same copy does not add it twice, so it can't be handed out to
        // two callers.
        if (!pool.Contains(go))
        {
            pool.Add(go);
        }
    }

    private GameObject MakeCopy(GameObject prefab)
    {
        GameObject go = Instantiate(prefab);
        m_Prefabs[go] = prefab;
        return go;
    }

    private List<GameObject> GetPool(GameObject prefab)
    {
        List<GameObject> pool;
        if (!m_Pools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            m_Pools[prefab] = pool;
        }
        return pool;
    }
}
