// Stands in for PUN's PhotonView, Photon.MonoBehaviour, PunRPC, PhotonMessageInfo and PhotonStream (RPCs run on the local client).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        PhotonView pvCache;
        public PhotonView photonView
        {
            get { if (pvCache == null) pvCache = GetComponent<PhotonView>(); return pvCache; }
        }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonMessageInfo
{
    public readonly PhotonPlayer sender;
    public readonly PhotonView photonView;
    public readonly double timestamp;
    public PhotonMessageInfo(PhotonPlayer player, double timestamp, PhotonView view) { sender = player; this.timestamp = timestamp; photonView = view; }
}

public class PhotonStream
{
    readonly bool write;
    readonly List<object> data;
    int readIndex;
    public PhotonStream(bool write, object[] incomingData) { this.write = write; data = incomingData == null ? new List<object>() : new List<object>(incomingData); }
    public bool isWriting => write;
    public bool isReading => !write;
    public void SendNext(object obj) { if (!write) { Debug.LogError("you cannot write/send to a stream that is in \"reading\" mode!"); return; } data.Add(obj); }
    public object ReceiveNext() { if (write) { Debug.LogError("you cannot read this stream that you are writing!"); return null; } return data[readIndex++]; }
}

public class PhotonView : Photon.MonoBehaviour
{
    int viewIdField;
    public int ownerId;
    public object[] instantiationData;

    /// PUN's rule: setting the ID also sets the owner (ID / 1000), so 1001 belongs to player 1 and 1..999 are scene views.
    public int viewID
    {
        get { return viewIdField; }
        set { ownerId = value / PhotonNetwork.MAX_VIEW_IDS; viewIdField = value; }
    }
    public int CreatorActorNr => viewIdField / PhotonNetwork.MAX_VIEW_IDS;
    public bool isSceneView => CreatorActorNr == 0;
    public PhotonPlayer owner => PhotonPlayer.Find(ownerId);
    public bool isOwnerActive => ownerId != 0 && PhotonNetwork.room != null && PhotonPlayer.Find(ownerId) != null;
    public bool isMine => ownerId == PhotonNetwork.player.ID || (!isOwnerActive && PhotonNetwork.isMasterClient);

    /// The active view with that ID (PUN looks it up in its list of views; the scene holds them all here).
    public static PhotonView Find(int viewID)
    {
        foreach (PhotonView v in FindObjectsOfType(typeof(PhotonView))) if (v.viewID == viewID) return v;
        return null;
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.connected) { Debug.LogError("Cannot send messages when not connected. Either connect to Photon OR use offline mode!"); return; }
        if (PhotonNetwork.room == null) Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
        // Only targets that include the local client run, and nothing goes over a network: Others
        // and OthersBuffered do nothing, MasterClient runs only on the master, and buffered
        // targets are not kept for players who join later, as PUN keeps them.
        bool runLocally = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || target == PhotonTargets.AllViaServer
            || target == PhotonTargets.AllBufferedViaServer || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
        if (runLocally) ExecuteRpc(methodName, parameters ?? new object[0]);
    }

    /// Runs every [PunRPC] method of that name whose parameters fit (optionally followed by a PhotonMessageInfo) on the components of this GameObject.
    void ExecuteRpc(string methodName, object[] args)
    {
        // The timestamp is local game time from Time.time, not the server time PUN puts in
        // PhotonMessageInfo.
        var info = new PhotonMessageInfo(PhotonNetwork.player, Time.time, this);
        int found = 0;
        foreach (var mb in GetComponents<UnityEngine.MonoBehaviour>())
        {
            var done = new HashSet<MethodInfo>();
            for (Type t = mb.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != methodName || !done.Add(m.GetBaseDefinition()) || !Attribute.IsDefined(m, typeof(PunRPC), true)) continue;
                    object[] call = Fit(m.GetParameters(), args, info);
                    if (call == null) continue;
                    found++;
                    try { m.Invoke(mb, call); }
                    catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                }
        }
        if (found == 0)
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: " + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.GetType().Name)));
    }

    static object[] Fit(ParameterInfo[] ps, object[] args, PhotonMessageInfo info)
    {
        bool withInfo = ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo);
        if (ps.Length != args.Length && !withInfo) return null;
        for (int i = 0; i < args.Length; i++)
            if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return null;
        if (!withInfo) return args;
        var call = new object[ps.Length];
        args.CopyTo(call, 0);
        call[args.Length] = info;
        return call;
    }
}
