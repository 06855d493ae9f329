/*
 * Tracks the score and gold earned in the current stage on top of banked totals that Awake loads
 * from PlayerPrefs, and pushes the combined figures to the UI as AddGold and AddScore are called.
 * At stage end, StoreStageResults compares the stage against per-stage bests, writes ammo,
 * supercharges and bank totals through global.SetAllPrefs, logs a Flurry event, and zeroes the
 * stage counters. Awake must run before any other method, because it resolves the UI and main loop
 * scripts that later calls use. RefreshOnStoreExit reloads the banked totals after the store
 * changes them. NewStage zeroes the counters without saving anything.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

[Serializable]
public class fc_statTracker : MonoBehaviour
{
    /// <summary>
    /// Score earned in this stage only; NewStage and StoreStageResults reset it to zero.
    /// </summary>
    private int currentScore;

    private int currentGold;

    /// <summary>
    /// Banked gold read from "total_gold"; AddGold leaves it unchanged, so the shown balance is
    /// always this plus currentGold.
    /// </summary>
    private int totalGold;

    private int totalScore;

    private GameObject UIScriptManagerGameObject;

    private fc_ui UIScriptManagerScript;

    private GameObject mainloop;

    private fc_mainloop mainloopScript;

    public virtual void Awake()
    {
        // Awake needs objects tagged UIScriptManager and MainLoop in the scene; if either is
        // missing, the tag lookup returns null and the GetComponent call after it fails.
        UIScriptManagerGameObject = GameObject.FindWithTag("UIScriptManager");
        UIScriptManagerScript = (fc_ui)UIScriptManagerGameObject.GetComponent(typeof(fc_ui));
        mainloop = GameObject.FindGameObjectWithTag("MainLoop");
        mainloopScript = (fc_mainloop)mainloop.GetComponent(typeof(fc_mainloop));
        // GetInt returns 0 for a missing key, so a first run starts both totals at zero.
        totalGold = PlayerPrefs.GetInt("total_gold");
        totalScore = PlayerPrefs.GetInt("total_score");
    }

    public virtual void Update()
    {
    }

    public virtual int GetCurrentGold()
    {
        return currentGold;
    }

    public virtual int GetCurrentScore()
    {
        return currentScore;
    }

    /// <summary>
    /// Example: a currentScore of 3500 with a true argument returns 2500. Unlike StoreStageResults,
    /// this path has no check that the score is above 1000.
    /// </summary>
    public virtual int GetAdjustedScore(object bonusScoreAdded)
    {
        //checks if the bonusScoreAdded argument is true
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(bonusScoreAdded))
            //passes the currentScore - 1000 so that the recorded stage score does not include the perfect bonus
            return currentScore - 1000;
        //passes the currentScore
        return currentScore;
    }

	public virtual int GetTotalGold()
    {
        return totalGold + currentGold;
    }

	public virtual int GetTotalScore()
    {
        return totalScore + currentScore;
    }

    /// <summary>
    /// Only the banked totals are reloaded; the stage counters keep their values, so gold earned
    /// before entering the store still adds on.
    /// </summary>
    public virtual void RefreshOnStoreExit()
    {
        totalGold = PlayerPrefs.GetInt("total_gold");
        totalScore = PlayerPrefs.GetInt("total_score");
    }

    public virtual void AddGold(int addedGold)
    {
        currentGold += addedGold;
        // The UI is given the combined total, not just this stage's gold.
        UIScriptManagerScript.UpdateGoldString(totalGold + currentGold);
    }

    public virtual void AddScore(int addedScore)
    {
        currentScore += addedScore;
        UIScriptManagerScript.UpdateScoreString(totalScore + currentScore);
    }

    public virtual void NewStage()
    {
        currentScore = 0;
        currentGold = 0;
    }

    public virtual void StoreStageResults(string stageID, int totalBonus, bool bonusScoreAdded, string timeString, bool stageSuccess)
    {
        int adjustedScore = currentScore;
        // The perfect bonus is removed only above 1000: 4200 gives 3200, while exactly 1000 stays
        // 1000. The high-score test that follows uses strict less-than, so a tie leaves the saved
        // value as it is.
        if (bonusScoreAdded && currentScore > 1000)
            adjustedScore -= 1000;

        //Compares current stage score to the previous stage high score. If the curretn score is higher it saves that as the high score.
        if (PlayerPrefs.GetInt(stageID + "highScore") < adjustedScore)
        {
            // The key is the stage ID followed by "highScore", so each stage keeps its own best.
            global.SetAllPrefs(stageID + "highScore", adjustedScore);
            global.DebugLog("New High Score: " + adjustedScore, (int)debugLog.STAGE);
        }
        //Compares current gold from the stage to the previous stage high gold. If the current gold is higher it saves that as the high gold.
        if (PlayerPrefs.GetInt(stageID + "highGold") < currentGold)
            global.SetAllPrefs(stageID + "highGold", currentGold);

        fc_character characterScript;
        // Ammo is stored only when a second character exists and this is not a training level.
        if (mainloopScript.character2 != null && mainloopScript.levelType != levelLoadType.TRAINING)
        {
            characterScript = (fc_character)mainloopScript.character2.GetComponent("fc_character");
            characterScript.StoreCurrentAmmo();
        }
        // Supercharge count is saved for every non-training level.
        if (mainloopScript.levelType != levelLoadType.TRAINING)
            global.SetAllPrefs("supercharges_quantity", mainloopScript.superCharges);

        //save the all time total gold earned, regardless of if it was spent or not
        global.SetAllPrefs("alltime_gold_earned", PlayerPrefs.GetInt("alltime_gold_earned") + currentGold + totalBonus);
        //save the total amount of gold in the user's bank -> adding the gold they earned during this stage and the bonus gold for 3x-0x attempts
        global.SetAllPrefs("total_gold", PlayerPrefs.GetInt("total_gold") + currentGold + totalBonus);

        // Bank totals are read fresh from PlayerPrefs rather than from the fields. The total score
        // adds the full currentScore, bonus included, unlike the high score above.
        global.SetAllPrefs("total_score", PlayerPrefs.GetInt("total_score") + currentScore);

        // The first dictionary carries the detailed stage event; the second feeds the shared
        // "Stage_Global" event.
        var flurryContext = new System.Collections.Generic.Dictionary<string, string>();
        var flurryContext2 = new System.Collections.Generic.Dictionary<string, string>();
        // Starts as weapon spending and is reused for each spend category in turn.
        int spent = PlayerPrefs.GetInt("totalSpent_weapons");
        // Only the success branch reports StageGoldEarned; otherwise both branches send the same
        // totals.
        if (stageSuccess)
        {
            flurryContext.Add("StagePlaytime", timeString);
            flurryContext.Add("StageGoldEarned", currentGold.ToString());

            flurryContext.Add("TotalGoldEarned", PlayerPrefs.GetInt("alltime_gold_earned").ToString());
            flurryContext.Add("TotalGoldPurchased", PlayerPrefs.GetInt("alltime_gold_purchased").ToString());
            flurryContext.Add("Total Spent on Weapons", spent.ToString());
            spent = PlayerPrefs.GetInt("totalSpent_ammo");
            flurryContext.Add("Total Spent on Ammo", spent.ToString());
            spent = PlayerPrefs.GetInt("totalSpent_oneshots");
            flurryContext.Add("Total Spent on Oneshots", spent.ToString());
            spent = PlayerPrefs.GetInt("totalSpent_powerups");
            flurryContext.Add("Total Spent on Powerups", spent.ToString());
            spent = PlayerPrefs.GetInt("totalSpent_skins");
            flurryContext.Add("Total Spent on Skins", spent.ToString());

            // The event name has the stage ID appended, for example "StageComplete_" followed by
            // the ID.
            FlurryAndroid.logEvent("StageComplete" + "_" + stageID, flurryContext, false);
            flurryContext2.Add("StageCompleted", stageID);
            FlurryAndroid.logEvent("Stage_Global", flurryContext2, false);
        }
        else
        {
            // The dictionaries are still empty here, so recreating them changes nothing.
            flurryContext = new System.Collections.Generic.Dictionary<string, string>();
            flurryContext2 = new System.Collections.Generic.Dictionary<string, string>();

            flurryContext.Add("StagePlaytime", timeString);
            
            flurryContext.Add("TotalGoldEarned", PlayerPrefs.GetInt("alltime_gold_earned").ToString());
            flurryContext.Add("TotalGoldPurchased", PlayerPrefs.GetInt("alltime_gold_purchased").ToString());
            flurryContext.Add("Total Spent on Weapons", spent.ToString());
            spent = PlayerPrefs.GetInt("totalSpent_ammo");
            flurryContext.Add("Total Spent on Ammo", spent.ToString());
            spent = PlayerPrefs.GetInt("totalSpent_oneshots");
            flurryContext.Add("Total Spent on Oneshots", spent.ToString());
            spent = PlayerPrefs.GetInt("totalSpent_powerups");
            flurryContext.Add("Total Spent on Powerups", spent.ToString());
            spent = PlayerPrefs.GetInt("totalSpent_skins");
            flurryContext.Add("Total Spent on Skins", spent.ToString());
            FlurryAndroid.logEvent("StageFailed" + "_" + stageID, flurryContext, false);
            flurryContext2.Add("StageFailed", stageID);
            FlurryAndroid.logEvent("Stage_Global", flurryContext2, false);
        }

        // The totalGold and totalScore fields keep their earlier values until RefreshOnStoreExit
        // or Awake reloads them.
        currentGold = 0;
        currentScore = 0;
    }
    
    /// <summary>
    /// Only logs the saved total score and the flag passed in.
    /// </summary>
    public virtual void myReportScore(bool success)
    {
        Debug.Log("ReportScore(" + PlayerPrefs.GetInt("total_score") + ") = " + success);
    }
}
