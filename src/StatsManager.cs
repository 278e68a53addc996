using UnityEngine;
using System.Collections;

/// <summary>
/// Holds one Statistic per EStat value, indexed by the enum's integer value, so the statistics
/// array order must match EStat exactly.
/// </summary>
[System.Serializable]
public class StatsManager : MonoBehaviour {
	
	
	public Statistic[] statistics;
	public bool saveRequired = false;
	public bool showStats = false;
	public UnityScript.Lang.Array statsDisplay;
	public GameObject guiStatDisplay;
	public GameObject statsHeading;
	public Vector3 statStartPos = new Vector3(0,0,0);
	public Vector3 statSpacing;
	public bool debugMode = false;

	private GameControl gm; // GameControl Component
	public StatType currentDisplayMode;

	public void Start () {
		statsDisplay = new UnityScript.Lang.Array();

		// SET THE REFERENCE TO GAMECONTROLL COMPONENT

		gm = GameObject.Find("GameControl").GetComponent(typeof(GameControl)) as GameControl;

		// Validate the stats - make sure we have the correct offsets etc
		ValidateStats();
		// Load stats from disk
		LoadStats();
	}
	
	// Methods use Enum to qsearch for correct stat in the statistics array
	public void Add(EStat _stat, object _value) {

		// Stats earned during the tutorial are discarded and do not set saveRequired.
		if (!gm.playTutorial)
			{
			// Update all of the stat values
			GetStatByEnum(_stat).Add(System.Convert.ToSingle(_value));	
			// Flag that we have changed so save is required
			saveRequired = true;
			}
	}
	
	public void ResetGameStats() {

		foreach (Statistic statItem in statistics)
			statItem.ResetGame();
		
		saveRequired = true;
	}
	
	public void ResetAllStats() {

		foreach (Statistic statItem in statistics)
			statItem.ResetAll();
		
		saveRequired = true;
	}
	
	public float GetGameStat(EStat _stat) {
		return GetStatByEnum(_stat).GetGame();
	}
		
	public float GetBestGameStat(EStat _stat) {
		return GetStatByEnum(_stat).GetBest();
	}
	
	public float GetLifeTimeStat(EStat _stat) {
		return GetStatByEnum(_stat).GetLifeTime();
	}
	
	public void ValidateStats() {
		
		// Make sure we actually have some stats to talk about
		if (statistics.Length == 0)
			return;
		
		ArrayList nameCheck = new ArrayList();
		
		
		// Each check only stops the loop on the first negative value or duplicate name; nothing is
		// corrected or reported.
		foreach (Statistic statItem in statistics) {
			if (statItem.currentGameValue < 0)
				break;
			if (statItem.lifeTimeValue < 0)
				break;
			if (statItem.bestGameValue < 0)
				break;

			if (nameCheck.Contains(statItem.name))
				break;

			nameCheck.Add(statItem.name);
			
		}

	}
	
	public void LoadStats() {
		foreach (Statistic statItem in statistics)
			statItem.Load();
	}
	
	public void SaveStats() {
		foreach (Statistic statItem in statistics)
			statItem.Save();

		// Flushes PlayerPrefs to disk after every Statistic has written its values, then clears
		// the dirty flag.
		PlayerPrefs.Save();
		saveRequired = false;
		
	}
	
	public Statistic GetStatByEnum(EStat _stat) 
	{
		// Points is never stored itself; it is redirected to PointsEndless or PointsArcade by the
		// current game mode.
		if (_stat == EStat.Points)
			{
			if (gm.endlessMode)
				_stat = EStat.PointsEndless;
			else
				_stat = EStat.PointsArcade;
			}

		// Indexes directly by enum value; an array shorter than the EStat value throws
		// IndexOutOfRangeException, e.g. PointsEndless needs at least 20 entries.
		return statistics[(int)_stat];
	}
	
	public void DisplayStats(StatType _stat) 
	{
		// If we haven't yet, create the stats display array elements
		if (statsDisplay.Count == 0) {
			InitStatsDisplays();
		}

		currentDisplayMode = _stat;
		
		// Do we want to turn on the display renderers?
		if (showStats == false) {

			showStats = true;
			statsHeading.renderer.enabled = true;

			// Loop through the array, turning on renderers
			foreach (GameObject statDisplayItem in statsDisplay) {
				statDisplayItem.renderer.enabled = true;
			}

		}
		
		// Regardless, update the values
		UpdateStatDisplays(_stat);
	}


	public void HideStats()
	{
		// Hide the displays
		showStats = false;
		foreach (GameObject statDisplayItem in statsDisplay)
		{
			statDisplayItem.renderer.enabled = false;
		}
		// The heading is only created by InitStatsDisplays, so it may be null here when no display
		// was ever shown.
		if (statsHeading != null) statsHeading.renderer.enabled = false; // added these checkx for localisation - as we don't actually create them i neach loc script
	}
	
	public void InitStatsDisplays() {
		
		if (DebugMode.DEBUG) Debug.Log ("Initialising Stats Displays");
		// Attach two spritefonts to the ezGUI_StatsDisplay objects and set the correct colours and values

		// Create the heading
		statsHeading = (GameObject)Instantiate(guiStatDisplay, transform.position, Quaternion.identity);

        // set the color again for browser build (why does this happen? who knows)
        exSpriteFont headingFont = (exSpriteFont)statsHeading.GetComponent(typeof(exSpriteFont));

        Color topColor = headingFont.topColor;
        topColor.r = 1;
        headingFont.topColor = topColor;
        Color botColor = headingFont.botColor;
        botColor.r = 1;
        headingFont.botColor = botColor;


			foreach (Statistic statItem in statistics) 
			{
				// One display object per statistic, in the same order, so statsDisplay[i] always
				// pairs with statistics[i].
				GameObject go = (GameObject)Instantiate(guiStatDisplay, transform.position, Quaternion.identity);
				((exSpriteFont)go.GetComponent(typeof(exSpriteFont))).text = statItem.name;
				statsDisplay.Add(go);
				go.renderer.enabled = false;
		}
		
		if (DebugMode.DEBUG) Debug.Log ("STATS DISPLAY LENGTH:" + statsDisplay.Count);
		
		
	}
	
	public void UpdateStatDisplays(StatType _stat) 
	{
		if (DebugMode.DEBUG) Debug.Log ("STATS LENGTH:" + statistics.Length);
		if (DebugMode.DEBUG) Debug.Log ("STATS DISPLAY LENGTH:" + statsDisplay.Count);
		
		switch (_stat) {
		
		case StatType.Game:
			((exSpriteFont)statsHeading.GetComponent(typeof(exSpriteFont))).text = "This Game Stats";
			break;
		case StatType.BestGame:
			((exSpriteFont)statsHeading.GetComponent(typeof(exSpriteFont))).text = "Best Game Stats";
			break;
		case StatType.LifeTime:
			((exSpriteFont)statsHeading.GetComponent(typeof(exSpriteFont))).text = "LifeTime Totals";
			break;
		}
		
		// Rows are placed below the heading; row i sits at statStartPos + (i+1) * statSpacing, so
		// with a spacing of (0,-20,0) the third row is 60 units below the heading.
		statsHeading.transform.position = statStartPos;
		
		
		// LOOP THROUGH AND SHOW THE GAME STATS
		for (int i = 0; i < statistics.Length; i++) {
			
			if (DebugMode.DEBUG) Debug.Log ("STATS i val:" + i);

			switch (_stat) { 
				
			case StatType.Game:
				if (DebugMode.DEBUG) Debug.Log (statsDisplay[i]);
				if (DebugMode.DEBUG) Debug.Log (statistics[i]);
				if (DebugMode.DEBUG) Debug.Log ((statsDisplay[i] as exSpriteFont));
				((exSpriteFont)((GameObject)statsDisplay[i]).GetComponent(typeof(exSpriteFont))).text = statistics[i].description+"..."+ statistics[i].currentGameValue;
				break;
			case StatType.BestGame:						
				((exSpriteFont)((GameObject)statsDisplay[i]).GetComponent(typeof(exSpriteFont))).text = statistics[i].description+"  "+statistics[i].bestGameValue;
				break;
			case StatType.LifeTime:						
				((exSpriteFont)((GameObject)statsDisplay[i]).GetComponent(typeof(exSpriteFont))).text = statistics[i].description+"  "+statistics[i].lifeTimeValue;
				break;
			}
			
			(statsDisplay[i] as GameObject).transform.position = statStartPos + ((i+1) * statSpacing);
		}
		
	}

	/// <summary>
	/// Saves pending changes when the app is backgrounded, since quit is not always delivered on
	/// mobile.
	/// </summary>
	public void OnApplicationPause() {
	if (saveRequired == true)
		SaveStats();
	}
			 
	public void OnApplicationQuit() {
	if (saveRequired == true)
		SaveStats();
	}
	
	
	
}
