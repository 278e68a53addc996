/*
 * Holds one objective's serializable record: its id, name, description, rewards, target and
 * current progress, and state flags.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectivesData
{
	public int m_Id;

	public string m_name;

	public string m_description;

	public int m_rewardPoints;

	public int m_targetProgress;

	public bool m_secret;

	public int m_difficulty;

	public int m_starsRewardedOnCompletion;

	public bool m_isDiscrete;

	public bool m_isActive;

	public bool m_earned;

	public float m_currentProgress;

	public ObjectivesData()
	{
	}
}
