// Stand-in for Unity's Scrollbar: value and handle size, with onValueChanged invoked when the value changes through the property (nothing is drawn).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private RectTransform m_HandleRect;
        [SerializeField]
        private float m_Value;
        [SerializeField]
        private float m_Size = 0.2f;
        [SerializeField]
        private ScrollEvent m_OnValueChanged = new ScrollEvent();

        protected Scrollbar()
        {
        }

        /// <summary>
        /// Unity's handleRect can also be set, which rebuilds the handle; here it can only be read.
        /// </summary>
        public RectTransform handleRect
        {
            get
            {
                return m_HandleRect;
            }
        }

        public float value
        {
            get
            {
                return m_Value;
            }
            set
            {
                Set(value, true);
            }
        }

        public float size
        {
            get
            {
                return m_Size;
            }
            set
            {
                m_Size = Math.Min(Math.Max(value, 0f), 1f);
            }
        }

        public ScrollEvent onValueChanged
        {
            get
            {
                return m_OnValueChanged;
            }
        }

        private void Set(float input, bool sendCallback)
        {
            float newValue = Math.Min(Math.Max(input, 0f), 1f);
            if (m_Value == newValue)
            {
                return;
            }

            m_Value = newValue;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(newValue);
            }
        }
    }
}
