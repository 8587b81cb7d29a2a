/*
 * A result-screen button that multiplies the level's coin reward after a finished ad. It shows a
 * random x2 or x5 in place of the manager's reward number.
 */
using System;
using UnityEngine;

public class VideoAdBtnOfResult : VideoAdBtn
{
	private ResultWin_final _resultWin;

	public UILabel addLabel;

	private int multiplier = 2;

	protected override void Start()
	{
		rewardType = GlobalDefine.VideoAdsRewardType.Double;
		base.Start();
		_resultWin = NGUITools.FindInParents<ResultWin_final>(gameObject);
		// RegisterBtn skips duplicates, so registering again after base.Start adds nothing.
		VideoAdsManager.Instance.RegisterBtn(this);
		UpdateUi();
        // Range(0, 10) yields 0 to 9, so 5 to 9 give x2 and 0 to 4 give x5, even odds.
        multiplier = UnityEngine.Random.Range(0, 10) >= 5 ? 2 : 5;
		addLabel.text = "x";
		rewardNumLabel.text = multiplier.ToString();
		
	}

	private void OnEnable()
	{
		rewardNumLabel.text = multiplier.ToString();
	}

	private void Update()
	{
		// Rewrites the multiplier every frame because base UpdateUi puts the manager's reward
		// number into the same label.
		rewardNumLabel.text = multiplier.ToString();
	}

	public override void OnWatchVideoAdsFinished()
	{
		// The manager calls this on every registered button, so a hidden button ignores ads
		// watched elsewhere.
		if(!gameObject.active)
			return;
		base.OnWatchVideoAdsFinished();
		VideoAdsManager.Instance.RewardDlg.ShowReward(false, rewardSprite.spriteName, "+" + _resultWin.Reward * multiplier);
		// For example, Reward 100 at x5 shows +500 but adds 400 coins.
		Singleton<GameDataManager>.Instance.CoinNum += _resultWin.Reward * (multiplier - 1);
		gameObject.SetActiveRecursively(false);
	}
}
