using System;

[Serializable]
public class pathFly 
{
	//2D path for a fly
	public UnityEngine.GameObject fly;					//fly
	public EFlyType flyType;
	
	//formation timing;
	public float startDelay;
	public float startDelayTimer;
	public bool hasStarted;
	
	//Fly timing
	public int currentPosition;
	/// <summary>
	/// Holds the Lerp parameter between the current point and the next; it runs from 0 until it
	/// reaches currentPositionDuration.
	/// </summary>
	public float currentPositionTimer;	   				//start at zero	
	public float currentPositionDuration; 			 	//change this value to change the speed between two flight points
	/// <summary>
	/// Set to one over the distance between the two points, so the timer rises slower on long
	/// segments and each unit of distance takes about the same time.
	/// </summary>
	public float currentPositionSpeed;
	public bool isFinished;
	public float pauseTimer;
	
	//constructor
	public pathFly()
	{
		currentPositionDuration = 1.0f;
		currentPositionSpeed = 1.0f;
	}
	
	public virtual void SetFly( EFlyType _flyType, float _startDelay )
	{
		flyType  = _flyType;
		startDelay = _startDelay;
	}
	
	public virtual float GetStartDelay()
	{
		return startDelay;
	}
	
	public virtual void SetStartDelay( float _delay )
	{
		startDelay = _delay;
	}
	
	public virtual void SetStarted( bool _started )
	{
		hasStarted = _started;
		
		//reset the trail
		if( hasStarted && fly != null )
			fly.SendMessage( "InitTrail", UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual bool isStarted()
	{
		return hasStarted;
	}
}
