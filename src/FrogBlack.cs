using System;
using UnityEngine;

[Serializable]
public class FrogBlack : MonoBehaviour
{
	public exSprite eyes;

	public exSprite body;

	public ParticleEmitter smoke;

	public float freezeTimer;

	public float freezeDuration;

	public bool doFrozen;

	public FrogBlack()
	{
		freezeDuration = 3f;
	}

	public virtual void Start()
	{
		smoke.emit = false;
		Hide();
	}

	public virtual System.Collections.IEnumerator UpdateFrogBlack()
	{
		// Waits a frame first, so the puff that Show turns on is emitted before it is turned off.
		yield return null;
		while (doFrozen)
		{
			freezeTimer += Time.deltaTime;
			// Smoke is emitted for one frame only, as a single puff at Show.
			if (smoke.emit)
			{
				smoke.emit = false;
			}
			// The fade runs over the last half second, from freezeDuration - 0.5 to freezeDuration.
			if (!(freezeTimer < freezeDuration - 0.5f))
			{
				float alpha = Mathf.Lerp(1f, 0f, (freezeTimer - (freezeDuration - 0.5f)) * 2f);
				Color bodyColor = body.color;
				bodyColor.a = alpha;
				body.color = bodyColor;
				Color eyesColor = eyes.color;
				eyesColor.a = alpha;
				eyes.color = eyesColor;
			}
			if (!(freezeTimer <= freezeDuration))
			{
				Hide();
				doFrozen = false;
			}
			yield return null;
		}
	}

	public virtual void Hide()
	{
		eyes.renderer.enabled = false;
		body.renderer.enabled = false;
	}

	public virtual void Show()
	{
		eyes.renderer.enabled = true;
		body.renderer.enabled = true;
		Color eyesColor = eyes.color;
		eyesColor.a = 1f;
		eyes.color = eyesColor;
		Color bodyColor = body.color;
		bodyColor.a = 1f;
		body.color = bodyColor;
		smoke.emit = true;
	}

	public virtual void DoFrozen()
	{
		// A freeze already running is stopped, so only the new one counts the timer.
		StopAllCoroutines();
		doFrozen = true;
		Show();
		StartCoroutine_Auto(BlinkEyes());
		// The timer is reset before the update loop starts, so calling this again restarts the
		// full duration.
		freezeTimer = 0f;
		StartCoroutine(UpdateFrogBlack());
	}

	public virtual System.Collections.IEnumerator BlinkEyes()
	{
		yield return new WaitForSeconds(0.8f);
		eyes.renderer.enabled = false;
		yield return new WaitForSeconds(0.2f);
		eyes.renderer.enabled = true;
		yield return new WaitForSeconds(0.2f);
		eyes.renderer.enabled = false;
		yield return new WaitForSeconds(0.2f);
		eyes.renderer.enabled = true;
	}

	public virtual void Main()
	{
	}
}
