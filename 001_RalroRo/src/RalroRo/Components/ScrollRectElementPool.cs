/*
 * Keeps one copy of Prefab for each item of an OptimizedVerticalScrollRect that is in view. For
 * each item and its position, NeedElemOnBottom tests the item's band against the rect's view
 * lines. An item leaving view has its copy released, and an item entering view is given a copy,
 * recorded in shownItems and passed to Fill. Each copy in view is then moved to its position.
 * OnScroll caches the rect's side lines for LeftLine and RightLine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RalroRo.Components
{
    /// <summary>
    /// Recycles copies of one ScrollRectElement for an OptimizedVerticalScrollRect: an item in view
    /// gets a copy under the scroll rect's content, filled through Fill; an item out of view gives
    /// its copy back, deactivated, for the next one.
    /// </summary>
    [Serializable]
    public class ScrollRectElementPool : IScrollRectElementBasePool
    {
        public ScrollRectElement Prefab;

        [SerializeField]
        private float m_DefaultHeight = 100f;

        [SerializeField]
        private float m_DefaultWidth = 100f;

        [SerializeField]
        private bool m_ForceCalculate = false;

        public Action<ScrollRectItem, ScrollRectElement> Fill;

        /// <summary>
        /// Deactivated copies, reused last in, first out.
        /// </summary>
        private List<ScrollRectElement> freeElements = new List<ScrollRectElement>();
        /// <summary>
        /// Items that currently hold a copy; RefreshFills and ResetPool walk this list.
        /// </summary>
        private List<ScrollRectItem> shownItems = new List<ScrollRectItem>();
        private float leftLine;
        private float rightLine;

        public float DefaultHeight
        {
            get { return m_DefaultHeight; }
        }

        public float DefaultWidth
        {
            get { return m_DefaultWidth; }
        }

        public bool ForceCalculate
        {
            get { return m_ForceCalculate; }
        }

        public float LeftLine
        {
            get { return leftLine; }
        }

        public float RightLine
        {
            get { return rightLine; }
        }

        /// <summary>
        /// Example, vertical: bottomLine -500, topLine 0, an item 100 high at pos -450 gives -450
        /// &gt; -500 and -550 &lt; 0, so it is in view. Both paths return false.
        /// </summary>
        public bool NeedElemOnBottom(ScrollRectItem item, int i, float pos, bool horizontal, bool all)
        {
            var scrollRect = (OptimizedVerticalScrollRect)item.ScrollRectInterface;
            // The same band test as the scroll rect's: items run down from 0 (vertical) or right
            // from 0 (horizontal).
            bool inView = horizontal
                ? pos + item.width > scrollRect.leftLine && pos < scrollRect.rightLine
                : pos > scrollRect.bottomLine && pos - item.height < scrollRect.topLine;

            if (!inView)
            {
                // Only an item that still holds a copy is released, so an item that stays out of
                // view costs nothing.
                if (item.uiItem != null)
                {
                    Release(item);
                }
                return false;
            }

            // Only an item without a copy gets one and is filled. An item already shown keeps its
            // copy and is only moved, so Fill runs once each time the item comes into view.
            if (item.uiItem == null)
            {
                item.uiItem = Spawn(scrollRect.content);
                shownItems.Add(item);
                if (Fill != null)
                {
                    Fill(item, item.uiItem);
                }
            }

            // The position is set on every call, so scrolling moves the shown copies; a copy
            // without a RectTransform is left where it is.
            var rectTransform = item.uiItem.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                rectTransform.anchoredPosition = horizontal ? new Vector2(pos, 0f) : new Vector2(0f, pos);
            }
            return false;
        }

        public void OnScroll(OptimizedVerticalScrollRect scrollRect)
        {
            leftLine = scrollRect.leftLine;
            rightLine = scrollRect.rightLine;
        }

        public void RefreshFills()
        {
            if (Fill == null)
            {
                return;
            }
            for (int i = 0; i < shownItems.Count; i++)
            {
                Fill(shownItems[i], shownItems[i].uiItem);
            }
        }

        public void ResetPool()
        {
            // Walks backwards because Release removes each item from shownItems.
            for (int i = shownItems.Count - 1; i >= 0; i--)
            {
                Release(shownItems[i]);
            }
        }

        private ScrollRectElement Spawn(RectTransform parent)
        {
            ScrollRectElement element;
            // Reuses the last freed copy. Only a new copy is parented to content; a reused one
            // keeps the parent it was first given.
            if (freeElements.Count > 0)
            {
                element = freeElements[freeElements.Count - 1];
                freeElements.RemoveAt(freeElements.Count - 1);
            }
            else
            {
                element = UnityEngine.Object.Instantiate(Prefab);
                element.transform.SetParent(parent, false);
            }
            // Needed for reused copies, which Release deactivated.
            element.gameObject.SetActive(true);
            return element;
        }

        private void Release(ScrollRectItem item)
        {
            shownItems.Remove(item);
            if (item.uiItem != null)
            {
                item.uiItem.gameObject.SetActive(false);
                freeElements.Add(item.uiItem);
            }
            // Cleared last, so the item gets a fresh copy when it comes back into view.
            item.uiItem = null;
        }
    }
}
