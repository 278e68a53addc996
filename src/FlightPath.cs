using System;
using System.Collections.Generic;

using UnityEngine;
using UnityScript.Lang;

//Class that stores the formation and path variables
[Serializable]
public class flypoint
{ 
	
	public Vector3 location;
	public float timeAtLocation;
	
	public flypoint()
	{
		location = new Vector3(0.0f,0.0f,0.0f);
	}
	
	public virtual void setPoint( Vector3 _position, float _timeAtLocation )
	{
		location = _position;
		timeAtLocation = _timeAtLocation;
	}
	
	public virtual Vector3 getPoint()
	{
		return location;
	}
	
	public virtual float getTimeAtLocation()
	{
		return timeAtLocation;
	}
	
	public virtual void clearPoint()
	{
		location = new Vector3(0.0f,0.0f,0.0f);
	  	timeAtLocation = 0.0f;
	}
}



[Serializable]
public class FlightPath : MonoBehaviour
{
	/// <summary>
	/// Only entries 0..pointCount-1 are filled. The rest stay null.
	/// </summary>
	public flypoint[] points; 		//2D array where we can store XY and timing information
	public int maxPoints;			//max points we can have in the array
	public int pointCount;			//count of how many points are currently used
	public float maxDistBetweenPoints;
	public bool canDraw;			//should the path be drawn on screen only used in the editor scene
	public bool bInit;
	//textures
	public Texture aTexture;		//texture used when dragging a point on the FlightPath object applies to Edit and maybe Play mode
	public Texture bTexture;		//texture used when dragging the base point.
	public LevelEditor levelEdit;	//reference to the level editor
	//Bezier
	public float interpScale;
	public float minSqr;
	public float maxSqr;
	
	public FlightPath()
	{
		maxPoints = 1024;
		maxDistBetweenPoints = 0.2f;
		
		//Bezier
		 interpScale = 0.33f;  
		 minSqr = 1.0f;
		 maxSqr = 1000.0f;
	}
	

    #region AddPoint

    public virtual void Start()
	{
		if( !bInit )
		{
			// Allocated lazily, so a serialized maxPoints is taken into account.
			points = new flypoint[maxPoints];
			bInit = true;
		}
	}
	
	public virtual void SetShowDrawPath( bool _showdrawpath )
	{
		canDraw = _showdrawpath;
	}
	
	public virtual bool GetShowDrawPath()
	{
		return canDraw;
	}
	
	public virtual void ToggleDrawPath()
	{
		canDraw = !canDraw;
	}
	
	public virtual void AddPoint( Vector3 _point, float _timeAtLocation )
	{
		if( !bInit )
			Start();
		
		flypoint tFlyPoint = new flypoint();
		tFlyPoint.setPoint( _point, _timeAtLocation );
		
		// Points after the array is full are ignored without any error.
		if( pointCount < points.Length )
		{
			points[pointCount] = tFlyPoint;
			pointCount++;
		}
	}
	
	public virtual void FindAndUpdatePoint( Vector3 _location, float _time, bool _updateLocation )
	{
		// Returns 0 when the path is empty; GetPoint and UpdatePoint then leave the path alone.
		var _index = FindClosestPoint( _location );
		
		// When _updateLocation is false only the time changes, and the point keeps its current
		// location.
		if( !_updateLocation )
			UpdatePoint( _index, GetPoint( _index ) , _time  );
		else
			UpdatePoint( _index, _location, _time );
		
		//have we moved a point
		if( _updateLocation )
		 	DragPoints( _index);
	}
	
	public virtual void UpdatePointPosition( int _index, Vector3 _pos )
	{
		points[_index].location = _pos;
	} 
	
	/// <summary>
	/// Pulls the neighbours of a moved point along the path so that no gap is longer than
	/// maxDistBetweenPoints. It works outward from the central point in both directions.
	/// </summary>
	public virtual void DragPoints( int _centralPoint ) 
	{
		
		float _dist = 0.0f;
		float _diffDist = 0.0f;
		Vector3 _offset;
		
		if( _centralPoint > 0 )//lower boundary
        {

			var _index = _centralPoint-1;

			// Stops before index 0, so the first point is never pulled toward its neighbour.
			while( _index > 0 )
			{	
				
				//work out if distance is exceeded
				_dist = Vector3.Distance(points[_index].location, points[_index+1].location);
				
	            if (_dist > maxDistBetweenPoints)
	            {
					_diffDist = _dist - maxDistBetweenPoints;
		
					_offset = points[_index].location - points[_index+1].location;
				
					//clamp vector magnitude so its equal to the exceeded
					_offset = Vector3.ClampMagnitude(_offset, _diffDist);
				
					// The offset points away from the neighbour, so taking it off closes the gap.
					points[_index].location = points[_index].location  - _offset;
	            }
				_index--;
			}
        }
		
		if( _centralPoint < pointCount-1 )
		{	
			var _index = _centralPoint+1;
		
			while(_index < pointCount)
			{	
				//work out if distance is exceeded
				_dist = Vector3.Distance(points[_index].location, points[_index-1].location);
				
	            if (_dist > maxDistBetweenPoints)
	            {
					_diffDist = _dist - maxDistBetweenPoints;
		
					_offset = points[_index].location - points[_index-1].location;
				
					//clamp vector magnitude so its equal to the exceeded
					_offset = Vector3.ClampMagnitude(_offset, _diffDist);
				
					points[_index].location = points[_index].location - _offset;
	            }
				_index++;
			}
		}
	}
	
    #endregion
	
    #region UpdatePoint
	
	public virtual void UpdatePoint( int _i, Vector3 _point, float _timeAtLocation ) 
	{
		if( CheckBoundsOK( _i ) )
			points[_i].setPoint( _point, _timeAtLocation );
	}
		
    #endregion
	
	
	//Number of points, and getter.
    #region Get Methods
	

	public virtual flypoint GetPointEx( int _i )
	{
		if(  CheckBoundsOK( _i ) )
			return points[_i];
		else
			return null;
	}
	
	public virtual Vector3 GetPoint( int _i )
	{
		if( CheckBoundsOK( _i ) )
			return points[_i].location;
		else
			return Vector3.zero;
	}
	
	public virtual int GetNumPoints()
	{
		return pointCount;
	}
	
	public virtual float GetPointTime(int _i)
	{
		if( CheckBoundsOK( _i ) )
			return points[_i].timeAtLocation;
		else
			return 0.0f;
	}
	
    #endregion
    
    
    #region Delete and Set all Methods
	
	public virtual void DeletePoint( int _i )
	{
		if( CheckBoundsOK( _i ) )
		{
			points[_i]= null;
			ShiftLeft(_i);
			pointCount--;
		}
	}
	
	public virtual void ShiftLeft( int _i )
	{
		while( _i < pointCount )
		{
			if( _i < pointCount-1 )
				points[_i] = points[_i+1];
			else
				points[_i] = null;
			
			_i++;
		}
	}
	
	public virtual bool CheckBoundsOK( int _i )
	{
		return ( _i >= 0 && _i <= points.Length && _i < pointCount);
	}
	
	
	public virtual void ClearAll()
	{
		for( var i=0; i < maxPoints; i++ )
			points[i]= null;
		
		pointCount = 0;
	}
	
	public virtual void SetAllDelayTimes( float _time )
	{
		//update all times
		for( var i = 0; i < pointCount; i ++ )
		{
			// Points with no delay stay at zero; only the points that already pause get the new
			// time.
			if( points[i].timeAtLocation <= 0 )
				continue;
			
			points[i].timeAtLocation = _time;
		}
	}
	
	#endregion
	
	#region Sort Path
	
	public virtual int GetLength()
	{
		return pointCount;
	}
		
	public virtual int FindClosestPoint( Vector3 _location )
	{
		// Starting distance; a point further away than this is never selected.
		float _dist = 1000000.0f;
		var _index = 0;
		
		for( var i = 0; i < pointCount; i++ )
		{
			var _tdist = Vector3.Distance( points[i].location, _location );
			
			if( _tdist < _dist  )
			{	
				_dist = _tdist;
				_index = i;
			}
		}
		return _index;
	}
	
	public virtual void SmoothPath()
	{
		//create a new array
	
		var _nAlloc = 1;
		
		// With _nAlloc at 1 every point is copied into pSet.
		var _numNewPoints = pointCount /_nAlloc;
		

		Vector3[] pSet  = new Vector3[_numNewPoints];
		
		for( var i = 0; i < pSet.Length; i ++)
			pSet[i] =  new Vector3(0.0f, 0.0f, 0.0f);
		
		//DEBUG...................
		if( DebugMode.DEBUG && pSet.Length > 0)
			print( pSet[0]);
		
		if( DebugMode.DEBUG && pSet.Length > 1)
			print( pSet[1]);
		
		var j = 0;
		
		for(var i = 0; i < pointCount; i+=_nAlloc )
		{
			if( j >= pSet.Length)
				break;
			
			if( DebugMode.DEBUG)
				print( "i=: " + i);
			
			pSet[j] = points[i].location;
			j++;
		} 
		
		BezierPath bp = new BezierPath();
		bp.SamplePoints(new List<Vector3>(pSet), minSqr, maxSqr, interpScale);
		
		//get the new list
		List<Vector3> _newPoints = bp.GetDrawingPoints2();
		
		//reverse the points
		_newPoints.Reverse();
		
		// Replaces the whole path, and every new point gets zero delay.
		ClearAll();
		
		for( var i = 0; i < _newPoints.Count; i++ )
		{
			AddPoint( _newPoints[i], 0.0f );
		}
        
		
	}
	
	#endregion
    
}
