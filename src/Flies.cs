/*
 * Keeps a fixed-capacity list of pathFly records packed at the front of the flies array, with
 * flyCount slots in use. Start allocates maxFlies slots once, and AddFly calls it first if needed.
 * AddFly appends to the list. RemoveFly nulls a slot and shifts later entries down so the used
 * slots stay contiguous.
 */
using System;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class Flies : MonoBehaviour
{
	public pathFly[] flies;						//2D path for each of the fly objects (NOTE: we hard limit the number of flies we can have
	public int maxFlies;
	public int flyCount;
	public bool bInit;
	
	public Flies()
	{
	 	maxFlies = 32;
	}
	
	public virtual void Start()
	{
		if( !bInit )
		{
			flies = new pathFly[maxFlies];
			bInit = true;
		}
	}
	
	public virtual int GetLength()
	{
		return flies.Length;
	}
	
	public virtual int GetFlyCount()
	{
		return flyCount;
	}
	
	public virtual void AddFly( EFlyType _flyType, float _startDelay )
	{	
		if( !bInit )
			Start();
		
		pathFly tPathFly = new pathFly();
		tPathFly.SetFly( _flyType, _startDelay );
		
		// When all slots are used, the new fly is dropped without notice.
		if( flyCount < GetLength() )
		{
			flies[flyCount] = tPathFly;
			flyCount++;
		}
	}
	
	public virtual pathFly GetFly( int _i )
	{
		return flies[_i];
	}
	
	public virtual void RemoveFly( int _i )
	{
		if( CheckBoundsOK( _i ))
		{
			flies[_i]= null;
			// ShiftLeft reads the old flyCount, so the decrement must come after it. For example,
			// with 3 flies, removing 1 copies slot 2 into slot 1 and nulls slot 2.
			ShiftLeft(_i);
			flyCount--;
		}
	}
	
	public virtual void ShiftLeft( int _i )
	{
		while( _i < flyCount )
		{
			if( _i < flyCount-1 )
				flies[_i] = flies[_i+1];
			else
				flies[_i] = null;
			
			_i++;
		}
	}
	
	public virtual void StartPath( int _i )
	{
		if( CheckBoundsOK( _i ))
			flies[_i].SetStarted( true );
	}
	
	public virtual void ClearAll()
	{
		for( var i=0; i < maxFlies; i++ )
			flies[i]= null;
		
		flyCount = 0;
	}
	
	public virtual bool CheckBoundsOK( int _i )
	{
		// Since flyCount never exceeds the array length, the flyCount test limits valid indices to
		// 0 through flyCount-1.
		return ( _i >= 0 && _i <= flies.Length && _i < flyCount);
	}
	
	public virtual void OnDestroy()
	{
		if( flies != null )
		{
			for( var i=0; i < flyCount; i++ )
			{
				if( flies[i].fly != null )
				{
		      		if( DebugMode.DEBUG)
						  Debug.LogWarning("Hey Dont Destroy Me! - Is this needed?");
					// Deactivates any fly objects still attached when this component is destroyed.
					flies[i].fly.SetActiveRecursively(false);
				}
			}
		}
	}
	
}
