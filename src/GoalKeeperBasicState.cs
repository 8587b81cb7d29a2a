/*
 * FSM state that runs an AI car as goalkeeper. Update calls Decision only when the controller says
 * it is time; Decision picks one GoalKeeperAction and sets the delay until the next decision.
 * Action runs the stored action every frame in between. Decision caches the ball-to-door distance
 * in mDist and, through ShouldHitTheEnemy, the nearest enemy in targetEnemy, which the helper
 * tests and Action read.
 */
using UnityEngine;




public class GoalKeeperBasicState : FSMState

{

  private AICarController player;



  private float ballDoorDist;



  public GoalKeeperBasicState (AICarController pc)

  {

    stateID = StateID.GoalKeeperBasic;



    player = pc;

  }



  GoalKeeperAction action = GoalKeeperAction.Wait;



  bool IsBallMovingToDoor()
  
  {

    Vector2 pos1 = player.myDoorPos;

    Vector2 pos2 = player.myDoorPos;



    // Two aim points 9 units either side of the door on x, at the door's y.
    pos1.x = 9f;

    pos2.x = -9f;



    Vector2 dir1 = (pos1 - player.ballPos2D).normalized;

    Vector2 dir2 = (pos2 - player.ballPos2D).normalized;

    

    // For a unit-length ballDir2D, a dot above 0.8 means the ball heads within about 37 degrees of
    // either point; speed above 5 and distance under 100 are also required.
    return (Vector2.Dot(dir1, player.ballDir2D) > 0.8f || Vector2.Dot(dir2, player.ballDir2D) > 0.8f) && player.ballSpeed > 5f && mDist < 100f;

  }



  bool IsBallNearDoor()
  
  {

    return mDist < 40;

  }



  /// <summary>
  /// Ball-to-door distance cached by Decision; the helper tests read it, so they hold only after
  /// Decision sets it.
  /// </summary>
  private float mDist;



  Transform targetEnemy;

    

  bool ShouldHitTheEnemy()
  
  {

    targetEnemy = Singleton<CarManager>.Instance.GetNearestEnemyCar(player);



    if (targetEnemy && mDist < 20f)
    
    {

      return true;

    }



    return false;

  }





  void Decision()
  
  {

    if (player.isDead)
    
    {

      action = GoalKeeperAction.Wait;

    }
    
    else
    
    {

      mDist = player.GetBallDoorMDist();



      // The farther the ball, the slower the decisions: over 150 sets 1, over 100 sets 0.5,
      // otherwise 0.35.
      if (mDist > 150f)
      
      {

        player.decisionTime = 1f;

      }
      
      else if (mDist > 100f)
      
      {

        player.decisionTime = 0.5f;

      }
      
      else
      
      {

        player.decisionTime = 0.35f;

      }



      // The ball is on the near side when it is more than 2 units closer to the door along y than
      // the car is.
      bool isBallNearSide = Mathf.Abs(player.ballPos2D.y - player.myDoorPos.y) + 2f < Mathf.Abs(player.carPos2D.y - player.myDoorPos.y);



      // Tests run in priority order and the first match sets the action.
      if (player.ballPos2D.x < 20f && player.ballPos2D.x > -20f && isBallNearSide)
      
      {

        action = GoalKeeperAction.SideKickBall;

      }

      else if (IsBallMovingToDoor())
      
      {

        action = GoalKeeperAction.CurveKickBall;

      }

      else if (IsBallNearDoor())
      
      {

        action = GoalKeeperAction.KickBall;

      }

      else if (ShouldHitTheEnemy())
      
      {

        action = GoalKeeperAction.HitEnemy;

      }

      else if ((player.carPos2D - player.myDoorPos).sqrMagnitude > 18f * 18f)
      
      {

        // Reached when the car is more than 18 units from its door, compared squared to avoid a
        // square root; with a far ball the next decision waits 2.
        action = GoalKeeperAction.MoveToDoor;



        if (mDist > 150f)
        
        {

          player.decisionTime = 2f;

        }

      }

      else
      
      {

        action = GoalKeeperAction.Ready;

      }

    }

  }



  void Action()
  
  {

    switch (action)
    
    {

      case GoalKeeperAction.Wait:

        break;



      case GoalKeeperAction.CurveKickBall:

        player.CurveKickBall();

        break;



      case GoalKeeperAction.KickBall:

        player.DierectKickBall();

        break;



      case GoalKeeperAction.MoveToDoor:

        // Once MoveToDoor reports arrival, the keeper idles until the next decision.
        if (player.MoveToDoor())
        
        {

          action = GoalKeeperAction.Wait;

        }

        break;



      case GoalKeeperAction.SideKickBall:

        player.SideKickBall();

        break;



      case GoalKeeperAction.HitEnemy:



        // Unity's bool check on the Transform skips a missing or destroyed enemy.
        if(targetEnemy)
        
        {

          player.MoveToPos(targetEnemy.position);

        }

        

        break;



      case GoalKeeperAction.Ready:

        player.Ready();

        break;

    }

  }



  public override void Update()
  
  {

    if (player.IsTimeToDecision())
    
    {

      Decision();      

    }

    

    Action();

  }

}
