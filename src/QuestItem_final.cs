/*
 * Draws one quest row in one of three states: in progress, claimable or done, by switching the
 * reward, claim button and done marker on or off. claimCoins keeps the coin amount that QuestWin
 * grants when this row's getBt is clicked.
 */
using UnityEngine;

public class QuestItem_final : MonoBehaviour {

	public UILabel contentLabel;
	public GameObject doneObj;
	public GameObject getBt;
	public GameObject rewardObj;
	public UILabel rewardNum;
    public UILabel getNum;
	
	public UILabel progressLabel;

    internal int claimCoins;
	
	/// <summary>
	/// A type of 0 means in progress and shows the reward, 1 means claimable and stores the value
	/// in claimCoins, and any other value means done. The object is reactivated first because
	/// SetGrowQuest may have hidden it.
	/// </summary>
	public void ShowContent(string content, int type, int value = 0, string progressTxt = "")
	{
		if (!gameObject.active) {
			gameObject.SetActiveRecursively(true);
		}
		progressLabel.text = progressTxt;
		contentLabel.text = content;
		switch (type)
		{
		case 0:
			contentLabel.color = new Color(137f/255f, 123f/255f, 94f/255f, 1);
			rewardNum.text = "x"+value;
			rewardObj.SetActiveRecursively(true);
			doneObj.SetActiveRecursively(false);
			getBt.SetActiveRecursively(false);
			break;
		case 1:
			contentLabel.color = new Color(40f/255f, 139f/255f, 237f/255f, 1);
			claimCoins = value;
            getNum.text = "x" + value;
			rewardObj.SetActiveRecursively(false);
			doneObj.SetActiveRecursively(false);
			getBt.SetActiveRecursively(true);
			break;
		default:
			contentLabel.color = new Color(137f/255f, 123f/255f, 94f/255f, 1);
			rewardObj.SetActiveRecursively(false);
			doneObj.SetActiveRecursively(true);
			getBt.SetActiveRecursively(false);
			break;
		}
	}
}
