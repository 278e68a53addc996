/*
 * Runs the game's screen-to-screen flow. setState is a coroutine: it ignores a request for the
 * state already active, calls exitState while gameState still holds the old value, stores the new
 * state, and then runs that state's setup. Some setups wait on timers before they finish. Most
 * button handlers first check disableBackgroundButtons and the current state. They then set shared
 * fields such as endlessMode, playTutorial and the level timer before starting setState, so the
 * StartGame setup reads the values they chose. The encore, credits and coin-drop helpers keep
 * their own flags and counters between calls, and the coin-drop thresholds are also stored in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;

public partial class GameControl : MonoBehaviour {

	/// <summary>
	/// Must be started with StartCoroutine, and it runs synchronously up to its first yield. States
	/// with no yield (every state except MainMenu and GameOver) are therefore fully set up before
	/// StartCoroutine returns.
	/// </summary>
	public virtual IEnumerator setState(EGameState _state) {
		// Asking for the current state does nothing, so exitState and the setup never run twice
		// for one state.
		if (gameState == _state) {
			if (DebugMode.DEBUG) Debug.LogWarning("Game ALREADY in state: (" + _state + ") - ABORTING");
			yield break;
		}
		// exitState runs before the assignment, so it still sees the state being left.
		exitState();
		if (DebugMode.DEBUG) Debug.Log("Setting State To: " + _state);
		gameState = _state;
		switch (gameState) {
		case EGameState.MainMenu:
			StartCoroutine(MoveMainMenuIntoPlace(0));
			
			om.SetSkipButtonsActive(true);
			
			audioMan.StopFreezeMusic();
			adBanner.Show();
			ShowAdBanner();
			Camera.main.transform.position = cameraPosMainMenu;
			
			levelTimer.setActive(false);
			HideGameOverMenu();
			battleList.Reset();
			SetEnvironmentActive(false);
			frogControl.HideScore();

			audioMan.Play(Music.Title);
			
			om.ResetActiveObjectives();
			om.ShowObjectives();
			sm.HideStats();
			ShowTwinkles();
			
			// The news interstitial replaces the regular one only when the tuning value is exactly
			// the string "Yes". Any other value shows the regular interstitial after a 2 second
			// delay.
			if (pt.GetValue("MrFrogShowNews") == "Yes")
				ShowInfoInterstitial();
			else
				StartCoroutine(ShowInterstitial(gameState.ToString(), 2.0f));
			
			guiCoinsEarned.Dismiss();
			
			// Everything after this wait runs one second later, even if the state has changed in
			// the meantime.
			yield return new WaitForSeconds(1);
			
			bm.UpdateBadges();
			
			PlayerPrefs.Save();
			
			if (DebugMode.DEBUG)
				rateMe.DebugRateGameCheck();
			
			break;
			
		case EGameState.HighScores:
			Camera.main.transform.position = cameraPosHighScores;
			break;

		case EGameState.StartGame:
			audioMan.StopFreezeMusic();
			ai.ResetCounters();
			
			HideAdBanner();
			
			// The flag is set at every game start. checkOrientationTimer is zeroed with it, so the
			// orientation check starts fresh.
			didPlayGameUpsideDown = true;
			checkOrientationTimer = 0;
			
			guiCoinsEarnedDisplay.DoScore(0);

			Camera.main.transform.position = cameraPosMainMenu;
			
			battleList.useMultiplierBonus = false;
			battleList.useExploder = false;
			
			// Purchased boosts are not applied in the tutorial. One IncreaseMultiplier item is
			// used up per game, and only when the count is above zero.
			if (!playTutorial) {
				if (playMan.HasItem(EItem.IncreaseMultiplier)) {
					if (playMan.ItemCount(EItem.IncreaseMultiplier) > 0) {
						playMan.DecreaseItem(EItem.IncreaseMultiplier);
						battleList.useMultiplierBonus = true;
					}
				}
				
				if (playMan.HasItem(EItem.Shield)) {
					int numShields = playMan.ItemCount(EItem.Shield);
					// The shields shown are capped at three. For example, 5 owned shows 3 and 2
					// owned shows 2. If the player has no Shield item, numShieldsToShow keeps
					// whatever value it had before.
					if (numShields >= 3) 
						numShieldsToShow = 3;
					else
						numShieldsToShow = numShields;
				}
			}
			
			battleList.ShowPaths(false);
			battleList.InitLevel();
			battleList.SetSameFlyComboChance(levelOneSameFlyChance);
			battleList.squadFrequency = 3;
			battleList.minPaths = 3;
			battleList.maxPaths = 6;
			battleList.happyEndingInit = false;
			battleList.selectedHappyEnding = false;
			
			tongueControl.InitTongue();
			numBugsMissed = 0;
			currentComboSpiders = 0;
			
			// The tutorial stores 10 seconds on the timer but keeps it inactive. Arcade gets an
			// active 60 second timer. Endless mode leaves the timer untouched here.
			if (playTutorial) {
				levelTimer.levelTimer = 10.0f;
				levelTimer.setActive(false);
				battleList.tutorialFinished = false;
			}
			else if (!endlessMode) {
				levelTimer.setActive(true);
				levelTimer.setTime(60.0f);
			}
			
			if (endlessMode) {
				if (DebugMode.DEBUG)
					Debug.Log("Endless Mode Started");
				LogFlurryEvent("MenuModeSelect:PlaySurvival", string.Empty, string.Empty);
			}
			else
				LogFlurryEvent("MenuModeSelect:PlayArcade", string.Empty, string.Empty);
			
			if (endlessMode) battleList.InitEndlessMode();
			frogControl.startGame();
			frogControl.ShowScore();
			
			speedClock.Reset();
			sm.ResetGameStats();
			am.SaveProgress();
			am.HideAchievements();
			// The score achievements are set back to zero progress, so each game tracks them from
			// scratch.
			am.SetProgressToAchievement("Score250", 0);
			am.SetProgressToAchievement("Score500", 0);
			am.SetProgressToAchievement("Score1000", 0);
			am.SetProgressToAchievement("Score2000", 0);
			am.SetProgressToAchievement("Score3000", 0);

			om.ResetActiveObjectives();
			
			Time.timeScale = 1.0f;
	
			// The spider spawn interval and its decrease rate are randomized around the configured
			// start for each game. The spawn timer restarts at zero.
			spawnSpiderInterval = Random.Range((initialSpawnSpiderInterval - 1), (initialSpawnSpiderInterval + 2));
			spawnSpiderIntervalDecreaseRate = Random.Range(0.5f, 1.0f);
			spawnSpiderTimer = 0;

			guiCoinsEarned.BringIn();
	
			tongueControl.comboTimeOutTimer = 0;
			break;

		case EGameState.PlayGame:			
			// The menu is moved far off to the side and then deactivated with all its children, so
			// it is neither drawn nor hit by touches during play.
			mainMenuBase.transform.position = new Vector3(-200, 0, 0);
			mainMenuBase.SetActiveRecursively(false);
	
			om.SetSkipButtonsActive(false);
			
			// The tutorial swaps the pause button and timer for a back button, which becomes
			// visible after half a second.
			if (!playTutorial) {
				levelTimer.setActive(true);
				ShowPauseButton();
			}
			else {
				tutorialBackButton.BringIn();
				StartCoroutine(((BackButtonFix) tutorialBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeVisible(0.5f));
			}

			adBanner.Hide();	

			tongueControl.runComboTimer = true;
			break;

		case EGameState.GameOver:
			adBanner.Show();
			ShowAdBanner();

			audioMan.StopFreezeMusic();
			StartCoroutine(freezeImage.HideFreeze());
			
			// The bug counters for coin drops are saved unless coinTest is set. This lets drop
			// progress carry over to the next session.
			if (!coinTest) {
				PlayerPrefs.SetInt("silver_bug_count", silverBugCount);
				PlayerPrefs.SetInt("gold_bug_count", goldBugCount);
			}
			
			levelTimer.setActive(false);
			levelTimer.StopTimer();
			levelTimer.setTime(0);
			
			// The objective only counts when at least one drag happened, so a game with no drags
			// does not earn it.
			if (tongueControl.NoMissedDrags() && tongueControl.totalDragCount > 0)
				om.Add(EObj.NoMissedDrags, 1);
			
			tongueControl.ResetTongue();
			
			frogControl.HideScore();
			guiCoinsEarned.Dismiss();
			
			thisGameScore.DoScore((int) sm.GetGameStat(EStat.Points));
			bestGameScore.UpdateHighScore();

			if (endlessMode) {
				LogFlurryEvent("Score", "Survival", string.Empty + sm.GetGameStat(EStat.Points));
				LogFlurryEvent("Coins", "Survival", string.Empty + sm.GetGameStat(EStat.CoinsEarned));
			}
			else {
				LogFlurryEvent("Score", "Arcade", string.Empty + sm.GetGameStat(EStat.Points));
				LogFlurryEvent("Coins", "Arcade", string.Empty + sm.GetGameStat(EStat.CoinsEarned));
			}
			
			Time.timeScale = 1.0f; 
			
			doFreezeEffect = false;
			HideFreezeMessage();
			bIsFrozen = false;
			
			audioMan.PlayFX(AudioFX.EndGameClapping, 1.0f);
			tongueControl.numCombosInARow = 0;
			tongueControl.speedLevel = 0;

			am.SaveProgress();
			sm.SaveStats();
			
			speedClock.InitLevels();
			speedClock.SetTargetSpeed(0);
			
			HidePauseButton();
			playTutorial = false;
			DisableTutorial();
			
			playMan.SavePlayers();
			
			if (playMan.ItemCount(EItem.IncreaseTongueLength) > 0)
				om.Add(EObj.DragToughness, 1);

			if (!endlessMode)
				sm.Add(EStat.ArcadeModeGamesPlayed, 1f);
			else
				sm.Add(EStat.EndlessModeGamesPlayed, 1f);
					
			// These objectives need the exact point totals 999 or 2222. Any other score, higher
			// ones included, does not count.
			if (sm.GetGameStat(EStat.Points) == 999)
				om.Add(EObj.Score999, 1);
			
			if (sm.GetGameStat(EStat.Points) == 2222)
				om.Add(EObj.Score2222, 1);
			
			// Counts only when no normal, second-type, third-type or fast flies were caught and at
			// least one strong fly was.
			if (sm.GetGameStat(EStat.NormalFly) == 0 && sm.GetGameStat(EStat.NormalFlyTwo) == 0 && 
				sm.GetGameStat(EStat.NormalFlyThree) == 0 && sm.GetGameStat(EStat.FastFly) == 0 && sm.GetGameStat(EStat.StrongFly) > 0)
				om.Add(EObj.CaughtMinStrongFlies, 1);
			
			coinsEarnedDisplay.DoScore((int) sm.GetGameStat(EStat.CoinsEarned));
			// The back button is turned off for the game-over sequence that follows.
			backButtonEnabled = false;
			yield return new WaitForSeconds(0.5f);
			
			// If any objective was completed, the curtains close and the objectives appear after
			// 0.5 seconds. Processing starts 1.5 seconds later. Otherwise the game-over menu is
			// shown directly.
			if (om.IsAnyObjectiveComplete()) {
				objectivesMenuControl.EnableNextButton();
				CloseCurtains();
				yield return new WaitForSeconds(0.5f);
				ShowObjectivesAtEndGame();
				yield return new WaitForSeconds(1.5f);
				StartCoroutine(om.ProcessCompletedObjectives());
			}
			else
				StartCoroutine(ShowGameOverMenu());
			
			int score = frogControl.GetScore();
			
			PlayerPrefs.Save();
			
			break;
			
		case EGameState.SocialMenu:
			break;

		case EGameState.ExtrasMenu:
			break;

		case EGameState.StatsMenu:
			break;

		case EGameState.HelpMenu:
			break;
			
		case EGameState.LevelEditor:
			break;

		case EGameState.ShowWinnings:
			StartCoroutine(ShowInterstitial(gameState.ToString(), 1.0f));
			break;

		case EGameState.ShopMainMenu:
			StartCoroutine(ShowShopMainMenu(0.7f));
			break;

		case EGameState.Paused:
			// The utilities status bar appears on pause unless UsingIPhoneFive() returns true.
			if (!UsingIPhoneFive())
				utilitiesStatusBar.BringIn();
			
			utilBar.UpdateStatBar();
			break;
			
		case EGameState.Credits:
			break;
			
		case EGameState.ShowObjectives:
			break;
			
		case EGameState.QuitPrompt:
			break;
			
		case EGameState.Intro:
			break;
			
		case EGameState.ChooseGameMode:
			HideMainMenuButtons();
			ShowGameModeButtons();
			break;
			
		case EGameState.Encore:
			if (!playTutorial) {
				levelTimer.setActive(true);
				ShowPauseButton();
			}
			
			adBanner.Hide();
			break;
			
		case EGameState.InitEncore:
			StartCoroutine(InitEncore());
			tongueControl.runComboTimer = true;
			// The combo timeout timer starts at -3 here, unlike the 0 used in StartGame and
			// EncorePrompt.
			tongueControl.comboTimeOutTimer = -3;
			break;
			
		case EGameState.EncorePrompt:
			CloseCurtains();
			ShowEncoreButton();
			// Flies still on screen are disabled while the player decides whether to buy an
			// encore.
			battleList.DisableAllFliesOnScreen();
			
			tongueControl.runComboTimer = false;
			tongueControl.comboTimeOutTimer = 0;
			showEncoreTimer = 0;
			break;
			
		case EGameState.ClothingMenu:
			StartCoroutine(ShowClothingMenu(0.5f));
			break;

		case EGameState.UtilitiesMenu:
			StartCoroutine(ShowUtilitiesMenu(0.5f));
			break;

		case EGameState.CoinMenu:
			StartCoroutine(ShowCoinMenu(0.5f));
			break;

		case EGameState.StageMenu:
			StartCoroutine(HideShopMainMenu(0));
			break;
		}
	}
	
	
	/// <summary>
	/// Removes shields one at a time, so _amount of zero or less removes none.
	/// </summary>
	public virtual void DecreaseShieldAmount(int _amount) {
		for (int i = 0; i < _amount; i++) 
			playMan.DecreaseItem(EItem.Shield);
	}
	
	public virtual void CloseObjectivesMenu() {
		StartCoroutine(om.CloseObjectivesMenu());
	}
	
	/// <summary>
	/// Uses an owned encore item, so no coins are spent. The button's children refresh afterwards
	/// to show the lower count.
	/// </summary>
	public virtual void EncoreButtonPressed() {
		StartCoroutine(setState(EGameState.InitEncore));
		encoreButton.Dismiss();
		playMan.DecreaseItem(EItem.Encore);
		encoreButton.gameObject.BroadcastMessage("RefreshDisplay");
		om.Add(EObj.EncoreUsed, 1);
	}
	
	/// <summary>
	/// The paid path subtracts the Encore item's catalog cost from the player's coins and hides the
	/// status bar opened by ShowEncoreButton.
	/// </summary>
	public virtual void EncorePaidButtonPressed() {
		StartCoroutine(setState(EGameState.InitEncore));
		
		if (!UsingIPhoneFive())
			utilitiesStatusBar.Dismiss();
		
		audioMan.PlayFX(AudioFX.PurchaseItem, 1.0f);
		encoreButtonPaid.Dismiss();
		playMan.SubtractNumCoins(im.GetItemByType(EItem.Encore).cost);
		om.Add(EObj.EncoreUsed, 1);
	}
	
	public virtual void ShowEncoreButton() {
		// An owned encore (count above zero) shows the free button. Otherwise the paid button
		// appears with its price text, and encorePaid records which path was offered.
		if (playMan.HasItem(EItem.Encore) == true && playMan.ItemCount(EItem.Encore) > 0) {
			encoreButton.BringIn();
			encoreButton.gameObject.BroadcastMessage("RefreshDisplay");
			encorePaid = false;
		}
		else {
			encoreButtonPaid.BringIn();

			if (!UsingIPhoneFive())
				utilitiesStatusBar.BringIn();

			encorePaid = true;
			encorePaidPrice.text = pt.GetValue("EncorePrice");
		}
	}
	
	/// <summary>
	/// Endless mode continues with exactly one life and no time bugs. Arcade continues with a
	/// stopped 10 second timer. The setup waits until the frog's hat-tip animation finishes before
	/// resetting flies and destroying leftover objects tagged BonusBug.
	/// </summary>
	public virtual IEnumerator InitEncore() {
		frogAnim.StopAllAnimations();
		StartCoroutine(frogAnim.Welcome(0));
		
		if (endlessMode) {
			battleList.encoreModeNoTimeBugs = true;
			battleList.endlessModeComplete = false;
			battleList.currentLives = 1;
			livesDisplay.SetLives(battleList.currentLives);
		}
		else {
			levelTimer.StopTimer();
			levelTimer.levelTimer = 10;
			levelTimer.levelDuration = 10;
		}
		
		OpenCurtains();
		while (!frogAnim.TipHatFinished()) yield return null;
		
		battleList.Reset();
		SetEnvironmentActive(true);
		
		bonusBugCreated = false;
		GameObject[] bonusBugs = GameObject.FindGameObjectsWithTag("BonusBug");
		
		foreach (GameObject b in bonusBugs)
			Destroy(b);
		
		if (endlessMode) {
			
		}
		else {
			levelTimer.StartTimer();
		}
		
		audioMan.ResetPlayFlySound();
		// gameState is assigned directly instead of through setState, so neither exitState nor the
		// Encore case's setup runs at this point.
		gameState = EGameState.Encore;
	}

	public virtual void ShowGameModeButtons() {
		arcadeModeButton.BringIn();
		survivalModeButton.BringIn();
		gameBackButton.BringIn();
		StartCoroutine(((BackButtonFix) gameBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeVisible(1.4f));
	}

	public virtual void HideGameModeButtons() {
		arcadeModeButton.Dismiss();
		survivalModeButton.Dismiss();
		gameBackButton.Dismiss();
		StartCoroutine(((BackButtonFix) gameBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeHidden(0.4f));
	}

	public virtual bool DidPlayUpsideDown() {
		return didPlayGameUpsideDown;
	}

	public virtual void ShowTutorialTimer(float _time) {
		levelTimer.levelTimer = _time;
		levelTimer.setActive(true);
	}
	
	public virtual void HideFreezeMessage() {
		iTween.MoveTo(freezeMessage, iTween.Hash("y", 38, "time", 1f, "easetype", iTween.EaseType.easeOutCirc));
	}
	
	public virtual void ShowFreezeMessage() {
		iTween.MoveTo(freezeMessage, iTween.Hash("y", 26.86942f, "time", 1f, "easetype", iTween.EaseType.easeOutCirc));
	}
		
	/// <summary>
	/// Screens wider than 480 pixels return the rect unchanged. Narrower screens halve every field
	/// to map 960x640 layout units onto 480x320. For example, x 200 and width 300 become 100 and
	/// 150.
	/// </summary>
	public virtual Rect ConvertRect(Rect _rect) {
		if (Screen.width > 480)
		{
			
		}
		else
		{
			_rect.x = (_rect.x / 960) * 480;
			_rect.y = (_rect.y / 640) * 320;
			_rect.width = (_rect.width / 960) * 480;
			_rect.height = (_rect.height / 640) * 320;
		}
		
		return _rect;
	}
	
	public virtual void GameCenterButtonPressed() {
		if (DebugMode.DEBUG)
			Debug.Log("Leaderboards button pressed");
		
		if (disableBackgroundButtons)
			return;
		
		LogFlurryEvent("MenuGameOver:LeaderBoards");
	}
	
	/// <summary>
	/// Retry is ignored while the new-best banner is active and while the state is GameOver. When
	/// it proceeds, it resets the tongue, score, speed levels and objectives before starting
	/// StartGame and opening the curtains.
	/// </summary>
	public virtual void RetryButtonPressed() {
		if (disableBackgroundButtons)
			return;
		
		if (newBestText.IsActive())
			return;
		
		if (getState() == EGameState.GameOver)
			return;

		DisableUI(1f);

		FlurryControl.LogEvent("MenuGameOver:RetryButton", false);
		
		Time.timeScale = 1;
		
		frogControl.ResetScore();
		tongueControl.InitTongue();
		numBugsMissed = 0;
		speedClock.InitLevels();
		HideGameOverMenu();
		StartCoroutine(frogAnim.Welcome(0.25f));
		battleList.maxCannonShots = 3;
		levelTimer.levelDuration = 60;
		audioMan.PlayFX(AudioFX.StartGameClapping, 1.0f);
		
		om.ResetActiveObjectives();
		om.ShowObjectives();
		
		sm.HideStats();

		// Only the banner's x position is reset, to 60. The y and z positions are kept.
		newBestText.transform.position = new Vector3(60.0f, newBestText.transform.position.y, newBestText.transform.position.z);
		
		StartCoroutine(setState(EGameState.StartGame));
		OpenCurtains();
	}

	public virtual bool PlayTutorial() {
		// A missing preference defaults to 1, so the tutorial plays until Tutorial_Mode is stored
		// as some other value.
		return PlayerPrefs.GetInt("Tutorial_Mode", 1) == 1;
	}

	public virtual void PlayNormalMode() {
		if (disableBackgroundButtons)
			return;

		HideMenuMasks();
		
		// endlessMode must be set before PlayButtonPressed, which reads it for crazy mode and
		// starts the StartGame setup that branches on it.
		endlessMode = false;
		om.SetGameMode(EObjectiveType.Arcade);
		PlayButtonPressed();
		HideGameModeButtons();
		
		// The arcade combo timeout is 4.0, and survival uses 5.0.
		tongueControl.comboTimeOutDuration = 4.0f;
		
		if (UsingIPhoneFive())
			iTween.MoveTo(utilitiesStatusBar.gameObject, iTween.Hash("y", 5.136258f, "time", 0.66f));			
	}

	public virtual void PlaySurvivalMode() {
		if (disableBackgroundButtons)
			return;

		HideMenuMasks();
		
		// Survival turns the level timer off, because endless games are not timed.
		endlessMode = true;
		om.SetGameMode(EObjectiveType.Survival);
		PlayButtonPressed();
		HideGameModeButtons();
		
		tongueControl.comboTimeOutDuration = 5.0f;
		
		levelTimer.setActive(false);
		
		if (UsingIPhoneFive())
			iTween.MoveTo(utilitiesStatusBar.gameObject, iTween.Hash("y", 5.136258f, "time", 0.66f));			
	}

	public virtual void PlayInitButtonPressed() {
		if (disableBackgroundButtons)
			return;

		// Pools are initialized each time the mode chooser is entered from another state.
		if (getState() != EGameState.ChooseGameMode) {
			StartCoroutine(ai.InitPools());
			StartCoroutine(setState(EGameState.ChooseGameMode));
		}
	}

	public virtual void PlayButtonPressed() {
		if (disableBackgroundButtons)
			return;

		if (gameState == EGameState.QuitPrompt)
			return;
		
		DisableUI(1f);

		// playTutorial is only set to true here, never cleared. It is cleared at GameOver.
		if (PlayTutorial()) {
			FlurryControl.LogEvent("PlayTutorial", false);
			playTutorial = true;
			battleList.CleanUpTutorial();
		}

		if (getState() != EGameState.StartGame) {
			// Crazy mode is enabled only in endless mode with makeEndlessModeCrazy set. Arcade
			// always clears it. Endless mode without the flag leaves the previous value.
			if (endlessMode) {
				if (makeEndlessModeCrazy)
					battleList.doCrazyMode = true;
			} else
				battleList.doCrazyMode = false;
			
			frogAnim.StopAllAnimations();
			
			StartCoroutine(frogAnim.Welcome(0));
			battleList.maxCannonShots = 3;
			levelTimer.levelDuration = 60;
			
			StartCoroutine(setState(EGameState.StartGame));
			audioMan.Play(Music.InGame);
			StartCoroutine(audioMan.PlayFXDelayed(AudioFX.StartGameClapping, 1.0f, 1.0f));
			OpenCurtains();
			
			if (objectivesVisibleOnMainMenu)
				HideObjectivesOnMainMenu();
		}
	}
	
	/// <summary>
	/// Every miss is counted. Only endless misses outside the tutorial, for bugs not named
	/// "BadFly", are passed on to the battle list.
	/// </summary>
	public virtual void IncrementBugsMissed(string _name, Vector3 _pos) {
		numBugsMissed++;
		
		if (endlessMode) {
			if (_name != "BadFly" && !playTutorial)
				battleList.BugMissed(_pos);
		}
	}
	
	public virtual void CreditsBackButtonPressed() {
		if (disableBackgroundButtons)
			return;
		
		if (getState() == EGameState.Credits) {
			DisableUI(1f);
			StartCoroutine(HideCredits());
			StartCoroutine(MoveMainMenuIntoPlace(0));
			// The state is assigned directly, skipping setState, so the MainMenu setup and
			// exitState do not run on this return.
			gameState = EGameState.MainMenu;
			ShowTwinkles();
		}
	}

	public virtual void ShopButtonPressed() {
		if (disableBackgroundButtons)
			return;

		if (getState() != EGameState.ShopMainMenu) {
			StartCoroutine(setState(EGameState.ShopMainMenu));
			LogFlurryEvent("MenuMain:ShopButton");
		}
	}

	public virtual void ShopButtonPressedFromGameOver() {
		if (disableBackgroundButtons)
			return;

		if (getState() != EGameState.ShopMainMenu) {
			HideGameOverMenu();
			sm.HideStats();

			newBestText.transform.position = new Vector3(60.0f, newBestText.transform.position.y, newBestText.transform.position.z);
			audioMan.Play(Music.Title);
			StartCoroutine(setState(EGameState.ShopMainMenu));
			LogFlurryEvent("MenuGameOver:ShopButton");

			if (UsingIPhoneFive())
				iTween.MoveTo(utilitiesStatusBar.gameObject, iTween.Hash("y", 13, "time", 0.66f));
			
			StartCoroutine(ShowMenuMasks(1.0f));
		}
	}
	
	public virtual void MoreCoinsPressedFromGameOver() {
		if (disableBackgroundButtons)
			return;

		if (getState() != EGameState.CoinMenu) {
			HideGameOverMenu();
			
			newBestText.transform.position = new Vector3(60.0f, newBestText.transform.position.y, newBestText.transform.position.z);
			audioMan.Play(Music.Title);
			LogFlurryEvent("MenuGameOver:MoreCoinsButton");
			StartCoroutine(setState(EGameState.CoinMenu));
		}
	}
	
	public virtual void StatusBarMoreCoinsPressed() {
		if (disableBackgroundButtons)
			return;
		
		if (DebugMode.DEBUG)
		Debug.Log("GAME STATE: " + getState());
		
		// The coin menu opens from the status bar only in the menu states not listed here. It is
		// blocked during intro, gameplay, pause, encore, game over, objectives, and the coin menu
		// itself.
		if (	(getState() != EGameState.Intro) && 
				(getState() != EGameState.StartGame) && 
				(getState() != EGameState.CoinMenu) && 
				(getState() != EGameState.PlayGame) && 
				(getState() != EGameState.Encore) && 
				(getState() != EGameState.Paused) && 
				(getState() != EGameState.EncorePrompt) && 
				(getState() != EGameState.GameOver) && 
				(getState() != EGameState.InitEncore) &&
				(getState() != EGameState.ShowObjectives)) {
			LogFlurryEvent("MenuStatusBar:MoreCoinsButton");

			if (DebugMode.DEBUG)
				Debug.Log("StatusBarMoreCoinsButtonPressed");

			newBestText.transform.position = new Vector3(60.0f, newBestText.transform.position.y, newBestText.transform.position.z);
			audioMan.Play(Music.Title);
			StartCoroutine(setState(EGameState.CoinMenu));
		}
	}

	public virtual void CreditsButtonPressed () {
		if (disableBackgroundButtons)
			return;

		if (gameState == EGameState.QuitPrompt)
			return;
		
		if (getState() == EGameState.MainMenu) {
			DisableUI(1f);
			HideMenuMasks();
			
			if (objectivesVisibleOnMainMenu)
				HideObjectivesOnMainMenu();
			
			HideMainMenuButtons();
			StartCoroutine(ShowCredits());
			// gameState is assigned directly, so exitState and setState's setup are not run for
			// Credits.
			gameState = EGameState.Credits;
			LogFlurryEvent("MenuMain:CreditsButton");
		}
	}
	
	/// <summary>
	/// Waits while canShowCredits is false, which HideCredits sets until its teardown has finished.
	/// This keeps a new credits instance from loading while the old one is still being destroyed.
	/// </summary>
	public virtual IEnumerator ShowCredits() {
		while (!canShowCredits) yield return null;
		creditsScroll = null;
		creditsObject = Resources.Load("CreditsContainer") as GameObject;
		creditsInstance = Instantiate(creditsObject, new Vector3(0, -162, -4.7f), Quaternion.identity) as GameObject;
		creditsScroll = creditsInstance.GetComponentInChildren(typeof(CreditsScroller)) as CreditsScroller;
		iTween.Stop(credits);
		ShowCreditsButtons();
		creditsScroll.BasicScroll(true);
	}
	
	/// <summary>
	/// Stops scrolling, waits one second before destroying the instance, waits another second,
	/// unloads unused assets, and only then lets credits be shown again.
	/// </summary>
	public virtual IEnumerator HideCredits() {
		canShowCredits = false;
		iTween.Stop(credits);
		HideCreditsButtons();
		creditsScroll.BasicScroll(false);
		creditsScroll.ResetPosition();
		
		yield return new WaitForSeconds(1f);
		creditsScroll = null;
		Destroy(creditsInstance);
		
		yield return new WaitForSeconds(1f);
		creditsInstance = null;
		yield return Resources.UnloadUnusedAssets();
		creditsObject = null;
		canShowCredits = true;
	}
	
	public virtual void ShowCreditsButtons() {
		creditsBackButton.BringIn();
		StartCoroutine(((BackButtonFix) creditsBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeVisible(0.75f));
		creditsPanel.BringIn();
	}
	
	public virtual void HideCreditsButtons() {
		creditsBackButton.Dismiss();
		StartCoroutine(((BackButtonFix) creditsBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeHidden(0.5f));
		creditsPanel.Dismiss();
	}

	public virtual void ExtraButtonPressed() {
		// Starts a game with 20 cannon shots and a 6 second level.
		if (getState() != EGameState.StartGame) {
			battleList.maxCannonShots = 20;
			levelTimer.levelDuration = 6;
			StartCoroutine(setState(EGameState.StartGame));
		}
	}
	
	public virtual void QuitButtonPressed() {
		if (DebugMode.DEBUG)
			Debug.LogWarning("QUITPRESSED!");
		
		// Only acts from Paused. Each StartCoroutine runs its setState up to the first yield, so
		// GameOver's saving and scoring steps run before the MainMenu transition begins.
		if (getState() == EGameState.Paused) {
			StartCoroutine(setState(EGameState.GameOver));
			StartCoroutine(setState(EGameState.MainMenu));
		}
	}

	public virtual void CalcNextSilverCoinDrop() {
		// Int32.Parse throws if the tuning value is not an integer. With int bounds, Random.Range
		// excludes the maximum, so min 20 and max 30 picks from 20 to 29.
		int _min = System.Int32.Parse(pt.GetGamePlayValue("MinCoinPackDropInterval"));
		int _max = System.Int32.Parse(pt.GetGamePlayValue("MaxCoinPackDropInterval"));
			
		nextSilverDrop = Random.Range(_min, _max);
		// The threshold is stored so the next drop point persists along with silver_bug_count.
		PlayerPrefs.SetInt("next_silver_drop", nextSilverDrop);	

		if (DebugMode.DEBUG)
			Debug.Log("Next Silver Drop After (" + nextSilverDrop + ") Bugs");
	}
	
	public virtual void CalcNextGoldCoinDrop() {
		nextGoldDrop = Random.Range(minGoldDrop, maxGoldDrop);
		PlayerPrefs.SetInt("next_gold_drop", nextGoldDrop);		
		
		if (DebugMode.DEBUG)
			Debug.Log("Next Gold Drop After (" + nextGoldDrop + ") Bugs");
	}

	public virtual void DropCoin(Vector3 _pos) {
		GameObject coinEffect = null;
		int value = 0;
		bool hasCoin = false;

//		*******************************************************
//		COIN PACK SILVER
//		*******************************************************
		silverBugCount++;
		// A coin pack spawns once the count exceeds the threshold. For example, with
		// nextSilverDrop 25 it spawns on the 26th call. With dropSilverCoinAmount 10 and two
		// UpgradeCoinPack items, the pack holds 10 * 3 = 30.
		if (silverBugCount > nextSilverDrop) {
			silverBugCount = 0;
			ai.SpawnCoinPackBug(dropSilverCoinAmount * (playMan.ItemCount(EItem.UpgradeCoinPack) + 1));
			CalcNextSilverCoinDrop();
		}

//		*******************************************************
//		SINGLE COIN
//		*******************************************************
		coinDropCount++;
		if (!endlessMode) {
			// Reaching the rate only allows a drop. The counter resets and a new rate is
			// calculated, and the coin then drops only if Random.value (0 to 1) is below
			// chanceToActuallyDropCoin. For example, a chance of 0.25 drops about one time in
			// four.
			if (coinDropCount >= singleCoinDropRateArcade) {
				coinDropCount = 0;
				CalcNextCoinDropArcade();

				if (Random.value < chanceToActuallyDropCoin) {
					// Each single coin is worth 1. Setting both emission values to that value
					// makes the effect emit exactly one particle.
					coinEffect = Instantiate(coinParticles, _pos, Quaternion.identity) as GameObject;
					value = 1;
					sm.Add(EStat.CoinsEarned, value);
					((ParticleEmitter) coinEffect.GetComponent(typeof(ParticleEmitter))).minEmission = value;
					((ParticleEmitter) coinEffect.GetComponent(typeof(ParticleEmitter))).maxEmission = value;
					hasCoin = true;
				}
			}
		}
		else {
			if (coinDropCount >= singleCoinDropRateEndless) {
				coinDropCount = 0;
				CalcNextCoinDropEndless();

				if (Random.value < chanceToActuallyDropCoin) {
					coinEffect = Instantiate(coinParticles, _pos, Quaternion.identity) as GameObject;
					value = 1;
					sm.Add(EStat.CoinsEarned, value);
					((ParticleEmitter) coinEffect.GetComponent(typeof(ParticleEmitter))).minEmission = value;
					((ParticleEmitter) coinEffect.GetComponent(typeof(ParticleEmitter))).maxEmission = value;
					hasCoin = true;
				}
			}
		}

		if (hasCoin) {
			audioMan.PlayFX(AudioFX.CoinJump, 1.0f);
			hasCoin = false;
		}
		
		// The on-screen coin total is refreshed on every call, whether or not a coin dropped.
		guiCoinsEarnedDisplay.DoScore((int) sm.GetGameStat(EStat.CoinsEarned));
	}
}
