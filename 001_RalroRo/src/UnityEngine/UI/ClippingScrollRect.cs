using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A scroll rect that, when a drag ends, eases horizontally to the nearest of PageCount evenly
    /// spaced pages.
    /// </summary>
    public class ClippingScrollRect : ScrollRect
    {
        public int PageCount = 1;
        public float SnapDuration = 0.2f;

        private ActionTweenRunner runner = new ActionTweenRunner();

        public override void OnBeginDrag(PointerEventData eventData)
        {
            runner.Stop();
            base.OnBeginDrag(eventData);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            if (PageCount < 2)
            {
                return;
            }
            float from = horizontalNormalizedPosition;
            float target = Mathf.Round(Mathf.Clamp01(from) * (PageCount - 1)) / (PageCount - 1);
            StopMovement();
            ActionTween.Start(this, ref runner, p => horizontalNormalizedPosition = Mathf.SmoothStep(from, target, p), SnapDuration);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            runner.Stop();
        }
    }
}
