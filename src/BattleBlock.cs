using System;
using UnityEngine;

/// <summary>
/// Holds up to maxSequences sequences in order, and the first sequenceCount slots are the live
/// ones. Only activeSequence is processed each frame.
/// </summary>
[Serializable]
public class BattleBlock : MonoBehaviour
{
    public Sequence[] sequences;
    public int maxSequences = 64;
    public int sequenceCount;
    public int activeSequence;
    public bool bInit = false;
    public bool showAllPaths = false;
    public Sequence tSequence; //template

    public virtual void Start()
    {
        if (!bInit)
        {     sequences = new Sequence[maxSequences];
              bInit = true;
        }
    }

    public virtual bool isFinished() //  ()-boolean
    {
        bool allFinished = true;
        int i;
        for (i = 0; i < sequenceCount; i++) if (!sequences[i].isFinished()) allFinished = false;
        return allFinished;
    }

    public virtual int GetActiveSequence() //  ()-int
    {
        return this.activeSequence;
    }

    public virtual void Reset()
    {
        activeSequence = 0;
        int i;
        for (i = 0; i < sequenceCount; i++) sequences[i].Reset();
    }

    public virtual void SetGameSpeed(float _speed) //  (float)-void
    {
        int i;
        for (i = 0; i < sequenceCount; i++) sequences[i].SetGameSpeed(_speed);
    }

    public virtual bool GetShowPaths() //  ()-boolean
    {
        return showAllPaths;
    }

    public virtual void ShowPaths(bool _show)
    {
        showAllPaths = _show;
        int i;
        for (i = 0; i < sequenceCount; i++) sequences[i].ShowPaths(_show);
    }

    public virtual void Process() //  ()-void
    {
        // Moves on to the next sequence as soon as the active one reports it is finished, and
        // stays on the last one. With no sequence added the slot is empty, hence the null checks.
        if (sequences[activeSequence] != null && sequences[activeSequence].isFinished())
            if (activeSequence < sequenceCount - 1) activeSequence++;
        if (sequences[activeSequence] != null) sequences[activeSequence].Process();
        else
        {
            if (DebugMode.DEBUG) Debug.LogWarning("null sequence");
        }
    }

    public virtual void SetActiveSequence(int _seq)
    { //  (int)-void active.index = i
        activeSequence = _seq;
    }

    public virtual int GetMaxSequences() //  ()-int maximum.number.of.sequences
    {
        return maxSequences;
    }

    public virtual void AddSequence(Sequence _sequence) //  (Sequence)-void add.a.sequence
    {
        // Sequences may be added before Unity runs Start, so the array is created here if needed.
        if (!bInit) Start();
        // Once maxSequences is reached, further sequences are silently dropped.
        if (sequenceCount < maxSequences)
        {
            sequences[sequenceCount] = _sequence;
            sequenceCount++;
        }
    }

    public virtual Sequence GetSequence(int _i)
    {
        if (CheckBoundsOK(_i))
            return sequences[_i];
        else return null;
    }

    public virtual void RemoveSequence(int _i) //  (int)-void remove.a.sequence
    {
        if (CheckBoundsOK(_i))
            if (sequenceCount > 0)
            {
                // Destroys the sequence's GameObject and then closes the gap, so the live slots
                // stay packed from index 0.
                UnityEngine.Object.Destroy(sequences[_i].gameObject);
                sequences[_i] = null;
                ShiftLeft(_i);
                sequenceCount--;
            }
    }

    public virtual void ShiftLeft(int _i)
    { // shift left from index i
        // Copies each later slot down by one and nulls the last live slot. The caller then
        // decrements sequenceCount.
        for (; _i < sequenceCount; _i++)
        {
            if (_i < sequenceCount - 1) sequences[_i] = sequences[_i + 1];
            else sequences[_i] = null;
        }
    }

    public virtual int GetNumSequences() //  ()-int get.number.of.sequences
    {
        return sequenceCount;
    }

    public virtual bool CheckBoundsOK(int _i) //  (int)-boolean
    {
        // Valid indices run from 0 to sequenceCount-1. When sequenceCount is 0, every index fails.
        return (_i >= 0) && (_i <= (sequenceCount - 1));
    }

    public virtual void OnDestroy()
    {
        if (sequences != null)
        { // there is no use case for removing the Battle Block except at level end, and then we want to remove all the sequences
            int i;
            for (i = 0; i < sequenceCount; i++)
                if (sequences[i] != null)
                    UnityEngine.Object.Destroy(sequences[i].gameObject);
        }
    }

    public virtual bool IsFull() //  ()-boolean
    {
        // is the sequence full ? if sequence ==0 then not full
        return !((sequenceCount < maxSequences) || ((sequenceCount == maxSequences) && !(sequences[sequenceCount - 1].IsFull())));
    }

    public virtual bool AddFormation() //  ()-boolean add a formation
    { // add a new sequence if; no sequences, or current one is full
        // Creates the first sequence from the template, so the sequenceCount-1 lookup below has an
        // element to use.
        if (sequenceCount == 0)
        {//first time through, no sequences, add one
            Sequence firstSequence = (Sequence)UnityEngine.Object.Instantiate(tSequence, Vector3.zero, Quaternion.identity);
            AddSequence(firstSequence);
        }
        // When the newest sequence can take no more formations, another is created from the
        // template. At capacity none is made, and the formation goes to the last existing
        // sequence.
        if (sequences[sequenceCount - 1].IsFull() && sequenceCount < maxSequences)
        { // add a sequence if no sequences, or current one is full
            Sequence nextSequence = (Sequence)UnityEngine.Object.Instantiate(tSequence, Vector3.zero, Quaternion.identity);
            AddSequence(nextSequence);
        }

        sequences[sequenceCount - 1].AddFormation();
        // Returns false on every path.
        return false;
    }

    public virtual void Main() //  ()-void called once
    {
    }

}
