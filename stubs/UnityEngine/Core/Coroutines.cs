// Stand-in for the engine's coroutine and yield types (UnityEngine): what a coroutine may wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> done;

        /// <summary>
        /// Only this internal check exists here; Unity's AsyncOperation exposes isDone publicly,
        /// with progress, allowSceneActivation and completed.
        /// </summary>
        internal bool isDone
        {
            get { return done == null || done(); }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal float resumeAt;
        internal bool started;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            methodName = routine == null ? null : CompilerName(routine.GetType().Name);
            if (routine != null)
            {
                stack.Push(routine);
            }
        }

        static string CompilerName(string iteratorType)
        {
            int open = iteratorType.IndexOf('<');
            int close = iteratorType.IndexOf('>');
            return open >= 0 && close > open ? iteratorType.Substring(open + 1, close - open - 1) : iteratorType;
        }
    }
}
