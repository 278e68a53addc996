using System;

using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class Formation : MonoBehaviour
{
	//spline path for the formation
	public FlightPath flightPath;	//2D path for the flight path
	public Flies flies;

	//Templates
	public FlightPath tPath;
	public Flies tFlies;
	
	//variables for formation speed
	public float squadronSpeed;		//speed of an individual object in a fly squadron between points in the path		
	public float flightSpeed;		//speed accross the desired path - this can be changed by timing to delay them, we can have up to 3 objects.
	public float flightSpeedDuration;
	public float flightSpeedTimer;
	public float gameSpeed;
	
	public float currentDelayDuration;		//duration that a fly in a squadron is delayed before it starts flying
	public float currentDelayTimer;
	
	public int currentFly;			//the current fly in the square thats flying 0 is the start
	public bool bInit;				//should formation run process code
	public bool bIsFinished;		//is formation finished
	public float pointTimer;		//how long to delay formation before doing the next point
	public float pointDuration;		
	public bool canProcess;			//toggle process on or off so we can use it for previewing	
	
	public GameObject normalFly;
	public AIDirector ai;
	
	public bool bInitProcess;
	
	//angle tweak for the fly angles
	public float angleTweak;
	
	public bool tutorialMode;
	
	private GameControl gc;
	
	public Formation()
	{
		squadronSpeed = 1.0f;		
		flightSpeed = 1.0f;		
		flightSpeedDuration = 1.0f;
		gameSpeed = 1.0f;
		angleTweak = 90.0f;
	}
	
	
	public virtual void Awake()
	{
		//get a reference to the ai director
		ai = GameObject.Find("AIDirector").GetComponent("AIDirector") as AIDirector;
		gc = GameObject.Find("GameControl").GetComponent("GameControl") as GameControl;
		
		//Copy templates instead
		flightPath = (FlightPath)Instantiate( tPath, Vector3.zero, Quaternion.identity );
		flies = (Flies)Instantiate( tFlies, Vector3.zero, Quaternion.identity );
	}
	
	#region Editor Methods
	
	public virtual int FindClosestPoint( Vector3 _pos)
	{
		return flightPath.FindClosestPoint( _pos );
	}
	
	public virtual float GetPointDelayTime(int _point)
	{
		// GetPointEx returns null for an index outside the range, which would throw here.
		return flightPath.GetPointEx( _point ).timeAtLocation;
	}
	public virtual void SetPointDelayTime(int _point, float _delay)
	{
		flightPath.GetPointEx( _point ).timeAtLocation = _delay;
	}
	
	public virtual void SetSquadronSpeed( float _speed )
	{
		squadronSpeed = _speed;
	}
	
	public virtual float GetSquadronSpeed()
	{
		return squadronSpeed;
	}
	
	public virtual void SetGameSpeed(float _speed)
	{
		gameSpeed = _speed;
	}
	
	#endregion
	
	
	public virtual void ToggleProcess()
	{
		canProcess = !canProcess;
		
		//re-initialise when we start the process
		if( canProcess )
		{
			InitProcess();	
		}
	}
	
	public virtual void SetProcess( object _process )
	{
		canProcess = RuntimeServices.UnboxBoolean( _process);
		
		if( canProcess )
		{	
		}
	}
		
	public virtual void InitProcess()
	{
		// Sets up every fly in the list: spawns its object through the AI director and sets the
		// speed for its first segment.
		
		
		for( var i = 0; i < flies.GetFlyCount(); i++ )
		{
			pathFly _flyPath =  flies.GetFly( i );

			//init the formation fly aswell
			 _flyPath.fly = ai.Spawn(_flyPath.flyType);
			
			//work out the initial time point movement
			_flyPath.currentPositionSpeed =  1.0f/ Vector3.Distance( flightPath.GetPoint(_flyPath.currentPosition), flightPath.GetPoint(_flyPath.currentPosition+1)  );
			
			// Spawn gives no fly for a type with no prefab.
			if( tutorialMode && _flyPath.fly != null )
			   _flyPath.fly.SendMessage("EnableTutorialMode"); 
		}
		
		
	}
	
	public virtual void InitFormation()
	{
		//if we have some flies to release init the path
		if( flies.GetFlyCount() > 0 )
		{
			currentFly = 0;
			// The first fly waits for its own startDelay before the formation releases it.
			currentDelayDuration = flies.GetFly( currentFly ).startDelay;
			currentDelayTimer = 0.0f;
			bIsFinished = false;
		}
	}
	
	public virtual void ResetFormation()
	{
		// Puts every fly back at the start of the path and hands back its spawned object, so the
		// next Process call spawns new ones.
		
		bInitProcess = false;
	 	bInit=false;
		
		for( var i = 0; i < flies.GetFlyCount(); i++ )
		{
			pathFly _flyPath =  flies.GetFly( i );
			
			_flyPath.currentPosition = 0;
			_flyPath.hasStarted = false;
			_flyPath.currentPositionTimer = 0.0f;
			_flyPath.isFinished = false;
			
			if( _flyPath.fly != null )
			{
				 if( DebugMode.DEBUG)
					Debug.LogWarning("Resetting fly in ResetFormation");
				 if( DebugMode.DEBUG)
					Debug.LogWarning("FlyPos" + _flyPath.fly.transform.position );
				 
			 	//just dump it for now, if fly hasnt exited back into the base it will despawn -
				//this is still a bug, to get flies back into the base.
			    if( _flyPath.fly.transform.position.x > -20.0f 
					&& _flyPath.fly.transform.position.x < 20.0f
					&& (_flyPath.fly.GetComponent(typeof(FlyControl))as FlyControl).IsActive()
					&& (_flyPath.fly.GetComponent(typeof(FlyControl))as FlyControl).isCapturedByTongue() == false 
					)
				{
					
					if( DebugMode.DEBUG)
						Debug.Log("Fly not finished! : " + _flyPath.fly.name );
					
			 		if( DebugMode.DEBUG)
						Debug.LogWarning("Fly not finished POSITION : " + _flyPath.fly.transform.position );
					
				} 
				
				// Deactivates only objects that are still active, then lets go of the reference so
				// the object is not touched again.
				if( (_flyPath.fly.GetComponent(typeof(FlyControl))as FlyControl).IsActive() )
					_flyPath.fly.SendMessage("SetActive", false);
				
				_flyPath.fly = null;
			}
		}
	} 
	
	
	public virtual void EnableTutorialMode()
	{
		tutorialMode = true;
	}
	
	public virtual void SetAllDelayTimes( float _time )
	{
       flightPath.SetAllDelayTimes( _time );
	}
	

	public virtual bool isFinished()
	{
		
		// - this doesnt handle the pausing too well...
		var _isFinished = true;
		// Returns true when the list is empty, and this also stops processing.
		for( var i = 0; i < flies.GetFlyCount(); i++ )
		{
			if( flies.GetFly( i ).isFinished == false )
				_isFinished = false;
		}
		
		// Clearing bInit makes the next Process run InitFormation again.
		if( _isFinished )
		{
			canProcess = false;
			bInit = false;
		}
		
		return _isFinished;
	}
	
	
	public virtual void ShowDrawPath( bool _show )
	{
		flightPath.SetShowDrawPath( _show );
	}
	
	public virtual bool GetShowDrawPath()
	{
		return flightPath.GetShowDrawPath();
	}
	
	public virtual void ToggleDrawPath()
	{
		flightPath.ToggleDrawPath();
	}
	
	
	/// <summary>
	/// Releases the flies one at a time. Each one waits for its own delay, counted from the release
	/// of the previous one, and after that all started flies are moved.
	/// </summary>
	public virtual void Process()
	{	
		if( flies.GetFlyCount() > 0  )
		{
			//init the formation if its the first time
			if( !bInit )
			{	
				InitFormation();
				bInit = true;
			}
			
			//Init the process , should only be called once!
			if( !bInitProcess )
			{	
				// InitProcess spawns every fly at once. The flies then wait until StartPath moves
				// them.
				InitProcess();
				bInitProcess = true;
			}
		
			if( !bIsFinished )
			{	
				currentDelayTimer += Time.deltaTime;
				
				// The timer only counts up while unreleased flies remain; bIsFinished marks that
				// all of them have been released.
				if( currentDelayTimer > currentDelayDuration )
				{			
					//unlock the first fly
					flies.StartPath(currentFly);

					//increment to the next fly and get its delay.
					currentFly ++; //increment to the next fly
					
					if( currentFly < flies.GetFlyCount() )
					{
						currentDelayDuration = flies.GetFly( currentFly ).startDelay;
						currentDelayTimer = 0.0f;				
					}
					else
					{
						bIsFinished = true;
					}
				}
			}
			
			//process all of the flies
			ProcessActiveFlies();
		}				  
	}
	
	public virtual void ProcessActiveFlies()
	{
		
		//for each of the flys that are active
		for( var i = 0; i < flies.GetFlyCount(); i++ )
		{
			// A captured or finished fly has a null fly and is skipped. It stays in the list so
			// that isFinished can still see it.
			pathFly flyPath = flies.flies[i];
			FlyControl tFlyCtrl;
			
			if( flyPath.fly != null )
			{
				bool bHit = false;
				
				tFlyCtrl = flyPath.fly.GetComponent(typeof(FlyControl)) as FlyControl;
				
				//lock the fly position to the tongue here so we can call the fly stop movement off tongue controller
				if( tFlyCtrl.isCapturedByTongue() && flyPath.isFinished == false)
				{	//set the fly to be not finished
					bHit = true;
					flyPath.isFinished = true;
				    ResetFly( flyPath, true );	
				}
						
			 	//if its started the movement, we are moving it.
				if( flyPath.hasStarted && !flyPath.isFinished && !bHit)
				{			
					//move the fly and update its direction
					flyPath.currentPositionTimer += Time.deltaTime * flyPath.currentPositionSpeed * tFlyCtrl.baseSpeed;
					
 					// Reaching the last point counts as a miss and the fly leaves the path.
 					if( flyPath.currentPosition < flightPath.GetLength()-1  )
					{	
						UpdateFacingDirection( flyPath, tFlyCtrl );
						flyPath.fly.transform.position = Vector3.Lerp(flightPath.GetPoint(flyPath.currentPosition), flightPath.GetPoint(flyPath.currentPosition+1), flyPath.currentPositionTimer);
					}
					else
					{	
						gc.IncrementBugsMissed( flyPath.fly.name, flyPath.fly.transform.position);
						ResetFly( flyPath, false );	
					}
					
			
			        // When ResetFly has run above, this check sees the timer it has already reset.
			        if( flyPath.currentPositionTimer >= flyPath.currentPositionDuration )
					{
						flyPath.currentPositionTimer = 0.0f;
						flyPath.pauseTimer = 0.0f;
						
						//increment it to the next position :D
						flyPath.currentPosition = flyPath.currentPosition+1;
						
						// Speed is only recalculated while a next segment exists, so there is no
						// division by a zero-length segment past the end.
						if( flyPath.currentPosition < flightPath.GetLength()-1  )
							flyPath.currentPositionSpeed =  1.0f/ Vector3.Distance( flightPath.GetPoint(flyPath.currentPosition), flightPath.GetPoint(flyPath.currentPosition+1)  );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Compares the x of the next point with the current one: when the fly is moving left it gets
	/// false.
	/// </summary>
	public virtual void UpdateFacingDirection( pathFly _fly,  FlyControl _flyCtrl )
	{
		if( (flightPath.GetPoint( _fly.currentPosition ) - flightPath.GetPoint( _fly.currentPosition+1 )).x > 0 )
			_flyCtrl.setDirection(false);
		else
			_flyCtrl.setDirection(true);
	}
	
	public virtual void ResetFly( pathFly _fly, bool _captured )
	{
		//captured need to lock on the tongue position
		if( !_captured )
		{ 
			//force the fly off the screen if its not captured.
			if( _fly.fly.transform.position.x > 20.0f )
			{
				float tXPos;
				Vector3 tVector3Pos;
				
				 tXPos = _fly.fly.transform.position.x +5.0f;
				 tVector3Pos = _fly.fly.transform.position;
				 tVector3Pos.x = tXPos;
				 _fly.fly.transform.position = tVector3Pos;
			}
			else if( _fly.fly.transform.position.x < -20.0f )
			{
				float tXPos;
				Vector3 tVector3Pos;
				
				 tXPos = _fly.fly.transform.position.x -5.0f;
				 tVector3Pos = _fly.fly.transform.position;
				 tVector3Pos.x = tXPos;
				 _fly.fly.transform.position = tVector3Pos;
			}
			
			_fly.fly.SendMessage("FadeOut");
		}
			
		//just set the fly to the starting position :D - otherwise it'll just hang around	
		_fly.isFinished = true;
		_fly.currentPosition = 0;
		_fly.hasStarted = false;
		_fly.currentPositionTimer = 0.0f;
		// The object is left to fade or to the tongue; this path entry does not touch it again.
		_fly.fly = null;
	}
	
	#region Movement and Data Methods
		
	public virtual FlightPath GetPath()
	{
		return flightPath;
	}
	
	public virtual Flies GetFlies()
	{
		return flies;
	}
	
	public virtual int GetNumFlies()
	{
		return flies.GetFlyCount();
	}

	public virtual float GetSpeed()
	{
		return flightSpeed;
	}
	
	public virtual void SetSpeed( float _speed )
	{
		flightSpeed = _speed;
	}
	
	public virtual void AddPoint( Vector3 _point, float _posDelay )
	{
		flightPath.AddPoint( _point, _posDelay );
	}
	
	public virtual void AddPath( FlightPath _flightPath )
	{
		if( flightPath != null )
		{
			// Destroys the copy made in Awake, and the path passed in becomes owned by this
			// formation.
			Destroy( flightPath.gameObject );
			flightPath = null;
		}
		flightPath = _flightPath;
	}
	
	public virtual void UpdatePointPosition(int _index, Vector3 _pos)
	{
		flightPath.UpdatePointPosition( _index, _pos );
	}
	
	public virtual void UpdatePosition( Vector3 _point )
	{
		flightPath.FindAndUpdatePoint( _point, 0.0f, true );
	}
	
	public virtual void AddTimeToPoint(Vector3 _location, float _time)
	{
		flightPath.FindAndUpdatePoint( _location, _time, false );
	}
	
	public virtual void ClearPath()
	{
		flightPath.ClearAll();
	}
	
	public virtual void ClearAll()
	{
		flightPath.ClearAll();
		flies.ClearAll();
	}
	
	public virtual void AddFly( EFlyType _type, float _delay )
	{
		flies.AddFly(_type, _delay);
	}
	
	public virtual void RemoveFly( int _i )
	{
		flies.RemoveFly( _i );
	}
	
	public virtual int GetNumPoints()
	{
		return flightPath.GetLength();
	}
	
	public virtual void OnDestroy()
	{
		if( flightPath != null )
		{
			Destroy( flightPath.gameObject );
		}
		
		if( flies != null )
			Destroy( flies.gameObject );
	}
	#endregion
	
	
	public virtual void SmoothPath()
	{
		flightPath.SmoothPath();
	}
}
