// Stand-in for NGUI's UISprite (the UI library ships as source in a Unity project and is not here): holds its sprite name, atlas and fill; its size can follow the atlas entry.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;

	// Not serialized: the placeholder rule would otherwise hang a blank atlas child under every sprite.
	UIAtlas mAtlas;
	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

	/// <summary>The atlas entry named spriteName, or null when the atlas lacks it (missing art has none).</summary>
	public UISpriteData GetAtlasSprite () { return mAtlas != null ? mAtlas.GetSprite(spriteName) : null; }

	/// <summary>Sizes the sprite as its atlas entry.</summary>
	public void MakePixelPerfect ()
	{
		UISpriteData sp = GetAtlasSprite();
		if (sp != null) SetDimensions(sp.width, sp.height);
	}
}
