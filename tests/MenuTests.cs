/*
 * Boots to the loading page or the main menu and works its windows by clicking named scene
 * objects, then checks which window is current, what the labels read and what the player record
 * and settings hold. Current reads the WindowName of UIManager's current window, Label reads a
 * UILabel's text by path, and Escape presses the key for one frame. Several tests load UIScene
 * again to check what a new menu reads back from saved data.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static WindowName Current => Singleton<UIManager>.Instance.currentWin.winName;

	static string Label(string path) => EngineLoop.Find(path).GetComponent<UILabel>().text;

	static void Escape()
	{
		EngineLoop.KeyDown(KeyCode.Escape);
		EngineLoop.Frame();
	}

	[Fact]
	public void LoadingPageRunsItsStepsAndStoryThenStartOpensTheMainMenu()
	{
		TestWorld.Boot();
		EngineLoop.RunSeconds(1.3f);
		Assert.Equal("Loading the cars", EngineLoop.Find("Loadtip").GetComponent<Text>().text);
		// At 1.3 s the loading step for cars shows 40.00%, printed with two decimals.
		Assert.Equal("40.00%", EngineLoop.Find("LoadText").GetComponent<Text>().text);

		// The notice ends after 2 s and the first launch shows the story; the chain ends at 3 s.
		EngineLoop.RunSeconds(1.2f);
		Image slide = EngineLoop.Find("StorySprite").GetComponent<Image>();
		Assert.Equal("story1", slide.sprite.name);
		EngineLoop.Click("StorySprite");   // ignored while the button waits out its 2 s
		EngineLoop.RunSeconds(1.6f);
		Assert.Equal("story1", slide.sprite.name);
		// The loading bar is gone by the time the story shows.
		Assert.Null(EngineLoop.Find("LoadProcessObj"));
		EngineLoop.Click("StorySprite");   // a tap before the 3 s advance
		EngineLoop.RunSeconds(0.6f);
		Assert.Equal("story2", slide.sprite.name);
		EngineLoop.RunSeconds(3.1f);
		Assert.Null(EngineLoop.Find("StoryLineObj"));
		// After the last slide the story object is removed and openallmodes is stored as 1, the
		// value the later-launch test sets directly to skip the story.
		Assert.Equal(1, PlayerPrefs.GetInt("openallmodes", 0));

		Assert.True(EngineLoop.Click("Btn_start"));
		Assert.Equal("UIScene", Application.loadedLevelName);
		Assert.Equal(WindowName.MainWin, Current);
		Assert.NotNull(EngineLoop.Find("MainWin/view/quickPlayBt"));
		Assert.Null(EngineLoop.Find("VideoAds/VideoReward")); // the load's Starts ran before the click returned; one of them hides it
		// The menu's Starts come before the next click's handlers, so it clicks.
		EngineLoop.Click("MainWin/view/quickPlayBt");
		Assert.Equal("UI_click", Singleton<AudioManager>.Instance.sound.clip?.name);
	}

	[Fact]
	public void LaterLaunchGoesFromTheNoticeStraightToTheMenu()
	{
		TestWorld.Boot();
		PlayerPrefs.SetInt("openallmodes", 1);
		// With openallmodes at 1 the story is skipped, so the menu is up by 2.1 s.
		EngineLoop.RunSeconds(2.1f);
		Assert.Equal("UIScene", Application.loadedLevelName);
		Assert.Equal(WindowName.MainWin, Current);
	}

	[Fact]
	public void MainMenuButtonsOpenTheModesAndTheWheel()
	{
		TestWorld.BootMenu();
		foreach ((string button, WindowName win) in new[] { ("quickPlayBt", WindowName.QuickPlayWin), ("storyBt", WindowName.StoryModeChapterWin), ("championBt", WindowName.LeagueMenuWin) })
		{
			Assert.True(EngineLoop.Click("MainWin/view/" + button));
			Assert.Equal(win, Current);
			// Each mode replaces the main menu, whose view is then gone, and ChangeToNextWin
			// brings it back for the next button.
			Assert.Null(EngineLoop.Find("MainWin/view"));
			Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
		}
		Assert.True(EngineLoop.Click("MainWin/view/luckyWheelBt"));
		Assert.Equal(WindowName.LuckyWheelWin, Current);
		// The lucky wheel opens over the menu instead, which stays, and its close returns to it.
		Assert.NotNull(EngineLoop.Find("MainWin/view"));
		Assert.True(EngineLoop.Click("LuckyWheelWin/view/closeBt"));
		Assert.Equal(WindowName.MainWin, Current);
	}

	[Fact]
	public void EscapeOnTheMainMenuAsksBeforeQuitting()
	{
		TestWorld.BootMenu();
		TutorialManager.isInTut = false;
		Escape();
		Assert.Equal(WindowName.ExitWin, Current);
		Assert.True(EngineLoop.Click("ExitWin/view/noBt"));
		Assert.Equal(WindowName.MainWin, Current);
		Assert.Null(EngineLoop.Find("ExitWin/view"));
		// No returns to the menu, removes the dialog and requests no quit; yes requests one
		// through EngineLoop.
		Assert.False(EngineLoop.QuitRequested);

		Escape();
		Assert.True(EngineLoop.Click("ExitWin/view/yesBt"));
		Assert.True(EngineLoop.QuitRequested);
		// A real player ends here; the tests go on, so the ad manager forgets that it heard the quit.
		typeof(VideoAdsManager).GetField("applicationIsQuitting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	[Fact]
	public void HeaderCountsFollowChangesAndItsButtonsOpenTheirPopUps()
	{
		TestWorld.BootMenu();
		GameDataManager.Instance.CoinNum += 500;
		GameDataManager.Instance.GemNum += 5;
		// From 2000 coins and no gems, the header shows 2500 and 5 right after the property
		// setters run.
		Assert.Equal("2500", Label("CommonHead/coinTxt"));
		Assert.Equal("5", Label("CommonHead/gemTxt"));

		Assert.True(EngineLoop.Click("CommonHead/buy_gem"));
		Assert.Equal(WindowName.ShopWin, Current);
		Assert.NotNull(EngineLoop.Find("ShopWin/view/tabContent1"));
		// buy_gem opens the shop on tab 1 and buy_screws on tab 0; only the chosen tab's content
		// is present.
		Assert.Null(EngineLoop.Find("ShopWin/view/tabContent0"));
		EngineLoop.Click("ShopWin/view/closeBt");
		EngineLoop.Click("CommonHead/buy_screws");
		Assert.NotNull(EngineLoop.Find("ShopWin/view/tabContent0"));
		EngineLoop.Click("ShopWin/view/closeBt");

		foreach ((string button, WindowName win) in new[] { ("playerInfoBt", WindowName.PlayerInfoWin), ("settingBt", WindowName.SettingWin),
			("questBt", WindowName.QuestWin), ("cupBt", WindowName.AchievementWin) })
		{
			// Each header button opens its window, and that window's close returns to the main
			// menu.
			Assert.True(EngineLoop.Click("CommonHead/" + button));
			Assert.Equal(win, Current);
			Assert.True(EngineLoop.Click(win + "/view/closeBt"));
			Assert.Equal(WindowName.MainWin, Current);
		}

		// A quest reached in a match shows the badge when the menu comes back; opening the quests clears it.
		UISprite badge = EngineLoop.Find("CommonHead/quesetNewSprite").GetComponent<UISprite>();
		Assert.False(badge.enabled);
		PlayerData data = GameDataManager.Instance.playerData;
		// Setting currentLevel to currentRewardLevel marks a quest as reached; loading UIScene and
		// two frames let the new header read it.
		data.currentLevel = data.currentRewardLevel;
		Application.LoadLevel("UIScene");
		EngineLoop.RunFrames(2);
		// The badge is looked up again because the reload built a new header.
		badge = EngineLoop.Find("CommonHead/quesetNewSprite").GetComponent<UISprite>();
		Assert.True(badge.enabled);
		EngineLoop.Click("CommonHead/questBt");
		Assert.False(badge.enabled);
	}

	[Fact]
	public void SettingsTogglesAreSavedAndCreditsRunsARestore()
	{
		TestWorld.BootMenu();
		AudioManager audio = Singleton<AudioManager>.Instance;
		Assert.True(audio.musicSource.isPlaying); // the menu's own music
		EngineLoop.Click("CommonHead/settingBt");
		Assert.Equal("UI_click", audio.sound.clip.name);
		EngineLoop.Click("SettingWin/view/music");
		// The music toggle stops the menu music at once and clears gameSetting.isMusicOn, and the
		// credits restore grants no car to a record that bought none.
		Assert.False(audio.musicSource.isPlaying);
		EngineLoop.Click("SettingWin/view/notification");
		Assert.False(EngineLoop.Find("SettingWin/view/music").GetComponent<UIToggle>().value);
		Assert.False(GameDataManager.Instance.gameSetting.isMusicOn);
		EngineLoop.Click("SettingWin/view/creditsBt");
		Assert.False(GameDataManager.Instance.playerData.hasBoughtCar[3]);

		// Leaving the scene saves; the next menu reads the saved settings back.
		Application.LoadLevel("UIScene");
		EngineLoop.RunFrames(2);
		EngineLoop.Click("CommonHead/settingBt");
		Assert.False(EngineLoop.Find("SettingWin/view/music").GetComponent<UIToggle>().value);
		Assert.True(EngineLoop.Find("SettingWin/view/sfx").GetComponent<UIToggle>().value);
		Assert.False(EngineLoop.Find("SettingWin/view/notification").GetComponent<UIToggle>().value);
		// AudioManager is fetched again after the reload; music stays off, sound on, and clicking
		// sfx turns sound off.
		audio = Singleton<AudioManager>.Instance;
		Assert.False(audio.isMusicOn);
		Assert.True(audio.isSoundOn);
		EngineLoop.Click("SettingWin/view/sfx");
		Assert.False(audio.isSoundOn);

		// The click that starts a match is handled in the menu, whose sound is off, before the match loads.
		EngineLoop.Click("SettingWin/view/closeBt");
		EngineLoop.Click("MainWin/view/quickPlayBt");
		EngineLoop.Click("QuickPlayWin/view/playBt");
		EngineLoop.Click("QuickPlayInfoWin/view/nextBt");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Null(Singleton<AudioManager>.Instance.sound.clip);
	}

	[Fact]
	public void ShopTabsSwitchTheVideoPaysCoinsAndRestoreFindsNothing()
	{
		TestWorld.BootMenu();
		EngineLoop.Click("CommonHead/buy_gem");
		Assert.True(EngineLoop.Click("ShopWin/view/smallTab0"));
		Assert.NotNull(EngineLoop.Find("ShopWin/view/tabContent0"));
		// Once chosen, tab 0's button is hidden and tab 1's content is removed.
		Assert.Null(EngineLoop.Find("ShopWin/view/smallTab0"));
		Assert.Null(EngineLoop.Find("ShopWin/view/tabContent1"));

		int coins = GameDataManager.Instance.CoinNum;
		Assert.True(EngineLoop.Click("ShopWin/view/videoAdBtn"));
		// The video ad pays coins straight away.
		Assert.True(GameDataManager.Instance.CoinNum > coins);

		EngineLoop.Click("ShopWin/view/restoreBtn");
		PlayerData data = GameDataManager.Instance.playerData;
		// Restore on this record leaves car 0 equipped and car 4 unowned.
		Assert.Equal(0, data.carID);
		Assert.False(data.hasBoughtCar[4]);
	}

	[Fact]
	public void PlayerInfoShowsTheLevelRowsAndExperience()
	{
		TestWorld.BootMenu();
		PlayerData data = GameDataManager.Instance.playerData;
		data.playerLevel = 2;
		// Level 2 at 15 exp reads 15/40 and fills the bar to 15 / 40 = 0.375.
		data.exp = 15;
		EngineLoop.Click("CommonHead/playerInfoBt");
		Transform grid = EngineLoop.Find("PlayerInfoWin/view/grid").transform;
		Assert.Equal(25, grid.childCount);
		// All 25 level rows are listed, and the row at index 24 reads Lv.25.
		Assert.Equal("Lv.25", grid.GetChild(24).GetComponent<PlayerLevelItem_fianl>().levelLabel.text);
		Assert.Equal(CSVData.instance.GetPlayerLevelData(2).content, grid.GetChild(2).GetComponent<PlayerLevelItem_fianl>().abilityLabel.text);
		Assert.Equal("EXP  15/40", Label("PlayerInfoWin/view/expLabel"));
		Assert.Equal(0.375f, EngineLoop.Find("PlayerInfoWin/view/lvBar").GetComponent<UISlider>().value);
		Assert.Equal("LV2", Label("PlayerInfoWin/view/lvLabel"));
		// The name comes from the chosen team index through UINameDefine.GetMyName.
		Assert.Equal(UINameDefine.GetMyName(data.myTeamIdx), Label("PlayerInfoWin/view/nameLabel"));
		// Only the player's own team logo shows.
		UITexture[] logos = EngineLoop.Find("PlayerInfoWin/view").GetComponent<PlayerInfoView_fianl>().logo;
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(logos, l => l.enabled));
	}
}
