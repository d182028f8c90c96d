using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's tuning values, its league and rank tables, and the flags of the match in play.
/// </summary>
public class Settings
{
    public static Settings Instance = new Settings();

    public float PlayerSpeed = 5f;
    public float BotSpeed = 4f;
    public int MatchMakedPlayers = 10;
    public float LogShowTime = 3f;
    public bool GodMode = false;
    public bool PlayerCollisionDisplay = false;

    // Boosters, in seconds and multipliers
    public int BoostersLifeTime = 8;
    public float PhoenixEffectTime = 10f;
    public float PhoenixHatchTime = 3f;
    public float TinyEffectTime = 5f;
    public float TinySpeedupMultiplier = 1.5f;
    public float TinyScaleMultiplier = 0.5f;
    public float SkinEffectTime = 8f;
    public bool SkinEffectInfinite = false;

    // Ascending: a score at or past ScoreToUpLeague moves to the next, below ScoreToDownLeague to the previous.
    public List<League> LeagueInfo = new List<League>
    {
        new League { Name = "Bronze", KValue = 1f, SValue = 0f, ScoreToUpLeague = 30, ScoreToDownLeague = 0 },
        new League { Name = "Silver", KValue = 1.2f, SValue = 5f, ScoreToUpLeague = 100, ScoreToDownLeague = 20 },
        new League { Name = "Gold", KValue = 1.5f, SValue = 10f, ScoreToUpLeague = 250, ScoreToDownLeague = 80 },
        new League { Name = "Diamond", KValue = 2f, SValue = 20f, ScoreToUpLeague = int.MaxValue, ScoreToDownLeague = 200 },
    };

    // Ascending ScoreToGain, in roads crossed with one chicken.
    public List<Rank> RankInfo = new List<Rank>
    {
        new Rank { Name = "Chick", ScoreToGain = 0 },
        new Rank { Name = "Runner", ScoreToGain = 10 },
        new Rank { Name = "Road Master", ScoreToGain = 30 },
    };

    // The match in play: e... are its states, b... its boosters.
    public bool eMatchmakingActive;
    public bool eGameoverActive;
    public bool eOneRoadCrossed;
    public bool bPhoenixActive;
    public bool bSecondLife;
    public bool bTinyActive;
    public bool bSkinActive;
    public float PlayerSpeedBoost = 1f;
    public int FirstSession = 1;
    public string thisSkinRank;
    public GameObject bSkinOriginal;
    public GameObject bCurrentSkin;
}
