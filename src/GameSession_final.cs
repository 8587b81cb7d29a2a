/*
 * Keeps one match's clock, half number and team scores. Goals arrive through EventManager and add
 * a point to the team named in eventData.goalData. GameManager calls UpdateTime on every playing
 * frame and acts when it returns false. Listeners on OnScoresChange and OnGameTimeChange receive
 * the new score or time left.
 */
using System;
using UnityEngine;
public class GameSession_final : MonoBehaviour
{
    public float gameLength = 60;
    public float gameTimeLeft = 60;
    public int currentHalf = 1;

    public int redScores;
    public int blueScores;
    internal Action<TeamColor, int> OnScoresChange;
    internal Action<float> OnGameTimeChange;
    public bool isHalf;
    
    void Awake()
    {
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Goal, this.Goal);
    }
    
    public void Goal()
    {
        // Goals during a replay or after the match has stopped are not counted; in the tutorial, a
        // goal ends both the level and the match.
        if (!Singleton<Replay>.Instance.isReplay && GameManager.instance.gameState != GameState.Stop)
        {
            Goal_Data gd = Singleton<EventManager>.Instance.eventData.goalData;
            AddScores(gd.scoringTeam);
            if (TutorialManager.isInTut)
            {
                Singleton<TutorialManager>.Instance.FinishedLevel();
                GameManager.instance.GameOver();
            }
        }
    }

    public void AddScores(TeamColor scoringTeam) {
        // Any team other than Blue scores for Red.
        if (scoringTeam == TeamColor.Blue)
        {
            blueScores++;
            if (OnScoresChange != null)
                OnScoresChange(TeamColor.Blue, blueScores);
        }
        else {
            redScores++;
            if (OnScoresChange != null)
                OnScoresChange(TeamColor.Red, redScores);
        }
    }

    public void InitTime(float time, bool isHalf) {
        gameLength = gameTimeLeft = time;
        this.isHalf = isHalf;
    }
    
    public void StartSecondHalf() {
        gameTimeLeft = gameLength;
        currentHalf = 2;
        OnGameTimeChange(gameTimeLeft);
    }

    public bool UpdateTime(float delteTime)
    {
        // The clock is frozen during replays and in the tutorial, and both cases report time
        // remaining.
        if (Singleton<Replay>.Instance.isReplay)
        {
            return true;
        }
        if (TutorialManager.isInTut)
        {
            return true;
        }
        
        gameTimeLeft-= delteTime;
        // Below 10 seconds the whole seconds left are shown, so 9.7 shows as 9.
        if (gameTimeLeft < 10)
        {
            int t = (int)gameTimeLeft;
            GameManager.instance.gameWin.ShowStopTime(t);
        }

        if (OnGameTimeChange != null)
            OnGameTimeChange(gameTimeLeft);
        if (gameTimeLeft > 0f)
        {
            return true;
        }
        else
        {
            // Clamped to zero, so the displayed time never goes negative and the caller sees false
            // on every later call.
            gameTimeLeft = 0.0f;
            return false;
        }
    }
}
