// Stand-in for a Bezier path library's BezierPath: thins drawn points and fits a smooth piecewise-cubic Bezier through them.
using System.Collections.Generic;
using UnityEngine;

public class BezierPath
{
	const int SEGMENTS_PER_CURVE = 10;

	// Curve i runs through controlPoints[3i .. 3i+3]; with fewer than two samples it holds just the samples.
	List<Vector3> controlPoints = new List<Vector3>();

	// Drops points closer than sqrt(minSqrDistance) to the last kept one, splits gaps longer than sqrt(maxSqrDistance),
	// then sets each curve's inner control points along Catmull-Rom tangents times scale (1/3 gives Catmull-Rom).
	public void SamplePoints(List<Vector3> sourcePoints, float minSqrDistance, float maxSqrDistance, float scale)
	{
		List<Vector3> samples = new List<Vector3>();
		foreach (Vector3 p in sourcePoints)
		{
			if (samples.Count == 0)
			{
				samples.Add(p);
				continue;
			}
			Vector3 last = samples[samples.Count - 1];
			float sqr = (p - last).sqrMagnitude;
			if (sqr < minSqrDistance)
				continue;
			int parts = (int)Mathf.Ceil(Mathf.Sqrt(sqr / maxSqrDistance));
			for (int k = 1; k <= parts; k++)
				samples.Add(last + (p - last) * ((float)k / parts));
		}
		// The path ends where the drawing ends, even if that point was too close to be kept.
		if (samples.Count > 1)
			samples[samples.Count - 1] = sourcePoints[sourcePoints.Count - 1];

		controlPoints.Clear();
		if (samples.Count < 2)
		{
			controlPoints.AddRange(samples);
			return;
		}
		int n = samples.Count - 1;
		for (int i = 0; i < n; i++)
		{
			Vector3 tangentStart = (samples[i + 1] - samples[i > 0 ? i - 1 : 0]) * 0.5f;
			Vector3 tangentEnd = (samples[i + 1 < n ? i + 2 : n] - samples[i]) * 0.5f;
			controlPoints.Add(samples[i]);
			controlPoints.Add(samples[i] + tangentStart * scale);
			controlPoints.Add(samples[i + 1] - tangentEnd * scale);
		}
		controlPoints.Add(samples[n]);
	}

	// Samples every curve at SEGMENTS_PER_CURVE even steps of t, ending on the last control point.
	public List<Vector3> GetDrawingPoints2()
	{
		List<Vector3> drawingPoints = new List<Vector3>();
		int curves = (controlPoints.Count - 1) / 3;
		if (curves == 0)
		{
			drawingPoints.AddRange(controlPoints);
			return drawingPoints;
		}
		for (int c = 0; c < curves; c++)
			for (int s = 0; s < SEGMENTS_PER_CURVE; s++)
				drawingPoints.Add(CalculateBezierPoint(c, (float)s / SEGMENTS_PER_CURVE));
		drawingPoints.Add(controlPoints[controlPoints.Count - 1]);
		return drawingPoints;
	}

	Vector3 CalculateBezierPoint(int curve, float t)
	{
		Vector3 p0 = controlPoints[curve * 3], p1 = controlPoints[curve * 3 + 1];
		Vector3 p2 = controlPoints[curve * 3 + 2], p3 = controlPoints[curve * 3 + 3];
		float u = 1f - t;
		return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
	}
}
