/*
 * Leads the tutorial match. isInTut holds while it runs. After the team choice the match starts,
 * and the steps follow in order: drive to the marker, use the stick, speed up, watch the AI move,
 * hit with a prop and score. Scoring ends the tutorial and records it in tutorialState. ShowTut
 * shows a menu tip and marks it seen in hasTut.
 */
using UnityEngine;

public class TutorialManager : Singleton<TutorialManager>
{
    public const int STEP_MOVE = 1;
    public const int STEP_JOYSTIC = 2;
    public const int STEP_SPEED_UP = 3;
    public const int STEP_AI_MOVE = 4;
    public const int STEP_PROP = 5;
    public const int STEP_GOAL = 6;

    public static bool isInTut;
    internal int step;

    /// <summary>
    /// The team choice in the scene reports back through FinishedShowTeam; without one the
    /// tutorial goes straight on.
    /// </summary>
    public void ShowTeam()
    {
        if (FindObjectOfType(typeof(ChooseTeam_final)) == null)
        {
            FinishedShowTeam();
        }
    }

    public void FinishedShowTeam()
    {
        GameManager.instance.InitTut();
        GameManager.instance.FinishedTut();
        step = STEP_MOVE;
    }

    public void ShowTut(int idx)
    {
        Singleton<GameDataManager>.Instance.playerData.hasTut[idx] = true;
    }

    public void FinishedMove()
    {
        NextStep(STEP_MOVE);
    }

    public void FinishedMoveJoystic()
    {
        NextStep(STEP_JOYSTIC);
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
        Singleton<GameDataManager>.Instance.playerData.tutorialState = 1;
        Singleton<GameDataManager>.Instance.Save();
    }

    private void NextStep(int finished)
    {
        if (step == finished)
        {
            step++;
        }
    }
}
