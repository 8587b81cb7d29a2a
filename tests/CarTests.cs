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
		PoolManager.Pools.Clear(); // the previous test's pools were destroyed without OnDestroy
		TutorialManager.isInTut = false;
		Singleton<GameDataManager>.Instance.playerData.tutorialState = 1;
		Singleton<GameDataManager>.Instance.playerData.carID = carID;
		GlobalData.gameMode = mode;
		GlobalData.gameType = type;
		GlobalData.AIDifficult = ai;
		GlobalData.PitchIdx = 2;
		GlobalData.BlueTeamMember = GlobalData.RedTeamMember = 3;
		Loading_final.LoadToGame();
		EngineLoop.RunSeconds(12);
		Assert.Equal(GameState.Playing, GameManager.instance.gameState);
		return Singleton<CarManager>.Instance;
	}

	/// <summary>Puts a car at rest at pos, facing +z.</summary>
	static void Place(CarBase car, Vector3 pos)
	{
		car.Reset(pos, Vector3.zero);
	}

	/// <summary>The engine raises no collisions: the test reports the one the missile or claw would meet.</summary>
	static void Hit(Component projectile, CarBase car)
	{
		projectile.SendMessage("OnCollisionEnter", new Collision(car.gameObject));
	}

	static T Spawned<T>() where T : Component
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}

	[Fact]
	public void AxesAndStickDriveThePlayersCar()
	{
		CarBase car = Match(GameType.NormalMatch).playerController;
		float startZ = car.mTransform.position.z;
		EngineLoop.SetAxis("Vertical", 1);
		EngineLoop.RunSeconds(3);
		Assert.True(car.mTransform.position.z > startZ + 20);
		Assert.InRange(car.carEngine.SpeedAsKM, car.carSetup.EngineData.LimitSpeedTo - 5, car.carSetup.EngineData.LimitSpeedTo + 1);

		EngineLoop.SetAxis("Horizontal", 1);
		EngineLoop.RunSeconds(0.5f);
		Assert.InRange(car.mTransform.eulerAngles.y, 20f, 120f);

		EngineLoop.SetAxis("Vertical", 0);
		EngineLoop.SetAxis("Horizontal", 0);
		EngineLoop.RunSeconds(2);
		Assert.True(car.mRigidbody.velocity.magnitude < 1f);

		Place(car, new Vector3(0, 0.3f, -30));
		EngineLoop.Press("GameWin/view/joystic");
		EngineLoop.Drag("GameWin/view/joystic", -50);
		EngineLoop.RunSeconds(1);
		Assert.True((car.mTransform.position - new Vector3(0, 0.3f, -30)).magnitude > 3);
		Assert.InRange(car.mTransform.eulerAngles.y, 270f, 350f);
		EngineLoop.Release("GameWin/view/joystic");
		Assert.Equal(0f, car.throttleInput);
	}

	[Fact]
	public void BoostSpendsFuelAndPushesPastTheSpeedLimit()
	{
		CarBase car = Match(GameType.NormalMatch).playerController;
		float fuel = car.boostNum;
		EngineLoop.Press("GameWin/view/boostBt");
		EngineLoop.RunSeconds(1);
		Assert.InRange(fuel - car.boostNum, 20f, 26f);
		Assert.True(car.carEngine.SpeedAsKM > car.carSetup.EngineData.LimitSpeedTo);

		EngineLoop.RunSeconds(3);
		Assert.False(car.isBoost);
		Assert.True(car.boostNum < 1f);
		EngineLoop.Release("GameWin/view/boostBt");
	}

	[Fact]
	public void MissileFromThePropButtonKillsARivalThatRespawns()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController, rival = cars.redTeamC[0], mate = cars.blueTeamC[1];
		Assert.Equal(PropType.Missile, player.carProps.currentProp);
		EngineLoop.Click("GameWin/view/propBt");
		Assert.Equal(2, player.carProps.numberOfProp);
		SimpleMissile_final missile = Spawned<SimpleMissile_final>();
		float z = missile.transform.position.z;
		EngineLoop.RunFrames(3);
		Assert.True(missile.transform.position.z > z + 5);

		Hit(missile, mate);
		Assert.True(missile.gameObject.activeSelf);
		Hit(missile, rival);
		Assert.True(rival.isDead);
		Assert.Equal(1, player.carData.crash);
		Assert.False(missile.gameObject.activeSelf);

		EngineLoop.RunSeconds(9);
		Assert.True(rival.isDead);
		EngineLoop.RunSeconds(1.5f);
		Assert.False(rival.isDead);
		Assert.Equal(rival.carHealth.fullBlood, rival.carHealth.blood);
	}

	[Fact]
	public void DeadPlayerSeesTheReviveCountdownThenComesBack()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController;
		GameWinView_final view = GameManager.instance.gameWin.gameView;
		player.carHealth.OnDamage(5000, cars.redTeamC[0]);
		Assert.True(player.isDead);
		Assert.True(view.dieGo.activeSelf);
		Assert.False(view.mainView.activeSelf);
		EngineLoop.RunSeconds(1);
		int left = int.Parse(view.reviveCountDown.countLabel.text);
		Assert.InRange(left, 1, 10);

		EngineLoop.RunSeconds(left + 0.2f);
		Assert.False(player.isDead);
		Assert.False(view.dieGo.activeSelf);
		Assert.True(view.mainView.activeSelf);
	}

	[Fact]
	public void PickupGivesThePropOfItsBoxThenComesBack()
	{
		CarBase player = Match(GameType.NormalMatch).playerController;
		PropTrigger trigger = EngineLoop.Find("PropPos0/trigger").GetComponent<PropTrigger>();
		string box = trigger.transform.GetChild(0).name;
		trigger.OnTriggerEnter(player.GetComponent<Collider>());
		Assert.Equal("Prop_" + player.carProps.currentProp, box);
		Assert.False(player.carProps.isUsingDefault);
		Assert.False(trigger.gameObject.activeInHierarchy);

		EngineLoop.RunSeconds(5.1f);
		Assert.True(trigger.gameObject.activeInHierarchy);
		Assert.Equal(1, trigger.transform.childCount);
	}

	[Fact]
	public void RandomPropFollowsTheArenasTable()
	{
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
		Place(player, Vector3.zero);
		Place(near, new Vector3(0, 0, 20));
		Place(far, new Vector3(0, 0, 50));
		player.carProps.OnGetProp(PropType.Ice);
		EngineLoop.Click("GameWin/view/propBt");
		Assert.True(near.carProps.isIcing);
		Assert.False(near.enabled);
		Assert.False(far.carProps.isIcing);
		Assert.Equal(PropType.Missile, player.carProps.currentProp);
		EngineLoop.RunSeconds(5.2f);
		Assert.False(near.carProps.isIcing);
		Assert.True(near.enabled);

		Place(near, new Vector3(0, 0, 20));
		float blood = near.carHealth.blood;
		player.carProps.OnGetProp(PropType.Wave);
		EngineLoop.Click("GameWin/view/propBt");
		EngineLoop.RunSeconds(0.5f);
		Assert.Equal(blood - 200, near.carHealth.blood, 1);
		Assert.True(near.mRigidbody.velocity.z > 0);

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
		player.carProps.OnGetProp(PropType.Shield);
		EngineLoop.Click("GameWin/view/propBt");
		player.carProps.OnPropAttack(PropType.Missile, rival.gameObject);
		Assert.Equal(player.carHealth.fullBlood, player.carHealth.blood);
		EngineLoop.RunSeconds(5.2f);
		Assert.False(player.carProps.isShield);

		player.carProps.OnGetProp(PropType.Spike);
		EngineLoop.Click("GameWin/view/propBt");
		rival.mRigidbody.velocity = new Vector3(0, 0, -30);
		player.OnHit(rival);
		Assert.True(rival.carHealth.blood < rival.carHealth.fullBlood);

		player.carProps.OnGetProp(PropType.SolidDoor);
		EngineLoop.Click("GameWin/view/propBt");
		PitchInfo pitch = Singleton<PitchManager>.Instance.pitchInfo;
		Assert.True(pitch.isDoorSolid[(int)TeamColor.Blue]);
		EngineLoop.RunSeconds(5.2f);
		Assert.False(pitch.isDoorSolid[(int)TeamColor.Blue]);
	}

	[Fact]
	public void SeekMissileClimbsThenHomesOnTheNearestRival()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController, rival = cars.redTeamC[0];
		Place(player, new Vector3(0, 0.3f, -30));
		Place(rival, new Vector3(30, 0.3f, 0));
		rival.enabled = false;
		player.carProps.OnGetProp(PropType.SeekMissile);
		EngineLoop.Click("GameWin/view/propBt");
		SeekMissile_final missile = Spawned<SeekMissile_final>();
		EngineLoop.RunFrames(5);
		Assert.True(missile.transform.position.y >= 8);
		float dist = (missile.transform.position - rival.mTransform.position).magnitude;
		EngineLoop.RunFrames(10);
		Assert.True((missile.transform.position - rival.mTransform.position).magnitude < dist - 10);

		Hit(missile, rival);
		Assert.True(rival.isDead);
	}

	[Fact]
	public void MineWaitsForARivalAndClawPullsOne()
	{
		CarManager cars = Match(GameType.NormalMatch);
		CarBase player = cars.playerController, rival = cars.redTeamC[0], mate = cars.blueTeamC[1];
		player.carProps.OnGetProp(PropType.Mine);
		EngineLoop.Click("GameWin/view/propBt");
		Mine_fianl mine = Spawned<Mine_fianl>();
		mine.SendMessage("OnTriggerEnter", mate.GetComponent<Collider>());
		Assert.True(mine.gameObject.activeSelf);
		mine.SendMessage("OnTriggerEnter", rival.GetComponent<Collider>());
		Assert.True(rival.isDead);
		Assert.False(mine.gameObject.activeSelf);

		CarBase other = cars.redTeamC[1];
		Place(player, new Vector3(0, 0.3f, -30));
		Place(other, new Vector3(0, 0.3f, 0));
		player.carProps.OnGetProp(PropType.Claw);
		EngineLoop.Click("GameWin/view/propBt");
		Hit(Spawned<Claw_final>(), other);
		Assert.True(other.mRigidbody.velocity.z < -20);
	}

	[Fact]
	public void AttackerDrivesTowardTheBallAndTheKeeperHoldsItsDoor()
	{
		CarManager cars = Match(GameType.NormalMatch);
		Transform ball = Singleton<PitchManager>.Instance.ballTrans;
		AICarController attacker = (AICarController)cars.redTeamC[0], keeper = (AICarController)cars.redTeamC[2];
		Assert.Equal(AIStatus.Attack, attacker.aiStatus);
		Assert.Equal(AIStatus.GoalKeeper, keeper.aiStatus);
		Place(attacker, new Vector3(30, 0.3f, 60));
		float dist = (attacker.mTransform.position - ball.position).magnitude;
		EngineLoop.RunSeconds(3);
		Assert.True((attacker.mTransform.position - ball.position).magnitude < dist - 20);
		Assert.InRange(keeper.mTransform.position.z, 75f, 100f);
	}

	[Fact]
	public void CarStatsComeFromTheTablesTheDifficultyAndTheStoryLevel()
	{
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
		Place(outside, new Vector3(0, 0.3f, Singleton<PitchManager>.Instance.GetLightDist() + 30));
		outside.enabled = false;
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
