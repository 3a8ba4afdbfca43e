/*
 * Marks a UI object as one step of a tutorial sequence and drives that step's finger hint, message
 * and completion. TutorialManager calls OnChange on the element whose SequenceID and Step match
 * its state. The element then shows its hint and message, stays interactable while other canvases
 * are locked, and hooks its Button's click to Complete. Complete hides the hint and message and
 * runs step-specific setup, often adding the next step's element at runtime. It then reports to
 * TutorialManager, which advances the step and searches again.
 */
using RalroRo;
using RalroRo.Attributes;
using RalroRo.Extensions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;

public class TutorialElement : UIBehaviour
{
    public const int DefaultMessageValue = -1;
    public int SequenceID;
    public int Step;
    public int NextStep;
    public bool IsFinal;
    public bool DontMovePanel;
    public bool ContinousMessage;

    public Transform FingerTransform;

    public int MessageID = DefaultMessageValue;
    public int MessageIndex = DefaultMessageValue;

    public Transform MessageTransform;

    public static bool DisableStart;

    [EnumFlag]
    public TutorialElementTypeEnum Type = TutorialElementTypeEnum.Finger;

    public bool HasFinger
    {
        get { return (Type & TutorialElementTypeEnum.Finger) == TutorialElementTypeEnum.Finger; }
    }

    public bool HasMessage
    {
        get { return (Type & TutorialElementTypeEnum.Message) == TutorialElementTypeEnum.Message; }
    }

    public HerpElement HerpToWait;

    public GameObject MessageDrawer;

    protected override void OnEnable()
    {
        base.OnEnable();

        // Only the first step starts a sequence, and DisableStart suppresses that; StartSequence
        // itself ignores sequences that are already active or cannot show.
        if (Step == 0 && !DisableStart)
        {
            TutorialManager.StartSequence(SequenceID);
        }
    }

    public void OnChange()
    {
        if (SequenceID == TutorialManager.ActiveTutorialID && Step == TutorialManager.CurrentStep)
        {
			OnTutorialActivation ();

            Debug.Log(TutorialManager.ActiveTutorialID + " is Active, Step- " + Step + " Finger: " + HasFinger
                + " Message: " + HasMessage + " isFinal: " + IsFinal, gameObject);

            // Reset so Complete can run again if this element is activated a second time.
            Completed = false;

            if (HasFinger)
            {
                FingerHintGUI.Point(GetViewPort);
            }

            if (HasMessage)
            {
                if (MessageDrawer)
                {
                    MessageDrawer.GetComponent<IMessageDrawer>().Draw(this);
                }
                else
                {
                    RalroRoSingleton<MessageGUI>.Instance.Show(this, GetMessageViewPort);
                }
            }

            var canvasGroup = GetComponent<CanvasGroup>();

            if (canvasGroup == null)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }

            // ignoreParentGroups keeps this element clickable after FindNextItem calls
            // RefreshGroups(true), which makes the other canvas groups non-interactable.
            canvasGroup.interactable = true;
            canvasGroup.ignoreParentGroups = true;
        }

        // This runs whether or not this element is the current step. Removing the listener before
        // adding it keeps repeated OnChange calls from registering Complete twice.
        if (HasFinger)
        {
            ClickHandler = GetComponent<Selectable>();

            if (ClickHandler)
            {
                var button = ClickHandler as Button;

                if (button)
                {
                    button.onClick.RemoveListener(Complete);
                    button.onClick.AddListener(Complete);
                }
            }
        }
    }

    private Selectable ClickHandler;

    public Vector2 GetViewPort
    {
        get { return CalcViewPort(FingerTransform); }
    }

    public Vector2 GetMessageViewPort
    {
        get { return CalcViewPort(MessageTransform); }
    }

    public Vector2 CalcViewPort(Transform from)
    {
        var target = from;

        if (target == null)
        {
            target = transform;
        }

        // The element must sit under a Canvas. Without a world camera the position is read as
        // screen pixels: (540, 960) on a 1080x1920 screen gives (0.5, 0.5).
        var camera = GetComponentInParent<Canvas>().worldCamera;

        if (camera == null)
        {
            return new Vector2(target.position.x / Screen.width, target.position.y / Screen.height);
        }

        return camera.WorldToViewportPoint(target.position);
    }

    private void LateUpdate()
    {
        if (SequenceID == TutorialManager.ActiveTutorialID && Step == TutorialManager.CurrentStep)
        {
            // The hint follows its target every frame, so a moving target stays pointed at. The
            // Return key completes the step from the keyboard.
            FingerHintGUI.Move(GetViewPort);

            if (Input.GetKeyDown(KeyCode.Return))
            {
                Complete();
            }
        }
    }

    internal bool Completed = false;

    public void Complete()
    {
        // Stops a second completion from the button listener or the Return key.
        if (Completed)
        {
            return;
        }

        // These steps cannot finish until SmithJobs holds at least 10 entries, or 5 for the bow
        // step; until then the call is ignored.
        if ( TutorialManager.Tutorial_Smith_Produce && TinyData.Instance.SmithJobs.Count < 10 )
        {
            return;
        }
		
        if ( TutorialManager.Tutorial_Bow_Produce && TinyData.Instance.SmithJobs.Count < 5 )
        {
            return;
        }

		// Captured before the manager runs, because TutorialManager.Completed resets
		// ActiveTutorialID to -1 after a final step.
		var prevTutorial = TutorialManager.ActiveTutorialID ;
		
        OnTutorialElementCompleted();

        Completed = true;

        if (HasFinger)
        {
            FingerHintGUI.Complete();
        }

        if (HasMessage)
        {
            if (MessageDrawer)
            {
                MessageDrawer.GetComponent<IMessageDrawer>().Close();
            }
            else if (!ContinousMessage)
            {
                RalroRoSingleton<MessageGUI>.Instance.Hide();
            }
        }

        TutorialManager.Completed(this);

        var canvasGroup = GetComponent<CanvasGroup>();

        if (canvasGroup)
        {
			if( prevTutorial != 25 )
				{
					canvasGroup.interactable = false; 
				}
        
            // Removing the group drops the ignoreParentGroups override added in OnChange, so the
            // element follows its parent groups again.
            Destroy(canvasGroup);
        }
    }

    /// <summary>
    /// Runs before TutorialManager.Completed advances the step, so these checks see the step being
    /// finished. Each branch tests a distinct sequence and step pair, so at most one runs per call.
    /// Most add the next step's element to a SmithGUI node, and FindNextItem then finds it by
    /// SequenceID and Step. Example: finishing step 4 of sequence 2 adds the step-5 message element
    /// on SmithNode.
    /// </summary>
    private void OnTutorialElementCompleted()
    {
        if (TutorialManager.Tutorial_Frost_Select)
        {
            RalroRoSingleton<TutorialControl>.Instance.ConsumeSignal();
        }

        if (TutorialManager.Tutorial_ArmorPiercing_Select)
        {
            RalroRoSingleton<TutorialControl>.Instance.ConsumeSignal();
        }

        if (TutorialManager.Tutorial_Smith_LetMeShowYouWhatICanDo)
        {
            var baseNode = RalroRoSingleton<SmithGUI>.Instance.SmithNode;

            var element = baseNode.AddComponent<TutorialElement>();
            element.SequenceID = 2;
            element.Step = 5;
            element.Type = TutorialElementTypeEnum.Message;
            element.MessageID = 2;
            element.MessageIndex = 9;
            element.DontMovePanel = true;
            element.ContinousMessage = true;
        }

        if (TutorialManager.Tutorial_Smith_Top_Panel)
        {
            var baseNode = RalroRoSingleton<SmithGUI>.Instance.SmithNode;

            var element = baseNode.AddComponent<TutorialElement>();
            element.SequenceID = 2;
            element.Step = 6;
            element.Type = TutorialElementTypeEnum.Message;
            element.MessageID = 2;
            element.MessageIndex = 2;
            element.DontMovePanel = true;
            element.ContinousMessage = true;
        }
        if (TutorialManager.Tutorial_Smith_Bottom_Panel)
        {
            var baseNode = RalroRoSingleton<SmithGUI>.Instance.ArrowItems[0].gameObject;

            var element = baseNode.AddComponent<TutorialElement>();
            element.SequenceID = 2;
            element.Step = 7;
            element.Type = TutorialElementTypeEnum.Finger | TutorialElementTypeEnum.Message;
            element.MessageID = 2;
            element.MessageIndex = 3;
            element.MessageTransform = RalroRoSingleton<SmithGUI>.Instance.TutorialInput_2_7;
            element.ContinousMessage = true;
        }
        if (TutorialManager.Tutorial_Smith_Produce)
        {
            RalroRoSingleton<SmithGUI>.Instance.ArrowItems[0].enabled = false;
            var baseNode = RalroRoSingleton<SmithGUI>.Instance.SpeedUpButtonNode;

            var				element = baseNode.AddComponent<TutorialElement>();
						element.SequenceID = 2;
						element.Step = 8;
						element.Type = TutorialElementTypeEnum.Finger | TutorialElementTypeEnum.Message;
						element.MessageID = 2;
						element.MessageIndex = 4;
						element.ContinousMessage = true;
						element.DontMovePanel = true;
        }

        if (TutorialManager.Tutorial_Smith_SpeedUp)
        {
            var baseNode = RalroRoSingleton<SmithGUI>.Instance.SmithNode;

            var element = baseNode.AddComponent<TutorialElement>();
            element.SequenceID = 2;
            element.Step = 9;
            element.Type = TutorialElementTypeEnum.Message;
            element.MessageID = 2;
            element.MessageIndex = 5;
            element.ContinousMessage = true;
        }

        if (TutorialManager.Tutorial_Smith_Store_Info)
        {
            RalroRoSingleton<SmithGUI>.Instance.ShowStoreUpgradeGUI();
            var baseNode = RalroRoSingleton<SmithGUI>.Instance.StorePlusSignNode;

            var element = baseNode.AddComponent<TutorialElement>();
            element.SequenceID = 2;
            element.Step = 10;
            element.Type = TutorialElementTypeEnum.Finger | TutorialElementTypeEnum.Message;
            element.MessageID = 2;
            element.MessageIndex = 6;
            element.DontMovePanel = true;
            element.ContinousMessage = false;
            
        }

        if (TutorialManager.Tutorial_Smith_Store_Upgrade_Purchase)
        {
           var baseNode = RalroRoSingleton<SmithGUI>.Instance.SmithNode;
 

            var element = baseNode.AddComponent<TutorialElement>();
            element.SequenceID = 2;
            element.Step = 12;
            element.Type = TutorialElementTypeEnum.Message ;
            element.MessageID = 2;
            element.MessageIndex = 7;
            element.ContinousMessage = true;
           
        }
		
        if (TutorialManager.Tutorial_Smith_Last_Info)
        {
			MenuGUI.ShowStartGame ();
        }

            if (TutorialManager.Tutorial_Bow_Produce)
            {
                 TutorialControl .AdditionalTutorial = 7;
            }
		
	}
	
	/// <summary>
	/// Runs when this element becomes the active step, before its hint and message appear, so the
	/// smith panels the step refers to are shown first.
	/// </summary>
	private void OnTutorialActivation()
	{
		if( TutorialManager.Tutorial_Smith_Top_Panel )
		{
			RalroRoSingleton<SmithGUI>.Instance.ShowTopGUI();
		}
		
        if ( TutorialManager.Tutorial_Smith_Bottom_Panel )
        {			
			RalroRoSingleton<SmithGUI>.Instance.ShowBottomGUI();
			RalroRoSingleton<SmithGUI>.Instance.ShowMiddleGUI();
        }
	}
}
