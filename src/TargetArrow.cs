/*
 * The arrow over the target the camera looks at; placing it on the screen is drawing, so Show only
 * shows it.
 */
using UnityEngine;

public class TargetArrow : MonoBehaviour
{
    public void Show(Transform t, float offset)
    {
        SetVisible(true);
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActiveRecursively(visible);
    }
}
