// Stand-in for Unity's ScrollRect: moves its content by velocity, normalized position and drags, and invokes onValueChanged when the content moves (no input device drags it).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's ScrollRect, this one has no movement type or viewport setting, so content
    /// outside the view is always pulled back elastically, as in Unity's Elastic mode.
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField]
        private RectTransform m_Content;
        [SerializeField]
        private bool m_Horizontal = true;
        [SerializeField]
        private float m_Elasticity = 0.1f;
        [SerializeField]
        private bool m_Inertia = true;
        [SerializeField]
        private float m_DecelerationRate = 0.135f;
        [SerializeField]
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        protected Bounds m_ContentBounds;
        private Bounds m_ViewBounds;
        private Vector2 m_Velocity;
        private bool m_Dragging;
        private bool m_HasRebuiltLayout;
        private Vector2 m_PrevPosition = Vector2.zero;
        private Bounds m_PrevContentBounds;
        private Bounds m_PrevViewBounds;
        private readonly Vector3[] m_Corners = new Vector3[4];

        protected ScrollRect()
        {
        }

        public RectTransform content
        {
            get
            {
                return m_Content;
            }
        }

        public bool horizontal
        {
            get
            {
                return m_Horizontal;
            }
        }

        public ScrollRectEvent onValueChanged
        {
            get
            {
                return m_OnValueChanged;
            }
        }

        /// <summary>
        /// Always this object's RectTransform, unlike Unity, which uses the assigned viewport when
        /// there is one.
        /// </summary>
        protected RectTransform viewRect
        {
            get
            {
                return (RectTransform)transform;
            }
        }

        public Vector2 velocity
        {
            get
            {
                return m_Velocity;
            }
            set
            {
                m_Velocity = value;
            }
        }

        public float horizontalNormalizedPosition
        {
            get
            {
                UpdateBounds();
                if (m_ContentBounds.size.x <= m_ViewBounds.size.x || Approximately(m_ContentBounds.size.x, m_ViewBounds.size.x))
                {
                    return (m_ViewBounds.min.x > m_ContentBounds.min.x) ? 1 : 0;
                }

                return (m_ViewBounds.min.x - m_ContentBounds.min.x) / (m_ContentBounds.size.x - m_ViewBounds.size.x);
            }
            set
            {
                SetNormalizedPosition(value, 0);
            }
        }

        public float verticalNormalizedPosition
        {
            get
            {
                UpdateBounds();
                if (m_ContentBounds.size.y <= m_ViewBounds.size.y || Approximately(m_ContentBounds.size.y, m_ViewBounds.size.y))
                {
                    return (m_ViewBounds.min.y > m_ContentBounds.min.y) ? 1 : 0;
                }

                return (m_ViewBounds.min.y - m_ContentBounds.min.y) / (m_ContentBounds.size.y - m_ViewBounds.size.y);
            }
            set
            {
                SetNormalizedPosition(value, 1);
            }
        }

        public override bool IsActive()
        {
            return base.IsActive() && m_Content != null;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            m_HasRebuiltLayout = false;
            m_Dragging = false;
            m_Velocity = Vector2.zero;
            base.OnDisable();
        }

        public virtual void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        /// <summary>
        /// Unity also records the pointer and content start positions here; this stub keeps
        /// neither, so a drag has no start point to move from.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive())
            {
                return;
            }

            UpdateBounds();
            m_Dragging = true;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            m_Dragging = false;
        }

        // No pointer moves here, so a drag keeps the content where the drag began.
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive())
            {
                return;
            }

            UpdateBounds();
        }

        /// <summary>
        /// Unity also pins y when vertical scrolling is off; this stub has no vertical switch, so y
        /// always moves.
        /// </summary>
        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!m_Horizontal)
            {
                position.x = m_Content.anchoredPosition.x;
            }

            if (position != m_Content.anchoredPosition)
            {
                m_Content.anchoredPosition = position;
                UpdateBounds();
            }
        }

        /// <summary>
        /// Applies inertia and elasticity, then invokes onValueChanged if the content or view moved
        /// since the last frame.
        /// </summary>
        protected virtual void LateUpdate()
        {
            if (m_Content == null)
            {
                return;
            }

            // Unity records the first bounds in its layout pass, so enabling sends no change.
            if (!m_HasRebuiltLayout)
            {
                UpdateBounds();
                UpdatePrevData();
                m_HasRebuiltLayout = true;
            }

            UpdateBounds();
            float deltaTime = Time.unscaledDeltaTime;
            Vector2 offset = CalculateOffset(Vector2.zero);
            // Unity, while dragging with inertia, also blends the velocity toward the content's
            // speed during the drag each frame; this stub leaves the velocity unchanged during a
            // drag, so a released drag carries on with the velocity it had before.
            if (!m_Dragging && (offset != Vector2.zero || m_Velocity != Vector2.zero))
            {
                Vector2 position = m_Content.anchoredPosition;
                position.x = MoveAxis(position.x, offset.x, ref m_Velocity.x, deltaTime);
                position.y = MoveAxis(position.y, offset.y, ref m_Velocity.y, deltaTime);
                SetContentAnchoredPosition(position);
            }

            if (!BoundsEqual(m_ViewBounds, m_PrevViewBounds) || !BoundsEqual(m_ContentBounds, m_PrevContentBounds) || m_Content.anchoredPosition != m_PrevPosition)
            {
                m_OnValueChanged.Invoke(new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition));
                UpdatePrevData();
            }
        }

        private float MoveAxis(float position, float offset, ref float velocity, float deltaTime)
        {
            if (offset != 0)
            {
                float speed = velocity;
                float result = SmoothDamp(position, position + offset, ref speed, m_Elasticity, deltaTime);
                if (Math.Abs(speed) < 1)
                {
                    speed = 0;
                }

                velocity = speed;
                return result;
            }

            if (m_Inertia)
            {
                velocity *= (float)Math.Pow(m_DecelerationRate, deltaTime);
                if (Math.Abs(velocity) < 1)
                {
                    velocity = 0;
                }

                return position + velocity * deltaTime;
            }

            velocity = 0;
            return position;
        }

        private static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float deltaTime)
        {
            smoothTime = Math.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float x = omega * deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (currentVelocity + omega * change) * deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * exp;
            float output = target + (change + temp) * exp;
            if (target - current > 0f == output > target)
            {
                output = target;
                currentVelocity = (output - target) / deltaTime;
            }

            return output;
        }

        protected void UpdatePrevData()
        {
            m_PrevPosition = (m_Content == null) ? Vector2.zero : m_Content.anchoredPosition;
            m_PrevViewBounds = m_ViewBounds;
            m_PrevContentBounds = m_ContentBounds;
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            UpdateBounds();
            float contentSize = (axis == 0) ? m_ContentBounds.size.x : m_ContentBounds.size.y;
            float viewSize = (axis == 0) ? m_ViewBounds.size.x : m_ViewBounds.size.y;
            float viewMin = (axis == 0) ? m_ViewBounds.min.x : m_ViewBounds.min.y;
            float contentMin = (axis == 0) ? m_ContentBounds.min.x : m_ContentBounds.min.y;
            float hiddenLength = contentSize - viewSize;
            float contentBoundsMinPosition = viewMin - value * hiddenLength;
            Vector2 anchoredPosition = m_Content.anchoredPosition;
            float current = (axis == 0) ? anchoredPosition.x : anchoredPosition.y;
            float newAnchoredPosition = current + contentBoundsMinPosition - contentMin;
            if (Math.Abs(current - newAnchoredPosition) > 0.01f)
            {
                if (axis == 0)
                {
                    anchoredPosition.x = newAnchoredPosition;
                    m_Velocity.x = 0;
                }
                else
                {
                    anchoredPosition.y = newAnchoredPosition;
                    m_Velocity.y = 0;
                }

                m_Content.anchoredPosition = anchoredPosition;
                UpdateBounds();
            }
        }

        /// <summary>
        /// The view's rect and the content's corners in the view's space; content smaller than the
        /// view is grown to it around the content's pivot, as Unity does.
        /// </summary>
        protected void UpdateBounds()
        {
            Rect view = viewRect.rect;
            m_ViewBounds = new Bounds(view.center, view.size);
            if (m_Content == null)
            {
                m_ContentBounds = new Bounds();
                return;
            }

            m_Content.GetWorldCorners(m_Corners);
            Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int j = 0; j < 4; j++)
            {
                Vector3 v = viewRect.InverseTransformPoint(m_Corners[j]);
                vMin = new Vector3(Math.Min(v.x, vMin.x), Math.Min(v.y, vMin.y), Math.Min(v.z, vMin.z));
                vMax = new Vector3(Math.Max(v.x, vMax.x), Math.Max(v.y, vMax.y), Math.Max(v.z, vMax.z));
            }

            Vector3 contentSize = vMax - vMin;
            Vector3 contentPos = vMin + contentSize * 0.5f;
            Vector2 contentPivot = m_Content.pivot;
            Vector3 excess = m_ViewBounds.size - contentSize;
            if (excess.x > 0)
            {
                contentPos.x -= excess.x * (contentPivot.x - 0.5f);
                contentSize.x = m_ViewBounds.size.x;
            }

            if (excess.y > 0)
            {
                contentPos.y -= excess.y * (contentPivot.y - 0.5f);
                contentSize.y = m_ViewBounds.size.y;
            }

            m_ContentBounds = new Bounds(contentPos, contentSize);
        }

        /// <summary>
        /// Unity skips the y axis when vertical scrolling is off and returns no offset for
        /// unrestricted movement; this stub always checks both the x axis (when horizontal) and the
        /// y axis.
        /// </summary>
        private Vector2 CalculateOffset(Vector2 delta)
        {
            Vector2 offset = Vector2.zero;
            Vector2 min = m_ContentBounds.min;
            Vector2 max = m_ContentBounds.max;
            if (m_Horizontal)
            {
                min.x += delta.x;
                max.x += delta.x;
                float maxOffset = m_ViewBounds.max.x - max.x;
                float minOffset = m_ViewBounds.min.x - min.x;
                if (minOffset < -0.001f)
                {
                    offset.x = minOffset;
                }
                else if (maxOffset > 0.001f)
                {
                    offset.x = maxOffset;
                }
            }

            min.y += delta.y;
            max.y += delta.y;
            float maxOffsetY = m_ViewBounds.max.y - max.y;
            float minOffsetY = m_ViewBounds.min.y - min.y;
            if (maxOffsetY > 0.001f)
            {
                offset.y = maxOffsetY;
            }
            else if (minOffsetY < -0.001f)
            {
                offset.y = minOffsetY;
            }

            return offset;
        }

        private static bool BoundsEqual(Bounds a, Bounds b)
        {
            return a.center == b.center && a.size == b.size;
        }

        private static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.1E-44f);
        }
    }
}
