using System;
using UnityEngine;

/// <summary>
/// One axle: a left and right wheel collider with shared drive and steering flags.
/// </summary>
[Serializable]
public class AxleInfo {
    public WheelCollider leftWheel;
    public WheelCollider rightWheel;
    public bool motor; // is this wheel attached to motor?
    public bool steering; // does this wheel apply steer angle?
}
