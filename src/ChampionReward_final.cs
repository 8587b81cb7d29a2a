/*
 * Reward popup that shows experience and screw amounts, picks a cup sprite by rank, and closes
 * when the background is clicked.
 */
using UnityEngine;

public class ChampionReward_final : MonoBehaviour {
	public UILabel expLabel;
	public UILabel screwsLabel;
	public UISprite rewardCup;
	public GameObject bgBt;

	public void ShowRankReward(int rank,int exp,int screws)
	{
		gameObject.SetActiveRecursively(true);
		expLabel.text="x"+exp;
		screwsLabel.text="x"+screws;
		// Rank 1 gets one cup sprite and any other rank gets the other.
		rewardCup.spriteName=rank==1?"jiangbei2":"jiangbei3"; 
	}
	
	public void Start()
	{
		UIEventListener.Get(bgBt).onClick+=Next;
	}
	
	private void Next(GameObject go)
	{
		gameObject.SetActiveRecursively(false);
	}
}
