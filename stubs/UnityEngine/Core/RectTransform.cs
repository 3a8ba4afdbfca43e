// Stand-in for Unity's RectTransform: a Transform with anchors, pivot and size inside its parent's rect.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        internal RectTransform() { }

        [NonSerialized] internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [NonSerialized] internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [NonSerialized] internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [NonSerialized] internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        private Rect ParentRect
        {
            get
            {
                RectTransform p = parent as RectTransform;
                return (object)p == null ? new Rect(0f, 0f, 0f, 0f) : p.rect;
            }
        }

        // The point in the parent's space that anchoredPosition is measured from.
        private Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                Vector2 a = new Vector2(m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x, m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y);
                return new Vector2(pr.x + a.x * pr.width, pr.y + a.y * pr.height);
            }
        }

        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                Vector2 size = new Vector2((m_AnchorMax.x - m_AnchorMin.x) * pr.width + m_SizeDelta.x, (m_AnchorMax.y - m_AnchorMin.y) * pr.height + m_SizeDelta.y);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 r = AnchorReference;
                return new Vector2(localPosition.x - r.x, localPosition.y - r.y);
            }
            set
            {
                Vector2 r = AnchorReference;
                localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z);
            }
        }

        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = new Vector2(value.x, value.y); localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }

        public Vector2 anchorMin { get { return m_AnchorMin; } set { List<KeyValuePair<RectTransform, Vector2>> k = KeepAnchored(true); m_AnchorMin = value; Restore(k); } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { List<KeyValuePair<RectTransform, Vector2>> k = KeepAnchored(true); m_AnchorMax = value; Restore(k); } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { List<KeyValuePair<RectTransform, Vector2>> k = KeepAnchored(false); m_SizeDelta = value; Restore(k); } }
        public Vector2 pivot { get { return m_Pivot; } set { List<KeyValuePair<RectTransform, Vector2>> k = KeepAnchored(true); m_Pivot = value; Restore(k); } }

        // anchoredPosition is what a RectTransform keeps when its own or a parent's rect changes (localPosition follows).
        internal List<KeyValuePair<RectTransform, Vector2>> KeepAnchored(bool self)
        {
            List<KeyValuePair<RectTransform, Vector2>> kept = new List<KeyValuePair<RectTransform, Vector2>>();
            if (self) kept.Add(new KeyValuePair<RectTransform, Vector2>(this, anchoredPosition));
            AddChildren(this, kept);
            return kept;
        }

        private static void AddChildren(Transform t, List<KeyValuePair<RectTransform, Vector2>> kept)
        {
            foreach (Transform c in t.m_Children)
            {
                RectTransform rc = c as RectTransform;
                if ((object)rc != null) kept.Add(new KeyValuePair<RectTransform, Vector2>(rc, rc.anchoredPosition));
                AddChildren(c, kept);
            }
        }

        internal static void Restore(List<KeyValuePair<RectTransform, Vector2>> kept)
        {
            foreach (KeyValuePair<RectTransform, Vector2> kv in kept) kv.Key.anchoredPosition = kv.Value;
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta = m_SizeDelta - offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta = m_SizeDelta + offset;
                anchoredPosition += Vector2.Scale(offset, m_Pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect pr = ParentRect;
            Vector2 sd = m_SizeDelta;
            if (axis == Axis.Horizontal) sd.x = size - pr.width * (m_AnchorMax.x - m_AnchorMin.x);
            else sd.y = size - pr.height * (m_AnchorMax.y - m_AnchorMin.y);
            sizeDelta = sd;
        }

        /// <summary>
        /// In this stub, a null array or one with fewer than four elements throws here and in
        /// GetLocalCorners; Unity logs an error and writes no corners.
        /// </summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }
    }
}
