/*
 * Holds per-stage settings as public serializable fields: the stage duration and timer, integer
 * chance values, min and max ranges for paths and flies, a time scale cap, and on-screen and
 * per-stage limits for five kinds of spawn. Each kind also has a next-to-spawn counter marked
 * NonSerialized, so the counter is kept out of the saved settings.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EndlessStage
{
    public string stageName;
    public bool canUpgradeMultiplier = true;
    public float stageDuration = 10;
    public float stageTimer;
    public int OneByOneChance = 50;
    public int OneSideChance = 33;
    public int LeftSideChance = 50;
    public int ColourComboChance = 0;
    public int minPaths = 1;
    public int maxPaths = 1;
    public int minFlies = 1;
    public int maxFlies = 1;
    public float startDelayGap = 0.2f;
    public float timeScaleMAX = 1f;
    public int maxFreezeBugsOnScreen = 1;
    public int numberOfFreezeBugsThisStage = 1;
    [NonSerialized]
    public int nextFreezeBugToSpawn = 0;
    public int maxTimeBugsOnScreen;
    public int numberOfTimeBugsThisStage = 1;
    [NonSerialized]
    public int nextTimeBugToSpawn = 0;
    public int maxSpidersOnScreen = 1;
    public int numberOfSpidersThisStage = 1;
    [NonSerialized]
    public int nextSpiderToSpawn = 0;
    public int maxExplodersOnScreen = 1;
    public int numberOfExplodersThisStage = 1;
    [NonSerialized]
    public int nextExploderToSpawn = 0;
    public int maxMultipliersOnScreen = 1;
    public int numberOfMultiplersThisStage = 1;
    [NonSerialized]
    public int nextMultiplierToSpawn = 0;	

    /// <summary>
    /// Zeroes only the five spawn counters; stageTimer and all configured values keep their current
    /// state.
    /// </summary>
    public virtual void Reset()
    {
        nextFreezeBugToSpawn = 0;
        nextTimeBugToSpawn = 0;
        nextSpiderToSpawn = 0;
        nextExploderToSpawn = 0;
        nextMultiplierToSpawn = 0;
    }
}
