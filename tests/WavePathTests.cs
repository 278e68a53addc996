/*
 * Four checks on waves and paths. A BattleBlock keeps sequence 0 active. AIDirector returns null
 * for fly types that have no prefab, both with and without pools. FlightPath smoothing keeps the
 * drawn ends and adds points, and deleting a point shortens the path by one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 19 and 20: the wave engine's blocks and spawns, and a path smoothed in the level editor.
public class WavePathTests
{
	[Fact]
	public void ABlockStaysOnItsLastFinishedSequence()
	{
		Engine.Reset();
		var block = (BattleBlock)new GameObject("Block").AddComponent(typeof(BattleBlock));
		Engine.Step();
		// Process runs once with no sequence, then twice after one is added, so index 0 is both
		// the last and the only sequence.
		block.Process();
		block.AddSequence((Sequence)new GameObject("Sequence").AddComponent(typeof(Sequence)));
		block.Process();
		block.Process();
		Assert.Equal(0, block.GetActiveSequence());
	}

	[Fact]
	public void AFlyTypeWithNoPrefabSpawnsNothing()
	{
		Play.Boot();
		var ai = Play.Get<AIDirector>("AIDirector");
		Assert.Null(ai.Spawn(EFlyType.FreezeFly));
		ai.usePools = false;
		Assert.Null(ai.Spawn(EFlyType.ExploderFly));
	}

	[Fact]
	public void SmoothingKeepsThePathsEndsAndAddsPointsBetween()
	{
		Engine.Reset();
		var path = (FlightPath)new GameObject("Path").AddComponent(typeof(FlightPath));
		Vector3[] drawn = { new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(6, 3, 0), new Vector3(9, 3, 0) };
		foreach (Vector3 p in drawn)
			path.AddPoint(p, 0f);
		path.SmoothPath();
		Assert.True(path.GetLength() > drawn.Length);
		// Smoothing may leave either drawn endpoint at either end, so each endpoint only has to
		// appear at one of the two ends.
		Assert.Contains(drawn[0], new[] { path.GetPoint(0), path.GetPoint(path.GetLength() - 1) });
		Assert.Contains(drawn[3], new[] { path.GetPoint(0), path.GetPoint(path.GetLength() - 1) });
	}

	[Fact]
	public void ADeletedPointLeavesThePathOneShorter()
	{
		Engine.Reset();
		var path = (FlightPath)new GameObject("Path").AddComponent(typeof(FlightPath));
		path.AddPoint(new Vector3(0, 0, 0), 0f);
		path.AddPoint(new Vector3(3, 0, 0), 0f);
		path.AddPoint(new Vector3(6, 0, 0), 0f);
		path.DeletePoint(1);
		Assert.Equal(2, path.GetLength());
		// After deleting (3,0,0) the points are (0,0,0) and (6,0,0), so (7,0,0) is closest to
		// index 1.
		Assert.Equal(1, path.FindClosestPoint(new Vector3(7, 0, 0)));
	}
}
