/*
 * Runs in-round play for the game controller: ending a level, steering the tongue by touch or
 * mouse, a slow-motion freeze, combo spider spawning, the post-round coin award, and UI cleanup
 * when a state is left. Methods that advance by Time.deltaTime (ProcessTouch, ProcessFreezeEffect,
 * ProcessComboSpiders, ProcessFrozen) keep their progress in shared fields such as touchState,
 * freezeTimer, frozenTimer and spawnSpiderTimer, and other methods read or reset those fields.
 * State changes go through the setState coroutine. Timed coroutines sequence the tutorial exit,
 * the game-over menu and the coin count-up.
 */
using UnityEngine;
using System.Collections;

public partial class GameControl : MonoBehaviour 
{
	//VIRTUAL FUNCTIONS-----------------------------------------------------------
	public virtual IEnumerator EndLevel()
	{
		if(DebugMode.DEBUG){
			Debug.Log("GC: ENDLEVEL");
		}
		
		// Both flags are cleared before branching, so neither carries into the next state.
		doHappyEnding = false;
		battleList.encoreModeNoTimeBugs = false;
		
		// Tutorial rounds never reach GameOver. Quitting returns to the main menu, and finishing
		// restarts play through the retry path.
		if(playTutorial)
		{	
			if(quitTutorial)
			{
				StartCoroutine(setState(EGameState.QuitTutorial));
				quitTutorial = false;
				playTutorial = false;
				BackToMainMenu();
				// The freeze is torn down directly rather than ramped out by ProcessFreezeEffect,
				// so its image, message and music do not outlive the tutorial.
				doFreezeEffect = false;
				StartCoroutine(freezeImage.HideFreeze());
				HideFreezeMessage();
				audioMan.StopFreezeMusic();
				yield return new WaitForSeconds(1f); //back to main menu
				// After the one-second wait the state moves on from QuitTutorial to MainMenu.
				StartCoroutine(setState(EGameState.MainMenu));
			}
			else
			{	
				PauseMenuRetryButtonPressed();
				playTutorial = false;
				StartCoroutine(setState(EGameState.StartGame));
				doFreezeEffect = false;
				StartCoroutine(freezeImage.HideFreeze());
				HideFreezeMessage();
				audioMan.StopFreezeMusic();
				tutorialBackButton.Dismiss();
				// The cast needs a BackButtonFix component on the back button's object. Without
				// one, GetComponent returns null and this line throws.
				StartCoroutine(((BackButtonFix)tutorialBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeHidden(0.5f));

				// On tall screens (height/width at least 1.75) the status bar tweens to y 5.136258
				// over 0.66 s, after a 2 s delay.
				if(UsingIPhoneFive()){
					iTween.MoveTo(utilitiesStatusBar.gameObject,iTween.Hash("y",5.136258f,"time",0.66f,"delay",2f));
				}
			}
		}
		else
		{
			StartCoroutine(setState(EGameState.GameOver));
		}
	}
	public virtual void LoadLevelData()
	{
		gameSaveLoad.LoadLevelData(0);
		battleList.ShowPaths(false);
	}
	/// <summary>
	/// Each spawn check rolls spawnSpiderChance once spawnSpiderTimer passes the interval. A failed
	/// roll leaves the timer running, so it rolls again next frame. A success spawns a spider,
	/// resets the timer and shortens the interval, down to minSpawnSpiderInterval.
	/// </summary>
	public virtual void ProcessComboSpiders()
	{
		if(currentComboSpiders < maxComboSpiders)
		{
			// No spiders spawn once 3 seconds or less remain on the level timer.
			if(!(levelTimer.levelTimer <= 3f))
			{
				spawnSpiderTimer += Time.deltaTime;
				if(spawnSpiderTimer > spawnSpiderInterval)
				{
					if(Random.value < spawnSpiderChance)
					{
					battleList.DoComboSpider();
					spawnSpiderTimer = 0;
					currentComboSpiders ++;
					
					// Example: interval 5, decrease 0.5, minimum 3. The interval becomes 4.5, 4,
					// 3.5 and 3 after successive spawns, then stays at 3.
					spawnSpiderInterval -= spawnSpiderIntervalDecreaseRate;
					if(spawnSpiderInterval < minSpawnSpiderInterval)
						spawnSpiderInterval = minSpawnSpiderInterval;
					}
				}
			}
		}
		
	}
	/// <summary>
	/// Works in two phases keyed on freezeTimer. Below freezeDuration, timeScale slides down to
	/// freezeSpeed. After that it slides back up to currentTimeScale, and on arrival the freeze
	/// ends and its visuals and music stop. Time.deltaTime is itself scaled by timeScale, so the
	/// ramp slows as the game slows.
	/// </summary>
	public virtual void ProcessFreezeEffect()
	{
		freezeTimer+= Time.deltaTime;
		if(freezeTimer < freezeDuration)
		{
			// Each step removes half the frame time. Example: at timeScale 1 and 60 fps, the first
			// step is about 0.0083.
			if(Time.timeScale > freezeSpeed)
				Time.timeScale -= Time.deltaTime*0.5f;
			else
				Time.timeScale = freezeSpeed;
			audioMan.SetInGamePitch(Time.timeScale);
		}
		else
		{
			// The last up-step can overshoot currentTimeScale; the else branch snaps it back on
			// the next call.
			if(Time.timeScale < currentTimeScale)
				Time.timeScale += Time.deltaTime*0.5f;
			else
			{
				Time.timeScale = currentTimeScale;
				doFreezeEffect = false;
				
				StartCoroutine(freezeImage.HideFreeze());
				HideFreezeMessage();
				
				// Arcade only: DoFreezeEffect stopped the level timer, and it resumes here.
				if(endlessMode == false)
    				levelTimer.StartTimer();
				frogAnim.StopAllAnimations();
				audioMan.StopFreezeMusic();
			}
			
			// While timeScale is above 1, pitch stays at 1.
			if(Time.timeScale <= 1f)
				audioMan.SetInGamePitch(Time.timeScale);
			else
				audioMan.SetInGamePitch(1f);
			
		}
	}
	/// <summary>
	/// Moves freezeTimer to the end, so the next ProcessFreezeEffect call starts ramping up.
	/// timeScale is not restored here.
	/// </summary>
	public virtual void CancelFreezeEffect()
	{
		if(doFreezeEffect)
			freezeTimer =freezeDuration;
	}

	//freeze the action, ie the characters in the game, not GUI or anything
	public virtual void DoFreezeEffect()
	{
		// A second call while frozen only restarts the freeze duration.
		if(!doFreezeEffect)
		{
			doFreezeEffect = true;
			freezeImage.ShowFreeze();
			
			// currentTimeScale is the speed that ProcessFreezeEffect returns to when the freeze
			// ends.
			currentTimeScale = Time.timeScale;
			targetTimeScale = Time.timeScale * 0.5f;
			// This is the floor the slow phase ramps toward; UpdateTimeScale can lower it during
			// an arcade freeze.
			freezeSpeed = 0.7f;
			freezeTimer = 0;
			
			ShowFreezeMessage();
			
			if(endlessMode == false)
				levelTimer.StopTimer();
			
			audioMan.PlayFreezeMusic();
		}
		else
		{
			freezeTimer = 0;	
		}
	}


	/// <summary>
	/// Outside a freeze the scale applies at once. In an arcade freeze it becomes the ramp-up
	/// target, and during the slow phase half of it becomes both timeScale and the floor. Example:
	/// 1.4 gives timeScale and freezeSpeed 0.7, and the game returns to 1.4 afterwards. In endless
	/// mode, changes during a freeze are ignored.
	/// </summary>
	public virtual void UpdateTimeScale(float _scale)
	{
		if(doFreezeEffect == false)
			Time.timeScale = _scale;
		else if(endlessMode == false)
		{
			if(freezeTimer < freezeDuration)
			{
				Time.timeScale = _scale*0.5f;
				freezeSpeed = Time.timeScale;
			}
			currentTimeScale = _scale;
		}
	}
	/// <summary>
	/// Slides the game-over menu in after a quarter second and shows the status bar. It skips the
	/// coin award and state change that ShowGameOverMenu performs.
	/// </summary>
	public virtual IEnumerator ShowGameOverMenuFromObjectives()
	{
		yield return new WaitForSeconds(0.25f);
		iTween.MoveTo(gameOverMenu, iTween.Hash("position",gameOverMenuPos,"time",1.0f,"easetype",iTween.EaseType.easeOutSine));
		ShowStatusBar();
	}

	/// <summary>
	/// Picks the mode banner, closes the curtains and slides the menu in. After 0.5 s it zeroes the
	/// speeds, shows a flagged new best and starts the coin award and notices. After a further 0.5
	/// s it enters ShowWinnings.
	/// </summary>
	public virtual IEnumerator ShowGameOverMenu()
	{
		om.RefreshSkipButtons();
		
		if(endlessMode)
		{
			bannerSurvivalMode.renderer.enabled = true;
			bannerArcadeMode.renderer.enabled = false;
		}
		else
		{
			bannerSurvivalMode.renderer.enabled = false;
			bannerArcadeMode.renderer.enabled = true;
		}
		
		int coinsEarned = (int)sm.GetGameStat(EStat.CoinsEarned);
	
		CloseCurtains();
		
		iTween.MoveTo(gameOverMenu, iTween.Hash("position",gameOverMenuPos,"time",1.0f,"easetype",iTween.EaseType.easeOutSine));
		yield return new WaitForSeconds(0.5f);
		
		speedClock.targetSpeed = 0;
		tongueControl.speedLevel = 0;
		
		CheckForNewBest();
		
		// On shorter screens the status bar is brought in only if it sits above y 11.
		if(!UsingIPhoneFive())
			if(utilitiesStatusBar.gameObject.transform.position.y > 11)
				utilitiesStatusBar.BringIn();
		
		backButtonEnabled = true;
			
		// Nothing is counted up when the round earned no coins.
		if(coinsEarned > 0)
			StartCoroutine(AwardCoins(coinsEarned));
		
		//YES IT'S HACKY
		if(PlayerPrefs.GetInt("MrFrog_TwitterPost_RewardGiven",0) == 0 &&
		   PlayerPrefs.GetInt("MrFrog_FacebookPost_RewardGiven",0) == 0)
			StartCoroutine(ShowFreeCoinsNotice());
		
		//Rate me prompt
		rateMe.RateGameCheck();
		
		yield return new WaitForSeconds(0.5f);
		
		if(DebugMode.DEBUG){
			Debug.Log("GameState is : " + getState());
		}
		
		StartCoroutine(setState(EGameState.ShowWinnings));
		yield break;
	}
	
	public virtual void DebugAwardCoins()
	{
		StartCoroutine(AwardCoins((int)sm.GetGameStat(EStat.CoinsEarned)));
	}
	/// <summary>
	/// Adds the award to the balance frame by frame, in steps of 100 above 1100 remaining, 50 above
	/// 110, 5 above 11, and 1 otherwise. Example: 1234 takes 2 steps of 100, 19 of 50 (reaching
	/// 84), 15 of 5 (reaching 9), then 9 of 1, for 45 frames.
	/// </summary>
	public virtual IEnumerator AwardCoins(int _coinsEarned)
	{
		//Let post game menu finish entering
		yield return new WaitForSeconds(1.0f);
		
		// With DoubleCoins, the amount is added to the CoinsEarned stat once more for display, and
		// the count-up total is doubled.
		if(playMan.HasItem(EItem.DoubleCoins)){

			GameObject.Find("VIPBadge").SendMessage("ShowRewardAnimation");
			audioMan.PlayFX(AudioFX.BonusTimeAwarded,1f);
			yield return new WaitForSeconds(0.5f);
			sm.Add(EStat.CoinsEarned,_coinsEarned);
			coinsEarnedDisplay.DoScore((int)sm.GetGameStat(EStat.CoinsEarned));
			_coinsEarned *= 2;
			yield return new WaitForSeconds(0.5f);
		}
		
		// The fade below drives the volume to zero, so it is saved here and restored after Stop.
		float prevCoinVolume = coinAwardSound.volume;
		int coinsDeduction = 1;
		
		if(!coinAwardSound.isPlaying){
			coinAwardSound.Play();
		}
		
		while(_coinsEarned > 0)
		{	
			if(_coinsEarned > 1100)
				coinsDeduction = 100;
			else if(_coinsEarned > 110 && _coinsEarned <= 1100)
				coinsDeduction = 50;
			else if(_coinsEarned > 11 && _coinsEarned <= 110)
				coinsDeduction = 5;
			else
				coinsDeduction = 1;
			
			//Increment num coins etc
			playMan.AddNumCoins(coinsDeduction);
			_coinsEarned -= coinsDeduction;
			us.UpdateMoney();
			
			// The display shows the award still to be counted, not the balance.
			coinsEarnedDisplay.DoScore(_coinsEarned);
			yield return null; //wait  next frame
		}
		
		//fade our coin sound
		while(coinAwardSound.volume > 0)
		{
			// At volume 1 and timeScale 1, the fade takes about one second.
			coinAwardSound.volume -= Time.deltaTime;
			yield return null;
		}
		
		coinAwardSound.Stop();
		coinAwardSound.volume = prevCoinVolume;
		
	}
	
	public virtual IEnumerator ShowFreeCoinsNotice()
	{
		freeCoinsNotice.Show();
		yield return new WaitForSeconds(3f);
		StartCoroutine(freeCoinsNotice.Hide());
	}
	
	public virtual void SetNewHighScore()
	{
		newBest = true;
	}
	
	/// <summary>
	/// newBest is consumed here, so each SetNewHighScore triggers the display once.
	/// </summary>
	public virtual void CheckForNewBest()
	{
		if(newBest)
		{
			newBestText.DoNewBest();
			newBest = false;
		}
	}
	public virtual void HideGameOverMenu()
	{
		iTween.MoveTo(gameOverMenu, iTween.Hash("position",gameOverMenuHiddenPos,"time",1.0f,"easetype",iTween.EaseType.easeOutSine));
		// Resets the new-best text's x to 60 and keeps its y and z.
		newBestText.transform.position = new Vector3(60.0f,newBestText.transform.position.y,newBestText.transform.position.z);
		
	}
	public virtual void ResetToMenu()
	{
		StartCoroutine(setState(EGameState.MainMenu));
		tongueDisabled = false;
	}
	
	/// <summary>
	/// Escape pauses only outside the tutorial. Touch is handled only while the tongue is enabled
	/// and touch is allowed.
	/// </summary>
	public virtual void ProcessInput()
	{
		if(playTutorial == false && Input.GetKeyDown(KeyCode.Escape) )
			PauseGame();
		
		if(!tongueDisabled && canProcessTouch){
			ProcessTouch();
		}
	}
	
	/// <summary>
	/// While Fire1 is held, the cursor's world position is added as a tongue vertex each frame. The
	/// tongue retracts on release, at maximum length, or after FrogOneMaxMovetime seconds of
	/// dragging.
	/// </summary>
	public virtual void ProcessMouse()
	{
		// While stunned, input is ignored and only the stun countdown advances.
		if(bIsFrozen)
		{
			ProcessFrozen();
			return;
		}
		
		if(Input.GetButtonDown("Fire1"))
		{
			bCanDragWithMouse = true;
			FrogOneMoveTimer = 0;
			
			prevMousePos = Vector3.zero;
			
			if(enableFingerTrail)
			{
				fingerTrail.emit = true;
			}
		}
		if(Input.GetButtonUp("Fire1"))
		{
			bCanDragWithMouse = false;
			RetractTongue();
			
			if(enableFingerTrail)
				fingerTrail.emit = false;
		}
		if(bCanDragWithMouse )
		{
			Vector3 mouseWorldPos;
			mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
			// z is zeroed so vertices lie on the play plane whatever the camera depth.
			mouseWorldPos.z = 0;
			currMousePos = mouseWorldPos;
			tongueControl.addVertex(mouseWorldPos);
			
			if(enableFingerTrail)
			{
				fingerTrail.transform.position = mouseWorldPos;
				Vector3 trailPos = fingerTrail.transform.position;
				// The trail follows the pointer but keeps its own depth, fingerTrailZPos.
				trailPos.z = fingerTrailZPos;
				fingerTrail.transform.position = trailPos;
			}
			
			prevMousePos = currMousePos;
			
			if(tongueControl.IsTongueLengthAtMaximum() == true)
			{
				RetractTongue();
				bCanDragWithMouse = false;	
			}
			
			FrogOneMoveTimer += Time.deltaTime;
			if(FrogOneMoveTimer > FrogOneMaxMovetime)
			{
				RetractTongue();
				bCanDragWithMouse = false;
			}
		}
	}
	
	public virtual void SetEnvironmentActive(bool _active)
	{

	}
	
	/// <summary>
	/// Clears the Freeze() stun once frozenTimer passes frozenDuration. The input methods call it
	/// in place of handling input.
	/// </summary>
	public virtual void ProcessFrozen()
	{
		frozenTimer += Time.deltaTime;
		if(frozenTimer > frozenDuration)
			bIsFrozen = false;	
	}
	/// <summary>
	/// A state machine on touchState. State 0 waits for a touch. State 1 checks whether the touch
	/// began on the frog. State 2 draws the tongue along the finger until release, maximum length
	/// or timeout, each of which returns to 0.
	/// </summary>
	public virtual void ProcessTouch()
	{
		if(bIsFrozen)
		{
			ProcessFrozen();
			return;
		}
		
		switch(touchState){

		case(0):
			
			if(enableFingerTrail) fingerTrail.emit = false;
			
			if(Input.touchCount > 0)
			{
				// Touch is a struct, so this is a copy. State 1 reads its phase on a later call
				// without refreshing it, so a touch that was not Began here holds state 1 until
				// every finger lifts.
				touch = Input.GetTouch(0);
				touchState = 1;
			}
			break;
		
		case(1): //check if touch lands in frog
			if(Input.touchCount == 0)
			{
				touchState = 0;
			}
			else if(touch.phase == TouchPhase.Began)
			{
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(new Vector3(touch.position.x,touch.position.y,0));
				float distance = 20f;
				// A radius-2 sphere is cast up to 20 units, against layer 8 only (1 << 8 = 256).
				int layerMask = 1 << 8;
				if(Physics.SphereCast(ray,2f,out hit,distance,layerMask))
				{
					allowDrag = true;
					frogAnim.Ready();
					FrogOneMoveTimer = 0;
					touchState = 2;
					
					// The start point is taken at depth 100 from the camera, with z zeroed to
					// match tongue vertices.
					initialTouchPos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,100));
					initialTouchPos.z = 0;
				}
			}
			break;
			
		case(2): //control the tongue
			if(Input.touchCount == 0)
			{
				touchState = 0;
				RetractTongue();
				
				if(enableFingerTrail) fingerTrail.emit = false;
			}
			else
			{
				touch = Input.GetTouch(0);
				touchPos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,100));
				touchPos.z = 0;
				
				//stand still threshold
				if(!passedThreshold)
				{
					// Until the finger moves moveThreshold from where it landed, the method
					// returns early. Vertices, sound and the timeout all wait until then.
					if(Vector3.Distance(initialTouchPos,touchPos) >= moveThreshold)
						passedThreshold = true;
					else
						return;
				}
				
				// Points at or below minTongueDrawHeight add no vertex, but the length and timeout
				// checks still run.
				if(touchPos.y > minTongueDrawHeight)
				{
					tongueControl.addVertex(touchPos);
					
					if(enableFingerTrail)
					{
						fingerTrail.transform.position = touchPos;
						Vector3 trailPos = fingerTrail.transform.position;
						trailPos.z = fingerTrailZPos;
						fingerTrail.transform.position = trailPos;
						
						if(fingerTrail.emit != true)
							fingerTrail.emit = true;
					}
					
					frogAnim.Up();
				}
				
				// Speed of the current touch in screen pixels per second.
				float vel = touch.deltaPosition.magnitude / touch.deltaTime;
				if(vel > tongueSoundSpeedThreshold)
				{
					//prevent playing these sounds every frame
					if(tongueSound == null)
					{
						tongueSound = audioMan.PlayTongueOut();
					}
				}
				
				if(tongueControl.IsTongueLengthAtMaximum() == true)
				{
					touchState = 0;
					RetractTongue();
					
					if(enableFingerTrail) fingerTrail.emit = false;
				}
				FrogOneMoveTimer += Time.deltaTime;
				if(FrogOneMoveTimer > FrogOneMaxMovetime)
				{
					touchState = 0;
					RetractTongue();
					
					if(enableFingerTrail) fingerTrail.emit = false;
				}				
			}
			break;		
		}
	}
	
	
	
	/// <summary>
	/// True only in touch state 2; mouse dragging never sets it.
	/// </summary>
	public virtual bool isDraggingTongue()
	{
		if(touchState == 2)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Common exit for every drag path. Resetting touchState and passedThreshold means the next
	/// drag needs a new frog hit and must pass the move threshold again.
	/// </summary>
	public virtual void RetractTongue()
	{	
		CanMoveFrogOneTongue = false;
		tongueControl.doRetractTongue();
		CanStartShooting = false;
		touchState = 0;
		frogAnim.Back();
		
		audioMan.PlayTongueBack();
		passedThreshold = false;
	}
	
	/// <summary>
	/// Stuns the player by retracting the tongue, flashing, and blocking input until ProcessFrozen
	/// ends it. Repeat calls during a stun do nothing and do not extend it.
	/// </summary>
	public virtual void Freeze()
	{
		if(bIsFrozen == false)
		{
			frogAnim.StopAllAnimations();
			
			bIsFrozen = true;
			frozenTimer = 0;
			RetractTongue();
			flash.Flash();
			
			if(enableFingerTrail) fingerTrail.emit = false;
			
			if(endlessMode)	
			battleList.CaughtBadTimeBug();
		}
	}
	/// <summary>
	/// In endless mode, restores one life at once and counts a time bug for objectives. In other
	/// modes it only logs.
	/// </summary>
	public virtual void AteGoodTimeBug()
	{
		if(DebugMode.DEBUG){
			Debug.LogWarning("ATE GOOD TIME BUG NO DELAY");
		}
		
		if(endlessMode)
		{
			StartCoroutine(battleList.RestoreOneLife(0));
		
			//ACHEIVEMENT: yummy time bugs
			om.Add(EObj.TimeBugsEaten,1f);
		}
	}
	/// <summary>
	/// Same as the other overload, except _delay is passed to RestoreOneLife.
	/// </summary>
	public virtual void AteGoodTimeBug(float _delay)
	{
		if(DebugMode.DEBUG){
			Debug.Log("ATE GOOD TIME BUG YEAH!");
		}
		
		if(DebugMode.DEBUG){
			Debug.Log("ENDLESS MODE: " + endlessMode);
		}
		
		if(endlessMode)
		{
			if(DebugMode.DEBUG){
				Debug.Log("About to yield for  : " +_delay);
			}
			
			if(DebugMode.DEBUG){
				Debug.Log("About to call RestoreOneLife on battlelist");
			}
			StartCoroutine(battleList.RestoreOneLife(_delay));
			
			//ACHEIVEMENT: yummy time bugs
			om.Add(EObj.TimeBugsEaten,1f);
		}
	}
	public virtual void AddTime()
	{
		levelTimer.AddTime(timeAwardAmount);
	}
	/// <summary>
	/// Removes a fixed 5 seconds, whereas AddTime uses timeAwardAmount.
	/// </summary>
	public virtual void SubtractTime()
	{
		levelTimer.SubtractTime(5.0f);
	}
	/// <summary>
	/// Resets per-round state: enters PlayGame, resets the battle list, destroys leftover BonusBug
	/// objects, reinitialises the tongue, and clears misses and coin drop rates. Then it sets up
	/// the timer by mode.
	/// </summary>
	public virtual void startGame()
	{
		StartCoroutine(setState(EGameState.PlayGame));
		battleList.Reset();
		
		timePlayed = 0;
	
		bonusBugCreated = false;
		GameObject[] bonusBugs = GameObject.FindGameObjectsWithTag("BonusBug");
		
		for(int i = 0; i < bonusBugs.Length; i++)
		{
			Destroy(bonusBugs[i]);
		}
		
		//to make sure in case the  tongue was left extended on game over
		tongueControl.InitTongue();
		
		numBugsMissed = 0;
		
		InitCoinDropRates();
		
		
		// The tutorial gets a 10-second timer that is not started here and no coin drop schedule.
		// Arcade resets and starts the timer. Endless deactivates it.
		if(playTutorial)
		{
			levelTimer.levelTimer = 10f;
			levelTimer.levelDuration = 10f;
		}
		else if(endlessMode == false)
		{
			levelTimer.setActive(true);
			levelTimer.ResetTimer();
			levelTimer.StartTimer();
			
			CalcNextCoinDropArcade();
		}
		else
		{
			levelTimer.setActive(false);
			CalcNextCoinDropEndless();
		}
		
		audioMan.ResetPlayFlySound();

	}
	public virtual EGameState getState()
	{
		return gameState;	
	}
	/// <summary>
	/// Hides UI tied to the state being left; most states need nothing. It switches on gameState,
	/// so it must be called while gameState still holds the old state.
	/// </summary>
	public virtual void exitState()
	{
		if(DebugMode.DEBUG){
			Debug.Log("Exiting State : " + gameState );
		}
		
		switch(gameState)
		{
		case EGameState.MainMenu:
			HideMainMenuButtons();
			break;
		case EGameState.HighScores:
			break;
		case EGameState.StartGame:
			break;
		case EGameState.PlayGame:
			break;
		case EGameState.GameOver:
			if(DebugMode.DEBUG){
				Debug.LogWarning("WILL THIS CAUSE BUGS???");
			}
			break;
		case EGameState.ExtrasMenu:
			break;
		case EGameState.SocialMenu:
			break;
		case EGameState.StatsMenu:
			break;
		case EGameState.HelpMenu:
			break;
		case EGameState.LevelEditor:
			break;
		case EGameState.MakeBet:
			break;
		case EGameState.ShowWinnings:	

			if(!UsingIPhoneFive())
				utilitiesStatusBar.Dismiss();
			HideGameOverMenu();
			break;
		case EGameState.ShopMainMenu:
			StartCoroutine(HideShopMainMenu(0));
			break;
		case EGameState.Paused:
			if(!UsingIPhoneFive())
				utilitiesStatusBar.Dismiss();
			break;
		case EGameState.Credits:
			break;
		case EGameState.ShowObjectives:
			iTween.MoveTo(objectivesBackButton, iTween.Hash("x",-40,"time",0.5f,"easetype",iTween.EaseType.easeInSine));
			HideObjectivesOnMainMenu();
			break;
		case EGameState.QuitPrompt:
			break;
		case EGameState.Intro:
			break;
		case EGameState.ChooseGameMode:
			HideGameModeButtons();
			break;
		case EGameState.Encore:
			break;
		case EGameState.InitEncore:
			break;
		case EGameState.EncorePrompt:
			break;
		case EGameState.ClothingMenu:
			StartCoroutine(HideClothingMenu(0));
			// Leaving the clothing menu puts the frog back at (0, -22.39, 12).
			frogAnim.transform.position = new Vector3(0,-22.39f,12);
			break;
		case EGameState.UtilitiesMenu:
			StartCoroutine(HideUtilitiesMenu(0));
			break;
		case EGameState.CoinMenu:
			StartCoroutine(HideCoinMenu(0));
			break;
		case EGameState.StageMenu:
			break;
			
		}
	}
	/// <summary>
	/// On tall screens, also moves the status bar to y 13.
	/// </summary>
	public virtual void GotoMainMenu()
	{
		StartCoroutine(setState(EGameState.MainMenu));
		
		if(UsingIPhoneFive())
		{
			iTween.MoveTo(utilitiesStatusBar.gameObject,iTween.Hash("y",13,"time",0.66f));
		}
	}

	/// <summary>
	/// True when height/width is at least 1.75. Example: 1136/640 ≈ 1.775 passes, while 960/640 =
	/// 1.5 does not. Landscape sizes give ratios below 1 and fail.
	/// </summary>
	public virtual bool UsingIPhoneFive()
	{
		bool result = false;
		float screenRatio = (((float)Screen.height))/((float)Screen.width);
		
		if(screenRatio >= 1.75f)
			result = true;
		else
			result = false;
		
		return result;
	}

	public virtual void ShowTwinkles()
	{
		// Each Twinkle-tagged object must carry a Twinkle component, or the cast result is null.
		GameObject[] twinkles = GameObject.FindGameObjectsWithTag("Twinkle");
		

		for(int i = 0 ;i < twinkles.Length;i++)
		{

			Twinkle script = (Twinkle)twinkles[i].GetComponent(typeof(Twinkle));
			script.SetActive(true);
		}
	}
	/// <summary>
	/// Only when ads are enabled: hides the banner unless showingOpenClik is set. Either way it
	/// hides the no-ads button and clears bannerAdVisible, so ShowAdBanner can run again.
	/// </summary>
	public virtual void HideAdBanner()
	{

		if(admobEnabled)
		{
			if(showingOpenClik)
			{
			}
			else
			{
				adBanner.Hide();
				if(DebugMode.DEBUG){
					Debug.Log("HIDING AD MOB AD BANNER");
				}
			}
			noAdsButton.active = false;
			bannerAdVisible = false;
		}
	}
	public virtual void ShowAdBanner()
	{
		// bannerAdVisible stops repeat shows.
		if(bannerAdVisible)
		{
			if(DebugMode.DEBUG){
				Debug.Log("bannerAdVisible is TRUE, returning without trying to display ad");
			}
			return;
		}
		
		if(admobEnabled)
		{
			// The flag is set before ShowOpenClick, which returns false in this class, so the
			// banner path follows.
			bannerAdVisible = true;	
			if(ShowOpenClick())
				return;
			
			adBanner.Show();
			noAdsButton.active = true;
			noAdsButton.SendMessage("OpenClikBanner",false);
			showingOpenClik = false;
			
			this.LogFlurryEvent("ShowAdBanner:AdMob");
		}
	}
	public virtual void BannerCheck()
	{

	}
	public virtual void OpenClikInterstitialClosed()
	{

	}
	public virtual void OpenClikAdIsReady(bool _ready)
	{

	}
	public virtual bool ShowOpenClick()
	{

		return false;
	}
}
