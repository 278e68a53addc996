using UnityEngine;
using Xunit;

// Job 23: a language change reaches the localisers in the scene.
public class LanguageTests
{
	[Fact]
	public void OutsideChineseALocalisersEzguiSpritesShow()
	{
		GameControl gc = Play.Boot();
		var label = new GameObject("Label");
		label.AddComponent(typeof(exSprite));
		var localizer = (ex2DLocalizer)label.AddComponent(typeof(ex2DLocalizer));
		localizer.ezGUIRenderer = (Renderer)new GameObject("Button").AddComponent(typeof(MeshRenderer));
		gc.SelectEnglishLanguage();
		Play.Run(0.5f);
		Assert.True(localizer.ezGUIRenderer.enabled);
	}
}
