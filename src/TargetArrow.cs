/*
 * The arrow over the target the camera looks at.
 */
using UnityEngine;

public class TargetArrow : MonoBehaviour
{
    internal Transform target;
    internal float offsetY;

    public void Show(Transform t, float offset)
    {
        target = t;
        offsetY = offset;
        SetVisible(true);
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActiveRecursively(visible);
    }
}
