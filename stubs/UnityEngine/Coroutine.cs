// Stand-in for Unity's coroutine machinery: Coroutine and the yield instructions.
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

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        /// <summary>
        /// Only 0 or 1 here, jumping when the load finishes; Unity reports fractional progress
        /// while a load runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string method;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeAt;
        int yieldFrame;
        bool yieldedAtEnd;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            this.routine = routine;
            this.method = method;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            Engine.coroutines.Remove(this);
        }

        // Resumes the routine if what it waits for has come in this phase (endOfFrame or not).
        internal void Tick(bool endOfFrame)
        {
            if (done) return;
            if (owner.destroyed) { Stop(); return; }
            if ((waitFor is WaitForEndOfFrame) != endOfFrame) return;
            if (yieldFrame == Time.frameCount && (!endOfFrame || yieldedAtEnd)) return;
            if (waitFor is WaitForSeconds && Time.time < resumeAt) return;
            if (waitFor is Coroutine c && !c.done) return;
            if (waitFor is AsyncOperation op && !op.isDone) return;
            Run();
        }

        internal void Run()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    stack.Clear();
                }
                if (!more)
                {
                    if (stack.Count > 0) stack.Pop();
                    if (stack.Count > 0) continue;
                    Stop();
                    foreach (Coroutine other in Engine.coroutines.ToArray())
                        if (other.waitFor == this && !other.owner.destroyed) other.Run();
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = y;
                yieldFrame = Time.frameCount;
                yieldedAtEnd = Engine.inEndOfFrame;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
