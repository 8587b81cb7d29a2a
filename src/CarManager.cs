/*
 * Spawns the two teams of cars for a match, keeps them in parallel arrays, and passes match events
 * on to every car controller. LoadCars must run first. It reads the AI difficulty and the opponent
 * rows, then creates car prefabs from Resources at the pitch spawn points. It puts a joystick
 * controller on blue slot 0 and AI controllers on every other car, and fills the Transform and
 * CarBase arrays that the other methods index. Awake subscribes handlers so that start, halftime,
 * restart, boost and car-death events reach those arrays. A car death starts a coroutine that
 * either scores a deathmatch or waits and respawns the car.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//放一些全局方法
public class CarManager : Singleton<CarManager> {
	//最终控制的主角车
	[HideInInspector]
	internal CarBase playerController;
	//车队红蓝两队的车数组
	[HideInInspector]
	internal Transform[] redTeam;
	[HideInInspector]
	internal Transform[] blueTeam;
	//两队的控制器数组
	[HideInInspector]
	internal CarBase[] redTeamC;
	[HideInInspector]
	internal CarBase[] blueTeamC;
	//用前面的0, 1, 2来标记红蓝两队
	[HideInInspector]
	internal int opTeamIdx = 0; //决定玩家和那个队比赛
	//两队的队员，外面的数据要读取CSV

	internal int[] redPlayerIdx = new int[3];
	private string[] redName = {"Red01", "Red02", "Red03"}; //电脑电脑就这名字
	private Vector3 redEuler = new Vector3(0, 180, 0);



	//有npc，看CSVData
	internal int[] bluePlayerIdx = { -1, 30, 31 }; //玩家固定写-1！！！
	private string[] blueName = {"Blue01_Player", "Blue02", "Blue03"}; //玩家名字是Blue01_Player
	private Vector3 blueEuler = new Vector3(0, 0, 0);

	//球门光圈和点球光圈
	private GameObject lineBar;

	private GameObject propCircle;
	//有没有王牌
	[HideInInspector]
	internal bool blueAce, redAce;
	//红队队伍的id
	[HideInInspector]
	internal int redTeamIdx;
	//玩家等级对应加成数值
	[HideInInspector]
	internal PlayerLevelData playerLevelData;
	//AI难度数据
	[HideInInspector]
	internal int aiSpeed;
	[HideInInspector]
	internal int aiBlood;

	//加载AI数据
	private void LoadAIData() {
		if (GlobalData.gameMode == GameMode.Story) {
			LevelData levelData = CSVData.instance.levelData[GlobalData.level];
			aiSpeed = levelData.levelspeed;
			aiBlood = levelData.levelhp;
		} else {
			switch (GlobalData.AIDifficult) {
				case AIType.Easy:
					aiBlood = 500;
					aiSpeed = 60;
					break;
				case AIType.Mid:
					aiBlood = 1500;
					aiSpeed = 80;
					break;
				case AIType.Hard:
					aiBlood = 2800;
					aiSpeed = 100;
					break;
				case AIType.Hell:
					aiBlood = 3500;
					aiSpeed = 120;
					break;
			}
		}
	}

	/// <summary>
	/// Every handler here walks the team arrays, so it assumes LoadCars has filled them before
	/// these events fire; Goal is subscribed separately in LoadCars.
	/// </summary>
	private void Awake() {
		//通知
		Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Start, StartCar); //比赛开始后
		Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Restart, GameRestart);//比赛开始前
		Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_HalfTime, StopCar); //比赛上半场结束
		Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_StartSecondHalf, StartSecondHalf); //比赛下半场开始
		Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Over, StopCar); //比赛结束
		Singleton<EventManager>.Instance.RegisterListener(GameEvent.UI_BT_Boost, OnBoost); //按下了加速按钮
		Singleton<EventManager>.Instance.RegisterListener(GameEvent.Match_CarDie, CarDie); //比赛状态下有车死掉后(自杀也算)
	}
	#region 加载车辆
	//读红队年份
	private void GetOpTeam() {
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		//比赛类型
		if (GlobalData.gameMode == GameMode.Champion) {
			//哪个比赛
			int cupState;
			MatchInfo[] matchInfo;
			if (GlobalData.gameType == GameType.NormalMatch) {
				cupState = playerData.cup1State;
				matchInfo = playerData.normalMatchCup;
			} else {
				cupState = playerData.cup2State;
				matchInfo = playerData.deathCup;
			}

			if (cupState < 3) {
				redTeamIdx = matchInfo[0].teamIdx2;
			} else if (cupState < 6) {
				redTeamIdx = matchInfo[4].teamIdx2;
			} else {
				redTeamIdx = matchInfo[6].teamIdx2;
			}
		} else {
			redTeamIdx = GlobalData.GetChapterFromLevel();
		}
	}
	//	第一次init红队
	private void SetNpcIdx() {
		if (GlobalData.gameMode == GameMode.QuickPlay) {
			//读取随机红队的id
			opTeamIdx = UnityEngine.Random.Range(0, 10); //生成0-9的随机数
			redPlayerIdx[0] = opTeamIdx * 3;
			redPlayerIdx[1] = opTeamIdx * 3 + 1;
			redPlayerIdx[2] = opTeamIdx * 3 + 2;
		} else if (GlobalData.gameMode == GameMode.Champion) {
			opTeamIdx = GetChampionTeam();
			redPlayerIdx[0] = opTeamIdx * 3;
			redPlayerIdx[1] = opTeamIdx * 3 + 1;
			redPlayerIdx[2] = opTeamIdx * 3 + 2;
		} else {
			LevelData levelData = CSVData.instance.levelData[GlobalData.level];
			opTeamIdx = GlobalData.GetChapterFromLevel();
			redPlayerIdx[0] = levelData.npc1 - 1;
			redPlayerIdx[1] = levelData.npc2 - 1;
			redPlayerIdx[2] = levelData.npc3 - 1;
		}
	}

	/// <summary>
	/// Uses the same cup-state thresholds as GetOpTeam but returns the team id instead of storing
	/// it in redTeamIdx.
	/// </summary>
	public int GetChampionTeam() {
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		//比赛类型
		int cupState;
		MatchInfo[] matchInfos;
		if (GlobalData.gameType == GameType.NormalMatch) {
			cupState = playerData.cup1State;
			matchInfos = playerData.normalMatchCup;
		} else {
			cupState = playerData.cup2State;
			matchInfos = playerData.deathCup;
		}

		if (cupState < 3) {
			return matchInfos[0].teamIdx2;
		}
		if (cupState < 6) {
			return matchInfos[4].teamIdx2;
		}
		return matchInfos[6].teamIdx2;
	}

	/// <summary>
	/// The order matters: AI values and red rows must be set before the red loop reads them, and
	/// blue slot 0 must be built before its teammates copy its blood and speed limit.
	/// </summary>
	public void LoadCars(GameType gameType) {
		LoadAIData();

		SetNpcIdx();

		if (gameType == GameType.p1 || gameType == GameType.NormalMatch) {
			Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Goal, Goal); //有进球
		}


		PitchInfo pitchInfo = Singleton<PitchManager>.Instance.pitchInfo;
		//读配置表
		//获得两队的数量
		int carMaxBlue = GlobalData.BlueTeamMember;
		int carMaxRed = GlobalData.RedTeamMember;
		//初始化
		blueTeam = new Transform[carMaxBlue];
		redTeam = new Transform[carMaxRed];
		//初始化控制器数组
		blueTeamC = new CarBase[carMaxBlue];
		redTeamC = new CarBase[carMaxRed];
		//初始化蓝队
		TeamMemberData[] teamMembers = CSVData.instance.teamMemberData; //车队数据表
		PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
		for (int k = 0; k < carMaxBlue; k++) {
			TeamMemberData teamMemberData = null;
			//读取位置
			Vector3 spawnPos = pitchInfo.GetRespawnPos(TeamColor.Blue, k);
			int idx = 0;
			string name = string.Empty;
			if (k == 0) {
				idx = Singleton<GameDataManager>.Instance.playerData.carID;
				name = UINameDefine.GetMyName(playerData.myTeamIdx);
			} else {
				// Example: with myTeamIdx 1, blue slot 2 reads row 31 + 2 = 33.
				teamMemberData = teamMembers[bluePlayerIdx[k] + Singleton<GameDataManager>.Instance.playerData.myTeamIdx * 2];
				idx = teamMemberData.equip_car - 1;
				name = teamMemberData.name;
			}
			//机器人名字随机后缀
			if (name.Contains("Slave_")) {
				name = "Slave_" + (char)(65 + UnityEngine.Random.Range(0, 26));
			}
			// idx is zero-based here; LoadCarAsset adds 1 to build the prefab name.
			blueTeam[k] = LoadCarAsset(idx, name, spawnPos, blueEuler); //载入物体
			if (k == 0) {
				RGKCar_Setup rgkCar = blueTeam[0].GetComponent<RGKCar_Setup>();
				// Only the player car gets the saved wheel, vent and decor setup with the flag
				// true, plus skid marks.
				rgkCar.SetUpCar(playerData.wheelID, playerData.ventID, playerData.orID, true); //为外型做安装
				rgkCar.LoadSkidMarks();
				blueTeamC[0] = InitPlayerCar(blueTeam[0]);
			} else {
				RGKCar_Setup rgkCar = blueTeam[k].GetComponent<RGKCar_Setup>();
				rgkCar.SetUpCar(teamMemberData.equip_tyre, teamMemberData.equip_rocket, playerData.orID, false); //为外型做安装
				blueTeamC[k] = InitAICar(blueTeam[k], TeamColor.Blue);
				// Blue AI teammates copy the player car's blood and speed limit instead of the
				// difficulty values used for red.
				rgkCar.SetAIData(blueTeamC[0].carSetup.carBlood, blueTeamC[0].carSetup.EngineData.LimitSpeedTo);
				// Name flags are attached only above Low quality; on Low, uiRef stays unset.
				if (QualityManager_final.CurrentQuality != Quality.Low) {
					blueTeamC[k].carHealth.uiRef =
						Singleton<UIManager>.Instance.info.carUIFlag.UseFlag(blueTeam[k],
						                                                     TeamColor.Blue,
						                                                     blueTeamC[k].carSetup.MiscFX.flagOffsetY,
						                                                     name);
				}

			}
			//初始化控制器
			blueTeamC[k].Init();
			blueTeamC[k].npcIdx = k;
		}

		//初始化红队
		for (int k = 0; k < carMaxRed; k++) {
			TeamMemberData teamMemberData = teamMembers[redPlayerIdx[k]];
			//读取位置
			Vector3 spawnPos = pitchInfo.GetRespawnPos(TeamColor.Red, k);
			int idx = teamMemberData.equip_car - 1;
			string name = teamMemberData.name;
			//机器人名字随机后缀
			if (name.Contains("Slave_")) {
				name = "Slave_" + (char)(65 + UnityEngine.Random.Range(0, 26));
			}
			redTeam[k] = LoadCarAsset(idx, name, spawnPos, redEuler);
			if (GlobalData.gameMode == GameMode.Story) {
				// Story-mode opponents with car id 6 or higher are tinted with their chapter's
				// colour.
				if (idx >= 6) {
					int chapterID = GlobalData.GetChapterFromLevel();
					ChapterData cData = CSVData.instance.chapterData[chapterID];
					//换色
					redTeam[k].GetComponentInChildren<SetCarColor>().SetColor(cData.color_r, cData.color_g ,cData.color_b);
				}
			}
			RGKCar_Setup rgkCar = redTeam[k].GetComponent<RGKCar_Setup>();
			rgkCar.SetUpCar(teamMemberData.equip_tyre, teamMemberData.equip_rocket, teamMemberData.equip_decor, false); //为外型做安装
			redTeamC[k] = InitAICar(redTeam[k], TeamColor.Red);
			rgkCar.SetAIData(aiBlood, aiSpeed);
			if (QualityManager_final.CurrentQuality != Quality.Low) {
				redTeamC[k].carHealth.uiRef =
					Singleton<UIManager>.Instance.info.carUIFlag.UseFlag(
					redTeam[k],
					TeamColor.Red,
					redTeamC[k].carSetup.MiscFX.flagOffsetY,
					name);
			}
			//初始化控制器
			redTeamC[k].Init();
			redTeamC[k].npcIdx = k;
		}

		// Blue loops start at 1 because slot 0 holds the joystick controller, whose cast to
		// AICarController gives null. Types not listed here, such as p1, keep the controllers'
		// default role.
		switch (gameType) {
			case GameType.NormalMatch:
				{
					//初始化
					//走的路线
					//AI
					for (int k = 1; k < carMaxBlue; k++) {
						AICarController ai = blueTeamC[k] as AICarController;
						ai.aiType = GlobalData.AIDifficult;
						// In a normal match slot 2 of each team keeps goal and the other slots
						// attack.
						if (k == 2) {
							ai.aiStatus = AIStatus.GoalKeeper;
						} else {
							ai.aiStatus = AIStatus.Attack;
						}
					}
					for (int k = 0; k < carMaxRed; k++) {
						AICarController ai = redTeamC[k] as AICarController;
						ai.aiType = GlobalData.AIDifficult;
						if (k == 2) {
							ai.aiStatus = AIStatus.GoalKeeper;
						} else {
							ai.aiStatus = AIStatus.Attack;
						}
					}
					break;
				}
			case GameType.ShotBallsMatch:
			case GameType.Deathmatch:
				{
					//初始化
					//走的路线
					//AI
					for (int k = 1; k < carMaxBlue; k++) {
						AICarController ai = blueTeamC[k] as AICarController;
						ai.aiType = GlobalData.AIDifficult;
						ai.aiStatus = AIStatus.Attack;
					}
					for (int k = 0; k < carMaxRed; k++) {
						AICarController ai = redTeamC[k] as AICarController;
						ai.aiType = GlobalData.AIDifficult;
						ai.aiStatus = AIStatus.Attack;
					}
					break;
				}
		}
		//载入球门光圈
		if (lineBar == null) {
			lineBar = Instantiate(Resources.Load("PropEffect/PropLine")) as GameObject;
			lineBar.GetComponent<PropLine_final>().Init(playerController.carSetup.carHeadPos);
			lineBar.SetActiveRecursively(false);
		}
		//载入点球光圈
		propCircle = Instantiate(Resources.Load("PropEffect/PropCircle")) as GameObject;
		propCircle.SetActiveRecursively(false);
	}

	/// <summary>
	/// Distance is measured from the world origin with height ignored, and compared squared: maxL
	/// 30 gives 900. Living cars past it get OnLight. For the player in slot 0 the bleeding HUD
	/// also turns on or off, and it is cleared when the player is dead.
	/// </summary>
	public void CheckCarPos(float maxL) {
		float maxLsqr = maxL * maxL;
		for (int k = 0; k < GlobalData.RedTeamMember; k++) {
			if (!redTeamC[k].isDead) {
				Vector3 pos = redTeam[k].position;
				pos.y = 0;

				if (pos.sqrMagnitude > maxLsqr) {
					redTeamC[k].carHealth.OnLight();
				}
			}
		}

		for (int k = 0; k < GlobalData.BlueTeamMember; k++) {
			if (blueTeamC[k].isDead) {
				if(k == 0){
					GameManager.instance.gameWin.gameView.broken.StopShowBleeding();
				}
			} else {
				Vector3 pos = blueTeam[k].position;
				pos.y = 0;
				if (pos.sqrMagnitude > maxLsqr) {
					blueTeamC[k].carHealth.OnLight();
					if(k == 0){
						GameManager.instance.gameWin.gameView.broken.ShowConstantDamage();
					}
				} else {
					if(k == 0){
						GameManager.instance.gameWin.gameView.broken.StopShowBleeding();
					}
				}
			}
		}
	}

	/// <summary>
	/// boostIdx selects one pre-match bonus; case 1 doubles blood up to a cap of 5000, so 2000
	/// becomes 4000 and 3000 becomes 5000. Other values give no bonus. The level data loaded here
	/// supplies the revive time used in CarDieSeq.
	/// </summary>
	private CarBase InitPlayerCar(Transform playerCarTrans) {
		GameObject playerCar = playerCarTrans.gameObject;
		playerLevelData = CSVData.instance.GetPlayerLevelData(Singleton<GameDataManager>.Instance.playerData.playerLevel);
		JoysticCarController joysticController = playerCar.AddComponent<JoysticCarController>();
		playerController = joysticController;
		joysticController.joystic = (Singleton<UIManager>.Instance.GetWindowByName(WindowName.GameWin) as GameWin_final).joystic;
		playerController.teamColor = TeamColor.Blue; //在PC上测试用，在Android里面可删除
		playerController.isPlayerCar = true;
		switch (GameManager.instance.boostIdx) {
			case 1:
				playerController.carSetup.carBlood = Mathf.Min(playerController.carSetup.carBlood * 2, 5000);
				break;
			case 2:
				playerController.getPower = true;
				break;
			case 3:
				playerController.lifeBless = true;
				break;
			case 4:
				playerController.weapnEffectTime = true;
				break;
			case 5:
				playerController.weapnCDTime = true;
				break;
		}
		return playerController;
	}
	/// <summary>
	/// 设置AI
	/// </summary>
	/// <param name="trans">Trans.</param>
	/// <param name="color">Color.</param>
	private CarBase InitAICar(Transform trans, TeamColor color) {
		GameObject AICar = trans.gameObject;
		AICarController controller = AICar.AddComponent<AICarController>();
		//初始化为AI模式
		controller.teamColor = color;
		return controller;
	}
	/// <summary>
	/// The prefab path is "Cars/Car0" followed by idx + 1, so idx 2 loads Car03 and idx 9 asks for
	/// Car010. When the prefab is missing it logs an error and returns null.
	/// </summary>
	public static Transform LoadCarAsset(int idx, string name, Vector3 pos, Vector3 eulerAngles) {
		UnityEngine.Object carPrefab = Resources.Load("Cars/Car0" + (idx + 1));
		if (carPrefab == null) {
			Debug.LogError("Load Car Error!" + idx);
			return null;
		}
		GameObject car = Instantiate(carPrefab) as GameObject;
		Transform carTrans = car.transform;
		car.name = name;
		carTrans.position = pos;
		carTrans.eulerAngles = eulerAngles;
		return carTrans;
	}

	/// <summary>
	/// Builds a display car at the origin named UICar, fitted through SetUpShowingCar instead of
	/// the match setup.
	/// </summary>
	public static Transform LoadShowingCar(int carIdx, int wheelID, int ventID, int orID, bool showEffect = true) {
		Transform carTrans = LoadCarAsset(carIdx, "UICar", Vector3.zero, Vector3.zero);
		carTrans.GetComponent<RGKCar_Setup>().SetUpShowingCar(wheelID, ventID, orID, showEffect);
		return carTrans;
	}
	#endregion
	#region 载入与隐藏
	/// <summary>
	/// The truthiness check uses Unity's object test, so empty or destroyed slots are skipped.
	/// </summary>
	public void StartCar() {
		for (int k = 0; k < redTeamC.Length; k++) {
			if (redTeamC[k]) {
				redTeamC[k].OnGameStateChange(GameState.Playing);
			}
		}
		for (int k = 0; k < blueTeamC.Length; k++) {
			if (blueTeamC[k]) {
				blueTeamC[k].OnGameStateChange(GameState.Playing);
			}
		}
	}
	/// <summary>
	/// In a deathmatch it also clears the player's bleeding HUD, which CheckCarPos may have left
	/// on.
	/// </summary>
	public void StopCar() {
		for (int k = 0; k < redTeamC.Length; k++) {
			if (redTeamC[k]) {
				redTeamC[k].OnGameStateChange(GameState.Stop);
			}
		}
		for (int k = 0; k < blueTeamC.Length; k++) {
			if (blueTeamC[k]) {
				blueTeamC[k].OnGameStateChange(GameState.Stop);
			}
		}
		if(GameManager.instance.gameType == GameType.Deathmatch){
			GameManager.instance.gameWin.gameView.broken.StopShowBleeding();
		}
	}

	public void StartSecondHalf() {
		StartCar();
	}

	/// <summary>
	/// ResetInitPos runs first so the spawn positions read afterwards start fresh. Living cars are
	/// reset in place, while dead cars are respawned. The fixed count of 3 is bounded by each
	/// array's Length.
	/// </summary>
	public void GameRestart() {
		PitchInfo pitchInfo = Singleton<PitchManager>.Instance.pitchInfo;
		pitchInfo.ResetInitPos();
		for (int k = 0; k < 3; k++) {
			if (k < blueTeamC.Length) {
				Vector3 spawnPos = pitchInfo.GetRespawnPos(TeamColor.Blue, k);
				if (!blueTeamC[k].isDead) {
					blueTeamC[k].Reset(spawnPos, blueEuler);
				} else { //死亡
					blueTeamC[k].Respawn(spawnPos, blueEuler);
				}

			}
			if (k < redTeamC.Length) {
				Vector3 spawnPos = pitchInfo.GetRespawnPos(TeamColor.Red, k);
				if (!redTeamC[k].isDead) {
					redTeamC[k].Reset(spawnPos, redEuler);
				} else {
					redTeamC[k].Respawn(spawnPos, redEuler);
				}
			}
		}
	}


	/// <summary>
	/// Reads the shared goal data; only the scoring team's cars play the explosion, and any scoring
	/// team other than Blue is treated as red.
	/// </summary>
	public void Goal() {
		//给所有车辆通知进球了，进球的一方车辆播放炸球效果
		Goal_Data goalData = Singleton<EventManager>.Instance.eventData.goalData;
		if (goalData.scoringTeam == TeamColor.Blue) {//蓝队进球
			for (int k = 0; k < blueTeamC.Length; k++) {
				if (blueTeamC[k]) {
					blueTeamC[k].Explosion(goalData.ballPos);
				}
			}
		} else {
			for (int k = 0; k < redTeamC.Length; k++) {
				if (redTeamC[k]) {
					redTeamC[k].Explosion(goalData.ballPos);
				}
			}
		}
	}
	/// <summary>
	/// Every car on both teams gets the missile position and handles its own response.
	/// </summary>
	public void MissileExplosion(Vector3 pos) {
		for (int k = 0; k < blueTeamC.Length; k++) {
			if (blueTeamC[k]) {
				blueTeamC[k].EffectByMissile(pos);
			}
		}
		for (int k = 0; k < redTeamC.Length; k++) {
			if (redTeamC[k]) {
				redTeamC[k].EffectByMissile(pos);
			}
		}
	}
	#endregion
	#region 死亡与回血
	/// <summary>
	/// Runs as a coroutine so the respawn wait does not block; the dead car is read once at the
	/// start, so a later death that overwrites eventData does not affect this sequence.
	/// </summary>
	public void CarDie() {
		StartCoroutine(CarDieSeq());
	}
	private IEnumerator CarDieSeq() {
		CarBase deadCar = Singleton<EventManager>.Instance.eventData.dieData.deadCar;
		deadCar.Die();
		CarExplosion(deadCar);
		// Ace flags, scoring and respawn happen only while playing and outside the tutorial;
		// otherwise the car just stays dead here.
		if (GameManager.instance.gameState == GameState.Playing && !TutorialManager.isInTut) {
			if (deadCar.teamColor == TeamColor.Red && !redAce && isAllDead(TeamColor.Red)) {
				redAce = true;
			}
			if (deadCar.teamColor == TeamColor.Blue && !blueAce && isAllDead(TeamColor.Blue)) {
				blueAce = true;
			}
			// A deathmatch has no respawn. The dead car's colour is passed to AddScores, the
			// camera moves off the wreck, and the match ends once either team is fully dead.
			if (GameManager.instance.gameType == GameType.Deathmatch) {
				GameManager.instance.gameSession.AddScores(deadCar.teamColor);
				//如果相机正看着死的那个，转到附近的那个
				if (Singleton<CameraManager>.Instance.lookTarget == deadCar.mTransform) {
					Transform lookTarget = GetNearestEnemyCar(playerController);
					if (lookTarget) {
						Singleton<CameraManager>.Instance.ChangeLookTarget(lookTarget);
					}
				}
				if (isAllDead(TeamColor.Red) || isAllDead(TeamColor.Blue)) {
					GameManager.instance.GameOver();
				}
			} else {
				// Only the player car gets reductions. Starting from 10 s, the life blessing and
				// decor id 8 each take off 5, then the level's revive time is added, with a floor
				// of 1 s; with both bonuses and a revive time of 2 the wait is 2 s. AI cars wait
				// 10 s.
				float waitTime = 10f;
				if (deadCar.isPlayerCar) {
					if (deadCar.lifeBless) {
						waitTime -= 5f; //缩短五秒进入复活倒计时
					}
					if (Singleton<GameDataManager>.Instance.playerData.orID == 8) {
						waitTime -= 5f; //触霸缩短倒计时
					}
					waitTime += playerLevelData.GetReviveTime();
					if (waitTime < 1) {
						waitTime = 1;
					}
					GameManager.instance.gameWin.ShowCarDie(waitTime);
				}
				yield return Yielder.GetWaitForSeconds(waitTime);
				// The car may have come back during the wait, for example through GameRestart, so
				// it is respawned only if still dead.
				if (deadCar.isDead) {
					if (deadCar.isPlayerCar) {
						GameManager.instance.gameWin.EndCarDie();
					}
					PitchInfo pitchInfo = Singleton<PitchManager>.Instance.pitchInfo;
					// The car returns at a random position for its team, facing its team's spawn
					// direction.
					deadCar.Respawn(pitchInfo.GetRandomPos(deadCar.teamColor), deadCar.teamColor == TeamColor.Blue ? blueEuler : redEuler);
				}
			}
		}
	}
	#endregion
	#region 特殊用
	/// <summary>
	/// Mirrors the button's current pressed state, so releasing the button turns boost off again.
	/// </summary>
	public void OnBoost() {
		playerController.isBoost = Singleton<EventManager>.Instance.eventData.IsBoostBtPressed;
	}
	//车辆爆炸效果
	private void CarExplosion(CarBase car) {
		Transform explosionT = PoolManager.Pools["Particle"].Spawn("baoza");
		explosionT.GetComponent<FollowTarget_final>().target = car.mTransform;
		car.SelfExplosion();
	}
	private int playerIdx = 0;
	[Obsolete("Change again!")] //用编辑器进行车辆的切换
	public void ChangeCar() {
		// Cycles the saved car id modulo TOTAL_CARS and reloads the current scene so that LoadCars
		// rebuilds everything.
		Singleton<GameDataManager>.Instance.playerData.carID = (Singleton<GameDataManager>.Instance.playerData.carID + 1) % GlobalDefine.TOTAL_CARS;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Any living car within 4 units (16 squared) counts. Both teams are indexed with the red
	/// count.
	/// </summary>
	public bool IsCarNearPos(Vector3 pos) {
		for (int k = 0; k < redTeam.Length; k++) {
			if (redTeamC[k] && !redTeamC[k].isDead) {
				if ((redTeam[k].position - pos).sqrMagnitude < 4 * 4) {
					return true;
				}
			}
			if (blueTeamC[k] && !blueTeamC[k].isDead) {
				if ((blueTeam[k].position - pos).sqrMagnitude < 4 * 4) {
					return true;
				}
			}
		}
		return false;
	}
	//玩家目前有的道具
	public bool ClickPropBt() {
		return playerController.carProps.UseCurrentProp();
	}

	/// <summary>
	/// Any colour other than Blue gets the blue team back.
	/// </summary>
	public CarBase[] GetRivalCars(TeamColor myColor) {
		if (myColor == TeamColor.Blue) {
			return redTeamC;
		}
		return blueTeamC;
	}

	public void SetCarsVisible(bool isVisble) {
		for (int k = 0; k < redTeam.Length; k++) {
			redTeam[k].gameObject.SetActiveRecursively(isVisble);
		}
		for (int k = 0; k < blueTeam.Length; k++) {
			blueTeam[k].gameObject.SetActiveRecursively(isVisble);
		}
	}
	//红队、蓝队
	public Transform GetCar(int id) {
		if (id >= 10) {
			return blueTeam[id - 10];
		} else {
			return redTeam[id];
		}
	}

	public void ShowLineBar(bool isShow) {
		if (!isShow) {
			if (lineBar && lineBar.active) {
				lineBar.SetActiveRecursively(false);
			}
		} else {
			if (lineBar) {
				lineBar.SetActiveRecursively(true);
			}
		}
	}

	/// <summary>
	/// Every show calls Init again with the player's transform and the requested size.
	/// </summary>
	public void ShowPropCircle(bool isSmall, bool isShow) {
		if (!isShow) {
			if (propCircle && propCircle.active) {
				propCircle.SetActiveRecursively(false);
			}
		} else {
			if (propCircle) {
				propCircle.SetActiveRecursively(true);
			}
			propCircle.GetComponent<PropCircle_final>().Init(playerController.mTransform, isSmall);
		}
	}

	//获取最近敌人的transform
	public Transform GetNearestEnemyCar(CarBase car) {
		CarBase[] rivals = GetRivalCars(car.teamColor);
		Vector3 mPos = car.mTransform.position;
		Transform nearTransform = null;
		float nearSqrDis = 200 * 200;
		for (int k = 0; k < rivals.Length; k++) {
			if (rivals[k] == null || rivals[k].isDead) {
				continue;
			}
			Vector3 otherPos = rivals[k].mTransform.position;
			float sqrDis = (otherPos - mPos).sqrMagnitude;
			if (sqrDis < nearSqrDis) {
				nearTransform = rivals[k].mTransform;
				nearSqrDis = sqrDis;
			}
		}
		return nearTransform;
	}

	//是否所有车都死亡了
	public bool isAllDead(TeamColor color) {
		CarBase[] rivals;
		if (color == TeamColor.Red) {
			rivals = redTeamC;
		} else {
			rivals = blueTeamC;
		}
		for (int k = 0; k < rivals.Length; k++) {
			if (!rivals[k].isDead) {
				return false;
			}
		}
		return true;
	}

	//car前面有无车
	public bool IsCarInFront(CarBase car) {
		CarBase[] rivals = GetRivalCars(car.teamColor);
		Vector3 mPos = car.mTransform.position;
		Vector3 front = car.mTransform.forward;
		for (int k = 0; k < rivals.Length; k++) {
			if (!rivals[k] || rivals[k].isDead) {
				continue;
			}
			Vector3 otherPos = rivals[k].mTransform.position;
			Vector3 toOtherDir = (otherPos - mPos).normalized;
			float dot = Vector3.Dot(front, toOtherDir);
			if (dot > 0.99f) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Compares squared distances against maxDist squared, so maxDist 5 matches rivals closer than
	/// 25 squared units.
	/// </summary>
	public bool IsCarNear(CarBase car, float maxDist) {
		CarBase[] rivals = GetRivalCars(car.teamColor);
		Vector3 mPos = car.mTransform.position;
		for (int k = 0; k < rivals.Length; k++) {
			if (!rivals[k] || rivals[k].isDead) {
				continue;
			}
			Vector3 otherPos = rivals[k].mTransform.position;
			float dist = (otherPos - mPos).sqrMagnitude;
			if (dist < maxDist * maxDist) {
				return true;
			}
		}
		return false;
	}
	public void TutResetPlayerCar() {
		// Puts the player car back just above the origin, facing along world forward.
		playerController.Reset(new Vector3(0, 0.3f, 0), Vector3.zero);
	}

	/// <summary>
	/// Every car on both teams is told about the scored ball.
	/// </summary>
	public void ShootBall_OnGoaled(Transform ball) {
		for (int k = 0; k < blueTeamC.Length; k++) {
			if (blueTeamC[k]) {
				blueTeamC[k].OnGoaled(ball);
			}
		}
		for (int k = 0; k < redTeamC.Length; k++) {
			if (redTeamC[k]) {
				redTeamC[k].OnGoaled(ball);
			}
		}
	}
	#endregion
}
