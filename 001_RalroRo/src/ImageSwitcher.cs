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

    public bool IsOn
    {
        set { Image.sprite = value ? OnSprite : OffSprite; }
    }
}
