// Stand-in for the Unity engine: coroutines and what they yield (WaitForSeconds, WaitForEndOfFrame, AsyncOperation).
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

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal int doneAtFrame = -1;
        internal string scene;
        int ticks;
        public bool isDone { get { return done || doneAtFrame >= 0 && Engine.frame >= doneAtFrame; } }
        public float progress { get; internal set; }

        // A scene load: 0.45, 0.9, then the scene activates at the end of the third frame.
        internal void Tick()
        {
            if (++ticks < 3) { progress = 0.45f * ticks; return; }
            Engine.asyncLoads.Remove(this);
            Engine.LoadSceneNow(scene);
            progress = 1f;
            done = true;
        }
    }

    // A running coroutine, owned by the MonoBehaviour that started it. Nested IEnumerators run on its stack.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int yieldFrame;
        double resumeAt;
        internal bool waitEndOfFrame, done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready()
        {
            if (done) return false;
            if (Object.IsNull(owner)) { done = true; return false; }
            if (waitEndOfFrame) return Engine.frame >= yieldFrame;
            if (Engine.frame <= yieldFrame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.exactTime >= resumeAt - 1e-6;
                case WWW w: return w.isDone;
                case AsyncOperation a: return a.isDone;
                case Coroutine c: return c.done;
                default: return true; // null, int, bool, anything else: one frame
            }
        }

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { done = true; Debug.LogException(e); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested) { stack.Push(nested); continue; }
                wait = cur;
                yieldFrame = Engine.frame;
                waitEndOfFrame = cur is WaitForEndOfFrame;
                if (waitEndOfFrame && (!Engine.inFrame || Engine.inEndOfFrame)) yieldFrame++;
                if (cur is WaitForSeconds ws) resumeAt = Time.exactTime + ws.seconds;
                return;
            }
        }
    }
}
