using UnityEngine;

public static class Bezier
{
    // Quadratic Bezier: (1-t)^2 a + 2(1-t)t b + t^2 c.
    public static Vector3 Bezier2(Vector3 a, Vector3 b, Vector3 c, float t)
    {
        float u = 1f - t;
        return a * (u * u) + b * (2f * u * t) + c * (t * t);
    }
}
