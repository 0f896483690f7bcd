/*
 * Extension methods that keep a player's score in Photon custom properties under "Score". The
 * score reads as 0 when the property is missing or is not an int.
 */
using System.Collections;
using UnityEngine;
using Photon.Realtime;
using ExitGames.Client;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;


public static class Playerproperiesextensions
    
{
    const string scorekey = "Score";

    public static int getscore(this Player player)
    {
        object score = player.CustomProperties[scorekey];
        
        if (score is int) return (int)score;
        
        return 0;
    }

    /// <summary>
    /// Shared and cleared after each use, so each call sends only the score key.
    /// </summary>
    static readonly Hashtable propstoset = new Hashtable();

    public static void addscore(this Player player, int value)
    {
        // The new total is built from the value this client currently sees, plus the increment.
        propstoset[scorekey] = player.getscore() + value;

        player.SetCustomProperties(propstoset);

        propstoset.Clear();
    }
}
