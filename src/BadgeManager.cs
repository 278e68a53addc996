/*
 * Shows and hides talent badge sprites by switching their renderers on or off according to the
 * objectives currently active. UpdateBadges clears every badge, then counts active arcade and
 * survival objectives, each shown as up to three lit sprites, and lets special objectives light a
 * badge group picked by the objective's index. The multiplier, exploder, shield and encore groups
 * light only when the player holds none of the matching item, except that encore then shows its
 * in-game badges. Awake finds the objectives and player managers by object name before these
 * methods use them. In debug mode, keys in Update call the same methods.
 */
using UnityEngine;

[System.Serializable]
public class BadgeManager : MonoBehaviour
{
    public ObjectivesManager om;
    public PlayerManager pm;
    public exSprite[] arcadeTalentsActive;
    public int numArcadeTalentsActive = 0;
    public exSprite[] survivalTalentsActive;
    public int numSurvivalTalentsActive = 0;

    public exSprite shopTalentBadge;
    public exSprite tongueTalentBadge;
    public exSprite utilitiesTalentBadge;
    public exSprite clothingTalentBadge;
    public exSprite shieldTalentBadge;
    public exSprite exploderTalentBadge;
    public exSprite multiplierTalentBadge;
    public exSprite encoreTalentBadge;
    public exSprite encoreInGameTalentBadge;
    public exSprite encorePaidInGameTalentBadge;

    public bool includeEarnedButNotAwardedYetObjectives = false; // Should the badge manager include objectives that are complete but haven't been awarded?

    public void Awake()
    {
        // Lookup is by exact object name; the later calls to om and pm need these objects in the
        // scene.
        om = (ObjectivesManager)GameObject.Find("_ObjectivesManager").GetComponent(typeof(ObjectivesManager));
        pm = (PlayerManager)GameObject.Find("_I_PlayerManager").GetComponent(typeof(PlayerManager));
    }

    public void Start()
    {
       // Every badge starts hidden; nothing is shown until UpdateBadges or a debug key.
       ClearAll();

    }

    public void ClearAll()
    {
        if (DebugMode.DEBUG)
            Debug.LogWarning("Clearing All Badge Displays!");
        // Hides every badge, including the shop badge that several groups share.
        ClearArcadeBadges();
        ClearSurvivalBadges();
        ShowShopTalentBadge(false);
        ShowTongueTalentBadge(false);
        ShowUtilitiesTalentBadge(false);
        ShowClothingTalentBadge(false);
        ShowShieldTalentBadge(false);
        ShowMultiplierTalentBadge(false);
        ShowExploderTalentBadge(false);
        ShowEncoreTalentBadge(false);
        ShowEncoreInGameTalentBadge(false);
    }

    public void Update()
    {
        // DEBUG
        if (!DebugMode.DEBUG)
            return;
        if(Input.GetKeyDown(KeyCode.B) == true) // ARCADE
        {
            // Cycles the count 0, 1, 2, 3, 0 on each press so every display state can be tried.
            numArcadeTalentsActive++;
            if(numArcadeTalentsActive > 3)
                numArcadeTalentsActive = 0;
            SetArcadeTalentsActive(numArcadeTalentsActive);
        }
        if(Input.GetKeyDown(KeyCode.N) == true) // SURVIVAL
        {
            numSurvivalTalentsActive++;
            if(numSurvivalTalentsActive > 3)
                numSurvivalTalentsActive = 0;
            SetSurvivalTalentsActive(numSurvivalTalentsActive);
        }
        
        if(Input.GetKeyDown(KeyCode.M) == true) // Update Badges
            UpdateBadges();

        // TOP ROW OF BADGES
        if(Input.GetKeyDown(KeyCode.T) == true) // Top Row  TONGUE
            EnableTongueBadges();
        if(Input.GetKeyDown(KeyCode.Y) == true) // CLOTHING
            EnableClothingBadges();
        if(Input.GetKeyDown(KeyCode.U) == true) // ENCORE
            EnableEncoreBadges();

        // BOTTOM ROW OF BADGES
        if(Input.GetKeyDown(KeyCode.I) == true) // SHIELD
            EnableShieldBadges();
        if(Input.GetKeyDown(KeyCode.O) == true) // MULTIPLIER
            EnableMultiplierBadges();
        if(Input.GetKeyDown(KeyCode.P) == true) // EXPLODER
            EnableExploderBadges();
    }

    public void UpdateBadges()
    {
        // Starting from a full clear means a badge shown earlier stays off unless an objective
        // still calls for it.
        ClearAll();

        // Clear out the current count
        numArcadeTalentsActive = 0;
        numSurvivalTalentsActive = 0;

        // Count All the ACTIVE objectives
        EObjectiveType objType;
        foreach(var objIndex in om.activeObjectives) // Loop all active objectives
        {
            //if obj has been earned but the money hasnt been awarded yet, dont include it in our tally
            if(includeEarnedButNotAwardedYetObjectives == false && om.Objectives[objIndex].Earned == true)
            {
                // By default an earned objective no longer counts, even while it is still in the
                // active list.
                continue;
            }
           
            // Arcade and survival objectives are only counted here; the sprites are set once after
            // the loop.
            objType = om.Objectives[objIndex].ObjectiveType;
            if(objType == EObjectiveType.Arcade)
                numArcadeTalentsActive++;
            else if(objType == EObjectiveType.Survival)
                numSurvivalTalentsActive++;
            else if(objType == EObjectiveType.Special)
            {
                // Special, handle Special
                if(DebugMode.DEBUG)
                    Debug.Log("Special Case objective: " + om.Objectives[objIndex].Name);
                // The objective's index itself, not a field of the objective, selects the badge
                // group; indices not listed light nothing extra.
                switch(objIndex)
                {
                    default:
                        break;
                    case 33:  EnableTongueBadges(); break;
                    case 48:  EnableClothingBadges(); break;
                    case 46:  EnableMultiplierBadges(); break;
                    case 25:  EnableExploderBadges(); break;
                    case 29:  EnableShieldBadges(); break;
                    case 27:  EnableEncoreBadges(); break;
                }
            }
        }
        
        // Turn ON Talent Badge
        SetSurvivalTalentsActive(numSurvivalTalentsActive);
        // A count above three is rejected with a warning, so four active arcade objectives leave
        // the arcade badges cleared.
        SetArcadeTalentsActive(numArcadeTalentsActive);
    }

    public void ShowShopTalentBadge(bool _show)
    {
        // All the Show methods set the renderer to the value of _show.
        if(_show)
            shopTalentBadge.renderer.enabled = true;
        else
            shopTalentBadge.renderer.enabled = false;
    }

    public void ShowUtilitiesTalentBadge(bool _show)
    {
        if(_show)
            utilitiesTalentBadge.renderer.enabled = true;
        else
            utilitiesTalentBadge.renderer.enabled = false;
    }

    public void ClearArcadeBadges()
    {
        // Each entry must be set; an empty slot would throw here.
        foreach(exSprite badge in arcadeTalentsActive)
            badge.renderer.enabled = false;
    }

    public void ClearSurvivalBadges()
    {
        foreach(exSprite badge in survivalTalentsActive)
            badge.renderer.enabled = false;
    }

    public void SetArcadeTalentsActive(int _num)
    {
        // Only 0 to 3 are accepted, and the array must hold at least that many sprites.
        if(_num < 0 || _num > 3)
        {
            if(DebugMode.DEBUG)
                Debug.LogWarning("Invalid number trying to set");
            return;
        }
        // Turn off all first
        ClearArcadeBadges();
        // Clearing first lets a lower count take effect; going from 3 to 1 leaves only the first
        // sprite lit.
        if(_num == 0)
            return;

        // Turn on correct number
        for(int i = 0; i<_num; i++)
        {
            // Lights sprites from the start of the array, so a count of 2 shows elements 0 and 1.
            arcadeTalentsActive[i].renderer.enabled = true;
        }
    }
    
    public void SetSurvivalTalentsActive(int _num)
    {
        if(_num < 0 || _num > 3)
        {
            if(DebugMode.DEBUG)
                Debug.LogWarning("Invalid number trying to set");
            return;
        }
        // Turn off all first
        ClearSurvivalBadges();
        if(_num == 0)
            return;
        
        // Turn on correct number
        for(int i = 0; i<_num; i++)
        {
            survivalTalentsActive[i].renderer.enabled = true;
        }
    }

    public void ShowTongueTalentBadge(bool _show)
    {
        if(_show)
            tongueTalentBadge.renderer.enabled = true;
        else
            tongueTalentBadge.renderer.enabled = false;
    }

    public void ShowClothingTalentBadge(bool _show)
    {
        if(_show)
            clothingTalentBadge.renderer.enabled = true;
        else
            clothingTalentBadge.renderer.enabled = false;
    }

    public void EnableTongueBadges()
    {
        // The shop and utilities badges are shared by several groups, so they stay lit while any
        // group has lit them until the next clear.
        ShowShopTalentBadge(true);
        ShowUtilitiesTalentBadge(true);
        ShowTongueTalentBadge(true);
    }

    public void EnableClothingBadges()
    {
        ShowShopTalentBadge(true);
        ShowClothingTalentBadge(true);
    }

    public void EnableMultiplierBadges()
    {
        // The group lights only while the player owns none of this item; owning one leaves it off.
        if(pm.ItemCount(EItem.IncreaseMultiplier) == 0)
        {
            ShowShopTalentBadge(true);
            ShowUtilitiesTalentBadge(true);
            ShowMultiplierTalentBadge(true);
        }
    }
    
    public void EnableExploderBadges()
    {
        if(pm.ItemCount(EItem.Exploder) == 0)
        {
            ShowShopTalentBadge(true);
            ShowUtilitiesTalentBadge(true);
            ShowExploderTalentBadge(true);
        }
    }

    public void EnableShieldBadges()
    {
        if(pm.ItemCount(EItem.Shield) == 0)
        {
            ShowShopTalentBadge(true);
            ShowUtilitiesTalentBadge(true);
            ShowShieldTalentBadge(true);
        }
    }

    public void EnableEncoreBadges()
    {
        // When the player already owns an encore, the in-game encore badges are shown instead of
        // the shop ones.
        if(pm.ItemCount(EItem.Encore) == 0)
        {
            ShowShopTalentBadge(true);
            ShowUtilitiesTalentBadge(true);
            ShowEncoreTalentBadge(true);
        }
        else
            ShowEncoreInGameTalentBadge(true);
    }

    public void ShowExploderTalentBadge(bool _show)
    {
        if(_show)
            exploderTalentBadge.renderer.enabled = true;
        else
            exploderTalentBadge.renderer.enabled = false;
    }

    public void ShowEncoreTalentBadge(bool _show)
    {
        if(_show)
            encoreTalentBadge.renderer.enabled = true;
        else
            encoreTalentBadge.renderer.enabled = false;
    }

    public void ShowMultiplierTalentBadge(bool _show)
    {
        if(_show)
            multiplierTalentBadge.renderer.enabled = true;
        else
            multiplierTalentBadge.renderer.enabled = false;
    }

    public void ShowShieldTalentBadge(bool _show)
    {
        if(_show)
            shieldTalentBadge.renderer.enabled = true;
        else
            shieldTalentBadge.renderer.enabled = false;
    }

    public void ShowEncoreInGameTalentBadge(bool _show)
    {
        if(_show)
        {
            // The two in-game encore sprites are always switched together.
            encoreInGameTalentBadge.renderer.enabled = true;
            encorePaidInGameTalentBadge.renderer.enabled = true;
        }
        else
        {
            encoreInGameTalentBadge.renderer.enabled = false;
            encorePaidInGameTalentBadge.renderer.enabled = false;
        }
    }
}
