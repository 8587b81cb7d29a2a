/*
 * A reward pop-up: the item sprites show the reward's sprite and the label its amount.
 */
using UnityEngine;

public class Reward : MonoBehaviour
{
    public UISprite[] thingSprite;
    public UILabel contentLabel;

    public virtual void Start()
    {
    }

    public virtual void ShowReward(bool isThing, string spriteName, string content)
    {
        gameObject.SetActiveRecursively(true);
        for (int i = 0; i < thingSprite.Length; i++)
        {
            thingSprite[i].spriteName = spriteName;
        }
        contentLabel.text = content;
    }
}
