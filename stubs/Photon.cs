// Stand-in for the Photon PUN client and a game's server: not Photon, an in-process room server
// with only the members the game's scripts use. The host plays the other players through
// PhotonServer. Callbacks reach the scripts by name at the start of the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Photon
{
    public class PunBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
        public virtual void OnConnectedToPhoton() { }
        public virtual void OnDisconnectedFromPhoton() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
    }
}

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object v; return TryGetValue(key, out v) ? v : null; }
            set { base[key] = value; }
        }
    }
}

public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, OthersBuffered }

public class PhotonPlayer
{
    public string NickName;
    public PhotonPlayer(string nickName) { NickName = nickName; }
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsVisible = true;
    public int PlayerTtl;
}

public class RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    public string Name { get; internal set; }
    public byte MaxPlayers { get; internal set; }
    public bool IsOpen { get; internal set; } = true;
    internal bool IsVisible = true;
    public int PlayerCount { get { return players.Count; } }
}

public class Room : RoomInfo { }

/// <summary>
/// PhotonView derives from Component in this stub, not from MonoBehaviour as in PUN, so the engine
/// here never calls Awake, Start or Update on it and Broadcast skips it.
/// </summary>
public class PhotonView : Component
{
    // All runs here at once and is sent to the others; MasterClient runs here on the master, else
    // is sent; Others and OthersBuffered are sent.
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        bool here = target == PhotonTargets.All || target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient;
        if (here)
            Receive(methodName, parameters);
        if (target != PhotonTargets.MasterClient || !here)
            Debug.Log("RPC to " + target + ": " + methodName + " " + string.Join(" ", parameters.Select(Format)));
    }

    static string Format(object arg)
    {
        if (arg is bool)
            return (bool)arg ? "true" : "false";
        if (arg is Vector3)
            return arg.ToString().Replace(" ", "");
        string s = Convert.ToString(arg, CultureInfo.InvariantCulture);
        return s.Contains(' ') ? "\"" + s + "\"" : s;
    }

    // Runs a [PunRPC] method of this object's scripts.
    public void Receive(string methodName, object[] parameters)
    {
        foreach (Component c in gameObject.components.ToList())
            if (c.GetType().GetMethods().Any(m => m.Name == methodName && m.IsDefined(typeof(PunRPC), true)))
                Engine.Call(c, methodName, parameters);
    }
}

public static class PhotonNetwork
{
    internal static readonly List<Room> rooms = new List<Room>();
    internal static readonly Queue<Action> incoming = new Queue<Action>();
    internal static readonly PhotonPlayer local = new PhotonPlayer("");
    internal static Room dropped;
    public static bool autoJoinLobby;
    public static bool connected { get; private set; }
    public static bool connecting { get; private set; }
    public static bool insideLobby { get; private set; }
    public static Room room { get; private set; }
    public static bool inRoom { get { return room != null; } }
    public static string playerName { get { return local.NickName; } set { local.NickName = value; } }
    public static PhotonPlayer[] playerList { get { return room == null ? new[] { local } : room.players.ToArray(); } }
    public static bool isMasterClient { get { return room != null && room.players[0] == local; } }

    internal static void Reset()
    {
        rooms.Clear();
        incoming.Clear();
        dropped = null;
        room = null;
        connected = connecting = insideLobby = autoJoinLobby = false;
        local.NickName = "";
    }

    /// <summary>
    /// In this stub gameVersion is ignored, and the connection always succeeds at the next frame's
    /// dispatch. PUN contacts a server and can fail to connect.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion) { return Connect(null); }

    public static bool Reconnect() { return Connect(null); }

    // Rejoins only a room that the connection dropped out of.
    public static bool ReconnectAndRejoin() { return dropped != null && Connect(dropped); }

    static bool Connect(Room rejoin)
    {
        if (connected || connecting)
            return false;
        connecting = true;
        incoming.Enqueue(() =>
        {
            connecting = false;
            connected = true;
            dropped = null;
            Engine.Broadcast("OnConnectedToPhoton");
            if (rejoin != null)
                Enter(rejoin);
            else if (autoJoinLobby)
                EnterLobby();
        });
        return true;
    }

    public static bool JoinLobby()
    {
        if (!connected || inRoom)
            return false;
        incoming.Enqueue(() => { if (connected && !inRoom && !insideLobby) EnterLobby(); });
        return true;
    }

    static void EnterLobby()
    {
        insideLobby = true;
        Engine.Broadcast("OnJoinedLobby");
        Engine.Broadcast("OnReceivedRoomListUpdate");
    }

    public static void Disconnect()
    {
        if (room != null)
            Leave(room, local);
        room = null;
        connected = connecting = insideLobby = false;
        incoming.Enqueue(() => Engine.Broadcast("OnDisconnectedFromPhoton"));
    }

    public static RoomInfo[] GetRoomList() { return rooms.Where(r => r.IsVisible).ToArray(); }

    /// <summary>
    /// In this stub PlayerTtl and typedLobby are ignored, and a dropped player's place is kept with
    /// no time limit. PUN keeps an inactive player only for PlayerTtl milliseconds.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!connected || inRoom)
            return false;
        incoming.Enqueue(() =>
        {
            if (rooms.Any(r => r.Name == roomName))
            {
                Engine.Broadcast("OnPhotonCreateRoomFailed", new object[] { (short)32766, "A game with the specified id already exist." });
                return;
            }
            Room made = new Room { Name = roomName, MaxPlayers = roomOptions.MaxPlayers, IsVisible = roomOptions.IsVisible };
            rooms.Add(made);
            Engine.Broadcast("OnCreatedRoom");
            Enter(made);
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!connected || inRoom)
            return false;
        incoming.Enqueue(() =>
        {
            Room r = rooms.FirstOrDefault(x => x.Name == roomName);
            if (r == null || !r.IsOpen || r.PlayerCount >= r.MaxPlayers)
                Engine.Broadcast("OnPhotonJoinRoomFailed", new object[] { (short)32758, "Game does not exist or is full." });
            else
                Enter(r);
        });
        return true;
    }

    public static bool JoinRandomRoom()
    {
        if (!connected || inRoom)
            return false;
        incoming.Enqueue(() =>
        {
            Room r = rooms.FirstOrDefault(x => x.IsOpen && x.IsVisible && x.PlayerCount < x.MaxPlayers);
            if (r == null)
                Engine.Broadcast("OnPhotonRandomJoinFailed", new object[] { (short)32760, "No match found." });
            else
                Enter(r);
        });
        return true;
    }

    static void Enter(Room r)
    {
        if (!r.players.Contains(local))
            r.players.Add(local);
        insideLobby = false;
        room = r;
        Engine.Broadcast("OnJoinedRoom");
        RoomListChanged();
    }

    public static bool LeaveRoom()
    {
        if (room == null)
            return false;
        Leave(room, local);
        room = null;
        incoming.Enqueue(() => Engine.Broadcast("OnLeftRoom"));
        return true;
    }

    internal static void Leave(Room r, PhotonPlayer player)
    {
        r.players.Remove(player);
        if (r.players.Count == 0)
            rooms.Remove(r);
        RoomListChanged();
    }

    internal static void RoomListChanged()
    {
        incoming.Enqueue(() => { if (insideLobby) Engine.Broadcast("OnReceivedRoomListUpdate"); });
    }

    // A lost connection: a room we were in can be rejoined, our place in it is kept.
    internal static void Drop()
    {
        if (!connected)
            return;
        dropped = room;
        room = null;
        connected = insideLobby = false;
        incoming.Enqueue(() => Engine.Broadcast("OnDisconnectedFromPhoton"));
    }
}

// The host's side of the server: the other players and the network.
public static class PhotonServer
{
    // Runs what arrived since the last frame: the callbacks and the other players' doings.
    public static void Dispatch()
    {
        int n = PhotonNetwork.incoming.Count;
        for (int i = 0; i < n; i++)
            PhotonNetwork.incoming.Dequeue()();
    }

    public static void AddRoom(string name, byte maxPlayers, int players)
    {
        Room r = new Room { Name = name, MaxPlayers = maxPlayers };
        for (int i = 1; i <= players; i++)
            r.players.Add(new PhotonPlayer(name + " player " + i));
        PhotonNetwork.rooms.Add(r);
        PhotonNetwork.RoomListChanged();
    }

    public static bool Join(string nickName)
    {
        Room r = PhotonNetwork.room;
        if (r == null || r.PlayerCount >= r.MaxPlayers)
            return false;
        PhotonPlayer p = new PhotonPlayer(nickName);
        r.players.Add(p);
        PhotonNetwork.incoming.Enqueue(() => Engine.Broadcast("OnPhotonPlayerConnected", p));
        PhotonNetwork.RoomListChanged();
        return true;
    }

    public static bool Leave(string nickName)
    {
        Room r = PhotonNetwork.room;
        PhotonPlayer p = r == null ? null : r.players.FirstOrDefault(x => x.NickName == nickName && x != PhotonNetwork.local);
        if (p == null)
            return false;
        PhotonNetwork.Leave(r, p);
        PhotonNetwork.incoming.Enqueue(() => Engine.Broadcast("OnPhotonPlayerDisconnected", p));
        return true;
    }

    public static void Drop() { PhotonNetwork.Drop(); }
}
