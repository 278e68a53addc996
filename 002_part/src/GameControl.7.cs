using System.Collections;
using UnityEngine;

public partial class GameControl : MonoBehaviour
{
	public IEnumerator ShowGameOverMenu()
	{
		om.RefreshSkipButtons();
		if (endlessMode)
		{
			bannerSurvivalMode.renderer.enabled = true;
			bannerArcadeMode.renderer.enabled = false;
		}
		else
		{
			bannerSurvivalMode.renderer.enabled = false;
			bannerArcadeMode.renderer.enabled = true;
		}
		// Read before any awarding starts, so the count-up begins from this game's total.
		int coinsEarned = (int)sm.GetGameStat(EStat.CoinsEarned);
		CloseCurtains();
		// The menu slides in over one second while the coroutine waits only half of it, so the
		// clock and tongue speed are reset while the menu is still moving.
		iTween.MoveTo(gameOverMenu, iTween.Hash("position", gameOverMenuPos, "time", 1f, "easetype", iTween.EaseType.easeOutSine));
		yield return new WaitForSeconds(0.5f);
		speedClock.targetSpeed = 0;
		tongueControl.speedLevel = 0;
		CheckForNewBest();
		if (!UsingIPhoneFive())
		{
			if (utilitiesStatusBar.gameObject.transform.position.y > 11f)
			{
				utilitiesStatusBar.BringIn();
			}
		}
		backButtonEnabled = true;
		// Zero earned coins skips the award coroutine entirely, so the coin sound never starts.
		if (coinsEarned > 0)
		{
			StartCoroutine_Auto(AwardCoins(coinsEarned));
		}
		// The free-coins notice shows only while neither social-post reward has been given; either
		// flag set to nonzero hides it for good.
		if (PlayerPrefs.GetInt("MrFrog_TwitterPost_RewardGiven", 0) == 0 && PlayerPrefs.GetInt("MrFrog_FacebookPost_RewardGiven", 0) == 0)
		{
			StartCoroutine_Auto(ShowFreeCoinsNotice());
		}
		rateMe.RateGameCheck();
		yield return new WaitForSeconds(0.5f);
		if (DebugMode.DEBUG)
		{
			Debug.Log("GameState is : " + getState());
		}
		// Runs after the second half-second wait, so ShowWinnings begins about one second after
		// this coroutine started.
		StartCoroutine_Auto(setState(EGameState.ShowWinnings));
	}

	/// <summary>
	/// Counts earned coins into the player's balance a step per frame, doubling the amount first
	/// when the DoubleCoins item is held.
	/// </summary>
	public IEnumerator AwardCoins(int _coinsEarned)
	{
		yield return new WaitForSeconds(1f);
		if (playMan.HasItem(EItem.DoubleCoins))
		{
			GameObject.Find("VIPBadge").SendMessage("ShowRewardAnimation");
			audioMan.PlayFX(AudioFX.BonusTimeAwarded, 1f);
			yield return new WaitForSeconds(0.5f);
			// Adding the earned amount again doubles the stat so the display shows the doubled
			// total; the local count is doubled to match below.
			sm.Add(EStat.CoinsEarned, _coinsEarned);
			coinsEarnedDisplay.DoScore((int)sm.GetGameStat(EStat.CoinsEarned));
			_coinsEarned *= 2;
			yield return new WaitForSeconds(0.5f);
		}
		float originalVolume = coinAwardSound.volume;
		int increment = 1;
		if (!coinAwardSound.isPlaying)
		{
			coinAwardSound.Play();
		}
		// Step size shrinks as the remainder shrinks, so large awards finish in few frames and the
		// count still lands exactly on zero. Example: 1250 falls by 100 to 1150, then to 1050
		// where steps of 50 begin; at 110 steps of 5 begin, and at 11 steps of 1. Every threshold
		// leaves a remainder the next step size divides, so the count never goes below zero.
		while (_coinsEarned > 0)
		{
			if (_coinsEarned > 1100)
			{
				increment = 100;
			}
			else if (_coinsEarned > 110 && _coinsEarned <= 1100)
			{
				increment = 50;
			}
			else if (_coinsEarned > 11 && _coinsEarned <= 110)
			{
				increment = 5;
			}
			else
			{
				increment = 1;
			}
			playMan.AddNumCoins(increment);
			_coinsEarned -= increment;
			us.UpdateMoney();
			coinsEarnedDisplay.DoScore(_coinsEarned);
			yield return null;
		}
		// Fades out by one volume unit per second of real frame time, then restores the saved
		// volume so the next award starts at full level.
		while (coinAwardSound.volume > 0f)
		{
			coinAwardSound.volume = coinAwardSound.volume - Time.deltaTime;
			yield return null;
		}
		coinAwardSound.Stop();
		coinAwardSound.volume = originalVolume;
	}

	public IEnumerator ShowFreeCoinsNotice()
	{
		freeCoinsNotice.Show();
		yield return new WaitForSeconds(3f);
		StartCoroutine_Auto(freeCoinsNotice.Hide());
	}

	/// <summary>
	/// Entering the state already held does nothing, so exitState and the entry actions are never
	/// run twice for one state.
	/// </summary>
	public IEnumerator setState(EGameState _state)
	{
		if (gameState == _state)
		{
			if (DebugMode.DEBUG)
			{
				Debug.LogWarning("Game ALREADY in state: (" + _state + ") - ABORTING");
			}
			yield break;
		}
		// exitState runs while gameState still holds the old state, before the assignment below.
		exitState();
		if (DebugMode.DEBUG)
		{
			Debug.Log("Setting State To: " + _state);
		}
		gameState = _state;
		// Copied so that a nested setState started inside a branch cannot switch this branch chain
		// partway through.
		EGameState newState = gameState;
		if (newState == EGameState.MainMenu)
		{
			StartCoroutine_Auto(MoveMainMenuIntoPlace(0f));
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
			if (pt.GetValue("MrFrogShowNews") == "Yes")
			{
				ShowInfoInterstitial();
			}
			else
			{
				StartCoroutine_Auto(ShowInterstitial(gameState.ToString(), 2f));
			}
			guiCoinsEarned.Dismiss();
			yield return new WaitForSeconds(1f);
			bm.UpdateBadges();
			PlayerPrefs.Save();
			if (DebugMode.DEBUG)
			{
				rateMe.DebugRateGameCheck();
			}
		}
		else if (newState == EGameState.HighScores)
		{
			Camera.main.transform.position = cameraPosHighScores;
		}
		else if (newState == EGameState.StartGame)
		{
			audioMan.StopFreezeMusic();
			ai.ResetCounters();
			HideAdBanner();
			didPlayGameUpsideDown = true;
			checkOrientationTimer = 0;
			guiCoinsEarnedDisplay.DoScore(0);
			Camera.main.transform.position = cameraPosMainMenu;
			battleList.useMultiplierBonus = false;
			battleList.useExploder = false;
			if (!playTutorial)
			{
				// Only one IncreaseMultiplier item is used per game, and only outside the
				// tutorial.
				if (playMan.HasItem(EItem.IncreaseMultiplier) && playMan.ItemCount(EItem.IncreaseMultiplier) > 0)
				{
					playMan.DecreaseItem(EItem.IncreaseMultiplier);
					battleList.useMultiplierBonus = true;
				}
				if (playMan.HasItem(EItem.Shield))
				{
					int shieldCount = playMan.ItemCount(EItem.Shield);
					// At most three shields are shown, whatever the stock.
					numShieldsToShow = ((shieldCount >= 3) ? 3 : shieldCount);
				}
			}
			battleList.ShowPaths(false);
			battleList.InitLevel();
			battleList.SetSameFlyComboChance(levelOneSameFlyChance);
			battleList.squadFrequency = 3f;
			battleList.minPaths = 3;
			battleList.maxPaths = 6;
			battleList.happyEndingInit = false;
			battleList.selectedHappyEnding = false;
			tongueControl.InitTongue();
			numBugsMissed = 0;
			currentComboSpiders = 0;
			if (playTutorial)
			{
				levelTimer.levelTimer = 10f;
				levelTimer.setActive(false);
				battleList.tutorialFinished = false;
			}
			else if (!endlessMode)
			{
				levelTimer.setActive(true);
				levelTimer.setTime(60f);
			}
			if (endlessMode)
			{
				if (DebugMode.DEBUG)
				{
					Debug.Log("Endless Mode Started");
				}
				GameControl.LogFlurryEvent("MenuModeSelect:PlaySurvival", string.Empty, string.Empty);
			}
			else
			{
				GameControl.LogFlurryEvent("MenuModeSelect:PlayArcade", string.Empty, string.Empty);
			}
			if (endlessMode)
			{
				battleList.InitEndlessMode();
			}
			frogControl.startGame();
			frogControl.ShowScore();
			speedClock.Reset();
			sm.ResetGameStats();
			am.SaveProgress();
			am.HideAchievements();
			am.SetProgressToAchievement("Score250", 0f);
			am.SetProgressToAchievement("Score500", 0f);
			am.SetProgressToAchievement("Score1000", 0f);
			am.SetProgressToAchievement("Score2000", 0f);
			am.SetProgressToAchievement("Score3000", 0f);
			om.ResetActiveObjectives();
			// Restores normal speed in case a freeze or pause left timeScale changed.
			Time.timeScale = 1f;
			// Spider spawn interval is drawn from one second below to two seconds above the base,
			// e.g. a base of 5 gives 4 to 7 seconds.
			spawnSpiderInterval = UnityEngine.Random.Range(initialSpawnSpiderInterval - 1f, initialSpawnSpiderInterval + 2f);
			spawnSpiderIntervalDecreaseRate = UnityEngine.Random.Range(0.5f, 1f);
			spawnSpiderTimer = 0;
			guiCoinsEarned.BringIn();
			tongueControl.comboTimeOutTimer = 0;
		}
		else if (newState == EGameState.PlayGame)
		{
			// Moved far off-screen as well as deactivated, so it cannot show or take touches
			// during play.
			mainMenuBase.transform.position = new Vector3(-200f, 0f, 0f);
			mainMenuBase.SetActiveRecursively(false);
			om.SetSkipButtonsActive(false);
			if (!playTutorial)
			{
				levelTimer.setActive(true);
				ShowPauseButton();
			}
			else
			{
				tutorialBackButton.BringIn();
				StartCoroutine_Auto(((BackButtonFix)tutorialBackButton.GetComponent(typeof(BackButtonFix))).SetShouldBeVisible(0.5f));
			}
			adBanner.Hide();
			tongueControl.runComboTimer = true;
		}
		else if (newState == EGameState.GameOver)
		{
			adBanner.Show();
			ShowAdBanner();
			audioMan.StopFreezeMusic();
			StartCoroutine_Auto(freezeImage.HideFreeze());
			// Bug counts are written only outside coin test runs.
			if (!coinTest)
			{
				PlayerPrefs.SetInt("silver_bug_count", silverBugCount);
				PlayerPrefs.SetInt("gold_bug_count", goldBugCount);
			}
			levelTimer.setActive(false);
			levelTimer.StopTimer();
			levelTimer.setTime(0f);
			// Needs at least one drag, so a game with no drags does not count as having no misses.
			if (tongueControl.NoMissedDrags() && tongueControl.totalDragCount > 0)
			{
				om.Add(EObj.TongueDragNoMiss, 1f);
			}
			tongueControl.ResetTongue();
			frogControl.HideScore();
			guiCoinsEarned.Dismiss();
			thisGameScore.DoScore((int)sm.GetGameStat(EStat.Points));
			bestGameScore.UpdateHighScore();
			if (endlessMode)
			{
				GameControl.LogFlurryEvent("Score", "Survival", string.Empty + sm.GetGameStat(EStat.Points));
				GameControl.LogFlurryEvent("Coins", "Survival", string.Empty + sm.GetGameStat(EStat.CoinsEarned));
			}
			else
			{
				GameControl.LogFlurryEvent("Score", "Arcade", string.Empty + sm.GetGameStat(EStat.Points));
				GameControl.LogFlurryEvent("Coins", "Arcade", string.Empty + sm.GetGameStat(EStat.CoinsEarned));
			}
			Time.timeScale = 1f;
			doFreezeEffect = false;
			HideFreezeMessage();
			bIsFrozen = false;
			audioMan.PlayFX(AudioFX.EndGameClapping, 1f);
			tongueControl.numCombosInARow = 0;
			tongueControl.speedLevel = 0;
			am.SaveProgress();
			sm.SaveStats();
			speedClock.InitLevels();
			speedClock.SetTargetSpeed(0f);
			HidePauseButton();
			playTutorial = false;
			DisableTutorial();
			playMan.SavePlayers();
			if (playMan.ItemCount(EItem.IncreaseTongueLength) > 0)
			{
				om.Add(EObj.PlayWithLongerTongue, 1f);
			}
			if (!endlessMode)
			{
				sm.Add(EStat.ArcadeModeGamesPlayed, 1f);
			}
			else
			{
				sm.Add(EStat.EndlessModeGamesPlayed, 1f);
			}
			// Exact-score objectives; the stat is a float, so only an exact 999 or 2222 matches.
			if (sm.GetGameStat(EStat.Points) == 999)
			{
				om.Add(EObj.Get999, 1f);
			}
			if (sm.GetGameStat(EStat.Points) == 2222)
			{
				om.Add(EObj.Get2222, 1f);
			}
			// Counts only when every other fly type is zero and at least one strong fly was
			// caught.
			if (sm.GetGameStat(EStat.NormalFly) == 0 && sm.GetGameStat(EStat.NormalFlyTwo) == 0 && sm.GetGameStat(EStat.NormalFlyThree) == 0 && sm.GetGameStat(EStat.FastFly) == 0 && sm.GetGameStat(EStat.StrongFly) > 0)
			{
				om.Add(EObj.WinAGameWithOnlyBlackFlies, 1f);
			}
			coinsEarnedDisplay.DoScore((int)sm.GetGameStat(EStat.CoinsEarned));
			// Disabled here and enabled again by ShowGameOverMenu once the menu is in.
			backButtonEnabled = false;
			yield return new WaitForSeconds(0.5f);
			// With completed objectives the objectives screen runs first and ShowGameOverMenu is
			// not started here.
			if (om.IsAnyObjectiveComplete())
			{
				objectivesMenuControl.EnableNextButton();
				CloseCurtains();
				yield return new WaitForSeconds(0.5f);
				ShowObjectivesAtEndGame();
				yield return new WaitForSeconds(1.5f);
				StartCoroutine_Auto(om.ProcessCompletedObjectives());
			}
			else
			{
				StartCoroutine_Auto(ShowGameOverMenu());
			}
			PlayerPrefs.Save();
		}
		else if (newState == EGameState.ShowWinnings)
		{
			StartCoroutine_Auto(ShowInterstitial(gameState.ToString(), 1f));
		}
		else if (newState == EGameState.ShopMainMenu)
		{
			StartCoroutine_Auto(ShowShopMainMenu(0.7f));
		}
		else if (newState == EGameState.Paused)
		{
			if (!UsingIPhoneFive())
			{
				utilitiesStatusBar.BringIn();
			}
			utilBar.UpdateStatBar();
		}
		else if (newState == EGameState.ChooseGameMode)
		{
			HideMainMenuButtons();
			ShowGameModeButtons();
		}
		else if (newState == EGameState.Encore)
		{
			if (!playTutorial)
			{
				levelTimer.setActive(true);
				ShowPauseButton();
			}
			adBanner.Hide();
		}
		else if (newState == EGameState.InitEncore)
		{
			StartCoroutine_Auto(InitEncore());
			tongueControl.runComboTimer = true;
			// Negative start gives the combo timer three extra seconds while the encore opens.
			tongueControl.comboTimeOutTimer = -3f;
		}
		else if (newState == EGameState.EncorePrompt)
		{
			CloseCurtains();
			ShowEncoreButton();
			battleList.DisableAllFliesOnScreen();
			tongueControl.runComboTimer = false;
			tongueControl.comboTimeOutTimer = 0;
			showEncoreTimer = 0;
		}
		else if (newState == EGameState.ClothingMenu)
		{
			StartCoroutine_Auto(ShowClothingMenu(0.5f));
		}
		else if (newState == EGameState.UtilitiesMenu)
		{
			StartCoroutine_Auto(ShowUtilitiesMenu(0.5f));
		}
		else if (newState == EGameState.CoinMenu)
		{
			StartCoroutine_Auto(ShowCoinMenu(0.5f));
		}
		else if (newState == EGameState.StageMenu)
		{
			StartCoroutine_Auto(HideShopMainMenu(0f));
		}
	}

	public IEnumerator InitEncore()
	{
		frogAnim.StopAllAnimations();
		StartCoroutine_Auto(frogAnim.Welcome(0f));
		if (endlessMode)
		{
			battleList.encoreModeNoTimeBugs = true;
			battleList.endlessModeComplete = false;
			battleList.currentLives = 1;
			livesDisplay.SetLives(battleList.currentLives);
		}
		else
		{
			levelTimer.StopTimer();
			levelTimer.levelTimer = 10f;
			levelTimer.levelDuration = 10f;
		}
		OpenCurtains();
		// Waits for the hat-tip animation so flies are not reset and spawned while the welcome
		// plays.
		while (!frogAnim.TipHatFinished())
		{
			yield return null;
		}
		battleList.Reset();
		SetEnvironmentActive(true);
		bonusBugCreated = false;
		GameObject[] bonusBugs = GameObject.FindGameObjectsWithTag("BonusBug");
		foreach (GameObject bonusBug in bonusBugs)
		{
			UnityEngine.Object.Destroy(bonusBug);
		}
		if (!endlessMode)
		{
			levelTimer.StartTimer();
		}
		audioMan.ResetPlayFlySound();
		// Assigned directly, not through setState, so exitState and the Encore entry actions do
		// not run here.
		gameState = EGameState.Encore;
	}

	public IEnumerator ShowCredits()
	{
		// Waits until HideCredits has finished unloading the previous instance.
		while (!canShowCredits)
		{
			yield return null;
		}
		creditsScroll = null;
		creditsObject = Resources.Load("CreditsContainer") as GameObject;
		creditsInstance = (GameObject)UnityEngine.Object.Instantiate(creditsObject, new Vector3(0f, -162f, -4.7f), Quaternion.identity);
		creditsScroll = creditsInstance.GetComponentInChildren(typeof(CreditsScroller)) as CreditsScroller;
		iTween.Stop(credits);
		ShowCreditsButtons();
		creditsScroll.BasicScroll(true);
	}

	public IEnumerator HideCredits()
	{
		// Blocks ShowCredits until the unload below completes and sets this back to true.
		canShowCredits = false;
		iTween.Stop(credits);
		HideCreditsButtons();
		creditsScroll.BasicScroll(false);
		creditsScroll.ResetPosition();
		yield return new WaitForSeconds(1f);
		creditsScroll = null;
		// The one-second waits let the scroll reset and the Destroy take effect before the asset
		// unload is requested.
		UnityEngine.Object.Destroy(creditsInstance);
		yield return new WaitForSeconds(1f);
		creditsInstance = null;
		yield return Resources.UnloadUnusedAssets();
		creditsObject = null;
		canShowCredits = true;
	}

	public IEnumerator ResumeGame()
	{
		yield return new WaitForSeconds(0.5f);
		StartCoroutine_Auto(setState(gamePlayState));
		// The timer restarts only after the state coroutine is launched, half a second after
		// resume.
		levelTimer.StartTimer();
	}

	public IEnumerator RestartGame()
	{
		CloseCurtains();
		// Waits for the curtains to close before resetting score and state behind them.
		yield return new WaitForSeconds(1.25f);
		frogControl.ResetScore();
		StartCoroutine_Auto(setState(EGameState.StartGame));
		OpenCurtains();
	}
}
