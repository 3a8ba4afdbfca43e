/*
 * Singleton purchase dialog that callers build up step by step. Initialize shows it and clears the
 * actions, sprites and flags; the setters then fill in text, sprites and actions; Draw applies the
 * visibility and layout these imply. Each button handler does nothing while IsActive is false;
 * otherwise it runs its action if one is set and hides the dialog when CanClose is true. Once the
 * singleton is initialized, the dialog is parented to DefaultCanvas, or to the overlay canvas for
 * CanvasLayer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RalroRo.Attributes.RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/PurchaseGUI")]
public class PurchaseGUI : RalroRoSingleton<PurchaseGUI>
{
    public static bool AlwaysActive = false;

    public int CanvasLayer = 75;

    [NonSerialized]
    [HideInInspector]
    public Canvas CurrentCanvas;

    [HierarchyResolve(Pattern = "ImageText", FilterType = HierarchyFilterTypeEnum.Contains)]
    public GameObject ImageTextObject;

    [HierarchyResolve()]
    public Text ImageText;

    public Canvas DefaultCanvas;

    public GameObject ItemImageObject;
    public Image ItemImage;
    public int AdditionalLeftPadding = 15;
    public Text ItemDescription;

    public HorizontalLayoutGroup ItemHorizontalGroup;

    public GameObject CancelButton;

    public GameObject CloseButton;
    public Text CloseButtonText;

    public GameObject BuyButton;
    public Text BuyButtonText;
    public Image BuyButtonImage;

    public GameObject UseButton;
    public Text UseButtonText;
    public Image UseButtonImage;

    public Text YesButtonText;
    public HorizontalLayoutGroup HorizontalGroup;
    public int[] Spacings;

    public Action CancelAction;
    public Action BuyAction;
    public Action UseAction;
    public Action YesAction;

    public GameObject YesButton;

    public bool CanClose;
    public bool IsActive;
    public bool CancelVisible;
    public bool CloseVisible;
    public bool BuyVisible;

    /// <summary>
    /// Both arrays are indexed 0 without a header and 1 with one, so each needs two entries.
    /// </summary>
    public int[] ContentTop, PanelSize;

    public GameObject Header;
    public Text HeaderText;

    public RectTransform Panel;
    public RectTransform Content;

    /// <summary>
    /// Set by SetHeaderText and SetYesText and cleared by Initialize. Draw reads them to decide
    /// whether to show the header and whether to apply the default yes label.
    /// </summary>
    private bool IsHeaderTextSet;
    private bool IsYesTextChanged;

    public override void OnSingletonInitComplete()
    {
        base.OnSingletonInitComplete();

        // DefaultCanvas is used when assigned; otherwise an overlay canvas for CanvasLayer is
        // fetched. Passing false to SetParent keeps the local layout values rather than the world
        // position.
        CurrentCanvas = DefaultCanvas;

        if (CurrentCanvas == null)
        {
            CurrentCanvas = OverlayCanvas.Get(CanvasLayer);
        }

        cachedTransform.SetParent(CurrentCanvas.transform, false);
    }

    public void Initialize()
    {
        // CanClose is not reset here, so its last value carries over into the next use.
        cachedGameObject.SetActive(true);

        ItemImage.sprite = null;
        ItemHorizontalGroup.padding.left = 0;
        CancelAction = null;
        BuyAction = null;
        UseAction = null;
        YesAction = null;

        BuyButtonImage.sprite = null;
        UseButtonImage.sprite = null;

        IsActive = true;
        CancelVisible = true;
        CloseVisible = true;
        BuyVisible = true;
        IsHeaderTextSet = false;
        IsYesTextChanged = false;
        AlwaysActive = false;
        ImageTextObject.SetActive(false);
    }

    public void SetImageSprite(Sprite sprite)
    {
        ItemImage.sprite = sprite;
        // The extra left padding is added only when an item picture is set; Initialize puts it
        // back to 0.
        ItemHorizontalGroup.padding.left = AdditionalLeftPadding;
    }

    public void SetPrice(int priceInt)
    {
        // Both button labels show the same price, formatted through the "yes" and "use" keys. The
        // string overload does the same for prices that are already formatted.
        BuyButtonText.text = LanguageManager.GetFormat("yes", priceInt);
        UseButtonText.text = LanguageManager.GetFormat("use", priceInt);
    }

    public void SetPrice(string priceInt)
    {
        BuyButtonText.text = LanguageManager.GetFormat("yes", priceInt);
        UseButtonText.text = LanguageManager.GetFormat("use", priceInt);
    }

    public void SetCancelText(string text)
    {
        CloseButtonText.text = text;
    }

    public void SetImageText(string text)
    {
        ImageTextObject.SetActive(true);
        ImageText.text = text;
    }

    public void SetBuyText(string text)
    {
        BuyButtonText.text = text;
    }

    public void SetHeaderText(string text)
    {
        HeaderText.text = text;
        IsHeaderTextSet = true;
    }

    public void SetYesText(string text)
    {
        YesButtonText.text = text;
        IsYesTextChanged = true;
    }

    public void SetPriceSprite(Sprite sprite)
    {
        BuyButtonImage.sprite = sprite;
        UseButtonImage.sprite = sprite;
    }

    public void SetDescription(string description)
    {
        ItemDescription.text = description;
    }

    public void HideCancel()
    {
        CancelVisible = false;
    }

    public void Inactivate()
    {
        IsActive = false;
    }

    public void Draw()
    {
        // Each picture is shown only if its sprite was set since Initialize.
        BuyButtonImage.gameObject.SetActive(BuyButtonImage.sprite != null);
        UseButtonImage.gameObject.SetActive(UseButtonImage.sprite != null);
        ItemImageObject.SetActive(ItemImage.sprite != null);

        // Spacings[0] is used without the Use button and Spacings[1] with it, so the array needs
        // two entries.
        if (UseAction == null)
        {
            UseButton.SetActive(false);
            HorizontalGroup.spacing = Spacings[0];
        }
        else
        {
            UseButton.SetActive(true);
            HorizontalGroup.spacing = Spacings[1];
        }

        BuyButton.SetActive(BuyVisible);
        CancelButton.SetActive(CancelVisible);
        CloseButton.SetActive(CloseVisible);
        YesButton.SetActive(YesAction != null);

        // The default label is applied only when SetYesText was not called since Initialize.
        if (YesAction != null && !IsYesTextChanged)
        {
            YesButtonText.text = LanguageManager.Get("yes_label");
        }

        Header.SetActive(IsHeaderTextSet);
        // Example: after SetHeaderText the index is 1, so PanelSize[1] sets the panel height and
        // ContentTop[1] places the content below the header.
        int index = IsHeaderTextSet ? 1 : 0;

        Panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, PanelSize[index]);
        Content.anchoredPosition = Content.anchoredPosition.SetY(ContentTop[index]);
    }

    public void HideButtons()
    {
        // Hides the buttons directly without touching the flags, so a later Draw shows them again
        // according to those flags and actions.
        CloseButton.SetActive(false);
        UseButton.SetActive(false);
        CancelButton.SetActive(false);
        BuyButton.SetActive(false);
        YesButton.SetActive(false);
    }

    public void OnCancelButton()
    {
        // Inactivate makes every button ignore presses. When the dialog is active, the action runs
        // before the CanClose check.
        if (!IsActive) return;

        if (CancelAction != null)
        {
            CancelAction();
        }

        if (CanClose)
        {
            Hide();
        }
    }

    public void OnBuyButton()
    {
        if (!IsActive) return;

        if (BuyAction != null)
        {
            BuyAction();
        }

        if (CanClose)
        {
            Hide();
        }
    }

    public void OnYesButton()
    {
        if (!IsActive) return;

        if (YesAction != null)
        {
            YesAction();
        }

        if (CanClose)
        {
            Hide();
        }
    }

    public void OnUseButton()
    {
        if (!IsActive) return;

        if (UseAction != null)
        {
            UseAction();
        }

        if (CanClose)
        {
            Hide();
        }
    }

    public void Hide()
    {
        // Hiding only deactivates the object; actions and texts stay until the next Initialize.
        cachedGameObject.SetActive(false);
    }
}
