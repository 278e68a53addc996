/*
 * Holds four integer fields; its empty constructor leaves each at zero.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PathRecord
{
    public int BB;
    public int SEQ;
    public int SQUAD;
    public int FORM;
    public PathRecord()
    {
    }
}
