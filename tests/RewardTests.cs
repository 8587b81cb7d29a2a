/*
 * Checks quests, growth milestones, achievements, the lucky wheel and video rewards by changing
 * the saved record through GameDataManager, clicking buttons and asserting balances, counters and
 * what the rows show. Each test boots on a fresh save folder first. One test reboots on the same
 * folder to show that the video count is saved and reloaded, and that it resets a day later.
 */
using System;
using UnityEngine;
using Xunit;

public class RewardTests
{
	static GameDataManager Data { get { return Singleton<GameDataManager>.Instance; } }

	[Fact]
	public void DailyQuestDoneBySpendingCoinsIsClaimedAndPays()
	{
		TestWorld.BootMenu(); // the header has rolled the day's quests
		PlayerData d = Data.playerData;
		d.dailyQuestType[0] = 10; // row 10 of quest-daily.csv: spend 500 coins for 200
		d.dailyQuestNum[0] = 0;
		// Lowering CoinNum counts the coins spent into the quest, and the count stops at the 500
		// target though 600 were spent.
		Data.CoinNum -= 600;
		Assert.Equal(500, d.dailyQuestNum[0]);
		Click("CommonHead/questBt");
		Assert.Equal(0, Singleton<UIManager>.Instance.GetWindowByName(WindowName.QuestWin).GetComponent<QuestWin_final>().currentTab);
		Click("QuestWin/view/questItem0/getBt");
		// The balance is 2000 less the 600 spent plus the quest's 200, so the record started at
		// 2000 coins.
		Assert.Equal(1600, Data.CoinNum);
		Assert.Equal(1, d.dailyTaskFinished);
		// With a daily task claimed, no daily quest is left waiting to be finished, and the row
		// shows its done marker.
		Assert.False(QuestWin_final.IsDailyQuestFinished());
		Assert.True(EngineLoop.Find("QuestWin/view/questItem0/doneObj").activeSelf);
	}

	[Fact]
	public void AchievementRowClaimsPaysAndRaisesItsStar()
	{
		TestWorld.BootMenu();
		Data.GemNum += 10; // row 1: get 10 gems pays 5 gems
		Click("CommonHead/cupBt");
		// EngineLoop.Click returns false for a button that is switched off.
		Assert.False(EngineLoop.Click("AchievementWin/view/firstItem/rewardBt")); // row 0 not reached: button off
		Click("AchievementWin/view/firstItem(Clone)/rewardBt");
		// The 10 gems added plus the row's reward of 5 make 15. The row's first star lights, its
		// next target of 50 shows as 15/50, and its button stays off until then.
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
		// Spinning without a wheel coin changes nothing. Watching the video grants one coin, and
		// the next spin uses it, is counted and pays coins or gems.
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
	public void VideoPaysByTodaysCountShowsThePopUpSavesAndTheCountResetsAfterADay()
	{
		TestWorld.BootMenu();
		Click("CommonHead/buy_gem"); // off the coin tab the day's count decides
		Click("ShopWin/view/videoAdBtn");
		// Ten gems on a record that started with none, because under six views today the video
		// pays gems.
		Assert.Equal(10, Data.GemNum); // under six views: gems
		Assert.NotNull(EngineLoop.Find("VideoAds/VideoReward"));
		// With six views already counted, the video pays 500 coins: 2000 plus 500 gives 2500.
		Data.gameSetting.watchVideoCntToday = 6;
		Click("ShopWin/view/videoAdBtn");
		Assert.Equal(2500, Data.CoinNum);
		// The day's count is written to the save folder straight away, as 7.
		Assert.Equal(7, ((PlayerGameSetting)DataHelper_final.Load(TestWorld.DataPath + "/ce23dda1")).watchVideoCntToday);

		TestWorld.BootMenu(TestWorld.DataPath);
		Assert.Equal(7, Data.gameSetting.watchVideoCntToday);
		// Moving the last view a day and a half back makes the next boot reset the count to 0.
		Data.gameSetting.lastWatchVideoAdsTime = DateTime.Now.AddDays(-1.5).ToString("G");
		Data.Save();
		TestWorld.BootMenu(TestWorld.DataPath);
		Assert.Equal(0, Data.gameSetting.watchVideoCntToday);
	}

	[Fact]
	public void QuestsReRollOnlyWhenExpired()
	{
		TestWorld.BootMenu();
		PlayerData d = Data.playerData;
		// The daily time lies tomorrow, so its progress of 7 stays. The weekly time is today, so
		// the weekly quests are re-rolled with zero progress, a time seven days on and three
		// different types.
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
		TestWorld.BootMenu(); // the header has rolled the day's quests
		PlayerData d = Data.playerData;
		d.dailyQuestType = new[] { 1, 10, 2 }; // finish 3 matches, spend 500 coins, win 1 match
		d.dailyQuestNum = new[] { 0, 500, 1000000 };
		// CheckQuest adds its amount to slots of the given type, so the matches slot goes from 0
		// to 2.
		Data.CheckQuest(1, 2);
		Data.CheckQuest(2, 1); // claimed slot is not counted
		Assert.Equal(new[] { 2, 500, 1000000 }, d.dailyQuestNum);
		Click("CommonHead/questBt");
		QuestView_final v = EngineLoop.Find("QuestWin/view").GetComponent<QuestView_final>();
		// Row 0 at 2/3 has no claim button, row 1 at its target can be claimed, and row 2 shows
		// done.
		Assert.Equal("2/3", v.questItem[0].progressLabel.text);
		Assert.Equal("Finish 3 matches", v.questItem[0].contentLabel.text);
		Assert.False(v.questItem[0].getBt.activeSelf);
		Assert.True(v.questItem[1].getBt.activeSelf);
		Assert.True(v.questItem[2].doneObj.activeSelf);

		// Growth: level milestone 1 is reached; claiming pays 100 and raises the target; the third row hides.
		d.currentLevel = 1;
		// smallTabs2 opens the growth tab, whose first row is the level milestone.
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
		// 9 crashes miss the first threshold and 10 reach it. Once state 1 records the first star,
		// 50 is needed next, and at three stars the row never counts as finished, even at 500.
		Assert.False(AchievementItem_final.IsFinished(17));
		d.opponentCrash = 10;
		Assert.True(AchievementItem_final.IsFinished(17));
		d.achievementState[17] = 1;
		Assert.False(AchievementItem_final.IsFinished(17));
		d.opponentCrash = 500;
		d.achievementState[17] = 3;
		Assert.False(AchievementItem_final.IsFinished(17));
		d.chapterStar[0] = 2; d.chapterStar[9] = 1; // row 10 sums the chapters' stars: 3
		// With the crash row done, the row for the chapters' summed stars is the one reported.
		Assert.Equal(10, AchievementItem_final.GetFirstAchievementFinished());
	}

	[Fact]
	public void MatchCountsTheBoostUsedTheCrashAndDeathAndThePropUsed()
	{
		TestWorld.BootMenu();
		PlayerData d = Data.playerData;
		d.tutorialState = 2; // played, so the match is no tutorial
		d.boostID = 3;
		d.boostNum[3] = 1;
		d.dailyQuestType = new[] { 6, 7, 0 }; // crash 3 opponents, use 1 boost, use 5 props
		d.dailyQuestNum = new int[3];
		// The record is saved before the load, so the match starts from these quests and this
		// boost.
		Data.Save();
		TutorialManager.isInTut = false;
		GlobalData.gameMode = GameMode.QuickPlay;
		GlobalData.gameType = GameType.NormalMatch;
		// A one-against-one match in arena index 1, so the single red car is redTeamC[0].
		GlobalData.PitchIdx = 1;
		GlobalData.BlueTeamMember = GlobalData.RedTeamMember = 1;
		Loading_final.LoadToGame();
		EngineLoop.RunSeconds(13); // to the kick-off
		CarManager cars = Singleton<CarManager>.Instance;
		// Damage equal to the car's full blood crashes it. First the player crashes the red car,
		// then the red car kills the player.
		cars.redTeamC[0].carHealth.OnDamage(cars.redTeamC[0].carHealth.blood, cars.playerController);
		cars.playerController.carHealth.OnDamage(cars.playerController.carHealth.blood, cars.redTeamC[0]);
		cars.playerController.carProps.UseProp(PropType.Shield);
		EngineLoop.Frame();
		d = Data.playerData;
		// Each of the three quests moves by one: one crash, one boost and one prop.
		Assert.Equal(new[] { 1, 1, 1 }, d.dailyQuestNum);
		Assert.Equal(1, d.boostUsed);
		Assert.Equal(0, d.boostNum[3]); // spent at the start: none left, so none stays chosen
		Assert.Equal(-1, d.boostID);
		Assert.True(cars.playerController.lifeBless); // yet it serves this match
		Assert.Equal(1, d.opponentCrash);
		Assert.Equal(1, d.dieTimes);
	}

	static void Click(string path)
	{
		Assert.True(EngineLoop.Click(path), path);
	}
}
