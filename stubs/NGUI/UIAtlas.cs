// Stand-in for NGUI's UIAtlas and its sprite entries (the UI library ships as source in a Unity project and is not here): a list of named sprite sizes; missing art leaves it empty.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite (string name) { return spriteList.Find(s => s.name == name); }
}

[System.Serializable]
public class UISpriteData
{
	public string name = "";
	public int width;
	public int height;
}
