/*
 * Each editing call addresses an element by its indices down the hierarchy and resolves every
 * level through the container's getter, so each index must already exist. Blocks and sequences are
 * cloned here from templates: the editor's tBlock and each block's tSequence. Squadrons,
 * formations and points are created by their containers. Speed changes are forwarded to the
 * addressed element, and the game speed is also stored so GetGameSpeed can return it.
 */
using UnityEngine;

// Builds the level's structure in the BattleList (block > sequence > squadron > formation > path points).
[System.Serializable]
public class LevelEditor : MonoBehaviour
{
	public BattleList battleList;
	public BattleBlock tBlock; //template
	public float gameSpeed = 1.0f;

	public virtual void AddBlock()
	{
		battleList.AddBlock((BattleBlock)Instantiate(tBlock, Vector3.zero, Quaternion.identity));
	}

	public virtual void AddSequence(int _block)
	{
		BattleBlock block = battleList.GetBlock(_block);
		// The clone comes from the addressed block's own tSequence template, so blocks can differ
		// in the sequence they add.
		block.AddSequence((Sequence)Instantiate(block.tSequence, Vector3.zero, Quaternion.identity));
	}

	public virtual void AddSquadron(int _block, int _sequence)
	{
		GetSequence(_block, _sequence).AddSquadron();
	}

	public virtual void SetSquadronSpeed(int _block, int _sequence, int _squadron, float _speed)
	{
		GetSequence(_block, _sequence).GetSquadron(_squadron).SetSquadronSpeed(_speed);
	}

	public virtual void AddFormation(int _block, int _sequence, int _squadron)
	{
		GetSequence(_block, _sequence).GetSquadron(_squadron).AddFormation();
	}

	public virtual void AddPoint(int _block, int _sequence, int _squadron, int _formation, Vector3 _pos, float _time)
	{
		GetSequence(_block, _sequence).GetSquadron(_squadron).GetFormation(_formation).AddPoint(_pos, _time);
	}

	public virtual void SetFormationSpeed(int _block, int _sequence, int _squadron, int _formation, float _speed)
	{
		GetSequence(_block, _sequence).GetSquadron(_squadron).GetFormation(_formation).SetSpeed(_speed);
	}

	public virtual void SetGameSpeed(float _speed)
	{
		gameSpeed = _speed;
		// The speed reaches only the blocks already in the list; a block added later does not get
		// it from this call.
		for (int i = 0; i < battleList.GetNumBlocks(); i++) battleList.GetBlock(i).SetGameSpeed(_speed);
	}

	public virtual float GetGameSpeed()
	{
		return gameSpeed;
	}

	Sequence GetSequence(int _block, int _sequence)
	{
		return battleList.GetBlock(_block).GetSequence(_sequence);
	}
}
