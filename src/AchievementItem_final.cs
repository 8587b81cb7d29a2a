/*
 * Shows one achievement row and pays out its reward. Init reads the player's tier for the
 * achievement and picks that tier's target and reward from the CSV data. It compares them with the
 * counter from GetAchievementNum and drives the slider, stars, text, icon and claim button.
 * Claiming advances the tier, credits coins or gems, reruns Init and re-shows the achievement
 * window. The static helpers answer whether any achievement is claimable without needing an item
 * instance.
 */
using UnityEngine;

public class AchievementItem_final : MonoBehaviour
{
	public UISprite logo;

	public GameObject[] bgStars;

	public GameObject[] fgStars;

	public UILabel contentLabel;

	public UISprite rewardUnitSprite;

	public GameObject completeLabelObj;

	public UILabel rewardNumLabel;

	public UISlider progressSlider;

	public UILabel progressLabel;

	public GameObject rewardBt;

	public UISprite btSprite;

	public UIButtonScale btScale;

	public Collider btCollider;

	public GameObject selectObj;

	private int currentIdx;

	private int rewardNum;

	private string[] logoName = new string[5] { "chengjiu1", "chengjiu2", "chengjiu3", "chengjiu4", "chengjiu5" };

	public void Init(int idx)
	{
		currentIdx = idx;
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		AchievementData achievementData = CSVData.instance.achievementData[idx];
		AchievementTypeData achievementTypeData = CSVData.instance.achievementTypeData[idx];
		int achievementNum = GetAchievementNum(idx);
		int target = 0;
		int starCount = 0;
		int btState = 0;
		// achievementState counts the tiers already claimed. Values 0 to 2 select targets v1 to v3
		// and rewards r1 to r3, with that many stars lit. Any higher value shows three stars, full
		// progress and the completed state.
		switch (playerData.achievementState[idx])
		{
		case 0:
			target = achievementData.v1;
			rewardNum = achievementData.r1;
			break;
		case 1:
			target = achievementData.v2;
			starCount = 1;
			rewardNum = achievementData.r2;
			break;
		case 2:
			target = achievementData.v3;
			rewardNum = achievementData.r3;
			starCount = 2;
			break;
		default:
			target = achievementData.v3;
			achievementNum = target;
			starCount = 3;
			btState = 2;
			break;
		}
		// Button states are 0 for in progress, 1 for target reached and claimable, and 2 for all
		// tiers done.
		if (btState == 0 && target <= achievementNum)
		{
			btState = 1;
		}
		SetSlide(achievementNum, target);
		SetStar(starCount);
		SetContent(achievementTypeData.type, target);
		// Categories are 1-based in the data, while logoName is indexed from 0.
		SetLogo(achievementTypeData.category - 1);
		SetButton(btState, achievementData.unit, rewardNum);
	}

	/// <summary>
	/// True if any achievement is claimable. GetFirstAchievementFinished returns the first such
	/// index, or -1 if there is none.
	/// </summary>
	public static bool IsAchievementFinished()
	{
		bool isFinished = false;
		for (int i = 0; i < GlobalDefine.TOTAL_ACHIEVEMENTS; i++)
		{
			if (IsFinished(i))
			{
				isFinished = true;
				break;
			}
		}
		return isFinished;
	}

	public static int GetFirstAchievementFinished()
	{
		for (int i = 0; i < GlobalDefine.TOTAL_ACHIEVEMENTS; i++)
		{
			if (IsFinished(i))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Uses the same tier logic as Init without the UI. An achievement is claimable once its
	/// counter reaches the current tier's target; fully completed ones return false.
	/// </summary>
	public static bool IsFinished(int idx)
	{
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		AchievementData achievementData = CSVData.instance.achievementData[idx];
		int achievementNum = GetAchievementNum(idx);
		int target = 0;
		switch (playerData.achievementState[idx])
		{
		case 0:
			target = achievementData.v1;
			break;
		case 1:
			target = achievementData.v2;
			break;
		case 2:
			target = achievementData.v3;
			break;
		default:
			return false;
		}
		if (target <= achievementNum)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Maps an achievement index to the player counter it tracks. Index 10 sums the stars over all
	/// chapters, and unknown indices count as 0.
	/// </summary>
	public static int GetAchievementNum(int idx)
	{
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		switch (idx)
		{
		case 0:
			return playerData.coinGet;
		case 1:
			return playerData.gemsGet;
		case 2:
			return playerData.carGet;
		case 3:
			return playerData.tyreGet;
		case 4:
			return playerData.rocketGet;
		case 5:
			return playerData.orGet;
		case 6:
			return playerData.weaponGet;
		case 7:
			return playerData.currentChapter;
		case 8:
			return playerData.cup1;
		case 9:
			return playerData.cup2;
		case 10:
		{
			int totalStars = 0;
			for (int i = 0; i < GlobalDefine.TOTAL_CHAPTERS; i++)
			{
				totalStars += playerData.chapterStar[i];
			}
			return totalStars;
		}
		case 11:
			return playerData.currentLevel;
		case 12:
			return playerData.dailyTaskFinished;
		case 13:
			return playerData.luckWheelTimes;
		case 14:
			return playerData.maxBP;
		case 15:
			return playerData.matchesFinished;
		case 16:
			return playerData.goalsAchieve;
		case 17:
			return playerData.opponentCrash;
		case 18:
			return playerData.mvpAchieve;
		case 19:
			return playerData.dieTimes;
		case 20:
			return playerData.boostUsed;
		default:
			return 0;
		}
	}

	public void SetSlide(int progress, int target)
	{
		// Progress 3 of a target of 10 gives a slider value of 0.3 and the label 3/10.
		progressSlider.value = (float)progress / target;
		progressLabel.text = progress + "/" + target;
	}

	/// <summary>
	/// The first starsNum of the three stars show their filled object and the rest their empty one.
	/// </summary>
	public void SetStar(int starsNum)
	{
		for (int i = 0; i < 3; i++)
		{
			if (i < starsNum)
			{
				bgStars[i].active = false;
				fgStars[i].active = true;
			}
			else
			{
				bgStars[i].active = true;
				fgStars[i].active = false;
			}
		}
	}

	public void SetContent(string format, int target)
	{
		// The type text from the data is a format string whose placeholder 0 receives the target.
		contentLabel.text = string.Format(format, target);
	}

	public void SetLogo(int type)
	{
		logo.spriteName = logoName[type];
	}

	/// <summary>
	/// State 0 shows the reward with the button disabled, state 1 enables and highlights it, and
	/// state 2 hides the reward and shows the completed label. A unit of zero and a non-zero unit
	/// pick different icons, matching the coin and gem payouts in GetAchieveReward.
	/// </summary>
	public void SetButton(int state, int unit = 0, int amount = 0)
	{
		switch (state)
		{
		case 0:
			completeLabelObj.active = false;
			rewardUnitSprite.spriteName = unit != 0 ? "zhuanshi" : "luoshi";
			GameTools.AdjustSprite(rewardUnitSprite, 800f);
			rewardNumLabel.text = amount.ToString();
			btCollider.enabled = false;
			btScale.enabled = false;
			btSprite.spriteName = "biankuang1_yellow";
			selectObj.active = false;
			break;
		case 1:
		{
			completeLabelObj.active = false;
			rewardUnitSprite.spriteName = unit != 0 ? "zhuanshi" : "luoshi";
			GameTools.AdjustSprite(rewardUnitSprite, 800f);
			rewardNumLabel.text = amount.ToString();
			btCollider.enabled = true;
			btScale.enabled = true;
			btSprite.spriteName = "biankuang1_lan";
			selectObj.active = true;
			UIEventListener listener = rewardBt.GetComponent<UIEventListener>();
			// The click handler is attached only when the button has no listener yet, so repeated
			// Init calls do not stack handlers.
			if (listener == null)
			{
				listener = rewardBt.AddComponent<UIEventListener>();
				listener.onClick += GetAchieveReward;
			}
			break;
		}
		case 2:
			completeLabelObj.active = true;
			rewardUnitSprite.gameObject.active = false;
			rewardNumLabel.gameObject.active = false;
			btCollider.enabled = false;
			btScale.enabled = false;
			btSprite.spriteName = "biankuang1_yellow";
			selectObj.active = false;
			break;
		}
	}

	/// <summary>
	/// Pays rewardNum as set by the last Init, which is the tier just shown, before advancing. Init
	/// then redraws the item for the next tier.
	/// </summary>
	private void GetAchieveReward(GameObject go)
	{
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		AchievementData achievementData = CSVData.instance.achievementData[currentIdx];
		playerData.achievementState[currentIdx]++;
		if (achievementData.unit == 0)
		{
			Singleton<AudioManager>.Instance.GetScrew();
			Singleton<GameDataManager>.Instance.CoinNum += rewardNum;
		}
		else
		{
			Singleton<AudioManager>.Instance.GetGem();
			Singleton<GameDataManager>.Instance.GemNum += rewardNum;
		}
		Init(currentIdx);
		Singleton<UIManager>.Instance.GetWindowByName(WindowName.AchievementWin).Show();
	}
}
