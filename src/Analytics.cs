/*
 * Static helpers that send Unity Analytics custom events for coin gains and spending,
 * first-session funnel steps, match start and end, and league changes. Each one builds a parameter
 * dictionary and calls AnalyticsEvent.Custom. The first-session methods all go through Funnel,
 * which sends the step name under one fixed event name. Every method returns true whatever is
 * sent, and several also write a Debug.Log line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class Analytics { 

    /// <summary>
    /// The parameter key is chosen from item_ID: "CoinsGainMatch" logs coins as a match reward and
    /// "CoinsBougth" logs them as coins bought in the shop. Any other ID sends nothing but still
    /// returns true.
    /// </summary>
    public static bool Soft_currency(string item_ID, int coins)
    {
        string currency_ID = "soft_currency";

        switch (item_ID)
        {
            case "CoinsGainMatch":
                AnalyticsEvent.Custom(currency_ID,
                                        new Dictionary<string, object>
                                        {
                                        { "match reward", coins }
                                        });
                break;
            case "CoinsBougth":
                AnalyticsEvent.Custom(currency_ID,
                                        new Dictionary<string, object>
                                        {
                                        { "coins bought in shop", coins }
                                        });
                break;
        }


        return true;
    }
 
    /// <summary>
    /// Only "CoinsSpentSkin" sends an event, carrying both the skin name and the coin amount under
    /// the same soft_currency event name as the two-argument form.
    /// </summary>
    public static bool Soft_currency(string item_ID, int coins, string skin)
    {
        string currency_ID = "soft_currency";

        switch (item_ID)
        {
            case "CoinsSpentSkin":
                AnalyticsEvent.Custom(currency_ID,
            
                	new Dictionary<string, object>
                	{
                    	{ "bought skin", skin },
                    	{ "coins spent", coins }
                	});
                break;
        }
        return true;
    }

    /// <summary>
    /// Every funnel step goes out as one "Funnel" event whose "step" parameter holds event_ID, so
    /// steps differ by that value, not by event name.
    /// </summary>
    public static bool Funnel(string event_ID)
    {
        string funnel_ID = "Funnel";

        AnalyticsEvent.Custom(funnel_ID,

            new Dictionary<string, object>
            {
            { "step", event_ID }
        });
        return true;
    }

    /// <summary>
    /// Each First.../Goto... wrapper only fixes the step string and adds a log line. Nothing here
    /// records whether a step was already sent, so callers decide when it counts as first.
    /// </summary>
    public static bool FirstTimeLoaded()
    {   
        Funnel("app_start");
        Debug.Log("First load");

        return true;
    }

    public static bool FirstTimePressedPlay()
    {
        Funnel("press_play");
        Debug.Log("First matchmaking");

        return true;
    }

    public static bool FirstMatchStarted()
    {
        Funnel("first_match_start");
        Debug.Log("First match started");

        return true;
    }

    public static bool FirstMatchEnded()
    {
        Funnel("first_match_end");
        Debug.Log("First match ended");

        return true;
    }
  
    public static bool GotoLobby()
    {
        Funnel("goto_lobby");
        Debug.Log("Goes to lobby in first session");

        return true;
    }

    public static bool GotoRestart()
    {
        Funnel("goto_restart");
        Debug.Log("Restarted match in first session");

        return true;
    }
    
    /// <summary>
    /// For example, counter 3 and source "lobby" log "Started match #3 from lobby".
    /// </summary>
    public static bool MatchStart(int counter, int leagueindex, string leaguename, string source) {

        string matchStart_event_ID = "match_start";

        AnalyticsEvent.Custom(matchStart_event_ID,

            new Dictionary<string, object>
            {
            { "count", counter },
            { "leagueIndex", leagueindex },
            { "leagueName", leaguename },
            { "source", source },
        });

        Debug.Log("Started match #" + counter + " from " + source);
        return true;
    }

    /// <summary>
    /// The seconds value is sent under the key "time", and the float roadscrossed is sent unchanged
    /// under "roads".
    /// </summary>
    public static bool MatchEnd(int place, int seconds, float roadscrossed)
    {
        string matchEnd_event_ID = "match_end";

        AnalyticsEvent.Custom(matchEnd_event_ID,

            new Dictionary<string, object>
            {
            { "place", place },
            { "time", seconds },
            { "roads", roadscrossed }
        });

        Debug.Log("Match ended at #"+place+" in "+seconds+" seconds. "+roadscrossed+" roads crossed");
        return true;
    }

    /// <summary>
    /// The sign value is sent as "diff" and printed raw, so -1 logs "League changed -1. Now in ...
    /// league".
    /// </summary>
    public static bool LeagueChange(int leagueindex, string leaguename , int sign)
    {
        string leaguechange_event_ID = "league_change";

        AnalyticsEvent.Custom(leaguechange_event_ID,

            new Dictionary<string, object>
            {
            { "leagueIndex", leagueindex },
            { "leagueName", leaguename },
            {"diff", sign }
        });

        Debug.Log("League changed "+sign+". Now in "+leaguename+" league");
        return true;
    }
}
