// Stand-in for the engine's AnimationCurve (UnityEngine): a curve with no keys, as a blank serialized
// field holds, evaluates to 0 everywhere, like the engine's.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        public float Evaluate(float time)
        {
            return 0f;
        }
    }
}
