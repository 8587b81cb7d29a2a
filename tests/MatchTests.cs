/*
 * Plays matches in the game scene frame by frame through EngineLoop and checks the clock, halves,
 * scores, camera, goal replay, pause, tutorial, event dispatch and pitch rules. StartMatch sets
 * the global match settings that the menu's play buttons would set, marks the tutorial as done,
 * loads the game and steps until the state goes from Stop to Playing. RunUntil steps whole frames
 * up to a time limit and reports whether its condition came true. The shortcuts at the top read
 * through the singletons on every use, so they follow whichever scene is loaded.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	static GameManager Game => GameManager.instance;
	static GameSession_final Session => GameManager.instance.gameSession;
	static string Current => Singleton<UIManager>.Instance.currentWin.name;
	static CarBase Player => Singleton<CarManager>.Instance.playerController;
	static Transform Ball => Singleton<PitchManager>.Instance.ballTrans;

	/// <summary>Starts a match as the modes' play buttons do, with the tutorial played, and runs it to the kick-off.</summary>
	static void StartMatch(GameType type, int pitch, int members, bool music = true)
	{
		TestWorld.BootMenu();
		// A finished tutorial leaves tutorialState at 2, as the tutorial test shows, so setting it
		// here keeps the load from turning into the tutorial.
		Singleton<GameDataManager>.Instance.playerData.tutorialState = 2;
		Singleton<GameDataManager>.Instance.gameSetting.isMusicOn = music;
		GlobalData.gameMode = GameMode.QuickPlay;
		GlobalData.gameType = type;
		GlobalData.AIDifficult = AIType.Easy;
		GlobalData.PitchIdx = pitch;
		GlobalData.BlueTeamMember = GlobalData.RedTeamMember = members;
		Loading_final.LoadToGame();
		// Five seconds of loading and countdown must still leave the match stopped, and kick-off
		// must come within eight more.
		EngineLoop.RunSeconds(5);
		Assert.Equal(GameState.Stop, Game.gameState);
		Assert.True(RunUntil(() => Game.gameState == GameState.Playing, 8));
	}

	static bool RunUntil(Func<bool> done, float seconds)
	{
		// The limit is seconds over the frame step, so 3 s at a 0.02 s step would allow 150
		// frames; done is checked once more after the loop, so a condition met on the last frame
		// still counts.
		for (int i = 0; i < seconds / EngineLoop.FrameStep && !done(); i++)
			EngineLoop.Frame();
		return done();
	}

	[Fact]
	public void QuickPlayMatchRunsFromCountdownThroughBothHalvesToTheResult()
	{
		StartMatch(GameType.NormalMatch, 1, 2);
		GameWinView_final view = Game.gameWin.gameView;
		Assert.Equal(3, Singleton<UIManager>.Instance.info.carUIFlag.carFlags.Count(f => f.gameObject.activeSelf)); // the other cars' flags only
		EngineLoop.RunSeconds(1);
		// One second after kick-off the clock reads 1:29, so a half starts at 90 s.
		Assert.Equal("1:29", view.time.text);

		Assert.Equal(CameraFollowType.LookBall, Singleton<CameraManager>.Instance.curFollowType);
		Assert.True(EngineLoop.Click("GameWin/view/changeCamBt"));
		Assert.Equal(CameraFollowType.SmoothFollow, Singleton<CameraManager>.Instance.curFollowType);

		Assert.True(RunUntil(() => Current == "HalfTimeWin", 150)); // the clock stops for each goal's replay
		Assert.Equal(GameState.Stop, Game.gameState);
		Assert.True(EngineLoop.Click("HalfTimeWin/view/continueBt"));
		Assert.Equal("GameWin", Current);
		Assert.Equal("Second Half", view.firstHalfLabel.text);
		Assert.Equal(2, Session.currentHalf);
		Assert.True(RunUntil(() => Game.gameState == GameState.Playing, 5));
		// The second half restarts the clock at 90, compared here with no decimal places.
		Assert.Equal(90f, Session.gameTimeLeft, 0);

		Assert.True(RunUntil(() => Game.gameState == GameState.Stop, 150));
		// The banner text is checked against ResultWin_final.IsWin, so the test passes whichever
		// side wins.
		Assert.Equal(ResultWin_final.IsWin() ? "YOU WIN" : "YOU LOSE", view.gameOverSprite.GetComponentInChildren<UILabel>().text);
		Assert.True(RunUntil(() => Current == "ResultWin", 3));
	}

	[Fact]
	public void AGoalScoresSlowsTimeAndReplaysTheLastSecondsUntilItEndsOrIsSkipped()
	{
		StartMatch(GameType.NormalMatch, 2, 1, music: false);
		AudioManager audio = Singleton<AudioManager>.Instance;
		Assert.False(audio.musicSource.isPlaying); // music off in the settings, sound on: the kick-off hooter sounds
		Assert.Equal("gameplay_scorehooter", audio.sound.clip.name);
		audio.SetMusic(true); // as the settings window turns it on
		Assert.True(audio.musicSource.isPlaying);
		EngineLoop.SetAxis("Vertical", 1);
		EngineLoop.RunSeconds(2);
		EngineLoop.SetAxis("Vertical", 0);
		// goalZ records where the player stood after two seconds of driving forward; during the
		// replay the car must show at least 5 units behind it.
		float goalZ = Player.transform.position.z;

		Ball.position = Player.transform.position + new Vector3(0, 0.7f, 3); // the player's car touches the ball
		EngineLoop.Frame();
		Assert.Equal(1, Player.carData.firstTouch);
		Assert.Equal("FIRST TOUCH01", Game.gameWin.gameView.uiStateSprite2.spriteName);
		// A ball at z 96 counts as a blue goal on the next frame, credited to the player, who
		// touched it last.
		Ball.position = new Vector3(0, 1, 96);
		EngineLoop.Frame();
		Assert.Equal(1, Session.blueScores);
		Assert.Equal("B1", Game.gameWin.gameView.blueNumSprites[0].spriteName);
		Assert.Equal(1, Player.carData.goal);
		Assert.Equal("GOAL01", Game.gameWin.gameView.uiStateSprite2.spriteName);
		EngineLoop.RunSeconds(0.3f);
		// Time slows just after the goal, and the replay then runs at full speed.
		Assert.True(Time.timeScale < 1);
		Assert.True(RunUntil(() => Singleton<Replay>.Instance.isReplay, 2));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Game.gameWin.gameView.replayView.activeSelf);
		Singleton<CarManager>.Instance.redTeamC[0].carProps.UseProp(PropType.Missile); // a rival's missile in flight as the replay runs
		Transform missile = ((Component)UnityEngine.Object.FindObjectOfType(typeof(SimpleMissile_final))).transform;
		Vector3 missileAt = missile.position;
		float clock = Session.gameTimeLeft;
		EngineLoop.RunSeconds(1);
		// During the replay the match clock and a missile already in flight stay still for a whole
		// second.
		Assert.Equal(clock, Session.gameTimeLeft);
		Assert.Equal(missileAt, missile.position);
		Assert.True(Player.transform.position.z < goalZ - 5);
		Ball.position = new Vector3(0, 1, -96);
		EngineLoop.Frame();
		// A ball in the other goal during the replay does not score.
		Assert.Equal(0, Session.redScores);
		missile.position = Player.transform.position; // the missile does not hit the car while the replay runs
		EngineLoop.Frame();
		Assert.False(Player.isDead);
		audio.sound.clip = null;
		Ball.position = Player.transform.position; // the ball hits the car, silently while the replay runs
		EngineLoop.Frame();
		Assert.Null(audio.sound.clip);

		Assert.True(RunUntil(() => !Singleton<Replay>.Instance.isReplay, 4));
		// When the replay ends the ball is back at the centre (0, 1, 0), the player at blue's
		// first respawn point, and the match view is shown with the death view hidden.
		Assert.Equal(new Vector3(0, 1, 0), Ball.position);
		Assert.Equal(Singleton<PitchManager>.Instance.pitchInfo.GetRespawnPos(TeamColor.Blue, 0), Player.transform.position);
		Assert.True(Game.gameWin.gameView.mainView.activeSelf);
		Assert.False(Game.gameWin.gameView.dieGo.activeSelf);

		EngineLoop.RunSeconds(1);
		Ball.position = Player.transform.position + new Vector3(0, 0.7f, 3);
		EngineLoop.Frame();
		Ball.position = new Vector3(0, 1, -96);
		EngineLoop.Frame();
		// The player touches the ball and it is then put into blue's own goal at z -96, so red
		// scores while firstTouch stays at 1.
		Assert.Equal(1, Session.redScores);
		Assert.Equal(1, Player.carData.goal); // an own goal earns nothing
		Assert.Equal(1, Player.carData.firstTouch);
		Assert.True(RunUntil(() => Singleton<Replay>.Instance.isReplay, 2));
		// Clicking the replay background ends it at once: before the click returns, the flag is
		// clear, the ball is at the centre and play has resumed.
		Assert.True(EngineLoop.Click("GameWin/view/replayBg"));
		Assert.False(Singleton<Replay>.Instance.isReplay);
		Assert.Equal(new Vector3(0, 1, 0), Ball.position);
		Assert.Equal(GameState.Playing, Game.gameState);
	}

	[Fact]
	public void PauseStopsTheMatchUntilResumedAndQuitLeavesForTheMenu()
	{
		StartMatch(GameType.NormalMatch, 1, 1);
		Assert.True(EngineLoop.Click("GameWin/view/pauseBt"));
		Assert.Equal("PauseWin", Current);
		float clock = Session.gameTimeLeft;
		EngineLoop.RunSeconds(2);
		// While paused the clock is unchanged after 2 s; after resuming, one second must take at
		// least 0.9 s off it.
		Assert.Equal(clock, Session.gameTimeLeft);

		Assert.True(EngineLoop.Click("PauseWin/view/resumeBt"));
		Assert.Equal("GameWin", Current);
		EngineLoop.RunSeconds(1);
		Assert.True(Session.gameTimeLeft < clock - 0.9f);

		EngineLoop.KeyDown(KeyCode.Escape);
		// Escape opens the pause window, and a second Escape closes it with timeScale at 1.
		EngineLoop.Frame();
		Assert.Equal("PauseWin", Current);
		EngineLoop.KeyDown(KeyCode.Escape);
		EngineLoop.Frame();
		Assert.Equal("GameWin", Current);
		Assert.Equal(1f, Time.timeScale);

		Assert.True(EngineLoop.Click("GameWin/view/pauseBt"));
		Assert.True(EngineLoop.Click("PauseWin/view/quitBt"));
		Assert.Equal("UIScene", Application.loadedLevelName);
		// Quitting from pause loads the menu scene with timeScale back at 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ANewRecordsFirstMatchIsTheTutorialStepByStepAndItRunsOnce()
	{
		// With the shield bought and the hardest AI chosen, the prop step still hands over a missile that kills an easy rival.
		TestWorld.BootMenu();
		Singleton<GameDataManager>.Instance.playerData.weaponID = 1;
		// On a record that has not played the tutorial, next loads the tutorial with game type p1
		// rather than the quick-play match set up here.
		foreach (string bt in new[] { "MainWin/view/quickPlayBt", "QuickPlayWin/view/playBt", "QuickPlayInfoWin/view/aiLevel/leftBt", "QuickPlayInfoWin/view/nextBt" })
			Assert.True(EngineLoop.Click(bt), bt);
		EngineLoop.Frame();
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.True(TutorialManager.isInTut);
		Assert.Equal(GameType.p1, Game.gameType);

		Assert.True(EngineLoop.Click("ChooseTeam/bg"));
		Assert.True(EngineLoop.Click("ChooseTeam/teamRoot/teams2"));
		Assert.True(EngineLoop.Click("ChooseTeam/twAlpha/okBt"));
		// The team chooser takes a tap on the background, team 2 and OK, then the loading screen;
		// the choice is stored as myTeamIdx 2.
		Assert.Equal(2, Singleton<GameDataManager>.Instance.playerData.myTeamIdx);
		Assert.True(EngineLoop.Click("ChooseTeam/loadingRoot/loadingBg"));
		TutorialManager tut = Singleton<TutorialManager>.Instance;
		Assert.Equal(TutorialManager.STEP_JOYSTIC, tut.step);
		// At the joystick step the boost and pause buttons are not shown.
		Assert.Null(EngineLoop.Find("GameWin/view/boostBt"));
		Assert.Null(EngineLoop.Find("GameWin/view/pauseBt"));

		EngineLoop.SetAxis("Vertical", 1);
		EngineLoop.Frame();
		// Each step waits for its input: any forward axis moves from joystick to move, reaching
		// the shown target hides it and leads to speed-up, and pressing boost hands over to the AI
		// step.
		Assert.Equal(TutorialManager.STEP_MOVE, tut.step);
		Assert.True(tut.posTarget.activeSelf);
		Assert.True(RunUntil(() => tut.step == TutorialManager.STEP_SPEED_UP, 3));
		Assert.False(tut.posTarget.activeSelf);
		Assert.True(EngineLoop.Press("GameWin/view/boostBt"));
		Assert.Equal(TutorialManager.STEP_AI_MOVE, tut.step);
		EngineLoop.Release("GameWin/view/boostBt");
		EngineLoop.SetAxis("Vertical", 0);
		Assert.True(RunUntil(() => tut.step == TutorialManager.STEP_PROP, 10));

		Assert.True(EngineLoop.Click("GameWin/view/propBt"));
		Assert.True(RunUntil(() => tut.step == TutorialManager.STEP_GOAL, 3));
		CarBase rival = Singleton<CarManager>.Instance.redTeamC[0];
		// The prop step's missile must kill red's first car and hide it while the ball stays
		// active.
		Assert.True(rival.isDead);
		Assert.True(Ball.gameObject.activeSelf);
		Assert.False(rival.gameObject.activeSelf);

		EngineLoop.SetAxis("Vertical", 1);
		Assert.True(RunUntil(() => Session.blueScores == 1, 10));
		// The tutorial goal ends it at once: isInTut clears, no replay starts, tutorialState is 2
		// and the result window follows.
		Assert.False(TutorialManager.isInTut);
		Assert.False(Singleton<Replay>.Instance.isReplay);
		Assert.Equal(2, Singleton<GameDataManager>.Instance.playerData.tutorialState);
		Assert.True(RunUntil(() => Current == "ResultWin", 3));

		// Booting again from the saved data shows the tutorial does not come back: a normal match
		// loads and the chosen team is kept.
		TestWorld.BootMenu(TestWorld.DataPath);
		GlobalData.gameType = GameType.NormalMatch;
		Loading_final.LoadToGame();
		EngineLoop.Frame();
		Assert.False(TutorialManager.isInTut);
		Assert.Equal(GameType.NormalMatch, Game.gameType);
		Assert.Equal(2, Singleton<GameDataManager>.Instance.playerData.myTeamIdx);
		// hasTut[0] is still false after the match and becomes true when the player info window is
		// opened in the menu.
		Assert.False(Singleton<GameDataManager>.Instance.playerData.hasTut[0]);
		Application.LoadLevel("UIScene");
		EngineLoop.Frame();
		Assert.True(EngineLoop.Click("CommonHead/playerInfoBt"));
		Assert.True(Singleton<GameDataManager>.Instance.playerData.hasTut[0]);
	}

	[Fact]
	public void ShootingMatchsLookBallCameraTurnsToTheBallNearestThePlayer()
	{
		StartMatch(GameType.ShotBallsMatch, 1, 1);
		CamLookBallFollow_fianl look = (CamLookBallFollow_fianl)UnityEngine.Object.FindObjectOfType(typeof(CamLookBallFollow_fianl));
		Assert.True(EngineLoop.Click("GameWin/view/changeCamBt"));
		Transform other = Singleton<PitchManager>.Instance.pitchInfo.balls.First(b => b != look.lookTarget && b.gameObject.activeSelf);
		// The player is put 3 units short of another active ball; toggling the camera twice makes
		// the look-ball camera target that ball, now the nearest.
		Player.Reset(new Vector3(other.position.x, RGKCar_Engine.REST_HEIGHT, other.position.z - 3), Vector3.zero);
		Assert.True(EngineLoop.Click("GameWin/view/changeCamBt"));
		Assert.Equal(other, look.lookTarget);
	}

	[Fact]
	public void AListenerLeavingDuringAnEventLetsTheOthersHearIt()
	{
		TestWorld.Boot();
		EventManager events = Singleton<EventManager>.Instance;
		int heard = 0;
		EventManager.EventDelegate leaving = null;
		// The first listener removes itself while Game_Over is being sent: the first send reaches
		// both (1 + 10), the second only the other (10), so 21 shows the removal neither skipped
		// the other listener nor left itself registered.
		leaving = () => { heard++; events.UnregisterListener(GameEvent.Game_Over, leaving); };
		events.RegisterListener(GameEvent.Game_Over, leaving);
		events.RegisterListener(GameEvent.Game_Over, () => heard += 10);
		events.SendEvent(GameEvent.Game_Over);
		events.SendEvent(GameEvent.Game_Over);
		Assert.Equal(21, heard);
	}

	[Fact]
	public void DeathmatchZoneShrinksToItsFloor()
	{
		StartMatch(GameType.Deathmatch, 4, 1);
		PitchManager pitch = Singleton<PitchManager>.Instance;
		// Pitch 4 in Deathmatch has a ball of size 0 and red's goal solid from the start.
		Assert.Equal(0, pitch.GetActiveBall().size);
		Assert.True(pitch.pitchInfo.isDoorSolid[(int)TeamColor.Red]);
		float zone = pitch.GetLightDist();
		EngineLoop.RunSeconds(2);
		// The zone shrinks by about one unit a second, 1.9 to 2.1 over 2 s, and after 80 more
		// seconds it rests at PitchInfo.MIN_LIGHT_DIST.
		Assert.InRange(pitch.GetLightDist(), zone - 2.1f, zone - 1.9f);
		EngineLoop.RunSeconds(80);
		Assert.Equal(PitchInfo.MIN_LIGHT_DIST, pitch.GetLightDist());
	}

	[Fact]
	public void TheBallStaysOnThePitchAndASolidDoorSendsItBack()
	{
		StartMatch(GameType.NormalMatch, 1, 1);
		PitchInfo pitch = Singleton<PitchManager>.Instance.pitchInfo;
		Rigidbody ball = Ball.GetComponent<Rigidbody>();
		ball.velocity = new Vector3(30, 10, 0);
		EngineLoop.RunSeconds(2.2f);
		Assert.Equal(PitchInfo.BALL_Y, Ball.position.y);
		// A sideways shot at 30 with 10 upward is held at BALL_Y and turned back at the side,
		// moving toward -x no more than one unit past SIDE_X.
		Assert.True(ball.velocity.x < 0 && Ball.position.x <= PitchInfo.SIDE_X + 1);

		pitch.ChangeDoorToSolid(TeamColor.Red);
		Ball.position = new Vector3(0, 1, 90);
		ball.velocity = new Vector3(0, 0, 30);
		EngineLoop.RunSeconds(0.5f);
		Assert.Equal(0, Session.blueScores);
		// With red's goal solid, a shot from z 90 bounces back without scoring; once it is normal
		// again, a faster shot from where the ball now is must score within 3 s.
		Assert.True(ball.velocity.z < 0);

		pitch.ChangeDoorToNormal(TeamColor.Red);
		ball.velocity = new Vector3(0, 0, 60);
		Assert.True(RunUntil(() => Session.blueScores == 1, 3));
	}
}
