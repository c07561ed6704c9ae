// Stand-in for the engine player's loop (UnityEngine): the life of objects and components (Awake,
// OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Destroy at the
// end of the frame. Time advances by a fixed step per frame, so runs repeat exactly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives components through their life by reflection. Objects made while building, or made as
    /// assets, stay asleep. Woken components get Awake and OnEnable and queue for Start. Each Frame
    /// runs the queued starts, FixedUpdate, Update and LateUpdate, resumes each coroutine in the
    /// phase its yielded value waits for, and carries out destroys whose time has come. All state
    /// is static and shared between runs, so Reset has to empty it before a fresh run.
    /// </summary>
    internal static class PlayerLoop
    {
        /// <summary>
        /// Every frame advances time by exactly this step, unlike Unity, whose frame time follows
        /// the real clock.
        /// </summary>
        internal const float FrameStep = 0.02f;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // While a scene is being built, new components wait to be woken until the whole scene exists.
        internal static bool building;
        internal static bool inFrame;
        internal static bool quit;
        internal static event Action beginFrame;
        internal static event Action fixedStep;
        internal static event Action endOfFrame;

        internal static void Register(GameObject go)
        {
            roots.Add(go);
        }

        // Makes objects (a prefab, a copy) with their components kept asleep, as while a scene is built.
        internal static T Building<T>(Func<T> make)
        {
            bool wasBuilding = building;
            building = true;
            try
            {
                return make();
            }
            finally
            {
                building = wasBuilding;
            }
        }

        internal static void AddRoot(GameObject go)
        {
            if (!go.isAsset)
            {
                roots.Add(go);
            }
        }

        // A prefab or other asset: it lives outside the scene and never comes alive itself.
        internal static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
            roots.Remove(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static IEnumerable<GameObject> Roots()
        {
            return roots.Where(g => !g.destroyed).ToArray();
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in Roots())
            {
                Walk(root.transform, list);
            }
            return list;
        }

        static void Walk(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children.ToArray())
            {
                Walk(child, list);
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in AllGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.GetComponents(type))
                {
                    yield return c;
                }
            }
        }

        // As the engine's Find*OfType(Type) give it: an array of the type asked for, so a caller may cast it
        // to that type's array.
        internal static Object[] FindArray(Type type, bool includeInactive)
        {
            Object[] found = FindObjects(type, includeInactive).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                        .OrderBy(m => m.GetParameters().Length)
                        .FirstOrDefault();
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        internal static bool Invoke(object target, string name, object argument = null)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { argument };
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void SendMessage(GameObject go, string name, object argument)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled)
                {
                    Invoke(mb, name, argument);
                }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.go.activeInHierarchy)
            {
                Wake(c);
            }
        }

        internal static void Wake(GameObject go)
        {
            if (building || go.isAsset || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Wake(Component c)
        {
            if (building || c.destroyed || c.go.isAsset || !c.go.activeInHierarchy)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Invoke(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.enableCalled && !b.destroyed && b.go.activeInHierarchy)
            {
                b.enableCalled = true;
                Invoke(b, "OnEnable");
                if (!b.started && !pendingStart.Contains(b))
                {
                    pendingStart.Add(b);
                }
            }
        }

        // Wakes an object that became active in the hierarchy, or puts to sleep one that stopped being.
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (!wasActive && isActive)
            {
                Wake(go);
            }
            else if (wasActive && !isActive)
            {
                Sleep(go);
            }
        }

        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                }
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, r => true);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Sleep(child.gameObject);
                }
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.enableCalled)
            {
                b.enableCalled = false;
                Invoke(b, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Sleep(go);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c);
                }
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
                roots.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                }
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, r => true);
            }
            if (c.awoken)
            {
                Invoke(c, "OnDestroy");
            }
            pendingStart.Remove(c);
            c.destroyed = true;
        }

        internal static void StartCoroutine(Coroutine coroutine)
        {
            coroutines.Add(coroutine);
            Step(coroutine);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        // Runs a coroutine until it yields something to wait on, or ends.
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0)
                {
                    Finish(c);
                    return;
                }
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.done)
                {
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested && !(yielded is CustomYieldInstruction))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingOn = yielded;
                if (yielded is WaitForSeconds seconds)
                {
                    c.resumeAt = Time.time + seconds.seconds;
                }
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c, string phase)
        {
            object w = c.waitingOn;
            switch (w)
            {
                case WaitForEndOfFrame _:
                    return phase == "end";
                case WaitForFixedUpdate _:
                    return phase == "fixed";
                case WaitForSeconds _:
                    return phase == "update" && Time.time >= c.resumeAt - 0.0001f;
                case CustomYieldInstruction custom:
                    return phase == "update" && !custom.keepWaiting;
                case Coroutine other:
                    return phase == "update" && other.done;
                case AsyncOperation operation:
                    return phase == "update" && operation.isDone;
                default:
                    return phase == "update";
            }
        }

        static void Resume(string phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.started && Ready(c, phase))
                {
                    c.waitingOn = null;
                    Step(c);
                }
            }
        }

        static void Call(string name, bool onlyStarted)
        {
            foreach (GameObject go in AllGameObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b && b.enabled && b.enableCalled && !b.destroyed && (!onlyStarted || b.started) && go.activeInHierarchy)
                    {
                        Invoke(b, name);
                    }
                }
            }
        }

        internal static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                Component c = pendingStart[0];
                pendingStart.RemoveAt(0);
                if (c.destroyed || c.started)
                {
                    continue;
                }
                c.started = true;
                Invoke(c, "Start");
            }
        }

        // Empties the world, objects kept across scene loads too: for tests that start the player anew.
        internal static void Reset()
        {
            foreach (GameObject root in Roots())
            {
                DestroyNow(root);
            }
            coroutines.Clear();
            pendingStart.Clear();
            destroyQueue.Clear();
            quit = false;
            Screen.Reset();
        }

        // One frame of the player: Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame.
        internal static void Frame()
        {
            inFrame = true;
            foreach (Coroutine c in coroutines)
            {
                c.started = true;
            }
            Time.Advance(FrameStep);
            beginFrame?.Invoke();
            RunStarts();
            // FixedUpdate runs exactly once per frame whenever time runs, unlike Unity, which runs
            // it zero or more times a frame to keep pace with its fixed timestep.
            if (Time.timeScale > 0f)
            {
                Call("FixedUpdate", true);
                fixedStep?.Invoke();
                Resume("fixed");
            }
            Call("Update", true);
            Resume("update");
            Call("LateUpdate", true);
            Resume("end");
            endOfFrame?.Invoke();
            foreach (KeyValuePair<float, Object> entry in destroyQueue.ToArray())
            {
                if (entry.Key <= Time.time + 0.0001f)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Value);
                }
            }
            inFrame = false;
        }
    }
}
