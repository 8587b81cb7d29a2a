using System;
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
		int num = 0;
		int num2 = 0;
		int btStype = 0;
		switch (playerData.achievementState[idx])
		{
		case 0:
			num = achievementData.v1;
			rewardNum = achievementData.r1;
			break;
		case 1:
			num = achievementData.v2;
			num2 = 1;
			rewardNum = achievementData.r2;
			break;
		case 2:
			num = achievementData.v3;
			rewardNum = achievementData.r3;
			num2 = 2;
			break;
		default:
			num = achievementData.v3;
			achievementNum = num;
			num2 = 3;
			btStype = 2;
			break;
		}
		if (btStype == 0 && num <= achievementNum)
		{
			btStype = 1;
		}
		SetSlide(achievementNum, num);
		SetStar(num2);
		SetContent(achievementTypeData.type, num);
		SetLogo(achievementTypeData.category - 1);
		SetButton(btStype, achievementData.unit, rewardNum);
	}

	public static bool IsAchievementFinished()
	{
		bool result = false;
		for (int i = 0; i < 21; i++)
		{
			if (IsFinished(i))
			{
				result = true;
				break;
			}
		}
		return result;
	}

	public static int GetFirstAchievementFinished()
	{
		for (int i = 0; i < 21; i++)
		{
			if (IsFinished(i))
			{
				return i;
			}
		}
		return -1;
	}

	public static bool IsFinished(int idx)
	{
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		AchievementData achievementData = CSVData.instance.achievementData[idx];
		int achievementNum = GetAchievementNum(idx);
		int num = 0;
		switch (playerData.achievementState[idx])
		{
		case 0:
			num = achievementData.v1;
			break;
		case 1:
			num = achievementData.v2;
			break;
		case 2:
			num = achievementData.v3;
			break;
		default:
			return false;
		}
		if (num <= achievementNum)
		{
			return true;
		}
		return false;
	}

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
			int num = 0;
			for (int i = 0; i < 10; i++)
			{
				num += playerData.chapterStar[i];
			}
			return num;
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

	public void SetSlide(int v1, int v2)
	{
		progressSlider.value = (float)v1 / (float)v2;
		progressLabel.text = v1 + "/" + v2;
	}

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

	public void SetContent(string fstr, int v)
	{
		contentLabel.text = string.Format(fstr, v);
	}

	public void SetLogo(int type)
	{
		logo.spriteName = logoName[type];
	}

	public void SetButton(int st, int unit = 0, int num = 0)
	{
		switch (st)
		{
		case 0:
			completeLabelObj.active = false;
			rewardUnitSprite.spriteName = ((unit != 0) ? "zhuanshi" : "luoshi");
			GameTools.AdjustSprite(rewardUnitSprite, 800f);
			rewardNumLabel.text = num.ToString();
			btCollider.enabled = false;
			btScale.enabled = false;
			btSprite.spriteName = "biankuang1_yellow";
			selectObj.active = false;
			break;
		case 1:
		{
			completeLabelObj.active = false;
			rewardUnitSprite.spriteName = ((unit != 0) ? "zhuanshi" : "luoshi");
			GameTools.AdjustSprite(rewardUnitSprite, 800f);
			rewardNumLabel.text = num.ToString();
			btCollider.enabled = true;
			btScale.enabled = true;
			btSprite.spriteName = "biankuang1_lan";
			selectObj.active = true;
			UIEventListener uIEventListener = rewardBt.GetComponent<UIEventListener>();
			if (uIEventListener == null)
			{
				uIEventListener = rewardBt.AddComponent<UIEventListener>();
				uIEventListener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(uIEventListener.onClick, new UIEventListener.VoidDelegate(GetAchieveReward));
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

	private void GetAchieveReward(GameObject go)
	{
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		int num = currentIdx;
		AchievementData achievementData = CSVData.instance.achievementData[num];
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
		Init(num);
		Singleton<UIManager>.Instance.GetWindowByName(WindowName.AchievementWin).Show();
	}
}
