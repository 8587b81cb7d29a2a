/*
 * The pitch: spawn points of both teams, its balls, the two doors and the deathmatch safe zone.
 * Blue defends the door at z = -95 and red the door at z = 95; red spawns mirror blue's. The side walls
 * stand at x = -60 and 60.
 */
using UnityEngine;

public class PitchInfo : MonoBehaviour
{
    public const float DOOR_Z = 95f;
    public const float SIDE_X = 60f;
    public const float BALL_Y = 1f;
    public const float MIN_LIGHT_DIST = 20f;
    public const float LIGHT_SPEED = 1f;

    // Blue's spawn points by team slot; slot 2 is the goalkeeper's, in front of the door.
    private static readonly Vector3[] spawnPos = { new Vector3(0f, 0.3f, -30f), new Vector3(-20f, 0.3f, -50f), new Vector3(0f, 0.3f, -85f) };

    internal Transform[] balls = new Transform[0];
    internal Vector3[] ballStartPos = new Vector3[0];
    internal bool[] isDoorSolid = new bool[2];
    internal float lightDist = 100f;
    private bool isMovingLight;

    void Update()
    {
        if (isMovingLight)
        {
            lightDist = Mathf.Max(MIN_LIGHT_DIST, lightDist - LIGHT_SPEED * Time.deltaTime);
        }
    }

    public Vector3 GetRespawnPos(TeamColor team, int k)
    {
        Vector3 pos = spawnPos[k];
        if (team == TeamColor.Red)
        {
            pos.z = -pos.z;
        }
        return pos;
    }

    public Vector3 GetRandomPos(TeamColor team)
    {
        Vector3 pos = new Vector3(Random.Range(-30f, 30f), 0.3f, Random.Range(-80f, -20f));
        if (team == TeamColor.Red)
        {
            pos.z = -pos.z;
        }
        return pos;
    }

    /// <summary>
    /// Puts every ball back on its kick-off spot, at rest and in play.
    /// </summary>
    public void ResetInitPos()
    {
        for (int i = 0; i < balls.Length; i++)
        {
            balls[i].gameObject.SetActiveRecursively(true);
            balls[i].position = ballStartPos[i];
            balls[i].GetComponent<Ball_final>().Reset();
        }
    }

    public void ChangeDoorToSolid(TeamColor team)
    {
        isDoorSolid[(int)team] = true;
    }

    public void ChangeDoorToNormal(TeamColor team)
    {
        isDoorSolid[(int)team] = false;
    }

    public void ShowLift()
    {
        // The lift of pitch 3 is scenery only.
    }

    public void StartMoveLight()
    {
        isMovingLight = true;
    }
}
