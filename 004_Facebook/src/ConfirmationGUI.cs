/*
 * Runs one reusable confirmation dialog, loaded from a prefab as a singleton and attached to a
 * canvas when the singleton finishes initializing. A caller first calls Initialize to clear the
 * last dialog's state, then sets text, sprites, price and the Cancel, Buy, Use and Yes actions,
 * and then calls Draw. Draw turns that stored state into which buttons, images and header are
 * shown and how the panel is sized. Each button handler does nothing while IsActive is false;
 * otherwise it runs its action and then hides the dialog when CanClose is set.
 */
using RalroRo.Attributes;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RalroRoSingleton(LoadFromPrefab = true, PrefabName = "GUI/ConfirmationGUI")]
public class ConfirmationGUI : RalroRoSingleton<ConfirmationGUI>
{
    [HideInInspector]
    [NonSerialized]
    public Canvas CurrentCanvas;

    public Canvas DefaultCanvas;

    public int CanvasLayer = 200;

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

    public int[] ContentTop;

    public int[] PanelSize;

    public GameObject Header;

    public Text HeaderText;

    public RectTransform Panel;

    public RectTransform Content;

    private bool IsHeaderTextSet;

    private bool IsYesTextChanged;

    public static bool AlwaysActive;

    public override void OnSingletonInitComplete()
	{
		base.OnSingletonInitComplete();
		// DefaultCanvas is used when assigned, otherwise a screen-space canvas is fetched for
		// CanvasLayer; passing false to SetParent keeps the prefab's local layout values instead
		// of its world position.
		CurrentCanvas = DefaultCanvas;
		if (CurrentCanvas == null)
		{
			CurrentCanvas = ScreenSpaceCanvas.Get(CanvasLayer);
		}
		base.cachedTransform.SetParent(CurrentCanvas.transform, false);
	}

    /// <summary>
    /// Call before any setter and before Draw, since Draw reads the sprites, actions and flags
    /// reset here; CanClose is not reset, so it carries over from the previous dialog.
    /// </summary>
    public void Initialize()
    {
        base.cachedGameObject.SetActive(true);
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
        ConfirmationGUI.AlwaysActive = false;
    }

    public void SetImageSprite(Sprite sprite)
    {
        ItemImage.sprite = sprite;
        // Showing an item sprite also indents the item row by AdditionalLeftPadding (15 by
        // default), and Initialize puts the indent back to 0.
        ItemHorizontalGroup.padding.left = AdditionalLeftPadding;
    }

    public void SetPrice(int priceInt)
    {
        // One price fills both the buy and the use label, through the localized "yes" and "use"
        // format strings.
        BuyButtonText.text = LanguageManager.GetFormat("yes", new object[] { priceInt});
        UseButtonText.text = LanguageManager.GetFormat("use", new object[] { priceInt});
    }

    public void SetPrice(string priceInt)
    {
        // Same as the int overload, for a price that is already text.
        BuyButtonText.text = LanguageManager.GetFormat("yes", new object[] { priceInt});
        UseButtonText.text = LanguageManager.GetFormat("use", new object[] { priceInt});
    }

    public void SetCancelText(string text)
    {
        CloseButtonText.text = text;
    }

    public void SetBuyText(string text)
    {
        BuyButtonText.text = text;
    }

    public void SetHeaderText(string text)
    {
        HeaderText.text = text;
        // The flag makes Draw show the header and use the header entries of PanelSize and
        // ContentTop.
        IsHeaderTextSet = true;
    }

    public void SetYesText(string text)
    {
        YesButtonText.text = text;
        // The flag stops Draw from overwriting this text with the default "yes_label" string.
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
        // Each image object is shown only when a sprite was assigned after Initialize cleared it.
        BuyButtonImage.gameObject.SetActive(BuyButtonImage.sprite != null);
        UseButtonImage.gameObject.SetActive(UseButtonImage.sprite != null);
        ItemImageObject.SetActive(ItemImage.sprite != null);
        // The Use button shows only when a UseAction is set; spacing is Spacings[0] without it and
        // Spacings[1] with it, so Spacings needs at least two entries.
        if (this.UseAction == null)
        {
            this.UseButton.SetActive(false);
            this.HorizontalGroup.spacing = (float)Spacings[0];
        }
        else
        {
            this.UseButton.SetActive(true);
            this.HorizontalGroup.spacing = (float)Spacings[1];
        }
        this.BuyButton.SetActive(BuyVisible);
        this.CancelButton.SetActive(CancelVisible);
        this.CloseButton.SetActive(CloseVisible);
        this.YesButton.SetActive(YesAction != null);
        if ((YesAction != null) && !IsYesTextChanged)
            YesButtonText.text = LanguageManager.Get("yes_label");
        Header.SetActive(IsHeaderTextSet);
        // The header flag becomes an index, 0 without a header and 1 with one, so PanelSize and
        // ContentTop each need two entries; a header panel takes PanelSize[1] height and
        // ContentTop[1] as content Y.
        var isHeaderActive = IsHeaderTextSet ? 1 : 0;
        Panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, PanelSize[isHeaderActive]);
        Content.anchoredPosition = Content.anchoredPosition.SetY(ContentTop[isHeaderActive]);
    }

    /// <summary>
    /// Hides all five buttons without touching the visibility flags, so a later Draw shows them
    /// again according to those flags.
    /// </summary>
    public void HideButtons()
    {
        CloseButton.SetActive(false);
        UseButton.SetActive(false);
        CancelButton.SetActive(false);
        BuyButton.SetActive(false);
        YesButton.SetActive(false);
    }

    /// <summary>
    /// The four handlers share one pattern: clicks are ignored after Inactivate, the action runs
    /// before the hide, and a null action still lets the dialog close.
    /// </summary>
    public void OnCancelButton()
    {
        if (!IsActive)
            return;

        if (this.CancelAction != null)
        {
            this.CancelAction();
        }
        if (this.CanClose)
        {
            this.Hide();
        }
    }

    public void OnBuyButton()
    {
        if (!IsActive)
            return;

        if (this.BuyAction != null)
        {
            this.BuyAction();
        }
        if (this.CanClose)
        {
            this.Hide();
        }
    }

    public void OnYesButton()
    {
        if (!IsActive)
            return;

        if (this.YesAction != null)
        {
            this.YesAction();
        }
        if (this.CanClose)
        {
            this.Hide();
        }
    }

    public void OnUseButton()
    {
        if (!IsActive)
            return;

        if (this.UseAction != null)
        {
            this.UseAction();
        }
        if (this.CanClose)
        {
            this.Hide();
        }
    }

    public void Hide()
    {
        base.cachedGameObject.SetActive(false);
    }
}
