/*
 * Tracks one named float value at three levels: the current game, the best single game and the
 * running lifetime total. All three are stored in PlayerPrefs under keys built from the name.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Statistic
{
	public string name;

	public string description;

	public float currentGameValue;

	public float bestGameValue;

	public float lifeTimeValue;

	public virtual void Add(float _value)
	{
		// Adds to both the current and lifetime totals and raises the best when the current value
		// passes it. For example, best 10 and current 8, then Add(5), gives current 13 and best
		// 13.
		currentGameValue += _value;
		if (currentGameValue > bestGameValue)
		{
			bestGameValue = currentGameValue;
		}
		lifeTimeValue += _value;
	}

	public virtual float GetGame()
	{
		return currentGameValue;
	}

	public virtual float GetLifeTime()
	{
		return lifeTimeValue;
	}

	public virtual float GetBest()
	{
		return bestGameValue;
	}

	public virtual void ResetGame()
	{
		// Clears only the current game; the best and lifetime values survive.
		currentGameValue = 0f;
	}

	public virtual void ResetAll()
	{
		ResetGame();
		bestGameValue = 0f;
		lifeTimeValue = 0f;
	}

	public virtual void Save()
	{
		// Keys are a prefix plus name, so two statistics with the same name share storage. Nothing
		// here flushes PlayerPrefs to disk.
		PlayerPrefs.SetFloat("stat_game" + name, currentGameValue);
		PlayerPrefs.SetFloat("stat_bestgame" + name, bestGameValue);
		PlayerPrefs.SetFloat("stat_lifetime" + name, lifeTimeValue);
	}

	public virtual void Load()
	{
		currentGameValue = PlayerPrefs.GetFloat("stat_game" + name, 0f);
		bestGameValue = PlayerPrefs.GetFloat("stat_bestgame" + name, 0f);
		lifeTimeValue = PlayerPrefs.GetFloat("stat_lifetime" + name, 0f);
	}
}
