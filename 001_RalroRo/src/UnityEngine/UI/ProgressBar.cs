using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Marker that sits at a fraction of its parent's width by giving both horizontal anchors the
    /// same x.
    /// </summary>
    public class ProgressBar : UIBehaviour
    {
        private RectTransform _rectTransform;

        private RectTransform rectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = GetComponent<RectTransform>();
                }

                return _rectTransform;
            }
        }

        [HideInInspector, SerializeField]
        private float percentage;

        public float Percentage
        {
            get
            {
                return percentage;
            }

            set
            {
                // Not clamped; values outside 0..1 place the marker outside the parent. For
                // example, 0.25 puts both anchors a quarter of the way across.
                percentage = value;
                OnPercentageChanged();
            }
        }

        private void OnPercentageChanged()
        {
            rectTransform.anchorMin = rectTransform.anchorMin.SetX(percentage);
            rectTransform.anchorMax = rectTransform.anchorMax.SetX(percentage);
        }
    }
}
