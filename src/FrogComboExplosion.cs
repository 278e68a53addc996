/*
 * Plays a one-shot flash on a sprite. Explode resets the sprite to its start look and position,
 * shows it and runs DoFlash, which blends color and scale from start to end values over
 * fadeDuration and can raise it by YMoveDistance. At the end DoFlash restores startScale and hides
 * the renderer. ExplodeWithColor sets both colors to one color with a fully transparent end, so
 * the flash fades out. The disabled flag blocks both entry points.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FrogComboExplosion : MonoBehaviour
{
	public bool doFlash;

	public float fadeDuration;

	public float fadeTimer;

	public float alphaStart;

	public float alphaEnd;

	public Color startColor;

	public Color endColor;

	public Vector3 startScale;

	public Vector3 endScale;

	private Vector3 originalPos;

	public bool moveY;

	public float YMoveDistance;

	public exSprite sprite;

	public bool debug;

	public bool disabled;

	public FrogComboExplosion()
	{
		fadeDuration = 0.5f;
		alphaStart = 1f;
		YMoveDistance = 4f;
	}

	public virtual void Start()
	{
		sprite = ((exSprite)GetComponent(typeof(exSprite)));
		// Records the spawn position, so each flash rises from the same point rather than from
		// where the last one ended.
		originalPos = transform.position;
		if (renderer.enabled)
		{
			renderer.enabled = false;
		}
	}

	public virtual System.Collections.IEnumerator DoFlash()
	{
		while (doFlash)
		{
			fadeTimer += Time.deltaTime;
			float t = fadeTimer / fadeDuration;
			sprite.color = Color.Lerp(startColor, endColor, t);
			transform.localScale = Vector3.Lerp(startScale, endScale, t);
			if (moveY)
			{
				float y = Mathf.Lerp(originalPos.y, originalPos.y + YMoveDistance, t);
				Vector3 position = transform.position;
				position.y = y;
				transform.position = position;
			}
			if (!(t < 1f))
			{
				doFlash = false;
				transform.localScale = startScale;
				renderer.enabled = false;
			}
			yield return null;
		}
	}

	public virtual void Explode()
	{
		if (!disabled)
		{
			transform.localScale = startScale;
			sprite.color = startColor;
			doFlash = true;
			fadeTimer = 0f;
			transform.position = originalPos;
			renderer.enabled = true;
			// An earlier flash still running is stopped, so only one ticks fadeTimer.
			StopAllCoroutines();
			StartCoroutine(DoFlash());
		}
	}

	public virtual void ExplodeWithColor(Color _col)
	{
		if (!disabled)
		{
			startColor = _col;
			endColor = _col;
			endColor.a = 0f;
			Explode();
		}
	}

	public virtual void Main()
	{
	}
}
