using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Click toggle that swaps the Image sprite between OnSprite and OffSprite.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class SwitchToggle : UIBehaviour, IPointerClickHandler
    {
        public bool IsOn
        {
            get
            {
                return isOn;
            }

            set
            {
                isOn = value;
                // Finds the Image lazily, so the setter also works before it has been assigned.
                if (graphic == null)
                {
                    graphic = GetComponent<Image>();
                }

                graphic.sprite = isOn ? OnSprite : OffSprite;
            }
        }

        public Sprite OffSprite;
        public Sprite OnSprite;
        public Image graphic;
        public UnityEvent OnEnabled;
        public UnityEvent OnDisabled;

        [HideInInspector, SerializeField]
        private bool isOn;

        public void OnPointerClick(PointerEventData eventData)
        {
            // The state flips before the event fires, so listeners already see the new value.
            IsOn = !IsOn;

            if (IsOn)
            {
                OnEnabled.Invoke();
            }
            else
            {
                OnDisabled.Invoke();
            }
        }
    }
}
