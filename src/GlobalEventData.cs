/*
 * Shared event payload objects for goals, car deaths and props, plus boost button state.
 */
using UnityEngine;




public class GlobalEventData

{

  public Goal_Data goalData = new Goal_Data();

  public CarDie_Data_fianl dieData = new CarDie_Data_fianl();

  public GetProp_Data_final propData = new GetProp_Data_final();



  public bool IsBoostBtPressed = false;

  public float playerBoostNum = 0f;

}
