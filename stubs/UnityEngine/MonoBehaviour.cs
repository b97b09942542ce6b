// Stand-in for UnityEngine.MonoBehaviour, Coroutine and the yield instructions (UnityEngine.dll).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awakeCalled, startCalled, enableCalled, destroyCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Invocation> invokes = new List<Invocation>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindMethod(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogEngineError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            return StartRoutine(routine, methodName);
        }

        Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (destroyed || go == null || !go.activeInHierarchy)
            {
                Debug.LogEngineError("Coroutine couldn't be started because the the game object '" + (go == null ? "" : go.name) + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            coroutines.Add(c);
            EngineLoop.AddCoroutine(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.root == routine) c.Stop();
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.methodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Stop();
        }

        public void Invoke(string methodName, float time) { AddInvoke(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { AddInvoke(methodName, time, repeatRate); }

        void AddInvoke(string methodName, float time, float rate)
        {
            Invocation inv = new Invocation { owner = this, methodName = methodName, due = Time.time + Mathf.Max(0f, time), rate = rate };
            invokes.Add(inv);
            EngineLoop.AddInvoke(inv);
        }

        public void CancelInvoke()
        {
            foreach (Invocation inv in invokes) inv.cancelled = true;
            invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            foreach (Invocation inv in invokes)
                if (inv.methodName == methodName) inv.cancelled = true;
            invokes.RemoveAll(i => i.cancelled);
        }

        public bool IsInvoking()
        {
            return invokes.Count > 0;
        }

        public bool IsInvoking(string methodName)
        {
            foreach (Invocation inv in invokes)
                if (inv.methodName == methodName && !inv.cancelled) return true;
            return false;
        }
    }

    internal class Invocation
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal float due;
        internal float rate;
        internal bool cancelled;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // A running coroutine: a stack of IEnumerators (nested routines run inside their caller).
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal bool done;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        // what the routine waits for
        internal float waitUntil = -1f;
        internal bool waitEndOfFrame;
        internal WWW waitWww;
        internal Coroutine waitCoroutine;
        internal AsyncOperation waitOperation;
        internal int readyFrame;
        internal int eofFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        // Whether the routine may go on now (endOfFrame: the end-of-frame pass).
        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (waitEndOfFrame) return endOfFrame && Time.frameCount >= eofFrame;
            if (endOfFrame) return false;
            if (Time.frameCount < readyFrame) return false;
            if (waitCoroutine != null) return waitCoroutine.done;
            if (waitWww != null)
            {
                // A WWW that is not done blocks the frame loop in WaitDone(10000). The routine
                // then resumes even if the download is still unfinished. Unity instead resumes the
                // coroutine in a later frame once the download has finished, without blocking.
                if (!waitWww.isDone) waitWww.WaitDone(10000);
                return true;
            }
            if (waitOperation != null) return waitOperation.isDone;
            if (waitUntil >= 0f) return Time.time >= waitUntil - 0.0001f;
            return true;
        }

        // Runs the routine up to its next yield.
        internal void Step()
        {
            waitUntil = -1f;
            waitEndOfFrame = false;
            waitWww = null;
            waitCoroutine = null;
            waitOperation = null;
            while (!done)
            {
                if (owner.destroyed) { Stop(); return; }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogEngineException(e, owner);
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                readyFrame = Time.frameCount + 1;
                if (y is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
                else if (y is WaitForEndOfFrame) { waitEndOfFrame = true; eofFrame = EngineLoop.inEndOfFrame ? Time.frameCount + 1 : Time.frameCount; }
                else if (y is Coroutine c) { if (!c.done) waitCoroutine = c; }
                else if (y is WWW w) waitWww = w;
                else if (y is AsyncOperation op) { if (!op.isDone) waitOperation = op; }
                return;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// A new AsyncOperation reports done at once in this stub, so yielding one resumes on the
        /// next frame. A Unity operation such as a scene load reports done only when its work has
        /// finished.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }
}
