/*
 * Keeps a list of points and, every frame, passes them through a BezierPath using the
 * squared-distance limits and interpolation scale. It then writes the resulting drawing points
 * into the attached LineRenderer in reverse order. Public methods add, remove, move and count
 * points and swap the line's texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class Main : MonoBehaviour {	
	public Texture2D normalTexture, spiderTexture;
		
	public List<Vector3> points;
	LineRenderer lineRenderer;
	
	public int numDrawingPoints;
	
	private enum Mode {Line, Bezier, BezierInterpolated, BezierReduced};
	
	public BezierPath bezierPath;
	
	public float interpScale = 0.33f;
	public float minSqr = 1;
	public float maxSqr = 1000;
	
	void Start () {
		lineRenderer = GetComponent<LineRenderer>();
		points = new List<Vector3>();
	}
	
	public void SetNormalTexture(){
		lineRenderer.material.mainTexture = normalTexture;
	}

	public void SetSpiderTexture(){
		lineRenderer.material.mainTexture = spiderTexture;
	}
	
	public float tongueScale = 0.01f;
	
	void Update () {
		BezierReduce();
	}
	
	/// <summary>
	/// Calling Start here lets points be added before Unity has run Start, and it also caches the
	/// LineRenderer that SetLinePoints needs.
	/// </summary>
	public void AddPoint(Vector3 _point){
		if(points == null){
			Start ();
		}
		points.Add(_point);
	}
	
	public void RemovePoint(){
		if(points.Count > 0){
			points.RemoveAt(points.Count-1);
		}
	}
		
	public void RemoveAllPoints(){	
		while(points.Count > 0){
			RemovePoint();
		}
	}
	
	public void UpdatePoint(int _index, Vector3 _pos){
		// _index must be within 0..Count-1, or the List indexer throws.
		points[_index] = _pos;
	}
	
	public int GetNumPoints(){
		return points.Count;
	}
	
	void RenderLineSegments()
	{
		SetLinePoints(points);
	}
	
	void BezierReduce()
	{
		// Created on first use so SamplePoints is never called on a null path.
		if(bezierPath==null){
			bezierPath = new BezierPath();
		}
		
		bezierPath.SamplePoints(points, minSqr, maxSqr, interpScale);
		List<Vector3> drawingPoints = bezierPath.GetDrawingPoints2();
		SetLinePoints(drawingPoints);
		numDrawingPoints = drawingPoints.Count;
	}
	
	void SetLinePoints(List<Vector3> drawingPoints)
	{

		lineRenderer.SetVertexCount (drawingPoints.Count);
		
		// Reverses the given list in place, so the renderer's first vertex is the list's last
		// point.
		drawingPoints.Reverse();
		
		for (int i = 0; i < drawingPoints.Count; i++)
			lineRenderer.SetPosition (i, drawingPoints[i]);
		
		numDrawingPoints = drawingPoints.Count;
	}
}
