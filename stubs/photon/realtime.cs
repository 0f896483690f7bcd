// Stands in for Photon Realtime: Player, Room, RoomOptions, TypedLobby, AppSettings.
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    public class Player
    {
        public string NickName;
        public int ActorNumber { get; internal set; }
        public Hashtable CustomProperties { get; internal set; } = new Hashtable();

        internal Player(int actor, string nick) { ActorNumber = actor; NickName = nick; }

        // Merges the given keys into this player's properties (a null value removes the key).
        // Single client: the stand-in server's echo is this same cache, updated at once.
        public bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null)
        {
            // No OnPlayerPropertiesUpdate callback is raised here, unlike Photon, which raises it
            // once the change is applied.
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
        public bool IsOpen = true;
    }

    public class TypedLobby
    {
        public static readonly TypedLobby Default = new TypedLobby();
    }

    public class Room
    {
        public string Name { get; internal set; }
        public bool IsOpen = true;
        public int MaxPlayers;                         // 0: no limit
        public bool IsOffline { get; internal set; }
        public int MasterClientId { get; internal set; }
        internal int lastactor;
        public readonly Dictionary<int, Player> Players = new Dictionary<int, Player>();
        public int PlayerCount { get { return Players.Count; } }

        internal Room(string name, RoomOptions options, bool offline)
        {
            Name = name;
            IsOffline = offline;
            if (options != null) { MaxPlayers = options.MaxPlayers; IsOpen = options.IsOpen; }
        }

        internal bool hasspace() { return MaxPlayers == 0 || PlayerCount < MaxPlayers; }
    }

    public class AppSettings
    {
        public string AppIdChat;
        public string AppVersion;
        public string FixedRegion;
        public string Server;
        public int Port;
        public ConnectionProtocol Protocol;
        public bool EnableProtocolFallback;
        public DebugLevel NetworkLogging;

        public bool IsBestRegion { get { return string.IsNullOrEmpty(FixedRegion); } }
        public bool IsDefaultNameServer { get { return string.IsNullOrEmpty(Server); } }
    }
}
