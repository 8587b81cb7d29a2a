/*
 * Holds the cup bracket widgets, and every Show starts with the reward and reset panels hidden.
 */
using UnityEngine;

public class ChampionShipView_final : WindowView
{
	public CupTeam_final[] teams;
	public UISprite[] lineSprites;
	public UILabel[] scoresLable;
	public UILabel title;
	public GameObject backBt;
	public GameObject nextBt;
	public GameObject resetBt;
	public ChampionReward_final reward;
	public ChampionReset_final reset;
	
	/// <summary>
	/// Hides a bracket slot's team and the score label with the same index, for rounds not yet
	/// reached.
	/// </summary>
	public void HideIdx(int idx)
	{
		teams[idx].Hide();
		scoresLable[idx].enabled = false;
	}
	
	public override void Show ()
	{
		base.Show ();
		reward.gameObject.SetActiveRecursively(false);
		reset.gameObject.SetActiveRecursively(false);
	}
}
