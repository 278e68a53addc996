using UnityEngine;
using System.Collections;

[System.Serializable]
public class SfxBugCatch : MonoBehaviour {
	/*Object used for flash of white*/
	GameObject starBurst;
	exSprite starBurstSprite;
	public float starBurstFadeRate = 2;
	public float growRate = 1.01f;
	public float starBurstStartAlpha = 0.5f;
	public float burstStartScale = 0.6f;

	/*Object used for fragments*/
	public GameObject starBurstFragment;
	public float numFragments;
	public float startRadius = 3.043311f;	// Starting distance from the center of the object
	public float rotationAdjust;
	float radius;							// Distance from the center
	float startAngle;
	public float angleCorrection = 90;		//Correctionfor the sprite to get things to look right for comment
	public float zOffSet = -6f;					// Z value to start.
	public float startAlpha = 1;	// Starting Alpha Value
	public float endAlpha;			// Alpha at which we stop (typically 0)
	public float fadeOutSpeed = 1f;
	public float lerpValue;			// Used for the lerp between starting and ending alpha over time..	
	float fadeOutTime;		
	public float moveSpeed = 1;

	float angleGap;		// Distance between each shard
	GameObject[] fragmentList;
	public float currentAlpha;
	public bool debug;
	public bool disableFlash;
	public bool disbleFragments;

	public bool canProcess;
	public Vector3[] fragMoveOffsets;	// The direction that the fragments are supposed to move off in.
	public exSprite[] fragSprites;	// The sprites that are attachetd to each fragment object...
	public Transform _transform;
	/// <summary>
	/// Builds the fragments, directions and sprite lookup. Explode calls this on every burst, so
	/// each call instantiates a new set of fragments.
	/// </summary>
	public void PreInit()
	{
		_transform = transform;

		if (!disbleFragments)
		{
			// The last burst's fragments go before a new set is made.
			if (fragmentList != null)
				foreach(GameObject fragment in fragmentList)
					Destroy(fragment);
			fragmentList = new GameObject[(int)numFragments];
		}

		// These arrays are allocated even when fragments are disabled. OnDestroy then iterates
		// fragSprites, which holds only nulls in that case.
		fragMoveOffsets = new Vector3[(int)numFragments];
		fragSprites = new exSprite[(int)numFragments];

		// How much distance between each fragment
		angleGap = 360/numFragments;

		// This shifts the first fragment so the ring starts at 90 minus one gap. With 6 fragments
		// that is 30 degrees past the object's own z rotation.
		float tempCorrectionAngle = 90 - 360/numFragments;

		startAngle = _transform.eulerAngles.z + tempCorrectionAngle;
		float offset = startAngle + rotationAdjust;

		if (!disbleFragments)
		{
			for(int i =0; i < numFragments; i++)
			{
				/*	This is where we instantiate our individual fragments. The "offset" variable directs us
		*  	to the proper location for the sprite. We also have a variable that corrects our angle for the 
		*	rotation of the sprite when it is displayed on the screen.
		*/
				
				fragmentList[i] = (GameObject)Instantiate(starBurstFragment,Vector3.zero,Quaternion.identity);
				// The fragment faces offset + angleCorrection, but it moves along offset alone.
				// angleCorrection only lines the sprite art up with its direction of travel.
				fragmentList[i].transform.eulerAngles = new Vector3(0,0,offset+angleCorrection);

				// Attach the sprites for each fragment object to the array
				fragSprites[i] = (exSprite)fragmentList[i].GetComponent(typeof(exSprite));
				
				/*We adjust our offset value so that we have the direction that the fragment is supposed to move designated
		 		* by this vector. This gets normalized between 0,0,0 and 1,1,1. 
		 	*	IT IS IMPORTANT TO HAVE THE NORMALIZED VECTOR, otherwise the distance that the fragments will 
		 		*	be from the center of the main object will differ based on the different angles we are giving each sprite
		 		*	We use the normalized vector to determine the direction, the circle, to throw our fragments off the length
				*	to throw them is determined by our "moveSpeed" parameter. This gives us an easy way to adjust the size and
				*	number of our fragments while we are inheriting the script.
		 	*/
				fragMoveOffsets[i].x = Mathf.Cos(offset * Mathf.Deg2Rad);
				fragMoveOffsets[i].y = Mathf.Sin(offset * Mathf.Deg2Rad);
				fragMoveOffsets[i].z = 0;
		
				// Normalize them so that each offset has unit length.
				fragMoveOffsets[i].Normalize();
				
				// For each new fragment, assign a new angle and move a set amount of degrees.
				offset += angleGap;
			}
		}

		// This takes the first exSprite found on this object or its children. It is used as the
		// flash sprite, and its object is deactivated when the flash is off.
		starBurstSprite = (exSprite)GetComponentInChildren(typeof(exSprite));
		if (disableFlash)
			starBurstSprite.gameObject.active = false;

		// Just disable all the objects
		Disable();
		if (debug)
			Explode(_transform.position);
	}
	/// <summary>
	/// Resets the fade progress, places each fragment at startRadius from the current center along
	/// its direction, and restores full alpha. The flash sprite gets its start alpha, scale and a z
	/// one unit in front of zOffSet.
	/// </summary>
	public void Init()
	{
		lerpValue = 0;
		radius = startRadius;
		currentAlpha = 1f;
		if (!disbleFragments)
		{
			for(int i = 0; i < fragmentList.Length;i++)
			{
				// Set the proper locations for the star fragments...
				float xOffSet = transform.position.x + ((fragMoveOffsets[i].x * radius));
				
				Vector3 tempPos = fragmentList[i].transform.position;
				tempPos.x = xOffSet;
				fragmentList[i].transform.position = tempPos;
				
				float yOffSet = transform.position.y + (fragMoveOffsets[i].y * radius);
				tempPos = fragmentList[i].transform.position;
				tempPos.y = yOffSet;
				fragmentList[i].transform.position = tempPos;
				
				Color tempColor = fragSprites[i].color;
				tempColor.a = currentAlpha;
				fragSprites[i].color = tempColor;
				
			}
		}

		if (!disableFlash)
		{
			Color flashColor = starBurstSprite.color;
			flashColor.a = starBurstStartAlpha;
			starBurstSprite.color = flashColor;

			starBurstSprite.gameObject.transform.localScale = new Vector3(burstStartScale,burstStartScale,
                                                                          burstStartScale);
			Vector3 burstPos = starBurstSprite.gameObject.transform.position;
			burstPos.z = zOffSet-1;
			starBurstSprite.gameObject.transform.position = burstPos;
		}
	}
	
	/// <summary>
	/// Runs once per frame until canProcess goes false. Disable sets it false once the fragments
	/// fade out, so with fragments disabled the loop never stops on its own.
	/// </summary>
	public IEnumerator UpdateGraphics()
	{
		while(canProcess)
		{
			if (!disableFlash)
				UpdateStarBurst();
			
			if (!disbleFragments)
				UpdateFragments();
			
			yield return null;
		}
	}
	public void Explode(Vector3 _pos)
	{
		//This is just the method to start the whole process. 
		PreInit();
		// The effect is moved to the hit point and then 2 units further along negative z, before
		// Init positions the fragments around it.
		_transform.position = _pos;
		Vector3 tempPos = _transform.position;
		tempPos.z = _transform.position.z - 2;
		_transform.position = tempPos;
		Init();
		canProcess = true;
		StartCoroutine(UpdateGraphics());
	}
	
	
	//Update these method to fade out the starburst object
	public void UpdateStarBurst()
	{
		if (starBurstSprite.color.a > 0)
		{
			// The flash alpha drops by starBurstFadeRate per second; with the default 2 it is gone
			// in 0.25 s from 0.5. Growth stops once alpha reaches zero.
			float tempAlpha = starBurstSprite.color.a - Time.deltaTime*starBurstFadeRate;
			Color tempColor = starBurstSprite.color; 
			tempColor.a = tempAlpha;
			starBurstSprite.color = tempColor;
			
			starBurstSprite.gameObject.transform.localScale += new Vector3(1,1,1) * Time.deltaTime * (growRate);
		}
	}
	//Update these methods to fad out the graments. 
	public void UpdateFragments()
	{
		UpdateFragmentPositions();
		
		// Once the fade completes, Disable hides and resets everything and ends the update loop.
		if (currentAlpha <= 0)
		{
			Disable();
		}
	}
	//This just updates the graphical position of the fragments when they have been exploded.
    public void UpdateFragmentPositions() {
        //This is just the lerp time increment. IT goes from 0 to 1 over time.
        lerpValue += fadeOutSpeed * Time.deltaTime; 
        
        //The "current time" is our lerp value that we are going from 0 - 1.... This is how we we lerp between the different fadeout speeds...
        currentAlpha = Mathf.Lerp(startAlpha, endAlpha, lerpValue);
        
        for (int i = 0; i < fragmentList.Length; i++) {
            // We want to lerp between the x,y positions. However, since we are using 3-dimensional
            //		geometry we will just use the "== travel speed" method. We will lerp the alpha values only. 
            
            
            // The direction that we move off in is defined by the offset values.
            
            //Sfor each object we want to move in the direction that we originally calculated them to move from with
            // the offsets for each.
            float xOffSet = fragmentList[i].transform.position.x + (fragMoveOffsets[i].x * moveSpeed * Time.deltaTime);
            Vector3 tempPos = fragmentList[i].transform.position;
            tempPos.x = xOffSet;
            fragmentList[i].transform.position = tempPos;
            
            float yOffSet = fragmentList[i].transform.position.y + (fragMoveOffsets[i].y * moveSpeed * Time.deltaTime);
            tempPos = fragmentList[i].transform.position;
            tempPos.y = yOffSet;
            fragmentList[i].transform.position = tempPos;
            
            Color tempColor = fragSprites[i].color;
            tempColor.a = currentAlpha;
            fragSprites[i].color = tempColor;
        }
    }
	
	public void Disable()
	{
		canProcess = false;
		// The park position is also where Init places the fragments, so they sit at startRadius
		// around (50,50).
		_transform.position = new Vector3(50,50,0);
		Init();
	}
	public void OnDestroy()
	{
		// Both lists are allocated only by PreInit, so they are null if no burst has happened yet.
		if (!disbleFragments && fragmentList != null)
		{
			foreach(GameObject fragment in fragmentList)
			{
				Destroy(fragment);
			}
		}

		if (fragSprites != null)
		foreach(exSprite sprite in fragSprites)
		{
			if (sprite != null)
				Destroy(sprite.gameObject);
		}
	}
}
