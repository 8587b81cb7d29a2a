// Stand-in for Unity's coroutine types (engine not available here): Coroutine, YieldInstruction, WaitForSeconds,
// AsyncOperation, and the scheduler the player loop runs after Update.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    // Waits the given seconds of scaled time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A scene load started by LoadLevelAsync; done when the load is carried out.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        double resumeAt;
        int lastStepFrame;

        // Runs at once up to its first yield, as the engine does.
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
            running.Add(this);
            Step();
        }

        void Step()
        {
            lastStepFrame = Time.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (System.Exception e) { Debug.LogError(e.ToString()); done = true; return; }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count > 0) continue;
                    done = true;
                    // A coroutine waiting for this one goes on at once.
                    foreach (Coroutine waiting in running.ToList())
                        if (waiting.waitingFor == this && !waiting.done) waiting.Step();
                    return;
                }
                waitingFor = top.Current;
                if (waitingFor is IEnumerator nested) { stack.Push(nested); continue; }
                if (waitingFor is Coroutine c && c.done) continue;
                if (waitingFor is AsyncOperation op && op.isDone) continue;
                if (waitingFor is WaitForSeconds w) resumeAt = Time.timeAsDouble + w.seconds;
                return;
            }
        }

        bool Ready() => waitingFor switch
        {
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            WaitForSeconds _ => Time.timeAsDouble >= resumeAt - 1e-5,
            _ => true,
        };

        // Resumes, once a frame, each coroutine whose wait is over; those of destroyed or inactive objects stop.
        internal static void Tick()
        {
            foreach (Coroutine c in running.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                if (!c.done && c.lastStepFrame != Time.frameCount && c.Ready()) c.Step();
            }
            running.RemoveAll(c => c.done);
        }
    }
}
