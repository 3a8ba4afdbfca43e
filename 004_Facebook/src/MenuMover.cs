/*
 * Slides a bottom panel between three anchor positions (Hidden, Closed and Opened) and crossfades
 * its arrow, close button and mission-indicator sprites as it moves. Show, Close and Hide apply
 * the instant parts of each state. StartMove then cancels any running move and starts a timed
 * action that calls Move with progress from 0 to 1, and MoveEnd when it finishes. MoveEnd
 * deactivates the object and its three buttons once Hidden is reached, which is why each public
 * method reactivates the object first. Before each sprite assignment, only the alpha of the shared
 * white colorCache is changed.
 */
using RalroRo;
using UnityEngine;
using UnityEngine.UI;

public class MenuMover : RalroRoBehaviour
{
	/// <summary>
	/// Handle to the running move. It is cancelled before a new move starts and when the object is
	/// disabled.
	/// </summary>
	private ActionManagment.JobCancellationToken MoveToken;

	enum StateEnum
	{
		Hidden,
		Closed,
		Opened
	}

	// Default openned & closed anchor positions
	public Vector2 OpenAnchor;
	public Vector2 ClosedAnchor;
	public Vector2 HiddenAnchor;

	public GameObject OpenInputField;
	public GameObject CloseInputField;

	public Image UpArrow;
	public Image UpGreenIcon;
	public Image CloseButton;

	public GameObject OptionsButton;
	public GameObject MissionsButton;
	public GameObject AchievementsButton;

	public GameObject MissionGreenIcon;

	public float TransitionDuration;

	// Current position
	public Vector2 Anchor
	{
		// Min and max are kept equal, so the rect is pinned to one anchor point and the getter can
		// read either.
		get { return cachedRectTransform.anchorMax; }
		set
		{
			cachedRectTransform.anchorMax = value;
			cachedRectTransform.anchorMin = value;
		}
	}

	// Start position
	private Vector2 startAnchor;

	// Destination position
	private Vector2 destinationAnchor;


	// Target state
	private StateEnum State;

	// Start state
	private StateEnum startState;
	// Target state
	private StateEnum destinationState;

	// Claimable missions ?
	private bool hasClaimable;

	/// <summary>
	/// Cached static delegates receive the instance as an object argument, so starting a move does
	/// not allocate a new closure each time.
	/// </summary>
	private static System.Action<object, float> MoveAction = (o, f) => ((MenuMover)o).Move(f);
	private static System.Action<object> MoveEndAction     = (o) => ((MenuMover)o).MoveEnd();

	// Shared color used for fading sprites
	private static Color colorCache = Color.white;

	//------------------------------------------------------------------------------
	// Summary : Animate this element to opened position.
	//------------------------------------------------------------------------------
	public void Show()
	{
		if (!cachedGameObject.activeInHierarchy)
			cachedGameObject.SetActive(true);

		// Read again on every transition, so the green icon follows the current daily-mission
		// state.
		hasClaimable = TinyData.HasClaimableDailMission;

		MissionGreenIcon.SetActive(hasClaimable);
		CloseInputField.SetActive(true);
		OpenInputField.SetActive(false);

		// Set them instantly when coming from hidden position
		if (State == StateEnum.Hidden)
		{
			// Move does no crossfade when coming from Hidden, so the end alphas are set here:
			// close button opaque, arrow transparent.
			colorCache.a = 1.0f;
			CloseButton.color	= colorCache;
			if (hasClaimable)
				UpGreenIcon.color	= colorCache;

			colorCache.a = 0.0f;
			UpArrow.color		= colorCache;
		}

		// The buttons turn on at the start of the opening move. After Close or Hide they stay on
		// until MoveEnd turns them off.
		OptionsButton.SetActive(true);
		MissionsButton.SetActive(true);
		AchievementsButton.SetActive(true);

		StartMove(OpenAnchor, StateEnum.Opened);
	}

	//------------------------------------------------------------------------------
	// Summary : Animate this element to closed position.
	//------------------------------------------------------------------------------
	public void Close()
	{
		if (!cachedGameObject.activeInHierarchy)
			cachedGameObject.SetActive(true);

		hasClaimable = TinyData.HasClaimableDailMission;

		MissionGreenIcon.SetActive(false);
		CloseInputField.SetActive(false);
		OpenInputField.SetActive(true);

		// Set them instantly when coming from hidden position
		if (State == StateEnum.Hidden)
		{
			// The reverse of Show: arrow opaque, close button transparent.
			colorCache.a = 1.0f;
			UpArrow.color		= colorCache;
			if (hasClaimable)
				UpGreenIcon.color   = colorCache;

			colorCache.a = 0.0f;
			CloseButton.color   = colorCache;
		}

		StartMove(ClosedAnchor, StateEnum.Closed);
	}

	//------------------------------------------------------------------------------
	// Summary : Animate this element to hidemost position.
	//------------------------------------------------------------------------------
	public void Hide()
	{
		if (!cachedGameObject.activeInHierarchy)
			cachedGameObject.SetActive(true);

		// turn off sprites
		colorCache.a = 0.0f;
		// All three sprites become fully transparent, including the green icon, whatever
		// hasClaimable holds.
		UpArrow.color		= colorCache;
		CloseButton.color	= colorCache;
		UpGreenIcon.color	= colorCache;

		CloseInputField.SetActive(false);
		OpenInputField.SetActive(false);

		StartMove(HiddenAnchor, StateEnum.Hidden);
	}

	//------------------------------------------------------------------------------
	// Summary : Animate this element to given position.
	//------------------------------------------------------------------------------
	private void StartMove(Vector2 anchor, StateEnum state)
	{
		// Starting from the current anchor lets a move that interrupts another continue from
		// wherever the panel is.
		startAnchor			= Anchor;
		destinationAnchor	= anchor;

		startState			= State;
		destinationState	= state;

		// State takes the target at once, so calls made during the animation, and MoveEnd, see the
		// destination state.
		State				= state;

		// Cancelling first keeps two moves from driving the anchor at the same time.
		MoveToken.Cancel();
		MoveToken = ActionManagment.ActionManager.CancelableAction(MoveAction,
																   MoveEndAction,
			                                                       this,
			                                                       TransitionDuration,
			                                                       false);
	}

	//------------------------------------------------------------------------------
	// Summary : Move this element based to ( 0 - 1 ) scalar.
	//------------------------------------------------------------------------------
	private void Move(float f)
	{
		Anchor = Vector2.Lerp(startAnchor, destinationAnchor, f);

		// Only moves between Opened and Closed crossfade; moves from or to Hidden change only the
		// anchor. For example, at f = 0.25 while closing, the arrow is at alpha 0.25 and the close
		// button at 0.75.
		if (destinationState == StateEnum.Closed)
		{
			if (startState == StateEnum.Opened)
			{
				colorCache.a = f;
				UpArrow.color		= colorCache;
				if (hasClaimable)
					UpGreenIcon.color   = colorCache;

				colorCache.a = 1.0f - f;
				CloseButton.color   = colorCache;
			}
		}
		else if (destinationState == StateEnum.Opened)
		{
			if (startState == StateEnum.Closed)
			{
				colorCache.a = f;
				CloseButton.color	= colorCache;

				colorCache.a = 1.0f - f;
				UpArrow.color		= colorCache;
				if (hasClaimable)
					UpGreenIcon.color   = colorCache;
			}
		}
	}

	//------------------------------------------------------------------------------
	// Summary : Do extra things after activie.
	//------------------------------------------------------------------------------
	private void MoveEnd()
	{		
		// Deactivating the object here also triggers OnDisable, which cancels the token of the
		// move that just ended.
		if (State == StateEnum.Hidden)
		{
			// disable the game object when hidden
			if (cachedGameObject.activeInHierarchy)
				cachedGameObject.SetActive(false);

			OptionsButton.SetActive(false);
			MissionsButton.SetActive(false);
			AchievementsButton.SetActive(false);
		}
		else
		{
			// Enable the game object if it was disabled
			if (!cachedGameObject.activeInHierarchy)
				cachedGameObject.SetActive(true);
		}

		// Turn off parts
		if (State != StateEnum.Opened)
		{
			// Closed ends with the three buttons off, just like Hidden; only Opened keeps them.
			OptionsButton.SetActive(false);
			MissionsButton.SetActive(false);
			AchievementsButton.SetActive(false);
		}
	}

	private void OnDisable()
	{
		// Stops the action manager from calling Move or MoveEnd while the object is inactive.
		MoveToken.Cancel();
	}
}
