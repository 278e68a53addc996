using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The wave engine: holds the level's blocks and sends flies along their formations' paths in every mode.
[System.Serializable]
public class BattleList : MonoBehaviour
{
	//arcade
	public float squadFrequency = 3.0f;		//seconds between waves
	public float defaultSquadFrequency = 3.0f;
	public int minPaths = 3;
	public int maxPaths = 6;
	public int minFlies = 1;
	public int maxFlies = 4;
	public float flyGap = 0.3f;				//start delay between flies on one path
	public int sameFlyChance;				//percent chance that a whole wave is one fly type (colour combo)
	public int timeBugChance = 20;			//percent chance of a time bug with a wave
	public int specialChance = 25;			//percent chance of a freeze clock or spider with a wave
	public int comboSpiderFlies = 6;
	public int maxCannonShots = 3;
	public int numTimeBugs;
	public GameObject freezeClock;
	public bool useMultiplierBonus;
	public bool useExploder;

	//survival
	public int currentLives = 3;
	public int maxLives = 3;
	public bool endlessModeComplete;
	public bool encoreModeNoTimeBugs;
	public bool doCrazyMode;
	public EndlessStage[] endlessStages = {
		new EndlessStage { stageName = "WarmUp", stageDuration = 20, minPaths = 1, maxPaths = 2, maxFlies = 3, maxTimeBugsOnScreen = 1, numberOfSpidersThisStage = 0 },
		new EndlessStage { stageName = "Swarm", stageDuration = 30, minPaths = 2, maxPaths = 3, minFlies = 2, maxFlies = 4, ColourComboChance = 20, maxTimeBugsOnScreen = 1, numberOfTimeBugsThisStage = 2, timeScaleMAX = 1.2f },
		new EndlessStage { stageName = "Frenzy", stageDuration = 60, minPaths = 3, maxPaths = 5, minFlies = 2, maxFlies = 5, ColourComboChance = 30, maxTimeBugsOnScreen = 2, numberOfTimeBugsThisStage = 4, numberOfFreezeBugsThisStage = 2, numberOfSpidersThisStage = 2, timeScaleMAX = 1.4f }
	};

	//tutorial
	public bool tutPaused;
	public bool tutorialFinished;
	public float tutBoardTime = 2.0f;

	//happy ending
	public bool happyEndingInit;
	public bool selectedHappyEnding;

	List<BattleBlock> blocks = new List<BattleBlock>();
	List<Formation> flying = new List<Formation>();
	List<FreezeClockControl> clocks = new List<FreezeClockControl>();
	float squadTimer;
	int cannonShots;
	int stageIndex;
	TutorialState tutState;
	bool tutBoardShown;
	bool tutLaunched;
	int tutMissed;
	FreezeClockControl tutClock;
	BattleBlock happyBlock;
	GameControl gc;
	AIDirector ai;

	public virtual void Awake()
	{
		gc = GameObject.Find("GameControl").GetComponent(typeof(GameControl)) as GameControl;
		ai = GameObject.Find("AIDirector").GetComponent(typeof(AIDirector)) as AIDirector;
	}

	#region Level

	public virtual void AddBlock(BattleBlock _block)
	{
		blocks.Add(_block);
	}

	public virtual int GetNumBlocks()
	{
		return blocks.Count;
	}

	public virtual BattleBlock GetBlock(int _i)
	{
		return blocks[_i];
	}

	public virtual void ShowPaths(bool _show)
	{
		foreach (BattleBlock b in blocks) b.ShowPaths(_show);
	}

	public virtual void InitLevel()
	{
		Reset();
		numTimeBugs = 0;
		endlessModeComplete = false;
	}

	public virtual void Reset()
	{
		DisableAllFliesOnScreen();
		foreach (BattleBlock b in blocks) b.Reset();
		squadTimer = 0;
		cannonShots = 0;
		tutPaused = false;
	}

	public virtual void ResetSquadFrequency()
	{
		squadFrequency = defaultSquadFrequency;
	}

	public virtual void SetSameFlyComboChance(int _chance)
	{
		sameFlyChance = _chance;
	}

	public virtual void DisableAllFliesOnScreen()
	{
		foreach (BattleBlock b in blocks)
			foreach (Formation f in Formations(b)) ClearFormation(f);
		flying.Clear();
		foreach (FreezeClockControl c in clocks) if (c != null) c.Sleep();
		clocks.Clear();
	}

	#endregion

	#region Arcade

	public virtual void ProcessRandomAuto()
	{
		squadTimer -= Time.deltaTime;
		if (squadTimer <= 0)
		{
			squadTimer = squadFrequency;
			ReleaseBonusBug();
			// Random.Range's integer max is exclusive, so the +1 makes maxPaths reachable: 3 to 6
			// paths.
			LaunchWave(Random.Range(minPaths, maxPaths + 1), minFlies, maxFlies, sameFlyChance, flyGap, 0, EFlyType.INVALID);
			// Random.Range(0, 100) gives 0 to 99, so a chance of 20 passes 20 times in 100.
			if (!encoreModeNoTimeBugs && Random.Range(0, 100) < timeBugChance) LaunchTimeBug();
			// Clocks are capped at maxCannonShots; the count goes back to 0 only in Reset.
			if (cannonShots < maxCannonShots && Random.Range(0, 100) < specialChance) FireClock();
		}
		ProcessFlying();
	}

	// A round with the multiplier bonus, arcade or survival, releases the bonus bug once, on a path of its own.
	void ReleaseBonusBug()
	{
		// GameControl's bonusBugCreated keeps this to once until GameControl clears it.
		if (useMultiplierBonus && !gc.bonusBugCreated) { gc.bonusBugCreated = true; LaunchWave(1, 1, 1, 100, 0, 0, EFlyType.MultiplierFly); }
	}

	public virtual void ProcessEndGame()
	{
		// Time is up: the flies already out finish their paths and no new wave starts.
		ProcessFlying();
	}

	public virtual void DoComboSpider()
	{
		LaunchWave(1, comboSpiderFlies, comboSpiderFlies, 100, flyGap * 0.5f, 0, EFlyType.INVALID);
	}

	public virtual void ProcessHappyEnding()
	{
		// One whole block of the level, all of one fly type, flown through its sequences in order.
		if (!selectedHappyEnding)
		{
			selectedHappyEnding = true;
			happyEndingInit = false;
			// This needs at least one block; with none, blocks[0] throws.
			happyBlock = blocks[Random.Range(0, blocks.Count)];
		}
		if (!happyEndingInit)
		{
			happyEndingInit = true;
			DisableAllFliesOnScreen();
			EFlyType type = RandomFlyType();
			foreach (Formation f in Formations(happyBlock)) FillFormation(f, type, maxFlies, flyGap);
			happyBlock.Reset();
		}
		happyBlock.Process();
		ProcessFlying(); // nothing else is flying now; this answers the exploder button
	}

	public virtual bool IsHappyEndingFinished()
	{
		return happyEndingInit && happyBlock.isFinished();
	}

	#endregion

	#region Survival

	public virtual void InitEndlessMode()
	{
		currentLives = maxLives;
		gc.livesDisplay.SetLives(currentLives);
		endlessModeComplete = false;
		stageIndex = 0;
		StartStage();
	}

	public virtual void ProcessEndlessMode()
	{
		if (!endlessModeComplete)
		{
			EndlessStage s = endlessStages[stageIndex];
			s.stageTimer += Time.deltaTime;
			// The last stage repeats until the lives run out.
			if (s.stageTimer > s.stageDuration)
			{
				// StartStage runs even when the last stage repeats, so its time bug, freeze and
				// spider quotas refill every stageDuration.
				if (stageIndex < endlessStages.Length - 1) stageIndex++;
				StartStage();
				s = endlessStages[stageIndex];
			}
			squadTimer -= Time.deltaTime;
			if (squadTimer <= 0)
			{
				squadTimer = squadFrequency;
				ReleaseBonusBug();
				int side = 0;
				// OneSideChance decides whether the wave keeps to one side, and LeftSideChance
				// picks left (-1) over right (1).
				if (Random.Range(0, 100) < s.OneSideChance) side = Random.Range(0, 100) < s.LeftSideChance ? -1 : 1;
				LaunchWave(Random.Range(s.minPaths, s.maxPaths + 1), s.minFlies, s.maxFlies, s.ColourComboChance, s.startDelayGap, side, EFlyType.INVALID);
				// A time bug needs both quota left this stage and fewer of them on screen than
				// maxTimeBugsOnScreen.
				if (!encoreModeNoTimeBugs && s.nextTimeBugToSpawn < s.numberOfTimeBugsThisStage && ai.GetActiveBugCount() < s.maxTimeBugsOnScreen)
				{
					s.nextTimeBugToSpawn++;
					LaunchTimeBug();
				}
				if (s.nextFreezeBugToSpawn < s.numberOfFreezeBugsThisStage && Random.Range(0, 100) < specialChance)
				{
					s.nextFreezeBugToSpawn++;
					FireClock();
				}
				if (s.nextSpiderToSpawn < s.numberOfSpidersThisStage && Random.Range(0, 100) < specialChance)
				{
					s.nextSpiderToSpawn++;
					DoComboSpider();
				}
			}
		}
		ProcessFlying();
	}

	public virtual bool EndlessModeComplete()
	{
		return endlessModeComplete;
	}

	public virtual void CleanUpEndlessMode()
	{
		DisableAllFliesOnScreen();
		stageIndex = 0;
	}

	public virtual void BugMissed(Vector3 _pos)
	{
		if (DebugMode.DEBUG) Debug.Log("BattleList: bug missed at " + _pos);
		LoseLife();
	}

	public virtual void CaughtBadTimeBug()
	{
		LoseLife();
	}

	public virtual IEnumerator RestoreOneLife(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		if (currentLives < maxLives)
		{
			currentLives++;
			gc.livesDisplay.SetLives(currentLives);
		}
	}

	void LoseLife()
	{
		// Lives never go below zero, and hitting zero ends endless mode once.
		if (currentLives > 0)
		{
			currentLives--;
			gc.livesDisplay.SetLives(currentLives);
			if (currentLives == 0) endlessModeComplete = true;
		}
	}

	void StartStage()
	{
		EndlessStage s = endlessStages[stageIndex];
		s.Reset();
		s.stageTimer = 0;
		// A zeroed squad timer starts the stage's first wave on the next frame.
		squadTimer = 0;
		if (doCrazyMode) gc.UpdateTimeScale(s.timeScaleMAX);
		if (DebugMode.DEBUG) Debug.Log("BattleList: endless stage " + s.stageName);
	}

	#endregion

	#region Tutorial

	/// <summary>
	/// Started by GameControl every frame until the tutorial is finished: moves the flies, and
	/// runs the current step. A board step pauses the flies for tutBoardTime first; a catch step
	/// is flown again until none of its flies is missed.
	/// </summary>
	public virtual IEnumerator ProcessTutorial()
	{
		// While a board pauses, the flies stand still.
		if (tutPaused) yield break;
		ProcessFlying();
		bool board = tutState == TutorialState.CatchNormalComboBoard || tutState == TutorialState.CatchColourComboBoard
			|| tutState == TutorialState.CatchSpiderComboBoard || tutState == TutorialState.ShowObjectivesBoard
			|| tutState == TutorialState.CatchTimeBugBoard;
		// A board waits until every fly of the last step has left the screen.
		if (board && !tutBoardShown && flying.Count == 0)
		{
			tutBoardShown = true;
			tutPaused = true;
			if (DebugMode.DEBUG) Debug.Log("Tutorial board: " + tutState);
			yield return new WaitForSeconds(tutBoardTime);
			tutPaused = false;
			yield break;
		}
		bool done = true;
		switch (tutState)
		{
		case TutorialState.CatchOneFly:
			done = TutorialWave(EFlyType.NormalFly, 1, 1);
			break;
		case TutorialState.CatchNormalCombo:
			done = TutorialWave(EFlyType.NormalFly, 1, 3);
			break;
		case TutorialState.CatchColourComboBoard:
			done = TutorialWave(EFlyType.NormalFlyTwo, 2, 2);
			break;
		case TutorialState.CatchSpiderComboBoard:
			done = TutorialWave(EFlyType.NormalFlyThree, 1, comboSpiderFlies);
			break;
		case TutorialState.CatchTimeBugBoard:
			done = TutorialWave(EFlyType.BadFly, 1, 1);
			break;
		case TutorialState.CatchFreezeClock:
			// The clock waits on its launch point while the board shows, and is fired again if missed.
			done = tutLaunched && tutClock != null && tutClock.captured;
			// A clock that was destroyed is fired again.
			if (tutLaunched && tutClock == null) tutLaunched = false;
			if (!tutLaunched)
			{
				tutLaunched = true;
				tutClock = FireClock();
				tutClock.EnableTutorialMode();
				tutPaused = true;
				yield return new WaitForSeconds(tutBoardTime);
				tutPaused = false;
				if (tutClock != null) tutClock.UnPause();
			}
			break;
		case TutorialState.EndTransition:
			done = flying.Count == 0;
			tutorialFinished = done;
			break;
		}
		if (done && !tutorialFinished)
		{
			// Moving to the next step relies on the order of TutorialState.
			tutState++;
			tutBoardShown = false;
			tutLaunched = false;
		}
	}

	public virtual bool IsTutorialFinished()
	{
		return tutorialFinished;
	}

	public virtual void QuitTutorial()
	{
		tutorialFinished = true;
		DisableAllFliesOnScreen();
	}

	public virtual void CleanUpTutorial()
	{
		tutState = TutorialState.CatchOneFly;
		tutPaused = false;
		tutBoardShown = false;
		tutLaunched = false;
		tutorialFinished = false;
		tutClock = null;
	}

	bool TutorialWave(EFlyType _type, int _paths, int _flies)
	{
		if (flying.Count > 0) return false;
		// A step passes when no fly was missed since its wave was launched; otherwise the same
		// wave flies again.
		if (tutLaunched && gc.numBugsMissed == tutMissed) return true;
		tutLaunched = true;
		tutMissed = gc.numBugsMissed;
		LaunchWave(_paths, _flies, _flies, 100, flyGap, 0, _type);
		return false;
	}

	#endregion

	#region Waves

	void LaunchWave(int _paths, int _minFlies, int _maxFlies, int _sameChance, float _gap, int _side, EFlyType _type)
	{
		// A forced fly type always makes the whole wave one type.
		bool same = _type != EFlyType.INVALID || Random.Range(0, 100) < _sameChance;
		EFlyType type = _type != EFlyType.INVALID ? _type : RandomFlyType();
		for (int i = 0; i < _paths; i++)
		{
			Formation f = IdlePath(_side);
			// With too few idle paths, the wave launches fewer paths and gives no error.
			if (f == null) return;
			FillFormation(f, same ? type : EFlyType.INVALID, Random.Range(_minFlies, _maxFlies + 1), _gap);
			flying.Add(f);
		}
	}

	void LaunchTimeBug()
	{
		Formation f = IdlePath(0);
		if (f == null) return;
		FillFormation(f, EFlyType.BadFly, 1, 0);
		flying.Add(f);
		numTimeBugs++;
	}

	FreezeClockControl FireClock()
	{
		cannonShots++;
		GameObject clock = (GameObject)Instantiate(freezeClock, Vector3.zero, Quaternion.identity);
		FreezeClockControl c = clock.GetComponent(typeof(FreezeClockControl)) as FreezeClockControl;
		c.flyType = EFlyType.FreezeFly;
		clocks.Add(c);
		return c;
	}

	/// <summary>
	/// A random formation that is not flying; _side -1 wants a path starting on the left, 1 on
	/// the right, 0 either.
	/// </summary>
	Formation IdlePath(int _side)
	{
		List<Formation> idle = new List<Formation>();
		foreach (BattleBlock b in blocks)
			foreach (Formation f in Formations(b))
				if (f.GetNumPoints() > 1 && !flying.Contains(f) && (_side == 0 || f.GetPath().GetPoint(0).x * _side > 0))
					idle.Add(f);
		return idle.Count > 0 ? idle[Random.Range(0, idle.Count)] : null;
	}

	/// <summary>
	/// Gives the formation a new fly list; EFlyType.INVALID picks each fly's type at random.
	/// </summary>
	void FillFormation(Formation _f, EFlyType _type, int _count, float _gap)
	{
		ClearFormation(_f);
		_f.tutorialMode = gc.playTutorial;
		for (int i = 0; i < _count; i++)
			_f.AddFly(_type != EFlyType.INVALID ? _type : RandomFlyType(), i == 0 ? 0.0f : _gap);
		_f.ResetFormation();
	}

	/// <summary>
	/// Fades out the formation's flies still on screen (so the AI director's counts go down) and
	/// empties its fly list.
	/// </summary>
	void ClearFormation(Formation _f)
	{
		for (int i = 0; i < _f.GetNumFlies(); i++)
		{
			GameObject fly = _f.GetFlies().GetFly(i).fly;
			if (fly != null)
			{
				FlyControl fc = fly.GetComponent(typeof(FlyControl)) as FlyControl;
				if (fc.IsActive() && !fc.doFadeOut)
				{
					fc.DisableRendering();
					fc.FadeOut();
				}
			}
		}
		_f.ResetFormation();
		if (_f.GetNumFlies() > 0) _f.GetFlies().ClearAll();
	}

	// Moves the flying formations; after a tap on the exploder button, every fly on screen not yet caught blows up.
	void ProcessFlying()
	{
		// Walking backwards keeps RemoveAt from skipping the next formation.
		for (int i = flying.Count - 1; i >= 0; i--)
		{
			if (flying[i].isFinished()) flying.RemoveAt(i);
			else flying[i].Process();
		}
		if (useExploder)
			foreach (FlyControl fc in FindObjectsOfType(typeof(FlyControl)))
				if (fc.IsOnScreen() && !fc.IsCapturedByTongue && !fc.doFadeOut) fc.DoExplode();
		// The flag is cleared every frame, so one tap explodes the flies only once.
		useExploder = false;
	}

	List<Formation> Formations(BattleBlock _b)
	{
		List<Formation> formations = new List<Formation>();
		for (int s = 0; s < _b.GetNumSequences(); s++)
		{
			Sequence seq = _b.GetSequence(s);
			for (int q = 0; q < seq.GetNumSquadrons(); q++)
				for (int f = 0; f < seq.GetSquadron(q).GetNumFormations(); f++)
					formations.Add(seq.GetSquadron(q).GetFormation(f));
		}
		return formations;
	}

	EFlyType RandomFlyType()
	{
		// The pooled fly types from NormalFly up to ShieldFly; time bugs come on their own.
		return (EFlyType)Random.Range((int)EFlyType.NormalFly, (int)EFlyType.BadFly);
	}

	#endregion
}
