/*
 * Runs the GameControl component's startup and its per-frame state machine. Start sets button
 * layers, builds the diamond pool, looks up the manager components, loads the saved coin-drop
 * counters and the ad flag, then puts the game in the Intro state and starts the coin-button shake
 * cycle. Update reads gameState once per frame and runs one branch: fading the intro, driving
 * tutorial, endless or timed play, running the encore prompt, or mapping the Escape key to that
 * screen's back action. DisableUI and Update share disableUI, disableUIDuration and disableUITimer
 * to block input for a set time. The other methods bring main-menu pieces in and out, open and
 * close the curtains, log analytics events and reset play state when going back to the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class GameControl : MonoBehaviour
{
	public virtual void Start ()
	{
		if(DebugMode.DEBUG)
			Debug.Log("GAME CONTROL: START");
		// The four sound and music toggles and the ShowOptionsButton object are moved to layer 9,
		// the same layer FixEZGUIButtons later gives every object tagged EZGUIButton.
		soundOnButton.layer = 9;
		soundOffButton.layer = 9;
		musicOnButton.layer = 9;
		musicOffButton.layer = 9;
		
		GameObject.Find("ShowOptionsButton").layer = 9;
		
		// create the diamond pool    	
		if(diamondArray == null || diamondArray.Length == 0)
		{    
			// The pool is built only when diamondArray is null or empty, so an array already
			// filled in the inspector is kept as it is.
			diamondArray = new GameObject[(int)diamondPoolSize];
			for(int i = 0; i < diamondPoolSize; i++)
			{
				// Each pooled effect is parked at (-50,-50,-50), away from the play area, until it
				// is used.
				GameObject diamond = (GameObject)Instantiate(diamondEffect, new Vector3(-50,-50,-50), Quaternion.identity);
				diamondArray[i] = diamond;
			}
		}
		fingerTrail.emit = false;

		// Sets only the y of the game-over menu to 58 and keeps its x and z.
		float targetHeight = 58;
		Vector3 gameOverPos = gameOverMenu.transform.position;
		gameOverPos.y = targetHeight;
		gameOverMenu.transform.position = gameOverPos;
		
		// hide level complete flash 
		Vector3 flashPos = flash.gameObject.transform.position;
		// Sets only the x of the flash to 0 and keeps its y and z.
		flashPos.x = 0;
		flash.gameObject.transform.position = flashPos;
		
		StartCoroutine_Auto(freezeImage.HideFreeze());
		
		RefreshOptionsDisplay();
		
		
		if(useSFX)
			InitSfx();
		
		// Each manager is looked up by object name; if an object is missing, GameObject.Find
		// returns null and the GetComponent call throws, which stops the rest of Start.
		pm = GameObject.Find("ProfileManager").GetComponent(typeof(ProfileManager)) as ProfileManager;
		sm = GameObject.Find("_StatsManager").GetComponent(typeof(StatsManager)) as StatsManager;
		am = GameObject.Find("_AchievementManager").GetComponent(typeof(AchievementManager)) as AchievementManager;
		om = GameObject.Find("_ObjectivesManager").GetComponent(typeof(ObjectivesManager)) as ObjectivesManager;
		
		// Turning off all four autorotate flags keeps the screen in whatever orientation it
		// already has.
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		
		//Refresh data 
		gameSaveLoad.LoadLevelData(0);
		
		// The level is loaded with LoadLevelData(0) first, and the paths are shown afterwards.
		battleList.ShowPaths(true);
		
		StartCoroutine_Auto(FixEZGUIButtons());
		
		// The four counters default to 0 when no key is saved, and a saved 0 is treated the same
		// way, so the next-drop values are recalculated just below.
		nextGoldDrop = PlayerPrefs.GetInt("next_gold_drop", 0);
		nextSilverDrop = PlayerPrefs.GetInt("next_silver_drop", 0);
		silverBugCount = PlayerPrefs.GetInt("silver_bug_count", 0);
		goldBugCount = PlayerPrefs.GetInt("gold_bug_count", 0);
		
		if(nextGoldDrop == 0)
			CalcNextGoldCoinDrop();
		
		if(nextSilverDrop == 0)
			CalcNextSilverCoinDrop();
		
		// This block runs after the saved values are loaded and after any recalculation, so in
		// coin test mode it always overrides them with zeroed counters and small drop ranges
		// (silver 1–2, gold 2–4).
		if(coinTest == true)
		{	
			if(DebugMode.DEBUG)
				Debug.LogWarning("Coin Test Mode on!");
			
			nextSilverDrop = 0;
			silverBugCount = 0;
			minSilverDrop = 1;
			maxSilverDrop = 2;
			
			nextGoldDrop = 0;
			goldBugCount = 0;
			minGoldDrop = 2;
			maxGoldDrop = 4;
		}
		
		gameState = EGameState.Intro;
		// Ads are on for every non-paid profile, and also for a paid one when testAdMob is set;
		// the no-ads button starts hidden either way.
		noAdsButton.active = false;
				
		//HACK - testing admob ON 
		if ( pm.IsPaidVersion () == false || testAdMob == true ) 
		{		
			if (DebugMode.DEBUG) Debug.Log ("Admob enabled");
			admobEnabled = true;
		}	
		else 
		{
			if (DebugMode.DEBUG) Debug.Log ("Admob disabled");
			admobEnabled = false;
		}
		
		StartCoroutine_Auto(StatusBarMoreCoinsShake());
		
		// Height over width, e.g. 1920 by 1080 gives about 1.78; the value is only logged.
		float deviceAspectRatio = Screen.height * 1.0f / Screen.width;
		
		if(DebugMode.DEBUG) Debug.Log("ANDROID ASPECT RATIO : " + deviceAspectRatio);
	}
	
	//shop shake
	
	public IEnumerator StatusBarMoreCoinsShake()
	{
		// A new random delay of 10 to 20 seconds is picked on each pass; GoUp uses it as the
		// iTween delay before the button moves.
		shakeDelay = UnityEngine.Random.Range(10.0f, 20.0f);
		
		EGameState myState = getState();
		if(DebugMode.DEBUG)
			Debug.Log("MyState : " + myState);
		// Waits, one frame at a time, while a game is running, in encore or paused, so the button
		// only shakes outside play; if the state is already outside these three, GoUp runs at
		// once.
		while(myState == EGameState.PlayGame || myState == EGameState.Encore || myState == EGameState.Paused)
		{
			myState = getState();
			
			yield return null;
		}
		
		GoUp();
	}
	
	public void GoUp()
	{
        // Each move names the next step as its oncomplete callback on this object: GoUp, then
        // GoDown, then Bounce, and Bounce names StatusBarMoreCoinsShake, which waits again with a
        // new delay.
        iTween.MoveBy(statusBarMoreCoinsButton, iTween.Hash("y",shakeAmount, "time", shakeTime, "delay", shakeDelay, "easetype", shakeEaseTypeUp,"oncompletetarget", gameObject, "oncomplete", "GoDown"));
	}
	
	public void GoDown()
	{
        // Moves back down by the same shakeAmount, so after each up-and-down pair the button ends
        // where it started.
        iTween.MoveBy(statusBarMoreCoinsButton, iTween.Hash("y",-shakeAmount, "time", shakeTime, "easetype", shakeEaseTypeDown,"oncompletetarget", gameObject, "oncomplete", "Bounce"));
	}
	
	public void Bounce()
	{
        iTween.PunchPosition(statusBarMoreCoinsButton, iTween.Hash("y",bounceAmount, "time", bounceTime, "easetype", bounceEaseType, "oncompletetarget", gameObject, "oncomplete" , "StatusBarMoreCoinsShake"));
	}
	
	public IEnumerator DisableShop()
	{
		// The clothing menu is switched off only after im reports it initialised, and the
		// utilities menu only after that, so a slow clothing setup also holds back the utilities
		// step.
		while(im.clothingInitialised == false)
			yield return null;
		
		clothingMenu.gameObject.SetActiveRecursively(false);
		
		while(im.utilitiesInitialised == false)
			yield return null;
		
		utilitiesMenu.gameObject.SetActiveRecursively(false);
	}
	
	public void InitSfx()
	{
		// Eight pool slots are allocated; the Freeze pool gets 1 effect, the Bad pool 2, and the
		// other five pools fxArraySize each.
		SFXArray = new FXPool[8];
		PopulateFXArray(SFX.Pink, fxArraySize);
		PopulateFXArray(SFX.Green, fxArraySize);
		PopulateFXArray(SFX.Red, fxArraySize);
		PopulateFXArray(SFX.Fast, fxArraySize);
		PopulateFXArray(SFX.Strong, fxArraySize);
		PopulateFXArray(SFX.Freeze, 1);
		PopulateFXArray(SFX.Bad, 2);
	}
	
	public IEnumerator FixEZGUIButtons()
	{
		// The tag search runs only once, one second after start, so objects tagged EZGUIButton
		// that appear later are not moved to layer 9.
		yield return new WaitForSeconds(1.0f);
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("EZGUIButton");
		for(int i = 0; i < buttons.Length; i++)
		{
			buttons[i].layer = 9;
		}
	}
	
	public virtual void disableTongue(bool _disable)
	{
		tongueDisabled = _disable;
	}
	
	public virtual void EnableTutorial() 
	{
		// The tutorial flag is stored in PlayerPrefs as 1 for on and 0 for off, so it survives a
		// restart until ResetAllGameData deletes all keys.
		PlayerPrefs.SetInt("Tutorial_Mode", 1);
	}
	
	public virtual void DisableTutorial()
	{
		PlayerPrefs.SetInt("Tutorial_Mode", 0);
	}

    //Lets animate the options buttons in 
    public virtual void ShowOptions()
    {
        // While background buttons are disabled the toggle does nothing, so options that are
        // already open stay open.
        if (disableBackgroundButtons == true)
            return;

        if (showOptions == false)
        {
            optionsButton.BringIn();
            musicOptions.BringIn();
            showOptions = true;
        }
        else
        {
            optionsButton.Dismiss();
            musicOptions.Dismiss();
            showOptions = false;
        }
    }

	public virtual void HideOptions()
	{
	}
	
	public virtual void ShowGreeLeaderboards()
	{
		// The message is sent only when an object named __GREE exists in the scene; otherwise the
		// call does nothing.
		if(GameObject.Find("__GREE"))
			GameObject.Find("__GREE").SendMessage("ShowLeaderBoard");
	}
	
	//** APP #ACHIEVEMENTS **//
	public virtual void ShowAchievementsButtonPressed()
	{
		if (disableBackgroundButtons == true)
			return;

		// Only logs the press, and only when background buttons are enabled; opening the
		// achievements panel is handled by ShowAchievements.
		FlurryControl.LogEvent("MainMenu:AchievementsButtonPressed");
	}
	
	public virtual void ShowAchievements()
	{
		am.ShowAchievements();
	}
	
	public virtual void HideAchievements()
	{
		am.HideAchievements();
	}
	
	
	/// <summary>
	/// PlayerPrefs.DeleteAll clears every stored key, including Tutorial_Mode and the coin-drop
	/// counters, and the three managers then reload from the now empty store.
	/// </summary>
	public virtual void ResetAllGameData()
	{
		//stats 
		PlayerPrefs.DeleteAll();
		sm.LoadStats();
		om.LoadProgress();
		am.LoadProgress();
	}
	
	//** APP STARTUP -> MAIN MENU BUTTONS **//
	public virtual void MainMenuButtonPressed()
	{
		if (disableBackgroundButtons == true)
			return;

		// A press is ignored while the new-best text is showing, and nothing happens when the
		// state is already MainMenu.
		if(newBestText.IsActive())
			return;
		
		if(getState() != EGameState.MainMenu)
		{
			// Input is blocked for one second, which matches the one-second Invoke delay before
			// GotoMainMenu.
			DisableUI(1.0f);
		    FlurryControl.LogEvent("MenuGameOver:HomeButton");
		    HideGameOverMenu();
		    sm.HideStats();
			Vector3 newBestPos = newBestText.transform.position;
			// Moves the new-best text to x = 60, off the visible area.
			newBestPos.x = 60;
			newBestText.transform.position = newBestPos;
			Invoke("GotoMainMenu", 1.0f);
		}
		
	}
	
	
	public virtual void LogFlurryEvent(String _event)
	{
		if(DebugMode.DEBUG)
			Debug.Log("GameControl:LogFlurryEvent: " + _event);
		
		FlurryControl2.LogEvent(_event);
	}
	
	public static void LogFlurryEvent(String _event, String _paramName, String _paramValue)
	{
		if(DebugMode.DEBUG)
			Debug.Log("GameControl:LogFlurryEvent: " + _event + ":" + _paramName + ":" + _paramValue);
		
		// Parameters are sent only when both name and value differ from String.Empty; a null name
		// or value is not equal to String.Empty, so it still takes the parameter path.
		if(_paramName != String.Empty && _paramValue != String.Empty)
		{
			FlurryControl2.SetParamName(_paramName);
			FlurryControl2.SetParamValue(_paramValue);
			FlurryControl2.LogEventWithParameters(_event);
		}
		else
		{
			FlurryControl2.LogEvent(_event);
		}
	}
	
	public static void LogFlurryEventThreeParams(String _event, String _paramNameOne, String _paramValueOne, String _paramNameTwo, String _paramValueTwo, String _paramNameThree, String _paramValueThree)
	{
		// All six name and value pairs are set on FlurryControl2 before
		// LogEventWithThreeParameters, so each event is sent with its own parameters.
		FlurryControl2.SetParamNameOne(_paramNameOne);
		FlurryControl2.SetParamValueOne(_paramValueOne);
		FlurryControl2.SetParamNameTwo(_paramNameTwo);
		FlurryControl2.SetParamValueTwo(_paramValueTwo);
		FlurryControl2.SetParamNameThree(_paramNameThree);
		FlurryControl2.SetParamValueThree(_paramValueThree);
		FlurryControl2.LogEventWithThreeParameters(_event);
	}
	
	//Store data with IAPS 
	public virtual void IAPSuccess(int _iapID)
	{
		// Talents completed, coin count and best Points stat are read before the event name is
		// chosen and are sent with every purchase event.
		int talentsCompleted = pm.GetNumTalentsCompleted();
		int coins = playMan.GetNumCoins();
		int point = (int)sm.GetBestGameStat(EStat.Points);
		string type = null;
		// The third parameter's name depends on the mode (survival in endless mode, arcade
		// otherwise), while its value is always the best Points stat.
		if(endlessMode)
			type = "SurvivalHighScore";
		else
			type = "ArcadeHighScore";
		
		string eventName = "Unknown";
		// IDs 1 to 5 each map to a fixed event name; any other ID is logged under Unknown.
		switch(_iapID)
		{
		case 1:
    		eventName = "MrFrog_CoinPackage_1";
		break;	
		
		case 2:
    		eventName = "MrFrog_CoinPackage_2";
		break;	
		
		case 3:
    		eventName = "MrFrog_CoinPackage_3";
		break;	
		
		case 4:
    		eventName = "MrFrog_CoinPackage_4";	
		break;	
		
		case 5:
    		eventName = "MrFrog_VIP";
		break;
		}
		
   		// Concatenating with string.Empty turns each integer into text, e.g. 250 coins is sent as
   		// "250".
   		LogFlurryEventThreeParams(eventName, "TalentsCompleted", string.Empty + talentsCompleted, "Coins", string.Empty + coins, type, string.Empty + point);
	}
	
	public virtual void TutorialButtonPressed()
	{
		if (disableBackgroundButtons == true)
			return;

		// Presses are ignored while the quit prompt is up, as well as while background buttons are
		// disabled.
		if(gameState == EGameState.QuitPrompt)
			return;

		HideMenuMasks();
		DisableUI(1.0f);
		// The Tutorial_Mode pref is set to 1 before PlayButtonPressed runs.
		EnableTutorial();
		PlayButtonPressed();
		LogFlurryEvent("MenuMain:TutorialButton");
	}
	
	public virtual void HideMainMenu()
	{
		OpenCurtains();
		
		//Dismiss all the main menu buttons 
		HideMainMenuButtons();	
	}
	
	/// <summary>
	/// Sets the flag and the timer that Update counts up; input stays blocked through
	/// uiMan.blockInput until the timer passes the duration.
	/// </summary>
	public virtual void DisableUI(float _time)
	{
		if(DebugMode.DEBUG) Debug.LogWarning("UIDisabled for " + _time + " seconds");
		
		// The condition is always true, so each call restarts the block for _time seconds.
		if(disableUI == false || disableUI == true)
		{
			disableUI = true;
			// Because the duration is replaced each time, a later shorter call can end an earlier
			// longer block: DisableUI(2) followed by DisableUI(0.5) unblocks after about 0.5
			// seconds.
			disableUIDuration = _time;
			disableUITimer = 0;
			uiMan.blockInput = true;
		}
		
	}
	
	public virtual void ShowQuitButton()
	{
		quitButtonActive = true;
		// quitButtonActive is set before the half-second move starts, so ConfirmQuit and
		// CancelQuit already respond while the button is still sliding in.
		iTween.MoveTo(quitButton, iTween.Hash("position", quitButtonVisiblePos, "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
	}
	
	public virtual void HideQuitButton()
	{
		
		quitButtonActive = false;
		iTween.MoveTo(quitButton, iTween.Hash("position", quitButtonHiddenPos, "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
		
	}
	
	public virtual void HideMainMenuButtons()
	{
		spotLight.Dismiss();
		backBoard.Dismiss();
		frogText.Dismiss();
		misterText.Dismiss();
		frog.Dismiss();
		HideFlowers();
		mm.Hide("PlayButton");
		objectivesButton.Dismiss();
		tutorialButtonNew.Dismiss();
		creditsButtonNew.Dismiss();
		gameCenterButton.Dismiss();
		bigCircle.Dismiss();
		shopButton.Dismiss();
		
		// On screens where UsingIPhoneFive is true, the options and more-games panels are tweened
		// to y = 41 instead of dismissed; MoveMainMenuIntoPlace tweens them back to y = 30.5.
		if(UsingIPhoneFive())
		{
			iTween.MoveTo(optionsMenu.gameObject, iTween.Hash("y", 41f, "time", 1.7f, "delay", 0.7f, "easetype", iTween.EaseType.easeOutSine));
			iTween.MoveTo(moreGames.gameObject, iTween.Hash("y", 41f, "time", 1.7f, "delay", 0.7f, "easetype", iTween.EaseType.easeOutSine));
		}
		else
		{	
			optionsMenu.Dismiss();
			moreGames.Dismiss();
		}	
		
		
		
		// If the options are open, calling the toggle closes them, unless background buttons are
		// disabled.
		if(showOptions)
		    ShowOptions();
	}
	public virtual IEnumerator MoveMainMenuIntoPlace(float _timeDelay)
	{
	    if(DebugMode.DEBUG)
	    	Debug.LogWarning("Moving Main menu Into Place");
		// The menu is moved and shown only after _timeDelay seconds.
		yield return new WaitForSeconds(_timeDelay);
		
		//Move Menu into position 
		mainMenuBase.transform.position = Vector3.zero;
		mainMenuBase.SetActiveRecursively(true);
	    
	    // Finds the talent badge by name and hides its renderer each time the menu comes back.
	    GameObject.Find("ShopMainMenuTalentBadge").renderer.enabled = false;

		//Enable the buttons 
		RefreshOptionsDisplay();
		spotLight.BringIn();
		backBoard.BringIn();
		frogText.BringIn();
		misterText.BringIn();
		frog.BringIn();
		ShowFlowers();
		mm.Show("PlayButton");
		objectivesButton.BringIn();
		tutorialButtonNew.BringIn();
		creditsButtonNew.BringIn();
		gameCenterButton.BringIn();
		bigCircle.BringIn();
		shopButton.BringIn();

		if(UsingIPhoneFive())
		{
			iTween.MoveTo(optionsMenu.gameObject, iTween.Hash("y", 30.5f, "time", 1.7f, "delay", 0.7f, "easetype", iTween.EaseType.easeOutSine));
			iTween.MoveTo(moreGames.gameObject, iTween.Hash("y", 30.5f, "time", 1.7f, "delay", 0.7f, "easetype", iTween.EaseType.easeOutSine));
		}
		else
		{
			moreGames.BringIn();
			optionsMenu.BringIn();	
		}

		// The menu masks are shown 1.5 seconds after the buttons start coming in.
		yield return new WaitForSeconds(1.5f);
		ShowMenuMasks();
	}
	
	public virtual void ShowFlowers()
	{
		flowerOne.BringIn();
		flowerTwo.BringIn();
		flowerThree.BringIn();
		flowerFour.BringIn();
	}
	
	public virtual void HideFlowers()
	{
		flowerOne.Dismiss();
		flowerTwo.Dismiss();
		flowerThree.Dismiss();
		flowerFour.Dismiss();
	}
	
	
	//curtains
	public virtual void CloseCurtains()
	{
		// Closing is guarded by curtainsOpen, so a second call does nothing and does not replay
		// the animation.
		if(curtainsOpen)
		{
			
			curtains.Play("closecurtain");
			curtainsOpen = false;
			
			// The lives and shields displays are hidden over one second only in endless mode
			// outside the tutorial.
			if(endlessMode && !playTutorial)			
			{
				StartCoroutine_Auto(livesDisplay.HideAll (1.0f));
				StartCoroutine_Auto(shieldsDisplay.HideAll(1.0f));
			}
			
		}
	}
	
	public virtual void OpenCurtains()
	{
		// Opening is guarded by curtainsOpen in the same way as CloseCurtains, so repeated calls
		// do nothing.
		if(curtainsOpen == false)
		{
			curtains.Play("opencurtain");
			curtainsOpen = true;
			
			// Lives are shown only in endless mode outside the tutorial and hidden in every other
			// case.
			if(endlessMode && !playTutorial)
			livesDisplay.Show();
			
			else
			livesDisplay.HideAll();
			
			// The shield count is used once and then cleared to 0, so the next opening shows no
			// starting shields unless numShieldsToShow is set again.
			shieldsDisplay.ShowStartingShields(numShieldsToShow);
			numShieldsToShow = 0;
		}
	}
	
	public virtual void ConfirmQuit()
	{
		// Quitting happens only while the quit button is showing.
		if(quitButtonActive)
			Application.Quit();
	}
	
	public virtual void CancelQuit()
	{			
		// Does the same as pressing Escape in the QuitPrompt state in Update: hide the button, go
		// back to MainMenu and turn the background buttons back on.
		if(quitButtonActive)
		{
			HideQuitButton();
			gameState = EGameState.MainMenu;
			disableBackgroundButtons = false;
		}
	}
	
	
	
	//tapjoy 
	public virtual void ShowTapJoyOffers()
	{
		if(DebugMode.DEBUG)
			Debug.Log("GAMECONTROL: REQUESTING TAPJOY OFFERS");
		
		tapJoyControl.ShowOffers();
	}
	
	
	/// <summary>
	/// Counts down the input block, then checks gameState once and runs a single branch; every
	/// handled state returns before the next check.
	/// </summary>
	public virtual void Update()
	{
		if(disableUI)
		{
			// When the game is paused with timeScale 0, deltaTime gives no progress, so a fixed
			// 0.033 is added per frame instead. For example, a 1.0 second block at timeScale 0
			// ends on the 31st frame (31 × 0.033 = 1.023).
			float dt = 0.0f;
			if(Time.timeScale == 0)
				dt = 0.033f;
			else
				dt = Time.deltaTime;
		
			disableUITimer += dt;
			if(disableUITimer > disableUIDuration)
			{
				uiMan.blockInput = false;
				disableUI = false;
			}
		}
		
		// The finger trail is turned off in every state except PlayGame and Encore.
		if(gameState != EGameState.PlayGame && gameState != EGameState.Encore)
			fingerTrail.emit = false;
		
		EGameState eGameState = gameState;
		if (eGameState == EGameState.MainMenu)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{           
				// In this state and in the menu states below, Escape first closes the no-ads panel
				// when it is open, and only otherwise runs the screen's back action; here that
				// action quits the app.
				if(noAdsPanelDisplayed)
				{
					NoAdsDismissButtonPressed();
				}
				else
				{
					Application.Quit();
				}
			}
			return;
		}		

		if (eGameState == EGameState.HighScores)
			return;
		
		if (eGameState == EGameState.StartGame)
		{
			// Each frame the mouth is marked closed, the game starts once the hat-tip animation is
			// finished, and level data is loaded whenever the battle list holds no blocks.
			if(IsFrogMouthClosed == false)
				IsFrogMouthClosed = true;
			if(frogAnim.TipHatFinished())
				startGame();
				
			if(battleList.GetNumBlocks() == 0)
				LoadLevelData();
				
			return;
		}
		
		if (eGameState == EGameState.PlayGame)
		{
			//Only activate the back button in the tutorial.! If its on in the arcade mode people dont know about it and get stuck in a loop
			ProcessInput();
			
			if(Input.GetKeyDown(KeyCode.Escape) && playTutorial)
				TutorialBackButtonPressed();
		    // With time frozen, nothing below runs: no orientation check, freeze effect or bug
		    // spawning.
		    if(Time.timeScale == 0)
		    	return;
			
			if(didPlayGameUpsideDown == true)
				CheckOrientation();

			if (doFreezeEffect)
				ProcessFreezeEffect ();
			
			if(playTutorial)
			{
				// Each frame the tutorial step coroutine is started while the tutorial is
				// unfinished; after that EndLevel is started instead.
				if(! battleList.IsTutorialFinished() )
				{
					StartCoroutine_Auto(battleList.ProcessTutorial ());
				}
				else 
				{
					StartCoroutine_Auto(EndLevel ());
				}
			}
			else if(endlessMode)
			{
				if(!battleList.EndlessModeComplete() )
				{
					battleList.ProcessEndlessMode ();
				}
				else
				{

					// When the endless wave is complete, processing goes on while AIQuickCount is
					// above zero, and the encore check runs only after the screen is empty.
					if(ai.AIQuickCount() > 0)
					{				
						battleList.ProcessEndlessMode ();
						
					}
					else
					{	
						//Show the ENCORE AMMO buttons 
						EncoreCheck();
					}
									
				}
			}
			else
			{
				ProcessGameFlow();
				ProcessComboSpiders();
				
				//Do not generate bugs if its time i s up
				if(!levelTimer.isTimeUp() )
				{
					
					battleList.ProcessRandomAuto ();
					
				}
				else
				{
					// After time is up, end-game bugs are processed until AIQuickCount reaches
					// zero; from then on doHappyEnding stays true and ProcessEndGame is skipped,
					// even if the count rises again.
					if(ai.AIQuickCount() > 0 && !doHappyEnding)
					{
					  battleList.ProcessEndGame ();
					}
					else
					{
					  doHappyEnding = true;
					}
					
					
					if(doHappyEnding)
					{	
						// The happy ending runs frame by frame, and the encore check starts only
						// once the happy ending is finished.
						if (! battleList.IsHappyEndingFinished() )
							battleList.ProcessHappyEnding  ();
						else
						  EncoreCheck();
					}
				}
			}
			return;
		}
		
		if (eGameState == EGameState.GameOver)
			return;
		
		if (eGameState == EGameState.ExtrasMenu)
			return;

		if (eGameState == EGameState.SocialMenu)
			return;
		
		if (eGameState == EGameState.StatsMenu)
			return;
		
		if (eGameState == EGameState.HelpMenu)
			return;
		
		// Only the level editor still processes input among the menu-like states; the other plain
		// returns do nothing in their state.
		if (eGameState == EGameState.LevelEditor)
		{
			ProcessInput();
			return;
		}
		
		if (eGameState == EGameState.MakeBet)
			return;
		
		if (eGameState == EGameState.ShowWinnings)
		{
			/////////////////////////////////////////////////////
			//BACK BUTTON
			/////////////////////////////////////////////////////
			if(Input.GetKeyDown(KeyCode.Escape) && backButtonEnabled)
			{
				if(noAdsPanelDisplayed)
				{
					NoAdsDismissButtonPressed();
				}
				else
				{
					MainMenuButtonPressed();
				}
			}
			return;
		}
		
		
		if (eGameState == EGameState.ShopMainMenu)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(noAdsPanelDisplayed)
				{
					NoAdsDismissButtonPressed();
				}
				else
				{
					ShopMainMenuBackButtonPressed();
				}
			}
			return;
		}
		
		if (eGameState == EGameState.Paused)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(noAdsPanelDisplayed)
				{
					NoAdsDismissButtonPressed();
				}
				else
				{
					ResumeGame ();
				}
			}
			return;
		}
		
		
		if (eGameState == EGameState.Credits)
		{
			//BACK BUTTON
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(noAdsPanelDisplayed)
				{
					NoAdsDismissButtonPressed();
				}
				else
				{
					CreditsBackButtonPressed();
				}
			}
			return;
		}
		
		
		if (eGameState == EGameState.ShowObjectives)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if(noAdsPanelDisplayed)
				{
					NoAdsDismissButtonPressed();
				}
				else
				{
					// Escape closes the most specific layer first, in this order: no-ads panel,
					// need-more-coins prompt, skip-talent prompt, and only then leaves the
					// objectives for MainMenu.
					if(needMoreCoinsDialogDisplayed)
					HideNeedMoreCoinsPrompt();
					
					else if(skipTalentDialogDisplayed)
					SkipObjectiveCancelPressed();
					
					else
					{	
						ObjectivesBackButtonPressed();
						gameState = EGameState.MainMenu;
					}
				}
			}
			return;
		}
		
		
		if (eGameState == EGameState.QuitPrompt)
		{
			// Escape cancels only when the quit button is active, which matches CancelQuit.
			if(Input.GetKeyDown(KeyCode.Escape) && quitButtonActive)
			{
				HideQuitButton();
				gameState = EGameState.MainMenu;
				disableBackgroundButtons = false;
			}
			return;
		}
		
		if (eGameState == EGameState.Intro)
		{
			// The front intro image fades first and the background only after it, each losing
			// introFadeSpeed × deltaTime alpha per frame. With speed 1 and 60 fps, each takes
			// about a second.
			if(introScreen.color.a > 0)
			{
				float alpha = introScreen.color.a - Time.deltaTime * introFadeSpeed;
				Color color = introScreen.color;
				color.a = alpha;
				introScreen.color = color;
			}
			else if(introScreenBG.color.a > 0)
			{
				float alpha2 = introScreenBG.color.a - Time.deltaTime * introFadeSpeed;
				Color color2 = introScreenBG.color;
				color2.a = alpha2;
				introScreenBG.color = color2;
			}
			else
			{
				//Destory the intro screen objects.
				Destroy(introScreen.gameObject);
				Destroy(introScreenBG.gameObject);
				// Once both images are fully transparent they are destroyed and the state moves to
				// MainMenu, so this branch's fade runs only once.
				StartCoroutine_Auto( setState( EGameState.MainMenu));
			}
			
			return;
		}
		
		if (eGameState == EGameState.ChooseGameMode)
		{
			//BACK BUTTON
			if(Input.GetKeyDown(KeyCode.Escape) )
			{
				if(noAdsPanelDisplayed)
				{
					NoAdsDismissButtonPressed();
				}
				else
				{
					GameModeBackButtonPressed();
				}
			}
			return;
		}
		
		if (eGameState == EGameState.Encore)
		{
			ProcessInput();
 
		    if(Time.timeScale == 0)
		    	return;
			
			if(didPlayGameUpsideDown == true)
				CheckOrientation();
				
			if (doFreezeEffect)
				ProcessFreezeEffect ();
			
			if(endlessMode)
			{
				// In encore, endless mode sets encoreModeNoTimeBugs on every frame, and when the
				// board is cleared it cleans up and ends the level, with no further encore check.
				battleList.encoreModeNoTimeBugs = true;
				if(!battleList.EndlessModeComplete() )
				{
					battleList.ProcessEndlessMode ();
				}
				else
				{
					if(ai.AIQuickCount() > 0)
					{				
						battleList.ProcessEndlessMode ();
						
					}
					else
					{	
						// Endless bugs are cleaned up here before the level ends; in PlayGame the
						// same cleanup happens in EncoreCheck or after the encore prompt times
						// out.
						battleList.CleanUpEndlessMode ();
						StartCoroutine_Auto(EndLevel ());
					}
					
				}
			}
			else
			{
				ProcessGameFlow();
				ProcessComboSpiders();
				
				//Do not generate bugs if its time i s up
				if(!levelTimer.isTimeUp() )
				{
					battleList.ProcessRandomAuto ();
					
				}
				else
				{
					
					//HACK: in encore mode we DONT want the happy ending!
					
					if(ai.AIQuickCount() > 0)
					{
					  battleList.ProcessEndGame ();
					}
					else
					{
						StartCoroutine_Auto(EndLevel ());
					}
				}
			}
			return;
		}
		
		
		
		if (eGameState == EGameState.InitEncore)
			return;
			
		if (eGameState == EGameState.EncorePrompt)
		{
			//Once the encore has given player encouragement to continue the game 
			
			//Look for player to input 
			ProcessInput();
			// The prompt timer counts scaled time, so it stops while timeScale is 0.
			showEncoreTimer += Time.deltaTime;
			if(showEncoreTimer > showEncoreDuration)
			{
				//Hide the encore prompt
				if(encorePaid == true)
				encoreButtonPaid.Dismiss();
				else
				encoreButton.Dismiss();
				
				//Only HERE do we clean the endless mode bugs!
				if(endlessMode == true)
				battleList.CleanUpEndlessMode();
												
				StartCoroutine_Auto(EndLevel());
			}
			
			return;
		}
		
		
		if (eGameState == EGameState.ClothingMenu)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(noAdsPanelDisplayed)
				{
					NoAdsDismissButtonPressed();
				}
				else if(needMoreCoinsDialogDisplayed)
				{
					HideNeedMoreCoinsPrompt();
				}
				else
				{
					ShopBackButtonPressed();
				}
			}
			return;
		}
		
		if (eGameState == EGameState.UtilitiesMenu)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(noAdsPanelDisplayed)
				{
					NoAdsDismissButtonPressed();
				}
				else if(needMoreCoinsDialogDisplayed)
				{
					HideNeedMoreCoinsPrompt();
				}
				else
				{
					ShopBackButtonPressed();
				}
			}
			return;
		}
		
		if (eGameState == EGameState.CoinMenu)
		{
			//HACK: ensures no coin glitch!
			if(Input.touchCount == 0)
			{
				coinsList.SelectedItem = null;
			}
			
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(noAdsPanelDisplayed)
				{
					NoAdsDismissButtonPressed();
				}
				else if(showFirstPurchaseDialogDisplay == true)
				{
					HideFirstPurchasePrompt ();
				}
				else
				{
					ShopBackButtonPressed();
				}
			}
			return;
		}
		
		if (eGameState == EGameState.StageMenu)
			return;
		
		
		if (eGameState == EGameState.QuitTutorial)
		{
			//do nothing.
		}	
	}
	
	//Backwards compatible 
	public virtual void CheckOrientation()
	{
		// Dividing the scaled deltaTime by timeScale gives real seconds, e.g. 0.008 at timeScale
		// 0.5 counts as 0.016. Both callers return earlier when timeScale is 0, so the division
		// never uses zero.
		checkOrientationTimer += Time.deltaTime * ( 1/Time.timeScale);
		if(checkOrientationTimer <= checkOrientationInterval) 
			return;

		//Reset the timer
		checkOrientationTimer = 0;
		
		accel = Input.acceleration;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(DebugMode.DEBUG)
				Debug.Log("ANDROID orientation: " + accel);
			// On both platforms a y acceleration below 0.5 clears didPlayGameUpsideDown; this
			// method only clears the flag and never sets it, and other platforms leave it as it
			// is.
			if(accel.y < 0.5f)
			{
				didPlayGameUpsideDown = false;
				if(DebugMode.DEBUG)
					Debug.Log("Game Not Upside Down!");
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(DebugMode.DEBUG)
				Debug.Log("IOS orientation: " + accel);
			
			if(accel.y < 0.5f)
			{
				if(DebugMode.DEBUG)
					Debug.Log("Check this is the right values!!");
				didPlayGameUpsideDown = false;
				
				if(DebugMode.DEBUG)
					Debug.Log("Game Not Upside Down!");
			}
		}
	}
	
	
	//Game flow
	public virtual void ProcessGameFlow()
	{
		//Background flow of bugs
		//Level 2
		if(levelTimer.levelTimer < 30 && levelTimer.levelTimer > 15)
		if(battleList.sameFlyChance != levelTwoSameFlyChance)
		{
			battleList.SetSameFlyComboChance(levelTwoSameFlyChance);
			battleList.minPaths += 1;
		}
		//Level 3
		if(levelTimer.levelTimer < 15 && levelTimer.levelTimer > 5)
		if(battleList.sameFlyChance != levelThreeSameFlyChance)
		{
			battleList.SetSameFlyComboChance(levelThreeSameFlyChance);
			battleList.minPaths += 1;
			battleList.maxPaths += 1;
		}
		//Level 4
		if(levelTimer.levelTimer < 5)
		if(battleList.sameFlyChance != levelFourSameFlyChance)
		{
			battleList.SetSameFlyComboChance(levelFourSameFlyChance);
			battleList.minPaths += 1;
			battleList.maxPaths += 1;
		}
		
	}
	
	public virtual void EncoreCheck()
	{
		//Do we have an encore available or can we purchase one?
		if( (playMan.HasItem(EItem.Encore) == true && playMan.ItemCount(EItem.Encore) > 0) 
			|| (playMan.GetNumCoins() >= im.GetItemByType(EItem.Encore).cost) )
		{
			StartCoroutine_Auto(setState(EGameState.EncorePrompt));	
		}
		else
		{
			// With no encore possible, endless bugs are cleaned up and the level ends right away.
			if(endlessMode)
			battleList.CleanUpEndlessMode();
			
			StartCoroutine_Auto(EndLevel ());
		}
	}
	
	
	public virtual void TutorialBackButtonPressed()
	{
		if(DebugMode.DEBUG)
			Debug.LogWarning("TUTORIAL BACK BUTTON PRESSED");
		
		quitTutorial = true;
		battleList.QuitTutorial();
		tutorialBackButton.Dismiss();
		// The back button is dismissed, and the BackButtonFix coroutine is then started with a
		// half-second delay.
		StartCoroutine_Auto(tutorialBackButton.GetComponent<BackButtonFix>().SetShouldBeHidden(0.5f));
		
	}
	
	public virtual void BackToMainMenu()
	{
		DisableUI(1.0f);
		
		battleList.Reset();
		// timeScale goes back to 1 so a return from a paused game does not leave time frozen.
		Time.timeScale = 1;
		
		battleList.happyEndingInit = false;
		battleList.maxCannonShots = 3;
		battleList.ResetSquadFrequency();
		battleList.DisableAllFliesOnScreen();
		// The level timer, cannon shots, missed-bug count, tongue and speed clock go back to their
		// starting values (60 seconds, 3 shots, 0 missed, target speed 0) before the next game.
		levelTimer.levelDuration = 60;
		levelTimer.setTime(60);
		
		tongueControl.ResetTongue();
		
		
		speedClock.InitLevels();
		speedClock.SetTargetSpeed(0);
		tongueControl.InitTongue();
		numBugsMissed = 0;
		
		// Active objectives are reset and shown before the curtains close.
		om.ResetActiveObjectives();
		om.ShowObjectives();
		
		CloseCurtains();
		
	}
}
