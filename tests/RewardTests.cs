using System;
using UnityEngine;
using Xunit;

public class RewardTests
{
	static GameDataManager Data { get { return Singleton<GameDataManager>.Instance; } }

	static void Pop(WindowName win)
	{
		Singleton<UIManager>.Instance.ShowPopWin(win, true);
		EngineLoop.RunFrames(2);
	}

	[Fact]
	public void DailyQuestDoneBySpendingCoinsIsClaimedAndPays()
	{
		TestWorld.BootMenu();
		Pop(WindowName.QuestWin);
		Click("QuestWin/view/closeBt");
		PlayerData d = Data.playerData;
		d.dailyQuestType[0] = 0; // row 0 of quest-daily.csv: spend 500 coins for 200
		d.dailyQuestNum[0] = 0;
		Data.CoinNum -= 600;
		Assert.Equal(500, d.dailyQuestNum[0]);
		Pop(WindowName.QuestWin);
		Assert.Equal(0, Singleton<UIManager>.Instance.GetWindowByName(WindowName.QuestWin).GetComponent<QuestWin_final>().currentTab);
		Click("QuestWin/view/questItem0/getBt");
		Assert.Equal(1600, Data.CoinNum);
		Assert.Equal(1, d.dailyTaskFinished);
		Assert.False(QuestWin_final.IsDailyQuestFinished());
		Assert.True(EngineLoop.Find("QuestWin/view/questItem0/doneObj").activeSelf);
	}

	[Fact]
	public void AchievementRowClaimsPaysAndRaisesItsStar()
	{
		TestWorld.BootMenu();
		Data.GemNum += 10; // row 1: get 10 gems pays 5 gems
		Pop(WindowName.AchievementWin);
		Assert.False(EngineLoop.Click("AchievementWin/view/firstItem/rewardBt")); // row 0 not reached: button off
		Click("AchievementWin/view/firstItem(Clone)/rewardBt");
		Assert.Equal(15, Data.GemNum);
		Assert.Equal(1, Data.playerData.achievementState[1]);
		AchievementItem_final row = EngineLoop.Find("AchievementWin/view/firstItem(Clone)").GetComponent<AchievementItem_final>();
		Assert.True(row.fgStars[0].activeSelf);
		Assert.Equal("15/50", row.progressLabel.text);
		Assert.False(row.btCollider.enabled);
	}

	[Fact]
	public void LuckyWheelVideoAddsASpinAndASpinPaysAndIsCounted()
	{
		TestWorld.BootMenu();
		PlayerData d = Data.playerData;
		Click("MainWin/view/luckyWheelBt");
		Click("LuckyWheelWin/view/spinBt");
		Assert.Equal(0, d.luckWheelTimes); // no wheel coin yet
		Click("LuckyWheelWin/view/videoAdBtn");
		Assert.Equal(1, d.wheelCoin);
		Assert.Equal("1", EngineLoop.Find("LuckyWheelWin/view/wheelCoinLabel").GetComponent<UILabel>().text);
		int coins = Data.CoinNum, gems = Data.GemNum;
		Click("LuckyWheelWin/view/spinBt");
		Assert.Equal(0, d.wheelCoin);
		Assert.Equal(1, d.luckWheelTimes);
		Assert.True(Data.CoinNum > coins || Data.GemNum > gems);
		Assert.NotNull(EngineLoop.Find("VideoAds/VideoReward"));
	}

	[Fact]
	public void VideoPaysByTodaysCountShowsThePopUpAndSaves()
	{
		TestWorld.BootMenu();
		PlayerGameSetting s = Data.gameSetting;
		Click("MainWin/view/luckyWheelBt"); // a registered video button
		VideoAdsManager.Instance.WatchVideoAds(GlobalDefine.VideoAdsRewardType.Coin);
		Assert.Equal(10, Data.GemNum); // under six views a coin offer pays gems
		Assert.NotNull(EngineLoop.Find("VideoAds/VideoReward"));
		s.watchVideoCntToday = 6;
		VideoAdsManager.Instance.WatchVideoAds(GlobalDefine.VideoAdsRewardType.Gem);
		Assert.Equal(2500, Data.CoinNum);
		VideoAdsManager.Instance.WatchVideoAds(GlobalDefine.VideoAdsRewardType.Gem, true); // the coin shop always pays coins
		Assert.Equal(3000, Data.CoinNum);
		Assert.Equal(8, ((PlayerGameSetting)DataHelper_final.Load(TestWorld.DataPath + "/ce23dda1")).watchVideoCntToday);

		// The count is kept within a day and reset once a day has passed since the last view.
		TestWorld.BootMenu(TestWorld.DataPath);
		Assert.NotNull(VideoAdsManager.Instance);
		EngineLoop.RunFrames(1);
		Assert.Equal(8, Data.gameSetting.watchVideoCntToday);
		Data.gameSetting.lastWatchVideoAdsTime = DateTime.Now.AddDays(-1.5).ToString("G");
		Data.Save();
		TestWorld.BootMenu(TestWorld.DataPath);
		Assert.NotNull(VideoAdsManager.Instance);
		EngineLoop.RunFrames(1);
		Assert.Equal(0, Data.gameSetting.watchVideoCntToday);
	}

	[Fact]
	public void QuestsReRollOnlyWhenExpired()
	{
		TestWorld.BootMenu();
		PlayerData d = Data.playerData;
		d.dailyQuestTime = DateTime.Now.Date.AddDays(1).ToString("yyyy-MM-dd");
		d.weeklyQuestTime = DateTime.Now.Date.ToString("yyyy-MM-dd"); // expires today
		d.dailyQuestType = new[] { 0, 1, 2 };
		d.dailyQuestNum = new[] { 7, 0, 0 };
		d.weeklyQuestNum = new[] { 9, 9, 9 };
		QuestWin_final.CheckDailyQuest();
		QuestWin_final.CheckWeeklyQuest();
		Assert.Equal(7, d.dailyQuestNum[0]);
		Assert.Equal(new[] { 0, 0, 0 }, d.weeklyQuestNum);
		Assert.Equal(DateTime.Now.Date.AddDays(7).ToString("yyyy-MM-dd"), d.weeklyQuestTime);
		Assert.Equal(3, new System.Collections.Generic.HashSet<int>(d.weeklyQuestType).Count);
	}

	[Fact]
	public void QuestRowsShowProgressClaimableAndDoneAndCountsStopAtTheTarget()
	{
		TestWorld.BootMenu();
		Pop(WindowName.QuestWin);
		Click("QuestWin/view/closeBt");
		PlayerData d = Data.playerData;
		d.dailyQuestType = new[] { 1, 0, 2 }; // finish 3 matches, spend 500 coins, win 1 match
		d.dailyQuestNum = new[] { 0, 0, 1000000 };
		Data.CheckQuest(1, 2);
		Data.CheckQuest(2, 1); // claimed slot is not counted
		Data.CheckQuest(13, 900); // capped at the target
		Assert.Equal(new[] { 2, 500, 1000000 }, d.dailyQuestNum);
		Pop(WindowName.QuestWin);
		QuestView_final v = EngineLoop.Find("QuestWin/view").GetComponent<QuestView_final>();
		Assert.Equal("2/3", v.questItem[0].progressLabel.text);
		Assert.Equal("Finish 3 matches", v.questItem[0].contentLabel.text);
		Assert.False(v.questItem[0].getBt.activeSelf);
		Assert.True(v.questItem[1].getBt.activeSelf);
		Assert.True(v.questItem[2].doneObj.activeSelf);

		// Growth: level milestone 1 is reached; claiming pays 100 and raises the target; the third row hides.
		d.currentLevel = 1;
		Click("QuestWin/view/smallTabs2");
		int coins = Data.CoinNum;
		Click("QuestWin/view/questItem0/getBt");
		Assert.Equal(coins + 100, Data.CoinNum);
		Assert.Equal(2, d.currentRewardLevel);
		Assert.Equal("Up to Level 2", v.questItem[0].contentLabel.text);
		Assert.False(v.questItem[2].gameObject.activeSelf);
	}

	[Fact]
	public void AchievementsFollowTheirThresholdsAndStopAfterTheThirdStar()
	{
		TestWorld.BootMenu();
		PlayerData d = Data.playerData;
		d.opponentCrash = 9; // row 17: 10, 50, 200
		Assert.False(AchievementItem_final.IsFinished(17));
		d.opponentCrash = 10;
		Assert.True(AchievementItem_final.IsFinished(17));
		d.achievementState[17] = 1;
		Assert.False(AchievementItem_final.IsFinished(17));
		d.opponentCrash = 500;
		d.achievementState[17] = 3;
		Assert.False(AchievementItem_final.IsFinished(17));
		d.chapterStar[0] = 2; d.chapterStar[9] = 1; // row 10 sums the chapters' stars: 3
		Assert.Equal(10, AchievementItem_final.GetFirstAchievementFinished());
	}

	static void Click(string path)
	{
		Assert.True(EngineLoop.Click(path), path);
	}
}
