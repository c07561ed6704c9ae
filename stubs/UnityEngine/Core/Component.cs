// Stand-in for the engine's Component, Behaviour and MonoBehaviour (UnityEngine): component lookups,
// the enabled flag, coroutines and InvokeRepeating, all driven by the stand-in's player loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool enableCalled;
        internal bool started;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set
            {
                if (go != null)
                {
                    go.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        internal string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        /// <summary>
        /// Any string is compared here; Unity throws when the tag is not defined.
        /// </summary>
        internal bool CompareTag(string tag)
        {
            return go.tag == tag;
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return go.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }

        internal T GetComponentInParent<T>()
        {
            return go.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (go != null && go.activeInHierarchy)
                {
                    if (value)
                    {
                        PlayerLoop.Wake(this);
                    }
                    else
                    {
                        PlayerLoop.Disable(this);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && go != null && go.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (go == null || !go.activeInHierarchy)
            {
                // This stub returns a finished coroutine here; Unity returns null after logging
                // this error.
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                coroutine.done = true;
                return coroutine;
            }
            PlayerLoop.StartCoroutine(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            System.Reflection.MethodInfo method = PlayerLoop.FindMethod(GetType(), methodName);
            object[] args = method == null || method.GetParameters().Length == 0 ? null : new[] { value };
            return method == null ? null : StartCoroutine((IEnumerator)method.Invoke(this, args));
        }

        public void StopCoroutine(IEnumerator routine)
        {
            PlayerLoop.StopCoroutines(this, c => c.routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            PlayerLoop.StopCoroutines(this, c => c == routine);
        }

        public void StopCoroutine(string methodName)
        {
            // Any coroutine whose iterator came from this method stops here, however it was
            // started; Unity stops only coroutines started by name.
            PlayerLoop.StopCoroutines(this, c => c.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(this, c => true);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // Run as a coroutine here, so StopCoroutine and StopAllCoroutines end it; in Unity
            // they do not, and CancelInvoke is used.
            StartCoroutine(Repeat(methodName, time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            System.Reflection.MethodInfo method = PlayerLoop.FindMethod(GetType(), methodName);
            yield return new WaitForSeconds(time);
            while (true)
            {
                method.Invoke(this, null);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
