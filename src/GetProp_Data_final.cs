/*
 * Event payload holding a car and the type of prop tied to the event.
 */
using UnityEngine;




public class GetProp_Data_final

{

  public CarBase car;

  public PropType propType;

}
