using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Button that scales up to 1.2 times its Awake scale while pressed and back down in every
    /// other state.
    /// </summary>
    public class PopUpButton : Button
    {
        private Vector3 originalScale;
        private Vector3 targetSize;
        private Vector3 currentScale;
        private Coroutine currentCoroutine;

        private float m_Scale;
        private Transform cachedTransform;

        public PopUpButton()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            cachedTransform = transform;
            originalScale = cachedTransform.localScale;
            // The target is fixed at Awake, so later scale changes to the transform are not picked
            // up.
            targetSize = cachedTransform.localScale * 1.2f;
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            System.Collections.IEnumerator nextCoroutine;

            switch (state)
            {
                case SelectionState.Normal:
                    nextCoroutine = normalState();
                    break;

                case SelectionState.Highlighted:
                    nextCoroutine = normalState();
                    break;

                case SelectionState.Pressed:
                    nextCoroutine = popState();
                    break;

                case SelectionState.Selected:
                    nextCoroutine = normalState();
                    break;

                default:
                    nextCoroutine = normalState();
                    break;
            }

            // Coroutines cannot start on an inactive object. The running one is stopped so the
            // grow and shrink animations never run together.
            if (gameObject.activeInHierarchy)
            {
                if (currentCoroutine != null)
                {
                    StopCoroutine(currentCoroutine);
                }

                currentCoroutine = StartCoroutine(nextCoroutine);
            }
        }

        private System.Collections.IEnumerator normalState()
        {
            while (m_Scale > 0)
            {
                // Steps by at least 0.2 per frame, so a full shrink takes at most five frames. For
                // example, 0.6 goes to 0.4.
                m_Scale -= Mathf.Max(0.2f, Time.unscaledDeltaTime);
                currentScale.x = Mathf.Lerp(originalScale.x, targetSize.x, m_Scale);
                currentScale.y = Mathf.Lerp(originalScale.y, targetSize.y, m_Scale);
                cachedTransform.localScale = currentScale;
                yield return null;
            }
            // Snaps to the exact end state, since the step can overshoot below zero.
            m_Scale = 0;
            currentScale = originalScale;
            cachedTransform.localScale = currentScale;
        }

        private System.Collections.IEnumerator popState()
        {
            while (m_Scale < 1)
            {
                m_Scale += Mathf.Max(0.2f, Time.unscaledDeltaTime);
                currentScale.x = Mathf.Lerp(originalScale.x, targetSize.x, m_Scale);
                currentScale.y = Mathf.Lerp(originalScale.y, targetSize.y, m_Scale);
                cachedTransform.localScale = currentScale;
                yield return null;
            }
            // Snaps to the exact end state, since the step can overshoot above one.
            m_Scale = 1;
            currentScale = targetSize;
            cachedTransform.localScale = currentScale;
        }
    }
}
