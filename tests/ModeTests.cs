/*
 * Drives quick play, the cup, the story and the match result end to end, by clicking window
 * buttons and editing the saved player record, then checking labels, GlobalData and PlayerData.
 * Every test first reboots through BootMenu or LoadMatch, because the managers, GlobalData and the
 * cup's static type are shared across the whole run. Match tests go through FinishMatch, which
 * forces a score and ends the match so the result window pays and records it. Click presses its
 * paths in order, and the first one that fails stops the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Quick play, the cup, the story and the match result (jobs 15-17 and the result of job 18).</summary>
public class ModeTests
{
	/// <summary>
	/// Each path is also the assertion message, so a failure names the first button that
	/// EngineLoop.Click reported as not clicked, and the paths after it are never pressed.
	/// </summary>
	static void Click(params string[] paths)
	{
		foreach (string path in paths)
			Assert.True(EngineLoop.Click(path), path);
	}

	static string Label(string path)
	{
		return EngineLoop.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// The property reads through the singleton on every use, so after a reboot it returns the new
	/// manager's record rather than one from an earlier boot.
	/// </summary>
	static PlayerData Data
	{
		get { return Singleton<GameDataManager>.Instance.playerData; }
	}

	static WindowBase Win(WindowName name)
	{
		return Singleton<UIManager>.Instance.GetWindowByName(name);
	}

	/// <summary>Runs the loaded match through its countdown, sets the score and the player's own goals and ends it; the result window follows.</summary>
	static void FinishMatch(int blue, int red, int playerGoals = 0)
	{
		EngineLoop.RunSeconds(12);
		// The player's own goals live on the car, apart from the team scores, and the result
		// counts goalsAchieve from them. For example, a 2-0 win with playerGoals 1 counts 1 goal.
		Singleton<CarManager>.Instance.playerController.carData.goal = playerGoals;
		GameSession_final session = GameManager.instance.gameSession;
		session.blueScores = blue;
		session.redScores = red;
		// GameOver starts the result, and the three seconds let the result window replace the
		// match before the window check.
		GameManager.instance.GameOver();
		EngineLoop.RunSeconds(3);
		Assert.Equal(WindowName.ResultWin, Singleton<UIManager>.Instance.currentWin.winName);
	}

	/// <summary>Boots to the menu with the tutorial played, since a new record's first match is the tutorial.</summary>
	static void BootMenu()
	{
		TestWorld.BootMenu();
		Data.tutorialState = 2;
	}

	static void LoadMatch(GameMode mode, int level = 0)
	{
		BootMenu();
		// Mode, type and level must already be in GlobalData when LoadToGame runs. The two frames
		// then let the game scene start, so callers can edit the record before FinishMatch.
		GlobalData.gameMode = mode;
		GlobalData.gameType = GameType.NormalMatch;
		GlobalData.level = level;
		Loading_final.LoadToGame();
		EngineLoop.RunFrames(2);
	}

	[Fact]
	public void QuickPlaySettingsReachGlobalDataAndTheMatchLoads()
	{
		BootMenu();
		// One right press on the arena moves it from the default to ARENA 2. The team-size press
		// is checked later as 3 cars per team in GlobalData.
		Click("MainWin/view/quickPlayBt", "QuickPlayWin/view/playBt", "QuickPlayInfoWin/view/arena/rightBt",
			"QuickPlayInfoWin/view/teamSize/rightBt", "QuickPlayInfoWin/view/aiLevel/leftBt");
		Assert.Equal("ARENA 2", Label("QuickPlayInfoWin/view/arena/label"));
		Assert.Equal("HELL", Label("QuickPlayInfoWin/view/aiLevel/label"));
		// A deathmatch is played in the fourth arena only.
		Click("QuickPlayInfoWin/view/matchType/leftBt", "QuickPlayInfoWin/view/arena/rightBt");
		Assert.Equal("BATTLE ROYALE", Label("QuickPlayInfoWin/view/matchType/label"));
		Assert.Equal("ARENA 4", Label("QuickPlayInfoWin/view/arena/label"));
		// The scene switch takes one frame, so the scene and GlobalData checks come after
		// RunFrames.
		Click("QuickPlayInfoWin/view/nextBt");
		EngineLoop.RunFrames(1);
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal(GameType.Deathmatch, GameManager.instance.gameType);
		Assert.Equal(4, GlobalData.PitchIdx);
		Assert.Equal(3, GlobalData.BlueTeamMember);
		Assert.Equal(3, GlobalData.RedTeamMember);
		Assert.Equal(AIType.Hell, GlobalData.AIDifficult);

		BootMenu();
		// The shoot-out skips the settings window and loads straight away as GameType.p1, one blue
		// car against no red car.
		Click("MainWin/view/quickPlayBt", "QuickPlayWin/view/shootOutBt");
		EngineLoop.RunFrames(1);
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal(GameType.p1, GameManager.instance.gameType);
		Assert.Equal(1, GlobalData.BlueTeamMember);
		Assert.Equal(0, GlobalData.RedTeamMember);
	}

	[Fact]
	public void CupMatchWonAdvancesTheBracket()
	{
		BootMenu();
		// cupBts0 opens the first cup, whose bracket is normalMatchCup and whose progress is
		// cup1State.
		Click("MainWin/view/championBt", "LeagueMenuWin/view/cupBts0");
		Assert.Equal("CHAMPIONSHIP CUP", Label("ChampionShipWin/view/title"));
		Assert.Equal(0, Data.cup1State);
		// The player's first rival is teamIdx2 of match 0. The info window names its logo sprite
		// by the rival index plus one, so index 4 shows sprite "5".
		int rival = Data.normalMatchCup[0].teamIdx2;
		Click("ChampionShipWin/view/nextBt");
		Assert.Equal((rival + 1).ToString(), EngineLoop.Find("ChampionShipInfoWin/view/opLogo").GetComponent<UISprite>().spriteName);
		Click("ChampionShipInfoWin/view/nextBt");
		EngineLoop.RunFrames(1);
		Assert.Equal(GameMode.Champion, GlobalData.gameMode);
		// A 1-0 win moves cup1State from 0 to 1 and stores the player's side as score1 of match 0.
		FinishMatch(1, 0);
		Assert.Equal(1, Data.cup1State);
		Assert.Equal(1, Data.normalMatchCup[0].score1);
		Assert.Equal("YOU WIN", Label("ResultWin/view/resultLabel"));

		Click("ResultWin/view/backBt");
		EngineLoop.RunFrames(1);
		Assert.Equal(WindowName.MainWin, Singleton<UIManager>.Instance.currentWin.winName);
		Click("MainWin/view/championBt", "LeagueMenuWin/view/cupBts0");
		// scoresLable0 and scoresLable1 show score1 and score2 of match 0.
		Assert.Equal("1", Label("ChampionShipWin/view/scoresLable0"));
		Assert.Equal("0", Label("ChampionShipWin/view/scoresLable1"));
		Data.cup1State = 6; // the final's scores show again after a bracket that hid them
		// Going back and reopening shows the window again, so the labels are laid out anew for the
		// changed state.
		Click("ChampionShipWin/view/backBt", "LeagueMenuWin/view/cupBts0");
		Assert.True(EngineLoop.Find("ChampionShipWin/view/scoresLable12").GetComponent<UILabel>().enabled);
	}

	[Fact]
	public void StoryLevelWonRecordsStarsAndUnlocksTheNext()
	{
		BootMenu();
		Click("MainWin/view/storyBt");
		// Chapter 1 is still masked, and level 1 reads LOCKED; clicking it leaves the menu scene
		// loaded.
		Assert.True(EngineLoop.Find("StoryModeChapterWin/view/chapter1/maskSprite").GetComponent<UISprite>().enabled);
		Click("StoryModeChapterWin/view/chapter0");
		Assert.Equal("LOCKED", Label("StoryModeLevelWin/view/level1/label"));
		Click("StoryModeLevelWin/view/level1");
		Assert.Equal("UIScene", Application.loadedLevelName);
		Click("StoryModeLevelWin/view/level0");
		EngineLoop.RunFrames(1);
		Assert.Equal(GameMode.Story, GlobalData.gameMode);
		Assert.Equal(0, GlobalData.level);
		// A 3-1 win gives level 0 two stars, the chapter total becomes the same 2, and
		// currentLevel moves on to 1.
		FinishMatch(3, 1);
		Assert.Equal(2, Data.levelStar[0]);
		Assert.Equal(2, Data.chapterStar[0]);
		Assert.Equal(1, Data.currentLevel);

		Click("ResultWin/view/backBt");
		EngineLoop.RunFrames(1);
		Click("MainWin/view/storyBt");
		Assert.Equal("2", Label("StoryModeChapterWin/view/chapter0/Bottom/starNum"));
		// completeItem stays hidden because only one level of the chapter has been won.
		Assert.False(EngineLoop.Find("StoryModeChapterWin/view/chapter0/completeItem").GetComponent<UILabel>().enabled);
		Click("StoryModeChapterWin/view/chapter0");
		// Rows read "LEVEL n  stars/3", where n is the level index plus one.
		Assert.Equal("LEVEL 1  2/3", Label("StoryModeLevelWin/view/level0/label"));
		Assert.Equal("LEVEL 2  0/3", Label("StoryModeLevelWin/view/level1/label"));
	}

	[Fact]
	public void StoryKeepsTheBestStarsAndOpensTheNextChapterAfterItsFifthLevel()
	{
		LoadMatch(GameMode.Story, 4);
		// Level index 4 is the chapter's fifth. The saved 3 stars beat what a 1-0 win scores, so
		// levelStar and chapterStar keep their values while level and chapter still advance.
		Data.currentLevel = 4;
		Data.levelStar[4] = 3;
		Data.chapterStar[0] = 7;
		FinishMatch(1, 0);
		Assert.Equal(3, Data.levelStar[4]);
		Assert.Equal(7, Data.chapterStar[0]);
		Assert.Equal(5, Data.currentLevel);
		Assert.Equal(1, Data.currentChapter);
	}

	[Fact]
	public void FinishedMatchPlaysTheRoundsAndDecidesTheRivals()
	{
		BootMenu();
		ChampionShipWin_final.type = 0;
		MatchInfo[] info = Data.normalMatchCup;
		((ChampionShipWin_final)Win(WindowName.ChampionShipWin)).ResetMatchInfo(info);
		Data.cup1State = 0;

		// FinishedMatch takes whether the player won. Rounds are best of three at four, two and
		// one matches, with three states each. Round one goes lost, won, won for 2-1 and state 3.
		// The semifinal, won twice, skips its third game, so the state jumps from 4 to 6. The
		// final, lost twice, ends at 9.
		ChampionShipWin_final.FinishedMatch(false);
		Assert.Equal(1, Data.cup1State);
		Assert.Equal(1, info[0].score2);
		Assert.All(info.Skip(1).Take(3), m => Assert.Equal(1, m.score1 + m.score2));

		ChampionShipWin_final.FinishedMatch(true);
		ChampionShipWin_final.FinishedMatch(true);
		Assert.Equal(3, Data.cup1State);
		Assert.All(info.Take(4), m => Assert.True(m.score1 == 2 || m.score2 == 2));
		// teamIdx1 of -1 marks the player's slot. The other winners move into the rival slots of
		// matches 4, 5 and 6.
		Assert.Equal(-1, info[4].teamIdx1);
		Assert.Equal(info[1].score1 == 2 ? info[1].teamIdx1 : info[1].teamIdx2, info[4].teamIdx2);
		Assert.Equal(info[3].score1 == 2 ? info[3].teamIdx1 : info[3].teamIdx2, info[5].teamIdx2);

		ChampionShipWin_final.FinishedMatch(true);
		Assert.Equal(4, Data.cup1State);
		Assert.Equal(1, info[5].score1 + info[5].score2);
		ChampionShipWin_final.FinishedMatch(true);
		Assert.Equal(6, Data.cup1State);
		Assert.Equal(-1, info[6].teamIdx1);
		Assert.Equal(info[5].score1 == 2 ? info[5].teamIdx1 : info[5].teamIdx2, info[6].teamIdx2);

		ChampionShipWin_final.FinishedMatch(false);
		ChampionShipWin_final.FinishedMatch(false);
		Assert.Equal(9, Data.cup1State);
		Assert.Equal(2, info[6].score2);
	}

	[Fact]
	public void TheCupPaysItsRankRewardOnceAndResetDrawsANewCup()
	{
		BootMenu();
		ChampionShipWin_final.type = 1;
		ChampionShipWin_final cup = (ChampionShipWin_final)Win(WindowName.ChampionShipWin);
		cup.ResetMatchInfo(Data.deathCup);
		// State 6 with score1 2 in the final stands for a won final in the death cup, in the
		// player's slot.
		Data.cup2State = 6;
		Data.deathCup[6].teamIdx1 = -1;
		Data.deathCup[6].score1 = 2;
		int coins = Data.coin;
		// Showing the window is where the rank reward is paid: 2000 coins, cup2 set to 1, and no
		// next button.
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.ChampionShipWin);
		EngineLoop.RunFrames(1);
		Assert.Equal(coins + 2000, Data.coin);
		Assert.Equal(1, Data.cup2);
		Assert.Null(EngineLoop.Find("ChampionShipWin/view/nextBt"));
		// A second Show pays nothing more. Reset then clears hasGetReward2, the state and the
		// scores, so a new cup can pay again.
		cup.Show();
		Assert.Equal(coins + 2000, Data.coin);

		Click("ChampionShipWin/view/resetBt");
		EngineLoop.RunFrames(1);
		Click("ChampionShipWin/view/reset/yesBt");
		Assert.Equal(0, Data.cup2State);
		Assert.False(Data.hasGetReward2);
		Assert.Equal(0, Data.deathCup[6].score1);
		Assert.NotNull(EngineLoop.Find("ChampionShipWin/view/nextBt"));
	}

	[Fact]
	public void IsWinComparesTheScoresAndADeathmatchCountsDeaths()
	{
		// In a normal match a win needs more blue than red goals, so 2-2 is no win. In a
		// deathmatch the red score is compared the other way, so blue 2 against red 3 wins.
		LoadMatch(GameMode.QuickPlay);
		GameSession_final session = GameManager.instance.gameSession;
		session.blueScores = 2;
		session.redScores = 1;
		Assert.True(ResultWin_final.IsWin());
		session.redScores = 2;
		Assert.False(ResultWin_final.IsWin());
		GameManager.instance.gameType = GameType.Deathmatch;
		session.redScores = 3;
		Assert.True(ResultWin_final.IsWin());
		session.redScores = 1;
		Assert.False(ResultWin_final.IsWin());
	}

	[Fact]
	public void TheResultPaysTheLevelBonusAndCountsTheMatchAndTheMvp()
	{
		LoadMatch(GameMode.QuickPlay);
		// Levels 8 and 16 each add 5% to the coins a match pays.
		Data.playerLevel = 15;
		// Daily quests: finish 3 matches, score 3 goals, be MVP once.
		Data.dailyQuestType = new[] { 1, 3, 4 };
		Data.dailyQuestNum = new int[3];
		int coins = Data.coin;
		FinishMatch(2, 0, 1);
		// Reward holds the coins credited for this match, and the balance grows by it exactly
		// once.
		Assert.Equal(220, ((ResultWin_final)Win(WindowName.ResultWin)).Reward);
		Assert.Equal(coins + 220, Data.coin);
		// exp equals WIN_EXP alone, so the record had none before the match.
		Assert.Equal(ResultWin_final.WIN_EXP, Data.exp);
		Assert.Equal(1, Data.matchesFinished);
		Assert.Equal(1, Data.goalsAchieve); // the player's own goal, not the team's two
		Assert.Equal(1, Data.mvpAchieve);
		// Each quest slot moves by one: one finished match, the player's one goal and one MVP.
		Assert.Equal(new[] { 1, 1, 1 }, Data.dailyQuestNum);
		Assert.Equal("GOALS 1  CRASHES 0  MVP", Label("ResultWin/view/statsLabel"));
		// The video button pays the reward again times its shown multiplier less one.
		coins = Data.coin;
		int times = int.Parse(Label("ResultWin/view/videoAdBtn/rewardNumLabel"));
		Click("ResultWin/view/videoAdBtn");
		Assert.Equal(coins + 220 * (times - 1), Data.coin);
		VideoAdsManager.Instance.WatchVideoAds(GlobalDefine.VideoAdsRewardType.Gem); // another button's ad pays its own reward only
		Assert.Equal(coins + 220 * (times - 1), Data.coin);

		// A loss in a second match pays the flat LOSE_COIN.
		LoadMatch(GameMode.QuickPlay);
		coins = Data.coin;
		FinishMatch(0, 1);
		Assert.Equal(coins + ResultWin_final.LOSE_COIN, Data.coin);
	}
}
