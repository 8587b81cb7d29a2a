/*
 * Leads the tutorial, the first match of a new record (tutorialState 0), set up by CheckTut as the
 * match scene is built; isInTut holds while it runs. After the team choice the match
 * starts with every button hidden, and the steps follow in order, each showing what it needs:
 * push the stick, drive into the marker, speed up, watch the AI car move, hit it with the missile
 * the prop step hands over, whatever weapon is equipped, and score. Scoring ends the tutorial and
 * records it in tutorialState (2: the garage opens at its ornament step next). ShowTut shows a
 * menu tip once and marks it seen in hasTut.
 */
using UnityEngine;

public class TutorialManager : Singleton<TutorialManager>
{
    public const int STEP_JOYSTIC = 1;
    public const int STEP_MOVE = 2;
    public const int STEP_SPEED_UP = 3;
    public const int STEP_AI_MOVE = 4;
    public const int STEP_PROP = 5;
    public const int STEP_GOAL = 6;
    public const float MARKER_DIST = 20f;

    public static bool isInTut;
    internal int step;

    // The marker of the move step, with its PosTrigger_final child; hidden until that step.
    public GameObject posTarget;
    // The team choice, built hidden with the tutorial's match scene.
    public ChooseTeam_final chooseTeam;

    /// <summary>
    /// Called as the match scene is built: a new record's first match, whatever mode started it,
    /// is the tutorial, a quick play with one car a side on the first arena.
    /// </summary>
    public static void CheckTut()
    {
        isInTut = Singleton<GameDataManager>.Instance.playerData.tutorialState == 0;
        if (isInTut)
        {
            GlobalData.gameMode = GameMode.QuickPlay;
            GlobalData.gameType = GameType.p1;
            GlobalData.PitchIdx = 1;
            GlobalData.BlueTeamMember = 1;
            GlobalData.RedTeamMember = 1;
            GlobalData.AIDifficult = AIType.Easy;
        }
    }

    /// <summary>
    /// Shows the team choice, which reports back through FinishedShowTeam.
    /// </summary>
    public void ShowTeam()
    {
        chooseTeam.gameObject.SetActive(true);
    }

    public void FinishedShowTeam()
    {
        GameManager.instance.InitTut();
        GameManager.instance.gameWin.SetTut();
        GameManager.instance.FinishedTut();
        RivalCar().StopCar();
        step = 0;
        NextStep(0);
    }

    public void ShowTut(int idx)
    {
        Singleton<GameDataManager>.Instance.playerData.hasTut[idx] = true;
        Singleton<GameDataManager>.Instance.Save();
    }

    public void FinishedMoveJoystic()
    {
        NextStep(STEP_JOYSTIC);
    }

    public void FinishedMove()
    {
        NextStep(STEP_MOVE);
    }

    public void StartSpeedUp()
    {
        NextStep(STEP_SPEED_UP);
    }

    public void FinishedAIMove()
    {
        NextStep(STEP_AI_MOVE);
    }

    public void FinishedProp()
    {
        NextStep(STEP_PROP);
    }

    public void FinishedLevel()
    {
        isInTut = false;
        step = 0;
        GameManager.instance.gameWin.ShowShootRedGoalTip(false);
        Singleton<GameDataManager>.Instance.playerData.tutorialState = 2;
        Singleton<GameDataManager>.Instance.Save();
    }

    private void NextStep(int finished)
    {
        if (step != finished)
        {
            return;
        }
        step++;
        Debug.Log("Tutorial step " + step);
        GameWin_final gameWin = GameManager.instance.gameWin;
        CarManager carManager = Singleton<CarManager>.Instance;
        switch (step)
        {
            case STEP_JOYSTIC:
                gameWin.ShowJoystic(true);
                break;
            case STEP_MOVE:
                Transform car = carManager.playerController.mTransform;
                posTarget.transform.position = car.position + car.forward * MARKER_DIST;
                posTarget.SetActiveRecursively(true);
                break;
            case STEP_SPEED_UP:
                carManager.playerController.TutInitFuel();
                gameWin.ShowBoostBt(true);
                break;
            case STEP_AI_MOVE:
                ((AICarController)RivalCar()).StartTutMove();
                break;
            case STEP_PROP:
                carManager.TutResetPlayerCar();
                carManager.playerController.carProps.OnGetProp(PropType.Missile);
                gameWin.ShowPropBt(true);
                break;
            case STEP_GOAL:
                RivalCar().HideCar();
                carManager.TutResetPlayerCar();
                Singleton<PitchManager>.Instance.pitchInfo.ResetInitPos();
                gameWin.ShowShootRedGoalTip(true);
                break;
        }
    }

    private CarBase RivalCar()
    {
        return Singleton<CarManager>.Instance.redTeamC[0];
    }
}
