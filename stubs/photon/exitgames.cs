// Stands in for ExitGames.Client.Photon (Photon's base library): Hashtable, DebugLevel, ConnectionProtocol.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    // Photon's Hashtable: a dictionary whose indexer reads null for a missing key.
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object v; return key != null && TryGetValue(key, out v) ? v : null; }
            set { base[key] = value; }
        }
    }

    public enum DebugLevel : byte { OFF = 0, ERROR = 1, WARNING = 2, INFO = 3, ALL = 5 }

    public enum ConnectionProtocol : byte { Udp = 0, Tcp = 1, WebSocket = 4, WebSocketSecure = 5 }
}
