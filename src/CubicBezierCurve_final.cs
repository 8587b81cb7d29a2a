/*
 * A cubic Bezier curve on the ground plane through control points p0 to p3; t = 0 gives p0 and
 * t = 1 gives p3.
 */
using UnityEngine;

public class CubicBezierCurve_final
{
    public Vector2 p0;
    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;

    public void Interpolate(float t, out Vector2 result)
    {
        float u = 1f - t;
        result = p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
    }
}
