// Stands in for Photon Realtime: Player, Room, RoomOptions, TypedLobby, AppSettings.
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    public class Player
    {


        // Merges the given keys into this player's properties (a null value removes the key).
        // Single client: the stand-in server's echo is this same cache, updated at once.
        public bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null)
        {
            if (propertiesToSet == null) return false;
            if (expectedValues != null)
                foreach (var e in expectedValues)
                    if (!Equals(CustomProperties[e.Key], e.Value)) return false;
            foreach (var p in propertiesToSet)
            {
                if (p.Value == null) CustomProperties.Remove(p.Key);
                else CustomProperties[p.Key] = p.Value;
            }
            return true;
        }
    }

    public class RoomOptions
    {
        public int MaxPlayers;                         // 0: no limit
    }

    public class TypedLobby
    {
    }

    public class Room
    {
        public int MaxPlayers;                         // 0: no limit

        internal Room(string name, RoomOptions options, bool offline)
        {
            Name = name;
            IsOffline = offline;
            if (options != null) { MaxPlayers = options.MaxPlayers; IsOpen = options.IsOpen; }
        }

    }

    public class AppSettings
    {

    }
}
