// Stand-in for Unity's Behaviour: a component that can be enabled or disabled.
using System;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && !m_Destroyed) Engine.SyncBehaviour(mb);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && !m_Destroyed && (object)m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }
}
