// Stand-in for NGUI's NGUITools (the UI library ships as source in a Unity project and is not here): the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Instantiates the prefab as a child of parent, at the parent's origin with no rotation or scale.</summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return go;
	}

	/// <summary>The first T on the object or one of its parents. Looks up without GetComponent, which on a placeholder would add T.</summary>
	public static T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T[] found = t.GetComponents<T>();
			if (found.Length > 0) return found[0];
		}
		return null;
	}

	/// <summary>Whether the script is enabled and its object active in the hierarchy.</summary>
	public static bool GetActive (Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
}
