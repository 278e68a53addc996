using System;
using UnityEngine;

[Serializable]
public class UserData
{
	public GameData _iUser;

	public UserData()
	{
	}

	/// <summary>
	/// Replaces any existing GameData with an empty one. _iUser starts as null.
	/// </summary>
	public virtual void Init()
	{
		_iUser = new GameData();
	}
}
