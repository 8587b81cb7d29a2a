using UnityEngine;




public class Goal_Data

{

  public TeamColor door_team;

  public Vector3 ballPos;

  public Transform ball;

}
