using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's profile, read from and written to PlayerPrefs on each access.
/// </summary>
public class Player
{
    public static readonly Player Instance = new Player();

    public string Name { get { return PlayerPrefs.GetString("Name", "Player"); } set { PlayerPrefs.SetString("Name", value); } }
    public int Silver { get { return PlayerPrefs.GetInt("Silver", 150); } set { PlayerPrefs.SetInt("Silver", value); } }
    public int Score { get { return PlayerPrefs.GetInt("Score", 0); } set { PlayerPrefs.SetInt("Score", value); } }
    public int League { get { return PlayerPrefs.GetInt("League", 0); } set { PlayerPrefs.SetInt("League", value); } }
    public int MatchesPlayed { get { return PlayerPrefs.GetInt("MatchesPlayed", 0); } set { PlayerPrefs.SetInt("MatchesPlayed", value); } }
    public int CurrentChicken { get { return PlayerPrefs.GetInt("CurrentChicken", 0); } set { PlayerPrefs.SetInt("CurrentChicken", value); } }
    // 1 until the event that clears it has been sent.
    public int FirstLoad { get { return PlayerPrefs.GetInt("FirstLoad", 1); } set { PlayerPrefs.SetInt("FirstLoad", value); } }
    public int FirstMatchEnded { get { return PlayerPrefs.GetInt("FirstMatchEnded", 1); } set { PlayerPrefs.SetInt("FirstMatchEnded", value); } }

    /// <summary>
    /// The IDs of the chickens owned; a new profile owns chicken 0. The getter makes a new list,
    /// so a change is kept only when the list is assigned back.
    /// </summary>
    public List<int> OwnedSkins
    {
        get { return PlayerPrefs.GetString("OwnedSkins", "0").Split(',').Where(s => s != "").Select(int.Parse).ToList(); }
        set { PlayerPrefs.SetString("OwnedSkins", string.Join(",", value)); }
    }
}
