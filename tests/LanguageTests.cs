/*
 * Builds a label whose ex2DLocalizer drives a separate button's MeshRenderer and UIButton, with
 * disableIfChinese set, then switches to Chinese and back to English, checking that the button is
 * disabled and then that both it and the renderer are enabled again.
 */
using UnityEngine;
using Xunit;

// Job 23: a language change reaches the localisers in the scene.
public class LanguageTests
{
	[Fact]
	public void BackFromChineseALocalisersEzguiButtonShowsAndWorks()
	{
		GameControl gc = Play.Boot();
		var label = new GameObject("Label");
		label.AddComponent(typeof(exSprite));
		var localizer = (ex2DLocalizer)label.AddComponent(typeof(ex2DLocalizer));
		var button = new GameObject("Button");
		localizer.ezGUIRenderer = (Renderer)button.AddComponent(typeof(MeshRenderer));
		var uiButton = (UIButton)button.AddComponent(typeof(UIButton));
		localizer.disableIfChinese = true;
		gc.SelectChineseLanguage();
		Play.Run(0.5f);
		Assert.False(uiButton.enabled);
		gc.SelectEnglishLanguage();
		Play.Run(0.5f);
		Assert.True(localizer.ezGUIRenderer.enabled);
		Assert.True(uiButton.enabled);
	}
}
