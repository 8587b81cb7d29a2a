/*
 * Each test starts a match through Match, which resets the shared statics (Random, PoolManager
 * pools, tutorial flags, player data and GlobalData) and then lets EngineLoop run twelve seconds.
 * The test then sets up the cars with Place and Keep and drives frames by input axes, on-screen
 * buttons or direct prop calls. It checks positions, speeds, health, props, AI targets and game
 * state. Statics and singletons outlive a test, so Match sets every value a match depends on
 * before it calls Loading_final.LoadToGame. A value Match leaves alone, such as GlobalData.level,
 * carries over into the next match.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The cars of a match: driving, boost, props, AI, deathmatch damage, death and respawn.</summary>
public class CarTests
{
	/// <summary>Starts a quick-play match from the menu, 3 a side, and runs it past the countdown.</summary>
	static CarManager Match(GameType type, AIType ai = AIType.Easy, GameMode mode = GameMode.QuickPlay, int carID = 0)
	{
		TestWorld.BootMenu();
		Random.InitState(1); // the AI's draws, so the cars drive as the tests expect
		PoolManager.Pools.Clear(); // the previous test's pools were destroyed without OnDestroy
		TutorialManager.isInTut = false;
		// Player data and GlobalData are all written before LoadToGame, so the match it loads
		// starts from them and not from the previous test's values.
		Singleton<GameDataManager>.Instance.playerData.tutorialState = 1;
		Singleton<GameDataManager>.Instance.playerData.carID = carID;
		GlobalData.gameMode = mode;
		GlobalData.gameType = type;
		GlobalData.AIDifficult = ai;
		GlobalData.PitchIdx = 2;
		GlobalData.BlueTeamMember = GlobalData.RedTeamMember = 3;
		Loading_final.LoadToGame();
		// Twelve seconds of frames carry the match through loading and the countdown. The assert
		// fails the test at once if the state is not Playing by then.
		EngineLoop.RunSeconds(12);
		Assert.Equal(GameState.Playing, GameManager.instance.gameState);
		return Singleton<CarManager>.Instance;
	}

	/// <summary>Puts a car at rest at pos, facing along yaw; an AI car is stopped there.</summary>
	static void Place(CarBase car, float x, float z, float yaw = 0)
	{
		// Only AI cars get StopCar. The player's car is moved by Reset alone, so an axis already
		// held keeps driving it from the new spot.
		if (!car.isPlayerCar)
			car.StopCar();
		// Only the yaw is set, as Euler angles (0, yaw, 0). The tests below show yaw 0 driving
		// toward +z (DOOR_Z) and yaw 90 toward +x (SIDE_X).
		car.Reset(new Vector3(x, RGKCar_Engine.REST_HEIGHT, z), new Vector3(0, yaw, 0));
	}

	/// <summary>Takes every car but the kept ones off the pitch, so none of them drives into the test.</summary>
	static void Keep(CarManager cars, params CarBase[] kept)
	{
		// A car is kept only when it is the same object as one passed in. Every other car in both
		// team lists gets HideCar, including the player's car when it is not passed.
		foreach (CarBase car in cars.redTeamC.Concat(cars.blueTeamC))
			if (!kept.Contains(car))
				car.HideCar();
	}

	static T Spawned<T>() where T : Component
	{
		// Gives whatever object of type T the scene lookup returns, cast to T. Assert.False on the
		// result passes when nothing is found, through Object's conversion to bool.
		return (T)Object.FindObjectOfType(typeof(T));
	}

	[Fact]
	public void AxesAndStickDriveThePlayersCar()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase car = cars.playerController;
		Keep(cars, car);
		float startZ = car.mTransform.position.z;
		// Three seconds of Vertical at 1 must move the car more than 20 units up z. Its speed must
		// then lie between 5 km/h below LimitSpeedTo and 1 above it.
		EngineLoop.SetAxis("Vertical", 1);
		EngineLoop.RunSeconds(3);
		Assert.True(car.mTransform.position.z > startZ + 20);
		Assert.InRange(car.carEngine.SpeedAsKM, car.carSetup.EngineData.LimitSpeedTo - 5, car.carSetup.EngineData.LimitSpeedTo + 1);

		EngineLoop.SetAxis("Horizontal", 1);
		EngineLoop.RunSeconds(0.5f);
		// Half a second of Horizontal at 1, with the throttle still held, must turn the yaw into
		// the range 20 to 120 degrees.
		Assert.InRange(car.mTransform.eulerAngles.y, 20f, 120f);

		EngineLoop.SetAxis("Vertical", 0);
		EngineLoop.SetAxis("Horizontal", 0);
		EngineLoop.RunSeconds(2);
		// With both axes back at 0, two seconds must slow the car below 1 unit per second.
		Assert.True(car.mRigidbody.velocity.magnitude < 1f);

		Place(car, 0, -30);
		EngineLoop.Press("GameWin/view/joystic");
		// The on-screen stick, pressed and dragged by -50, must move the car more than 3 units
		// from (0, -30) within a second and turn it to a yaw of 270 to 350. Release alone zeroes
		// throttleInput, before any frame runs.
		EngineLoop.Drag("GameWin/view/joystic", -50);
		EngineLoop.RunSeconds(1);
		Assert.True((car.mTransform.position - new Vector3(0, RGKCar_Engine.REST_HEIGHT, -30)).magnitude > 3);
		Assert.InRange(car.mTransform.eulerAngles.y, 270f, 350f);
		EngineLoop.Release("GameWin/view/joystic");
		Assert.Equal(0f, car.throttleInput);

		// the pitch's end and side stop a car driven straight at them
		EngineLoop.SetAxis("Vertical", 1);
		// Vertical is set to 1 before Place, and Place leaves the player's input alone. Each run
		// therefore drives straight into a wall, and the car must stop within 0.1 of it.
		Place(car, 10, 30);
		EngineLoop.RunSeconds(5);
		Assert.Equal(PitchInfo.DOOR_Z, car.mTransform.position.z, 0.1f);
		Place(car, 10, 30, 90);
		EngineLoop.RunSeconds(4);
		Assert.Equal(PitchInfo.SIDE_X, car.mTransform.position.x, 0.1f);
		Place(car, 55, -20, 75); // held into the side at a slant, it slides along it no faster than its top speed, to the end
		EngineLoop.RunSeconds(5);
		// The upper bound here is only 0.01 above LimitSpeedTo, since sliding along the wall must
		// not add speed.
		Assert.InRange(car.carEngine.SpeedAsKM, car.carSetup.EngineData.LimitSpeedTo - 1, car.carSetup.EngineData.LimitSpeedTo + 0.01f);
		EngineLoop.RunSeconds(5);
		Assert.Equal(PitchInfo.DOOR_Z, car.mTransform.position.z, 0.1f);

		// the brake after the throttle stops the car and backs it up
		Place(car, 0, -30);
		// Vertical still holds 1 from the wall runs, so these two seconds drive forward. Vertical
		// -1 must then turn the z velocity negative within a second.
		EngineLoop.RunSeconds(2);
		EngineLoop.SetAxis("Vertical", -1);
		EngineLoop.RunSeconds(1);
		Assert.True(car.mRigidbody.velocity.z < 0);
		EngineLoop.SetAxis("Vertical", 0);
	}

	[Fact]
	public void BoostSpendsFuelAndPushesPastTheSpeedLimit()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase car = cars.playerController;
		Keep(cars, car);
		float fuel = car.boostNum;
		EngineLoop.Press("GameWin/view/boostBt");
		EngineLoop.RunSeconds(1);
		// One second of boost must burn 20 to 26 fuel and lift the speed above LimitSpeedTo.
		Assert.InRange(fuel - car.boostNum, 20f, 26f);
		Assert.True(car.carEngine.SpeedAsKM > car.carSetup.EngineData.LimitSpeedTo);

		EngineLoop.RunSeconds(3);
		// Three more seconds with the button still down must drain the fuel below 1 and switch
		// boost off by itself.
		Assert.False(car.isBoost);
		Assert.True(car.boostNum < 1f);
		EngineLoop.Release("GameWin/view/boostBt");
	}

	[Fact]
	public void MissileFromThePropButtonPassesATeammateAndKillsARivalThatRespawns()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController, mate = cars.blueTeamC[1], rival = cars.redTeamC[0];
		Keep(cars, player, mate, rival);
		// All three cars stand on x = 20 along z, with the mate between the player and the rival,
		// so the missile has to pass the teammate to reach the rival.
		Place(player, 20, -60);
		Place(mate, 20, -50);
		Place(rival, 20, -35);
		Assert.Equal(PropType.Missile, player.carProps.currentProp);
		EngineLoop.Click("GameWin/view/propBt");
		// The click acts at once: numberOfProp reads 2 before any frame has run.
		Assert.Equal(2, player.carProps.numberOfProp);
		EngineLoop.RunSeconds(0.5f);
		Assert.False(mate.isDead);
		Assert.True(rival.isDead);
		// crash counts the rival's death for the player. The missile object must be gone or
		// inactive within the half second.
		Assert.Equal(1, player.carData.crash);
		Assert.False(Spawned<SimpleMissile_final>());

		// The rival is still dead 9.5 s after the shot and alive again by 10.5 s, back at
		// fullBlood.
		EngineLoop.RunSeconds(9);
		Assert.True(rival.isDead);
		EngineLoop.RunSeconds(1);
		Assert.False(rival.isDead);
		Assert.Equal(rival.carHealth.fullBlood, rival.carHealth.blood);
	}

	[Fact]
	public void DeadPlayerSeesTheReviveCountdownThenComesBack()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController;
		GameWinView_final view = GameManager.instance.gameWin.gameView;
		Keep(cars, player);
		EngineLoop.SetAxis("Vertical", 1);
		EngineLoop.RunSeconds(1);
		// 5000 damage credited to a red car kills the moving player. The die panel replaces the
		// main view within the same call, before any frame.
		player.carHealth.OnDamage(5000, cars.redTeamC[0]);
		Vector3 wreck = player.mTransform.position;
		Assert.True(player.isDead);
		Assert.True(view.dieGo.activeSelf);
		Assert.False(view.mainView.activeSelf);
		EngineLoop.RunSeconds(1);
		// The countdown label must parse as a whole number of seconds left, from 1 to 10.
		int left = int.Parse(view.reviveCountDown.countLabel.text);
		Assert.InRange(left, 1, 10);
		Assert.Single(Object.FindObjectsOfType<CameraManager>()); // the match camera alone hears the death
		// Running left - 0.5 seconds stops just short of the revive. The car must therefore still
		// sit exactly at the wreck's position, although Vertical is held at 1.
		EngineLoop.RunSeconds(left - 0.5f);
		Assert.Equal(wreck, player.mTransform.position); // the wreck does not answer the stick

		// 0.7 s more passes the revive. With the axis still held, half a second later the revived
		// car must be going faster than 10 km/h.
		EngineLoop.RunSeconds(0.7f);
		Assert.False(player.isDead);
		Assert.False(view.dieGo.activeSelf);
		Assert.True(view.mainView.activeSelf);
		EngineLoop.RunSeconds(0.5f);
		EngineLoop.SetAxis("Vertical", 0);
		Assert.True(player.carEngine.SpeedAsKM > 10);
	}

	[Fact]
	public void DrivingOverAPickupGivesThePropOfItsBoxThenItComesBack()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController;
		Keep(cars, player);
		Transform pickup = EngineLoop.Find("PropPos0").transform;
		GameObject trigger = pickup.GetComponent<PropPos_final>().trigger;
		// The first child of the trigger names the box, and the test expects "Prop_" followed by
		// the PropType name the player ends up with.
		string box = trigger.transform.GetChild(0).name;
		// The car starts 15 units short of the pickup in z, facing +z, so two seconds of throttle
		// carry it over the pickup.
		Place(player, pickup.position.x, pickup.position.z - 15);
		EngineLoop.SetAxis("Vertical", 1);
		EngineLoop.RunSeconds(2);
		EngineLoop.SetAxis("Vertical", 0);
		Assert.Equal("Prop_" + player.carProps.currentProp, box);
		Assert.False(player.carProps.isUsingDefault);
		Assert.False(trigger.activeInHierarchy);

		// Five seconds later the trigger must be active again with exactly one child.
		EngineLoop.RunSeconds(5);
		Assert.True(trigger.activeInHierarchy);
		Assert.Equal(1, trigger.transform.childCount);
	}

	[Fact]
	public void RandomPropFollowsTheArenasTable()
	{
		// Boot rather than Match, since only PropsSystem and PitchIdx are needed. 300 draws on
		// pitch 4 must give these five types, each at least once, and no other type.
		TestWorld.Boot();
		GlobalData.PitchIdx = 4;
		var seen = new System.Collections.Generic.HashSet<PropType>();
		for (int i = 0; i < 300; i++)
			seen.Add(Singleton<PropsSystem>.Instance.GenRandomProp());
		Assert.Equal(new[] { PropType.Shield, PropType.Missile, PropType.Wave, PropType.Claw, PropType.SeekMissile }, seen.OrderBy(t => t));
	}

	[Fact]
	public void IceWaveAndTimeStopActOnTheCarsInTheirReach()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController, near = cars.redTeamC[0], far = cars.redTeamC[1], mate = cars.blueTeamC[1];
		// There is no Keep here: every car stays, so the time stop can also be checked on a
		// teammate. near stands 20 units ahead of the player, far 50.
		Place(player, 0, -30);
		Place(near, 0, -10);
		Place(far, 0, 20);
		// OnGetProp makes Ice the current prop. After it is used, the current prop is expected to
		// be Missile again.
		player.carProps.OnGetProp(PropType.Ice);
		EngineLoop.Click("GameWin/view/propBt");
		Assert.True(near.carProps.isIcing);
		Assert.False(near.enabled);
		Assert.False(far.carProps.isIcing);
		Assert.Equal(PropType.Missile, player.carProps.currentProp);
		// The freeze must be over within 5.2 s, with the car enabled again.
		EngineLoop.RunSeconds(5.2f);
		Assert.False(near.carProps.isIcing);
		Assert.True(near.enabled);

		// near is put back 20 units ahead. The wave must take 200 health from it, within 1, and
		// push it along +z, away from the player.
		Place(near, 0, -10);
		float blood = near.carHealth.blood;
		player.carProps.OnGetProp(PropType.Wave);
		EngineLoop.Click("GameWin/view/propBt");
		EngineLoop.RunSeconds(0.5f);
		Assert.Equal(blood - 200, near.carHealth.blood, 1);
		Assert.True(near.mRigidbody.velocity.z > 0);

		// Time stop must mark the far rival and the player's own teammate but not the user, so it
		// is not limited to the other team.
		player.carProps.OnGetProp(PropType.TimeStop);
		EngineLoop.Click("GameWin/view/propBt");
		Assert.True(far.carProps.isTimeStoping);
		Assert.True(mate.carProps.isTimeStoping);
		Assert.False(player.carProps.isTimeStoping);
	}

	[Fact]
	public void ShieldSpikeAndSolidDoorGuardTheirOwner()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController, rival = cars.redTeamC[0];
		Keep(cars, player, rival);
		Place(player, 20, -30);
		// The rival faces the player (yaw 180) from 20 units ahead. The spike is used before the
		// ram starts.
		Place(rival, 20, -10, 180);
		player.carProps.OnGetProp(PropType.Spike);
		EngineLoop.Click("GameWin/view/propBt");
		float rivalBlood = rival.carHealth.blood, playerBlood = player.carHealth.blood;
		EngineLoop.SetAxis("Vertical", 1); // a ram, which the cars' triggers report to both
		// Frames run one at a time, at most 60, until the rival first loses health, so both losses
		// are read right at the first hit.
		for (int i = 0; i < 60 && rival.carHealth.blood == rivalBlood; i++)
			EngineLoop.Frame();
		float rivalLoss = rivalBlood - rival.carHealth.blood;
		// For example, if the player lost 100, the rival must have lost 190 to 210.
		Assert.InRange(rivalLoss / (playerBlood - player.carHealth.blood), 1.9f, 2.1f); // the spike hurts the rammed car again
		// Five more frames with the throttle still held must add nothing to the rival's loss.
		EngineLoop.RunFrames(5);
		EngineLoop.SetAxis("Vertical", 0);
		Assert.Equal(rivalLoss, rivalBlood - rival.carHealth.blood); // a trigger meets no car's body

		Place(player, 20, -30);
		Place(rival, 20, -10, 180);
		player.carProps.OnGetProp(PropType.Shield);
		EngineLoop.Click("GameWin/view/propBt");
		rival.carProps.OnGetProp(PropType.Missile);
		// The rival fires through UseCurrentProp rather than a button. Within half a second the
		// missile must be gone and the shielded player still at fullBlood, and by 5.5 s the shield
		// must be off.
		rival.carProps.UseCurrentProp();
		EngineLoop.RunSeconds(0.5f);
		Assert.False(Spawned<SimpleMissile_final>());
		Assert.Equal(player.carHealth.fullBlood, player.carHealth.blood);
		EngineLoop.RunSeconds(5);
		Assert.False(player.carProps.isShield);

		player.carProps.OnGetProp(PropType.SolidDoor);
		EngineLoop.Click("GameWin/view/propBt");
		PitchInfo pitch = Singleton<PitchManager>.Instance.pitchInfo;
		// The player is on blue, so SolidDoor is expected to set the blue slot of isDoorSolid and
		// clear it again within 5.2 s.
		Assert.True(pitch.isDoorSolid[(int)TeamColor.Blue]);
		EngineLoop.RunSeconds(5.2f);
		Assert.False(pitch.isDoorSolid[(int)TeamColor.Blue]);
	}

	[Fact]
	public void SeekMissileClimbsThenHomesOnTheNearestRival()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController, rival = cars.redTeamC[0];
		Keep(cars, player, rival);
		Place(player, 0, -30);
		// The rival stands at (30, 0), off the player's line, so the missile must turn to reach
		// it.
		Place(rival, 30, 0);
		player.carProps.OnGetProp(PropType.SeekMissile);
		EngineLoop.Click("GameWin/view/propBt");
		SeekMissile_final missile = Spawned<SeekMissile_final>();
		float launchX = missile.transform.position.x;
		EngineLoop.RunFrames(5);
		// After five frames the missile must be at least 8 units up and within 1 of its launch x.
		Assert.True(missile.transform.position.y >= 8);
		Assert.Equal(launchX, missile.transform.position.x, 1f); // it climbs straight up first
		EngineLoop.RunSeconds(1);
		// Within about a second it must have killed the rival and been deactivated.
		Assert.True(rival.isDead);
		Assert.False(missile.gameObject.activeSelf);
	}

	[Fact]
	public void MineWaitsForARivalAndClawPullsOne()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController, rival = cars.redTeamC[0], mate = cars.blueTeamC[1], other = cars.redTeamC[1];
		Keep(cars, player, rival, mate, other);
		Place(player, 20, -30);
		player.carProps.OnGetProp(PropType.Mine);
		EngineLoop.Click("GameWin/view/propBt");
		Mine_fianl mine = Spawned<Mine_fianl>();
		// The player moves away and the teammate is put on the mine's spot. The mine is still
		// active two frames later, so a teammate does not set it off.
		Place(player, -20, -30);
		Place(mate, 20, -30);
		EngineLoop.RunFrames(2);
		Assert.True(mine.gameObject.activeSelf);
		Place(mate, 20, 30);
		// The rival on the same spot must be dead within two frames, and the mine deactivated.
		Place(rival, 20, -30);
		EngineLoop.RunFrames(2);
		Assert.True(rival.isDead);
		Assert.False(mine.gameObject.activeSelf);

		// other stands 30 units ahead of the player, who is still at (-20, -30) facing +z. 0.7 s
		// after the claw, other must be moving toward the player faster than 10 along -z.
		Place(other, -20, 0);
		player.carProps.OnGetProp(PropType.Claw);
		EngineLoop.Click("GameWin/view/propBt");
		EngineLoop.RunSeconds(0.7f);
		Assert.True(other.mRigidbody.velocity.z < -10);
	}

	[Fact]
	public void AttackerDrivesTowardTheBallAndTheKeeperHoldsItsDoor()
	{
		CarManager cars = Match(GameType.NormalMatch);
		Transform ball = Singleton<PitchManager>.Instance.ballTrans;
		AICarController attacker = (AICarController)cars.redTeamC[0], keeper = (AICarController)cars.redTeamC[2];
		Keep(cars, attacker, keeper);
		Assert.Equal(AIStatus.Attack, attacker.aiStatus);
		Assert.Equal(AIStatus.GoalKeeper, keeper.aiStatus);
		// The attacker starts at (10, 30) facing -z. Over 90 frames the smallest distance to the
		// ball is tracked, since the car may pass the ball, and it must come within 4. The keeper
		// must stay between z 75 and 100.
		attacker.Reset(new Vector3(10, RGKCar_Engine.REST_HEIGHT, 30), new Vector3(0, 180, 0));
		Singleton<PitchManager>.Instance.pitchInfo.ResetInitPos();
		float nearest = float.MaxValue;
		for (int i = 0; i < 90; i++)
		{
			EngineLoop.Frame();
			nearest = Mathf.Min(nearest, (attacker.mTransform.position - ball.position).magnitude);
		}
		Assert.True(nearest < 4);
		Assert.InRange(keeper.mTransform.position.z, 75f, 100f);
	}

	[Fact]
	public void AIKicksBendAroundAStillBallAndNoTargetSpeedStopsTheCar()
	{
		CarManager cars = Match(GameType.NormalMatch);
		AICarController ai = (AICarController)cars.redTeamC[0];
		Keep(cars, ai);
		ai.Reset(new Vector3(10, RGKCar_Engine.REST_HEIGHT, 40), new Vector3(0, 180, 0));
		Singleton<PitchManager>.Instance.pitchInfo.ResetInitPos();
		EngineLoop.RunSeconds(0.5f); // it reads the still ball
		ai.CurveKickBall();
		// CurveKickBall must not leave NaN in targetPos for a still ball.
		Assert.False(float.IsNaN(ai.targetPos.x));
		// kickPoint lies 2.5 units behind the ball on the line toward the door. After
		// SideKickBall, the target must be at least 5 units nearer the car than that point.
		Vector2 kickPoint = ai.ballPos2D - ai.ballToDoor_N * 2.5f;
		ai.SideKickBall();
		Assert.True((ai.targetPos - ai.carPos2D).magnitude < (kickPoint - ai.carPos2D).magnitude - 5); // early on its curve

		Place(ai, 10, 40); // at rest
		ai.targetSpeed = 0;
		// SetInput is not public, so it is called by reflection. With targetSpeed 0 and the car at
		// rest, it must leave throttleInput at 0.
		typeof(AICarController).GetMethod("SetInput", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(ai, null);
		Assert.Equal(0f, ai.throttleInput);
	}

	[Fact]
	public void CarStatsComeFromTheTablesTheDifficultyAndTheStoryLevel()
	{
		// Hard AI and car 1. The player's stats must match carItemData[1], and the teammate's
		// health must match too. The first red car must have 2800 health and a 100 speed limit.
		CarManager cars = Match(GameType.NormalMatch, AIType.Hard, carID: 1);
		CarItemData car = CSVData.instance.carItemData[1];
		RGKCar_Setup player = cars.playerController.carSetup;
		Assert.Equal(1, player.carIndex);
		Assert.Equal(car.hp, player.carBlood);
		Assert.Equal(car.speed, player.EngineData.LimitSpeedTo);
		Assert.Equal(car.max_fuel, player.maxFuel);
		Assert.Equal(car.hp, cars.blueTeamC[1].carHealth.fullBlood);
		Assert.Equal(2800, cars.redTeamC[0].carHealth.fullBlood);
		Assert.Equal(100, cars.redTeamC[0].carSetup.EngineData.LimitSpeedTo);

		// Match does not touch GlobalData.level, so the story match loads level 7. Its red cars
		// then take levelhp and levelspeed.
		GlobalData.level = 7;
		cars = Match(GameType.NormalMatch, AIType.Easy, GameMode.Story);
		LevelData level = CSVData.instance.levelData[7];
		Assert.Equal(level.levelhp, cars.redTeamC[0].carHealth.fullBlood);
		Assert.Equal(level.levelspeed, cars.redTeamC[0].carSetup.EngineData.LimitSpeedTo);
	}

	[Fact]
	public void DeathmatchHurtsCarsOutsideTheZoneAndEndsWhenATeamIsDead()
	{
		CarManager cars = Match(GameType.Deathmatch);
		CarBase player = cars.playerController, outside = cars.redTeamC[0];
		// There is no Keep, so the other cars keep driving. One second in the corner must leave
		// the car at 95% of fullBlood, within 0.5, while the player loses nothing.
		Place(outside, PitchInfo.SIDE_X, PitchInfo.DOOR_Z); // a corner, past the zone's edge
		EngineLoop.RunSeconds(1);
		Assert.Equal(outside.carHealth.fullBlood * 0.95f, outside.carHealth.blood, 0.5f);
		Assert.Equal(player.carHealth.fullBlood, player.carHealth.blood);

		foreach (CarBase car in cars.redTeamC)
			car.carHealth.OnDamage(99999, player);
		Assert.Equal(3, player.carData.crash);
		Assert.Equal(3, GameManager.instance.gameSession.redScores);
		EngineLoop.RunSeconds(3);
		Assert.Equal(GameState.Stop, GameManager.instance.gameState);
		Assert.True(Singleton<UIManager>.Instance.GetWindowByName(WindowName.ResultWin).isShowing);
	}
}
