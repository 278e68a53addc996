/*
 * Drives one bug in the game: its speed, facing and tilt, the tongue-capture check, and, for the
 * bad type, a timer that swaps it between a good clock state and a bad bomb state. Spawning code
 * is expected to call PreviousStart and PreInit to reset and orient the bug, then SetActive(true),
 * which counts it with the AIDirector and enables rendering and animations. Update then runs each
 * frame until the bug is captured or faded out. FadeOut or DoExplode sets doFadeOut, Update waits
 * for the trail particles to drain, and SetActive(false) either parks the bug below the play area
 * for pooling or destroys it. Capturing a time bug either sends a reward flying toward a HUD
 * position or, when it is bad, spends a shield or freezes the game, and then records stats and
 * objectives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FlyControl : MonoBehaviour {
	/// <summary>
	/// Mirrors whether the bug is in play; SetActive ignores requests that would not change it, and
	/// Update does nothing else while it is false.
	/// </summary>
	public bool isActive;

	/// <summary>
	/// Chooses the base speed in PreInit and turns on the good/bad timer logic for BadFly.
	/// </summary>
	public EFlyType flyType;
	/// <summary>
	/// Facing direction; UpdateSpriteAngle adds 180 degrees when this is false so a left-facing
	/// sprite still points along its path.
	/// </summary>
	public bool flyRight = true;
	
	/// <summary>
	/// Set at the moment of capture so the tongue check and the time-bug timer stop running for
	/// this bug.
	/// </summary>
	public bool IsCapturedByTongue;
	
	private GameControl gameControl;
	
	public float minRandomSpeedAdjust = 0.75f;
	public float maxRandomSpeedAdjust = 1.5f;
	public float baseSpeed = 1.0f;
	
	public float bugScale = 0.5f;
	public float bugScaleY = 1.0f;
	
	public bool lightBugGood = false;
	/// <summary>
	/// Seconds spent in the current good or bad state; zeroed on every switch between them.
	/// </summary>
	public float lightBugTimer = 0.0f;
  	public float lightBugBadDuration = 5.0f;//5.0f how long til the the timebug is good, in seconds
  	public float lightBugGoodDuration = 1.0f;//1.0f how long the timebug stays good, in seconds
  	
  	public float lightBugMinGoodDuration  = 0.5f;
  	public float lightBugMaxGoodDuration  = 2.0f;

  	public float lightBugMinBadDuration = 3.0f;
  	public float lightBugMaxBadDuration = 5.0f;
  	
	public ParticleEmitter trailEmitter;
	
	public Vector3 currentPosition;
	public Vector3 prevPosition;
 
	public float smoothAngle = 0.0f;
	public float angleSpeed = 1.0f;
	
	/// <summary>
	/// Catch radius passed to TongueControl.AmIHitByTongue; the time-bug states overwrite it with 4
	/// when good and 3 when bad.
	/// </summary>
	public float hitDistance = 5.0f;
	
	public GameObject timeAward;
	
	/// <summary>
	/// Latched once the good phase passes 73% of its length, so the change-to-bad sound plays only
	/// once per good phase.
	/// </summary>
	public bool doTimeBugBadTransition = false;
	
	/// <summary>
	/// While true, Update waits for the trail to empty and then deactivates the bug instead of
	/// checking for the tongue.
	/// </summary>
	public bool doFadeOut = false;
	
	public bool tutorialMode = false;
	
	public bool disableTrail = false;
	
	public Renderer body;
	public Renderer tailOne;
	public Renderer tailTwo;
	
	public TimeBugVisual timeBugVisual;
	
	//=============================================================
	public bool playerProtected = false;//check if a shield is protecting the player from a badTime bug
	public exSprite warning;//warning red X
	public float maxWarningSize = 4f;// max scale size for warning visual clue for bad time bugs
	/// <summary>
	/// Scale drop per unit of transition progress; at 0 the warning keeps maxWarningSize for the
	/// whole transition.
	/// </summary>
	public float warningSpeed = 0f;
	public bool rotateWarning = false;
	public float warningRotateSpeed = 720f;
	//==============================================================
	
	public GameObject lifeAward;
	/// <summary>
	/// HUD targets for the life award in endless mode, chosen by the current life count of 0, 1, 2
	/// or 3.
	/// </summary>
	public Vector3 lifeOnePos  = new Vector3( 0.04199219f, 26.93262f,-7.37969f);
  	public Vector3 lifeTwoPos  = new Vector3( 2.648926f,   27.90674f,-7.37969f);
  	public Vector3 lifeThreePos = new Vector3( 3.969238f,   28.1123f,-7.37969f);
  	public Vector3 lifeFullPos  = new Vector3( 15.27f, 28.26944f,-7.37969f);
  	
  	/// <summary>
  	/// Fraction of the good duration after which canShowParticles is cleared; it is set back to
  	/// true when the bug turns bad.
  	/// </summary>
  	public float showTransitionParticlesTimePercent = 0.9f; //percent in which timebug has timer outside  
  	public bool canShowParticles = true;  
  	//Powerups
  	public ShieldDisplay shields;
	public ShieldDefenseDisplay shieldDefense;
	//========
	
	//Coin Packs
	public bool isCarryingCoinPack = false;
	public int coinPackAmount = 0;
	public GameObject coinPackVisual;
	//=========
	
	TongueControl tongueControl;
	
	private ObjectivesManager om;
	private StatsManager sm;
	private PlayerManager player;
	private AIDirector ai;
	private AudioManager audioMan;
	private BattleList bl;
	
	private FrogControl frogControl;
	

 	/// <summary>
 	/// Looks up each shared manager by scene object name; if any named object is missing, Find
 	/// returns null and the GetComponent call throws, so these objects must exist before a bug
 	/// wakes.
 	/// </summary>
 	public void Awake() {
 		ai = GameObject.Find("AIDirector").GetComponent(typeof(AIDirector)) as AIDirector;
 		om = GameObject.Find("_ObjectivesManager").GetComponent(typeof(ObjectivesManager)) as ObjectivesManager;
 		sm = GameObject.Find("_StatsManager").GetComponent(typeof(StatsManager)) as StatsManager;
 		player = GameObject.Find("_I_PlayerManager").GetComponent(typeof(PlayerManager)) as PlayerManager;
		tongueControl = GameObject.Find("Tongue").GetComponent("TongueControl") as TongueControl;
		gameControl = GameObject.Find("GameControl").GetComponent("GameControl") as GameControl;
		audioMan = GameObject.Find("__AudioManager").GetComponent(typeof(AudioManager)) as AudioManager;
		bl = GameObject.Find("_BattleList").GetComponent(typeof(BattleList)) as BattleList;
        frogControl = (FrogControl)GameObject.Find("FrogOne").GetComponent(typeof(FrogControl));
    }
    
    public void IsCarryingCoinPack( bool _carryCoinPack ) {
    	isCarryingCoinPack = _carryCoinPack;
    }
    
    public void CoinPackAmount( int _amount ) {
    	coinPackAmount = _amount;
    }
    
    public void SetVisual( GameObject _visual ) {
    	coinPackVisual = _visual;
    }
    
    
    /// <summary>
    /// Turns the trail off and drops the reference, so later EnableTrail calls cannot turn it back
    /// on for this bug.
    /// </summary>
    public void DisableTrail() {
    	disableTrail = true;
    	if ( trailEmitter != null ) {
    		trailEmitter.emit = false;
    		trailEmitter = null;
    	}
    }
    
    public bool IsActive() {
    	return isActive;
    }
    public void SetActive(bool _active) {
    	// Returning on an unchanged state keeps the AIDirector counters from being incremented
    	// twice for one bug.
    	if ( _active == isActive ) {
    		if( DebugMode.DEBUG ) Debug.LogWarning("Fly State is already set to : "+ _active + ". IGNORING REQUEST" );
    		return;
    	 }
    	isActive = _active;
    	
    	
    	
    	
    	if(!_active) {
    		// With pooling, the bug is parked and deactivated for reuse; without it, the whole
    		// GameObject is destroyed.
    		if( ai.usePools == true) {
	    		if(transform.position.x > -20f && transform.position.x < 20f && IsCapturedByTongue == false) if( DebugMode.DEBUG ) Debug.LogWarning("ROGUE OP! - SetActive(FALSE): POS("+ transform.position + ") / NAME ("+ name +")");	
	    		
	    		float newX = UnityEngine.Random.Range(-10,-10);
	    		
				Vector3 tempPos = transform.position;
				tempPos.x = newX;
				transform.position = tempPos;
				
				// Parks the bug between y = -250 and -200, far outside the band that IsOnScreen
				// treats as visible, at x = -10.
				float newY = UnityEngine.Random.Range(-200f,-250f);
	    		Vector3 tempPosY = transform.position;
				tempPosY.y = newY;
				transform.position = tempPosY;
				
				// Pool state is cleared here so a reused bug does not start in tutorial mode or
				// halfway through a fade.
				tutorialMode = false;
				
				doFadeOut = false;
				
				if ( trailEmitter != null) {
					trailEmitter.emit = false;
					// Advancing the stopped emitter by 2 seconds before clearing it leaves no
					// leftover trail when the bug is reused.
					trailEmitter.Simulate(2.0f);
					trailEmitter.ClearParticles();
				}
				
				if ( timeBugVisual != null ) {
					timeBugVisual.ClearParticles();
					StartCoroutine(SetAnimations(false));
				}
				gameObject.SetActiveRecursively(false);
			}
			else
				Destroy(this.gameObject);
			
			
    		
    	}else {
    		gameObject.SetActiveRecursively(true);
    		//update flycount
    		if ( tag == "Bug" ) {
    			ai.IncrementActiveBugCount();
    			shields = GameObject.Find("_Shields_Display").GetComponent(typeof(ShieldDisplay)) as ShieldDisplay;
    			shieldDefense = GameObject.Find("ShieldDefenseDisplay").GetComponent(typeof(ShieldDefenseDisplay)) as ShieldDefenseDisplay;
    		
    		}else if ( tag == "Fly") {
    			ai.IncrementActiveFlyCount();
    		}
    		
    		StartCoroutine(SetAnimations(true));
    		doFadeOut = false;
		    EnableRendering();
    	}
    }
    
    public bool IsOnScreen() {
    	// True only while |x| < 21 and |y| < 31; for example (20, 30) is on screen and (21, 0) is
    	// not.
    	return (transform.position.x >= 21 || transform.position.x <= -21 || transform.position.y >= 31 || transform.position.y <= -31 ) ? false : true;
    }
    
    public IEnumerator SetAnimations(bool _active) {
    	// Waiting one frame before toggling lets the child Animation components be found after the
    	// activation in the same frame.
    	yield return null;
    	if ( gameObject.GetComponentInChildren(typeof(Animation)) != null ) {
    		Component[] anims = gameObject.GetComponentsInChildren(typeof(Animation));
    		foreach( Animation anim in anims )
    			anim.enabled = _active;
    	}
    }
    
    public void EnableTrail() {
    	// BadFly never gets a trail, even when its disableTrail flag is false.
    	if(flyType == EFlyType.BadFly) return;
    	
    	disableTrail = false;
    	if ( trailEmitter != null ) trailEmitter.emit = true;
    
    }
    
    public void EnableTutorialMode() {
    	tutorialMode = true;
    	
    	// In tutorial mode a BadFly starts bad at once, showing the bomb and the red X.
    	if ( flyType == EFlyType.BadFly ) {
    		if ( DebugMode.DEBUG )
    			Debug.Log("TUTORIALMODE: EnableTutorialMode() -> : SetLightbug to Bad : CREATE RED X");
    		StartCoroutine(SetLightBugToBad());
    	}
    }
    
    
    public void DisableRendering() {
    	// The three-part body is used when body is set and is assumed to come with both tail
    	// renderers; otherwise the single renderer on this object is used.
    	if ( body != null ) {
			body.enabled = false;
			tailOne.enabled = false;
			tailTwo.enabled = false;
			
		}else if ( renderer != null )
			renderer.enabled = false;
		// Any coin pack visual is destroyed, not hidden, and EnableRendering does not restore it.
		if ( coinPackVisual != null ) {
			Destroy( coinPackVisual );
			coinPackVisual = null;
		}
    }
    
    public void EnableRendering() {
    	if ( body != null ) {
    		body.enabled = true;
			tailOne.enabled = true;
			tailTwo.enabled = true;
		
		}else if ( renderer != null )
			renderer.enabled = true;
    }
    
    public void FadeOut() {
    	// The doFadeOut guard makes the AIDirector count go down only once per fade, however many
    	// times this is called.
    	if (!doFadeOut) {
    		if ( tag == "Bug" ) ai.DecrementActiveBugCount();
			else if ( tag == "Fly" ) ai.DecrementActiveFlyCount();
    		
    		doFadeOut = true;
    		if ( trailEmitter != null ) trailEmitter.emit = false;
    		
    	}else if ( DebugMode.DEBUG )
    		Debug.LogWarning("FADING ALREADY!!! - Already Fading Out");
    }
    
    
    /// <summary>
    /// Clears the trail and runs the emitter for a simulated second with emission off, then turns
    /// emission back on.
    /// </summary>
    public void Sleep() {
    	
    	if ( trailEmitter != null ) {
    		trailEmitter.ClearParticles();
    		trailEmitter.emit = false;
    		trailEmitter.Simulate(1.0f);
    		trailEmitter.emit = true;
    	}
    }
    
    /// <summary>
    /// Restores the trail per disableTrail, resets the time-bug durations and switches the
    /// animations off; SetActive(true) later switches them back on.
    /// </summary>
    public void PreviousStart() {
    	if(disableTrail) DisableTrail();
    	else EnableTrail();
    	
    	// angleSpeed is set here and not read anywhere in this class.
    	angleSpeed = 50;
    	
    	ResetLightBugTimers();
    	StartCoroutine(SetAnimations(false));
    	
   		 AttachToGlobalParent();
    	
    }
    
    public void AttachToGlobalParent() {
    	GameObject flyContainer = GameObject.Find("ZZZ_FlyContainer");
    	
    	// If no container object exists, the bug keeps its current parent.
    	if ( flyContainer != null)
    		transform.parent = flyContainer.transform;
    }
    
    /// <summary>
    /// Clears the per-life state left from an earlier use (rotation, capture, shield and coin pack
    /// flags), picks the base speed, and for BadFly chooses the starting good or bad state.
    /// </summary>
    public void PreInit() {//flyType is to enable alterations at runtime
    	EnableRendering();
    	
        Quaternion tempRotation = transform.rotation;
        tempRotation.eulerAngles = Vector3.zero;
        transform.rotation = tempRotation;
        IsCapturedByTongue = false;
        playerProtected = false;
         
        doFadeOut = false;
        
        isCarryingCoinPack = false;
        if ( coinPackVisual != null ) {
         	Destroy( coinPackVisual );
         	coinPackVisual = null;
        }
        switch (flyType) {
			
			case EFlyType.NormalFly:
				baseSpeed = 7f;
				break;
				
			case EFlyType.NormalFlyTwo:
				baseSpeed = 7f;
				break;
				
			case EFlyType.NormalFlyThree:
				baseSpeed = 9f;
				break;
			
			case EFlyType.FastFly:
				baseSpeed = 9f;
				break;
				
			case EFlyType.ShieldFly:
				baseSpeed = 5f;
				break;
			
			case EFlyType.BadFly:
				baseSpeed = 4f;
				
				if (tutorialMode) 
					StartCoroutine(SetLightBugToBad());
				else if(bl.encoreModeNoTimeBugs) {
					Color tempWarningColor = warning.color;
					tempWarningColor.a = 0f;
					warning.color = tempWarningColor;
					Vector3 tempWarningScale = warning.transform.localScale;
					tempWarningScale.x = 1;
					tempWarningScale.y = 1;
					warning.transform.localScale = tempWarningScale;
					StartCoroutine(SetLightBugToBad());
				} else {
					// Outside the tutorial and encore cases, a BadFly starts in the good clock
					// state about 30% of the time.
					if( Random.value < 0.3f )
						SetLightBugToGood();
					else
						StartCoroutine(SetLightBugToBad());		
				}
				
				break;
				
			default:
				print("Unknown Fly attempting PREINIT : " + this.name);
				break;
		}
        
        // The direction is a coin flip, and Init also puts the bug on the z = 0 lane.
        if ( Random.value < 0.5f) Init(true);
        else Init(false);
        
        // The multiplier applies after the switch, so NormalFly ends at 7 × 2.8 = 19.6 and BadFly
        // at 4 × 2.8 = 11.2.
        baseSpeed *= 2.8f;
    }
    
    /// <summary>
    /// Sets the facing by the sign of the x scale; ShieldFly uses the opposite sign from the other
    /// types and takes its height from bugScaleY.
    /// </summary>
    public void Init(bool goingright) {
        if (goingright) {
            flyRight = true;

			if ( flyType != EFlyType.ShieldFly ) {
	            Vector3 rightScale = transform.localScale;
	            rightScale.x = -bugScale;
	            rightScale.y = bugScale;
	            transform.localScale = rightScale;
	          }else {
	          	Vector3 rightShieldScale = transform.localScale;
	          	rightShieldScale.x = bugScale;
	            rightShieldScale.y = bugScaleY;
	            transform.localScale = rightShieldScale;
	          }
	          
			if ( flyType == EFlyType.BadFly ) {
				Vector3 rightAngles = transform.eulerAngles;
				// BadFly gets a fixed tilt (337.5 degrees going right, 22.5 going left), since
				// Update does not rotate it along its path outside the tutorial.
				rightAngles.z = 337.5f;
				transform.eulerAngles = rightAngles;
			}
			
        } else {
            flyRight = false;
			if ( flyType != EFlyType.ShieldFly ) {
            	Vector3 leftScale = transform.localScale;
            	leftScale.x = bugScale;
            	leftScale.y = bugScale;
            	transform.localScale = leftScale;
              }else {
            	Vector3 leftShieldScale = transform.localScale;
            	leftShieldScale.x = -bugScale;
            	leftShieldScale.y = bugScaleY;
            	transform.localScale = leftShieldScale;
              }
			if ( flyType == EFlyType.BadFly ) {
				Vector3 leftAngles = transform.eulerAngles;
				leftAngles.z = 22.5f;
				transform.eulerAngles = leftAngles;
			}
        }
        // default to the middle lane
        Vector3 lanePos = transform.position;
        lanePos.z = 0.0f;
        transform.position = lanePos;
    }

    /// <summary>
    /// A bool argument gives the direction directly; any other object counts as right when it is
    /// non-null and as left when it is null.
    /// </summary>
    public void setDirection(System.Object _goRight) {
        if ((_goRight is bool) ? (bool)_goRight : (_goRight != null)) {
            flyRight = true;
			if ( flyType != EFlyType.ShieldFly ) {
            	Vector3 rightScale = transform.localScale;
            	rightScale.x = bugScale;
            	transform.localScale = rightScale;
            	// The coin pack's x scale is forced to a fixed sign (positive for most types,
            	// negative for ShieldFly) whatever the direction.
            	if(coinPackVisual != null) {
            		Vector3 rightCoinScale = coinPackVisual.transform.localScale;
            		rightCoinScale.x = Mathf.Abs( rightCoinScale.x );
            		coinPackVisual.transform.localScale = rightCoinScale;
            	}
            }else {
            	Vector3 rightShieldScale = transform.localScale;
            	rightShieldScale.x = -bugScale;
            	transform.localScale = rightShieldScale;
            	if(coinPackVisual != null) {
            		Vector3 rightShieldCoinScale = coinPackVisual.transform.localScale;
            		rightShieldCoinScale.x = -Mathf.Abs( rightShieldCoinScale.x );
            		coinPackVisual.transform.localScale = rightShieldCoinScale;
            	}
            }
            
            if (flyType == EFlyType.BadFly) {
            	Vector3 rightAngles = transform.eulerAngles;
            	rightAngles.z = 337.5f;
            	transform.eulerAngles = rightAngles;
            }
        } else {
            flyRight = false;
			if ( flyType != EFlyType.ShieldFly ) {
            	Vector3 leftScale = transform.localScale;
            	leftScale.x = -bugScale;
            	transform.localScale = leftScale;
            	if(coinPackVisual != null) {
            		Vector3 leftCoinScale = coinPackVisual.transform.localScale;
            		leftCoinScale.x = Mathf.Abs( leftCoinScale.x );
            		coinPackVisual.transform.localScale = leftCoinScale;
            	}
            }else {
            	Vector3 leftShieldScale = transform.localScale;
            	leftShieldScale.x = bugScale;
            	transform.localScale = leftShieldScale;
            	if(coinPackVisual != null) {
            		Vector3 leftShieldCoinScale = coinPackVisual.transform.localScale;
            		leftShieldCoinScale.x = -Mathf.Abs( leftShieldCoinScale.x );
            		coinPackVisual.transform.localScale = leftShieldCoinScale;
            	}
            }
			if (flyType == EFlyType.BadFly) {
				Vector3 leftAngles = transform.eulerAngles;
				leftAngles.z = 22.5f;
				transform.eulerAngles = leftAngles;
			
				// bad time bugs face the wrong way here
				Vector3 badScale = transform.localScale;
				// After this, a BadFly has an x scale of +bugScale in both directions, and only
				// its tilt differs.
				badScale.x = bugScale;
				transform.localScale = badScale;
				
			}
        }
    }
	

	
	public void Update() {
		// An inactive BadFly has its looping warning audio stopped here, because SetActive(false)
		// does not stop it.
		if (isActive == false) {
			if (flyType == EFlyType.BadFly)
				if (audio.isPlaying)
					audio.Stop();
			return;
		}
		
		// Everything freezes while timeScale is 0 or the main menu is showing.
		if (Time.timeScale == 0 || gameControl.getState() == EGameState.MainMenu) {
			return;
		}
		
		// In the tutorial both the rotation and the time-bug timer stop while the tutorial is
		// paused; outside it, BadFly keeps its fixed tilt.
		if (tutorialMode) {
			if( bl.tutPaused != true )
				UpdateSpriteAngle();
		} else if (flyType != EFlyType.BadFly)
			UpdateSpriteAngle();
		
		if(flyType == EFlyType.BadFly && IsCapturedByTongue == false)
			if(!tutorialMode)
				ProcessLightBug();
			else if ( bl.tutPaused != true )
				ProcessLightBug();
		
		
		
		if (doFadeOut) {
			if ( trailEmitter != null ) {
				if ( trailEmitter.emit )
					trailEmitter.emit= false;
				
				// The bug is deactivated only once every trail particle has died, so the trail
				// fades out instead of vanishing.
				if ( trailEmitter.particleCount <= 0) {
					 doFadeOut = false;
					 SetActive(false);
				}
				
			}else { 
					doFadeOut = false;
					SetActive(false);
				}
			
		}else if(IsCapturedByTongue == false && tongueControl.AmIHitByTongue(gameObject, this.hitDistance)) {
			IsCapturedByTongue = true;
			DoCoinDrop();
			gameControl.CreateBugExplosion(transform.position, flyType);
			if ( flyType != EFlyType.BadFly ) audioMan.PlayFlySound();
				
			if(flyType == EFlyType.BadFly) {
				audio.Stop();
				
				if(lightBugGood) {
					if( DebugMode.DEBUG ) Debug.Log("LIGHTBUG IS GOOD");
					audioMan.PlayFX(AudioFX.EatTimeBug, 1.0f);
					
					Vector3 awardTarget = new Vector3(0,0,0);
					
					float dist = 0;
					// The reward flies at 40 units per second: a 20-unit trip takes 0.5 s, and
					// that same time is handed to AteGoodTimeBug.
					float curInterpSpeed = 40;
					GameObject award = null;
					
					if(gameControl.endlessMode) {
					
						switch(bl.currentLives) {
							case 0:
								awardTarget = lifeOnePos;
								break;
								
							case 1:
								awardTarget = lifeTwoPos;
								break;
								
							case 2:
								awardTarget = lifeThreePos;
								break;
								
							case 3:
								awardTarget = lifeFullPos;
								break;
						}
						
						dist = Vector3.Distance(transform.position, awardTarget);
						
						// award stays null when lives are 3, and the check below skips MoveTo
						// for that case.
						if( bl.currentLives >= 0 && bl.currentLives <= 2 )
							award = (GameObject)Instantiate(lifeAward, transform.position, Quaternion.identity);
					} else {
						// Outside endless mode the time award always flies to these coordinates,
						// the same as lifeFullPos.
						awardTarget = new Vector3(15.27f, 28.26944f,-7.37969f);
						dist = Vector3.Distance(transform.position, awardTarget);
						award = (GameObject)GameObject.Instantiate(timeAward, transform.position, Quaternion.identity);
					}
					
					// Repeats the life check so MoveTo only runs when an award object was created
					// above.
					if((gameControl.endlessMode && bl.currentLives >= 0 && bl.currentLives <= 2) || gameControl.endlessMode == false) {
						// ignoretimescale keeps the award moving even when the game clock is
						// slowed or paused.
						iTween.MoveTo(award, iTween.Hash("position", awardTarget, "time", dist/curInterpSpeed, "easetype", iTween.EaseType.easeInCirc, "ignoretimescale", true, "oncomplete", "Finish"));
						audioMan.PlayFX(AudioFX.BonusTimeFlying, 1.0f);
						gameControl.AteGoodTimeBug(dist/curInterpSpeed);
					}
				}else {
					// bad timebug: a shield defense powerup protects the player
					if(shields.GetNumShieldsRemaining() > 0) {
						player.DecreaseShield();
						shields.DecrementShields();
						shieldDefense.ShowShield();
						playerProtected = true;
					} else {
						audioMan.PlayFX(AudioFX.EatBadTimeBug, 1.0f);
						// Without a shield, Freeze runs and then CancelFreezeEffect, in that
						// order.
						gameControl.Freeze();
						gameControl.CancelFreezeEffect();
					}
				}
				UpdateTimeBugStats();
			}
		}
	}
	
	/// <summary>
	/// Records the time-bug result in stats and objectives; a protected bad catch also counts
	/// toward the shield-save objective.
	/// </summary>
	public void UpdateTimeBugStats() {
		if(!lightBugGood) {
			if(playerProtected)
				om.Add(EObj.ETBPupSaved, 1.0f);
			
			sm.Add(EStat.TimeBugBad, 1.0f);
		}else {
			sm.Add(EStat.TimeBugGood, 1.0f);
			
			// Equality rather than >= means the all-time-bugs objective is added only on the catch
			// that reaches battleList.numTimeBugs.
			if(sm.GetGameStat(EStat.TimeBugGood) == gameControl.battleList.numTimeBugs)
				om.Add(EObj.POEat100Percent, 1.0f);
			
			om.Add(EObj.PODropATimeBug, 1.0f);
			om.Add(EObj.POGetBeeMore, 1.0f);
			om.Add(EObj.ETBCollect, 1.0f);
		}
	}

	/// <summary>
	/// Capture path that does not wait for the tongue check: it adds score, combo data and the fly
	/// position to the tongue, then hides the bug and starts the fade that ends in
	/// SetActive(false).
	/// </summary>
	public void DoExplode()
    {
        IsCapturedByTongue = true;
       
        if (flyType != EFlyType.BadFly) audioMan.PlayFlySound();
        DoCoinDrop();
        gameControl.CreateBugExplosion(transform.position, flyType);
        frogControl.IncrementScore();
        tongueControl.UpdateComboData(gameObject);
        tongueControl.AddFlyPosition(gameObject.transform.position);
        
        DisableRendering();
        FadeOut();
    }
    
    /// <summary>
    /// Removes the bug with only the explosion effect: no coin drop, score or combo.
    /// </summary>
    public void DoDisable()
    {
   
        gameControl.CreateBugExplosion(transform.position, flyType);
        DisableRendering();
        FadeOut();
    }

	public void UpdateSpriteAngle() {
		currentPosition = transform.position;

		// A jump of more than 4 units, such as a pool respawn, is not treated as motion; the angle
		// becomes atan2(0, 0) = 0 for that frame, so the sprite does not swing toward the jump.
		if (Vector3.Distance(currentPosition, prevPosition) > 4.0f)
			prevPosition = currentPosition;

		
		float toAngle = Mathf.Atan2(currentPosition.y - prevPosition.y,
									currentPosition.x - prevPosition.x);
									
		// Converts radians to degrees: moving by (1, 1) gives 45 degrees, and a left-facing bug
		// then gets 225.
		toAngle *= 57.29578f;
		
		if (!flyRight) {
			toAngle += 180;	
		}
	
		transform.eulerAngles = new Vector3(0, 0, toAngle);
		// Storing the position after rotating makes the next frame measure only that frame's
		// movement.
		prevPosition = currentPosition;
	}
	
	public void DoCoinDrop() {
		// No coins drop in tutorial mode; a carried pack pays out coinPackAmount in place of the
		// single coin.
		if (!tutorialMode) {
			if ( isCarryingCoinPack == true) {
				gameControl.CoinPackCollected(transform.position, coinPackAmount);
			}else {
					gameControl.DropCoin(transform.position);
			}
		}
	}
	
	public void ResetLightBugTimers() {
		if( tutorialMode) {
			lightBugBadDuration = 2f;
	  		lightBugGoodDuration = 2f;
		}else {
  			// Outside the tutorial each bad and good phase length is drawn from its min/max range,
  			// for example 3–5 s bad and 0.5–2 s good with the defaults.
  			lightBugBadDuration = Random.Range(lightBugMinBadDuration, lightBugMaxBadDuration); 
  			lightBugGoodDuration = Random.Range(lightBugMinGoodDuration, lightBugMaxGoodDuration);
		}
  		
	} 
	
	
	
	

	
	/// <summary>
	/// Advances the time-bug timer, turns the bug good when the bad phase ends, and during the last
	/// 27% of the good phase grows the red X warning before turning the bug bad again.
	/// </summary>
	public void ProcessLightBug() {
		float delta = 1.0f;
		
		// Above normal speed the timer uses real time: with timeScale 2 and deltaTime 0.04, delta
		// is 0.02. At or below normal speed it uses scaled time.
		if ( Time.timeScale > 1f) delta = Time.deltaTime * (1 / Time.timeScale);
		else delta = Time.deltaTime;
		
		
		if (lightBugGood == false) {
			if(bl.encoreModeNoTimeBugs == false) {
				lightBugTimer += delta;
				if(lightBugTimer > lightBugBadDuration) SetLightBugToGood();
			}
		} else if(lightBugGood) {
			lightBugTimer += delta;
			
			if ( lightBugTimer > (lightBugGoodDuration * 0.73f) && doTimeBugBadTransition == false) {
				doTimeBugBadTransition = true;
				if ( audioMan != null && isActive) audioMan.PlayFX(AudioFX.TimeBugChangeToBad, 1.0f);
			}
			
			if ( doTimeBugBadTransition) {
				// Progress runs from 0 at 73% of the good duration to 1 at its end; with a 1 s
				// good phase, a timer of 0.865 gives 0.135 / 0.27 = 0.5.
				float percent = ((lightBugTimer - (lightBugGoodDuration * 0.73f) )/ ( lightBugGoodDuration - (lightBugGoodDuration * 0.73f)) );
			
				
				// The alpha reaches 1 at two thirds of the transition; at percent 0.5 it is 0.75.
				float alpha = percent * 1.5f;
				Color tempColor = warning.color;
				tempColor.a = alpha;
				warning.color = tempColor;
				
				Vector3 tempWarningScale = warning.transform.localScale;
				tempWarningScale.x = maxWarningSize - ( percent * warningSpeed );
				tempWarningScale.y = maxWarningSize - ( percent * warningSpeed );
				warning.transform.localScale = tempWarningScale;
				
				if ( rotateWarning)
					warning.transform.Rotate(0, 0, warningRotateSpeed * percent * Time.deltaTime);
				
				if ( lightBugTimer > ( lightBugGoodDuration * showTransitionParticlesTimePercent ) && canShowParticles )
					canShowParticles = false;
			}
				
			
			if(lightBugTimer > lightBugGoodDuration) {
				StartCoroutine(SetLightBugToBad());
				canShowParticles = true;
			}
		}
	}
	
	/// <summary>
	/// Good state: stops the warning audio, widens the catch radius to 4, shows the clock and
	/// restarts the timer.
	/// </summary>
	public void SetLightBugToGood() {
		audio.Stop();
		
		hitDistance = 4.0f;
		StartCoroutine(timeBugVisual.ShowClock());
		
		lightBugGood = true;
		lightBugTimer = 0;

	}
	
	/// <summary>
	/// Bad state: starts the looping warning audio right away, shrinks the catch radius to 3 and
	/// shows the bomb; the timers and warning are reset only after 0.3 s.
	/// </summary>
	public IEnumerator SetLightBugToBad() 
	{
		if (isActive == true) {
			audio.loop = true;
			if (audioMan.disableFX != true)
				audio.Play();
		}
		
		hitDistance = 3.0f;
		StartCoroutine(timeBugVisual.ShowBomb());
			
		// Zeroing the timer before the wait keeps ProcessLightBug, which still sees lightBugGood
		// as true, from reaching the good duration again and starting another switch during those
		// 0.3 s, as long as that duration is longer than 0.3 s.
		lightBugTimer = 0;
		
		yield return new WaitForSeconds(0.3f);
		
		// New random durations are drawn for the next bad and good phases.
		ResetLightBugTimers();
	 	lightBugGood = false;
		lightBugTimer = 0;
		doTimeBugBadTransition = false;
		
		//reset trans
		Color tempColor = warning.color;
		// Hides the red X and returns it to unit scale so the next transition starts from scratch.
		tempColor.a = 0;
		warning.color = tempColor;
		Vector3 tempWarningVector = warning.transform.localScale;
		tempWarningVector.x = 1.0f;
		warning.transform.localScale = tempWarningVector;
			
		Vector3 tempWarningVectorTwo = warning.transform.localScale;
		tempWarningVectorTwo.y = 1.0f;
		warning.transform.localScale = tempWarningVectorTwo;
	}

	
	public bool isCapturedByTongue() {
		return IsCapturedByTongue;
	}

	public void OnDisable() {

	}

	public void Main() {
 	}

	
}
