/*
 * Controller for the in-match window. Register casts the generic view to GameWinView_final and
 * wires button listeners and game-session events. It keeps the last boost value, shown whole
 * second, stop-time value and held prop. This lets it skip redundant redraws and restore the boost
 * gauge whenever the main HUD comes back. Prop presses drive aiming indicators through CarManager,
 * and the die, replay and start-animation overlays swap with mainView.
 */
using UnityEngine;
using System;


public class GameWin_final : WindowBase
{
    internal GameWinView_final gameView;

    private PropType currentProp;
    /// <summary>
    /// Latest boost value, kept even while the HUD is hidden so SetPlayWin can redraw it later.
    /// </summary>
    private float lastBoostNum = 0;

    /// <summary>
    /// Both start at -1, so the first value passed in always draws.
    /// </summary>
    private int leftTime_int = -1;
    private int lastShowStopTime = -1;

    /// <summary>
    /// Returns null until Register has assigned gameView.
    /// </summary>
    public JoystickController_final joystic {
        get {
            if (gameView != null)
            {
                return gameView.joystic;
            }
            return null;
        }
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Show()
    {
        base.Show();
        // Redraws the boost gauge, then hides the replay, start-animation and death overlays.
        SetPlayWin();
        gameView.replayView.SetActiveRecursively(false);
        gameView.animShow.SetActiveRecursively(false);
        gameView.dieGo.SetActiveRecursively(false);
    }

    public void InitGameWin(float t,bool halfMatch)
    {
        ShowLeftTime(t);
        // The half label is only enabled here, never disabled.
        if (halfMatch)
        {
            gameView.firstHalfLabel.enabled = true;
        }
    }

    public void StartSecondHalf()
    {
        gameView.firstHalfLabel.text = "Second Half";
    }

    public void ShowGameUI(bool vis)
    {
        gameView.mainView.SetActiveRecursively(vis);
    }

    public void EndStartAnim()
    {
        ShowGameUI(true);
        gameView.animShow.SetActiveRecursively(false);
        SetPlayWin();
    }

    public void ShowStartAnim()
    {
        string[] names = new string[] {"Weststeel Factory" ,"Highland Arena","Weststeel Factory-SP" ,"Highland Arena-SP"};
        // PitchIdx counts from 1, e.g. PitchIdx 3 shows "Weststeel Factory-SP".
        int idx = GlobalData.PitchIdx - 1;
        gameView.animLabel.text = names[idx];
        gameView.animShow.SetActiveRecursively(true);
        gameView.animItemTweener.PlayForward();
    }

    private void SetPlayWin()
    {
        gameView.SetBoostValue(lastBoostNum);
    }

    protected override void Register()
    {
        // Every other member reads gameView, so this cast has to run before they are used.
        gameView = (GameWinView_final)view;


        UIEventListener.Get(gameView.changeCamBt).onClick += ChangeCamera;
        UIEventListener.Get(gameView.boostBt).onPress += Boost;
        UIEventListener.Get(gameView.propBt).onClick += UseProp;
        UIEventListener.Get(gameView.propBt).onPress += TryUseProp;
        UIEventListener.Get(gameView.pauseBt).onClick += Pause;
        UIEventListener.Get(gameView.replayBg).onClick += StopReplay;

        GameSession_final session = GameManager.instance.gameSession;

        // The session pushes time and score updates straight into ShowLeftTime and SetScore.
        session.OnGameTimeChange += ShowLeftTime;
        session.OnScoresChange += SetScore;
    }

    public void StopReplay(GameObject go)
    {
        Singleton<Replay>.Instance.StopReplay();
    }

    public void ShowReplayView()
    {
        // Hides the main HUD and death overlay before showing the replay. StopReplayView restores
        // only the main HUD and the boost gauge.
        if (gameView.mainView.active)
            gameView.mainView.SetActiveRecursively(false);
        if (gameView.dieGo.active)
            gameView.dieGo.SetActiveRecursively(false);

        gameView.replayView.SetActiveRecursively(true);
    }

    public void StopReplayView()
    {
        gameView.mainView.SetActiveRecursively(true);
        SetPlayWin();
        gameView.replayView.SetActiveRecursively(false);
    }

    void TryUseProp(GameObject go, bool pressed)
    {
        // Press and release of the prop button show or hide an aiming aid chosen by prop type: a
        // line bar for Missile and Claw, a circle for Ice and Wave, and a circle with the true
        // flag for Mine. Other props show nothing.
        if (currentProp != PropType.NULL)
        {
            if (currentProp == PropType.Missile || currentProp == PropType.Claw)
            {
                Singleton<CarManager>.Instance.ShowLineBar(pressed);
            }
            else if (currentProp == PropType.Ice || currentProp == PropType.Wave)
            {
                Singleton<CarManager>.Instance.ShowPropCircle(false, pressed);
            }
            else if (currentProp == PropType.Mine)
            {
                Singleton<CarManager>.Instance.ShowPropCircle(true, pressed);
            }
        }
    }

    void UseProp(GameObject go)
    {
        if (currentProp != PropType.NULL)
        {
            bool success = Singleton<CarManager>.Instance.ClickPropBt();
        }
    }

    void ChangeCamera(GameObject go)
    {
        Singleton<CameraManager>.Instance.ChangeCameraType();
    }

    void Boost(GameObject go, bool isPressed)
    {
        // The pressed state is written to the shared event data before the event is sent, so
        // handlers read the current value.
        Singleton<EventManager>.Instance.eventData.IsBoostBtPressed = isPressed;
        Singleton<EventManager>.Instance.SendEvent(GameEvent.UI_BT_Boost);
    }

    void Pause(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.PauseWin);
        // Freezes time-scaled updates after switching to the pause window.
        Time.timeScale = 0;
    }

    public override void OnEscape()
    {
        // Escape pauses only outside the tutorial and while the main HUD is active.
        if (!TutorialManager.isInTut && gameView.mainView.active)
        {
            Pause(null);
        }
    }

    public void ShowLeftTime(float leftTime)
    {
        // The time is cut to whole seconds and redrawn only when that number changes, e.g. 59.9
        // then 59.2 draw once.
        int t = (int)leftTime;
        if (t != leftTime_int)
        {
            gameView.ShowLeftTime(t);
            leftTime_int= t;
        }
    }

    public void SetScore(TeamColor color, int score)
    {
        // Every colour other than Blue goes to the red display.
        if (color == TeamColor.Blue)
        {
            gameView.ShowBlueNum(score);
        }
        else
        {
            gameView.ShowRedNum(score);
        }
    }

    public void OnBoostValueChange(float playerBoostNum)
    {
        lastBoostNum = playerBoostNum;
        // The gauge is drawn only while the main HUD is active.
        if (gameView.mainView.active)
            gameView.SetBoostValue(lastBoostNum);
    }

    public void SetPropType(PropType type, int count = 1)
    {
        // Hides the aiming aid of the outgoing prop before currentProp is replaced, in case the
        // button is still held.
        if (currentProp == PropType.Missile || currentProp == PropType.Claw)
        {
            Singleton<CarManager>.Instance.ShowLineBar(false);
        }
        else if (currentProp == PropType.Ice || currentProp == PropType.Wave)
        {
			Singleton<CarManager>.Instance.ShowPropCircle(false, false);
        }
        else if (currentProp == PropType.Mine)
        {
			Singleton<CarManager>.Instance.ShowPropCircle(true, false);
        }
        currentProp = type;
        gameView.SetPropIcon(type);

        // A positive count clears the cooldown display. A count of 0 leaves the cooldown state
        // unchanged.
        if (count > 0)
        {
            DisableCD();
        }
    }

    public void StartCD(float endTime,float timeCD)
    {
        gameView.normalPropBoard.enabled = true;
        gameView.propSpriteAnimation.StopShow();
        // The argument order flips here: this method takes (endTime, timeCD) and the view takes
        // (cdTime, endTime).
        gameView.StartPropCD(timeCD, endTime);
    }

    public void DisableCD()
    {
        gameView.normalPropBoard.enabled = false;
        // Hides the cooldown board and sprite and starts the prop animation.
        gameView.propSpriteAnimation.StartShow();
        gameView.propCD.enabled = false;
    }

    public void ShowIce(bool isVisible)
    {
        gameView.iceTexture.enabled = isVisible;
    }
    public void ShowTimeStop(bool isVisible)
    {
        gameView.timeStopTexture.enabled = isVisible;
    }

    public void SetTut()
    {
        gameView.SetTut(false);
    }

    public void ShowJoystic(bool vis)
    {
        gameView.joystic.SetVisible(vis);
    }

    public void ShowPropBt(bool vis)
    {
        gameView.propBt.SetActiveRecursively(vis);
    }

    public void ShowBoostBt(bool vis)
    {
        gameView.boostBt.SetActiveRecursively(vis);
    }

    public void ShowUIState(GameStateEvent e)
    {
        gameView.ShowUIState(e);
    }

    public void GameOver(bool win)
    {
        gameView.GameOver(win);
    }

    public void ShowStopTime(int t)
    {        
        // The tweens in the view restart only when the number changes.
        if (lastShowStopTime != t)
        {
            lastShowStopTime = t;
            gameView.ShowStopTime(t);
        }
    }

    public void ShowShootRedGoalTip(bool vis)
    {
        gameView.shootRedGoalTips.enabled = vis;
    }

    public void ShowCarDie(float t)
    {
        gameView.dieGo.SetActiveRecursively(true);
        gameView.mainView.SetActiveRecursively(false);
        // This window's GameObject and the duration t are handed to the revive countdown.
        gameView.reviveCountDown.StartShow(this.gameObject, t);
    }

    public void EndCarDie()
    {
        // Acts only while the death overlay is shown; otherwise mainView is left as it is.
        if (gameView.dieGo.active)
        {
            gameView.dieGo.SetActiveRecursively(false);
            gameView.mainView.SetActiveRecursively(true);
        }
    }

}
