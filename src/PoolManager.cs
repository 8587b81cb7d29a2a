/*
 * Static registry of spawn pools keyed by poolName, shared by every caller for the life of the
 * program. Add keeps the first pool registered under a name and only logs an error for a
 * duplicate. Remove logs an error and returns false when the name is absent.
 */
using UnityEngine;
using System.Collections.Generic;

/** Global repository of all SpawnPool objects */
public class PoolManager
{
    /** Dictionary of all pool names to their corresponding SpawnPool object */
    public static Dictionary<string, SpawnPool_final> Pools = new Dictionary<string, SpawnPool_final>();

    /** Adds a new SpawnPool to the dictionary */
    public static void Add(SpawnPool_final spawnPool)
    {
        if (Pools.ContainsKey(spawnPool.poolName))
        {
            Debug.LogError(string.Format("A pool with the name '{0}' already exists. This should only happen if a SpawnPool with this name is added to a scene twice.", spawnPool.poolName));
        }
        else
        {
            Pools.Add(spawnPool.poolName, spawnPool);
        }
    }

    /** Removes a SpawnPool from the dictionary */
    public static bool Remove(SpawnPool_final spawnPool)
    {
        // Lookup and removal go by name only, so this drops whatever pool is registered under
        // spawnPool.poolName, even if it is a different instance.
        if (!Pools.ContainsKey(spawnPool.poolName))
        {
            Debug.LogError(string.Format("PoolManager: Unable to remove '{0}'. Pool not in PoolManager", spawnPool.poolName));
            return false;
        }

        Pools.Remove(spawnPool.poolName);
        return true;
    }
}
