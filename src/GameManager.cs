/*
 * Drives one match scene. Awake keeps the first instance, caps three-car teams at two on low
 * quality, picks the game type and music, and logs analytics. Start builds a GameSession_final,
 * sets up cars, camera and UI, plays the intro and countdown, and then sets gameState to Playing.
 * While Playing, Update ticks the session clock and calls HalfTime or GameOver when time runs out.
 * Goals trigger a short slow motion and then a replay, and GameOver shows the result window after
 * two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static GameManager instance;
    public GameType gameType;
    
    public GameState gameState = GameState.Stop;
    public bool AIDebug = true;
    public CameraManager carCamera;
    public LineRenderer lineRender;
    internal GameSession_final gameSession;
    internal int boostIdx;

    #region goal
    public AnimationCurve goalTimeCurve;
    #endregion

    internal GameWin_final gameWin;
    
    void Awake()
    {
        if (instance == null)
        {
            Debug.Log("Awake GameManager!");
            instance = this;
        }
        else {
            Debug.Log("there is a GameManager!");
            Destroy(gameObject);
        }
        if (QualityManager_final.CurrentQuality == Quality.Low)
        {
            // Low quality caps three-car teams at two, so 3 versus 3 becomes 2 versus 2.
            if (GlobalData.BlueTeamMember == 3)
            {
                GlobalData.BlueTeamMember = 2;
            }
            if (GlobalData.RedTeamMember == 3)
            {
                GlobalData.RedTeamMember = 2;
            }
        }
        gameType = GlobalData.gameType;

        if (AIDebug)
        {
            lineRender.gameObject.active = true;
        }
        // Only p1 and NormalMatch games react to goals here with the slow motion and replay.
        if (gameType == GameType.p1 || gameType == GameType.NormalMatch)
        {
            Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Goal, this.Goal);
        }
        Singleton<AudioManager>.Instance.InitGameAudio();
        if (gameType == GameType.Deathmatch)
        {
            Singleton<AudioManager>.Instance.PlayBGM(BGMSoundType.GAMEPLAY_HOT);
        }
        else {
            Singleton<AudioManager>.Instance.PlayBGM(BGMSoundType.GAMEPLAY);
        }
        FlurryLog();
        MyAdAndPayTool.LogEvent("go to game", string.Empty);
    }
    private void FlurryLog() {
        if (GlobalData.gameMode == GameMode.Story)
        {
            // GlobalData.level is zero-based, so reports use level + 1. level_firstPlay fires only
            // when that number passes the highest one recorded so far.
            int level = GlobalData.level+1;
            Platform.FlurryLogEventMap(FlurryManager.STORY_MODE, "level_start", level.ToString());
            if (level > Singleton<GameDataManager>.Instance.playerData.lastFirstPlayLevel)
            {
                Singleton<GameDataManager>.Instance.playerData.lastFirstPlayLevel = level;
                Platform.FlurryLogEventMap(FlurryManager.STORY_MODE, "level_firstPlay", level.ToString());
            }
        }
        // IDs are logged plus one, so a boostID of -1 is reported as 0.
        Platform.FlurryLogEventMap("other", "weapon_use", (Singleton<GameDataManager>.Instance.playerData.weaponID + 1).ToString());
        Platform.FlurryLogEventMap("other", "boost_use", (Singleton<GameDataManager>.Instance.playerData.boostID + 1).ToString());
        boostIdx = Singleton<GameDataManager>.Instance.playerData.boostID;
        // Starting a match with a boost selected uses one up and counts it for quest type 7. When
        // none are left, boostID is cleared to -1: a boostNum of 1 drops to 0 and the selection
        // clears.
        if (boostIdx >= 0)
        {
            Singleton<GameDataManager>.Instance.playerData.boostUsed++;
            Singleton<GameDataManager>.Instance.CheckQuest(7, 1);
            if (--Singleton<GameDataManager>.Instance.playerData.boostNum[boostIdx] <= 0)
                Singleton<GameDataManager>.Instance.playerData.boostID = -1;
        }
    }

    public float GetMatchTime()
    {
        // Deathmatch and p1 play one 120-second period; all other types play two 90-second halves.
        if (GlobalData.gameType == GameType.Deathmatch || GlobalData.gameType == GameType.p1)
        {
            return 120f;
        }
        else
        {
            return 90;
        }
    }

    public bool IsHalfMatch()
    {
        if (GlobalData.gameType == GameType.Deathmatch || GlobalData.gameType == GameType.p1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// In the tutorial, Start only prepares the pitch, the ad and the team display; InitTut loads
    /// the cars and camera, and FinishedTut starts play.
    /// </summary>
    IEnumerator Start()
    {
        Singleton<PitchManager>.Instance.Init(gameType);

        GameObject go = new GameObject("GameSession");

        gameSession = go.AddComponent<GameSession_final>();
        gameSession.InitTime(GetMatchTime(), IsHalfMatch());

        if (TutorialManager.isInTut)
        {
            Platform.HideFakeLoading();
            Debug.LogError("openGameCnt: "+Util.OpenGameCnt);
            // The small full-screen ad is shown only when Util.OpenGameCnt is above 1.
            if (Util.OpenGameCnt > 1)
            {
                Debug.LogError("Show FullScreenSmall");
                Platform.ShowFullScreenSmall();
            }
            Singleton<PitchManager>.Instance.SetTutPos();
            Singleton<TutorialManager>.Instance.ShowTeam();
        }
        else
        {
            Singleton<UIManager>.Instance.info.cameraFade.ShowBlack();
            yield return null;
            Singleton<CameraManager>.Instance.Init();
            gameWin = (GameWin_final)Singleton<UIManager>.Instance.ShowWin(WindowName.GameWin);
            gameWin.ShowGameUI(false);
            gameWin.InitGameWin(GetMatchTime(),IsHalfMatch());
            Singleton<CarManager>.Instance.LoadCars(gameType);
            Singleton<UIManager>.Instance.info.cameraFade.FadeToLight(1f);
            yield return Yielder.GetWaitForSeconds(0.7f);
            Singleton<CameraManager>.Instance.ShowAnimation();

            #region pitch features
            // Pitch indices 3 and 4 get their extra setup before the start animation.
            if (GlobalData.PitchIdx == 3)
            {
                Singleton<PitchManager>.Instance.pitchInfo.ShowLift();
            }
            else if (GlobalData.PitchIdx == 4)
            {
                StartCoroutine(Singleton<PitchManager>.Instance.ShowDoorClose());
                Singleton<PitchManager>.Instance.pitchInfo.ChangeDoorToSolid(TeamColor.Red);
            }
            #endregion

            yield return Yielder.GetWaitForSeconds(0.6f);
            gameWin.ShowStartAnim();
            yield return Yielder.GetWaitForSeconds(3f);
            Singleton<UIManager>.Instance.info.cameraFade.FadeBlackThenLight(1.5f);
            yield return Yielder.GetWaitForSeconds(0.8f);
            gameWin.EndStartAnim();
            InitCamera();
            yield return Yielder.GetWaitForSeconds(1f);
            // The countdown shows 3, 2, 1 and Go one second apart. gameState becomes Playing only
            // after Go, so Update does not run the clock during the intro.
            gameWin.ShowUIState(GameStateEvent.Three);
            Singleton<AudioManager>.Instance.PlayCountDown();
            yield return Yielder.GetWaitForSeconds(1f);            
            gameWin.ShowUIState(GameStateEvent.Two);
            Singleton<AudioManager>.Instance.PlayCountDown();
            yield return Yielder.GetWaitForSeconds(1f);            
            gameWin.ShowUIState(GameStateEvent.One);
            Singleton<AudioManager>.Instance.PlayCountDown();
            yield return Yielder.GetWaitForSeconds(1f);
            gameWin.ShowUIState(GameStateEvent.Go);
            Singleton<AudioManager>.Instance.GameStart_Go();
            gameState = GameState.Playing;
            Singleton<EventManager>.Instance.SendEvent(GameEvent.Game_Start);
            Singleton<Replay>.Instance.Init(gameType);

            if (gameType == GameType.Deathmatch)
            {
                Singleton<PitchManager>.Instance.pitchInfo.StartMoveLight();
            }
        }
    }
    public void FinishedTut() {
        gameState = GameState.Playing;
        Singleton<EventManager>.Instance.SendEvent(GameEvent.Game_Start);
    }
    public void InitTut() {
        gameWin = (GameWin_final)Singleton<UIManager>.Instance.ShowWin(WindowName.GameWin);
        Singleton<CarManager>.Instance.LoadCars(gameType);
        InitCamera();
    }
    /// <summary>
    /// The camera has no target in ShotBallsMatch, follows the nearest enemy car in Deathmatch and
    /// follows the ball otherwise.
    /// </summary>
    private void InitCamera()
    {
        CarBase player = Singleton<CarManager>.Instance.playerController;
        Transform target = null;
        if (gameType != GameType.ShotBallsMatch)
        {
            if (gameType != GameType.Deathmatch)
            {
                target = Singleton<PitchManager>.Instance.ballTrans;
            }
            else
            {
                target = Singleton<CarManager>.Instance.GetNearestEnemyCar(player);
            }
        }
        Singleton<CameraManager>.Instance.Init(player, target);
    }

    void Update()
    {
        if (gameState == GameState.Playing)
        {
            // UpdateTime returns false once the clock reaches zero. A match with halves then goes
            // to HalfTime unless it is already in half 2; every other case goes to GameOver.
            bool timeRemain = gameSession.UpdateTime(Time.deltaTime);
            gameWin.ShowLeftTime(gameSession.gameTimeLeft);
            if (!timeRemain)
            {
                if (gameSession.isHalf && gameSession.currentHalf != 2)
                {
                    HalfTime();
                }
                else
                {
                    GameOver();
                }
            }
            // In Deathmatch, the pitch light distance is passed to CarManager.CheckCarPos on every
            // playing frame.
            if (gameType == GameType.Deathmatch)
            {
                float dist = Singleton<PitchManager>.Instance.GetLightDist();
                Singleton<CarManager>.Instance.CheckCarPos(dist);
            }
        }
    }

    public void HalfTime()
    {
        // Setting Stop halts the clock until CoStart2HalfTime sets Playing again.
        gameState = GameState.Stop;
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.HalfTimeWin);
        Singleton<EventManager>.Instance.SendEvent(GameEvent.Game_HalfTime);
    }
    
    /// <summary>
    /// Resets the cars and the session clock to a full half before the second-half countdown.
    /// </summary>
    public void EndHalfTime()
    {
        gameWin.StartSecondHalf();
        Singleton<CarManager>.Instance.GameRestart();
        gameSession.StartSecondHalf();
        StartCoroutine(CoStart2HalfTime());
    }

    IEnumerator CoStart2HalfTime()
    {
        yield return Yielder.GetWaitForSeconds(1f);
        gameWin.ShowUIState(GameStateEvent.Three);
        Singleton<AudioManager>.Instance.PlayCountDown();
        yield return Yielder.GetWaitForSeconds(1f);
        gameWin.ShowUIState(GameStateEvent.Two);
        Singleton<AudioManager>.Instance.PlayCountDown();
        yield return Yielder.GetWaitForSeconds(1f);
        gameWin.ShowUIState(GameStateEvent.One);
        Singleton<AudioManager>.Instance.PlayCountDown();
        yield return Yielder.GetWaitForSeconds(1f);
        gameWin.ShowUIState(GameStateEvent.Go);
        Singleton<AudioManager>.Instance.GameStart_Go();
        Singleton<EventManager>.Instance.SendEvent(GameEvent.Game_StartSecondHalf);
        // Playing is set after Game_StartSecondHalf is sent, so the clock restarts at Go.
        gameState = GameState.Playing;
    }
    
    public void GameOver()
    {
        // Update keeps calling GameOver every frame until the state changes, so several
        // GameOverSeq coroutines can start. The check after one frame lets only the first one
        // through, because it sets Stop.
        if (gameState != GameState.Stop)
        {
            StartCoroutine(GameOverSeq());
        }
    }

    IEnumerator GameOverSeq()
    {
        yield return null;
        if (gameState != GameState.Stop)
        {
            gameState = GameState.Stop;
            Singleton<AudioManager>.Instance.GameOver();
            Singleton<EventManager>.Instance.SendEvent(GameEvent.Game_Over);
            // The win flag comes from ResultWin_final.IsWin and is read before the two-second wait
            // and the switch to the result window.
            gameWin.GameOver(ResultWin_final.IsWin());
            yield return Yielder.GetWaitForSeconds(2f);
            Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.ResultWin);
        }
    }

    public void Goal()
    {
        if (!TutorialManager.isInTut)
        {
            StartCoroutine(GoalSeq());
        }
    }

    public IEnumerator GoalSeq()
    {
        // Nothing happens during a replay, and nothing happens after the 0.2-second wait if the
        // match has stopped by then.
        if (!Singleton<Replay>.Instance.isReplay)
        {
            yield return Yielder.GetWaitForSeconds(0.2f);
            if (gameState != GameState.Stop)
            {
                // For 0.15 seconds of Time.time, the time scale follows goalTimeCurve. Time.time
                // slows down with timeScale, so this stretches out in real time whenever the curve
                // dips below 1.
                float totalTime = 0.15f;
                float startTime = Time.time;
                float endTime = startTime + totalTime;
                float normalFixedTime = Time.fixedDeltaTime;
                while (Time.time < endTime)
                {
                    Time.timeScale = goalTimeCurve.Evaluate((Time.time - startTime) / totalTime);
                    // fixedDeltaTime is scaled along with timeScale so that physics keeps the same
                    // number of steps per real second. For example, a scale of 0.2 with a 0.02
                    // step gives 0.004.
                    Time.fixedDeltaTime = normalFixedTime * Time.timeScale;
                    yield return null;
                }
                // Both values are restored before the replay starts.
                Time.timeScale = 1;
                Time.fixedDeltaTime = normalFixedTime;

                yield return Yielder.GetWaitForSeconds(1.3f);
                Singleton<Replay>.Instance.StartReplay();
            }
        }
    }

    public void Reload()
    {
        Application.LoadLevel(Application.loadedLevel);
    }


    public void Restart()
    {
        // Only sends Game_Restart; unlike Reload, it does not load the scene again.
        Singleton<EventManager>.Instance.SendEvent(GameEvent.Game_Restart);
    }

}
