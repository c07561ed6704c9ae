/*
 * Serializable record of one user session: user name, device, and start and end times, all held as
 * strings and set together by the constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class SessionData {
    public string userName;
    public string device;
    public string startTime;
    public string endTime;

    public SessionData(string userName, string device, string startTime, string endTime) {
        this.userName = userName;
        this.device = device;
        this.startTime = startTime;
        this.endTime = endTime;
    }
}
