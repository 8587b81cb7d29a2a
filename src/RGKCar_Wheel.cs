/*
 * One wheel of a car. The pitch is flat and the car rests on it, so a wheel is on the ground; a
 * disabled wheel does not spin.
 */
using UnityEngine;

public class RGKCar_Wheel : MonoBehaviour
{
    public float maxSteeringAngle = 30f;
    public bool onGround = true;
    internal bool isEnableWheel;
    internal float spin;

    public void Reset()
    {
        spin = 0f;
    }
}
