/*
 * Drives the speech bubbles of three main-menu characters and fills in their campaign completion
 * counts. A message goes through Say, which hides any other character's bubble before Show sets
 * the text and starts a grow animation. Three seconds after the bubble opens, a scheduled Hide
 * shrinks it again. When a hide finishes with no follow-up action, ShoutMan is scheduled after
 * ShoutDelay, so the welcome line repeats until something else speaks. Both coroutines share the
 * isVisible and isTransforming flags, which gate Say, ShoutMan and Hide.
 */
using RalroRo;
using RalroRo.Attributes;
using RalroRo.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------------
// Summary : Main menu NPC dialog messages, level text input fields.
//------------------------------------------------------------------------------
public class MainMenuWorldGUI : RalroRoSingleton<MainMenuWorldGUI>
{	
	// Constants
	public const float ShoutDelay = 9.0f;

	// Action after hide
	private Action onHideAction;

	// Visibility
	private bool isVisible;

	// Working on something ?
	private bool isTransforming;

	// Dialog logic
	private Transform currentBubble;
	/// <summary>
	/// Original scale of the bubble being shown. The animations use only the sign of its x
	/// component, so a mirrored bubble stays mirrored while it grows and shrinks.
	/// </summary>
	private Vector3 prevScale;
	/// <summary>
	/// Character whose bubble was filled last. Say compares against it to decide whether the
	/// visible bubble must be hidden before another one opens.
	/// </summary>
	private LevelSettingTypeEnum lastType;

	// NPC dailog boxes
	public GameObject ManBubble;
	public Text		  ManText;
	private Vector3	  ManScale;

	public GameObject DwarfBubble;
	public Text		  DwarfText;
	private Vector3	  DwarfScale;

	public GameObject ElfBubble;
	public Text		  ElfText;
	private Vector3   ElfScale;

	// Text input fields
	public List<GameObject> InputRects;

	// Camapign completed texts for a character
	public Text ManCompletedText;
	public Text DwarfCompletedText;
	public GameObject DwarfLock;
	public Text ElfCompletedText;
	public GameObject ElfLock;

	//------------------------------------------------------------------------------
	// Summary : RalroRo initialization method.
	//------------------------------------------------------------------------------
	public override void OnSingletonInitComplete()
	{
		base.OnSingletonInitComplete();

		// First Welcome dialog from the NPC
		Invoke("ShoutMan", 1.0f);

		// Scales are read from the scene once, and Show copies one into prevScale whenever a
		// bubble opens. The ShoutMan call above runs a second later, so these are stored before
		// the first bubble appears.
		ManScale   = ManBubble.transform.localScale;
		DwarfScale = DwarfBubble.transform.localScale;
		ElfScale   = ElfBubble.transform.localScale;

		// Setup completed level status for each Character
		SetupCharacterWorldGUIs();
	}

	//------------------------------------------------------------------------------
	// Summary : Say something below Man's head.
	//------------------------------------------------------------------------------
	public void ShoutMan()
	{
		// While a bubble is on screen the shout is skipped and not rescheduled here. The next
		// shout is scheduled when that bubble finishes hiding.
		if (!isVisible)
		{
			// Say last unlocked character's welcome !
			if (TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Elf))
				Say(LevelSettingTypeEnum.Elf, LanguageManager.Get("menu_shout_elf"));
			else if (TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Dwarf))
				Say(LevelSettingTypeEnum.Dwarf, LanguageManager.Get("menu_shout_dwarf"));
			else
				Say(LevelSettingTypeEnum.Man, LanguageManager.Get("menu_shout_man"));
		}
	}
	
	//------------------------------------------------------------------------------
	// Summary : Setup editor references.
	//------------------------------------------------------------------------------
	public override void EditorSetup()
	{
		base.EditorSetup();

		// Auto load text fields
		ManCompletedText   = GetComponentsInChildren<Text>(true).Find(p => p.name == "ManCompletedText");
		DwarfCompletedText = GetComponentsInChildren<Text>(true).Find(p => p.name == "DwarfCompletedText");
		ElfCompletedText   = GetComponentsInChildren<Text>(true).Find(p => p.name == "ElfCompletedText");
		// Autol load lock panels
		DwarfLock = GetComponentsInChildren<Transform>(true).Find(p=> p.name == "DwarfLock").gameObject;
		ElfLock = GetComponentsInChildren<Transform>(true).Find(p=> p.name == "ElfLock").gameObject;
	}

	//------------------------------------------------------------------------------
	// Summary : Setup character Text fields and unlocked states.
	//------------------------------------------------------------------------------
	private void SetupCharacterWorldGUIs()
	{
		// Get completed level list
		List<CompletedLevel> completedLevels = TinyData.Instance.CompletedLevels;
		// Counts come from the total completed-level list in blocks of 24 per character, with the
		// first block for Man. For example, 30 entries give Man min(29, 24) = 24 and Dwarf min(30
		// - 1 - 24, 24) = 5.
		ManCompletedText.text = Mathf.Min(completedLevels.Count - 1, 24) + " / 24";
		
		bool isDwarfUnlocked = TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Dwarf);
		// The lock and the counter are toggled as opposites, so each character shows exactly one
		// of them.
		DwarfLock.SetActive(!isDwarfUnlocked);
		DwarfCompletedText.gameObject.SetActive(isDwarfUnlocked);
		if (isDwarfUnlocked)
		{
			DwarfCompletedText.text = Mathf.Min(completedLevels.Count - 1 - 24, 24) + " / 24";
		}
		
		bool isElfUnlocked = TinyData.IsSettingUnlocked(LevelSettingTypeEnum.Elf);
        ElfLock.SetActive(!isElfUnlocked);
		ElfCompletedText.gameObject.SetActive(isElfUnlocked);
		if (isElfUnlocked)
		{
            // Elf's block starts after 1 + 24 + 24 entries. If all 72 entries are present and the
            // entry at index 71 has at least one star, one more is added: 72 - 49 + 1 = 24, shown
            // as 24 / 24.
            int elfCompleteCount = completedLevels.Count - 1 - 24 - 24;
            if (completedLevels.Count == 72 && completedLevels[71].StarCount > 0)
            {
                elfCompleteCount++;
            }
			ElfCompletedText.text = Mathf.Min(elfCompleteCount, 24) + " / 24";
		}
	}

	//------------------------------------------------------------------------------
	// Summary : Show one of the character's dialog box.
	//------------------------------------------------------------------------------
	public static void Say(LevelSettingTypeEnum type, string message)
	{
		// Requests that arrive while a bubble is growing or shrinking are dropped, not queued.
		if (Instance.isTransforming)
			return;
		
		// Switching characters first hides the current bubble, then opens the new one from the
		// hide callback. If nothing is visible, Hide runs the callback at once.
		if (Instance.lastType != type)
		{
			HideMessage(() =>
				{
					Instance.Show(type, message);
				});
		}
		else
		{
			Instance.Show(type, message);
		}
	}

	//------------------------------------------------------------------------------
	// Summary : Show one of the character's dialog box.
	//------------------------------------------------------------------------------
	private void Show(LevelSettingTypeEnum type, string message)
	{
		switch (type)
		{
			case LevelSettingTypeEnum.Man:
			{
				Instance.currentBubble = Instance.ManBubble.transform;
				Instance.prevScale	   = Instance.ManScale;
				Instance.ManText.text  = message;
				break;
			}
			case LevelSettingTypeEnum.Dwarf:
			{
				Instance.currentBubble = Instance.DwarfBubble.transform;
				Instance.prevScale	   = Instance.DwarfScale;
				Instance.DwarfText.text = message;
				break;
			}
			case LevelSettingTypeEnum.Elf:
			{
				Instance.currentBubble = Instance.ElfBubble.transform;
				Instance.prevScale	   = Instance.ElfScale;
				Instance.ElfText.text  = message;
				break;
			}
		}

		// If the bubble is already open, only its text changes. The Hide scheduled when it opened
		// still fires on its original timer.
		if (!Instance.isVisible)
		{
			Instance.StartCoroutine(Instance.ShowCoroutine());
		}

		Instance.lastType = type;
	}

	//------------------------------------------------------------------------------
	// Summary : Animate dialog box.
	//------------------------------------------------------------------------------
	private IEnumerator ShowCoroutine()
	{
		isTransforming = true;

		float f = 0.0f;
		Vector3 v = Vector3.zero;

		// The bubble is activated at zero scale, so the animation begins from nothing.
		currentBubble.localScale = v;
		currentBubble.gameObject.SetActive(true);

		while (f < 1.0f)
		{
			// At five units per second the grow takes about 0.2 seconds. At 60 frames per second,
			// f rises by about 0.083 per frame, so the grow lasts roughly 12 frames.
			f += Time.deltaTime * 5.0f;

			float f1 = MathfHelper.Herp(0.0f, 1.0f, f, 0.2f);

			// The target magnitude is always 1 and only the sign comes from prevScale, so the
			// stored size matters here only for its direction.
			Vector3Extension.SetLocal(ref v, f1 * Mathf.Sign(prevScale.x), f1);
			currentBubble.localScale = v;

			yield return null;
		}

		// f usually overshoots 1 on the last step, so the scale is set to exactly full size after
		// the loop.
		Vector3Extension.SetLocal(ref v, 1.0f * Mathf.Sign(prevScale.x), 1.0f);
		currentBubble.localScale = v;

		isTransforming = false;
		isVisible = true;

		// Invoke can only call a method without parameters, which is why the parameterless Hide
		// overload exists.
		Invoke("Hide", 3.0f);
	}

	//------------------------------------------------------------------------------
	// Summary : Close dialog box.
	//------------------------------------------------------------------------------
	public static void HideMessage()
	{
		Instance.Hide(null);
	}

	//------------------------------------------------------------------------------
	// Summary : Close dialog box and execute given action after hide is done.
	//------------------------------------------------------------------------------
	public static void HideMessage(Action onAfterHide)
	{
		Instance.Hide(onAfterHide);
	}

	//------------------------------------------------------------------------------
	// Summary : Close dialog box.
	//------------------------------------------------------------------------------
	private void Hide()
	{
		Instance.Hide(null);
	}

	//------------------------------------------------------------------------------
	// Summary : Close dialog box and will execute given action.
	//------------------------------------------------------------------------------
	private void Hide(Action onAfterHide)
	{
		// CancelInvoke stops every pending Invoke on this component, both the timed Hide and a
		// scheduled ShoutMan. A manual hide therefore restarts the shout loop from its own end.
		CancelInvoke();

		// With nothing on screen there is nothing to animate, so the follow-up runs synchronously.
		if (!isVisible)
		{
			if (onAfterHide != null)
				onAfterHide();

			return;
		}

		// Overwriting the stored action also discards an older one, because a timed hide passes
		// null.
		onHideAction = onAfterHide;
		
		StartCoroutine(HideCoroutine());
	}

	//------------------------------------------------------------------------------
	// Summary : Close dialog box with animation.
	//------------------------------------------------------------------------------
	private IEnumerator HideCoroutine()
	{
		isTransforming = true;

		float f = 1.0f;
		Vector3 v = Vector3.zero;

		while (f > 0.0f)
		{
			// Mirrors the grow: f falls from 1 at five units per second, and the scale follows the
			// same curve in reverse.
			f -= Time.deltaTime * 5.0f;

			float f1 = MathfHelper.Herp(0.0f, 1.0f, f, 0.2f);

			Vector3Extension.SetLocal(ref v, f1 * Mathf.Sign(prevScale.x), f1);
			currentBubble.localScale = v;

			yield return null;
		}

		// Forced to zero and deactivated, so no leftover scale remains from the last fractional
		// step.
		Vector3Extension.SetLocal(ref v, 0.0f, 0.0f);
		currentBubble.localScale = v;
		currentBubble.gameObject.SetActive(false);

		isTransforming = false;
		isVisible = false;

		// A follow-up action, such as the Show queued by Say, takes the place of the next shout.
		// Otherwise ShoutMan runs again after ShoutDelay seconds.
		if (onHideAction != null)
			onHideAction();
		else
			Invoke("ShoutMan", ShoutDelay);
	}
}
