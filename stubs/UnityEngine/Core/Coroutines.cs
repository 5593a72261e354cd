// Stand-in for the Unity engine: what a coroutine can wait on.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object waitingOn;
        internal float resumeTime;
        internal int lastFrame = -1;
        internal bool done;
        internal bool stopped;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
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

    // A scene load started by LoadSceneAsync: progress climbs to 0.9, then the scene activates
    // once allowSceneActivation is true.
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        private float m_Progress;
        private bool m_Done;

        public bool allowSceneActivation = true;

        public float progress
        {
            get { return m_Progress; }
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        // One frame of loading; returns true when the scene should be swapped in now.
        internal bool Advance()
        {
            if (m_Progress < 0.9f)
            {
                m_Progress = Mathf.Min(0.9f, m_Progress + 0.3f);
                return false;
            }
            return allowSceneActivation;
        }

        internal void Finish()
        {
            m_Progress = 1f;
            m_Done = true;
        }
    }
}
