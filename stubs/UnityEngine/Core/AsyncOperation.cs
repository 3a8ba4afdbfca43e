// Stand-in for Unity's AsyncOperation: an operation that completes over frames (scene loads).
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone { get { return m_IsDone; } }
        public float progress { get { return m_Progress; } }

        internal void Complete()
        {
            m_Progress = 1f;
            m_IsDone = true;
        }
    }
}
