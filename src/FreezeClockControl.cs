/*
 * Flies one clock pickup on a gravity arc from a screen side until the tongue catches it or it
 * leaves the x range -30..30. Start picks the side, height and launch velocity. Update then waits
 * startDelayDuration, plays the fire and flight sounds, and each frame steps position and velocity
 * before checking the bounds and the tongue hit. A catch mutes the flight sound and reports an
 * explosion to GameControl, and the freeze type also triggers the freeze effect. Leaving the range
 * stops the tail, and the object is destroyed once its particles are gone.
 */
using System;
using UnityEngine;

[Serializable]
public class FreezeClockControl : MonoBehaviour
{
	private TongueControl tc;

	private GameControl gc;

	public EFlyType flyType;

	public bool captured;

	public ParticleEmitter trailEmitter;

	public ParticleEmitter hitEffect;

	public float hitDistance;

	public Vector3 gravity;

	public Vector3 startPos;

	public Vector3 velocity;

	public bool startLeft;

	public float minXVel;

	public float maxXVel;

	public float minYVel;

	public float maxYVel;

	public bool doFadeOut;

	public ParticleEmitter tail;

	public bool tutorialMode;

	public bool doPause;

	private AudioManager am;

	public float startDelayTimer;

	public float startDelayDuration;

	public bool doStartDelay;

	public AudioSource travelSound;

	public FreezeClockControl()
	{
		hitDistance = 5f;
		gravity = new Vector3(0f, -5f, 0f);
		startPos = Vector3.zero;
		velocity = Vector3.zero;
		minXVel = 15f;
		maxXVel = 20f;
		minYVel = 5f;
		maxYVel = 10f;
		startDelayDuration = 2.2f;
		doStartDelay = true;
	}

	public virtual void Start()
	{
		tc = GameObject.Find("Tongue").GetComponent(typeof(TongueControl)) as TongueControl;
		gc = GameObject.Find("GameControl").GetComponent(typeof(GameControl)) as GameControl;
		am = GameObject.Find("__AudioManager").GetComponent(typeof(AudioManager)) as AudioManager;
		if (hitEffect != null)
		{
			hitEffect.emit = false;
		}
		if (tutorialMode)
		{
			StartRight();
		}
		else if (UnityEngine.Random.value < 0.5f)
		{
			StartLeft();
		}
		else
		{
			StartRight();
		}
		if (tutorialMode)
		{
			startPos.y = -5f;
		}
		else
		{
			startPos.y = UnityEngine.Random.Range(-15f, 20f);
		}
		if (tutorialMode)
		{
			velocity.x = (minXVel + maxXVel) * 0.5f;
		}
		else
		{
			velocity.x = UnityEngine.Random.Range(minXVel, maxXVel);
		}
		if (!startLeft)
		{
			velocity.x = velocity.x * -1f;
		}
		if (tutorialMode)
		{
			velocity.y = 3.75f;
		}
		else
		{
			// Lower starts get a stronger upward push. At y = 10, lift is 1 - 13.3 = -12.3, so vy
			// falls in -7.3..-2.3. At y = -15, lift is 20.95, so vy falls in 25.95..30.95.
			float lift = 1f - startPos.y * 1.33f;
			velocity.y = UnityEngine.Random.Range(minYVel + lift, maxYVel + lift);
		}
		transform.position = startPos;
		am.PlayFX(AudioFX.CannonFuse, 1f);
	}

	public virtual void StartLeft()
	{
		startPos.x = -25f;
		startLeft = true;
	}

	public virtual void StartRight()
	{
		startPos.x = 25f;
		startLeft = false;
		// Mirrors the sprite horizontally so the clock faces left while it flies in from the
		// right.
		float flippedX = (GetComponent(typeof(exSprite)) as exSprite).scale.x * -1f;
		Vector2 scale = (GetComponent(typeof(exSprite)) as exSprite).scale;
		scale.x = flippedX;
		(GetComponent(typeof(exSprite)) as exSprite).scale = scale;
	}

	public virtual void EnableTutorialMode()
	{
		tutorialMode = true;
		StartCoroutine_Auto(DoPause(1f));
	}

	/// <summary>
	/// Sets doPause after the delay, and it stays set until UnPause. While it is set the clock
	/// stops moving but can still be caught.
	/// </summary>
	public virtual System.Collections.IEnumerator DoPause(float _time)
	{
		yield return new WaitForSeconds(_time);
		doPause = true;
	}

	public virtual void Update()
	{
		// Returns early every frame during the delay, so the clock sits at startPos with no motion
		// or hit test.
		if (doStartDelay)
		{
			startDelayTimer += Time.deltaTime;
			if (!(startDelayTimer <= startDelayDuration))
			{
				doStartDelay = false;
				am.PlayFX(AudioFX.CannonFire, 1f);
				travelSound = am.PlayFX(AudioFX.ClockFlying, 1f);
			}
			return;
		}
		if (doFadeOut)
		{
			if (tail.particleCount <= 0)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			return;
		}
		// The hit burst is switched on at capture and off on the next frame, so it emits for one
		// frame.
		if (hitEffect != null && hitEffect.emit)
		{
			hitEffect.emit = false;
		}
		if (!captured)
		{
			if (!doPause)
			{
				transform.position = transform.position + velocity * Time.deltaTime;
				velocity += gravity * Time.deltaTime;
			}
			if (transform.position.x < -30f || !(transform.position.x <= 30f))
			{
				doFadeOut = true;
				tail.emit = false;
			}
			else if (tc.AmIHitByTongue(gameObject, hitDistance))
			{
				if (travelSound != null)
				{
					travelSound.mute = true;
				}
				captured = true;
				if (hitEffect != null)
				{
					hitEffect.emit = true;
				}
				gc.CreateBugExplosion(transform.position, flyType);
				if (flyType == EFlyType.FreezeFly)
				{
					am.PlayFX(AudioFX.ClockCaptured, 1f);
					gc.DoFreezeEffect();
				}
			}
		}
	}

	public virtual void UnPause()
	{
		doPause = false;
	}

	public virtual void Sleep()
	{
		renderer.enabled = false;
		if (tail != null)
		{
			tail.emit = false;
			doFadeOut = true;
		}
	}

	public virtual void Main()
	{
	}
}
