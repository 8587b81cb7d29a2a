/*
 * Sets the Rotation spin from engine speed, scaled from 0 at 0 km/h to maxAngularSpeed at 100
 * km/h. For example, 50 km/h gives 360; Lerp clamps anything faster to the maximum.
 */
using UnityEngine;

public class SetSpeed : MonoBehaviour {
	
	public Rotation rotation;
	public float maxAngularSpeed = 720;
	
	RGKCar_Engine engine;
	void Start () {
		engine = GetComponent<RGKCar_Engine>();
	}
	
	void Update () {
		if (rotation && engine)
		{
			rotation.rotateSpeed = Mathf.Lerp(0, maxAngularSpeed, engine.SpeedAsKM/100);	
		}
	}
}
