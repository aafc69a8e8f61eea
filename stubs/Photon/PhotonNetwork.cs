// Stands in for PUN's PhotonNetwork: a loopback server in this process (one local client, ID 1); callbacks go to every MonoBehaviour on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class PhotonNetwork
{
    public const int MAX_VIEW_IDS = 1000;
    /// <summary>
    /// This stub's local player keeps ID 1 always, outside rooms and in every room it joins; PUN
    /// gives -1 until the server assigns an actor number on joining.
    /// </summary>
    static readonly PhotonPlayer local = new PhotonPlayer(true, 1, "");
    static ClientState state = ClientState.PeerCreated;
    static bool inLobby;
    static Room current;
    static readonly List<Room> rooms = new List<Room>();
    static readonly List<GameObject> instantiated = new List<GameObject>();
    static int lastViewSub, lastSceneViewSub;
    static readonly Queue<Action> pending = new Queue<Action>();
    static PhotonHandler handler;

    public static bool autoJoinLobby = false;
    public static TypedLobby lobby { get; set; } = TypedLobby.Default;
    public static PhotonPlayer player => local;
    public static string playerName { get { return local.name; } set { local.name = value; } }
    public static Room room => current;
    public static bool inRoom => current != null;
    public static bool insideLobby => inLobby;
    public static ClientState connectionStateDetailed => state;
    public static bool connected => state != ClientState.Uninitialized && state != ClientState.PeerCreated && state != ClientState.ConnectingToMasterserver
        && state != ClientState.Disconnecting && state != ClientState.Disconnected;
    public static bool connectedAndReady => state == ClientState.ConnectedToMaster || state == ClientState.JoinedLobby || state == ClientState.Joined;
    public static bool isMasterClient => current != null && current.masterClientId == local.ID;
    public static PhotonPlayer masterClient => current == null ? null : PhotonPlayer.Find(current.masterClientId);
    public static PhotonPlayer[] playerList => current == null ? new[] { local } : current.players.ToArray();
    static bool onMaster => current == null && (state == ClientState.ConnectedToMaster || state == ClientState.JoinedLobby);

    // ---- connection ----
    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
    {
        if (state != ClientState.PeerCreated && state != ClientState.Disconnected && state != ClientState.Uninitialized)
        {
            Debug.LogWarning("ConnectToRegion() failed. Can only connect while in state 'Disconnected'. Current state: " + state);
            return false;
        }
        state = ClientState.ConnectingToMasterserver;
        // This stub never reaches a server: the next frame either fails, when PHOTON_OFFLINE is 1,
        // or counts as connected, ignoring region and gameVersion, unlike PUN.
        Later(() =>
        {
            if (state != ClientState.ConnectingToMasterserver) return;
            if (Environment.GetEnvironmentVariable("PHOTON_OFFLINE") == "1")
            {
                state = ClientState.Disconnected;
                Send("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
                Send("OnDisconnectedFromPhoton");
                return;
            }
            ReachedMaster();
        });
        return true;
    }

    static void ReachedMaster()
    {
        state = ClientState.ConnectedToMaster;
        if (autoJoinLobby) EnterLobby();
        else Send("OnConnectedToMaster");
    }

    public static void Disconnect()
    {
        if (state == ClientState.PeerCreated || state == ClientState.Disconnected || state == ClientState.Disconnecting || state == ClientState.Uninitialized) return;
        state = ClientState.Disconnecting;
        Later(() =>
        {
            if (current != null) LeaveCurrentRoom();
            bool wasInLobby = inLobby;
            inLobby = false;
            state = ClientState.Disconnected;
            if (wasInLobby) Send("OnLeftLobby");
            Send("OnDisconnectedFromPhoton");
        });
    }

    // ---- lobbies ----
    public static bool JoinLobby(TypedLobby typedLobby)
    {
        if (!onMaster) return false;
        lobby = typedLobby ?? TypedLobby.Default;
        Later(() => { if (onMaster) EnterLobby(); });
        return true;
    }

    static void EnterLobby()
    {
        inLobby = true;
        state = ClientState.JoinedLobby;
        Send("OnJoinedLobby");
        Send("OnReceivedRoomListUpdate");
    }

    public static bool LeaveLobby()
    {
        if (!onMaster) return false;
        Later(() =>
        {
            if (!inLobby || current != null) return;
            inLobby = false;
            state = ClientState.ConnectedToMaster;
            Send("OnLeftLobby");
        });
        return true;
    }

    /// The visible rooms of the lobby the client is in (empty outside a lobby), in the order they were made.
    public static RoomInfo[] GetRoomList()
    {
        if (!inLobby) return new RoomInfo[0];
        return rooms.Where(r => r.visible && lobby.Same(r.lobbyOfRoom)).ToArray<RoomInfo>();
    }

    // ---- rooms ----
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!onMaster) { Debug.LogError("CreateRoom failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster."); return false; }
        TypedLobby l = typedLobby ?? (inLobby ? lobby : TypedLobby.Default);
        RoomOptions o = roomOptions ?? new RoomOptions();
        string name = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName;
        state = ClientState.Joining;
        Later(() =>
        {
            if (state != ClientState.Joining) return;
            if (FindRoom(name) != null) { Failed("OnPhotonCreateRoomFailed", 32766, "A game with the specified id already exists."); return; }
            var r = new Room { name = name, maxPlayers = o.maxPlayers, open = o.isOpen, visible = o.isVisible, lobbyOfRoom = l };
            rooms.Add(r);
            Enter(r);
            Send("OnCreatedRoom");
            Send("OnJoinedRoom");
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!onMaster) { Debug.LogError("JoinRoom failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster."); return false; }
        if (string.IsNullOrEmpty(roomName)) { Debug.LogError("JoinRoom failed. A roomname is required. If you don't know one, how will you join?"); return false; }
        state = ClientState.Joining;
        Later(() =>
        {
            if (state != ClientState.Joining) return;
            Room r = FindRoom(roomName);
            if (r == null) Failed("OnPhotonJoinRoomFailed", 32758, "Game does not exist");
            else if (!r.open) Failed("OnPhotonJoinRoomFailed", 32764, "Game closed");
            else if (Full(r)) Failed("OnPhotonJoinRoomFailed", 32765, "Game full");
            else { Enter(r); Send("OnJoinedRoom"); }
        });
        return true;
    }

    /// Joins the oldest open, visible, not full room of the lobby the client is in (else the default lobby).
    public static bool JoinRandomRoom()
    {
        if (!onMaster) { Debug.LogError("JoinRandomRoom failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster."); return false; }
        TypedLobby l = inLobby ? lobby : TypedLobby.Default;
        state = ClientState.Joining;
        Later(() =>
        {
            if (state != ClientState.Joining) return;
            Room r = rooms.FirstOrDefault(x => x.visible && x.open && !Full(x) && l.Same(x.lobbyOfRoom));
            if (r == null) Failed("OnPhotonRandomJoinFailed", 32760, "No match found");
            else { Enter(r); Send("OnJoinedRoom"); }
        });
        return true;
    }

    public static bool LeaveRoom()
    {
        if (current == null) { Debug.LogWarning("PhotonNetwork.LeaveRoom() failed: not in a room"); return false; }
        state = ClientState.Leaving;
        Later(() =>
        {
            if (current == null || state != ClientState.Leaving) return;
            LeaveCurrentRoom();
            state = ClientState.ConnectedToMaster;
            Send("OnLeftRoom");
            ReachedMaster();
        });
        return true;
    }

    static Room FindRoom(string name) => rooms.FirstOrDefault(r => r.name == name);
    static bool Full(Room r) => r.maxPlayers > 0 && r.playerCount >= r.maxPlayers;

    static void Failed(string callback, short code, string message)
    {
        state = inLobby ? ClientState.JoinedLobby : ClientState.ConnectedToMaster;
        Send(callback, new object[] { code, message });
    }

    static void Enter(Room r)
    {
        r.players.Add(local);
        if (r.players.Count == 1) r.masterClientId = local.ID;
        current = r;
        inLobby = false;
        lastViewSub = lastSceneViewSub = 0;
        state = ClientState.Joined;
    }

    /// PUN's clean-up: the network-instantiated objects go, the room goes when it is empty.
    static void LeaveCurrentRoom()
    {
        foreach (var go in instantiated) if (go != null) Object.Destroy(go);
        instantiated.Clear();
        current.players.Remove(local);
        if (current.players.Count == 0) rooms.Remove(current);
        else if (current.masterClientId == local.ID) current.masterClientId = current.players.Min(p => p.ID);
        current = null;
    }

    // ---- objects ----
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group) => Instantiate(prefabName, position, rotation, group, null);
    /// <summary>
    /// This stub ignores group; in PUN it is the interest group of the instantiate event.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        if (current == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room. Current connectionStateDetailed: " + state); return null; }
        return Spawn(prefabName, position, rotation, data, local.ID * MAX_VIEW_IDS, ref lastViewSub);
    }

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        if (current == null) { Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client should be in a room. Current connectionStateDetailed: " + state); return null; }
        if (!isMasterClient) { Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not the MasterClient in this room."); return null; }
        return Spawn(prefabName, position, rotation, data, 0, ref lastSceneViewSub);
    }

    /// As PUN: the prefab's views get the new IDs before it is cloned (so Awake sees them), then OnPhotonInstantiate goes to the new object.
    static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, object[] data, int idOffset, ref int lastSub)
    {
        var prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null) { Debug.LogError("PhotonNetwork error: Could not Instantiate the prefab [" + prefabName + "]. Please verify you have this gameobject in a Resources folder."); return null; }
        PhotonView[] views = prefab.GetComponentsInChildren<PhotonView>(true);
        if (views.Length == 0) views = new[] { prefab.GetComponent<PhotonView>() }; // the prefab carries its engine parts, as in the scene
        foreach (var v in views)
        {
            do lastSub++; while (PhotonView.Find(idOffset + lastSub) != null); // as PUN: an ID in use (e.g. a scene's view) is skipped
            v.viewID = idOffset + lastSub;
            v.instantiationData = data;
        }
        var go = (GameObject)Object.Instantiate(prefab, position, rotation);
        foreach (var v in views) { v.viewID = 0; v.instantiationData = null; }
        instantiated.Add(go);
        var info = new object[] { new PhotonMessageInfo(local, Time.time, go.GetComponent<PhotonView>()) };
        foreach (var mb in go.GetComponents<MonoBehaviour>()) Call(mb, "OnPhotonInstantiate", info);
        return go;
    }

    public static void Destroy(GameObject targetGo)
    {
        if (targetGo == null) { Debug.LogError("Failed to 'network-remove' GameObject because it's null."); return; }
        PhotonView[] views = targetGo.GetComponentsInChildren<PhotonView>(true);
        if (views.Length == 0) { Debug.LogError("Failed to 'network-remove' GameObject because has no PhotonView components: " + targetGo); return; }
        if (!views[0].isMine) { Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor masterClient taking over for owner who left: " + views[0]); return; }
        if (!instantiated.Remove(targetGo)) { Debug.LogError("Failed to 'network-remove' GameObject because it is missing a valid InstantiationId on view: " + views[0] + ". Not Destroying GameObject or PhotonViews!"); return; }
        Object.Destroy(targetGo);
    }

    // ---- stand-in API for tests (not PUN): other clients ----
    /// Another client joins the room the local player is in (OnPhotonPlayerConnected).
    public static void AddRemotePlayer(int id, string name)
    {
        Later(() =>
        {
            if (current == null || PhotonPlayer.Find(id) != null) return;
            var p = new PhotonPlayer(false, id, name);
            current.players.Add(p);
            Send("OnPhotonPlayerConnected", p);
        });
    }

    /// A client leaves the room (OnPhotonPlayerDisconnected); when it was the master, the lowest ID left takes over (OnMasterClientSwitched).
    public static void RemoveRemotePlayer(int id)
    {
        Later(() =>
        {
            PhotonPlayer p = current == null ? null : PhotonPlayer.Find(id);
            if (p == null || p.isLocal) return;
            current.players.Remove(p);
            bool wasMaster = current.masterClientId == id;
            if (wasMaster) current.masterClientId = current.players.Min(x => x.ID);
            Send("OnPhotonPlayerDisconnected", p);
            if (wasMaster) Send("OnMasterClientSwitched", masterClient);
        });
    }

    /// Other clients open a room: players IDs 2, 3, ... (2 is its master); the lobby's clients get OnReceivedRoomListUpdate.
    public static void AddRemoteRoom(string roomName, TypedLobby typedLobby, int players, byte maxPlayers, bool visible = true)
    {
        Later(() =>
        {
            var r = new Room { name = roomName, maxPlayers = maxPlayers, visible = visible, lobbyOfRoom = typedLobby ?? TypedLobby.Default, masterClientId = 2 };
            for (int i = 0; i < Math.Max(1, players); i++) r.players.Add(new PhotonPlayer(false, 2 + i, "Player" + (2 + i)));
            rooms.Add(r);
            if (inLobby && lobby.Same(r.lobbyOfRoom)) Send("OnReceivedRoomListUpdate");
        });
    }

    /// Forgets every room, the connection and pending callbacks (between tests).
    public static void Reset()
    {
        state = ClientState.PeerCreated;
        inLobby = false;
        current = null;
        rooms.Clear();
        instantiated.Clear();
        pending.Clear();
        lastViewSub = lastSceneViewSub = 0;
        lobby = TypedLobby.Default;
        autoJoinLobby = false;
        local.name = "";
    }

    // ---- callbacks: PUN sends them from its own update, to every MonoBehaviour, by method name ----
    static void Later(Action a)
    {
        pending.Enqueue(a);
        if (handler == null)
        {
            var go = new GameObject("PhotonMono");
            Object.DontDestroyOnLoad(go);
            handler = go.AddComponent<PhotonHandler>();
        }
    }

    internal static void Dispatch()
    {
        for (int n = pending.Count; n > 0 && pending.Count > 0; n--) pending.Dequeue()();
    }

    static void Send(string method) => SendAll(method, new object[0]);
    static void Send(string method, object arg) => SendAll(method, new[] { arg });

    static void SendAll(string method, object[] args)
    {
        foreach (MonoBehaviour mb in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            if (mb != null) Call(mb, method, args);
    }

    /// Calls the method of that name with the argument, or without it when it takes none (as Unity's SendMessage).
    static void Call(MonoBehaviour mb, string method, object[] args)
    {
        for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != method) continue;
                var ps = m.GetParameters();
                object[] call = ps.Length == 0 ? null
                    : ps.Length == 1 && args.Length == 1 && (args[0] == null || ps[0].ParameterType.IsInstanceOfType(args[0])) ? args : null;
                if (ps.Length > 0 && call == null) continue;
                try { m.Invoke(mb, call); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); } // logged, the others still get it (as Unity)
                return;
            }
    }
}

/// PUN's hidden "PhotonMono" object: delivers the loopback server's answers on the next frame.
internal sealed class PhotonHandler : MonoBehaviour
{
    void Update() => PhotonNetwork.Dispatch();
}
