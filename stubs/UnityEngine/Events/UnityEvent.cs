// Stand-in for the engine's UnityEvent and UnityAction (UnityEngine.Events): the calls wired in the scene
// (persistent: a target object's public method, with no argument, a fixed one or the event's own) run
// first, then the listeners added at run time in the order they were added. RemoveAllListeners removes
// only the run-time ones; the wired calls are serialized, so Instantiate copies them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // One call wired in the scene's inspector: the target's method and its fixed argument, if it takes one.
    [Serializable]
    internal sealed class PersistentCall
    {
        [SerializeField] internal Object target;
        [SerializeField] internal string methodName;
        [SerializeField] internal bool hasArgument;
        [SerializeField] internal Object objectArgument;
        [SerializeField] internal string stringArgument;
        [SerializeField] internal float floatArgument;
        [SerializeField] internal int intArgument;
        [SerializeField] internal bool boolArgument;
        [SerializeField] internal string argumentType;

        internal object Argument
        {
            get
            {
                switch (argumentType)
                {
                    case "int":
                        return intArgument;
                    case "float":
                        return floatArgument;
                    case "string":
                        return stringArgument;
                    case "bool":
                        return boolArgument;
                    default:
                        return objectArgument;
                }
            }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        internal List<Delegate> listeners = new List<Delegate>();

        [SerializeField]
        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        // The start's hook for the scene's inspector wiring: a call of the target's public method, with the
        // fixed argument given (an int, float, string, bool or object), else with the event's own arguments
        // or none.
        internal void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            PersistentCall call = new PersistentCall { target = target, methodName = methodName, hasArgument = argument != null };
            switch (argument)
            {
                case int i:
                    call.intArgument = i;
                    call.argumentType = "int";
                    break;
                case float f:
                    call.floatArgument = f;
                    call.argumentType = "float";
                    break;
                case string s:
                    call.stringArgument = s;
                    call.argumentType = "string";
                    break;
                case bool b:
                    call.boolArgument = b;
                    call.argumentType = "bool";
                    break;
                default:
                    call.objectArgument = argument as Object;
                    call.argumentType = "object";
                    break;
            }
            m_PersistentCalls.Add(call);
        }

        internal void InvokePersistentCalls(params object[] eventArguments)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null)
                {
                    continue;
                }
                object[] arguments = call.hasArgument ? new[] { call.Argument } : eventArguments;
                MethodInfo method = call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(m => m.Name == call.methodName && m.GetParameters().Length == arguments.Length
                        && m.GetParameters().Select((p, i) => arguments[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(arguments[i])).All(ok => ok));
                // A method that takes nothing, wired to an event with arguments, is called without them.
                if (method == null && !call.hasArgument && (method = call.target.GetType().GetMethod(call.methodName, Type.EmptyTypes)) != null)
                {
                    arguments = new object[0];
                }
                if (method == null)
                {
                    Debug.LogError("Invalid method " + call.methodName + " on " + call.target.name + " wired to an event.");
                    continue;
                }
                try
                {
                    method.Invoke(call.target, arguments);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void Invoke()
        {
            InvokePersistentCalls();
            foreach (UnityAction listener in listeners.ToArray())
            {
                listener();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistentCalls(arg0);
            foreach (UnityAction<T0> listener in listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}
