/*
 * Serializable containers of float scores; ValueSaved and ValueRanker have the same shape, a list
 * of inforRank.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class inforRank
{
    public float score;

    public inforRank(float score)
    {
        this.score = score;
    }
}
[System.Serializable]
public class ValueSaved
{
    public List<inforRank> listRank;
}
[System.Serializable]
public class ValueRanker
{
    public List<inforRank> listRank;
}
