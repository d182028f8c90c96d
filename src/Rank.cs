/*
 * One rank: its name, its icon and the score needed to gain it.
 */
using UnityEngine;

[System.Serializable]
public class Rank
{
    public string Name;
    public Sprite Icon;
    public int ScoreToGain;
}
