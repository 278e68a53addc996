using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 3 and 4: starting an arcade round after a survival round turns the survival crazy mode off.
public class GameModeTests
{
	[Fact]
	public void ArcadeStartClearsCrazyModeLeftBySurvival()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Tutorial_Mode", 0);
		var gc = (GameControl)new GameObject("GameControl").AddComponent(typeof(GameControl));
		typeof(GameControl).GetField("uiMan", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(gc, new GameObject("UIManager").AddComponent(typeof(UIManager)));
		gc.battleList = (BattleList)new GameObject("_BattleList").AddComponent(typeof(BattleList));
		gc.battleList.doCrazyMode = true;
		gc.endlessMode = false;
		// The mode is chosen first; the rest of the start needs the full scene (not built here).
		Record.Exception(() => gc.PlayButtonPressed());
		Assert.False(gc.battleList.doCrazyMode);
	}
}
