/*
 * Sets one local coordinate of a transform and keeps the other two.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static void SetLocalPositionY(this Transform t, float y)
    {
        Vector3 pos = t.localPosition;
        pos.y = y;
        t.localPosition = pos;
    }

    public static void SetLocalEulerY(this Transform t, float y)
    {
        Vector3 euler = t.localEulerAngles;
        euler.y = y;
        t.localEulerAngles = euler;
    }
}
