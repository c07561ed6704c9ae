// Stand-in for TouchScript's ScreenTransformGesture: the two-finger move, pinch and twist gesture. It
// holds the deltas of the last transform and raises Transformed when the start program feeds one.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class ScreenTransformGesture : MonoBehaviour
    {
        public event EventHandler<EventArgs> Transformed;

        public Vector3 DeltaPosition { get; private set; }

        // A ratio: 1 is no change of scale.
        public float DeltaScale { get; private set; } = 1f;

        // Degrees.
        public float DeltaRotation { get; private set; }

        // The start program's hook: one transform of the gesture. A gesture that is not active and
        // enabled sees no touches, so it returns false and raises nothing.
        internal bool RaiseTransformed(Vector3 deltaPosition, float deltaScale, float deltaRotation)
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }
            DeltaPosition = deltaPosition;
            DeltaScale = deltaScale;
            DeltaRotation = deltaRotation;
            Transformed?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }
}
