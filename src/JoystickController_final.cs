/*
 * The on-screen stick. Pressing and dragging moves the knob up to radius from the centre; the
 * axes read the knob's offset in -1..1, and releasing the stick centres it.
 */
using UnityEngine;

public class JoystickController_final : MonoBehaviour
{
    public float radius = 100f;
    internal bool isPressed;
    internal Vector2 axis;
    private Vector2 offset;

    void OnPress(bool pressed)
    {
        isPressed = pressed;
        if (!pressed)
        {
            offset = axis = Vector2.zero;
        }
    }

    void OnDrag(Vector2 delta)
    {
        offset += delta;
        if (offset.magnitude > radius)
        {
            offset = offset.normalized * radius;
        }
        axis = offset / radius;
    }

    public void SetVisible(bool visible)
    {
        if (!visible)
        {
            OnPress(false);
        }
        gameObject.SetActiveRecursively(visible);
    }
}
