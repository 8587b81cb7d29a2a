/*
 * A lucky-wheel button that turns finished ads into wheel spins and shows how many more views are
 * needed.
 */
using UnityEngine;

public class VideoAdBtnOfSpin : VideoAdBtn
{
	private LuckyWheelWin_final _luckyWheelWin;
	
	/// <summary>
	/// Views still needed for the next spin. It resets to 1 after each grant, so every finished ad
	/// grants one spin.
	/// </summary>
	private int _needWatchAdsCnt = 1;

	protected override void Start()
	{
		// Set before base.Start so the first UpdateUi already draws the Spin offer.
		rewardType = GlobalDefine.VideoAdsRewardType.Spin;
		base.Start();
		VideoAdsManager.Instance.RegisterBtn(this);
		UpdateUi();
		
		_luckyWheelWin = NGUITools.FindInParents<LuckyWheelWin_final>(gameObject);
	}

	public override void UpdateUi ()
	{
		if(gameObject.active)
		{
			base.UpdateUi ();
			
			rewardNumLabel.text = _needWatchAdsCnt + " LEFT";
			rewardSprite.enabled = false;
		}
	}

	public override void OnWatchVideoAdsFinished ()
	{
		// The manager calls this on every registered button, so an inactive wheel button ignores
		// ads watched elsewhere.
		if(gameObject.active)
		{
			base.OnWatchVideoAdsFinished ();
			
			_needWatchAdsCnt--;
			
			if(_needWatchAdsCnt <= 0)
			{
				_needWatchAdsCnt = 1;
				
				VideoAdsManager.Instance.RewardDlg.ShowReward(false, "yingbi", "x1", true);
				
				Singleton<GameDataManager>.Instance.playerData.wheelCoin++;
				if(_luckyWheelWin)
				{
					// Lets the wheel window redraw after wheelCoin has grown.
					_luckyWheelWin.SetItem();
				}
				else
				{
					UnityEngine.Debug.LogError("LuckyWheelWin is null.");
				}
			}
			
			rewardNumLabel.text = _needWatchAdsCnt + " LEFT";
		}
	}
}
