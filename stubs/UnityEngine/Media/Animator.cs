// Stand-in for the engine's Animator and its state types (UnityEngine): it holds the parameter values set
// on it and draws nothing. Without a controller (none is loaded from art here) it has no parameters and
// its current state is the empty one (all zero), as the engine reports for an Animator that plays no
// controller. With the controller a prefab's art gives it, a trigger enters the state of the clip of that
// name, whose time runs each frame (the clip loops) and whose animation events are sent to the Animator's
// object each time they pass.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly HashSet<string> triggers = new HashSet<string>();
        AnimationClip state;
        float stateTime;

        static Animator()
        {
            PlayerLoop.endOfFrame += () =>
            {
                foreach (Animator animator in PlayerLoop.FindObjects(typeof(Animator), false).Cast<Animator>().ToList())
                {
                    if (animator.isActiveAndEnabled)
                    {
                        animator.Step();
                    }
                }
            };
        }

        [SerializeField] RuntimeAnimatorController m_Controller;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            internal set { m_Controller = value; }
        }

        public AnimatorControllerParameter[] parameters
        {
            get { return runtimeAnimatorController != null ? runtimeAnimatorController.parameters : new AnimatorControllerParameter[0]; }
        }

        public static int StringToHash(string name)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(name);
            return (int)Crc32.Compute(bytes, 0, bytes.Length);
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float value) ? value : 0f;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return state == null ? new AnimatorStateInfo() : new AnimatorStateInfo { shortNameHash = StringToHash(state.name), normalizedTime = stateTime / state.length, length = state.length, speed = 1f };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new AnimatorClipInfo[0];
        }

        // Back to the default pose and values: the set parameters are forgotten.
        public void Rebind()
        {
            floats.Clear();
            triggers.Clear();
            state = null;
        }

        // The animation step at the end of a frame: a set trigger enters its clip's state; the state's time
        // runs and the events it passes are sent.
        void Step()
        {
            if (runtimeAnimatorController == null)
            {
                return;
            }
            foreach (AnimationClip clip in runtimeAnimatorController.clips)
            {
                if (triggers.Remove(clip.name))
                {
                    state = clip;
                    stateTime = 0f;
                }
            }
            if (state == null)
            {
                return;
            }
            float from = stateTime;
            stateTime += Time.deltaTime;
            foreach ((float time, string function) in state.events)
            {
                if (Math.Floor((stateTime - time) / state.length) > Math.Floor((from - time) / state.length))
                {
                    PlayerLoop.SendMessage(gameObject, function, null);
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; internal set; } = "";
    }

    // A controller: its parameters, and a clip for each state a trigger of the clip's name enters.
    public class RuntimeAnimatorController : Object
    {
        internal AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
        internal AnimationClip[] clips = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length { get; internal set; }

        // The clip's animation events: the time and the function sent.
        internal (float, string)[] events = new (float, string)[0];
    }
}
