/*
 * Drives one day tile in the story level selector. EditorSetup rebuilds the tile's hierarchy at
 * edit time: it swaps the level picture for a grayscale image, collects and sorts the star images,
 * turns off raycasts on every graphic, and recreates a full-size "ButtonHolder" child whose Button
 * calls OnClick. Setup shows the tile unlocked or locked depending on how many entries
 * TinyData.CompletedLevels holds, and OnClick repeats that test before opening the level. Lerp
 * animates the tile from a start position to EndPosition through ActionManager, optionally after a
 * delay, and bumps StoryGUI.Faded when it finishes.
 */
using ActionManagment;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DayFragmentGUI : RalroRoBehaviour
{
    /// <summary>
    /// These lambdas capture nothing, so one shared delegate serves every tile; ActionManager hands
    /// the tile back as the state object, which is cast to reach the instance method.
    /// </summary>
    public static Action<object> DelayAction = o => ((DayFragmentGUI)o).StartLerp();
    public static Action<object, float> LerpAction = (o, f) => ((DayFragmentGUI)o).Lerping(f);
    public static Action<object> LerpEndAction = o => ((DayFragmentGUI)o).LerpEnd();

    /// <summary>
    /// Uniform scale applied to the lock picture on locked tiles.
    /// </summary>
    private const float LockSize = 0.7f;

    public JobCancellationToken DelayToken;

    public JobCancellationToken LerpToken;

    public Text DayText;

    public List<Image> Stars;

    public UIGrayscaleImage LevelImage;

    public GameObject ButtonObject;

    public Vector3? EndPosition;

    private int LevelIndex;

    private float lerpDuration;
    
    private Vector3 startPosition;

    public override void EditorSetup()
    {
        base.EditorSetup();
        {
            var smoke = Array.Find(GetComponentsInChildren<Image>(true), p => p.name == "Smoke");

            if (smoke != null)
                GameObject.DestroyImmediate(smoke);
        }

        {
            // Removes the plain Image from the LevelImage child before a UIGrayscaleImage is
            // looked up or added on the same object below.
            var smoke = Array.Find(GetComponentsInChildren<Image>(true), p => p.name == "LevelImage");

            if (smoke != null)
                GameObject.DestroyImmediate(smoke);
        }

        {
            // Expects a child named LevelImage; preserveAspect is set only when the grayscale
            // component is newly added.
            var gObject = Array.Find(GetComponentsInChildren<Transform>(true), p => p.name == "LevelImage");
            var grayscaleImag = gObject.gameObject.GetComponent<UIGrayscaleImage>();
            if (grayscaleImag == null)
            {
                grayscaleImag = gObject.gameObject.AddComponent<UIGrayscaleImage>();
                grayscaleImag.preserveAspect = true;
            }
            LevelImage = grayscaleImag;
        }

        // Ordinal name sorting fixes which star is index 0, 1 and 2 as Setup uses them.
        Stars = GetComponentsInChildren<Image>(true).ToList().FindAll(p => p.name.Contains("Star"));
        Stars.Sort((Image a, Image b) => a.name.CompareTo(b.name));

        // Graphics stop catching raycasts, leaving clicks to the button child that is created
        // after this loop.
        foreach(var graph in this.cachedTransform.GetComponentsInChildren<Graphic>(true))
        {
            graph.raycastTarget = false;
        }

        // remove other ones
        {
            var bonusButton = cachedGameObject.GetComponent<Button>();
            if (bonusButton != null)
                GameObject.DestroyImmediate(bonusButton);

            var animator = cachedGameObject.GetComponent<TinyButtonAnimator>();
            if (animator != null)
                GameObject.DestroyImmediate(animator);
        }

        // destroy button I placed already
        string buttonName = "ButtonHolder";
        // A holder left by an earlier run is destroyed first, so repeated EditorSetup calls do not
        // stack duplicate buttons.
        var bh = Array.Find(GetComponentsInChildren<Transform>(true), p => p.name == buttonName);
        if (bh != null)
            GameObject.DestroyImmediate(bh.gameObject);

        ButtonObject = new GameObject(buttonName);
        var rt = ButtonObject.AddComponent<RectTransform>();
        rt.SetParent(this.cachedTransform, false);
        // Anchors 0 to 1 with zero offsets stretch the holder over the whole tile.
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;

        var buttonAnimator = ButtonObject.AddComponent<TinyButtonAnimator>();
        buttonAnimator.ReferenceTransform = this.cachedTransform;

        var raycast = ButtonObject.AddComponent<PointerRaycastReceiver>();

        var buttonComponent = ButtonObject.AddComponent<Button>();
        buttonComponent.transition = Selectable.Transition.None;
        // The listener is found by reflection on the name "OnClick", so renaming that method
        // breaks this lookup.
        buttonComponent.SetButtonPersistentListener(this, typeof(DayFragmentGUI).GetMethod("OnClick"));
    }

    public void Setup(int currentIndex)
	{
        this.LevelIndex = currentIndex;
        // Day numbers wrap every 24 levels: index 25 shows day 2, since 25 % 24 + 1 = 2; the level
        // sprite uses the same modulo.
        DayText.text = string.Format(LanguageManager.Get("level_selector_day_format"), LanguageManager.Get("level_selector_day"), (currentIndex % 24) + 1);

        // A level counts as unlocked when its index is below the number of completed entries: with
        // 3 entries, indices 0 to 2 are open.
        if (TinyData.Instance.CompletedLevels.Count - 1 >= currentIndex)
        {
            LevelImage.transform.localScale = Vector3.one;
            LevelImage.sprite = ScriptableObjectBase<Images>.Instance.GetSpriteForLevel(TinyData.Instance.SelectedSetting, currentIndex % 24);

            for (int i = 0, j = Stars.Count; i < j; i++)
            {
                // Star i uses OnSprite when the level's StarCount is greater than i, so a
                // StarCount of 2 lights stars 0 and 1 and leaves star 2 off.
                Stars[i].sprite = TinyData.Instance.CompletedLevels[currentIndex].StarCount > i ? RalroRoSingleton<StoryGUI>.Instance.OnSprite : RalroRoSingleton<StoryGUI>.Instance.OffSprite;
            }
        }
        else
        {
            LevelImage.transform.localScale = new Vector3(LockSize, LockSize, LockSize);
            LevelImage.sprite = RalroRoSingleton<StoryGUI>.Instance.LockSprite;
            // The locked branch hides stars 0 to 2 by index, so Stars must hold at least three
            // images.
            Stars[0].gameObject.SetActive(false);
            Stars[1].gameObject.SetActive(false);
            Stars[2].gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        if (TinyData.Instance.CompletedLevels.Count - 1 >= this.LevelIndex)
        {
            TinyData.Instance.SelectedLevel = this.LevelIndex;
            // Level 0 loads the next scene directly and is skipped while a load is in progress;
            // other levels close the story view, restore the menu UI, parallax and blur, then go
            // to the smith screen.
            if (this.LevelIndex == 0)
            {
                if (LoadingHandler.IsLoading)
                    return;
                GameManager.LoadLevel(TinyData.NextSceneName);
            }
            else
            {
                RalroRoSingleton<StoryGUI>.Instance.ForceHide();
                RalroRoSingleton<MainMenuControl>.Instance.ReactivateBaseUIs();
                RalroRoSingleton<MenuCamera>.Instance.ParallaxScript.enabled = true;
                RalroRoSingleton<PostEffectManager>.Instance.EndBlur();

                RalroRoSingleton<MainMenuControl>.Instance.GotoSmith();
            }
        }
        else
        {
            Debug.Log("Cant open it yet");
        }
    }

	public void Lerp(Vector3 sp, float duration, float delay)
	{
		// Start position and duration are stored first because StartLerp and every Lerping call
		// read them later.
		this.startPosition = sp;
        lerpDuration = duration;
        // A positive delay defers StartLerp through DelayAction; zero or negative starts at once.
        if (delay > 0)
        {
            DelayToken = ActionManager.CancelableAction(DayFragmentGUI.DelayAction, this, delay, true);
        }
        else
        {
            StartLerp();
        }
    }

    public void CancelLerp()
    {
        DelayToken.Cancel();
        LerpToken.Cancel();
    }

    public void StartLerp()
    {
        LerpToken = ActionManager.CancelableAction(DayFragmentGUI.LerpAction, DayFragmentGUI.LerpEndAction, this, lerpDuration, false);
    }

    public void Lerping(float f)
    {
        this.cachedRectTransform.localScale = Vector3.zero.Lerp(Vector3.one, f);
        // EndPosition must be set before the lerp runs, because reading Value on a null Vector3?
        // throws InvalidOperationException.
        this.cachedRectTransform.position = Vector3.Slerp(this.startPosition, EndPosition.Value, f);
    }

    public void LerpEnd()
    {
        this.cachedRectTransform.localScale = Vector3.one;
        this.cachedRectTransform.position = EndPosition.Value;
        // Faded rises by one for each tile that finishes its lerp.
        RalroRoSingleton<StoryGUI>.Instance.Faded++;
    }

    /// <summary>
    /// Pending delay and lerp callbacks are cancelled when the tile is disabled.
    /// </summary>
    private void OnDisable()
    {
        DelayToken.Cancel();
        LerpToken.Cancel();
    }
}
