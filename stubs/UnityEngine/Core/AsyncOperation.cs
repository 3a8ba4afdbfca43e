// Stand-in for Unity's AsyncOperation: an operation that completes over frames (scene loads).
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        private bool m_AllowSceneActivation = true;

        public bool isDone { get { return m_IsDone; } }
        public float progress { get { return m_Progress; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get { return m_AllowSceneActivation; } set { m_AllowSceneActivation = value; } }

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            m_Progress = 1f;
            m_IsDone = true;
            Action<AsyncOperation> handler = completed;
            if (handler != null) handler(this);
        }
    }
}
