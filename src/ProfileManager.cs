/*
 * Decides at Awake whether the app counts as paid, by reconciling the isPaidApp build setting with
 * a stored string flag. It also keeps plain coin, high score and talent counters in PlayerPrefs. A
 * paid build always leaves the flag at "true". A free build keeps an earlier "true", so an upgrade
 * survives; otherwise it writes "false". The flag is then read back into isPaid and
 * appCheckFinished is set, which IsPaidVersion checks so it still answers if called before Awake.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class ProfileManager : MonoBehaviour
{
	/// <summary>
	/// A build setting, not a purchase record: when true, every check forces the stored flag to
	/// "true".
	/// </summary>
	public bool isPaidApp = true;

	public bool appCheckFinished;

	private bool isPaid;

	public virtual void Awake()
	{
		UpdateAppPaidStatus();
		if (DebugMode.DEBUG)
		{
			Debug.LogWarning("Dont forget to comment out the update loop for ProfileManager");
		}
	}

	/// <summary>
	/// Handles four stored states for each build type: missing, "true", "false" or any other
	/// string. For example, a stored "false" stays in a free build and isPaid ends false, while the
	/// same value in a paid build becomes "true".
	/// </summary>
	public virtual void UpdateAppPaidStatus()
	{
		if (isPaidApp)
		{
			if (PlayerPrefs.GetString("MrFrogPaidApp", string.Empty) == string.Empty)
			{
				if (DebugMode.DEBUG)
				{
					Debug.Log("This App is Paid Version, not previously purchased : Setting App to Paid Version");
				}
				PlayerPrefs.SetString("MrFrogPaidApp", "true");
			}
			else if (PlayerPrefs.GetString("MrFrogPaidApp", string.Empty) == "true")
			{
				if (DebugMode.DEBUG)
				{
					Debug.Log("This app is paid version, it has been previously purchased -> Leaving as purchased");
				}
			}
			else if (PlayerPrefs.GetString("MrFrogPaidApp", string.Empty) == "false")
			{
				if (DebugMode.DEBUG)
				{
					Debug.Log("This app is paid version, it was previously free -> Setting App to Paid Version");
				}
				PlayerPrefs.SetString("MrFrogPaidApp", "true");
			}
			else
			{
				if (DebugMode.DEBUG)
				{
					Debug.Log("This app is paid version, invalid flag detected -> Setting App to Paid Version");
				}
				PlayerPrefs.SetString("MrFrogPaidApp", "true");
			}
		}
		else if (PlayerPrefs.GetString("MrFrogPaidApp", string.Empty) == string.Empty)
		{
			if (DebugMode.DEBUG)
			{
				Debug.Log("This App is Free Version, and has previously not been purchased -> Setting App to Free Version");
			}
			PlayerPrefs.SetString("MrFrogPaidApp", "false");
		}
		else if (PlayerPrefs.GetString("MrFrogPaidApp", string.Empty) == "true")
		{
			if (DebugMode.DEBUG)
			{
				Debug.Log("This App is Free Version, but has previously been purchased -> Leaving app as paid version");
			}
		}
		else if (PlayerPrefs.GetString("MrFrogPaidApp", string.Empty) == "false")
		{
			if (DebugMode.DEBUG)
			{
				Debug.Log("This app is Free version, and was previously free version -> Leaving app as Free Version");
			}
		}
		else
		{
			if (DebugMode.DEBUG)
			{
				Debug.Log("This app is Free version, invalid flag detected -> Setting App to Free Version");
			}
			PlayerPrefs.SetString("MrFrogPaidApp", "false");
		}
		// Rereads the flag after any write so isPaid matches what is stored. Any value other than
		// "true" counts as free.
		string text = PlayerPrefs.GetString("MrFrogPaidApp", string.Empty);
		if (text == "true")
		{
			if (DebugMode.DEBUG)
			{
				Debug.Log("APP SET TO PAID VERSION");
			}
			isPaid = true;
		}
		else
		{
			if (DebugMode.DEBUG)
			{
				Debug.Log("APP SET TO FREE VERSION");
			}
			isPaid = false;
		}
		appCheckFinished = true;
	}

	public virtual void UpgradeFromFreeToPaid()
	{
		if (DebugMode.DEBUG)
		{
			Debug.Log("UPGRADING UP TO PAID VERSION");
		}
		// Writes "true" first, so the following check takes the keep-as-paid path even in a free
		// build.
		PlayerPrefs.SetString("MrFrogPaidApp", "true");
		UpdateAppPaidStatus();
	}

	public virtual bool IsPaidVersion()
	{
		if (!appCheckFinished)
		{
			UpdateAppPaidStatus();
		}
		return isPaid;
	}

	public virtual int GetNumCoins()
	{
		return PlayerPrefs.GetInt("numCoins", 0);
	}

	public virtual void SetNumCoins(int _coins)
	{
		PlayerPrefs.SetInt("numCoins", _coins);
	}

	public virtual void AddNumCoins(int _coins)
	{
		// Reads and then writes numCoins without a lower or upper bound, so a large subtraction
		// leaves a negative count.
		PlayerPrefs.SetInt("numCoins", GetNumCoins() + _coins);
	}

	public virtual void SubtractNumCoins(int _coins)
	{
		PlayerPrefs.SetInt("numCoins", GetNumCoins() - _coins);
	}

	public virtual void SubmitHighScore(int _score)
	{
		// Only a strictly higher score is stored. A tie keeps the old record and sends no
		// SetNewHighScore message.
		if (GetHighScore() < _score)
		{
			SetHighScore(_score);
			GameObject.Find("GameControl").SendMessage("SetNewHighScore");
		}
	}

	public virtual int GetHighScore()
	{
		return PlayerPrefs.GetInt("highScore", 0);
	}

	public virtual void SetHighScore(int _score)
	{
		PlayerPrefs.SetInt("highScore", _score);
	}

	public virtual string GetNextLevelToLoad()
	{
		// No default is passed, so a missing key returns an empty string.
		return PlayerPrefs.GetString("leveltoload");
	}

	public virtual int GetNumTalentsCompleted()
	{
		return PlayerPrefs.GetInt("TalentsCompleted", 0);
	}

	public virtual void SetNumTalentsCompleted(int _numTalents)
	{
		PlayerPrefs.SetInt("TalentsCompleted", _numTalents);
	}

	public virtual void IncrementTalentsCompleted()
	{
		// Read-modify-write on TalentsCompleted, starting from 0 when the key is unset.
		SetNumTalentsCompleted(GetNumTalentsCompleted() + 1);
	}
}
