/*
 * Handles the in-game economy and menus around a round: it loads the coin drop tuning, awards
 * coins with particle feedback, plays bug-catch explosions, and pauses or resumes play, including
 * app suspension. It also drives the pause, objectives and shop panels and the sound and music
 * toggles. Pause state is shared: PauseGame stores gameState in gamePlayState and the time scale
 * in oldTimeScale, and ResumeGame, WaitForResume and DelayedResume restore them in that order.
 * Most button handlers return early while disableBackgroundButtons is set, and that flag is raised
 * by the first-purchase prompt. State changes go through the setState coroutine, except in the
 * objectives handlers, which assign gameState directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

public partial class GameControl : MonoBehaviour
{
	/// <summary>
	/// Resets the coin counter and reads drop tuning from pt's gameplay values by key. Arcade and
	/// endless each get a min and max, and the two CalcNextCoinDrop methods draw from them, so this
	/// must run before either one.
	/// </summary>
	public virtual void InitCoinDropRates()
	{
		coinDropCount = 0;
		chanceToActuallyDropCoin = UnityBuiltins.parseFloat(pt.GetGamePlayValue("ActualCoinDropChance"));

		minCoinDropRateArcade = UnityBuiltins.parseInt(pt.GetGamePlayValue("MinCoinDropRateArcade"));
		maxCoinDropRateArcade = UnityBuiltins.parseInt(pt.GetGamePlayValue("MaxCoinDropRateArcade"));

		minCoinDropRateEndless = UnityBuiltins.parseInt(pt.GetGamePlayValue("MinCoinDropRateEndless"));
		maxCoinDropRateEndless = UnityBuiltins.parseInt(pt.GetGamePlayValue("MaxCoinDropRateEndless"));
	}

	public virtual void CalcNextCoinDropArcade()
	{
		// Integer Random.Range excludes its upper bound, so the +1 makes the max inclusive: with
		// min 5 and max 8 the result is 5, 6, 7 or 8.
		singleCoinDropRateArcade = UnityEngine.Random.Range(minCoinDropRateArcade, maxCoinDropRateArcade + 1);
	}
	
	public virtual void CalcNextCoinDropEndless()
	{
		// Uses the same inclusive draw as the arcade version, but with the endless bounds.
		singleCoinDropRateEndless = UnityEngine.Random.Range(minCoinDropRateEndless, maxCoinDropRateEndless + 1); 
		if (DebugMode.DEBUG) Debug.Log("NextCoinDropEndless : " + singleCoinDropRateEndless);
	}

	/// <summary>
	/// Spawns particles and a floating text at _pos and adds _amount to the CoinsEarned stat. The
	/// on-screen total is then refreshed from the stat rather than from _amount.
	/// </summary>
	public virtual void CoinPackCollected(Vector3 _pos,int _amount)
	{
		GameObject particles = null;
		GameObject coinText = null;
		int coins = 0;
		
		particles = (GameObject)Instantiate(coinParticles,_pos,Quaternion.identity);
		coinText = (GameObject)Instantiate(smallCoinText,_pos,Quaternion.identity);
		// The amount reaches the text object through SendMessage, so its prefab needs a DoInit
		// handler that accepts an int.
		coinText.SendMessage("DoInit",_amount);
		coins = _amount;
		// The emission set below uses integer division before the float cast: 25 coins emit 2
		// particles, and fewer than 10 coins emit none.
		sm.Add(EStat.CoinsEarned,coins);
		(((ParticleEmitter)particles.GetComponent(typeof(ParticleEmitter)))).minEmission = (float)(coins/10);
		(((ParticleEmitter)particles.GetComponent(typeof(ParticleEmitter)))).maxEmission = (float)(coins/10);
		audioMan.PlayFX(AudioFX.CoinJump,1.0f);
		guiCoinsEarnedDisplay.DoScore((int)(sm.GetGameStat(EStat.CoinsEarned)));
	}
	
	/// <summary>
	/// Unlike CoinPackCollected, this emits one particle per coin, widens the random velocity to 40
	/// on x and y, and shows no floating text.
	/// </summary>
	public virtual void DropBlitzCoins(Vector3 _pos,int _coins)
	{
		GameObject particles = null;
		int coins = _coins;
		audioMan.PlayFX(AudioFX.CoinJump,1.0f);
		particles = (GameObject)Instantiate(coinParticles,_pos,Quaternion.identity);
		coins = _coins;
		sm.Add(EStat.CoinsEarned,coins);
		(((ParticleEmitter)particles.GetComponent(typeof(ParticleEmitter)))).minEmission = coins;
		(((ParticleEmitter)particles.GetComponent(typeof(ParticleEmitter)))).maxEmission = coins;
		(((ParticleEmitter)particles.GetComponent(typeof(ParticleEmitter)))).rndVelocity = new Vector3(40.0f,40.0f,0);
		guiCoinsEarnedDisplay.DoScore((int)(sm.GetGameStat(EStat.CoinsEarned)));
	}

	/// <summary>
	/// Maps each fly type to its explosion style. Any other fly type produces no effect.
	/// </summary>
	public virtual void CreateBugExplosion(Vector3 _pos,EFlyType _flyType)
	{
		if ((_flyType == EFlyType.NormalFly))
		{
			FireExplosion(SFX.Pink,_pos);
		}
		else if ((_flyType == EFlyType.NormalFlyTwo))
		{
			FireExplosion(SFX.Green,_pos);
		}
		else if ((_flyType == EFlyType.NormalFlyThree))
		{
			FireExplosion(SFX.Red,_pos);
		}
		else if ((_flyType == EFlyType.FastFly))
		{
			FireExplosion(SFX.Fast,_pos);
		}
		else if ((_flyType == EFlyType.ShieldFly))
		{
			FireExplosion(SFX.Strong,_pos);
		}
		else if ((_flyType == EFlyType.FreezeFly))
		{
			FireExplosion(SFX.Freeze,_pos);
		}
		else if ((_flyType == EFlyType.BadFly))
		{
			FireExplosion(SFX.Bad,_pos);
		}
		else if ((_flyType == EFlyType.MultiplierFly))
		{
			FireExplosion(SFX.Multiplier,_pos);
		}
	}
	
	/// <summary>
	/// Plays two independent effects: a diamond flash, unless disabled, and a bug-catch explosion.
	/// With useSFX set, the explosion comes from pooled objects; without it, fresh objects are
	/// instantiated and destroyed on a timer.
	/// </summary>
	public virtual void FireExplosion(SFX _sfxType,Vector3 _pos)
	{
		if (!disableDiamondFlash)
		{
			int i = 0;
			int length = diamondArray.Length;
			// Takes the first diamond whose renderer is off and treats it as idle. If every
			// diamond is already showing, no flash plays for this catch.
			while (i < length){
				GameObject diamond = diamondArray[i];
				if (!diamond.renderer.enabled)
				{
					DiamondFlash diamondFlash = (DiamondFlash)diamond.GetComponent(typeof(DiamondFlash));
					
					diamondFlash.Explode(_pos,tongueControl.GetTongueAngle());
					break;
				}
				i++;
			}
		}
		
		if (useSFX)
		{
		if (!disableExplosions)
		{
		// The pool is indexed by the SFX enum value, so SFXArray must be ordered like SFX. The
		// first entry that is not processing gets used; if all are busy, the explosion is dropped.
		foreach( GameObject fx in SFXArray[(int)(_sfxType)].fxArray){
			SfxBugCatch sfxBugCatch = (SfxBugCatch)fx.GetComponent(typeof(SfxBugCatch));
			
			if (!sfxBugCatch.canProcess)
			{
				
				sfxBugCatch.Explode(_pos);
				return;
				
			}
		}
		}
		}
		else
		{
			// On this path, Pink through Strong only pick a tint. Freeze, Bad and Multiplier
			// instead spawn their own prefab, SFXPrefabs 5, 6 and 7, and leave the tint white.
			Color color = Color.white;
			GameObject fx = null;
			if ((_sfxType == SFX.Pink))
			{
				color = new Color(0.99215686f,0.5764706f,0.58431375f,1f);
			}
			else if ((_sfxType == SFX.Green))
			{
				color = new Color(0.18039216f,0.6313726f,0.22352941f,1f);
			}
			else if ((_sfxType == SFX.Red))
			{
				color = new Color(0.972549f,0.078431375f,0.078431375f,1f);
			}
			else if ((_sfxType == SFX.Fast))
			{
				color = new Color(0.9411765f,0.77254903f,0.02745098f,1f);
			}
			else if ((_sfxType == SFX.Strong))
			{
				color = new Color(0.039215688f,0.6313726f,0.98039216f,1f);
			}
			else if ((_sfxType == SFX.Freeze))
			{
				fx = (GameObject)Instantiate(SFXPrefabs[5],_pos,Quaternion.identity);
				fx.SendMessage("Explode",_pos);
				Destroy(fx,1.2f);
			}
			else if ((_sfxType == SFX.Bad))
			{
				fx = (GameObject)Instantiate(SFXPrefabs[6],_pos,Quaternion.identity);
				fx.SendMessage("Explode",_pos);
				Destroy(fx,1.2f);
			}
			else if ((_sfxType == SFX.Multiplier))
			{
				fx = (GameObject)Instantiate(SFXPrefabs[7],_pos,Quaternion.identity);
				fx.SendMessage("Explode",_pos);
				Destroy(fx,1.2f);
			}
			
			// The generic explosion spawns for every type on this path, on top of any special
			// prefab. It is tinted by overwriting colour keys 0 to 4 of its child
			// ParticleAnimator.
			fx = (GameObject)Instantiate(newBugCatchExplosion,_pos,Quaternion.identity);
			ParticleAnimator pa = (ParticleAnimator)fx.GetComponentInChildren(typeof(ParticleAnimator));
			Color[] arregloColor = pa.colorAnimation;
			arregloColor[0] = color;
			arregloColor[1] = color;
			arregloColor[2] = color;
			arregloColor[3] = color;
			arregloColor[4] = color;
			pa.colorAnimation = arregloColor;
			
			Destroy(fx,2.0f);
		}
	}
	
	/// <summary>
	/// Unity calls this with true when the app goes to the background and false when it returns. A
	/// round in PlayGame or Encore is paused unless the tutorial is running; no other state is
	/// touched.
	/// </summary>
	public virtual void OnApplicationPause(bool _paused)
	{
		var state = getState();
		
		if ((state==EGameState.PlayGame)||(state==EGameState.Encore))
	    {
	    	if (_paused && (playTutorial == false))
			{
				if (DebugMode.DEBUG) Debug.Log("Pausing game in progress");
	  			PauseGame();		
			}
		}
	
		if (_paused)
		{
			appSuspended = true;
		}
		else
		{
			// Each flag is cleared and saved before its reward is granted, so one set flag yields
			// at most one reward across later resumes.
			if (PlayerPrefs.GetInt("DoFaceBookLikeCheck") == 1)
			{
				if (DebugMode.DEBUG) Debug.Log("Doing facebook like check");
				PlayerPrefs.SetInt("DoFaceBookLikeCheck", 0);
				PlayerPrefs.Save();
				DoFaceBookLikeReward();
			}
			if (PlayerPrefs.GetInt("DoTwitterLikeCheck") == 1)
			{
				PlayerPrefs.SetInt("DoTwitterLikeCheck", 0);
				PlayerPrefs.Save();
				DoTwitterLikeReward();
			}
			// The 0 default makes this branch run on the first resume only; after that the key
			// reads 1. The branch only logs in debug builds.
			if (PlayerPrefs.GetInt("HasCheckedForValidDownload", 0) == 0)
			{
				if (DebugMode.DEBUG) Debug.Log("AppCheck");
				if (DebugMode.DEBUG) Debug.LogWarning("Need Android Code Here");
				PlayerPrefs.SetInt("HasCheckedForValidDownload", 1);
			}
		}
	}

	/// <summary>
	/// Acts only in PlayGame or Encore outside the tutorial. The values stored in gamePlayState and
	/// oldTimeScale are what the resume path restores later.
	/// </summary>
	public virtual void PauseGame()
	{
		var state = getState();
		
		if ((state==EGameState.PlayGame)||(state==EGameState.Encore))
	 	{
			if (playTutorial == false)
			{
				DisableUI(1.0f);
				// gameState is saved here instead of the local state, and DelayedResume hands it
				// back to setState.
				gamePlayState =  gameState;
				FlurryControl.LogEvent("MenuInGame:PauseButton",false);
				StartCoroutine(setState(EGameState.Paused));
						
		 		menuMaskBlack.ShowMask(-2.0f);
		 		
		 		oldTimeScale = Time.timeScale;
				// A time scale of 0 freezes scaled time, so the pause-menu tweens started next use
				// ignoretimescale to keep moving.
				Time.timeScale = 0;
				HidePauseButton();
		        om.ShowObjectives();
		        ShowObjectivesAtPauseMenu();
				levelTimer.StopTimer();
			}
		}
	}

	/// <summary>
	/// Acts only from Paused and only while background buttons are unblocked. The actual resume is
	/// split across WaitForResume and DelayedResume.
	/// </summary>
	public virtual void ResumeGame()
	{
		if (disableBackgroundButtons) return;
		var state = getState();
		
		if (state==EGameState.Paused)
	 	{
			DisableUI(1.0f);
			FlurryControl.LogEvent("MenuPause:ResumeButton",false);
			HideObjectivesAtPauseMenu();
			menuMaskBlack.HideMask();
		
			WaitForResume();
		}
	}
	
	public virtual void WaitForResume()
	{
		if (DebugMode.DEBUG) Debug.LogWarning("TODO : Add Slight delay here");
		// Time scale has to be restored before the coroutine starts, because WaitForSeconds counts
		// scaled time and would never finish at a scale of 0.
		Time.timeScale = oldTimeScale;
		StartCoroutine(DelayedResume());
	}
	
	public virtual IEnumerator DelayedResume()
	{
		// Leaves half a second between unfreezing time and returning control to the saved gameplay
		// state and the level timer.
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(setState(gamePlayState));
		levelTimer.StartTimer();
	}
	
	/// <summary>
	/// Abandons the round. It stops the freeze effect, the timer and the flies, resets the tongue
	/// combo and speed, saves progress and rebuilds the battle list, then sets MainMenu last.
	/// </summary>
	public virtual void PauseMenuHomeButtonPressed()
	{
	    if (disableBackgroundButtons) return;
	    DisableUI(1.0f);
	    
	    menuMaskBlack.HideMask(0.2f);
	    StartCoroutine(freezeImage.HideFreeze());
		if (endlessMode)
			battleList.CleanUpEndlessMode();
		FlurryControl.LogEvent("MenuPause:HomeButton",false);
		audioMan.StopFreezeMusic();
		levelTimer.setActive(false);
		levelTimer.StopTimer();
		levelTimer.setTime(0);
		tongueControl.ResetTongue();
		frogControl.HideScore();
		battleList.DisableAllFliesOnScreen();
		// The time scale is forced back to 1 because PauseGame left it at 0, and this path never
		// goes through WaitForResume.
		Time.timeScale = 1;
	    doFreezeEffect = false;
	HideFreezeMessage();
	bIsFrozen = false;
	tongueControl.numCombosInARow = 0;
	tongueControl.speedLevel = 0;
		
		am.SaveProgress();
	speedClock.InitLevels();
	speedClock.SetTargetSpeed(0);
	HidePauseButton();
	HideObjectivesAtPauseMenu();
	CloseCurtains();
	battleList.Reset();
	battleList.InitLevel();
	// Leaving mid-tutorial clears the tutorial flag and cleans up its objects.
	if(playTutorial)
	{
		playTutorial = false;
		battleList.CleanUpTutorial();
	}
	if( UsingIPhoneFive() )
	{
		// On the iPhone 5 layout the status bar is moved to y 13, the same spot HideStatusBar
		// uses, rather than dismissed.
		iTween.MoveTo( utilitiesStatusBar.gameObject, iTween.Hash(  "y",13, "time",.66f ) );
	}
	if (DebugMode.DEBUG) Debug.Log("Setting state to main menu");
	StartCoroutine(setState(EGameState.MainMenu));
	}

	/// <summary>
	/// Restarts the round from the pause menu. It resets the battle list, sets cannon shots to 3
	/// and the timer to 60 s, resets the tongue, speed clock, missed-bug count and active
	/// objectives, and restarts through the curtains.
	/// </summary>
	public virtual void PauseMenuRetryButtonPressed()
	{
	    if (disableBackgroundButtons) return;
	    DisableUI(1.0f);
	    
	    menuMaskBlack.HideMask(0.2f);
	    StartCoroutine(freezeImage.HideFreeze());
	    
		if (endlessMode)
			battleList.CleanUpEndlessMode();
		
		audioMan.StopFreezeMusic();
		battleList.Reset();
		FlurryControl.LogEvent("MenuPause:RetryButton",false);
		Time.timeScale = 1;
		HideObjectivesAtPauseMenu();
		StartCoroutine(frogAnim.Welcome(0.25f));
		battleList.happyEndingInit = false;
		battleList.maxCannonShots = 3;
		battleList.ResetSquadFrequency();
		battleList.DisableAllFliesOnScreen();
		levelTimer.DestroyClockSound();
		// Both the duration and the current time are set, so the clock starts full at 60.
		levelTimer.levelDuration = 60;
		levelTimer.setTime(60);

		// Everything after this line runs at once; the switch to StartGame only happens 1.25 s
		// later inside the coroutine.
		StartCoroutine(CloseAndOpenCurtains());
	
		tongueControl.ResetTongue();
		speedClock.InitLevels();
	    audioMan.PlayFX(AudioFX.StartGameClapping,1.0f);
		doFreezeEffect = false;
		HideFreezeMessage();
		speedClock.SetTargetSpeed(0);
		tongueControl.InitTongue();
		numBugsMissed = 0;
		om.ResetActiveObjectives();
		om.ShowObjectives();
		Time.timeScale = 1;

		if(playTutorial)
		{
			playTutorial = true;
			battleList.CleanUpTutorial();
		}
	}
	/// <summary>
	/// The score reset and the switch to StartGame happen while the curtains are closed, 1.25 s
	/// after they begin closing.
	/// </summary>
	public virtual IEnumerator CloseAndOpenCurtains()
	{
		CloseCurtains();
		yield return new WaitForSeconds(1.25f);
	    frogControl.ResetScore();
	    StartCoroutine(setState(EGameState.StartGame));
		OpenCurtains();
	}
	
	public virtual void RefreshOptionsDisplay()
	{
		// Missing keys default to 1, which means on. The toggles return early while background
		// buttons are disabled or during QuitPrompt, so a refresh in those states changes nothing.
		if (PlayerPrefs.GetInt("sound_on", 1) == 1) TurnOnSound(); else TurnOffSound();
		if (PlayerPrefs.GetInt("music_on", 1) == 1) TurnOnMusic(); else TurnOffMusic();
	}
	
	
	/// <summary>
	/// Each toggle keeps its on and off buttons mutually exclusive, updates the audio manager and
	/// stores the choice in PlayerPrefs. The music toggles also log an analytics event; the sound
	/// toggles do not.
	/// </summary>
	public virtual void TurnOnMusic()
	{
		if (disableBackgroundButtons) return;
		if (gameState == EGameState.QuitPrompt)
		{
			return;
		}
		
		FlurryControl.LogEvent("MenuMain:MusicOn",false);
		
		musicOnButton.active = true;
		musicOffButton.active = false;
		audioMan.TurnOnMusic();
		PlayerPrefs.SetInt("music_on", 1);
	}
	
	public virtual void TurnOffMusic()
	{
		if (disableBackgroundButtons) return;
		if (gameState == EGameState.QuitPrompt)
		{
			return;
		}
		FlurryControl.LogEvent("MenuMain:MusicOff",false);
		
		musicOffButton.active = true;
		musicOnButton.active = false;
		audioMan.TurnOffMusic();
		PlayerPrefs.SetInt("music_on", 0);
	}

	public virtual void TurnOnSound()
	{
		if (disableBackgroundButtons) return;
		if (gameState == EGameState.QuitPrompt)
		{
			return;
		}
		
		soundOnButton.active = true;
		soundOffButton.active = false;
		PlayerPrefs.SetInt("sound_on", 1);
		audioMan.EnableFX();
	}

	public virtual void TurnOffSound()
	{
		if (disableBackgroundButtons) return;
		if (gameState == EGameState.QuitPrompt)
		{
			return;
		}
		
		soundOffButton.active = true;
		soundOnButton.active = false;
		PlayerPrefs.SetInt("sound_on", 0);
		audioMan.DisableFX();
	}
 
	public virtual void ShowObjectivesAtPauseMenu()
	{
		    // ignoretimescale lets these tweens run while PauseGame holds the time scale at 0. The
		    // objectives panel moves in local space and the frame moves in world space.
		    iTween.MoveTo( objectivesPauseMenu, iTween.Hash( "position", objectivesPauseMenuPosVisible, "time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", true, "ignoretimescale", true) );
		    iTween.MoveTo( pauseMenuFrame, iTween.Hash( "position", pauseMenuFrameVisiblePos, "time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", false, "ignoretimescale", true) );
	}
	public virtual void HideObjectivesAtPauseMenu()
	{		
		    iTween.MoveTo( objectivesPauseMenu, iTween.Hash( "position", objectivesPauseMenuPosHidden, "time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", true, "ignoretimescale", true) );
		    iTween.MoveTo( pauseMenuFrame, iTween.Hash( "position", pauseMenuFrameHiddenPos, "time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", false, "ignoretimescale", true) );

	}

	public virtual void ShowObjectivesAtEndGame()
	{
		iTween.MoveTo( objectives, iTween.Hash( "position", objectivesEndGamePosVisible, "time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", false, "ignoretimescale", true) );
	}
	public virtual void HideStatusBar()
	{
		// The iPhone 5 layout slides the bar instead of dismissing it. ShowStatusBar mirrors this
		// with a 0.5 s delay.
		if( UsingIPhoneFive() )
		{
			iTween.MoveTo( utilitiesStatusBar.gameObject, iTween.Hash(  "y", 13, "time", .66f, "delay", 0f ) );
		}
		else
		{
			utilitiesStatusBar.Dismiss();
		}
	}
	public virtual void ShowStatusBar()
	{
		if( UsingIPhoneFive() )
		{
			iTween.MoveTo( utilitiesStatusBar.gameObject, iTween.Hash(  "y",  5.136258f, "time", .66f, "delay", .5f ) );
		}
		else
		{
			utilitiesStatusBar.BringIn();
		}
	}

	public virtual void  HideObjectivesAtEndGame()
	{		
		iTween.MoveTo( objectives, iTween.Hash( "position", objectivesEndGamePosHidden, "time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", false, "ignoretimescale", true ) );
	}
	
	public virtual void ShowObjectivesOnMainMenu()
	{
		// Main-menu tweens respect the time scale, unlike the pause-menu ones. This overload uses
		// a fixed 0.1 s delay.
		iTween.MoveTo( objectives, iTween.Hash( "position", objectivesMainMenuPosVisible, "delay",.1f, "time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", false, "ignoretimescale", false) );
		// objectivesVisibleOnMainMenu stops both objectives buttons from reopening a panel that is
		// already showing.
		objectivesVisibleOnMainMenu = true;
		HideMenuMasks();
	}
	
	public virtual void ShowObjectivesOnMainMenu(float _delay)
	{
		iTween.MoveTo( objectives, iTween.Hash( "position", objectivesMainMenuPosVisible, "delay",_delay,"time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", false, "ignoretimescale", false) );
		objectivesVisibleOnMainMenu = true;
		HideMenuMasks();
	}
	public virtual void HideObjectivesOnMainMenu()
	{		
		iTween.MoveTo( objectives, iTween.Hash( "position", objectivesMainMenuPosHidden, "time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", false, "ignoretimescale", false ) );
		objectivesVisibleOnMainMenu = false;
	}
	/// <summary>
	/// Hides the main-menu buttons, and the panel and its back button both arrive after a 1.0 s
	/// delay. gameState is assigned directly instead of through setState.
	/// </summary>
	public virtual void ObjectivesButtonPressed()
	{
		if (disableBackgroundButtons) return;
		if(gameState == EGameState.QuitPrompt)
		{
			return;
		}
		
		if(objectivesVisibleOnMainMenu == false)
		{
			DisableUI(1.0f);
			HideMainMenuButtons();
			iTween.MoveTo(objectivesBackButton,iTween.Hash( "x", 0, "delay",1.0f, "time", .5f, "easetype", iTween.EaseType.easeInSine ));
	        om.RefreshSkipButtons();
	        
			ShowObjectivesOnMainMenu(1.0f);
			FlurryControl.LogEvent("MenuMain:ObjectivesButton",false);
			
			gameState = EGameState.ShowObjectives;
		}
	}
	
	/// <summary>
	/// The game-over variant uses a 0.5 s delay, hides the status bar and leaves gameState
	/// unchanged. Its back handler sets ShowWinnings.
	/// </summary>
	public virtual void ObjectivesGameOverButtonPressed()
	{
		if (disableBackgroundButtons) return;
		if (objectivesVisibleOnMainMenu == false)
		{
			HideGameOverMenu();
			DisableUI(1.0f);
			iTween.MoveTo(objectivesGameOverBackButton,iTween.Hash( "x", 0, "delay",0.5f, "time", .5f, "easetype", iTween.EaseType.easeInSine ) );
	        om.RefreshSkipButtons();

			ShowObjectivesOnMainMenu(0.5f);
			HideStatusBar();
			FlurryControl.LogEvent("MenuGameOver:ObjectivesButton",false);
		}
	}
	 
	/// <summary>
	/// Slides the back button off to x -40, brings the main menu back after 0.5 s and refreshes the
	/// badges after 1.0 s.
	/// </summary>
	public virtual void ObjectivesBackButtonPressed()
	{
		if (disableBackgroundButtons) return;
		DisableUI(1.0f);
		iTween.MoveTo(objectivesBackButton,iTween.Hash( "x", -40, "time", .5f, "easetype", iTween.EaseType.easeInSine ));
		HideObjectivesOnMainMenu();
		StartCoroutine(MoveMainMenuIntoPlace(0.5f));
		gameState = EGameState.MainMenu;
		ShowTwinkles();
		
		StartCoroutine(ShowBadges(1.0f));
	}
	
	/// <summary>
	/// Waits _delay seconds of scaled time, then updates the badges.
	/// </summary>
	public virtual IEnumerator ShowBadges(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		bm.UpdateBadges();
	}
	public virtual void ObjectivesGameOverBackButtonPressed()
	{
		if (disableBackgroundButtons) return;
		
		DisableUI(1.0f);
		iTween.MoveTo(objectivesGameOverBackButton,iTween.Hash( "x", -40, "time", .5f, "easetype", iTween.EaseType.easeInSine ));
		HideObjectivesOnMainMenu();
		StartCoroutine(ShowGameOverMenuFromObjectives());
		gameState = EGameState.ShowWinnings;
	}
	public virtual void ShowPauseButton()
	{
		    iTween.MoveTo( pauseButton, iTween.Hash( "position", pauseButtonVisiblePos, "time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", false, "ignoretimescale", true) );

	}
	public virtual void HidePauseButton()
	{
		    iTween.MoveTo( pauseButton, iTween.Hash( "position", pauseButtonHiddenPos, "time", .5f, "easetype", iTween.EaseType.easeInOutSine , "islocal", false, "ignoretimescale", true) );

	}
	public virtual void ShareScore()
	{
		if (DebugMode.DEBUG) Debug.Log("ANDROID TO DO : SHARE SCORE");
	}

	public virtual bool IsEndlessMode()
	{
		return endlessMode;
	}
	
	//GAME SHOP UI
	public virtual IEnumerator ShowShopMainMenu(float _delay)
	{
		// After _delay, brings in the three category buttons and the back button. BackButtonFix is
		// told the back button should be visible after 0.9 s, and the hide path uses 0.4 s.
		yield return new WaitForSeconds(_delay);
		clothingButton.BringIn();
		utilitiesButton.BringIn();
		coinsButton.BringIn();
		shopMainMenuBackButton.BringIn();
		StartCoroutine(((BackButtonFix)shopMainMenuBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeVisible(0.9f));
	}
	
	//GAME SHOP UI
	public virtual IEnumerator HideShopMainMenu(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		clothingButton.Dismiss();
		utilitiesButton.Dismiss();
		coinsButton.Dismiss();
		shopMainMenuBackButton.Dismiss();
		StartCoroutine(((BackButtonFix)shopMainMenuBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeHidden(0.4f));
	}

	/// <summary>
	/// The shop buttons only log an event and request a state change through setState.
	/// </summary>
	public virtual void ClothingMenuButtonPressed()
	{
		if (disableBackgroundButtons) return;
		this.LogFlurryEvent("MenuShopSelect:Clothing");
		StartCoroutine(setState(EGameState.ClothingMenu));
	}

	public virtual void UtilitiesMenuButtonPressed()
	{
		if (disableBackgroundButtons) return;
		this.LogFlurryEvent("MenuShopSelect:Utilities");
		StartCoroutine(setState(EGameState.UtilitiesMenu));
	}

	public virtual void StagesMenuButtonPressed()
	{
	}

	public virtual void CoinMenuButtonPressed()
	{
		if (disableBackgroundButtons) return;
		this.LogFlurryEvent("MenuShopSelect:Coins");
		StartCoroutine(setState(EGameState.CoinMenu));
	}
	
	public virtual IEnumerator ShowUtilitiesMenu(float _delay)
	{
		((UIScrollList)GameObject.Find("_UtilitiesList").GetComponent(typeof(UIScrollList))).ScrollListTo(0);
		
		// The list is scrolled to the top before the delay, so it opens at its first item. One
		// second after the menu arrives, owning the tongue-length item adds progress to its
		// objective.
		yield return new WaitForSeconds(_delay);		
		utilitiesMenu.BringIn();
		utilitiesStatusBar.BringIn();
		
		yield return new WaitForSeconds(1.0f);
		
		if (playMan.ItemCount(EItem.IncreaseTongueLength) > 0)
            om.Add(EObj.BuyIncreaseTongueLength,1.0f);
		
		bm.UpdateBadges();
	}
	
	public virtual IEnumerator HideUtilitiesMenu(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		utilitiesMenu.Dismiss();
		utilitiesStatusBar.Dismiss();
		
		((UIScrollList)GameObject.Find("_UtilitiesList").GetComponent(typeof(UIScrollList))).ScrollListTo(0);
		yield return new WaitForSeconds(1.0f);				
	}
	
	public virtual IEnumerator ShowCoinMenu(float _delay)
	{
		// The masks appear at once, before the delay, and the first-purchase check runs every time
		// this menu opens.
		ShowMenuMasks();
		((UIScrollList)GameObject.Find("_CoinsList").GetComponent(typeof(UIScrollList))).ScrollListTo(0);
		yield return new WaitForSeconds(_delay);		
		coinMenu.BringIn();
		utilitiesStatusBar.BringIn();
		
		ShowFirstPurchasePrompt();
	}

	public virtual void ShowFirstPurchasePrompt()
	{
		// The key defaults to 0, so the prompt keeps showing until something sets it to a nonzero
		// value, which nothing here does. While it shows, every guarded button and uiMan input
		// stays blocked until HideFirstPurchasePrompt.
		if (PlayerPrefs.GetInt("MrFrog_FirstPurchase", 0) == 0)
		{
			showFirstPurchaseDialogDisplay = true;
			menuMaskBlack.ShowMask();
			firstPurchasePanel.BringIn();
			disableBackgroundButtons = true;
			uiMan.blockInput = true;
		}
	}

	public virtual void HideFirstPurchasePrompt()
	{
		showFirstPurchaseDialogDisplay = false;
		menuMaskBlack.HideMask(0.2f);
		firstPurchasePanel.Dismiss();
		disableBackgroundButtons = false;
		uiMan.blockInput = false;
	}

	public virtual IEnumerator HideCoinMenu(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		coinMenu.Dismiss();
		utilitiesStatusBar.Dismiss();
	}
	
	public virtual IEnumerator ShowClothingMenu(float _delay)
	{
		((UIScrollList)GameObject.Find("_ClothingList").GetComponent(typeof(UIScrollList))).ScrollListTo(0);
		
		yield return new WaitForSeconds(_delay);		
		clothingMenu.BringIn();
		utilitiesStatusBar.BringIn();
		
		yield return new WaitForSeconds(0.4f);
		
		// Moves the frog to the clothing position 0.4 s after the menu starts coming in.
		frogAnim.transform.position = frogClothingPos;		
	}
	
	public virtual IEnumerator HideClothingMenu(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		clothingMenu.Dismiss();
		utilitiesStatusBar.Dismiss();
		
		((UIScrollList)GameObject.Find("_ClothingList").GetComponent(typeof(UIScrollList))).ScrollListTo(0);
		yield return new WaitForSeconds(1.0f);				
	}
	
	public virtual void ShopBackButtonPressed()
	{
		if (disableBackgroundButtons) return;
		StartCoroutine(setState(EGameState.ShopMainMenu));
	}
	
	//GAME SHOP UI
	public virtual void ShopMainMenuBackButtonPressed()
	{
		if (disableBackgroundButtons) return;
		StartCoroutine(setState(EGameState.MainMenu));
	}

	public virtual void GameModeBackButtonPressed()
	{
		if (disableBackgroundButtons) return;
		StartCoroutine(setState(EGameState.MainMenu));
	}

	public virtual void PostScoreToFacebook()
	{
		// endlessMode picks between the endless and arcade score messages. These are sent to the
		// object named FacebookControl with the Points stat, and the analytics label reads
		// Survival for endless and Arcade otherwise.
		if(endlessMode)
		{
		GameObject.Find("FacebookControl").SendMessage("PostMyScoreEndless",sm.GetGameStat(EStat.Points));
		LogFlurryEvent("MenuGameOver:PostScoreToFaceBook","Survival",string.Empty + sm.GetGameStat(EStat.Points));
		}
		else
		{
		GameObject.Find("FacebookControl").SendMessage("PostMyScoreArcade",sm.GetGameStat(EStat.Points));
		LogFlurryEvent("MenuGameOver:PostScoreToFaceBook","Arcade",string.Empty + sm.GetGameStat(EStat.Points));
		}
		}

}
