/*
 * One league: its name and icon, its K and S values and its score thresholds.
 */
using UnityEngine;

[System.Serializable]
public class League
{
    public string Name;
    public Sprite Icon;
    public float KValue;
    public float SValue;
    public int ScoreToUpLeague;
    public int ScoreToDownLeague;
}
