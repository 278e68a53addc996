/*
 * Tracks the game's objectives, keeps three of them in play at once and shows them on a three-slot
 * board. activeObjectives holds three indexes into Objectives, and the array's last element is an
 * end trigger that fills a slot once nothing else can be picked. Progress arrives through Add,
 * SetProgressToObjective or CompleteObjective; an earned objective triggers the earned sound, a
 * drop-down notice and a flower on its slot. ProcessCompletedObjectives later rewards stars for
 * earned slots, then CheckForCompletedObjectives replaces those slots through LoadNextObjective
 * and animates each panel out and back. Slot choices, the sequence counter and each objective's
 * state persist in PlayerPrefs, written when Add or SetProgressToObjective earns an objective, or
 * on pause or quit while saveRequired is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectivesManager : MonoBehaviour
{

    /// <summary>
    /// The last element is the end trigger: LoadNextObjective and GetNextObjective return
    /// Objectives.Length - 1 when nothing else can be picked, and a slot holding it gets no skip
    /// button. GetObjectiveByEnum casts EObj straight to an index, so the EObj order must match
    /// this array.
    /// </summary>
    public Objective[] Objectives;  //This list gets filled in the prefab with all available objectives.

    public AudioClip EarnedSound;
    public bool showObjectives;
    public GameObject displayObjective;
    public UIScrollList ezguiList;

    /// <summary>
    /// While true, Add and SetProgressToObjective return without touching progress;
    /// CompleteObjective and SkipTalent do not check it.
    /// </summary>
    public bool tutorialMode;

    /// <summary>
    /// Wrap thresholds for objective names: a line ends after the first space at or past this many
    /// characters on the line. numCharsPerLineAsian is used instead when languageIsCharBased is
    /// set.
    /// </summary>
    public int numCharsPerLine = 14;
    public int numCharsPerLineAsian = 9;

    /// <summary>
    /// Three indexes into Objectives, one per board slot and per panel _ObjectiveBackground_1 to
    /// _3. A value of -1 comes from a missing saved key; InitActiveObjectives, UpdateScrollView and
    /// ProcessCompletedObjectives skip such slots.
    /// </summary>
    public int[] activeObjectives;

    /// <summary>
    /// Both totals are rebuilt from scratch by UpdateRewardPointTotals: points of earned
    /// objectives, and points over every objective.
    /// </summary>
    private int currentRewardPoints;
    private int potentialRewardPoints;

    /// <summary>
    /// Dirty flag, set after progress changes or slot replacement and cleared by SaveProgress;
    /// pause and quit write PlayerPrefs only while it is set.
    /// </summary>
    bool saveRequired;

    /// <summary>
    /// Add and SetProgressToObjective apply progress only to objectives whose type equals this
    /// value or is All.
    /// </summary>
    public EObjectiveType GameMode;

    /// <summary>
    /// Selects how GetNextObjective picks: false walks sequence numbers in order through
    /// nextObjective, true draws at random by difficulty level.
    /// </summary>
    public bool randomOrder;

    /// <summary>
    /// The next sequence number to look for in sequential mode. It is persisted, reset to 0 by
    /// RestartAllObjectives, and advanced by every GetNextObjective call even when no objective
    /// matches.
    /// </summary>
    public int nextObjective;
    /// <summary>
    /// In sequential mode, objectives with a sequence of this value or higher are never picked.
    /// </summary>
    public int maxObjectives = 45;

    /// <summary>
    /// One button per slot, indexed like activeObjectives, so three entries are needed.
    /// </summary>
    public GameObject[] skipButtons;

    /// <summary>
    /// X offset added to both text components of a char-based drop-down notice in
    /// ShowObjectiveDropDown.
    /// </summary>
    public float chineseLanguageOffsetPos = 5f;

    /// <summary>
    /// Chooses the renderer for objective text: TextMesh when true, exSpriteFont when false. In the
    /// TextMesh case the exSpriteFont is reused as an overlay that shows only graphic marker
    /// characters.
    /// </summary>
    public bool languageIsCharBased;
    /// <summary>
    /// Lets Add accept progress for objectives of any type whatever GameMode is;
    /// SetProgressToObjective does not look at it.
    /// </summary>
    public bool debugMode;

    /// <summary>
    /// The slot array must exist before LoadProgress writes into it. InitActiveObjectives runs
    /// after loading so the isActive flags match the restored slots. Skip buttons are refreshed
    /// last because they read both the slots and each objective's loaded Earned state.
    /// </summary>
    void Start()
    {
        activeObjectives = new int[3];

        LoadProgress();

        ValidateObjectives();

        UpdateRewardPointTotals();

        InitActiveObjectives();

        RefreshSkipButtons();
    }

    /// <summary>
    /// Debug helper: each slot gets, with even chance, the end trigger or a random index from 0 to
    /// 44 (integer Random.Range excludes 45), so Objectives needs at least 45 entries.
    /// </summary>
    public void DebugDisableSkipButtons()
    {
        for (int i = 0; i < 3; ++i)
        {
            if (Random.value < 0.5f)
            {
                activeObjectives[i] = (Objectives.Length - 1);
            }
            else
            {
                activeObjectives[i] = Random.Range(0, 45);
            }
        }
        RefreshSkipButtons();
    }

    /// <summary>
    /// The Earned test runs after the end-trigger test, so an earned objective hides its button
    /// whatever the first test decided, and it also asks the board to show that slot's flower.
    /// </summary>
    public void RefreshSkipButtons()
    {
        for (int i = 0; i < 3; ++i)
        {
            if (activeObjectives[i] != (Objectives.Length - 1))  //can't skip disabled objective triggers
                skipButtons[i].SetActiveRecursively(true);
            else
                skipButtons[i].SetActiveRecursively(false);

            if (Objectives[activeObjectives[i]].Earned)
            {
                skipButtons[i].SetActiveRecursively(false);
                AddStarsToObjectivesBoard(i);
            }
        }
    }

    /// <summary>
    /// Same rule as RefreshSkipButtons, but _active only reaches slots holding an unearned
    /// objective other than the end trigger; the rest stay hidden.
    /// </summary>
    public void SetSkipButtonsActive(bool _active)
    {
        for (int i = 0; i < 3; ++i)
        {
            if (Objectives[activeObjectives[i]].Earned || activeObjectives[i] == (Objectives.Length - 1))   // can't skip disabled objective triggers
                skipButtons[i].SetActiveRecursively(false);
            else
                skipButtons[i].SetActiveRecursively(_active);
        }
    }

    /// <summary>
    /// activeObjectives must already be allocated. Only the first slot's key is tested: when it is
    /// missing, RestartAllObjectives clears every objective and picks a fresh set of three. Each
    /// objective's own saved state is loaded after that.
    /// </summary>
    public void LoadProgress()
    {
        if (DebugMode.DEBUG) Debug.Log("Load Objectives");

        nextObjective = PlayerPrefs.GetInt("objectives_nextObjective", 0);

        activeObjectives[0] = PlayerPrefs.GetInt("objectives_activeOne", -1);
        activeObjectives[1] = PlayerPrefs.GetInt("objectives_activeTwo", -1);
        activeObjectives[2] = PlayerPrefs.GetInt("objectives_activeThree", -1);
        if (activeObjectives[0] == -1)
        {
            RestartAllObjectives();

        }

        foreach (Objective obj in Objectives)
        {
            obj.LoadProgress();
        }
    }

    /// <summary>
    /// Writes the sequence counter and the three slot indexes under fixed keys, lets each objective
    /// save itself, then flushes with PlayerPrefs.Save and clears the dirty flag.
    /// </summary>
    public void SaveProgress()
    {
        PlayerPrefs.SetInt("objectives_nextObjective", nextObjective);
        PlayerPrefs.SetInt("objectives_activeOne", activeObjectives[0]);
        PlayerPrefs.SetInt("objectives_activeTwo", activeObjectives[1]);
        PlayerPrefs.SetInt("objectives_activeThree", activeObjectives[2]);


        foreach (Objective obj in Objectives)
        {
            obj.SaveProgress();
        }

        PlayerPrefs.Save();
        saveRequired = false;
    }

    /// <summary>
    /// Unity calls this when the application pauses; progress is written here only while
    /// saveRequired is set.
    /// </summary>
    public void OnApplicationPause()
    {
        if (saveRequired == true)
        {
            SaveProgress();
        }
    }

    public void OnApplicationQuit()
    {
        if (DebugMode.DEBUG) Debug.Log("App Quit");

        if (saveRequired == true)
        {
            SaveProgress();
        }
    }

    public void SetTutorialMode( bool _mode )
    {
        tutorialMode = _mode;
    }

    /// <summary>
    /// _talentNum is 1-based, so 1 to 3 maps to slots 0 to 2. The slot's array index is cast to
    /// EObj, which relies on EObj values matching Objectives positions.
    /// </summary>
    public void SkipTalent( int _talentNum )
    {
        if (_talentNum < 1 || _talentNum > 3)
        {
            if (DebugMode.DEBUG) Debug.LogError("Invalid Talent Num");
            return;
        }

        if(DebugMode.DEBUG)Debug.Log("Skipping Objective" + _talentNum);
        CompleteObjective((EObj)activeObjectives[_talentNum-1]);
    }

    /// <summary>
    /// Forces completion by adding 10000 progress and, unlike Add, does not check tutorialMode or
    /// GameMode. When AddProgress returns true, totals, sound, drop-down and flower follow, and the
    /// matching slot's skip button is hidden. Only saveRequired is set here, so the write waits for
    /// a pause, quit or later save.
    /// </summary>
    public void CompleteObjective(EObj _obj)
    {
        Objective objective = GetObjectiveByEnum(_obj);
        if (objective == null)
        {
            if (DebugMode.DEBUG) Debug.Log("ObjectiveManager::AddProgressToObjective() - Trying to add progress to an achievemnet that doesn't exist: " + _obj);
            return;
        }
        if (DebugMode.DEBUG) Debug.Log("Objective Name/Type/GameMode: " + objective.Name + "/" + objective.ObjectiveType + "/" + GameMode);
            if (objective.AddProgress(10000f) == true)
            {
                ObjectiveEarned();
                ShowObjectiveDropDown(objective);
                // Slots are matched by Name, so every slot holding an objective with that name
                // gets the flower.
                for (int i = 0; i < activeObjectives.Length; ++i)
                {
                    if (Objectives[activeObjectives[i]].Name == objective.Name)
                    {
                        AddStarsToObjectivesBoard(i);
                        skipButtons[i].SetActiveRecursively(false);
                    }       
                }    
            }                      
        saveRequired = true;
    }

    /// <summary>
    /// Right after the restart no objective is earned, so CheckForCompletedObjectives replaces
    /// nothing and runs straight to resetting skip talents and refreshing buttons; the board
    /// objects are then told to clear flowers and reset.
    /// </summary>
    public void DebugResetObjectives()
    {
        RestartAllObjectives();
        StartCoroutine(CheckForCompletedObjectives());
        ShowObjectives();

        GameObject.Find("_NextRankBoard").SendMessage("DestroyFlowers");
        GameObject.Find("_NextRankBoard").SendMessage("Reset");
        GameObject.Find("_Objectives_Container").SendMessage("Reset");
    }

    /// <summary>
    /// Only reports: it counts enabled objectives and logs a warning for each repeated Name among
    /// them; nothing is changed or rejected.
    /// </summary>
    private void ValidateObjectives()
    {
        ArrayList allObjNames = new ArrayList();
        ArrayList sequences = new ArrayList();
        int totalEnabled = 0;
        foreach (Objective obj in Objectives)
        {
            if (obj.isEnabled)
            {
                totalEnabled++;
                if (allObjNames.Contains(obj.Name))
                {
                    if (DebugMode.DEBUG) Debug.LogWarning("ObjectiveManager::ValidateObjectives() - Duplicate objective names! " + obj.Name + " found more than once!");
                }
                sequences.Add(obj.sequence);
                allObjNames.Add(obj.Name);
            }
        }
        if (DebugMode.DEBUG) Debug.Log("TOTAL ENABLED OBJECTIVES : " + totalEnabled);
    }

    /// <summary>
    /// Clearing every flag first matters because random-mode GetNextObjective skips objectives
    /// flagged isActive; afterwards only the slot objectives carry the flag.
    /// </summary>
    public void InitActiveObjectives()
    {
        if (DebugMode.DEBUG) Debug.LogWarning("INITACTIVE OBJECTIVES");
        //first make sure all isActive are false
        for (int i = 0; i < Objectives.Length; ++i)
        {
            Objectives[i].isActive = false;
        }
        //set active objectives
        for (int j = 0; j < 3; ++j)
        {
            if (activeObjectives[j] >= 0)
            {
                Objectives[activeObjectives[j]].isActive = true;
            }
        }
    }

    /// <summary>
    /// Zeroes the progress of the three current slot objectives; which objectives sit in the slots
    /// does not change.
    /// </summary>
    public void ResetActiveObjectives()
    {
        if (DebugMode.DEBUG) Debug.LogWarning("RESET ACTIVE OBJECTIVES");
        for (int j = 0; j < 3; ++j)
        {
            Objectives[activeObjectives[j]].SetProgress(0f);
        }
    }

    /// <summary>
    /// Each earned slot gets its replacement index before its panel transition starts, because
    /// TransitionObjective reads activeObjectives after its own 0.6 second delay. The 2 second wait
    /// after each replacement staggers the panel animations; an unearned slot adds no wait. Skip
    /// talents and buttons are reset only after all three slots are checked.
    /// </summary>
    public IEnumerator CheckForCompletedObjectives()
    {
        if (DebugMode.DEBUG) Debug.LogWarning("CHECKFOR COMPLETED OBJECTIVES");
        for (int i = 0; i < 3; ++i)
        {
            if (Objectives[activeObjectives[i]].Earned == true)
            {
                activeObjectives[i] = LoadNextObjective();
                saveRequired = true;
                // The end trigger means nothing remains to pick, so that slot loses its skip
                // button.
                if (activeObjectives[i] == (Objectives.Length - 1))
                {
                    skipButtons[i].SetActiveRecursively(false);
                }
                StartCoroutine(TransitionObjective(i));
                yield return new WaitForSeconds(2.0f);
            }
        }
        GameObject.Find("_I_PlayerManager").SendMessage("ResetSkipTalents");

        RefreshSkipButtons();
    }

    /// <summary>
    /// Each message goes half a second after the previous one, so the objectives hide before the
    /// game-over menu shows and the next button is disabled last.
    /// </summary>
    public IEnumerator CloseObjectivesMenu()
    {
        GameObject.Find("GameControl").SendMessage("HideObjectivesAtEndGame");
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("GameControl").SendMessage("ShowGameOverMenu");
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("_Objectives_Container").SendMessage("DisableNextButton");
    }

    /// <summary>
    /// The three cases differ only in panel name and slot number. Each moves the panel off screen,
    /// waits 0.6 seconds, clears leftover flowers, writes the slot's current objective with the
    /// renderer that matches languageIsCharBased, plays the fly sound and tweens the panel back to
    /// local x -0.26. An index outside 0 to 2 does nothing.
    /// </summary>
    public IEnumerator TransitionObjective(int _index)
    {
        switch (_index)
        {
            case 0:
                {
                    GameObject panel = GameObject.Find("_ObjectiveBackground_1");
                    panel.SendMessage("MoveOffScreen");
                    yield return new WaitForSeconds(0.6f);
                    RemoveRogueFlowers(panel);
                    if (!languageIsCharBased)
                        UpdateObj(panel.GetComponentInChildren<exSpriteFont>(), 0);
                    else
                        UpdateObj(panel.GetComponentInChildren<TextMesh>(), 0);
                    GameObject.Find("__AudioManager").SendMessage("PlayFXObjectiveFly");
                    iTween.MoveTo(panel, iTween.Hash("x", -0.26, "islocal", true));

                }
                break;
            case 1:
                {
                    GameObject panel = GameObject.Find("_ObjectiveBackground_2");
                    panel.SendMessage("MoveOffScreen");
                    yield return new WaitForSeconds(0.6f);
                    RemoveRogueFlowers(panel);
                    if (!languageIsCharBased)
                        UpdateObj(panel.GetComponentInChildren<exSpriteFont>(), 1);
                    else
                        UpdateObj(panel.GetComponentInChildren<TextMesh>(), 1);
                    GameObject.Find("__AudioManager").SendMessage("PlayFXObjectiveFly");
                    iTween.MoveTo(panel, iTween.Hash("x", -0.26, "islocal", true));
                }
                break;
            case 2:
                {
                    GameObject panel = GameObject.Find("_ObjectiveBackground_3");
                    panel.SendMessage("MoveOffScreen");
                    yield return new WaitForSeconds(0.6f);
                    RemoveRogueFlowers(panel);
                    if (!languageIsCharBased)
                        UpdateObj(panel.GetComponentInChildren<exSpriteFont>(), 2);
                    else
                        UpdateObj(panel.GetComponentInChildren<TextMesh>(), 2);
                    GameObject.Find("__AudioManager").SendMessage("PlayFXObjectiveFly");
                    iTween.MoveTo(panel, iTween.Hash("x", -0.26, "islocal", true));
                }
                break;
        }
    }

    /// <summary>
    /// Destroys every exSprite under the panel tagged Flower, so the new objective does not show
    /// the previous one's flowers; sprites with other tags stay.
    /// </summary>
    private void RemoveRogueFlowers(GameObject _panel)
    {
        Component[] flowers = _panel.GetComponentsInChildren<exSprite>();
        foreach (exSprite flower in flowers)
        {
            if (flower.gameObject.tag == "Flower")
            {
                Destroy(flower.gameObject);
            }
        }
    }

    /// <summary>
    /// Tries difficulty levels 1 to 4 in turn and falls back to the end trigger. In random mode a
    /// higher level is used only when every lower one has no candidate. In sequential mode the
    /// level is ignored, so one call can advance nextObjective up to four times: with nextObjective
    /// at 5, no enabled objective of sequence 5 and one of sequence 6, the first try returns -1 and
    /// the second returns the sequence 6 objective, leaving nextObjective at 7.
    /// </summary>
    int LoadNextObjective()
    {
        int index = GetNextObjective(1);
        if (index == -1)
        {
            index = GetNextObjective(2);
        }
        if (index == -1)
        {
            index = GetNextObjective(3);
        }
        if (index == -1)
        {
            index = GetNextObjective(4);
        }
        if (index == -1)
        {
            if (DebugMode.DEBUG) Debug.LogWarning("All Objectives Completed!!!");
            index = (Objectives.Length - 1);    //this is the last trigger which does nothing.
        }
        return index;
    }

    /// <summary>
    /// Returns an Objectives index and marks it isActive, -1 when nothing matches, or in sequential
    /// mode the end trigger once the counter has passed the array length.
    /// </summary>
    int GetNextObjective(int _level)
    {
        if (!randomOrder)
        {
            int nextSeq = 0;
            // The counter is compared with the array length, not with the highest sequence number;
            // once it reaches Objectives.Length the end trigger is returned and the counter stops
            // moving.
            if (nextObjective < Objectives.Length)
            {
                nextSeq = nextObjective;
                nextObjective++;
            }
            else
            {
                return (Objectives.Length - 1); //disabled triggers
            }

            for (int i = 0; i < Objectives.Length; ++i)
            {
                // The first enabled objective with the wanted sequence wins, so a later objective
                // sharing that sequence number is not picked by this search.
                if (Objectives[i].sequence == nextSeq && Objectives[i].isEnabled == true && nextSeq < maxObjectives)
                {
                    Objectives[i].isActive = true;
                    return i;
                }
            }
            return -1;
        }
        else
        {
            // The buffer holds 32 indexes, so each difficulty level can have at most 32 unearned,
            // inactive objectives at once.
            int[] candidates = new int[32];
            int candidateCount = 0;
            for (int i = 0; i < Objectives.Length; ++i)
            {
                // The isActive test excludes objectives already in a slot, which is why
                // InitActiveObjectives and the pick below keep that flag in step with the slots.
                if (Objectives[i].Difficulty == _level && Objectives[i].Earned == false && Objectives[i].isActive == false)
                {
                    candidates[candidateCount] = i;
                    candidateCount++;
                }
            }
            int randomIndex = 0;
            if (candidateCount > 0)
            {
                // Random.Range with ints excludes the upper bound, so the pick is among the
                // candidateCount matches; for example, candidateCount = 3 gives 0, 1 or 2.
                randomIndex = candidates[UnityEngine.Random.Range(0, candidateCount)];
                Objectives[randomIndex].isActive = true;
                candidates = null;
                return randomIndex;
            }
            return -1;
        }
    }

    /// <summary>
    /// Called from LoadProgress when no slots were saved and from DebugResetObjectives; every
    /// objective loses Earned and progress before the counter resets.
    /// </summary>
    void RestartAllObjectives()
    {
        foreach (Objective objective in Objectives)
        {
            objective.Earned = false;
            objective.isActive = true;    //So that the setProgress will actually succeed...
            objective.SetProgress(0f);
            objective.isActive = false;
        }
        nextObjective = 0;
        // Resets the sequence to 0 before filling, so in sequential mode the slots get sequences
        // 0, 1 and 2 when those exist; a missing one falls on to the next pick, as a refill does.
        activeObjectives[0] = LoadNextObjective();
        activeObjectives[1] = LoadNextObjective();
        activeObjectives[2] = LoadNextObjective();
    }

    /// <summary>
    /// The enum value is the array index, so EObj order must match Objectives; the callers' null
    /// checks catch an empty array element.
    /// </summary>
    Objective GetObjectiveByEnum(EObj _objective)
    {
        return Objectives[(int)_objective];
    }

    /// <summary>
    /// Both totals restart from zero, so repeated calls give the same result: for objectives worth
    /// 10, 20 and 30 with only the first earned, current becomes 10 and potential 60.
    /// </summary>
    void UpdateRewardPointTotals()
    {
        currentRewardPoints = 0;
        potentialRewardPoints = 0;

        foreach (Objective obj in Objectives)
        {
            if (obj.Earned == true)
            {
                currentRewardPoints += obj.RewardPoints;
            }
            potentialRewardPoints += obj.RewardPoints;
        }
    }

    void ObjectiveEarned()
    {
        UpdateRewardPointTotals();
        GameObject.Find("__AudioManager").SendMessage("PlayObjectiveEarned");
    }

    #region public functions

    /// <summary>
    /// Applies progress when the objective's type equals GameMode, is All, or debugMode is on. When
    /// AddProgress returns true the state is saved at once; saveRequired is set after that save as
    /// well, so the next pause or quit writes again.
    /// </summary>
    public void Add( EObj _objective, float progressAmount )
    {
        if ( tutorialMode == true ) { return; }

        Objective objective = GetObjectiveByEnum(_objective);
        if (objective == null)
        {
            if (DebugMode.DEBUG) Debug.Log("ObjectiveManager::AddProgressToObjective() - Trying to add progress to an achievemnet that doesn't exist: " + _objective);
            return;
        }

        if (objective.ObjectiveType == GameMode || objective.ObjectiveType == EObjectiveType.All || debugMode)        
        {
            if (objective.AddProgress(progressAmount) == true)
            {
                ObjectiveEarned();
                ShowObjectiveDropDown(objective);
                for (int i = 0; i < activeObjectives.Length; ++i)
                {
                    if (Objectives[activeObjectives[i]].Name == objective.Name)
                    {
                        AddStarsToObjectivesBoard(i);
                    }
                }
                SaveProgress();
            }
            saveRequired = true;
        }
    }

    /// <summary>
    /// Same flow as Add, but sets an absolute value through SetProgress and has no debugMode
    /// bypass.
    /// </summary>
    public void SetProgressToObjective(EObj _objective, float newProgress)
    {
        if (tutorialMode == true)
        {
            if (DebugMode.DEBUG) Debug.Log("Set Progress To Objective - ABORTED - TUTORIAL MODE");
            return;
        }

        Objective objective = GetObjectiveByEnum(_objective);
        if (objective == null)
        {
            if (DebugMode.DEBUG) Debug.Log("ObjectiveManager::SetProgressToObjective() - Trying to set progress to an achievemnet that doesn't exist: " + _objective);
            return;
        }

        if (objective.ObjectiveType == GameMode || objective.ObjectiveType == EObjectiveType.All)
        {
            if (objective.SetProgress(newProgress) == true)
            {
                ObjectiveEarned();
                ShowObjectiveDropDown(objective);
                for (int i = 0; i < activeObjectives.Length; ++i)
                {
                    if (Objectives[activeObjectives[i]].Name == objective.Name)
                    {
                        AddStarsToObjectivesBoard(i);
                    }
                }
                SaveProgress();
            }
            saveRequired = true;
        }
    }
    #endregion

    public void RewardStarsToPlayer(int _stars)
    {

        GameObject.Find("_PlayerLevelManager").SendMessage("RewardStarsToPlayer", _stars);
    }

    public void AddStarsToObjectivesBoard( int _slot)
    {
        GameObject.Find("_Objectives_Container").SendMessage("ShowFlower",_slot);
    }

    public void ShowObjectiveDropDown( Objective objective )
    {
        // This formats the objective description into lines that fit on the objective board,
        // breaking at the first space once the line length is reached.
        GameObject disp = (GameObject)Instantiate(displayObjective, Vector3.zero, Quaternion.identity);
        string wholeString = Language.Get( objective.Name, "Objectives" );
        string tempString;
        int charsPerLine = 0;
        if (languageIsCharBased)
            charsPerLine = numCharsPerLineAsian;
        else
            charsPerLine = numCharsPerLine;
        // Names shorter than the threshold are used as they are. Otherwise characters are copied
        // one by one and, once the line holds at least charsPerLine characters, the next space
        // ends it: with 14 and "Collect ten red gems now", the space after "ten" is the 12th
        // character and is passed over, the one after "red" is the 16th and gets the break, giving
        // "Collect ten red " and "gems now". Text without spaces never breaks.
        if (wholeString.Length < charsPerLine)
            tempString = wholeString;
        else
        {
            int i = 0;  
            tempString = string.Empty;
            for (int j = 0; j < wholeString.Length; j++)
            {
                tempString = tempString + wholeString[j];
                i++;
                if (i >= charsPerLine && wholeString[j] == ' ')
                {
                    i = 0;
                    tempString = tempString + "\n";
                }
            }
        }
        // This gets the strings for the display and handles inserting the graphic inline with the string, if needed
        exSpriteFont exDisp = disp.GetComponentInChildren<exSpriteFont>();
        TextMesh tMesh = disp.GetComponentInChildren<TextMesh>();
        tMesh.font.material.color = Color.white;
        string earnedTitle = Language.Get("ObjectiveEarned", "Objectives");
        // In char-based mode the TextMesh shows the text while the exSpriteFont, hidden here, is
        // rebuilt as a marker overlay; both get the same x shift so they stay aligned. The overlay
        // is built from the text with its dots still in, and dots are stripped from the TextMesh
        // copy only afterwards.
        if (languageIsCharBased)
        {
            exDisp.renderer.enabled = false;
            tMesh.renderer.enabled = true;

            Vector3 temp = exDisp.transform.position;
            temp.x += chineseLanguageOffsetPos;
            exDisp.transform.position = temp;

            temp = tMesh.transform.position;
            temp.x += chineseLanguageOffsetPos;
            tMesh.transform.position = temp;
            InsertGraphicForObjectiveDropDown(tMesh, disp, objective, tempString);
            tMesh.text = earnedTitle + "\n" + CleanUpChineseString( tempString );
        }
        else
        {
            exDisp.text = earnedTitle + "\n" + tempString;
            exDisp.renderer.enabled = true;
            tMesh.renderer.enabled = false;
        }
        // Every drop-down counts one completed talent on the profile, including those from
        // CompleteObjective.
        GameObject.Find("ProfileManager").SendMessage("IncrementTalentsCompleted");
    }

    /// <summary>
    /// Builds the overlay character by character: spaces stay, a dot becomes one space, the markers
    /// &amp;, #, @, % and newlines are copied, and any other character becomes two spaces. Each #
    /// first drops the last overlay character, so "A##" after the leading newline yields newline,
    /// one space and a single #, the second # replacing the first. The leading newline takes the
    /// place of the title line above the TextMesh text. Without insertGraphic the overlay stays
    /// empty and hidden.
    /// </summary>
    private void InsertGraphicForObjectiveDropDown(TextMesh _textMesh, GameObject _objectiveDisplay, Objective _objective, string _myString)
    {
        exSpriteFont exDisp = _textMesh.transform.parent.GetComponentInChildren<exSpriteFont>();
        exDisp.text = string.Empty;
        exDisp.renderer.enabled = false;
        if (_objective.insertGraphic)
        {
            // this requires "##" in the text where the graphic is supposed to go.
            exDisp.text = exDisp.text + "\n";
            for (int k = 0; k < _myString.Length; ++k)
            {
                if (_myString[k] == ' ')
                {
                    exDisp.text += _myString[k];
                }
                else if (_myString[k] == '.')
                {
                    exDisp.text += " ";
                }
                else if (_myString[k] == '&' || _myString[k] == '#' || _myString[k] == '@' || _myString[k] == '%' || _myString[k] == '\n')
                {
                    if (_myString[k] == '#')    // reduce by one to account for the second hash mark
                    {
                        string trimmed = string.Empty;
                        for (int k2 = 0; k2 < exDisp.text.Length - 1; ++k2) // reduce the string length by one.
                        {
                            trimmed += exDisp.text[k2];
                        }
                        exDisp.text = trimmed;
                    }
                    exDisp.text += _myString[k];
                }
                else
                {
                    exDisp.text = exDisp.text + "  ";
                }
            }
            exDisp.renderer.enabled = true;
        }
    }

    public void ShowObjectives()
    {
        UpdateScrollView2();
    }

    public void HideObjectives()
    {
        showObjectives = false;
    }

    public void RefreshObjectivesList()
    {
        UpdateScrollView2();
    }

    /// <summary>
    /// Fills the first three UIAchieveDisplay components found under EZGUI_ObjectivesScrollList in
    /// slot order, so that list needs at least three; a slot holding -1 leaves its display as it
    /// was.
    /// </summary>
    public void UpdateScrollView()
    {
        UIAchieveDisplay[] objectiveDisplays = GameObject.Find("EZGUI_ObjectivesScrollList").GetComponentsInChildren<UIAchieveDisplay>();
        for (int i = 0; i < 3; ++i)
        {
            if ( activeObjectives[i] < 0 ) { continue; }
            objectiveDisplays[i].SetName( Objectives[activeObjectives[i]].Name );
            objectiveDisplays[i].SetDescription( Objectives[activeObjectives[i]].Description );
            objectiveDisplays[i].SetProgress( Objectives[activeObjectives[i]].GetFormattedProgress() );
            objectiveDisplays[i].SetPoints( "Points: " + Objectives[activeObjectives[i]].RewardPoints.ToString() );
            objectiveDisplays[i].SetComplete( Objectives[activeObjectives[i]].Earned );
        }
    }

    /// <summary>
    /// Slots holding the end trigger are excluded, so a board with only end triggers never counts
    /// as complete.
    /// </summary>
    public bool IsAnyObjectiveComplete()
    {
        bool complete = false;
        for (int i = 0; i < 3; ++i)
        {
            if ( Objectives[activeObjectives[i]].Earned == true && activeObjectives[i] != (Objectives.Length-1) )
            {
                complete = true;
            }
        }
        return complete;
    }

    /// <summary>
    /// This function tells the display to display either the chinese character, or the write-up and progress depending
    /// on the language being used.
    /// </summary>
    /// <param name="_isCharBased"></param>
    public void UpdateObjectiveDisplay( bool _isCharBased)
    {
        languageIsCharBased = _isCharBased; 
        GameObject panel0 = GameObject.Find("_ObjectiveBackground_1");
        GameObject panel1 = GameObject.Find("_ObjectiveBackground_2");
        GameObject panel2 = GameObject.Find("_ObjectiveBackground_3");

        exSpriteFont obj0 = panel0.GetComponentInChildren<exSpriteFont>();
        exSpriteFont obj1 = panel1.GetComponentInChildren<exSpriteFont>();
        exSpriteFont obj2 = panel2.GetComponentInChildren<exSpriteFont>();

        TextMesh chineseValue0 = panel0.GetComponentInChildren<TextMesh>();
        TextMesh chineseValue1 = panel1.GetComponentInChildren<TextMesh>();
        TextMesh chineseValue2 = panel2.GetComponentInChildren<TextMesh>();

        // Only renderers are switched; the text in each component is left as it was.
        if (_isCharBased)
        {
            //normal strings
            obj0.renderer.enabled = false;
            obj1.renderer.enabled = false;
            obj2.renderer.enabled = false;

            //chinese character
            chineseValue0.renderer.enabled = true;
            chineseValue1.renderer.enabled = true;
            chineseValue2.renderer.enabled = true;
        }
        else
        {
            //normal strings
            obj0.renderer.enabled = true;
            obj1.renderer.enabled = true;
            obj2.renderer.enabled = true;

            //chinese character
            chineseValue0.renderer.enabled = false;
            chineseValue1.renderer.enabled = false;
            chineseValue2.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Each panel's first TextMesh or first exSpriteFont receives the text, depending on
    /// languageIsCharBased; the exSpriteFont overload also expects a second exSpriteFont under it
    /// for progress.
    /// </summary>
    public void UpdateScrollView2()
    {
        if (languageIsCharBased)
        {
            //obj 0
            TextMesh slotText = GameObject.Find("_ObjectiveBackground_1").GetComponentInChildren<TextMesh>();
            UpdateObj(slotText, 0);
            //obj 1
            slotText = GameObject.Find("_ObjectiveBackground_2").GetComponentInChildren<TextMesh>();
            UpdateObj(slotText, 1);
            //obj 2
            slotText = GameObject.Find("_ObjectiveBackground_3").GetComponentInChildren<TextMesh>();
            UpdateObj(slotText, 2);
        }
        else
        {
            //obj 0
            exSpriteFont slotText = GameObject.Find("_ObjectiveBackground_1").GetComponentInChildren<exSpriteFont>();
            UpdateObj(slotText, 0);
            //obj 1
            slotText = GameObject.Find("_ObjectiveBackground_2").GetComponentInChildren<exSpriteFont>();
            UpdateObj(slotText, 1);
            //obj 2
            slotText = GameObject.Find("_ObjectiveBackground_3").GetComponentInChildren<exSpriteFont>();
            UpdateObj(slotText, 2);
        }
    }
    /// <summary>
    /// This function formats the char-based objective to display the word write-up.
    /// </summary>
    /// <param name="_obj"></param>
    /// <param name="_index"></param>
    private void UpdateObj(TextMesh _obj, int _index)
    {
        // Wraps with numCharsPerLineAsian by the same rule as ShowObjectiveDropDown, then passes
        // the result through InsertGraphicCheck2, which rebuilds the overlay and strips dots only
        // for objectives with insertGraphic. No progress line is shown in this mode.
        string wholeString = Language.Get( Objectives[activeObjectives[_index]].Name, "Objectives" );
        if (wholeString.Length < numCharsPerLineAsian)
        {
            _obj.text = wholeString;
        }
        else
        {
            int i = 0;
            _obj.text = string.Empty;
            for (int j = 0; j < wholeString.Length; j++)
            {
                _obj.text = _obj.text + wholeString[j];
                i++;
                if (i >= numCharsPerLineAsian && wholeString[j] == ' ')
                {
                    i = 0;
                    _obj.text = _obj.text + "\n";
                }
            }
        }
        _obj.text = InsertGraphicCheck2(_obj, _index, _obj.text);

        _obj.font.material.color = Color.white;
        UpdateObjectiveIcon(_index);
    }

    private void InsertGraphicCheck(TextMesh _obj, int _index)
    {
        if (Objectives[activeObjectives[_index]].insertGraphic)
        {
            Component[] childs = _obj.transform.parent.GetComponentsInChildren<exSprite>();
            foreach (exSprite child in childs)
            {
                if (child.name == "graphic")
                {
                    Destroy(child.gameObject);
                    break;
                }
            }
            GameObject go = (GameObject)Instantiate(Objectives[activeObjectives[_index]].graphic);
            go.name = "graphic";
            go.transform.parent = _obj.transform.parent;
            go.transform.localPosition = Objectives[activeObjectives[_index]].graphicPosition;
        }
    }

    /// <summary>
    /// Same overlay rules as InsertGraphicForObjectiveDropDown, without the leading newline since
    /// slot text has no title line. The overlay is always cleared and hidden first, so a slot that
    /// moves to an objective without insertGraphic loses the earlier markers. The returned string
    /// loses its dots only in the insertGraphic case.
    /// </summary>
    private string InsertGraphicCheck2(TextMesh _obj, int _index, string _myString)
    {
        exSpriteFont exDisp = _obj.transform.parent.GetComponentInChildren<exSpriteFont>();
        exDisp.text = string.Empty;
        exDisp.renderer.enabled = false;
        if (Objectives[activeObjectives[_index]].insertGraphic)
        {
            // this requires "##" in the text where the graphic is supposed to go.
            for (int k = 0; k < _myString.Length; ++k)
            {
                if (_myString[k] == ' ')
                {
                    exDisp.text += _myString[k];
                }
                else if (_myString[k] == '.')
                {
                    exDisp.text += " ";
                }
                else if (_myString[k] == '&' || _myString[k] == '#' || _myString[k] == '@' || _myString[k] == '%' || _myString[k] == '\n')
                {
                    if (_myString[k] == '#')    // reduce by one to account for the second hash mark
                    {
                        string trimmed = string.Empty;
                        for (int k2 = 0; k2 < exDisp.text.Length - 1; ++k2) // reduce the string length by one.
                        {
                            trimmed += exDisp.text[k2];
                        }
                        exDisp.text = trimmed;
                    }
                    if (_myString[k] == '\n')
                        if ( DebugMode.DEBUG ) Debug.Log("Which was a newline");
                    exDisp.text += _myString[k];
                }
                else
                {
                    exDisp.text = exDisp.text + "  ";
                }
            }
            exDisp.renderer.enabled = true;
            _myString = CleanUpChineseString(_myString);
        }
        return _myString;
    }
    
    /// <summary>
    /// Removes every dot; in the overlay each dot became a single space, so dots only shape the
    /// overlay's spacing.
    /// </summary>
    private string CleanUpChineseString( string _myString )
    {
        return _myString.Replace(".", string.Empty);
    }
    /// <summary>
    /// This function formats the latin-based objective to display the word write-up and progress.
    /// </summary>
    /// <param name="_obj"></param>
    /// <param name="_index"></param>
    private void UpdateObj(exSpriteFont _obj, int _index)
    {
        string wholeString = Language.Get( Objectives[activeObjectives[_index]].Name, "Objectives" );
        if (wholeString.Length < numCharsPerLine)
        {
            _obj.text = wholeString;
        }
        else
        {
            int i = 0;
            _obj.text = string.Empty;
            for (int j = 0; j < wholeString.Length; j++)
            {
                _obj.text = _obj.text + wholeString[j];
                i++;
                if (i >= numCharsPerLine && wholeString[j] == ' ')
                {
                    i = 0;
                    _obj.text = _obj.text + "\n";
                }
            }
        }
        
        if (Objectives[activeObjectives[_index]].Difficulty != 99999)
        {
            // GetComponentsInChildren includes _obj itself at index 0, so index 1 is the next
            // exSpriteFont in its hierarchy, and that one holds the progress text.
            _obj.GetComponentsInChildren<exSpriteFont>()[1].text = Objectives[activeObjectives[_index]].GetFormattedProgress();
        }
        else
        {
            _obj.GetComponentsInChildren<exSpriteFont>()[1].text = string.Empty;
        }
        UpdateObjectiveIcon(_index);
    }

    /// <summary>
    /// This function displays the appropriate icon for the Objective depending on what game mode the player can use to 
    /// complete the objective.
    /// </summary>
    /// <param name="_slot"></param>
    public void UpdateObjectiveIcon( int _slot)
    {
        Component[] sprites = null;
        switch (_slot)
        {
            case 0:
                {
                    sprites = GameObject.Find("_ObjectiveBackground_1").GetComponentsInChildren<exSprite>();
                }
                break;
            case 1:
                {
                    sprites = GameObject.Find("_ObjectiveBackground_2").GetComponentsInChildren<exSprite>();
                }
                break;
            case 2:
                {
                    sprites = GameObject.Find("_ObjectiveBackground_3").GetComponentsInChildren<exSprite>();
                }
                break;
        }

        // Each remaining type shows one icon: Arcade shows Obj_Arcade, Endless shows Obj_Survival
        // and All shows Obj_Shop, while Completed hides all three. For any other type the icons
        // keep their earlier state.
        if (Objectives[activeObjectives[_slot]].ObjectiveType == EObjectiveType.Completed)
        {
            //all invisible
            foreach (exSprite s in sprites)
            {
                if (s.name == "Obj_Arcade" || s.name == "Obj_Survival" || s.name == "Obj_Shop")
                {
                    s.gameObject.renderer.enabled = false;
                }
            }
        }
        else
        {
            foreach (exSprite s in sprites)
            {
                if (Objectives[activeObjectives[_slot]].ObjectiveType == EObjectiveType.Arcade && s.name == "Obj_Arcade")
                {
                    s.gameObject.renderer.enabled = true;
                }
                if (Objectives[activeObjectives[_slot]].ObjectiveType == EObjectiveType.Arcade && s.name == "Obj_Survival")
                {
                    s.gameObject.renderer.enabled = false;
                }
                if (Objectives[activeObjectives[_slot]].ObjectiveType == EObjectiveType.Arcade && s.name == "Obj_Shop")
                {
                    s.gameObject.renderer.enabled = false;
                }
                if (Objectives[activeObjectives[_slot]].ObjectiveType == EObjectiveType.Endless && s.name == "Obj_Arcade")
                {
                    s.gameObject.renderer.enabled = false;
                }
                if (Objectives[activeObjectives[_slot]].ObjectiveType == EObjectiveType.Endless && s.name == "Obj_Survival")
                {
                    s.gameObject.renderer.enabled = true;
                }
                if (Objectives[activeObjectives[_slot]].ObjectiveType == EObjectiveType.Endless && s.name == "Obj_Shop")
                {
                    s.gameObject.renderer.enabled = false;
                }
                if (Objectives[activeObjectives[_slot]].ObjectiveType == EObjectiveType.All && s.name == "Obj_Survival")
                {
                    s.gameObject.renderer.enabled = false;
                }
                if (Objectives[activeObjectives[_slot]].ObjectiveType == EObjectiveType.All && s.name == "Obj_Arcade")
                {
                    s.gameObject.renderer.enabled = false;
                }
                if (Objectives[activeObjectives[_slot]].ObjectiveType == EObjectiveType.All && s.name == "Obj_Shop")
                {
                    s.gameObject.renderer.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Stars are rewarded while the slots still hold the earned objectives; UpdateCompleted runs
    /// last because CheckForCompletedObjectives replaces those indexes, after which
    /// StarsRewardedOnCompletion would come from the new objectives. Each earned slot adds a 1
    /// second wait and one more second precedes the replacement, so two earned slots take about 3
    /// seconds.
    /// </summary>
    public IEnumerator ProcessCompletedObjectives()
    {
        if (DebugMode.DEBUG) Debug.Log("Process Completed Objectives");
        for (int i = 0; i < 3; ++i)
        {
            if (DebugMode.DEBUG) Debug.Log("I: " + i);
            if (activeObjectives[i] < 0)
            {
                if (DebugMode.DEBUG) Debug.Log("INVALID");
                continue;
            }
            if (Objectives[activeObjectives[i]].Earned == true)
            {
                if (DebugMode.DEBUG) Debug.Log("Rewarding a star!!!");
                AddFlowerToObjective(i);
                yield return new WaitForSeconds(1.0f);
            }

        }
        if (DebugMode.DEBUG) Debug.Log("About to call update completed");
        yield return new WaitForSeconds(1.0f);
        UpdateCompleted();
    }

    public void AddFlowerToObjective( int _slot)
    {
        RewardStarsToPlayer(Objectives[activeObjectives[_slot]].StarsRewardedOnCompletion);
        GameObject.Find("_Objectives_Container").SendMessage("ObjectiveCompleted", _slot);
    }

    public void UpdateCompleted()
    {
        StartCoroutine(CheckForCompletedObjectives());
    }

    public void SetGameMode(EObjectiveType _gameMode)
    {
        GameMode = _gameMode;
    }

    /// <summary>
    /// The language code is not used; the board is redrawn in the mode languageIsCharBased already
    /// selects.
    /// </summary>
    public void ChangedLanguage( LanguageCode _code )
    {
        RefreshObjectivesList();
    }
}
