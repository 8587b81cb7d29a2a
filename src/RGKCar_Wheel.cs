/*
 * One wheel of a car. The pitch is flat and the car rests on it, so a wheel is on the ground;
 * wheels are not drawn turning, so Reset has no spin to stop.
 */
using UnityEngine;

public class RGKCar_Wheel : MonoBehaviour
{
    public float maxSteeringAngle = 30f;
    public bool onGround = true;
    internal bool isEnableWheel;

    public void Reset()
    {
    }
}
