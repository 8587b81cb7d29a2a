/*
 * Base of the managers: Instance is the one found in the scene, or one made on first use on a new
 * GameObject named after T. An instance destroyed by a scene load reads as null, so the next
 * access finds or makes it again.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
