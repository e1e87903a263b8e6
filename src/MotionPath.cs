/*
 * Finds positions along the path by fraction of its world-space length. Rebuild adds up the
 * distances between transformed control points, and both lookups call it lazily while IsRebuild is
 * false. Lengths are measured in world space, so after the transform moves or scales, clear
 * IsRebuild or call Rebuild.
 */
using UnityEngine;

// A path of straight segments through control points given local to this transform.
public class MotionPath : MonoBehaviour
{
    public Vector3[] controlPoints;
    public int[] stageindex;
    public bool IsRebuild;
    private float[] m_Lengths;                                                  //world length up to each point

    public void Rebuild()
    {
        m_Lengths = new float[controlPoints.Length];
        for (int i = 1; i < controlPoints.Length; i++)
        {
            m_Lengths[i] = m_Lengths[i - 1] + Vector3.Distance(transform.TransformPoint(controlPoints[i - 1]), transform.TransformPoint(controlPoints[i]));
        }
        IsRebuild = true;
    }

    public float GetNormalizedUV(int index)
    {
        if (!IsRebuild)
        {
            Rebuild();
        }
        // Fraction of the total length reached at control point index; for example, segments of 3
        // and 1 give 0, 0.75 and 1 for points 0, 1 and 2.
        return m_Lengths[index] / m_Lengths[m_Lengths.Length - 1];
    }

    public float GetNormalizedUVTruck(int index)
    {
        return GetNormalizedUV(index);
    }

    public Vector3 PointOnNormalizedPath(float t)
    {
        if (!IsRebuild)
        {
            Rebuild();
        }
        // Clamping keeps t outside 0..1 on the end points. The path needs at least two control
        // points, because the search starts at i = 1.
        float length = Mathf.Clamp01(t) * m_Lengths[m_Lengths.Length - 1];
        int i = 1;
        // Stops at the first point whose running length reaches the target, or at the last point.
        // For example, lengths 0, 3, 4 and t 0.5 give a target of 2 and i = 1, so f = 2/3 of the
        // way from point 0 to point 1.
        while (i < m_Lengths.Length - 1 && m_Lengths[i] < length)
        {
            i++;
        }
        float segment = m_Lengths[i] - m_Lengths[i - 1];
        // A zero-length segment, from two equal points, gives its start point.
        float f = segment > 0f ? (length - m_Lengths[i - 1]) / segment : 0f;
        return Vector3.Lerp(transform.TransformPoint(controlPoints[i - 1]), transform.TransformPoint(controlPoints[i]), f);
    }
}
