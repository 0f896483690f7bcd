// Stands in for Photon PUN 2 (Photon.Pun): PhotonNetwork, PhotonView, MonoBehaviourPun(Callbacks), RPCs, in-process and single-client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Photon.Realtime;

namespace Photon.Pun
{
    public enum RpcTarget { All = 0, AllBuffered = 3, AllViaServer = 5 }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute { }

    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    public class PhotonStream
    {
        readonly List<object> data;
        int next;
        public PhotonStream(bool write, object[] incoming) { IsWriting = write; data = new List<object>(incoming ?? new object[0]); }
        public bool IsWriting { get; private set; }
        public void SendNext(object obj) { if (IsWriting) data.Add(obj); else PhotonNetwork.error("PhotonStream.SendNext() on a reading stream."); }
        public object ReceiveNext() { if (IsWriting) { PhotonNetwork.error("PhotonStream.ReceiveNext() on a writing stream."); return null; } return next < data.Count ? data[next++] : null; }
    }

    /// <summary>
    /// Carries nothing in this stub, unlike PUN's, which holds the sender and the send time.
    /// </summary>
    public struct PhotonMessageInfo { }

    public class ServerSettings
    {
        public AppSettings AppSettings;

        // PhotonServerSettings.txt beside the program: key=value lines; missing file or keys keep the defaults.
        internal static ServerSettings load()
        {
            var a = new AppSettings();
            string path = Path.Combine(AppContext.BaseDirectory, "PhotonServerSettings.txt");
            if (File.Exists(path))
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    int eq = line.IndexOf('=');
                    if (eq < 0 || line.StartsWith("#")) continue;
                    string v = line.Substring(eq + 1).Trim();
                    switch (line.Substring(0, eq).Trim())
                    {
                        case "AppIdChat": a.AppIdChat = v; break;
                        case "AppVersion": a.AppVersion = v; break;
                        case "FixedRegion": a.FixedRegion = v; break;
                        case "Server": a.Server = v; break;
                        case "Port": int.TryParse(v, out a.Port); break;
                        case "Protocol": Enum.TryParse(v, true, out a.Protocol); break;
                        case "EnableProtocolFallback": bool.TryParse(v, out a.EnableProtocolFallback); break;
                        case "NetworkLogging": Enum.TryParse(v, true, out a.NetworkLogging); break;
                    }
                }
            return new ServerSettings { AppSettings = a };
        }
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    // PUN's callback targets: every active one in the scene gets each callback.
    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnPlayerLeftRoom(Player otherPlayer) { }
    }

    public class PhotonView : MonoBehaviour
    {
        internal int owneractor;   // 0: a scene object, controlled by the room's master client

        public int OwnerActorNr { get { return owneractor; } }
        public bool IsMine { get { return PhotonNetwork.OfflineMode || (owneractor == 0 ? PhotonNetwork.IsMasterClient : owneractor == PhotonNetwork.LocalPlayer.ActorNumber); } }
        public Player Owner
        {
            get
            {
                Room r = PhotonNetwork.CurrentRoom;
                Player p = null;
                if (r != null) r.Players.TryGetValue(owneractor != 0 ? owneractor : r.MasterClientId, out p);
                return p;
            }
        }

        // All and AllBuffered run here at once. AllViaServer goes to the stand-in server and runs
        // when it comes back, at the start of the next frame, in send order (at once when offline:
        // there is no server). Buffering only matters to players who join later; none do.
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (!PhotonNetwork.InRoom)
            {
                PhotonNetwork.error("RPC \"" + methodName + "\" not sent: RPCs can only be sent in rooms (or in offline mode inside an offline room).");
                return;
            }
            object[] args = parameters ?? new object[0];
            if (target == RpcTarget.AllViaServer && !PhotonNetwork.OfflineMode)
            {
                object[] sent = args.Select(a => a is Array x ? x.Clone() : a).ToArray();   // serialized: the receiver gets copies
                PhotonNetwork.later(() => { if (this != null && PhotonNetwork.InRoom) execute(methodName, sent); });
            }
            else execute(methodName, args);
        }

        // Runs the [PunRPC] method of that name (any access) on each MonoBehaviour of this GameObject.
        void execute(string name, object[] args)
        {
            bool named = false, ran = false;
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                if (mb == null) continue;
                MethodInfo hit = null;
                for (Type t = mb.GetType(); t != null && hit == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || !m.IsDefined(typeof(PunRPC), true)) continue;
                        named = true;
                        if (fits(m.GetParameters(), args)) { hit = m; break; }
                    }
                if (hit == null) continue;
                ran = true;
                try { hit.Invoke(mb, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            if (!named) PhotonNetwork.error("RPC method \"" + name + "\" not found on object \"" + gameObject.name + "\": no [PunRPC] method of that name on its MonoBehaviours.");
            else if (!ran) PhotonNetwork.error("RPC method \"" + name + "\" on \"" + gameObject.name + "\" has no overload that takes (" + string.Join(", ", args.Select(a => a == null ? "null" : a.GetType().Name)) + ").");
        }

        // Whether the arguments as sent match the method's parameters (the game's RPCs take no PhotonMessageInfo).
        static bool fits(ParameterInfo[] ps, object[] args)
        {
            if (args.Length != ps.Length) return false;
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                if (args[i] == null ? pt.IsValueType : !pt.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }
    }

    public static class PhotonNetwork
    {
        enum state { disconnected, connecting, onmaster, joining, inroom }

        static state now;
        static bool offline;
        static Room room;
        static int gen;                                        // bumped on disconnect/reset: stale "later" callbacks are dropped
        static readonly List<Room> serverrooms = new List<Room>();   // the stand-in server's rooms (a room goes when its last player leaves)
        static readonly List<GameObject> spawned = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static ServerSettings settings;
        static Player local = new Player(-1, "");

        static PhotonNetwork() { Stubs.Engine.onreset += reset; }

        static void reset()
        {
            gen++;
            now = state.disconnected;
            offline = false;
            room = null;
            serverrooms.Clear();
            spawned.Clear();
            prefabs.Clear();
            settings = null;
            local = new Player(-1, "");
        }

        internal static void error(string message) { UnityEngine.Debug.LogError("[PUN] " + message); }

        internal static void later(Action a)
        {
            int g = gen;
            Stubs.Engine.later(() => { if (g == gen) a(); });
        }

        static void callback(Action<MonoBehaviourPunCallbacks> a)
        {
            foreach (MonoBehaviourPunCallbacks c in UnityEngine.Object.FindObjectsOfType<MonoBehaviourPunCallbacks>())
                if (c != null && c.enabled) a(c);   // PUN targets enabled components only
        }

        public static ServerSettings PhotonServerSettings { get { return settings ?? (settings = ServerSettings.load()); } }
        public static string NickName { get { return local.NickName; } set { local.NickName = value; } }
        public static Player LocalPlayer { get { return local; } }
        public static Room CurrentRoom { get { return room; } }
        public static bool InRoom { get { return now == state.inroom; } }
        public static bool IsMasterClient { get { return offline || (room != null && room.MasterClientId == local.ActorNumber); } }
        public static int ServerTimestamp { get { return (int)(Stubs.Engine.time * 1000); } }
        public static Player[] PlayerList { get { return room == null ? new Player[0] : room.Players.Values.OrderBy(p => p.ActorNumber).ToArray(); } }

        public static bool OfflineMode
        {
            get { return offline; }
            set
            {
                if (value == offline) return;
                if (value && now != state.disconnected) { error("Can't start OFFLINE mode while connected."); return; }
                gen++;
                if (value)
                {
                    offline = true;
                    now = state.onmaster;
                    callback(c => c.OnConnectedToMaster());
                }
                else { leave(); offline = false; now = state.disconnected; }
            }
        }

        public static bool ConnectUsingSettings()
        {
            if (offline) { error("ConnectUsingSettings() leaves offline mode."); OfflineMode = false; }
            if (now != state.disconnected) { error("ConnectUsingSettings() failed: only possible while disconnected."); return false; }
            now = state.connecting;
            later(() => { now = state.onmaster; callback(c => c.OnConnectedToMaster()); });
            return true;
        }

        static bool onmaster(string op)
        {
            if (now == state.onmaster) return true;
            error(op + "() failed: the client is not on the master server (wait for OnConnectedToMaster), state " + now + ".");
            return false;
        }

        public static bool JoinRandomRoom()
        {
            if (!onmaster("JoinRandomRoom")) return false;
            if (offline) { join(new Room("offline room", null, true)); return true; }
            now = state.joining;
            later(() =>
            {
                Room r = serverrooms.FirstOrDefault(x => x.IsOpen && x.hasspace());
                if (r != null) { join(r); return; }
                now = state.onmaster;
                callback(c => c.OnJoinRandomFailed(32760, "No match found"));
            });
            return true;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null, TypedLobby typedLobby = null, string[] expectedUsers = null)
        {
            if (!onmaster("CreateRoom")) return false;
            if (offline) { join(new Room(roomName ?? "offline room", roomOptions, true)); return true; }
            now = state.joining;
            later(() =>
            {
                // A taken name only logs an error and returns to the master state here, where PUN
                // calls OnCreateRoomFailed.
                if (roomName != null && serverrooms.Any(x => x.Name == roomName)) { now = state.onmaster; error("CreateRoom failed: a room named \"" + roomName + "\" exists."); return; }
                join(new Room(roomName ?? Guid.NewGuid().ToString(), roomOptions, false));
            });
            return true;
        }

        public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers = null)
        {
            if (string.IsNullOrEmpty(roomName)) { error("JoinOrCreateRoom() needs a room name."); return false; }
            if (!onmaster("JoinOrCreateRoom")) return false;
            if (offline) { join(new Room(roomName, roomOptions, true)); return true; }
            now = state.joining;
            later(() =>
            {
                // A closed or full room likewise only logs an error here, where PUN calls
                // OnJoinRoomFailed.
                Room r = serverrooms.FirstOrDefault(x => x.Name == roomName);
                if (r == null) join(new Room(roomName, roomOptions, false));
                else if (r.IsOpen && r.hasspace()) join(r);
                else { now = state.onmaster; error("JoinOrCreateRoom failed: room \"" + roomName + "\" is closed or full."); }
            });
            return true;
        }

        // This client enters the room with the next actor number; a new room makes it the master.
        static void join(Room r)
        {
            local.ActorNumber = ++r.lastactor;
            if (r.PlayerCount == 0) r.MasterClientId = local.ActorNumber;
            r.Players[local.ActorNumber] = local;
            if (!r.IsOffline && !serverrooms.Contains(r)) serverrooms.Add(r);
            room = r;
            now = state.inroom;
            callback(c => c.OnJoinedRoom());
        }

        // Leaving a room destroys the objects this client instantiated over the network, as PUN does.
        static void leave()
        {
            if (room == null) return;
            room.Players.Remove(local.ActorNumber);
            if (room.PlayerCount == 0) serverrooms.Remove(room);
            room = null;
            local.ActorNumber = -1;
            foreach (GameObject go in spawned) if (go != null) UnityEngine.Object.Destroy(go);
            spawned.Clear();
        }

        static void own(Transform t)
        {
            foreach (PhotonView v in t.GetComponents<PhotonView>()) v.owneractor = local.ActorNumber;
            for (int i = 0; i < t.childCount; i++) own(t.GetChild(i));
        }

        public static void Disconnect()
        {
            // No OnDisconnected callback follows here, unlike PUN, which raises it once the client
            // is disconnected.
            gen++;
            leave();
            offline = false;
            now = state.disconnected;
        }

        /// <summary>
        /// group and data are ignored here, while PUN hands data to the new PhotonView as
        /// InstantiationData and uses group as its interest group.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            if (room == null) { error("Failed to Instantiate prefab \"" + prefabName + "\": the client must be in a room."); return null; }
            GameObject prefab;
            // Prefabs come from the registered table, not loaded from a Resources folder as PUN
            // does.
            if (prefabName == null || !prefabs.TryGetValue(prefabName, out prefab) || prefab == null) { error("Failed to Instantiate prefab \"" + prefabName + "\": no prefab registered under that name."); return null; }
            // As PUN's pool: the copy is made inactive, placed and owned, then activated (Awake sees its owner).
            bool was = prefab.activeSelf;
            prefab.SetActive(false);
            GameObject go = UnityEngine.Object.Instantiate(prefab);
            prefab.SetActive(was);
            go.transform.position = position;
            // Only the turn about z is kept here, while PUN places the copy with the full
            // rotation.
            go.transform.eulerAngles = new Vector3(0, 0, (float)(2 * Math.Atan2(rotation.z, rotation.w) * 180 / Math.PI));   // 2D: the z turn
            own(go.transform);
            go.SetActive(was);
            spawned.Add(go);
            return go;
        }
    }
}
