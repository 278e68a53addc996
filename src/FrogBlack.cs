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
		bool flag = true;
		// Waits a frame first, so the puff that Show turns on is emitted before it is turned off.
		yield return null;
		while (doFrozen)
		{
			freezeTimer += Time.deltaTime;
			// Smoke is emitted for one frame only, as a single puff at Show.
			if (smoke.emit == flag)
			{
				smoke.emit = false;
			}
			// The fade runs over the last half second, from freezeDuration - 0.5 to freezeDuration.
			if (!(freezeTimer < freezeDuration - 0.5f))
			{
				float num = Mathf.Lerp(1f, 0f, (freezeTimer - (freezeDuration - 0.5f)) * 2f);
				float z;
				float num2 = z = num;
				Color col;
				Color color = col = body.color;
				float a;
				color.a = a = num2;
				Color color2;
				body.color = color2 = color;
				float z2;
				float x = z2 = num;
				Color col2;
				Color color3 = col2 = eyes.color;
				float y;
				color3.a = y = x;
				Color color4;
				eyes.color = color4 = color3;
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
		float a = 1f;
		Color color = eyes.color;
		float num;
		Color color2;
		float num2;
		color.a = num2 = a;
		Color color3;
		eyes.color = color3 = color;
		num = 1f;
		color2 = body.color;
		float a2;
		color2.a = a2 = num;
		Color color4;
		body.color = color4 = color2;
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
