// Stand-in for PUN Classic's PhotonView: the network identity of a GameObject (its view ID and owner),
// its RPCs, run on the [PunRPC] methods of the GameObject's MonoBehaviours for the targets in this
// process, and the OnPhotonSerializeView of its observed components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : Photon.MonoBehaviour
{
    static readonly Dictionary<(Type, string), MethodInfo[]> rpcMethods = new Dictionary<(Type, string), MethodInfo[]>();

    // Set on the prefab while PhotonNetwork instantiates it, so the copy has them from its Awake on.
    [SerializeField] internal int viewIdField;
    [SerializeField] internal int ownerId;

    public int viewID
    {
        get { return viewIdField; }
    }

    // Owned by the local player; a scene view (owner 0) or one whose owner is not in the room is the
    // master client's.
    public bool IsMine
    {
        get { return ownerId == PhotonNetwork.player.ID || (Owner == null && PhotonNetwork.isMasterClient); }
    }

    public PhotonPlayer Owner
    {
        get { return PhotonPlayer.Find(ownerId); }
    }

    public void TransferOwnership(PhotonPlayer newOwner)
    {
        TransferOwnership(newOwner.ID);
    }

    public void TransferOwnership(int newOwnerId)
    {
        ownerId = newOwnerId;
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonNetwork.RPC(this, methodName, target, parameters);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        PhotonNetwork.RPC(this, methodName, targetPlayer, parameters);
    }

    // Calls the [PunRPC] methods of that name whose parameters take the arguments on the MonoBehaviours
    // of this GameObject.
    internal void ExecuteRpc(string methodName, object[] parameters)
    {
        parameters = parameters ?? new object[0];
        int found = 0;
        int receivers = 0;
        foreach (UnityEngine.MonoBehaviour behaviour in GetComponents<UnityEngine.MonoBehaviour>())
        {
            foreach (MethodInfo method in RpcMethods(behaviour.GetType(), methodName))
            {
                found++;
                if (!Takes(method.GetParameters(), parameters))
                {
                    continue;
                }
                receivers++;
                object result;
                try
                {
                    result = method.Invoke(behaviour, parameters);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
                if (result is IEnumerator routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
        }
        if (receivers == 0)
        {
            string args = string.Join(", ", parameters.Select(p => p == null ? "null" : p.GetType().Name));
            Debug.LogError(found == 0
                ? "PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: " + args
                : "PhotonView with ID " + viewID + " has no method \"" + methodName + "\" that takes " + parameters.Length + " argument(s): " + args);
        }
    }

    static MethodInfo[] RpcMethods(Type type, string name)
    {
        if (!rpcMethods.TryGetValue((type, name), out MethodInfo[] methods))
        {
            methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == name && m.IsDefined(typeof(PunRPC), true))
                .ToArray();
            rpcMethods[(type, name)] = methods;
        }
        return methods;
    }

    static bool Takes(ParameterInfo[] wanted, object[] parameters)
    {
        if (wanted.Length != parameters.Length)
        {
            return false;
        }
        for (int i = 0; i < parameters.Length; i++)
        {
            if (parameters[i] != null && !wanted[i].ParameterType.IsAssignableFrom(parameters[i].GetType()))
            {
                return false;
            }
        }
        return true;
    }

    // The last update this client wrote for the other clients, as the servers hand it on.
    internal object[] lastUpdate { get; private set; }

    // One update of the observed components (those a prefab file would list: here every IPunObservable of
    // the GameObject), written for the other clients; none are in this process to read it.
    internal void Serialize(PhotonMessageInfo info)
    {
        PhotonStream stream = new PhotonStream(true, null);
        foreach (IPunObservable observed in GetComponents<IPunObservable>())
        {
            observed.OnPhotonSerializeView(stream, info);
        }
        lastUpdate = stream.ToArray();
    }

    // An update the owner's client wrote for this view, read by the observed components in the same order.
    internal void Deserialize(object[] update)
    {
        PhotonStream stream = new PhotonStream(false, update);
        foreach (IPunObservable observed in GetComponents<IPunObservable>())
        {
            observed.OnPhotonSerializeView(stream, new PhotonMessageInfo(PhotonNetwork.ServerTimestamp));
        }
    }
}
