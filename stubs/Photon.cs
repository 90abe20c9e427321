// Stand-in for the multiplayer service (Photon PUN): an in-process room service for the local
// player alone, who is master of the room. Its answers and RPCs arrive on a later frame, as from a
// server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets
{
    AllViaServer
}

public enum DisconnectCause
{
    DisconnectByServerTimeout
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public class PhotonView : MonoBehaviour
{
}

public class PhotonPlayer
{
    public bool isLocal;
    public bool isMasterClient;
}

public class Room
{
    public bool open = true;
    public int playerCount;
    public int maxPlayers;
}

public class RoomOptions
{
    public byte MaxPlayers;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public static class PhotonNetwork
{
    private class PhotonHandler : MonoBehaviour
    {
        private void Update()
        {
            for (int count = queue.Count; count > 0; count--)
                queue.Dequeue()();
        }
    }

    private static readonly Queue<Action> queue = new Queue<Action>();
    private static PhotonHandler handler;

    public static bool connected { get; private set; }
    public static Room room { get; private set; }
    public static PhotonPlayer player { get; } = new PhotonPlayer { isLocal = true };

    public static bool inRoom
    {
        get { return room != null; }
    }

    public static PhotonPlayer[] playerList
    {
        get { return inRoom ? new[] { player } : new PhotonPlayer[0]; }
    }

    private static void Later(Action action)
    {
        if (!handler)
        {
            var go = new GameObject("PhotonMono");
            UnityEngine.Object.DontDestroyOnLoad(go);
            handler = go.AddComponent<PhotonHandler>();
        }
        queue.Enqueue(action);
    }

    private static void Callback(Action<Photon.PunBehaviour> callback)
    {
        foreach (Photon.PunBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<Photon.PunBehaviour>())
            callback(behaviour);
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        Later(() =>
        {
            connected = true;
            Callback(b => b.OnConnectedToMaster());
        });
        return true;
    }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        Later(() =>
        {
            room = new Room { playerCount = 1, maxPlayers = roomOptions.MaxPlayers };
            player.isMasterClient = true;
            Callback(b => b.OnJoinedRoom());
        });
        return true;
    }

    public static void Disconnect()
    {
        Later(() => Drop(null));
    }

    /// <summary>The host's part: the server drops the connection.</summary>
    public static void SimulateConnectionLoss()
    {
        Later(() => Drop(DisconnectCause.DisconnectByServerTimeout));
    }

    private static void Drop(DisconnectCause? cause)
    {
        if (!connected)
            return;
        connected = false;
        room = null;
        player.isMasterClient = false;
        if (cause.HasValue)
            Callback(b => b.OnConnectionFail(cause.Value));
        Callback(b => b.OnDisconnectedFromPhoton());
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
    }

    /// <summary>Calls the [PunRPC] method of that name on the view's object whose parameters fit
    /// the arguments.</summary>
    public static void RPC(PhotonView view, string methodName, PhotonTargets target, bool encrypt, params object[] parameters)
    {
        Later(() =>
        {
            foreach (MonoBehaviour behaviour in view.gameObject.components.OfType<MonoBehaviour>().ToArray())
                foreach (MethodInfo method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (method.Name == methodName && method.IsDefined(typeof(PunRPC)) && Fits(method.GetParameters(), parameters))
                        method.Invoke(behaviour, parameters);
        });
    }

    private static bool Fits(ParameterInfo[] parameters, object[] args)
    {
        return parameters.Length == args.Length
            && parameters.Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(fit => fit);
    }
}

namespace Photon
{
    /// <summary>The callbacks the service sends to every behaviour of this kind.</summary>
    public class PunBehaviour : MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }

        public virtual void OnConnectedToMaster()
        {
        }

        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
        {
        }

        public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient)
        {
        }

        public virtual void OnDisconnectedFromPhoton()
        {
        }

        public virtual void OnConnectionFail(DisconnectCause cause)
        {
        }
    }
}
