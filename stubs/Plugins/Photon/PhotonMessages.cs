// Stand-in for PUN Classic's RPC and serialization types: PhotonTargets, [PunRPC], IPunObservable,
// PhotonStream and PhotonMessageInfo.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum PhotonTargets
{
    All = 0,
    Others = 1,
    MasterClient = 2,
    AllBuffered = 3,
    AllViaServer = 5,
    AllBufferedViaServer = 6
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

// The values a PhotonView's observed components write (or, on a receiving client, read) in one update.
public class PhotonStream
{
    readonly bool write;
    readonly List<object> data;
    int currentItem;

    internal PhotonStream(bool write, object[] incomingData)
    {
        this.write = write;
        data = incomingData == null ? new List<object>() : new List<object>(incomingData);
    }

    public bool isWriting
    {
        get { return write; }
    }

    public void SendNext(object obj)
    {
        if (!write)
        {
            Debug.LogError("Error: you cannot write/send to this stream that you are reading from. This happens when you call SendNext() while isWriting is false");
            return;
        }
        data.Add(obj);
    }

    internal object[] ToArray()
    {
        return data.ToArray();
    }

    public object ReceiveNext()
    {
        if (write)
        {
            Debug.LogError("Error: you cannot read this stream that you are writing!");
            return null;
        }
        object obj = data[currentItem];
        currentItem++;
        return obj;
    }
}

public struct PhotonMessageInfo
{
    readonly int timeInt;

    internal PhotonMessageInfo(int serverTimestamp)
    {
        timeInt = serverTimestamp;
    }

    // The server time (seconds) at which the message was sent.
    public double timestamp
    {
        get
        {
            uint u = (uint)timeInt;
            return u / 1000.0;
        }
    }
}
