/*
 * Holds one serializable record of level values: a level number, a set of float values including
 * buy limits and a hunger rate, and rock and log counts.
 */
using System;
using UnityEngine;

[Serializable]
public class DemoData
{
	public int _levelNum;

	public float _fish;

	public float _under;

	public float _shield;

	public float _split;

	public float _normal;

	public float _fast;

	public float _powerup;

	public float _bad;

	public float _minBuy;

	public float _maxBuy;

	public float _hungerRate;

	public int _numRocks;

	public int _numLogs;

	public DemoData()
	{
	}
}
