/*
 * Fades a sprite in and out by stepping its alpha once per frame in coroutines. Start makes it
 * transparent. ShowFreeze runs the fade-in, and HideFreeze waits for that to finish before fading
 * out and disabling the renderer. The doShow and doHide flags both keep the loops running and stop
 * them.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FreezeImage : MonoBehaviour
{
	public float fadeInTime;

	public float fadeOutTime;

	public bool doShow;

	public bool doHide;

	public exSprite sprite;

	public FreezeImage()
	{
		fadeInTime = 0.5f;
		fadeOutTime = 0.5f;
	}

	public virtual void Start()
	{
		sprite = GetComponent(typeof(exSprite)) as exSprite;
		Color color = sprite.color;
		color.a = 0f;
		sprite.color = color;
	}

	public virtual void ShowFreeze()
	{
		doShow = true;
		// Stops a running fade-out, which would undo the fade-in.
		doHide = false;
		renderer.enabled = true;
		StartCoroutine(ShowRoutine());
	}

	/// <summary>
	/// HideFreeze is an iterator, so it only runs when started as a coroutine.
	/// </summary>
	public virtual System.Collections.IEnumerator HideFreeze()
	{
		while (doShow)
		{
			yield return null;
		}
		doHide = true;
		StartCoroutine(HideRoutine());
	}

	public virtual System.Collections.IEnumerator ShowRoutine()
	{
		while (doShow)
		{
			// Alpha rises by deltaTime / fadeInTime each frame. With 0.5 s, a 0.1 s frame adds
			// 0.2.
			float alpha = sprite.color.a + Time.deltaTime * 1f / fadeInTime;
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
			if (!(sprite.color.a < 1f))
			{
				Color clamped = sprite.color;
				clamped.a = 1f;
				sprite.color = clamped;
				doShow = false;
			}
			yield return null;
		}
	}

	public virtual System.Collections.IEnumerator HideRoutine()
	{
		while (doHide)
		{
			float alpha = sprite.color.a - Time.deltaTime * 1f / fadeOutTime;
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
			if (!(sprite.color.a > 0f))
			{
				Color clamped = sprite.color;
				clamped.a = 0f;
				sprite.color = clamped;
				doHide = false;
				renderer.enabled = false;
			}
			yield return null;
		}
	}

	public virtual void Main()
	{
	}
}
