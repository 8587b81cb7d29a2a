/*
 * On Awake, adds an instance of uiPrefab as a child through NGUITools.AddChild.
 */
using UnityEngine;

public class PrefabLoader : MonoBehaviour 
{
    public GameObject uiPrefab;

	void Awake () 
    {
        NGUITools.AddChild(gameObject, uiPrefab);
	}
	
	void Update () {
	
	}
}
