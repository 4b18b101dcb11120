// Stand-in for the BezierCurve asset: the curve is a chain of
// cubic Bezier segments through points that the scene builder sets (each point with its handles,
// local to the curve's transform). GetPointAt(t) gives the world point at t in [0, 1] across the
// whole chain.
using System.Collections.Generic;
using UnityEngine;

public class BezierCurve : MonoBehaviour
{
    /// <summary>Points in the curve's local space; handles are offsets from their point.</summary>
    public List<Vector3> points = new List<Vector3>();
    public List<Vector3> handlesIn = new List<Vector3>();
    public List<Vector3> handlesOut = new List<Vector3>();

    /// <summary>Host: appends a point with its handles (offsets; zero handles make straight segments).</summary>
    public void AddPoint(Vector3 local, Vector3 handleIn = default, Vector3 handleOut = default)
    {
        points.Add(local); handlesIn.Add(handleIn); handlesOut.Add(handleOut);
    }

    public Vector3 GetPointAt(float t)
    {
        if (points.Count == 0) return transform.position;
        if (points.Count == 1) return transform.TransformPoint(points[0]);
        int segments = points.Count - 1;
        t = Mathf.Clamp01(t);
        float f = t * segments;
        int i = Mathf.Min((int)f, segments - 1);
        float u = f - i;
        int j = (i + 1) % points.Count;
        Vector3 p0 = points[i], p1 = points[i] + handlesOut[i], p2 = points[j] + handlesIn[j], p3 = points[j];
        float v = 1 - u;
        Vector3 p = v * v * v * p0 + 3 * v * v * u * p1 + 3 * v * u * u * p2 + u * u * u * p3;
        return transform.TransformPoint(p);
    }
}
