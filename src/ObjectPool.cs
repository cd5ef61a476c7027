using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gives out instances of the prefabs under Resources/Prefabs and keeps them for reuse under its own
/// object, which survives scene loads.
/// </summary>
public class ObjectPool : Singleton<ObjectPool>
{
    private Dictionary<string, List<GameObject>> m_pool = new Dictionary<string, List<GameObject>>();
    private List<GameObject> m_spawned = new List<GameObject>();

    public GameObject Spawn(string name)
    {
        GameObject go;
        List<GameObject> list;
        if (m_pool.TryGetValue(name, out list) && list.Count > 0)
        {
            go = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            go.SetActive(true);
        }
        else
        {
            go = Instantiate(Resources.Load<GameObject>("Prefabs/" + name)) as GameObject;
            go.name = name;
        }
        m_spawned.Add(go);
        IReusable reusable = go.GetComponent<IReusable>();
        if (reusable != null)
            reusable.OnSpawn();
        return go;
    }

    /// <summary>
    /// An object already back in the pool is left as it is.
    /// </summary>
    public void Unspawn(GameObject go)
    {
        if (!m_spawned.Remove(go))
            return;
        IReusable reusable = go.GetComponent<IReusable>();
        if (reusable != null)
            reusable.OnUnspawn();
        go.SetActive(false);
        go.transform.SetParent(transform);
        if (!m_pool.ContainsKey(go.name))
            m_pool.Add(go.name, new List<GameObject>());
        m_pool[go.name].Add(go);
    }

    public void UnspawnAll()
    {
        foreach (GameObject go in m_spawned.ToArray())
            Unspawn(go);
    }
}
