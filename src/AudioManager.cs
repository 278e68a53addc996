/*
 * Plays the game's music and sound effects from one component. The in-game track uses the
 * component's own AudioSource and steps through the clips of the current tempo layer, while title
 * and freeze music each have their own sources. Play switches the music mode and starts a
 * crossfade, which Update advances every frame. Tempo changes move currentLayer and, with single
 * layers, restart the new layer's clip at the same fraction of playback. Effects play on temporary
 * GameObjects that are destroyed after the clip's length, and every effect method checks disableFX
 * first.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A tempo's set of music clips; the same clip index is used in every layer, so layers need equal
/// clip counts for a tempo change to land on a matching clip.
/// </summary>
[System.Serializable]
public class TempoLayer
{
	public string name = "";
	public AudioClip[] samples;
	public float volume = 1.0f;
}

[System.Serializable]
public class FX
{
	public string name = "";
	public AudioClip sample;
	public float volume = 1.0f;
}

[System.Serializable]
public class AudioManager : MonoBehaviour
{
	public float audioGap = 0.05f;
	/// <summary>
	/// Threshold in samples: when this many or fewer remain in the in-game clip, Update moves on to
	/// the next clip.
	/// </summary>
	public int samplesGap = 2;
	public TempoLayer[] layers;
	public TempoLayer[] layersSingle;
	/// <summary>
	/// Points at either layers or layersSingle, chosen by SetupLayers; every method that indexes it
	/// needs SetupLayers to have run.
	/// </summary>
	public TempoLayer[] activeLayers;
	public bool useSingleLayers = true;
	public int currentLayer = 0;
	public int currentClip = 0;
	public bool canPlay;
	public AudioSource titleMusic;
	public AudioSource frozenMusic;
	public AudioSource buttonClick;
	public AudioSource newBest;
	public AudioSource coinsAward;
	/// <summary>
	/// True while the freeze track replaces the in-game track; TurnOnMusic reads it to keep the
	/// in-game track muted.
	/// </summary>
	public bool doFrozen = false;
	public float crossFadeDuration = 2f;
	public bool musicMuted = false;
	public bool disableFX = false;
    public FX[] fxArray;
	public Music mode; // Used to turn on the shuffler, prevent overlaps
	/// <summary>
	/// Target of the crossfade that Update runs; it holds the mode Play was last called with.
	/// </summary>
	public Music transitionTo;
	public bool doTransition = false;

    public AudioClip[] tongueOut; // Play while out
    public AudioClip[] tongueBack; // Play when back
    public AudioClip[] chainSound; // array of chain sounds for the correct combo # 
    public AudioSource[] eatFlySound;
    /// <summary>
    /// Index of the next eatFlySound source to play; it wraps, so rapid calls overlap on different
    /// sources.
    /// </summary>
    public int currentFlySound = 0;
    public AudioClip EarnedSound; // Fanfare when QE is earned...


	// Start default audio
	public void Start()
	{
		if (DebugMode.DEBUG) 
			Debug.Log("AUDIO MANAGER: START");
        // Starting from Invalid means the first call to Play with a real mode is never skipped by
        // its same-mode check.
        mode = Music.Invalid;
        SetupLayers();
		VerifyLayers();
		// The in-game track starts silent and the title track at full volume, so the first
		// crossfade to InGame fades in from zero.
		audio.volume = 0.0f;
		titleMusic.volume = 1f;
	

	}

	public void SetupLayers()
	{
		if (useSingleLayers)
            activeLayers = layersSingle;
		else
            activeLayers = layers;
	}

	public bool IsFXEnabled() { return !disableFX; }

	/// <summary>
	/// Only these three sources are silenced directly; every other effect is blocked by the
	/// disableFX check in its own method.
	/// </summary>
	public void DisableFX()
	{
		disableFX = true;
		buttonClick.volume = 0f;
		newBest.volume = 0f;
		coinsAward.volume = 0f;
	}

	public void EnableFX()
	{
		disableFX = false;
		buttonClick.volume = 1f;
		newBest.volume = 1f;
		coinsAward.volume = 1f;
	}

    // Play the quest complete sound
    public void ObjectiveEarned()
    {
        if(disableFX)
            return;
        // Unlike PlayObjectiveEarned, this uses PlayClipAtPoint at the main camera's position
        // rather than a named temporary object.
        AudioSource.PlayClipAtPoint(EarnedSound, Camera.main.transform.position);
    }

	public void Init()
	{
		if (DebugMode.DEBUG)
			Debug.Log("AM():Init()");
		// Restarts music for the current mode without a crossfade; InGame starts again from the
		// first clip of the first layer, and other modes do nothing.
		switch(mode)
        {
			default: break;
            case Music.InGame:
                currentLayer = 0;
                currentClip = 0;
				PlayClip();
                break;
			case Music.Title:
				titleMusic.Play();
				break;
        }

	}
	
	// Get next clip when current is finished or is about to go over the gap
	public void Update()
	{
        switch(mode)
        {
		case Music.InGame: 

			 // check if the current clip will go out of bounds, if so go to next
			if( (audio.clip.samples - audio.timeSamples) <= samplesGap)
	            PlayNextClip();

			// Covers a clip that finished or was stopped between frames, which the sample check
			// above may miss.
			if(audio.isPlaying == false)
                PlayNextClip();
            break;
        }

		// Check for audio transition
		if(doTransition)
		{
            switch(transitionTo)
            {
			case Music.InGame:
				// Each frame moves the volumes by deltaTime divided by crossFadeDuration; with
				// duration 2 and deltaTime 0.02 that is 0.01 per frame, so a full fade takes 100
				// frames, or 2 seconds.
				audio.volume += Time.deltaTime * (1 / crossFadeDuration);
				titleMusic.volume -= Time.deltaTime * (1 / crossFadeDuration);
				if(titleMusic.volume <= 0f)
				{
					titleMusic.volume = 0f;
					titleMusic.Stop();
				}
				if(audio.volume >= 1f)
					audio.volume = 1f;
					
				// The clamps above set exact values, so these equality checks are reached and the
				// transition ends.
				if(titleMusic.volume == 0f && audio.volume == 1f)
					doTransition = false;
				break;
			
			case Music.Title:
				audio.volume -= Time.deltaTime * (1 / crossFadeDuration);
                titleMusic.volume += Time.deltaTime * (1 / crossFadeDuration);
				if(titleMusic.volume >= 1f)
					titleMusic.volume = 1f;
				if(audio.volume <= 0f)
				{
					audio.volume = 0f;
					audio.Stop();
				}

				if(titleMusic.volume == 1f && audio.volume == 0f)
					doTransition = false;
				break;
            }
		}
	}
	
	// Switch the music mode and start the crossfade
	public void Play(Music _mode)
	{
		// Calling Play again with the mode already set does not restart the music or the fade.
		if(mode == _mode)
			return;
		
		doTransition = true;
		transitionTo = _mode;
        mode = _mode;

		// The track being faded in starts here, while Update lowers the other track's volume and
		// stops it once it reaches zero.
		if(mode == Music.Title)
			titleMusic.Play();
		else
			PlayClip();
	}
	
	public void PlayFlySound()
	{
		if(disableFX)
			return;

		// Cycles through the sources; with three sources the order is 0, 1, 2, 0.
		eatFlySound[currentFlySound].Play();
		currentFlySound++;
		if(currentFlySound == eatFlySound.Length)
			currentFlySound = 0;
	}

	public void ResetPlayFlySound()
	{
		currentFlySound = 0;
	}

	// Play a specific clip over top of current music
	public AudioSource PlayFX(AudioFX _fx, float _vol)
	{
		if(disableFX)
			return null;

		// A new object per call lets several effects overlap; _fx casts to an index into fxArray.
		GameObject oneShotObject = new GameObject("One shot audio_" + _fx);
		AudioSource oneShotSource = (AudioSource) oneShotObject.AddComponent(typeof(AudioSource));
		oneShotSource.clip = fxArray[(int)_fx].sample;
		oneShotSource.volume = _vol;
		oneShotSource.Play();
		// The object lives for the clip length times Time.timeScale; a 2 second clip at timeScale
		// 0.5 gives a delay of 1.
		Destroy (oneShotObject, oneShotSource.clip.length*Time.timeScale);

		return oneShotSource;
	}

	// Play a specific clip over top of current music
	public IEnumerator PlayFXDelayed(AudioFX _fx, float _vol, float _delay)
	{
		if(disableFX)
			yield break;

		// The disableFX check happens before the wait, so turning effects off during the delay
		// does not cancel this sound.
		yield return new WaitForSeconds(_delay);
		GameObject oneShotObject = new GameObject("One shot audio_" + _fx);
		AudioSource oneShotSource = (AudioSource) oneShotObject.AddComponent(typeof(AudioSource));
		oneShotSource.clip = fxArray[(int)_fx].sample;
		oneShotSource.volume = _vol;
		oneShotSource.Play();
		Destroy (oneShotObject, oneShotSource.clip.length*Time.timeScale);
	}

	// Play a specific clip over top of current music
	public AudioSource PlayFXLoop(AudioFX _fx, float _vol, float _loopCount)
	{
		if(disableFX)
			return null;

		GameObject oneShotObject = new GameObject("One shot audio_" + _fx);
		AudioSource oneShotSource = (AudioSource) oneShotObject.AddComponent(typeof(AudioSource));
		oneShotSource.clip = fxArray[(int)_fx].sample;
		oneShotSource.volume = _vol;
		oneShotSource.loop = true;
		oneShotSource.Play();
		// Looping stops only when the object is destroyed; a 1.5 second clip with _loopCount 3 at
		// timeScale 1 lasts 4.5 seconds, and fractional counts cut partway through a loop.
		Destroy (oneShotObject, oneShotSource.clip.length*Time.timeScale*_loopCount);

		return oneShotSource;
	}

	public AudioSource PlayTongueOut()
	{
		if(disableFX)
			return null;
		
		GameObject oneShotObject = new GameObject("One shot audio_" + "TONGUE_OUT");
		AudioSource oneShotSource = (AudioSource) oneShotObject.AddComponent(typeof(AudioSource));
        // The integer Random.Range excludes its upper bound, so any clip in the array can be
        // picked; the random pitch varies repeated sounds.
        int clipIndex = Random.Range(0,tongueOut.Length);
		oneShotSource.clip = tongueOut[clipIndex];
        oneShotSource.volume = 1f;
        oneShotSource.pitch = Random.Range(0.9f, 1.1f);
		oneShotSource.Play();
		Destroy (oneShotObject, oneShotSource.clip.length*Time.timeScale);
		
		return oneShotSource;
	}

    // Play the quest complete sound
    public void PlayObjectiveEarned()
    {
        // Goes through PlayGeneric, so it respects disableFX and returns nothing.
        PlayGeneric(EarnedSound, 1f);
    }

	public AudioSource PlayTongueBack()
	{
		if(disableFX)
			return null;
		
		GameObject oneShotObject = new GameObject("One shot audio_" + "TONGUE_BACK");
		AudioSource oneShotSource = (AudioSource) oneShotObject.AddComponent(typeof(AudioSource));
        int clipIndex = Random.Range(0,tongueBack.Length);
        oneShotSource.clip = tongueBack[clipIndex];
        oneShotSource.volume = 1f;
        oneShotSource.pitch = Random.Range(0.9f, 1.1f);
		oneShotSource.Play();
		Destroy (oneShotObject, oneShotSource.clip.length*Time.timeScale);
		
		return oneShotSource;
	}

    public void PlayFXObjectiveFly()
    {
        if (disableFX)
            return;

        // Play ObjectiveFly
        PlayFX(AudioFX.ObjectiveFly, 1f);
    }

    public AudioSource PlayGeneric(AudioClip _clip, float _vol)
    {
        if (disableFX)
            return null;

        GameObject oneShotObject = new GameObject("One shot audio_" + "Generic");
        AudioSource oneShotSource = (AudioSource)oneShotObject.AddComponent(typeof(AudioSource));
        oneShotSource.clip = _clip;
        oneShotSource.volume = _vol;
        oneShotSource.Play();
        Destroy(oneShotObject, oneShotSource.clip.length * Time.timeScale);

        return oneShotSource;
    }

	public void PlayChain(int _level)
	{
		if(disableFX)
			return;
		// _level indexes chainSound directly, so it must be below the array's length.
		PlayGeneric(chainSound[_level], 1f);
	}

	public void PlayNextClip()
	{
		currentClip++;
		// Wraps to the first clip after the last; with 4 clips the index goes 3, then 0.
		if(currentClip > activeLayers[currentLayer].samples.Length-1)
			currentClip = 0;
		
		PlayClip();
	}

	public void PlayClip()
	{
		audio.Stop();
		audio.clip = activeLayers[currentLayer].samples[currentClip];

        // With single layers each clip starts from its beginning; tempo changes set a different
        // position themselves.
        if (useSingleLayers)
        {
            audio.timeSamples = 0;
            audio.time = 0f;
        }
		audio.Play();
	}

    public void SetInGamePitch(float _pitch)
    {
        audio.pitch = _pitch;
    }
	public void TurnOnMusic()
	{
		// The in-game track stays muted under the frozen track while the freeze music plays.
		audio.mute = doFrozen;
		titleMusic.mute = false;
		frozenMusic.mute = false;
		musicMuted = false;
	}

	public void TurnOffMusic()
	{
		// Sets musicMuted, which makes the freeze methods leave the track positions alone.
		audio.mute = true;
		titleMusic.mute = true;
		frozenMusic.mute = true;
		musicMuted = true;
	}

	public void PlayFreezeMusic()
	{
		if(!musicMuted)
		{
			// The freeze track starts at the same fraction of its clip: 22050 of 88200 samples
			// played is 0.25, so a 132300-sample freeze clip starts at 33075.
			double percentPlayed = audio.timeSamples*1f / (audio.clip.samples*1f);
			audio.mute = true;
			frozenMusic.timeSamples = (int)Mathf.Ceil(frozenMusic.clip.samples*1f*(float)percentPlayed);
			frozenMusic.Play();
			doFrozen = true;
		}
	}
	 
	public void StopFreezeMusic()
	{
		if(!musicMuted)
		{
			double percentPlayed = frozenMusic.timeSamples*1f / (frozenMusic.clip.samples*1f);
			// Unmuting and moving the in-game track maps the freeze track's fraction back onto the
			// in-game clip; the in-game track kept playing while muted.
			audio.mute = false;
			audio.timeSamples = (int)Mathf.Ceil(audio.clip.samples*1f*(float)percentPlayed);
		}
		// Stopped even while the music is off, so the frozen track does not come back with it.
		frozenMusic.Stop();
		doFrozen = false;
	}

	public void ResetMusic()
	{
		// Steps down one layer at a time; with single layers each step restarts the clip at the
		// matching position.
		while(currentLayer > 0)
			DecreaseTempo();
	}

	public void IncreaseTempo()
	{
		if(useSingleLayers)
		{
			// Get previous sample location
			double percentPlayed = audio.timeSamples*1f / (audio.clip.samples*1f);
			currentLayer++;

			// Clamping at the last layer still restarts the current clip below, at its same
			// fraction.
			if(currentLayer > activeLayers.Length-1)
                currentLayer = activeLayers.Length-1;
			
			// Stop current sample, start new one
			audio.Stop();
			// Reuses currentClip in the new layer, which relies on the equal clip counts that
			// VerifyLayers checks.
			audio.clip = activeLayers[currentLayer].samples[currentClip];
			audio.timeSamples = (int)Mathf.Ceil(audio.clip.samples*1f*(float)percentPlayed);
			audio.Play();
		}
		else
		{
			// Without single layers only the index changes; the new layer is heard from the next
			// PlayClip.
			currentLayer++;
			
			if(currentLayer > activeLayers.Length-1)
                currentLayer = activeLayers.Length-1;
		}
	}

	public void DecreaseTempo()
	{
		if(useSingleLayers)
		{
			// Get previous sample location
			float percentPlayed = audio.timeSamples*1f / (audio.clip.samples*1f);
			if(DebugMode.DEBUG)
				Debug.Log("PercentPlayed: " + percentPlayed);
			
			// Clamped at zero, which lets ResetMusic's loop end.
			currentLayer--;
			
			if(currentLayer < 0)
				currentLayer = 0;
			
			// Stop current sample, start new one
			audio.Stop();
			audio.clip = activeLayers[currentLayer].samples[currentClip];
			audio.timeSamples = (int)Mathf.Ceil(audio.clip.samples*1f*(float)percentPlayed);
			audio.Play();	
		}
		else
		{
			currentLayer--;
			
			if(currentLayer < 0)
				currentLayer = 0;
		}
	}

    public void VerifyLayers()
    {
        // Only logs, and only in debug mode; no bad layout is rejected.
        if(activeLayers.Length == 0)
        {
            if (DebugMode.DEBUG)
                Debug.LogError("No layers exist");
            return;
        }

        // Comparing each pair of neighbours means all layers have equal counts if nothing is
        // logged, so an empty last layer then means every layer is empty.
        for(int i = 0; i < activeLayers.Length-1; i++)
        {
            if(activeLayers[i].samples.Length != activeLayers[i+1].samples.Length)
            {
                if (DebugMode.DEBUG)
                    Debug.LogError("Layer Sample Lengths do not match! Must all the same length");
            }
        }

        // Just to verify, check the last layer
        if(activeLayers[activeLayers.Length-1].samples.Length == 0)
        {
            if (DebugMode.DEBUG)
                Debug.LogError("No samples found in layer");
        }
    }

}
