/*
 * A pool of reusable objects, registered with PoolManager under poolName. Spawn hands out a free
 * copy of the named prefab, making a new one from Resources when none is free; Despawn puts it
 * back under the pool, inactive.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool_final : MonoBehaviour
{
    public string poolName;
    private Dictionary<string, List<Transform>> free = new Dictionary<string, List<Transform>>();

    void Awake()
    {
        PoolManager.Add(this);
    }

    void OnDestroy()
    {
        PoolManager.Remove(this);
    }

    public Transform Spawn(string prefabName)
    {
        List<Transform> list;
        Transform inst = null;
        if (free.TryGetValue(prefabName, out list) && list.Count > 0)
        {
            inst = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
        }
        if (inst == null)
        {
            GameObject go = (GameObject)Instantiate(Resources.Load(prefabName));
            go.name = prefabName;
            inst = go.transform;
        }
        inst.parent = transform;
        inst.gameObject.SetActiveRecursively(true);
        return inst;
    }

    public Transform Spawn(string prefabName, Vector3 pos)
    {
        Transform inst = Spawn(prefabName);
        inst.position = pos;
        return inst;
    }

    public void Despawn(Transform inst)
    {
        inst.gameObject.SetActiveRecursively(false);
        inst.parent = transform;
        List<Transform> list;
        if (!free.TryGetValue(inst.name, out list))
        {
            list = new List<Transform>();
            free.Add(inst.name, list);
        }
        if (!list.Contains(inst))
        {
            list.Add(inst);
        }
    }
}
