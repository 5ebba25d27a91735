// Stand-in for UnityEngine's coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        /// <summary>
        /// Progress here is only 0 or 1, while Unity reports fractional progress during a load.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>A routine that a MonoBehaviour steps each frame; it waits on what it yields.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        /// <summary>Advances the routine when what it waits on is over.</summary>
        internal void Step()
        {
            while (!done)
            {
                if (waitUntil != null)
                {
                    if (!waitUntil()) return;
                    waitUntil = null;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitUntil = Wait(y);
                return;
            }
        }

        static Func<bool> Wait(object y)
        {
            int frame = Time.frameCount;
            switch (y)
            {
                case WaitForSeconds w:
                    float until = Time.time + w.seconds;
                    return () => Time.time >= until;
                case Coroutine c:
                    return () => c.done;
                case AsyncOperation op:
                    return () => op.isDone;
                case WWW www:
                    return () => www.isDone;
                // WaitForEndOfFrame and WaitForFixedUpdate fall here and resume on a later frame.
                // Unity resumes the first at the end of the same frame and the second after the
                // next physics step.
                default:
                    return () => Time.frameCount > frame;
            }
        }
    }
}
