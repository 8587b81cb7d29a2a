/*
 * Drives the player's car from the on-screen stick: pushing it drives towards its side, pulling it
 * back reverses. While the stick is untouched the input axes drive, as for RGKCar_C2_Human.
 */
using UnityEngine;

[RequireComponent(typeof(RGKCar_Engine))]
public class JoysticCarController : CarBase
{
    internal JoystickController_final joystic;

    protected override void DoUpdate()
    {
        if (joystic != null && joystic.isPressed)
        {
            Vector2 axis = joystic.axis;
            throttleInput = axis.y < 0f ? axis.y : axis.magnitude;
            steerInput = axis.x;
        }
        else
        {
            throttleInput = Input.GetAxisRaw("Vertical");
            steerInput = Input.GetAxisRaw("Horizontal");
        }
        if (TutorialManager.isInTut && throttleInput > 0.5f)
        {
            Singleton<TutorialManager>.Instance.FinishedMoveJoystic();
        }
        base.DoUpdate();
    }
}
