/*
 * Keeps up to maxFormations copies of the tFormation template. Speed, game speed, path display,
 * reset, per-frame Process and the finished check are passed on to each formation added so far.
 * The loops only cover the first formationCount entries of the array.
 */
using UnityEngine;

// A squadron: formations that fly together, each along its own path.
[System.Serializable]
public class Squadron : MonoBehaviour
{
	public Formation[] formations;
	public int maxFormations = 16;
	public int formationCount;
	public float squadronSpeed = 1.0f;
	public Formation tFormation; //template

	public virtual void AddFormation()
	{
		// The array is made on the first call, so its length comes from maxFormations as it was
		// then.
		if (formations == null) formations = new Formation[maxFormations];
		// Once full, further calls add nothing, and IsFull reports this.
		if (formationCount < maxFormations)
		{
			formations[formationCount] = (Formation)Instantiate(tFormation, Vector3.zero, Quaternion.identity);
			// A new formation gets the current squadron speed, so earlier SetSquadronSpeed calls
			// still apply to it.
			formations[formationCount].SetSquadronSpeed(squadronSpeed);
			formationCount++;
		}
	}

	public virtual bool IsFull()
	{
		return formationCount >= maxFormations;
	}

	public virtual int GetNumFormations()
	{
		return formationCount;
	}

	public virtual Formation GetFormation(int _i)
	{
		return formations[_i];
	}

	public virtual float GetSquadronSpeed()
	{
		return squadronSpeed;
	}

	public virtual void SetSquadronSpeed(float _speed)
	{
		squadronSpeed = _speed;
		for (int i = 0; i < formationCount; i++) formations[i].SetSquadronSpeed(_speed);
	}

	public virtual void SetGameSpeed(float _speed)
	{
		for (int i = 0; i < formationCount; i++) formations[i].SetGameSpeed(_speed);
	}

	public virtual void ShowPaths(bool _show)
	{
		for (int i = 0; i < formationCount; i++) formations[i].ShowDrawPath(_show);
	}

	public virtual void Reset()
	{
		for (int i = 0; i < formationCount; i++) formations[i].ResetFormation();
	}

	public virtual bool isFinished()
	{
		// With no formations yet, the squadron counts as finished.
		bool allFinished = true;
		for (int i = 0; i < formationCount; i++) if (!formations[i].isFinished()) allFinished = false;
		return allFinished;
	}

	public virtual void Process()
	{
		for (int i = 0; i < formationCount; i++) formations[i].Process();
	}
}
