using UnityEngine;
using Xunit;

// Job 11/12: the progress line of an objective on the boards, after play and after a skip.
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
}
