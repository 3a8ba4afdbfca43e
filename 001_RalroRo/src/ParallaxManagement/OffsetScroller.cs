using UnityEngine;

namespace ParallaxManagement
{
    /// <summary>
    /// Scrolls the texture of its renderer's material by speed (texture units per second).
    /// </summary>
    public class OffsetScroller : MonoBehaviour
    {
        [SerializeField]
        private Vector2 m_Speed;

        public Renderer Renderer;

        private Vector2 offset;

        public Vector2 speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        private void Update()
        {
            offset += m_Speed * Time.deltaTime;
            Renderer.material.mainTextureOffset = offset;
        }
    }
}
