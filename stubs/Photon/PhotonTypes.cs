// Stands in for PUN's plain types: PhotonPlayer, RoomInfo, Room, RoomOptions, TypedLobby, LobbyType, CloudRegionCode, DisconnectCause, ClientState, PhotonTargets.
using System.Collections.Generic;

public class PhotonPlayer
{
    public readonly int ID;
    public readonly bool isLocal;
    public string name;

    public PhotonPlayer(bool isLocal, int actorID, string name) { this.isLocal = isLocal; ID = actorID; this.name = name; }

    public bool isMasterClient => PhotonNetwork.room != null && PhotonNetwork.room.masterClientId == ID;

    public static PhotonPlayer Find(int ID)
    {
        if (PhotonNetwork.room == null) return ID == PhotonNetwork.player.ID ? PhotonNetwork.player : null;
        return PhotonNetwork.room.players.Find(p => p.ID == ID);
    }

    public override string ToString() => "#" + ID.ToString("00") + " '" + name + "'" + (isMasterClient ? "(master)" : "");
}

public class RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal TypedLobby lobbyOfRoom;
    internal int masterClientId;

    public string name { get; internal set; }
    public int playerCount => players.Count;
    public int maxPlayers { get; set; }
    public bool open { get; set; } = true;
    public bool visible { get; set; } = true;
    public override string ToString() => "Room: '" + name + "' " + (visible ? "visible" : "hidden") + "," + (open ? "open" : "closed") + " " + playerCount + "/" + maxPlayers + " players.";
}

public class Room : RoomInfo { }

public class RoomOptions
{
    public bool isVisible = true;
    public bool isOpen = true;
    public byte maxPlayers;
}

public enum LobbyType : byte { Default = 0, SqlLobby = 2, AsyncRandomLobby = 3 }

public class TypedLobby
{
    public string Name;
    public LobbyType Type;
    public static readonly TypedLobby Default = new TypedLobby();

    public TypedLobby() { Name = string.Empty; Type = LobbyType.Default; }
    public TypedLobby(string name, LobbyType type) { Name = name; Type = type; }

    internal bool Same(TypedLobby other) => other != null && (other.Name ?? "") == (Name ?? "") && other.Type == Type;
    public override string ToString() => "lobby '" + Name + "'[" + Type + "]";
}

public enum CloudRegionCode { eu = 0, us = 1, asia = 2, jp = 3, au = 5, usw = 6, sa = 7, cae = 8, kr = 9, @in = 10, none = 4 }

/// <summary>
/// Only four causes are listed; PUN's DisconnectCause has more, such as server timeouts and failed
/// authentication.
/// </summary>
public enum DisconnectCause { ExceptionOnConnect = 1023, Exception = 1026, DisconnectByServer = 2041, DisconnectByClientTimeout = 1040 }

/// <summary>
/// PUN's ClientState has further states, such as those for joining a lobby and connecting to the
/// game server, which this stub lacks.
/// </summary>
public enum ClientState { Uninitialized, PeerCreated, Authenticating, ConnectingToMasterserver, ConnectedToMaster, Joining, Joined, Leaving, JoinedLobby, Disconnecting, Disconnected }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }
