using System;
using UnityEngine;

namespace Talnovo.Multiplayer
{
    /// <summary>
    /// Counts down against the Photon network time, so every client that got the same start time
    /// ends the countdown at the same moment, and then raises onCountdownEnd once.
    /// </summary>
    public class CountdownTimer : MonoBehaviour
    {
        public event Action onCountdownEnd;

        public bool isActive { get; private set; }

        private double endTime;

        /// <summary>
        /// Starts a countdown of duration seconds from networkStartTime, a PhotonNetwork.time value;
        /// a later start replaces a running countdown.
        /// </summary>
        public void StartNetworkCountdown(float duration, float networkStartTime)
        {
            endTime = networkStartTime + duration;
            isActive = true;
        }

        public void CancelCountdown()
        {
            isActive = false;
        }

        private void Update()
        {
            if (!isActive || PhotonNetwork.time < endTime) return;

            isActive = false;
            onCountdownEnd?.Invoke();
        }
    }
}
