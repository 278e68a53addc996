using UnityEngine;
using Xunit;

// Job 11/12: the progress line of an objective on the boards, after play and after a skip; the three slots on a first
// run and after a refill.
public class ObjectiveProgressTests
{
	[Fact]
	public void ProgressLineShowsCountOfTargetCappedWhenSkipped()
	{
		Engine.Reset();
		new GameObject("GameControl").AddComponent(typeof(GameControl));
		var obj = new Objective { Name = "ETBCollect", TargetProgress = 10, isActive = true };
		obj.AddProgress(3);
		Assert.Equal("3/10", obj.GetFormattedProgress());
		obj.AddProgress(10000f);
		Assert.Equal("10/10", obj.GetFormattedProgress());
	}

	[Fact]
	public void FirstRunFillsEverySlotWhenAnEarlySequenceIsDisabled()
	{
		Play.Boot(beforeStart: () => Play.Get<ObjectivesManager>("_ObjectivesManager").Objectives[1].isEnabled = false);
		Assert.Equal(new[] { 0, 2, 3 }, Play.Get<ObjectivesManager>("_ObjectivesManager").activeObjectives);
	}

	[Fact]
	public void SlotRefilledAfterAPauseIsSavedAtQuit()
	{
		Play.Boot();
		var om = Play.Get<ObjectivesManager>("_ObjectivesManager");
		om.CompleteObjective((EObj)om.activeObjectives[0]);
		om.OnApplicationPause();
		om.StartCoroutine(om.CheckForCompletedObjectives());
		Play.Run(3);
		om.OnApplicationQuit();
		Assert.Equal(3, om.activeObjectives[0]);
		Assert.Equal(3, PlayerPrefs.GetInt("objectives_activeOne"));
	}
}
