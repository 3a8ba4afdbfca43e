// Stand-in for Unity's Slider: a value between minValue and maxValue whose change through the property invokes onValueChanged (nothing is drawn).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        /// <summary>
        /// Unlike Unity's Slider, this stub has no minValue, maxValue or wholeNumbers properties;
        /// the range and rounding come only from these serialized fields.
        /// </summary>
        [SerializeField]
        private float m_MinValue = 0f;
        [SerializeField]
        private float m_MaxValue = 1f;
        [SerializeField]
        private bool m_WholeNumbers = false;
        [SerializeField]
        protected float m_Value;
        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        protected Slider()
        {
        }

        public virtual float value
        {
            get
            {
                return m_WholeNumbers ? (float)Math.Round(m_Value) : m_Value;
            }
            set
            {
                Set(value, true);
            }
        }

        public SliderEvent onValueChanged
        {
            get
            {
                return m_OnValueChanged;
            }
            set
            {
                m_OnValueChanged = value;
            }
        }

        private float ClampValue(float input)
        {
            float newValue = Math.Min(Math.Max(input, Math.Min(m_MinValue, m_MaxValue)), Math.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers)
            {
                newValue = (float)Math.Round(newValue);
            }

            return newValue;
        }

        protected virtual void Set(float input, bool sendCallback)
        {
            float newValue = ClampValue(input);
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
