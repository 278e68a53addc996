using UnityEngine;
using Xunit;

// Job 10 (freeze bug): the in-game music pitch follows the slowed time scale.
public class FreezeAudioTests
{
	[Fact]
	public void InGamePitchBendsTheMusic()
	{
		Engine.Reset();
		var go = new GameObject("__AudioManager");
		var music = (AudioSource)go.AddComponent(typeof(AudioSource));
		var am = (AudioManager)go.AddComponent(typeof(AudioManager));
		am.SetInGamePitch(0.7f);
		Assert.Equal(0.7f, music.pitch);
	}
}
