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
		float alpha = 0f;
		Color color = sprite.color;
		float num;
		color.a = num = alpha;
		Color color2;
		sprite.color = color2 = color;
	}

	public virtual void ShowFreeze()
	{
		doShow = true;
		// Stops a running fade-out, which would undo the fade-in.
		doHide = false;
		renderer.enabled = true;
		StartCoroutine(ShowRoutine());
	}

	public virtual System.Collections.IEnumerator HideFreeze()
	{
		bool flag = true;
		// Waits for a running fade-in to finish, so hide and show never fight over alpha.
		while (doShow == flag)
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
			float a;
			// Adds deltaTime / fadeInTime per frame. With 0.5 s, a 60 fps frame adds about 0.033.
			float num = a = sprite.color.a + Time.deltaTime * 1f / fadeInTime;
			Color col;
			Color color = col = sprite.color;
			float a2;
			color.a = a2 = num;
			Color color2;
			sprite.color = color2 = color;
			// Clamps to exactly 1 and ends the loop, so any overshoot is discarded.
			if (!(sprite.color.a < 1f))
			{
				float a3 = 1f;
				Color col2;
				Color color3 = col2 = sprite.color;
				float a4;
				color3.a = a4 = a3;
				Color color4;
				sprite.color = color4 = color3;
				doShow = false;
			}
			yield return null;
		}
	}

	public virtual System.Collections.IEnumerator HideRoutine()
	{
		while (doHide)
		{
			float a;
			float num = a = sprite.color.a - Time.deltaTime * 1f / fadeOutTime;
			Color col;
			Color color = col = sprite.color;
			float a2;
			color.a = a2 = num;
			Color color2;
			sprite.color = color2 = color;
			if (!(sprite.color.a > 0f))
			{
				float a3 = 0f;
				Color col2;
				Color color3 = col2 = sprite.color;
				float a4;
				color3.a = a4 = a3;
				Color color4;
				sprite.color = color4 = color3;
				doHide = false;
				// The renderer is switched off only at zero alpha, so a fully hidden overlay costs
				// no draw.
				renderer.enabled = false;
			}
			yield return null;
		}
	}

	public virtual void Main()
	{
	}
}
