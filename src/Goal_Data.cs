/*
 * Goal event payload: the scoring team, the ball and its position.
 */
using UnityEngine;




public class Goal_Data

{

  public TeamColor scoringTeam;

  public Vector3 ballPos;

  public Transform ball;

}
