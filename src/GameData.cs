/*
 * Wraps one UnityScript array in a serializable container.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameData
{
	public UnityScript.Lang.Array myData;

	public GameData()
	{
	}
}
