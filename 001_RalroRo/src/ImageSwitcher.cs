using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows OnSprite or OffSprite on the image as IsOn is set.
/// </summary>
public class ImageSwitcher : MonoBehaviour
{
    public Image Image;
    public Sprite OnSprite;
    public Sprite OffSprite;

    private bool isOn;

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            isOn = value;
            if (Image == null)
            {
                Image = GetComponent<Image>();
            }
            if (Image != null)
            {
                Image.sprite = isOn ? OnSprite : OffSprite;
            }
        }
    }
}
