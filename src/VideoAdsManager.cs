/*
 * A singleton that runs rewarded videos and decides what they pay. Buttons register themselves,
 * and a click calls WatchVideoAds, which settles the reward type from today's view count and
 * starts the matching ad slot with OnWatchVideoAdsFinished as its callback. That callback pays
 * coins or gems, stamps the time, raises the count, redraws every button, tells each button that
 * the ad finished, then saves. The count lives in GameDataManager's settings and is reset at Start
 * once more than a day has passed since the last view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VideoAdsManager : MonoBehaviour
{
	private static VideoAdsManager _instance;
	
	public VideoReward reward;
	
	/// <summary>
	/// Found lazily under the UIRoot at VideoAds/VideoReward. Transform.Find also reaches inactive
	/// children, which matters because VideoReward hides itself at Start.
	/// </summary>
	public VideoReward RewardDlg
	{
		get
		{
			if(reward == null)
			{
				UIRoot root = FindObjectOfType(typeof(UIRoot)) as UIRoot;
				Transform trans = root.transform.Find("VideoAds/VideoReward");
                reward = trans.GetComponent<VideoReward>();
				UnityEngine.Debug.LogError("RewardDlg is null: " + (reward == null));
			}
			
			return reward;
		}
	}
	
	/// <summary>
	/// Buttons to redraw and notify. RegisterBtn keeps each button at most once.
	/// </summary>
	public List<VideoAdBtn> videoBtns;
	
	private readonly string CoinSpriteName = "luoshi";
	
	private readonly string GemSpriteName = "zhuanshi";
	
	private readonly string SpinSpriteName = "yingbi";
	
	private readonly string ExtraInfo = "Congratulations!";
	
	/// <summary>
	/// The reward type chosen by the last WatchVideoAds call, read by the finish callback.
	/// </summary>
	private GlobalDefine.VideoAdsRewardType _type;
	
	public static VideoAdsManager Instance
	{
        get
        {
			// Returns null once the app is quitting, so no new manager is created during shutdown.
			// VideoAdBtn.OnDestroy checks for that null.
			if(applicationIsQuitting)
			{
				UnityEngine.Debug.LogError("AppIsQuiting");
				return null;
			}

			lock(_lock)
			{
            	if(!_instance)
				{
                	_instance = FindObjectOfType(typeof(VideoAdsManager)) as VideoAdsManager;
					if(!_instance)
					{
		                // Falls back to creating a host object. AddComponent runs Awake at once,
		                // which adopts the new component as the instance and keeps it across scene
		                // loads.
		                GameObject go = new GameObject();
						go.name = "VideoAdsManager";
		                _instance = go.AddComponent(typeof(VideoAdsManager)) as VideoAdsManager;
					}
            	}
			}
            return _instance;
        }
    }
	private static object _lock = new object();
	
	private static bool applicationIsQuitting = false;
	
	public void OnApplicationQuit()
	{
		applicationIsQuitting = true;
	}
	
	private void Awake()
	{
		// A second manager destroys its whole game object so that the first stays the instance.
		if(_instance != null && _instance != this)
		{
			DestroyImmediate(this.gameObject);
		}
		else
		{
			_instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	private void Start()
	{
		CheckNewDay();
	}
	
	private void CheckNewDay()
	{
		TimeSpan timeSpan;
		try
		{
			// Parses the "G" string written by the finish callback.
			timeSpan = DateTime.Now - 
				DateTime.Parse(Singleton<GameDataManager>.Instance.gameSetting.lastWatchVideoAdsTime);
		}
		catch (Exception e)
		{
			timeSpan = TimeSpan.MaxValue;
			UnityEngine.Debug.LogError(e);
		}
		
		UnityEngine.Debug.LogError("Diff days: " + timeSpan.TotalDays);
		
		// TotalDays > 1 means more than 24 hours, not a new calendar day. A last view at 9:00
		// yesterday checked at 8:00 today gives about 0.96 and keeps the count. A missing or
		// unparsable time gives MaxValue and resets the count.
		if(timeSpan.TotalDays > 1)
		{
			Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday = 0;
			UnityEngine.Debug.LogError("watchVideoCntToday: " + Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday);
			RefreshBtns();
		}
	}
	
	private void RefreshBtns()
	{
		if(videoBtns != null)
		{
			for (int i=0; i<videoBtns.Count; i++)
			{
				videoBtns[i].UpdateUi();
			}
		}
	}
	
	public void RegisterBtn(VideoAdBtn btn)
	{
		if(videoBtns == null)
		{
			videoBtns = new List<VideoAdBtn>();
		}
		
		if(!videoBtns.Contains(btn))
		{
			videoBtns.Add(btn);
		}
	}
	
	public void UnregisterBtn(VideoAdBtn btn)
	{
		if(videoBtns == null)
		{
			return;
		}
		
		if(videoBtns.Contains(btn))
		{
			videoBtns.Remove(btn);
		}
	}
	/// <summary>
	/// Below six views today, Coin and Gem offers both show the gem sprite; from the sixth view on
	/// they show the coin sprite. The coin shop always shows coins. This must stay in step with
	/// GetRewardNum and WatchVideoAds, which branch on the same count.
	/// </summary>
	public string GetSpriteName(GlobalDefine.VideoAdsRewardType type, bool isInCoinShop = false)
	{
		if(isInCoinShop)
		{
			return GetSpriteNameByType(GlobalDefine.VideoAdsRewardType.Coin);
		}
		else
		{
			if(type == GlobalDefine.VideoAdsRewardType.Coin || type == GlobalDefine.VideoAdsRewardType.Gem)
			{
				UnityEngine.Debug.Log(Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday);
				
				if(Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 6)
				{
					return GetSpriteNameByType(GlobalDefine.VideoAdsRewardType.Gem);
				}
				else
				{
					return GetSpriteNameByType(GlobalDefine.VideoAdsRewardType.Coin);
				}
			}
			else
			{
				return GetSpriteNameByType(type);
			}
		}
	}
	
	public int GetRewardNum(GlobalDefine.VideoAdsRewardType type, bool isInCoinShop = false)
	{
		if(!isInCoinShop)
		{
			switch (type)
			{
			case GlobalDefine.VideoAdsRewardType.Coin:
			case GlobalDefine.VideoAdsRewardType.Gem:
				// A count of 5 gives 10 (gems) and a count of 6 gives 500 (coins), the same
				// amounts the finish callback pays. Double's 2 is only the multiplier shown on a
				// label.
				if(Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 6)
				{
					return 10;
				}
				else
				{
					return 500;
				}
			case GlobalDefine.VideoAdsRewardType.Spin:
				return GlobalDefine.VIDEO_ADS_REWARD_SPIN_NUM;
			case GlobalDefine.VideoAdsRewardType.Double:
				return GlobalDefine.VIDEO_ADS_REWARD_DOUBLE_NUM;
			default:
				return 0;
			}
		}
		else
		{
			return 500;
		}
	}
	
	public void OnVideoAdsReady()
	{
		for (int i=0; i<videoBtns.Count; i++)
		{
			videoBtns[i].UpdateUi();
		}
	}
	
	/// <summary>
	/// Always returns true, so buttons always draw as ready and every click starts an ad.
	/// </summary>
	public bool IsVideoAdsReady()
	{
		return true;
	}
	
	public void WatchVideoAds(GlobalDefine.VideoAdsRewardType type, bool isInCoinShop = false)
	{
		// Coin and Gem requests are resolved here: under six views today they become Gem,
		// otherwise Coin, and inside the coin shop they are always Coin.
		if(isInCoinShop)
		{
			type = GlobalDefine.VideoAdsRewardType.Coin;
		}
		else
		{
			if(type == GlobalDefine.VideoAdsRewardType.Coin || type == GlobalDefine.VideoAdsRewardType.Gem)
			{
				bool isGem = Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 6;
				
				if(isGem)
				{
					type = GlobalDefine.VideoAdsRewardType.Gem;
				}
				else
				{
					type = GlobalDefine.VideoAdsRewardType.Coin;
				}
			}
		}
		
		_type = type;

        // Each type has its own ad slot. Any other type starts no ad, so no callback runs.
        if (_type == GlobalDefine.VideoAdsRewardType.Coin)
        {
            MyAdAndPayTool.ShowVideo(MyAdAndPayTool.AdShowType.VideoAd02, OnWatchVideoAdsFinished, null);
        }
        else if (_type == GlobalDefine.VideoAdsRewardType.Gem)
        {
            MyAdAndPayTool.ShowVideo(MyAdAndPayTool.AdShowType.VideoAd01, OnWatchVideoAdsFinished, null);
        }
        else if (_type == GlobalDefine.VideoAdsRewardType.Spin)
        {
            MyAdAndPayTool.ShowVideo(MyAdAndPayTool.AdShowType.VideoAd03, OnWatchVideoAdsFinished, null);
        }
        else if (_type == GlobalDefine.VideoAdsRewardType.Double)
        {
            MyAdAndPayTool.ShowVideo(MyAdAndPayTool.AdShowType.VideoAd05, OnWatchVideoAdsFinished, null);
        }
	}
	
	private void OnWatchVideoAdsFinished()
	{
		int rewardNum = 0;
		// Spin and Double pay nothing here (rewardNum stays 0 and no popup appears). Their buttons
		// grant the reward in their own OnWatchVideoAdsFinished.
		switch (_type)
		{
		case GlobalDefine.VideoAdsRewardType.Coin:
			rewardNum = 500;
			Singleton<GameDataManager>.Instance.CoinNum += rewardNum;
			break;
		case GlobalDefine.VideoAdsRewardType.Gem:
			rewardNum = 10;
			Singleton<GameDataManager>.Instance.GemNum += rewardNum;
			break;
		case GlobalDefine.VideoAdsRewardType.Spin:
		default:
			rewardNum = 0;
			break;
		}

		if(rewardNum > 0)
		{
                RewardDlg.ShowReward(false, GetSpriteNameByType(_type), "+" + rewardNum);
		}
		
		UnityEngine.Debug.LogError("RewardNum: " + rewardNum);
		Singleton<GameDataManager>.Instance.gameSetting.lastWatchVideoAdsTime = DateTime.Now.ToString("G");
		
		// Raised after paying, so the sixth view still pays gems and later offers move to coins.
		Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday++;
		Singleton<GameDataManager>.Instance.CheckQuest(9, 1);
		
		// Buttons redraw with the new count before the per-button hooks run.
		RefreshBtns();
		
		for(int i=0; i<videoBtns.Count; i++)
		{
			videoBtns[i].OnWatchVideoAdsFinished();
		}
		
		// Saved last so that the hooks' changes, such as extra coins or a wheel spin, are stored
		// together with the count.
		Singleton<GameDataManager>.Instance.Save();
	}
	
	private void OnWatchVideoAdsFinished(GlobalDefine.VideoAdsRewardType type)
	{
		int rewardNum = 0;
		switch (type)
		{
		case GlobalDefine.VideoAdsRewardType.Coin:
			rewardNum = GlobalDefine.VIDEO_ADS_REWARD_COIN_NUM;
			Singleton<GameDataManager>.Instance.CoinNum += rewardNum;
			break;
		case GlobalDefine.VideoAdsRewardType.Gem:
			rewardNum = GlobalDefine.VIDEO_ADS_REWARD_GEM_NUM;
			Singleton<GameDataManager>.Instance.GemNum += rewardNum;
			break;
		case GlobalDefine.VideoAdsRewardType.Spin:
		default:
			rewardNum = 0;
			break;
		}

		if(rewardNum > 0)
		{
                RewardDlg.ShowReward(false, GetSpriteNameByType(type), "+" + rewardNum);
		}
		
		UnityEngine.Debug.LogError("RewardNum: " + rewardNum);
		Singleton<GameDataManager>.Instance.gameSetting.lastWatchVideoAdsTime = DateTime.Now.ToString("G");
		
		Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday++;
		
		RefreshBtns();
		
		for(int i=0; i<videoBtns.Count; i++)
		{
			videoBtns[i].OnWatchVideoAdsFinished();
		}
	}
	
	/// <summary>
	/// Double uses the coin sprite because its multiplied reward is paid in coins. Unknown types
	/// give null.
	/// </summary>
	private string GetSpriteNameByType(GlobalDefine.VideoAdsRewardType type)
	{
		switch (type)
		{
		case GlobalDefine.VideoAdsRewardType.Coin:
			return CoinSpriteName;
		case GlobalDefine.VideoAdsRewardType.Gem:
			return GemSpriteName;
		case GlobalDefine.VideoAdsRewardType.Spin:
			return SpinSpriteName;
		case GlobalDefine.VideoAdsRewardType.Double:
			return CoinSpriteName;
		default:
			return null;
		}
	}
}
