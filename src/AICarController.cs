/*
 * Drives a computer-controlled car by turning a target point and a target speed into steering and
 * throttle input. Start picks a ball (or, in deathmatch, an enemy car) and a goalkeeper or
 * attacker state machine. On each update that the reaction-time gate lets through, CalcValue
 * refreshes flattened positions, and the state machine or the deathmatch logic calls the movement
 * helpers here to set targetPos and targetSpeed. Props are then checked, and SetInput converts the
 * target into inputs. The 2D y axis is world z throughout, and a tutorial mode skips the gate to
 * drive to one fixed point.
 */
using UnityEngine;

public class AICarController : CarBase
{
	private const float HitDistance = 2.5f;

	internal AIStatus aiStatus;

	public AIType aiType;

	private GameType gametype;

	internal Transform ballTrans;

	internal Rigidbody ballRigidbody;

	internal Transform carTrans;

	internal Rigidbody carRigidbody;

	internal Vector3 ballPos3D;

	internal Vector3 carPos3D;

	internal Vector3 carForward3D;

	internal Vector3 ballVec3D;

	internal Vector2 ballPos2D;

	internal Vector2 carPos2D;

	internal Vector2 carForward2D;

	internal Vector2 ballVec2D;

	internal Vector2 ballDir2D;

	internal Vector2 carToBall2D_N;

	/// <summary>
	/// InitCar replaces these defaults by team colour. It also sets myDoorForward to point from the
	/// own goal into the pitch.
	/// </summary>
	internal Vector2 targetDoorPos = new Vector2(0f, 106f);

	internal Vector2 myDoorPos = new Vector2(0f, -106f);

	internal Vector2 ballToDoor_N;

	internal Vector2 myDoorForward;

	internal float ballSpeed;

	internal float carBallDist;

	/// <summary>
	/// The movement helpers write this and SetInput reads it. Helpers that do not set targetSpeed
	/// leave its previous value in force.
	/// </summary>
	internal Vector2 targetPos;

	internal float targetSpeed;

	internal CubicBezierCurve_final pathCurve;

	/// <summary>
	/// GoalKeeperMoveToDoor sets this to 2 on arrival, 3 when approaching from behind the goal
	/// line, and 4 when approaching from the pitch side.
	/// </summary>
	internal int goalKeeper;

	internal Vector2 pos;

	internal int changeStateFrame;

	internal bool aggressive;

	private bool isInTut;

	private FSMSystem fsmSystem;

	/// <summary>
	/// This is the minimum number of seconds between decisions. Start replaces it per difficulty
	/// and adds a random offset between -0.06 and 0.06.
	/// </summary>
	private float reactionTime = 0.1f;

	private float nextActionTime;

	internal float decisionTime;

	private float nextDecisionTime;

	private bool isMovingBackDoor = true;

	private Transform targetCar;

	private CarBase targetCarController;

	private Vector3 targetPos3D;

	private float checkGap = 3f;

	private float nextCheckTime;

	private float nextGetPropTime;

	private float getPropGap;

	private PropType[] easyProps = new PropType[4]
	{
		PropType.Shield,
		PropType.Claw,
		PropType.Missile,
		PropType.Ice
	};

	private PropType[] midProps = new PropType[6]
	{
		PropType.Shield,
		PropType.Claw,
		PropType.Missile,
		PropType.Ice,
		PropType.Wave,
		PropType.Mine
	};

	private PropType[] hardProps = new PropType[8]
	{
		PropType.Shield,
		PropType.Claw,
		PropType.Missile,
		PropType.Ice,
		PropType.Wave,
		PropType.Mine,
		PropType.SeekMissile,
		PropType.SolidDoor
	};

	private PropType[] hellProps = new PropType[8]
	{
		PropType.Shield,
		PropType.Claw,
		PropType.Missile,
		PropType.Ice,
		PropType.Wave,
		PropType.Mine,
		PropType.SeekMissile,
		PropType.SolidDoor
	};

	/// <summary>
	/// Deathmatch gets no state machine, ball, Bezier path or ball rigidbody, which is why
	/// CalcValue and DoUpdate branch on the game type. For example, Hard gives a reaction time of
	/// 0.16 s, jittered to between 0.10 and 0.22 s.
	/// </summary>
	private void Start()
	{
		InitCar();
		InitCarProp();
		gametype = GameManager.instance.gameType;
		switch (gametype)
		{
		case GameType.NormalMatch:
		case GameType.p1:
			ballTrans = Singleton<PitchManager>.Instance.ballTrans;
			if (aiStatus == AIStatus.GoalKeeper)
			{
				InitGoalKeeperState();
				break;
			}
			InitAttackPlayerState();
			// One non-keeper per side is marked aggressive: red index 0 and blue index 1.
			if (teamColor == TeamColor.Red && npcIdx == 0)
			{
				aggressive = true;
			}
			if (teamColor == TeamColor.Blue && npcIdx == 1)
			{
				aggressive = true;
			}
			break;
		case GameType.ShotBallsMatch:
			ballTrans = Singleton<PitchManager>.Instance.FindNearestBall(mTransform, teamColor);
			InitAttackPlayerState();
			break;
		case GameType.Deathmatch:
			targetCar = Singleton<CarManager>.Instance.GetNearestEnemyCar(this);
			if (targetCar)
			{
				targetCarController = targetCar.GetComponent<CarBase>();
			}
			break;
		}
		if (gametype != GameType.Deathmatch)
		{
			pathCurve = new CubicBezierCurve_final();
			ballRigidbody = ballTrans.GetComponent<Rigidbody>();
		}
		switch (aiType)
		{
		case AIType.Easy:
			reactionTime = 0.24f;
			break;
		case AIType.Mid:
			reactionTime = 0.2f;
			break;
		case AIType.Hard:
			reactionTime = 0.16f;
			break;
		case AIType.Hell:
			reactionTime = 0.12f;
			break;
		}
		reactionTime += Random.Range(-0.06f, 0.06f);
	}

	/// <summary>
	/// Caches the transform and rigidbody and sets steering rates. It then places both goals at
	/// plus or minus Pitch_Length on the y axis, so blue attacks +y and red attacks -y.
	/// </summary>
	private void InitCar()
	{
		carTrans = base.transform;
		carRigidbody = carTrans.rigidbody;
		steerSpeed = 0.4f;
		steerReleaseSpeed = 0.3f;
		steerSpeedOnVel = 0.1f;
		steerReleaseSpeedOnVel = 0f;
		if (teamColor == TeamColor.Blue)
		{
			targetDoorPos = new Vector2(0f, GlobalDefine.Pitch_Length);
			myDoorPos = new Vector2(0f, -GlobalDefine.Pitch_Length);
			myDoorForward = new Vector2(0f, 1f);
		}
		else
		{
			targetDoorPos = new Vector2(0f, -GlobalDefine.Pitch_Length);
			myDoorPos = new Vector2(0f, GlobalDefine.Pitch_Length);
			myDoorForward = new Vector2(0f, -1f);
		}
	}

	private void InitGoalKeeperState()
	{
		fsmSystem = new FSMSystem();
		GoalKeeperBasicState state = new GoalKeeperBasicState(this);
		fsmSystem.AddState(state);
	}

	private void InitAttackPlayerState()
	{
		fsmSystem = new FSMSystem();
		AttackPlayerState_final state = new AttackPlayerState_final(this);
		fsmSystem.AddState(state);
	}

	/// <summary>
	/// This only acts in shot-balls matches, when the ball being chased is the one that was scored.
	/// The car then switches to the nearest remaining ball, and if none is found it keeps the old
	/// reference.
	/// </summary>
	public override void OnGoaled(Transform ball)
	{
		if (GameManager.instance.gameType == GameType.ShotBallsMatch && ballTrans == ball)
		{
			Transform nearestBall = Singleton<PitchManager>.Instance.FindNearestBall(mTransform, teamColor);
			if (nearestBall)
			{
				ballTrans = nearestBall;
				ballRigidbody = ballTrans.GetComponent<Rigidbody>();
			}
		}
	}

	/// <summary>
	/// Nothing here runs during replay. Outside the tutorial, decisions run only when the reaction
	/// gate opens, or every frame while throttle is near zero, so a stopped car moves off without
	/// waiting. Between decisions the previous inputs stay in force.
	/// </summary>
	protected override void DoUpdate()
	{
		if (!Singleton<Replay>.Instance.isReplay)
		{
			if (isInTut)
			{
				CalcValue();
				TutMove();
			}
			else if (IsTimeToAction() || throttleInput < 0.01f)
			{
				CalcValue();
				if (gametype == GameType.Deathmatch)
				{
					UpdateDeathmatch();
				}
				else
				{
					fsmSystem.Update();
				}
				CheckProp();
				SetInput();
			}
			base.DoUpdate();
		}
	}

	/// <summary>
	/// Projects onto the x/z plane. carToBall2D_N is the car-to-ball offset divided by carBallDist,
	/// making it a unit vector from the car toward the ball.
	/// </summary>
	private void CalcValue()
	{
		carPos3D = carTrans.position;
		carForward3D = carTrans.forward;
		carPos2D.x = carPos3D.x;
		carPos2D.y = carPos3D.z;
		carForward2D.x = carForward3D.x;
		carForward2D.y = carForward3D.z;
		carForward2D.Normalize();
		if (gametype != GameType.Deathmatch)
		{
			ballPos3D = ballTrans.position;
			ballVec3D = ballRigidbody.velocity;
			ballPos2D.x = ballPos3D.x;
			ballPos2D.y = ballPos3D.z;
			ballVec2D.x = ballVec3D.x;
			ballVec2D.y = ballVec3D.z;
			ballSpeed = ballVec2D.magnitude;
			ballDir2D = ballVec2D.normalized;
			carBallDist = (ballPos2D - carPos2D).magnitude;
			carToBall2D_N = (ballPos2D - carPos2D) / carBallDist;
			ballToDoor_N = (targetDoorPos - ballPos2D).normalized;
		}
	}

	/// <summary>
	/// Returns true at most once per reactionTime. The first call after the deadline re-arms it to
	/// now plus reactionTime, so calling it has a side effect. IsTimeToDecision works the same way
	/// with decisionTime.
	/// </summary>
	internal bool IsTimeToAction()
	{
		bool result = nextActionTime < Time.time;
		if (result)
		{
			nextActionTime = Time.time + reactionTime;
		}
		return result;
	}

	internal bool IsTimeToDecision()
	{
		bool result = nextDecisionTime < Time.time;
		if (result)
		{
			nextDecisionTime = Time.time + decisionTime;
		}
		return result;
	}

	private void SetInput()
	{
		// When the target speed is below 0.1, the car coasts with zero steer and zero throttle.
		if (targetSpeed < 0.1f)
		{
			steerInput = throttleInput = 0f;
			return;
		}
		Vector2 toTarget = (targetPos - carPos2D).normalized;
		float angle = Vector2.Angle(carForward2D, toTarget);
		float steerSign = 1f;
		// With the target almost straight behind, the car keeps turning the way the wheel already
		// points, so the sign does not flip between frames.
		if (angle > 160f)
		{
			steerSign = Mathf.Sign(steerInput);
		}
		else
		{
			float cross = Cross2D(carForward2D, toTarget);
			// A positive cross product means the target lies counter-clockwise of the heading in
			// the x/z plane, which maps to negative steer.
			steerSign = cross >= 0f ? -1 : 1;
		}
		if (angle > 170f && steerSign * steerInput < 0f)
		{
			steerSign = -steerSign;
		}
		// Steer grows with the angle error and saturates at the wheel's maximum steering angle.
		// With a 30 degree limit, a 15 degree error gives 0.5.
		steerInput = steerSign * Mathf.Clamp01(angle / carSetup.WheelData.MaxSteeringAngle);
		// Speed is capped while turning. Full lock allows 60% of the engine limit; otherwise the
		// cap runs from 100% at zero steer down to 80%, so steer 0.5 gives 0.9.
		float speedScale = Mathf.Abs(steerInput) > 0.99f ? 0.6f : Mathf.Lerp(0.8f, 1f, 1f - Mathf.Abs(steerInput));
		float maxSpeed = carSetup.EngineData.LimitSpeedTo * speedScale;
		if (targetSpeed > maxSpeed)
		{
			targetSpeed = maxSpeed;
		}
		// More than 10 over the target lifts off the throttle, and up to 10 over holds 0.1. More
		// than 10 under gives full throttle. In between, (10 - diff) / 20 gives 0.5 at the target
		// and 0.75 when 5 under.
		float speedDiff = carEngine.SpeedAsKM - targetSpeed;
		if (speedDiff > 0f)
		{
			if (speedDiff > 10f)
			{
				throttleInput = 0f;
			}
			else
			{
				throttleInput = 0.1f;
			}
		}
		else if (speedDiff < -10f)
		{
			throttleInput = 1f;
		}
		else
		{
			throttleInput = (10f - speedDiff) / 20f;
		}
	}

	/// <summary>
	/// Drives at the limit speed toward the ball, leading it when it moves faster than 2 and is
	/// more than 5 away. Beyond 10 units, and with the aim point inside the goal lines, it follows
	/// a curve that leaves along the car's heading and arrives along the ball's direction. t moves
	/// toward the curve's end as the car closes: 30 away gives 0.4, and 45 or more gives the floor
	/// of 0.1.
	/// </summary>
	internal void CurveKickBall()
	{
		targetPos = ballPos2D;
		if (ballSpeed > 2f && carBallDist > 5f)
		{
			PredictBallPos();
		}
		targetSpeed = carSetup.EngineData.LimitSpeedTo;
		if (carBallDist > 10f && Mathf.Abs(targetPos.y) < GlobalDefine.Pitch_Length)
		{
			float targetDist = (carPos2D - targetPos).magnitude;
			pathCurve.p0 = carPos2D;
			pathCurve.p1 = carPos2D + carForward2D * targetDist * 0.1f;
			pathCurve.p2 = targetPos + ballDir2D * targetDist * 0.1f;
			// Pulling p1 20% toward p2 softens the first bend.
			pathCurve.p1 += (pathCurve.p2 - pathCurve.p1) * 0.2f;
			pathCurve.p3 = targetPos;
			float t = Mathf.Max(0.1f, 1f - carBallDist / 50f);
			pathCurve.Interpolate(t, out targetPos);
		}
	}

	/// <summary>
	/// Returns the distance from the ball to the own goal mouth. dx is how far the ball lies
	/// outside the posts and dy how far it is in front of the own goal line; each is zero
	/// otherwise. A ball 3 outside a post and 4 in front of the line gives 5.
	/// </summary>
	public float GetBallDoorMDist()
	{
		float dx = 0f;
		float dy = 0f;
		if (ballPos2D.x < -GlobalDefine.HalfDoorWidth)
		{
			dx = -GlobalDefine.HalfDoorWidth - ballPos2D.x;
		}
		else if (ballPos2D.x > GlobalDefine.HalfDoorWidth)
		{
			dx = ballPos2D.x - GlobalDefine.HalfDoorWidth;
		}
		if (myDoorPos.y > 0f)
		{
			if (ballPos2D.y < GlobalDefine.Pitch_Length)
			{
				dy = GlobalDefine.Pitch_Length - ballPos2D.y;
			}
		}
		else if (ballPos2D.y > -GlobalDefine.Pitch_Length)
		{
			dy = ballPos2D.y + GlobalDefine.Pitch_Length;
		}
		return Mathf.Sqrt(dx * dx + dy * dy);
	}

	/// <summary>
	/// Aims 2.5 behind the ball on the ball-to-target-door line. right is perpendicular to that
	/// line, and side tells which side of it the car is on. p2 swings out on the car's side by at
	/// least 20, and 20 back along the line, then moves 40% toward p1, so the car arrives lined up
	/// behind the ball. t hits its floor at 27 units or more.
	/// </summary>
	public void SideKickBall()
	{
		targetPos = ballPos2D - ballToDoor_N * 2.5f;
		Vector2 right = new Vector2(-ballToDoor_N.y, ballToDoor_N.x);
		float side = Vector2.Dot(right, carToBall2D_N);
		pathCurve.p0 = carPos2D;
		pathCurve.p1 = carPos2D + (carForward2D * 0.5f - Mathf.Sign(side) * right * 0.5f) * carBallDist * 0.1f;
		pathCurve.p2 = targetPos - Mathf.Sign(side) * right * Mathf.Max(20f, carBallDist * 0.5f) - ballToDoor_N * 20f;
		pathCurve.p2 += (pathCurve.p1 - pathCurve.p2) * 0.4f;
		pathCurve.p3 = targetPos;
		float t = Mathf.Max(0.1f, 1f - carBallDist / 30f);
		pathCurve.Interpolate(t, out targetPos);
		targetSpeed = carSetup.EngineData.LimitSpeedTo;
	}

	/// <summary>
	/// Returns true once within 1 unit of the own goal centre, leaving targetSpeed unchanged.
	/// Farther than 10 units it drives at 70. Closer in, speed is 1.2 times the remaining y gap,
	/// with a floor of 25.
	/// </summary>
	internal bool MoveToDoor()
	{
		targetPos = myDoorPos;
		float sqrDist = (myDoorPos - carPos2D).sqrMagnitude;
		if (sqrDist < 1f)
		{
			return true;
		}
		if (sqrDist >= 100f)
		{
			targetSpeed = 70f;
		}
		else
		{
			targetSpeed = Mathf.Max(Mathf.Abs(myDoorPos.y - carPos2D.y) * 1.2f, 25f);
		}
		return false;
	}

	internal bool GoalKeeperMoveToDoor()
	{
		targetPos = myDoorPos;
		float doorOffsetY = carPos2D.y - targetPos.y;
		float facing = Vector2.Dot(carForward2D, myDoorForward);
		// The keeper has arrived when it is within 10 units of the goal line in y and facing into
		// the pitch. A dot product above 0.3 means roughly within 72 degrees of myDoorForward. The
		// keeper then stops.
		if (Mathf.Abs(doorOffsetY) < 10f && facing > 0.3f)
		{
			goalKeeper = 2;
			targetSpeed = 0f;
			return true;
		}
		float doorDist = (targetPos - carPos2D).magnitude;
		Vector2 sideDir = new Vector2(1f, 0f);
		Vector2 p2;
		Vector2 p1;
		// The car is behind its own goal line. The curve bends through a point 10 beyond the goal
		// centre, so the car comes back in facing the pitch.
		if (Mathf.Abs(carPos2D.y) > Mathf.Abs(targetPos.y))
		{
			goalKeeper = 3;
			p2 = targetPos;
			p2.y += 10f * Mathf.Sign(myDoorPos.y);
			p1 = carPos2D + carForward2D;
		}
		else
		{
			// The car is on the pitch side. p2 sits 10 beyond the goal line and half the goal
			// distance sideways toward the car's half, so the path loops round and ends facing
			// out.
			goalKeeper = 4;
			if (carPos2D.x > 0f)
			{
				sideDir.x = -1f;
			}
			p1 = carPos2D;
			p2 = targetPos;
			p2.y += 10f * Mathf.Sign(myDoorPos.y);
			p2 -= sideDir * doorDist * 0.5f;
		}
		pathCurve.p0 = carPos2D;
		pathCurve.p1 = p1;
		pathCurve.p2 = p2;
		pathCurve.p3 = targetPos;
		float t = Mathf.Max(0.1f, 1f - doorDist / 50f);
		pathCurve.Interpolate(t, out targetPos);
		float sqrDist = (myDoorPos - carPos2D).sqrMagnitude;
		// Same speed rule as MoveToDoor, except the full-speed radius is 15 units.
		if (sqrDist >= 225f)
		{
			targetSpeed = 70f;
		}
		else
		{
			targetSpeed = Mathf.Max(Mathf.Abs(myDoorPos.y - carPos2D.y) * 1.2f, 25f);
		}
		return false;
	}

	/// <summary>
	/// Keeps the car on the ray from the own goal toward the predicted ball, at 3 units farther out
	/// than its current distance from the goal. It creeps at 3.5 and stops within 1 unit.
	/// </summary>
	internal void Ready()
	{
		PredictBallPos();
		float dist = (myDoorPos - carPos2D).magnitude;
		targetPos = myDoorPos + (targetPos - myDoorPos).normalized * (dist + 3f);
		dist = (carPos2D - targetPos).magnitude;
		if (dist < 1f)
		{
			targetSpeed = 0f;
		}
		else
		{
			targetSpeed = 3.5f;
		}
	}

	private bool IsBallStopInMiddle()
	{
		return ballSpeed < 5f && Mathf.Abs(ballPos2D.y) < 20f;
	}

	/// <summary>
	/// True when the car's y distance to the target door is no more than the ball's plus 2, meaning
	/// the car is level with or past the ball toward that door.
	/// </summary>
	internal bool IsCarBetweenDoorBall()
	{
		return Mathf.Abs(ballPos2D.y - targetDoorPos.y) + 2f >= Mathf.Abs(carPos2D.y - targetDoorPos.y);
	}

	/// <summary>
	/// True when the ball's y velocity has the same sign as the ball-to-target-door direction.
	/// </summary>
	internal bool IsBallMoveToDoor()
	{
		return ballToDoor_N.y * ballVec2D.y > 0f;
	}

	/// <summary>
	/// Same path as SideKickBall, but without pulling p2 toward p1. targetSpeed keeps its previous
	/// value.
	/// </summary>
	internal void BackKickBall()
	{
		targetPos = ballPos2D - ballToDoor_N * 2.5f;
		Vector2 right = new Vector2(-ballToDoor_N.y, ballToDoor_N.x);
		float side = Vector2.Dot(right, carToBall2D_N);
		pathCurve.p0 = carPos2D;
		pathCurve.p1 = carPos2D + (carForward2D * 0.5f - Mathf.Sign(side) * right * 0.5f) * carBallDist * 0.1f;
		pathCurve.p2 = targetPos - Mathf.Sign(side) * right * Mathf.Max(20f, carBallDist * 0.5f) - ballToDoor_N * 20f;
		pathCurve.p3 = targetPos;
		float t = Mathf.Max(0.1f, 1f - carBallDist / 30f);
		pathCurve.Interpolate(t, out targetPos);
	}

	internal void AttackHitFromSide()
	{
		PredictBallPos();
		// sideDir is the unit x vector pointing from the ball back toward the car's side. The aim
		// point and the curve's approach both sit on that side, so the car strikes the ball
		// sideways.
		Vector2 sideDir = -new Vector2(1f, 0f) * Mathf.Sign(carToBall2D_N.x);
		targetPos += sideDir * 2.5f;
		pathCurve.p0 = carPos2D;
		pathCurve.p1 = carPos2D + carForward2D * carBallDist * 0.1f;
		pathCurve.p2 = targetPos + sideDir * 0.5f * carBallDist;
		pathCurve.p1 += (pathCurve.p2 - pathCurve.p1) * 0.3f;
		pathCurve.p3 = targetPos;
		float t = Mathf.Max(0.1f, 1f - carBallDist / 50f);
		pathCurve.Interpolate(t, out targetPos);
	}

	/// <summary>
	/// Holds x within plus or minus 40 and y at 25 units from the predicted ball, with the Min
	/// against the car's own y capping the move. Speed is twice the remaining y gap, so 10 units
	/// gives 20.
	/// </summary>
	internal void PrepareToAttack()
	{
		PredictBallPos();
		if (targetPos.x > 40f)
		{
			targetPos.x = 40f;
		}
		else if (targetPos.x < -40f)
		{
			targetPos.x = -40f;
		}
		if (teamColor == TeamColor.Blue)
		{
			targetPos.y = Mathf.Min(targetPos.y - 25f, carPos2D.y);
		}
		else
		{
			targetPos.y = Mathf.Min(targetPos.y + 25f, carPos2D.y);
		}
		targetSpeed = Mathf.Abs(targetPos.y - carPos2D.y) * 2f;
	}

	/// <summary>
	/// Stands halfway between the predicted ball and the own goal, at least 15 units nearer the
	/// centre in x than the ball. It is shifted 20 toward the own goal and clamped at 90 on that
	/// side.
	/// </summary>
	internal void Defense()
	{
		PredictBallPos();
		Vector2 toMyDoor = myDoorPos - targetPos;
		targetPos += toMyDoor * 0.5f;
		if (ballPos2D.x > 0f && ballPos2D.x - targetPos.x < 15f)
		{
			targetPos.x = ballPos2D.x - 15f;
		}
		if (ballPos2D.x < 0f && targetPos.x - ballPos2D.x < 15f)
		{
			targetPos.x = ballPos2D.x + 15f;
		}
		if (teamColor == TeamColor.Blue)
		{
			targetPos.y -= 20f;
			targetPos.y = Mathf.Max(-90f, targetPos.y);
		}
		else
		{
			targetPos.y += 20f;
			targetPos.y = Mathf.Min(90f, targetPos.y);
		}
	}

	/// <summary>
	/// Aims 2.5 behind the ball on the ball-to-target-door line, leading a ball faster than 1 that
	/// is more than 10 away. Unless isInMyZone holds for the ball's y, it curves in with p2 set
	/// back by 40% of the car-ball distance, so the car meets the ball heading at the door.
	/// Otherwise it drives straight.
	/// </summary>
	internal void TryGoal()
	{
		targetPos = ballPos2D;
		if (ballSpeed > 1f && carBallDist > 10f)
		{
			PredictBallPos();
		}
		targetPos -= ballToDoor_N * 2.5f;
		if (!isInMyZone(ballPos2D.y))
		{
			pathCurve.p0 = carPos2D;
			pathCurve.p2 = targetPos - ballToDoor_N * carBallDist * 0.4f;
			pathCurve.p1 = carPos2D + carForward2D * carBallDist * 0.1f;
			pathCurve.p1 += (pathCurve.p2 - pathCurve.p1) * 0.3f;
			pathCurve.p3 = targetPos;
			float t = Mathf.Max(0.1f, 1f - carBallDist / 50f);
			pathCurve.Interpolate(t, out targetPos);
		}
	}

	internal void MoveToBall()
	{
		targetPos = ballPos2D;
	}

	/// <summary>
	/// True for red when z is below -30, and for blue when z is above 30.
	/// </summary>
	private bool isInMyZone(float z)
	{
		return (teamColor == TeamColor.Red && z < -30f) || (teamColor == TeamColor.Blue && z > 30f);
	}

	/// <summary>
	/// A straight-line form of CurveKickBall.
	/// </summary>
	internal void DierectKickBall()
	{
		targetPos = ballPos2D;
		if (ballSpeed > 2f && carBallDist > 5f)
		{
			PredictBallPos();
		}
		targetSpeed = carSetup.EngineData.LimitSpeedTo;
	}

	/// <summary>
	/// Extrapolates the ball over an estimated reach time. The divisor is 60 minus the ball's speed
	/// toward the car, so 30 units away with the ball approaching at 20 gives 30 / 40 = 0.75 s.
	/// </summary>
	private void PredictBallPos()
	{
		float approachSpeed = Vector2.Dot(ballVec2D, -carToBall2D_N);
		float reachTime = carBallDist / (60f - approachSpeed);
		targetPos = ballPos2D + ballVec2D * reachTime;
	}

	private float Cross2D(Vector2 from, Vector2 to)
	{
		return from.x * to.y - from.y * to.x;
	}

	/// <summary>
	/// Extends the ball's path in a straight line to the own goal line and writes the crossing
	/// point into pos. It returns false, leaving pos untouched, when the ball's y speed is under 1,
	/// when the ball moves away from that line, or when it would cross outside the posts.
	/// </summary>
	private bool CalcBallGoalPos(ref Vector2 pos)
	{
		if (Mathf.Abs(ballVec2D.y) < 1f)
		{
			return false;
		}
		float reachTime = (myDoorPos.y - ballPos2D.y) / ballVec2D.y;
		if (reachTime < 0f)
		{
			return false;
		}
		float goalX = ballPos2D.x + ballVec2D.x * reachTime;
		if (Mathf.Abs(goalX) > GlobalDefine.HalfDoorWidth)
		{
			return false;
		}
		pos.x = goalX;
		pos.y = myDoorPos.y;
		return true;
	}

	/// <summary>
	/// When the current target is dead, picks the nearest enemy instead, then drives straight at it
	/// at full limit speed. With no target, targetPos and targetSpeed keep their last values.
	/// </summary>
	private void UpdateDeathmatch()
	{
		if (targetCar && targetCarController.isDead)
		{
			targetCar = Singleton<CarManager>.Instance.GetNearestEnemyCar(this);
			if (targetCar)
			{
				targetCarController = targetCar.GetComponent<CarBase>();
			}
		}
		if (targetCar)
		{
			targetPos3D = targetCar.position;
			MoveToPos(targetCar.position);
		}
	}

	public void MoveToPos(Vector3 pos3D)
	{
		targetPos.x = pos3D.x;
		targetPos.y = pos3D.z;
		targetSpeed = carSetup.EngineData.LimitSpeedTo;
	}

	/// <summary>
	/// Harder AI checks props more often and receives them sooner: Easy checks every 5 s and gets a
	/// prop about every 60 s, while Hell uses 1 s and 10 s. The first check waits an extra 3 to 6
	/// s, and the first prop up to 10 s more.
	/// </summary>
	private void InitCarProp()
	{
		switch (aiType)
		{
		case AIType.Easy:
			checkGap = 5f;
			getPropGap = 60f;
			break;
		case AIType.Mid:
			checkGap = 3f;
			getPropGap = 40f;
			break;
		case AIType.Hard:
			checkGap = 1.5f;
			getPropGap = 20f;
			break;
		case AIType.Hell:
			checkGap = 1f;
			getPropGap = 10f;
			break;
		}
		nextCheckTime = Time.time + checkGap + Random.Range(3f, 6f);
		nextGetPropTime = Time.time + getPropGap + Random.Range(0f, 10f);
	}

	/// <summary>
	/// Each check first lets AIGetProp hand out a prop, then uses whatever is held. Some props fire
	/// at once; others wait for CarManager to report a car in front or within 30 or 60 units. A
	/// prop that is not used waits for the next check.
	/// </summary>
	private void CheckProp()
	{
		if (!(Time.time < nextCheckTime))
		{
			nextCheckTime = Time.time + checkGap + Random.Range(0f, 2f);
			AIGetProp();
			if (carProps.currentProp == PropType.NULL)
			{
				return;
			}
			switch (carProps.currentProp)
			{
			case PropType.Shield:
			case PropType.Claw:
			case PropType.SolidDoor:
			case PropType.TimeStop:
				carProps.UseCurrentProp();
				break;
			case PropType.Missile:
				if (Singleton<CarManager>.Instance.IsCarInFront(this))
				{
					carProps.UseCurrentProp();
				}
				break;
			case PropType.Ice:
			case PropType.Wave:
				if (Singleton<CarManager>.Instance.IsCarNear(this, 30f))
				{
					carProps.UseCurrentProp();
				}
				break;
			case PropType.Spike:
				carProps.UseCurrentProp();
				break;
			case PropType.SeekMissile:
				if (Singleton<CarManager>.Instance.IsCarNear(this, 60f))
				{
					carProps.UseCurrentProp();
				}
				break;
			case PropType.Mine:
				carProps.UseCurrentProp();
				break;
			}
		}
	}

	/// <summary>
	/// Runs on its own slower timer. It gives a uniformly random prop from the difficulty's list,
	/// but only when the car holds none.
	/// </summary>
	private void AIGetProp()
	{
		if (!(Time.time < nextGetPropTime))
		{
			nextGetPropTime = Time.time + getPropGap + Random.Range(0f, 3f);
			if (carProps.currentProp == PropType.NULL)
			{
				int propIdx = 0;
				PropType propType = PropType.NULL;
				switch (aiType)
				{
				case AIType.Easy:
					propIdx = Random.Range(0, easyProps.Length);
					propType = easyProps[propIdx];
					break;
				case AIType.Mid:
					propIdx = Random.Range(0, midProps.Length);
					propType = midProps[propIdx];
					break;
				case AIType.Hard:
					propIdx = Random.Range(0, hardProps.Length);
					propType = hardProps[propIdx];
					break;
				case AIType.Hell:
					propIdx = Random.Range(0, hellProps.Length);
					propType = hellProps[propIdx];
					break;
				}
				carProps.OnGetProp(propType);
			}
		}
	}

	/// <summary>
	/// Drives to (0, 15); the Vector3 converts to Vector2 by dropping z. Speed is 70 beyond 10
	/// units and 10 inside. Within 1 unit it reports completion, leaves tutorial mode and stops the
	/// car.
	/// </summary>
	public void TutMove()
	{
		targetPos = new Vector3(0f, 15f);
		float sqrDist = (carPos2D - targetPos).sqrMagnitude;
		if (sqrDist > 100f)
		{
			targetSpeed = 70f;
		}
		else
		{
			targetSpeed = 10f;
		}
		if (sqrDist < 1f)
		{
			Singleton<TutorialManager>.Instance.FinishedAIMove();
			isInTut = false;
			StopCar();
		}
		else
		{
			SetInput();
		}
	}

	/// <summary>
	/// Entering tutorial mode makes DoUpdate call TutMove every frame, bypassing the reaction gate
	/// and the state machine.
	/// </summary>
	public void StartTutMove()
	{
		StartCar();
		isInTut = true;
	}
}
