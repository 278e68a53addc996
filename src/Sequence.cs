/*
 * Squadrons are cloned from tSquadron into a fixed array that is allocated on the first add and
 * holds at most maxSquadrons; further adds are ignored. AddFormation fills the last squadron and
 * opens a new one once it is full. During play, Process moves activeSquadron past a finished
 * squadron and processes only the current one. Reset rewinds to the first squadron and resets each
 * one.
 */
using UnityEngine;

// A sequence: squadrons flown one after another; the next starts when the active one is finished.
[System.Serializable]
public class Sequence : MonoBehaviour
{
	public Squadron[] squadrons;
	public int maxSquadrons = 16;
	public int squadronCount;
	public int activeSquadron;
	public Squadron tSquadron; //template

	public virtual void AddSquadron()
	{
		if (squadrons == null) squadrons = new Squadron[maxSquadrons];
		if (squadronCount < maxSquadrons)
		{
			squadrons[squadronCount] = (Squadron)Instantiate(tSquadron, Vector3.zero, Quaternion.identity);
			squadronCount++;
		}
	}

	public virtual void AddFormation()
	{
		// A new squadron is started when there is none or the last one is full.
		if (squadronCount == 0 || (squadrons[squadronCount - 1].IsFull() && squadronCount < maxSquadrons)) AddSquadron();
		squadrons[squadronCount - 1].AddFormation();
	}

	public virtual bool IsFull()
	{
		// The sequence is full only when every slot is used and the last squadron also reports
		// full.
		return squadronCount == maxSquadrons && squadrons[squadronCount - 1].IsFull();
	}

	public virtual int GetNumSquadrons()
	{
		return squadronCount;
	}

	public virtual Squadron GetSquadron(int _i)
	{
		return squadrons[_i];
	}

	public virtual void SetGameSpeed(float _speed)
	{
		for (int i = 0; i < squadronCount; i++) squadrons[i].SetGameSpeed(_speed);
	}

	public virtual void ShowPaths(bool _show)
	{
		for (int i = 0; i < squadronCount; i++) squadrons[i].ShowPaths(_show);
	}

	public virtual void Reset()
	{
		activeSquadron = 0;
		for (int i = 0; i < squadronCount; i++) squadrons[i].Reset();
	}

	public virtual bool isFinished()
	{
		bool allFinished = true;
		// Every squadron is checked, not just the active one, and a sequence with no squadrons
		// counts as finished.
		for (int i = 0; i < squadronCount; i++) if (!squadrons[i].isFinished()) allFinished = false;
		return allFinished;
	}

	public virtual void Process()
	{
		// A finished squadron is left and the next one is processed in the same call. With 3
		// squadrons, once the third finishes, activeSquadron becomes 3 and Process does nothing
		// more until Reset.
		if (activeSquadron < squadronCount && squadrons[activeSquadron].isFinished()) activeSquadron++;
		if (activeSquadron < squadronCount) squadrons[activeSquadron].Process();
	}
}
