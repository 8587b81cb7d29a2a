/*
 * Spins up to three Rotation components at a rate tied to the engine's speed in km/h, each with
 * its own top rate; any missing Rotation or engine is skipped.
 */
using UnityEngine;

public class CarGearRotation_final : MonoBehaviour {

    public Rotation rotation1;
    public Rotation rotation2;
    public Rotation rotation3;
    public float maxAngularSpeed1 = 720f;
    public float maxAngularSpeed2 = 720f;
    public float maxAngularSpeed3 = 720f;
    private RGKCar_Engine engine;

	void Start () {
        engine = GetComponent<RGKCar_Engine>();
	}
	
	void Update () {
	    if(rotation1 && engine)
        {
            // Lerp clamps speed/100, so 50 km/h gives 360 of 720 and any speed from 100 up gives
            // the full rate.
            rotation1.rotateSpeed = Mathf.Lerp(0f, maxAngularSpeed1, engine.SpeedAsKM / 100f);
        }
        if(rotation2 && engine)
        {
            rotation2.rotateSpeed = Mathf.Lerp(0f, maxAngularSpeed2, engine.SpeedAsKM / 100f);
        }
        if(rotation3 && engine)
        {
            rotation3.rotateSpeed = Mathf.Lerp(0f, maxAngularSpeed3, engine.SpeedAsKM / 100f);
        }
	}
}
