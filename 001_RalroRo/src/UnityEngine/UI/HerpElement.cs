using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// Slides its object in (show) and out (hide) along Direction with a Hermite ease over Duration,
    /// then calls back. The shown place is where the object stands when first used; the hidden place
    /// lies one parent size away on the Direction side. force* jump to the final place at once.
    /// </summary>
    public class HerpElement : MonoBehaviour
    {
        public float Duration = 0.5f;

        [SerializeField]
        private Direction m_Direction = Direction.Bottom;

        private ActionTweenRunner runner = new ActionTweenRunner() { continuous = true };

        private bool positionCached;
        private Vector3 shownPosition;

        public float Speed
        {
            get { return 1f / Duration; }
        }

        public Direction Direction
        {
            set { m_Direction = value; }
        }

        public void SetNewDirection(Direction direction)
        {
            m_Direction = direction;
        }

        public void show(Action onDone = null)
        {
            Move(ref runner, true, onDone);
        }

        public void show(ActionTweenRunner tweenRunner, Action onDone = null)
        {
            Move(ref tweenRunner, true, onDone);
        }

        public void hide(Action onDone = null)
        {
            Move(ref runner, false, onDone);
        }

        public void hide(ActionTweenRunner tweenRunner, Action onDone = null)
        {
            Move(ref tweenRunner, false, onDone);
        }

        public void forceShow()
        {
            runner.Stop();
            runner.percentage = 1f;
            CachePosition();
            gameObject.SetActive(true);
            transform.localPosition = shownPosition;
        }

        public void forceHide()
        {
            runner.Stop();
            runner.percentage = 0f;
            CachePosition();
            transform.localPosition = HiddenPosition(false);
        }

        private void OnDisable()
        {
            runner.Stop();
        }

        /// <summary>
        /// The runner's percentage is the place between hidden (0) and shown (1): show plays it
        /// forward, hide backward, so a continuous runner turns back from where it stands.
        /// </summary>
        private void Move(ref ActionTweenRunner tweenRunner, bool showing, Action onDone)
        {
            if (Duration <= 0f)
            {
                if (showing) forceShow(); else forceHide();
                if (onDone != null) onDone();
                return;
            }

            CachePosition();
            if (showing)
            {
                gameObject.SetActive(true);
            }

            Vector3 hidden = HiddenPosition(showing);
            Transform t = transform;
            Vector3 shown = shownPosition;
            ActionTween.Start(this, ref tweenRunner, p =>
            {
                t.localPosition = Vector3.Lerp(hidden, shown, Mathf.SmoothStep(0f, 1f, p));
            }, showing ? Duration : -Duration, onDone);
        }

        private void CachePosition()
        {
            if (!positionCached)
            {
                positionCached = true;
                shownPosition = transform.localPosition;
            }
        }

        private Vector3 HiddenPosition(bool showing)
        {
            Vector2 size = Vector2.zero;
            RectTransform parent = transform.parent as RectTransform;
            if (parent != null)
            {
                size = parent.rect.size;
            }

            switch (m_Direction)
            {
                case Direction.Top:
                    return shownPosition + new Vector3(0f, size.y, 0f);
                case Direction.Bottom:
                    return shownPosition - new Vector3(0f, size.y, 0f);
                case Direction.Left:
                    return shownPosition - new Vector3(size.x, 0f, 0f);
                case Direction.Right:
                    return shownPosition + new Vector3(size.x, 0f, 0f);
                case Direction.LeftToRight:
                    return shownPosition + new Vector3(showing ? -size.x : size.x, 0f, 0f);
                default:
                    return shownPosition + new Vector3(showing ? size.x : -size.x, 0f, 0f);
            }
        }
    }
}
