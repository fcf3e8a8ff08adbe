// Stand-in for the Unity engine's coroutine types: YieldInstruction, WaitForSeconds, Coroutine (the runner) and AsyncOperation.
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

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
    }

    // A running coroutine: a stack of iterators (a yielded IEnumerator runs as a sub-coroutine) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string name;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int resumeFrame;
        double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            this.owner = owner;
            this.name = name;
            stack.Push(routine);
        }

        // null and anything else: the next frame; WaitForSeconds: scaled time; AsyncOperation: until done.
        internal bool ready => Time.frameCount >= resumeFrame &&
            (wait is WaitForSeconds ? Time.t >= resumeTime - 1e-6 : !(wait is AsyncOperation op) || op.isDone);

        internal void Step()
        {
            try
            {
                while (!done && stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext()) { stack.Pop(); continue; }
                    if (top.Current is IEnumerator sub) { stack.Push(sub); continue; }
                    wait = top.Current;
                    resumeFrame = Time.frameCount + 1;
                    if (wait is WaitForSeconds w) resumeTime = Time.t + w.seconds;
                    return;
                }
                done = true;
            }
            catch (System.Exception e)
            {
                // Like Unity: the exception is logged and the coroutine stops.
                done = true;
                Debug.Log(e);
            }
        }
    }
}
