/*
 * A reward popup that sets the atlas of its item sprites before the base Reward fills them in,
 * then fits the first sprite to 80 pixels high. It starts hidden, and Close hides it again.
 */
using UnityEngine;

public class VideoReward : Reward
{
	public UIAtlas garageAtlas;
	
	public UIAtlas mainAtlas;

    public override void Start()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void Close()
    {
        gameObject.SetActiveRecursively(false);
    }
	
	public override void ShowReward(bool isThing, string spriteName, string content)
	{
        UnityEngine.Debug.LogError("ShowReward 01");
		for (int i=0; i<thingSprite.Length; i++)
		{
			thingSprite[i].atlas = garageAtlas;
		}
		
		base.ShowReward(isThing, spriteName, content);
		GameTools.SpriteFitHeight(thingSprite[0], 80);
	}
	
	/// <summary>
	/// The atlas is set before base.ShowReward assigns the sprite name because the name is looked
	/// up in the assigned atlas. Spin rewards pass true to use the main atlas.
	/// </summary>
	public void ShowReward(bool isThing, string spriteName, string content, bool isMainAtlas)
	{
		for (int i=0; i<thingSprite.Length; i++)
		{
			if(isMainAtlas)
			{
				thingSprite[i].atlas = mainAtlas;
			}
			else
			{
				thingSprite[i].atlas = garageAtlas;
			}
		}
		
		base.ShowReward(isThing, spriteName, content);
		GameTools.SpriteFitHeight(thingSprite[0], 80);
	}
}
