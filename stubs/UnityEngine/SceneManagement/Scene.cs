// Stand-in for Unity's Scene: a handle to a loaded (or once loaded) scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly int m_Handle;

        internal Scene(SceneData data) { m_Handle = data == null ? 0 : data.handle; }

        internal SceneData Data { get { return m_Handle == 0 ? null : Engine.FindScene(m_Handle); } }

        public string name { get { SceneData d = Data; return d == null ? null : d.name; } }
        public int buildIndex { get { SceneData d = Data; return d == null ? -1 : d.buildIndex; } }
        public bool isLoaded { get { SceneData d = Data; return d != null && d.isLoaded; } }

        /// <summary>
        /// An invalid scene gives an empty array in this stub, unlike Unity, which throws
        /// ArgumentException.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            SceneData d = Data;
            return d == null ? new GameObject[0] : Engine.RootsOf(d).ToArray();
        }

        public override bool Equals(object other) { return other is Scene && ((Scene)other).m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }
}
