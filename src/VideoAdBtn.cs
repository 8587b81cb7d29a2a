/*
 * A rewarded-video button that shows whether an ad is ready and what it pays, and starts an ad
 * when clicked. It registers with VideoAdsManager in Start so the manager can redraw it and call
 * OnWatchVideoAdsFinished after every finished ad, and it unregisters when destroyed. Inside a
 * ShopWin_final it follows the shop's tab and offers coins whenever the coin tab is shown.
 */
using UnityEngine;

public class VideoAdBtn : MonoBehaviour
{
	public UISprite bgSprite;

	public UISprite videoSprite;

	public UISprite rewardSprite;

	public UILabel rewardNumLabel;

	public GlobalDefine.VideoAdsRewardType rewardType;
	
	private ShopWin_final _shopWin;
	
	private readonly Color Gray = new Color(170f / 255f, 170f / 255f, 170f / 255f);
	
	private readonly Color Green = new Color(162f / 255f, 255f / 255f, 92f / 255f);
	
	/// <summary>
	/// Starts true so that a button outside any shop, where the tab check is false, redraws once on
	/// its first Update.
	/// </summary>
	private bool _isShowingCoinTab = true;
	
	protected virtual void Start()
	{
		_shopWin = NGUITools.FindInParents<ShopWin_final>(gameObject);
		VideoAdsManager.Instance.RegisterBtn(this);
		UpdateUi();
    }
	
	private void OnDestroy()
	{
		VideoAdsManager instance = VideoAdsManager.Instance;
		
		if(instance)
		{
			instance.UnregisterBtn(this);
		}
	}
	
	private void OnEnable()
	{
		UpdateUi();
	}
	
	private void Update()
	{
		// Polls the shop tab every frame, but redraws only when the tab has changed.
		bool isShowingCoinTab = (_shopWin && _shopWin.IsShowingCoinTab());
		
		if(_isShowingCoinTab != isShowingCoinTab)
		{
			_isShowingCoinTab = isShowingCoinTab;
			UpdateUi();
		}
	}
	
	public virtual void UpdateUi()
	{
		bool isVideoAdsReady = VideoAdsManager.Instance.IsVideoAdsReady();
		
		bgSprite.spriteName = isVideoAdsReady ? "GuangGao_02" : "GuangGao_04";
		videoSprite.spriteName = isVideoAdsReady ? "GuangGao_01" : "GuangGao_03";
		
		if(_shopWin == null)
		{
			rewardSprite.spriteName = VideoAdsManager.Instance.GetSpriteName(rewardType);
			rewardNumLabel.text = VideoAdsManager.Instance.GetRewardNum(rewardType).ToString();
		}
		else
		{
			if(_shopWin.IsShowingCoinTab())
			{
				rewardSprite.spriteName = VideoAdsManager.Instance.GetSpriteName(rewardType, true);
				rewardNumLabel.text = VideoAdsManager.Instance.GetRewardNum(rewardType, true).ToString();
			}
			else
			{
				rewardSprite.spriteName = VideoAdsManager.Instance.GetSpriteName(rewardType);
				rewardNumLabel.text = VideoAdsManager.Instance.GetRewardNum(rewardType).ToString();
			}
		}
		
		rewardSprite.MakePixelPerfect();
		GameTools.AdjustSprite(rewardSprite, 22f);

        // Every child label, inactive ones included, turns green when an ad is ready and gray
        // otherwise.
        UILabel[] labels = GetComponentsInChildren<UILabel>(true);
        foreach (UILabel label in labels)
        {
            label.color = isVideoAdsReady ? Green : Gray;
        }
	}
	
	/// <summary>
	/// The manager calls this hook on every registered button after any finished ad, not only on
	/// the button that was clicked. Subclasses grant their own rewards here.
	/// </summary>
	public virtual void OnWatchVideoAdsFinished()
	{
	}
	
	protected virtual void OnClick()
	{
		// Redraws first so the offer matches today's count before the ad starts. The coin-tab flag
		// makes the manager pay coins.
		UpdateUi();
		if(VideoAdsManager.Instance.IsVideoAdsReady())
		{
			VideoAdsManager.Instance.WatchVideoAds(rewardType, _shopWin != null && _shopWin.IsShowingCoinTab());
		}
	}
}
