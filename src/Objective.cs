/*
 * Holds one serializable objective whose progress toward TargetProgress either accrues through
 * AddProgress or is set outright through SetProgress. Each method returns true only on the call
 * that first makes the objective Earned, and it also sends "LogFlurryEvent" with the objective's
 * Name to the GameControl object. Progress and the earned and active flags persist in PlayerPrefs
 * under keys built from Name, so two objectives with the same Name would share saved state.
 */
using UnityEngine;

[System.Serializable]
public class Objective {
    public string Name;
    public string Description;
    public EObjectiveType ObjectiveType;
    public int sequence;
    public int RewardPoints;
    public float TargetProgress;
    public bool Secret;
    public int Difficulty;
    public int StarsRewardedOnCompletion;
    public bool Discrete;
    public bool isEnabled = true;
    public bool isActive; //Is Active or waiting deactivated or unlocked
    public bool Earned; //Completed
    public float currentProgress;
    public bool insertGraphic; // Whether or not to insert a special graphic on ui when discovered
    public GameObject graphic; // Graphic to display
    public Vector3 graphicPosition; // Position for graphic during display
    public Vector3 graphicPositionDropDown; // Position for graphic during drop down (off of discovery panel)

    public bool AddProgress(float progress) {
        // Inactive or already earned objectives ignore progress and return false; with
        // TargetProgress 10 and currentProgress 8, AddProgress(3) makes 11, sets Earned and
        // returns true.
        if (!isActive) {
            return false;
        }

        if (Earned) {
            return false;
        }

        if (!isEnabled) {
        }

        currentProgress += progress;

        if (DebugMode.DEBUG) {
            Debug.Log("Progress Added:" + progress);
        }
		
        if (currentProgress >= TargetProgress) {
            Earned = true;
            // GameObject.Find returns null when no object named GameControl exists, and
            // SendMessage would then throw.
            GameObject.Find("GameControl").SendMessage("LogFlurryEvent", Name); // Log an event when completed			
            return true;
        }

        return false;
    }


    public bool SetProgress(float progress) {
        if (!isActive) {
            return false;
        }

        if (Earned) {
            return false;
        }

        if (!isEnabled && DebugMode.DEBUG) {
            Debug.LogWarning("Objective is disabled, should not be adding progress to it:" + Name);
        }

        // Unlike AddProgress this overwrites the value, so a lower value lowers progress, and the
        // check uses the new value rather than a sum.
        currentProgress = progress;

        if (progress >= TargetProgress) {
            Earned = true;
            GameObject.Find("GameControl").SendMessage("LogFlurryEvent", Name); // Log an event when completed	
            return true;
        }

        return false;
    }

    public void SaveProgress() {
        // All three values are stored as floats, with the flags saved as 1 or 0.
        PlayerPrefs.SetFloat("objective_" + Name, currentProgress);

        if (Earned) {
            PlayerPrefs.SetFloat("objective_Earned_" + Name, 1);
        } else {
            PlayerPrefs.SetFloat("objective_Earned_" + Name, 0);
        }

        if (isActive) {
            PlayerPrefs.SetFloat("objective_Active_" + Name, 1);
        } else {
            PlayerPrefs.SetFloat("objective_Active_" + Name, 0);
        }
    }

    public void LoadProgress() {
        // Missing keys default to 0, so an objective that was never saved loads as not earned and
        // inactive.
        currentProgress = PlayerPrefs.GetFloat("objective_" + Name, 0f);

        if (PlayerPrefs.GetFloat("objective_Earned_" + Name, 0f) == 0) {
            Earned = false;
        } else {
            Earned = true;			
        }
        
		if (PlayerPrefs.GetFloat("objective_Active_" + Name, 0f) == 0) {
            isActive = false;
        } else {
            isActive = true;
        }
    }

    public string GetFormattedProgress() {
        // The displayed count is capped at the target, so progress 12 of 10 shows as 10/10.
        return Mathf.Min(currentProgress, TargetProgress) + "/" + TargetProgress;
    }
}
