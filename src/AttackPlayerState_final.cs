/*
 * Drives a computer car's attack state. Update picks a new action only when the car reports its
 * decision timer is due. It then runs the chosen action every frame, after first setting target
 * speed to the engine limit.
 */
using UnityEngine;

public class AttackPlayerState_final : FSMState
{
	AICarController 	player;
	AttackPlayerAction	action = AttackPlayerAction.Wait;
	
	public AttackPlayerState_final(AICarController pc)
	{
		stateID = StateID.AttackPlayer;
		player = pc;
	}
	
	/// <summary>
	/// Picks the action and sets how long it stands: 0.35 s normally, longer when defending.
	/// </summary>
	void Decision()
	{ 
		if (player.isDead)
		{
			action = AttackPlayerAction.Wait;
		}
		else
		{
			player.decisionTime = 0.35f;
            // When IsCarBetweenDoorBall holds, the car backs the ball away if IsBallMoveToDoor is
            // true. Otherwise a non-aggressive car defends while the ball is within 85 of y = 0,
            // and any other car kicks from the side.
            if (player.IsCarBetweenDoorBall())
            {
                if (player.IsBallMoveToDoor())
                {
                    action = AttackPlayerAction.BackKickBall;
                }
                else if (!player.aggressive && Mathf.Abs(player.ballPos2D.y) < 85)
                {
                    // With car y 10 and ball y 50, this gives 1.5 + (40 + 20) / 40 = 3 seconds
                    // before the next decision.
                    player.decisionTime = 1.5f + (Mathf.Abs(player.carPos2D.y - player.ballPos2D.y) + 20) / 40;
                    action = AttackPlayerAction.Defense;
                }
                else
                {
                    action = AttackPlayerAction.SideKickBall;
                }
            }
            else if (player.aggressive)
            {
                action = AttackPlayerAction.TryGoal;
            }
            else if (Mathf.Abs(player.ballPos2D.x) < 40 || !player.IsBallMoveToDoor())
            {
                action = AttackPlayerAction.TryGoal;
            }
            else
            {
                action = AttackPlayerAction.Prepare;
            }
		}
	}


    void Action()
    {
        player.targetSpeed = player.carSetup.EngineData.LimitSpeedTo;
        switch (action)
        {
            case AttackPlayerAction.HitEnemy:
            case AttackPlayerAction.Wait:
                break;
            case AttackPlayerAction.BackKickBall:
                player.BackKickBall();
                break;
            case AttackPlayerAction.SideKickBall:
                player.AttackHitFromSide();
                break;
            case AttackPlayerAction.Defense:
                player.Defense();
                break;
            case AttackPlayerAction.TryGoal:
                player.TryGoal();
                break;
            case AttackPlayerAction.MoveToBall:
                player.MoveToBall();
                break;
            case AttackPlayerAction.Prepare:
                player.PrepareToAttack();
                break;
        }
    }

	public override void Update ()
	{
		if (player.IsTimeToDecision())
			Decision();

        Action();	
	}
}
