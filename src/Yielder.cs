/*
 * Hands out one cached WaitForSeconds per duration, so coroutines do not allocate a new one on
 * every wait.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Yielder
{
    private static Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds GetWaitForSeconds(float seconds)
    {
        WaitForSeconds wait;
        if (!waits.TryGetValue(seconds, out wait))
        {
            wait = new WaitForSeconds(seconds);
            waits.Add(seconds, wait);
        }
        return wait;
    }
}
