/*
 * Checks AudioManager and FrogBlack on hand-built objects after Engine.Reset, with no full boot.
 * The in-game music AudioSource sits on the same __AudioManager object as the manager. Each fact
 * calls the methods directly, then reads the sources' pitch, mute and isPlaying, or the smoke
 * emitter's emit flag across engine steps.
 */
using UnityEngine;
using Xunit;

// Job 10 (freeze bug): the in-game music pitch follows the slowed time scale; one music track plays after the music
// is turned off and on during a freeze; the frozen frog puffs its smoke.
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

	[Fact]
	public void MusicTurnedOffAndOnDuringAFreezeBringsBackOneTrack()
	{
		Engine.Reset();
		var go = new GameObject("__AudioManager");
		var music = (AudioSource)go.AddComponent(typeof(AudioSource));
		var am = (AudioManager)go.AddComponent(typeof(AudioManager));
		am.titleMusic = (AudioSource)new GameObject("Title").AddComponent(typeof(AudioSource));
		am.frozenMusic = (AudioSource)new GameObject("Frozen").AddComponent(typeof(AudioSource));
		music.clip = new AudioClip("InGame", 10f);
		am.frozenMusic.clip = new AudioClip("Frozen", 10f);
		music.Play();
		am.PlayFreezeMusic();
		am.TurnOffMusic();
		am.TurnOnMusic();
		// While the freeze lasts, turning the music back on keeps the in-game track muted and
		// leaves the frozen track playing.
		Assert.True(music.mute);
		Assert.True(am.frozenMusic.isPlaying);

		am.TurnOffMusic();
		am.StopFreezeMusic();
		am.TurnOnMusic();
		Assert.False(music.mute);
		Assert.False(am.frozenMusic.isPlaying);
	}

	[Fact]
	public void TheFrozenFrogsSmokeIsOnForTheFrameItFreezes()
	{
		Engine.Reset();
		var frog = (FrogBlack)new GameObject("FrogBlack").AddComponent(typeof(FrogBlack));
		frog.gameObject.AddComponent(typeof(MeshRenderer));
		frog.eyes = frog.body = (exSprite)frog.gameObject.AddComponent(typeof(exSprite));
		frog.smoke = (ParticleEmitter)frog.gameObject.AddComponent(typeof(ParticleEmitter));
		// The frog gets one step before DoFrozen. The smoke's emit flag is expected on for that
		// frame and off after the next step.
		Engine.Step();
		frog.DoFrozen();
		Assert.True(frog.smoke.emit);
		Engine.Step();
		Assert.False(frog.smoke.emit);
	}
}
