using System;
using System.Collections;
using System.Collections.Generic;
using RalroRo.Attributes;
using RalroRo.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RalroRoSingleton(DontDestroyOnLoad = false, LoadFromPrefab = true, PrefabName = "DescriptionGUIBase")]
public class DescriptionGUIBase<T> : RalroRoSingleton<T>, IPointerClickHandler where T : DescriptionGUIBase<T>
{
	public enum DismissType
	{
		MouseUp,
		NextDown,
		For5Sec,
		Exit,
		UserTrigger,
	}

	/// <summary>
	/// Static and reset to false by every Hide, so it has to be set again before each open that
	/// should use parallax.
	/// </summary>
	public static bool UseParallax = false;
	/// <summary>
	/// Used once by CalculateScale and then reset to zero, so each offset applies to one open only.
	/// </summary>
	public static float OffsetRadius = 0.0f;
	private static Vector2 CalculatedOffsetRadius;

	protected Action OnClickAction;
	protected Action OnCloseAction;
	protected Canvas mainCanvas;
	private Parallax _parallax;

	private bool isOpen;
	private bool hiding;
	protected Vector3 currentPosition;
	protected Vector2 currentScale;

	public TextWithImage textwithimage;
	public Button CloseButton;
	private Coroutine CurrentCoroutine;

	public Image Quote;

	public void OnPointerClick(PointerEventData eventData)
	{
	    if (OnClickAction != null)
	    {
	        OnClickAction();
	    }
	}

	protected virtual int headerFontSize
    {
        get { return 21; }
    }

    protected virtual int descriptionFontSize
    {
        get { return 18; }
    }

    protected virtual int maxPanelWidth
    {
        get { return 480; }
    }

    protected virtual float viewPortXThreshold
    {
        get { return 0.5f; }
    }

    protected virtual float viewPortYThreshold
    {
        get { return 0.5f; }
    }

    /// <summary>
    /// Falls back to a shared screen-space canvas the first time it is needed.
    /// </summary>
    protected virtual Canvas MainCanvas
    {
        get
        {
            if (!mainCanvas)
            {
                mainCanvas = ScreenSpaceCanvas.Get(1010, false);
            }
            return mainCanvas;
        }
    }

    public Parallax parallax
    {
        get
        {
            if (!_parallax)
            {
                _parallax = cachedGameObject.AddComponent<Parallax>();
                _parallax.distanceX = 1;
                _parallax.distanceY = 1;
            }
            return _parallax;
        }
    }

    public override void OnSingletonInitComplete()
    {
        base.OnSingletonInitComplete();
        // Removing before adding stops the handler being subscribed twice if init runs again.
        GameManager.OnLevelLoadStarted -= OnLevelLoad;
        GameManager.OnLevelLoadStarted += OnLevelLoad;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        GameManager.OnLevelLoadStarted -= OnLevelLoad;
    }

    public void OnLevelLoad()
    {
        // Does nothing while a hide is already playing, so that animation is not cut short.
        if (!hiding)
        {
            if (CurrentCoroutine != null)
            {
                StopCoroutine(CurrentCoroutine);
            }
            if (isOpen)
            {
                CurrentCoroutine = StartCoroutine(Hide());
            }
        }
    }

    private bool userTriggeredClose;

    /// <summary>
    /// The scale grows with unscaled time at five times speed, about 0.2 s, so it still plays while
    /// the game is paused.
    /// </summary>
    public IEnumerator Show(DismissType dType)
	{
		userTriggeredClose = false;
		if (UseParallax) parallax.enabled = true;
		var t = 0f;
		var scale = Vector3.zero;
		while (t < 1)
		{
			t += Time.unscaledDeltaTime * 5;
			var berp = MathfHelper.Herp(0f, 1f, t, 0.2f);
			scale.SetLocal(berp * currentScale);
			cachedTransform.localScale = scale;
			yield return null;
		}

	    // Clears a close press left from an earlier showing before the wait starts.
	    xPressed = false;
        scale.SetLocal(currentScale);
		cachedTransform.localScale = scale;
		switch (dType)
		{
			// MouseUp waits only while the button is held; if it was already released, the popup
			// hides at once.
			case DismissType.MouseUp:
				while (Input.GetMouseButton(0))
				{
					yield return null;
				}
				break;
			case DismissType.NextDown:
				while (!Input.GetMouseButton(0) && !Input.anyKey)
				{
					yield return null;
				}
				break;
			case DismissType.Exit:
			    while (!xPressed && !Input.GetMouseButton(0))
			    {
			        yield return null;
			    }
			    break;
            case DismissType.For5Sec:
				yield return new WaitForSeconds(5f);
				break;
			case DismissType.UserTrigger:
                while (!userTriggeredClose)
                {
                    yield return null;
                }
                break;
		}
		
		userTriggeredClose = false;
	    xPressed = false;
		// Hide is started from within Show, so CurrentCoroutine then points to the hide and
		// stopping it cancels the close.
		CurrentCoroutine = StartCoroutine(Hide());
	}

    private bool xPressed = false;
    public void OnXButton()
    {
        xPressed = true;
    }

	public IEnumerator Hide()
	{
		hiding = true;
		var t = 1f;
		var scale = Vector3.zero;
		while (t > 0)
		{
			t -= Time.unscaledDeltaTime * 5;
			var berp = MathfHelper.Herp(0f, 1f, t, 0.2f);
			scale.SetLocal(berp * currentScale);
			cachedTransform.localScale = scale;
			yield return null;
		}
		
		// Ends at exactly zero scale, since the last animation step can stop short of it.
		scale.SetLocal(0, 0);
		cachedTransform.localScale = scale;
		if (UseParallax) parallax.enabled = false;
		// Reset after every hide; see UseParallax.
		UseParallax = false;

		isOpen = false;
		hiding = false;
        if (OnCloseAction != null)
        {
            OnCloseAction();
        }
	}

    public static void TryToOpen(PointerEventData eventData, object item, Action closeAction = null, Action clickAction = null, bool showHelpMessage = true, Action onSuccess = null)
	{
		// Runs on CoroutineHandler so the wait goes on even while the popup object itself is
		// inactive.
		RalroRoSingleton<CoroutineHandler>.Instance.StartCoroutine(RalroRoSingleton<T>.Instance.WaitForDescription(eventData, item, closeAction, clickAction, showHelpMessage, onSuccess));
	}

	/// <summary>
	/// A press is treated as long after 0.5 s of unscaled time while it still counts as a click. If
	/// it stops counting earlier and is not a drag, a hint is shown instead; a drag cancels the
	/// hint.
	/// </summary>
	private IEnumerator WaitForDescription(PointerEventData eventData, object item, Action closeAction = null, Action clickAction = null, bool showHelpMessage = true, Action onSuccess = null)
	{
		var t = 0f;
        var eligibleForShow = showHelpMessage;
		while (t < 0.5f)
		{
		    if (!eventData.eligibleForClick && eligibleForShow)
		    {
                if (!eventData.dragging)
                {
                    ShowHint();
                    yield break;
                }
                else
                {
                    eligibleForShow = false;
                }
            }
			t += Time.unscaledDeltaTime;
			yield return null;
		}
		if (eventData.eligibleForClick)
		{
			Open(eventData.enterEventCamera.ScreenToViewportPoint(eventData.pressPosition), DismissType.MouseUp, item, null, closeAction, clickAction);
            if (onSuccess != null) onSuccess();
		}
		// Clearing the flag stops the same press from also firing a normal click once the popup
		// opens.
		eventData.eligibleForClick = false;
	}

    protected virtual void ShowHint()
    {
        
    }

    /// <summary>
    /// Handles only string and LanguageKey; any other item leaves the previous text as it was.
    /// </summary>
    protected virtual void SetDescriptionFromType(object item)
    {
        if (item is string)
        {
            RalroRoSingleton<T>.Instance.SetDescription((string)item);
        }
        else if (item is LanguageKey)
        {
            RalroRoSingleton<T>.Instance.SetDescription((LanguageKey)item);
        }
    }



	/// <summary>
	/// Init always returns true as written, so the body always runs.
	/// </summary>
	public static void Open(Vector3 viewPort, DismissType dType, object item, Canvas canvas = null, Action closeAction = null, Action clickAction = null)
	{
		if (RalroRoSingleton<T>.Instance.Init(canvas))
		{
            RalroRoSingleton<T>.Instance.OnClickAction = clickAction;
            RalroRoSingleton<T>.Instance.OnCloseAction = closeAction;
		    RalroRoSingleton<T>.Instance.SetDescriptionFromType(item);
            RalroRoSingleton<T>.Instance.open(viewPort, dType);
		}
	}

	public static void Close()
	{
        // Only a show started with UserTrigger checks this flag.
        RalroRoSingleton<T>.Instance.userTriggeredClose = true;
	}

	private void open(Vector3 viewPort)
	{
		open(viewPort, DismissType.MouseUp);
	}

    public static void Move(Vector2 viewPort)
    {
        RalroRoSingleton<T>.Instance.GetComponent<RectTransform>().anchorMax = viewPort + CalculatedOffsetRadius;
        RalroRoSingleton<T>.Instance.GetComponent<RectTransform>().anchorMin = viewPort + CalculatedOffsetRadius;
    }

    [ContextMenu("Validate")]
    public void Validate()
    {
        validation = validationEnumerator();
        StartCoroutine(validation);
    }

    [ContextMenu("Stop Validate")]
    public void StopValidate()
    {
        StopAllCoroutines();
    }

    IEnumerator validation;
    [ExecuteInEditMode]
    IEnumerator validationEnumerator()
    {
        while (true)
        {
            CalculateScale(new Vector2(UnityEngine.Random.value, UnityEngine.Random.value));
            cachedTransform.localScale = currentScale;
            yield return new WaitForSeconds(0.3f);
        }
    }

	/// <summary>
	/// The close button shows only for Exit; the quote image shows for every other type.
	/// </summary>
	private void open(Vector3 viewPort, DismissType dType)
	{
	    CloseButton.gameObject.SetActive(dType == DismissType.Exit);
        Quote.gameObject.SetActive(dType != DismissType.Exit);
        CalculateScale(viewPort);
		if (CurrentCoroutine != null)
		{
			StopCoroutine(CurrentCoroutine);
		}
		hiding = false;
		CurrentCoroutine = StartCoroutine(Show(dType));
	}

	/// <summary>
	/// Picks the popup's direction from the side of the screen the point is on, mirroring scale on
	/// x and y, and keeps the point far enough from the edges for the panel to fit. For example, at
	/// canvas width 1000 and panel width 480, x is kept at or above 0.48 on the right half.
	/// </summary>
	protected virtual void CalculateScale(Vector3 viewPort)
	{
		mainCanvas = MainCanvas;
		var canvasHeight = MainCanvas.GetComponent<RectTransform>().rect.height;
		var canvasWidth = MainCanvas.GetComponent<RectTransform>().rect.width;

		var selfHeight = GetComponent<RectTransform>().rect.height;
		var selfWidth = GetComponent<RectTransform>().rect.width;

        // Keeps the canvas size at least 1 so the fractions below never divide by zero.
        canvasHeight = Mathf.Clamp(canvasHeight, 1, 100000f);
        canvasWidth = Mathf.Clamp(canvasWidth, 1, 100000f);

		if (viewPort.x < viewPortXThreshold)
		{
			if (viewPort.y < viewPortYThreshold)
			{
				currentScale.x = -1;
				currentScale.y = 1;
			viewPort.x = Mathf.Min(viewPort.x, (canvasWidth - selfWidth) / canvasWidth);
			viewPort.y = Mathf.Min(viewPort.y, (canvasHeight - selfHeight) / canvasHeight);
                CalculatedOffsetRadius = new Vector2(OffsetRadius, OffsetRadius);
            }
            else
			{
				currentScale.x = -1;
				currentScale.y = -1;
			viewPort.x = Mathf.Min(viewPort.x,(canvasWidth - selfWidth) / canvasWidth);
			viewPort.y = Mathf.Max(viewPort.y,selfHeight / canvasHeight);
                CalculatedOffsetRadius = new Vector2(OffsetRadius, -OffsetRadius);
            }
		}
		else
		{
			if (viewPort.y < viewPortYThreshold)
			{
				currentScale.x = 1;
				currentScale.y = 1;
			viewPort.x = Mathf.Max(viewPort.x, selfWidth / canvasWidth);
			viewPort.y = Mathf.Min(viewPort.y, (canvasHeight - selfHeight) / canvasHeight);
                CalculatedOffsetRadius = new Vector2(-OffsetRadius, OffsetRadius);
            }
            else
			{
				currentScale.x = 1;
				currentScale.y = -1;
			viewPort.x = Mathf.Max(viewPort.x,	selfWidth / canvasWidth);
			viewPort.y = Mathf.Max(viewPort.y,	selfHeight / canvasHeight);
                CalculatedOffsetRadius = new Vector2(-OffsetRadius, -OffsetRadius);
            }
		}
	    OffsetRadius = 0.0f;
	    GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
	    Move(viewPort);
        
        // Sets world z to zero so the popup stays on the canvas plane.
        this.GetComponent<RectTransform>().position = this.GetComponent<RectTransform>().position.SetZ(0);
		// Flips the text by the same sign as the panel, which keeps it readable when the panel is
		// mirrored.
		textwithimage.transform.localScale = currentScale;
	    
	}

	protected bool Init(Canvas canvas)
	{
	    SetActive(true);
	    cachedTransform.SetParent(canvas ? canvas.transform : MainCanvas.transform, false);
		if (!isOpen)
		{
			isOpen = true;
			return true;
		}
		return true;
	}

	private void SetDescription(LanguageKey key)
    {
        textwithimage.Clear();
        foreach (var t in key.elements)
        {
            textwithimage.AddLine(t);
        }
    }

    private void SetDescription(string item)
	{
		textwithimage.Clear();
		textwithimage.AddLine(TextWithImageLineOption.SetFontSize(descriptionFontSize), item);
    }
}
