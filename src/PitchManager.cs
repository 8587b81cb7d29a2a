/*
 * Sets up the match pitch and answers questions about its balls. Init takes the pitch found in
 * the scene, or makes one, and puts one ball on it, a row of balls for a shootout, or none for a
 * deathmatch.
 */
using System.Collections;
using UnityEngine;

public class PitchManager : Singleton<PitchManager>
{
    public const int SHOT_BALLS = 5;
    public static readonly Vector3 TUT_BALL_POS = new Vector3(0f, PitchInfo.BALL_Y, 20f);

    internal PitchInfo pitchInfo;
    internal Transform ballTrans;
    private BetterList<Transform> activeBalls = new BetterList<Transform>();

    public void Init(GameType gameType)
    {
        pitchInfo = (PitchInfo)FindObjectOfType(typeof(PitchInfo));
        if (pitchInfo == null)
        {
            pitchInfo = new GameObject("Pitch").AddComponent<PitchInfo>();
        }
        int n = gameType == GameType.ShotBallsMatch ? SHOT_BALLS : gameType == GameType.Deathmatch ? 0 : 1;
        pitchInfo.balls = new Transform[n];
        pitchInfo.ballStartPos = new Vector3[n];
        for (int i = 0; i < n; i++)
        {
            GameObject ball = new GameObject("Ball");
            ball.tag = "Ball";
            ball.transform.parent = pitchInfo.transform;
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>().radius = Ball_final.RADIUS;
            ball.AddComponent<Ball_final>();
            pitchInfo.balls[i] = ball.transform;
            pitchInfo.ballStartPos[i] = new Vector3((i - (n - 1) * 0.5f) * 10f, PitchInfo.BALL_Y, 0f);
        }
        ballTrans = n > 0 ? pitchInfo.balls[0] : null;
        pitchInfo.ResetInitPos();
    }

    public BetterList<Transform> GetActiveBall()
    {
        activeBalls.Clear();
        for (int i = 0; i < pitchInfo.balls.Length; i++)
        {
            if (pitchInfo.balls[i].gameObject.active)
            {
                activeBalls.Add(pitchInfo.balls[i]);
            }
        }
        return activeBalls;
    }

    /// <summary>
    /// The ball in play nearest to the car, or null when none is left.
    /// </summary>
    public Transform FindNearestBall(Transform car, TeamColor team)
    {
        Transform nearest = null;
        float nearSqrDis = float.MaxValue;
        for (int i = 0; i < pitchInfo.balls.Length; i++)
        {
            Transform ball = pitchInfo.balls[i];
            float sqrDis = (ball.position - car.position).sqrMagnitude;
            if (ball.gameObject.active && sqrDis < nearSqrDis)
            {
                nearest = ball;
                nearSqrDis = sqrDis;
            }
        }
        return nearest;
    }

    public float GetLightDist()
    {
        return pitchInfo.lightDist;
    }

    /// <summary>
    /// The tutorial's ball waits out of play ahead of the centre spot, towards red's door, until its goal step.
    /// </summary>
    public void SetTutPos()
    {
        pitchInfo.ballStartPos[0] = TUT_BALL_POS;
        ballTrans.gameObject.SetActiveRecursively(false);
    }

    public IEnumerator ShowDoorClose()
    {
        // The closing of the red door is scenery; GameManager makes the door solid beside this.
        yield break;
    }
}
