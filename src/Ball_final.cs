/*
 * A match ball. Crossing a door line scores for the attacking side: past z = 95 (red's door) for
 * blue, past z = -95 for red. A solid door sends the ball back instead. In a shootout a scored
 * ball leaves play. The pitch's floor and side walls hold the ball: it rolls at one height and
 * bounces off the sides. The ball keeps the car that touched it last since kick-off and the one that
 * touched it first in the match: a goal in play credits the last toucher when it is of the scoring
 * side, the first touch credits its toucher, and the player's car is shown the banner of each credit.
 */
using UnityEngine;

public class Ball_final : MonoBehaviour
{
    public const float RADIUS = 1.5f;

    private Transform mTransform;
    private Rigidbody mRigidbody;
    private bool isGoaled;
    private CarBase lastToucher;
    private CarBase firstToucher;

    void Awake()
    {
        mTransform = transform;
        mRigidbody = rigidbody;
    }

    void FixedUpdate()
    {
        Vector3 pos = mTransform.position;
        Vector3 v = mRigidbody.velocity;
        pos.y = PitchInfo.BALL_Y;
        v.y = 0f;
        if (Mathf.Abs(pos.x) > PitchInfo.SIDE_X && pos.x * v.x > 0f)
        {
            v.x = -v.x;
        }
        mTransform.position = pos;
        mRigidbody.velocity = v;
    }

    void OnCollisionEnter(Collision collision)
    {
        Singleton<AudioManager>.Instance.HitBall();
        if (!collision.gameObject.CompareTag("Car") || Singleton<Replay>.Instance.isReplay)
        {
            return;
        }
        lastToucher = collision.gameObject.GetComponent<CarBase>();
        if (firstToucher == null)
        {
            firstToucher = lastToucher;
            firstToucher.carData.firstTouch++;
            if (firstToucher.isPlayerCar)
            {
                GameManager.instance.gameWin.ShowUIState(GameStateEvent.FirstTouch);
            }
        }
    }

    void Update()
    {
        if (isGoaled || Singleton<Replay>.Instance.isReplay)
        {
            return;
        }
        float z = mTransform.position.z;
        if (z > PitchInfo.DOOR_Z)
        {
            OnDoor(TeamColor.Red, TeamColor.Blue);
        }
        else if (z < -PitchInfo.DOOR_Z)
        {
            OnDoor(TeamColor.Blue, TeamColor.Red);
        }
    }

    private void OnDoor(TeamColor doorTeam, TeamColor scorer)
    {
        if (Singleton<PitchManager>.Instance.pitchInfo.isDoorSolid[(int)doorTeam])
        {
            Vector3 v = mRigidbody.velocity;
            v.z = -v.z;
            mRigidbody.velocity = v;
            Vector3 pos = mTransform.position;
            pos.z = Mathf.Clamp(pos.z, -PitchInfo.DOOR_Z, PitchInfo.DOOR_Z);
            mTransform.position = pos;
            return;
        }
        isGoaled = true;
        if (lastToucher && lastToucher.teamColor == scorer && GameManager.instance.gameState != GameState.Stop)
        {
            lastToucher.carData.goal++;
            if (lastToucher.isPlayerCar)
            {
                GameManager.instance.gameWin.ShowUIState(GameStateEvent.Goal);
            }
        }
        Goal_Data goalData = Singleton<EventManager>.Instance.eventData.goalData;
        goalData.scoringTeam = scorer;
        goalData.ballPos = mTransform.position;
        goalData.ball = mTransform;
        Singleton<AudioManager>.Instance.BallExplosion();
        Singleton<EventManager>.Instance.SendEvent(GameEvent.Game_Goal);
        if (GameManager.instance.gameType == GameType.ShotBallsMatch)
        {
            Singleton<CarManager>.Instance.ShootBall_OnGoaled(mTransform);
            gameObject.SetActiveRecursively(false);
        }
    }

    public void Reset()
    {
        isGoaled = false;
        lastToucher = null;
        mRigidbody.velocity = Vector3.zero;
        mRigidbody.angularVelocity = Vector3.zero;
    }

    public void OnClaw(GameObject owner)
    {
        Vector3 dir = owner.transform.position - mTransform.position;
        dir.Normalize();
        dir.y += 0.7f;
        mRigidbody.AddForce(dir * 30f - mRigidbody.velocity, ForceMode.VelocityChange);
    }

    public void HitByExplosion(Vector3 pos)
    {
        mRigidbody.AddExplosionForce(30f, pos, 15f, 1f, ForceMode.VelocityChange);
    }

    public void OnIce()
    {
        mRigidbody.velocity = Vector3.zero;
        mRigidbody.angularVelocity = Vector3.zero;
    }
}
