using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FramesPerSecond : MonoBehaviour {
	
	public float updateInterval = 0.5F;
	 
    private float accum ;
    private int frames ;
    private float timeleft ;
	private float framerate = 30f;
	
	private float lowest = 100f;
	private float highest;
	
	private bool canUpdateLowest;
	private exSpriteFont spriteFont;
	
	
	public virtual void Awake(){
		spriteFont = (exSpriteFont)GetComponent(typeof(exSpriteFont));	
	}
    
    public virtual void Start()
    {
        // Needs one of the two text components; otherwise the script disables itself.
        if(!GetComponent(typeof(GUIText)) && !spriteFont)
        {
            print ("FramesPerSecond needs a GUIText or exSpriteFont component!");
            enabled = false;
            return;
        }
		timeleft = updateInterval;
		if(enabled)
			StartCoroutine(WaitBeforeCanUpdate());
		      
    }
	
	
	public virtual IEnumerator WaitBeforeCanUpdate(){
		// Lowest and highest ignore the first seven seconds, so start-up hitches are not kept.
		yield return new WaitForSeconds(7f);
		canUpdateLowest = true;
	}
     
    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        // Sums per-frame rates, scaled by timeScale, so the result is the mean of frame rates, not
        // frames over time. Example: 30 frames at 0.02 s each give 50.
        // A paused frame (no time passed) has no rate and is left out.
        if( Time.deltaTime > 0f )
        {
            accum += Time.timeScale / Time.deltaTime;
            ++frames;
        }
     
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            // display two fractional digits (f2 format)
            framerate = (accum/frames);
			
			if(canUpdateLowest){
				if(framerate < lowest)
					lowest = framerate;
			
				if(framerate > highest)
					highest = framerate;
			}
			
			if(spriteFont)
            	spriteFont.text = "" + lowest.ToString("f2") + "  " + framerate.ToString("f2") + "  " + highest.ToString("f2");
			if(GetComponent(typeof(GUIText)))
				guiText.text = "" + lowest.ToString("f2") + "  " + framerate.ToString("f2") + "  " + highest.ToString("f2");
			
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
	
	public virtual float GetFrameRate(){
		return framerate;
	}
}
