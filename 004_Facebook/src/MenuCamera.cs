/*
 * Singleton menu camera that moves between two fixed views, characters and blacksmith, taken from
 * CameraTransforms and LookAtTransforms indexed by the LookAtTypeEnum value. On the first awake it
 * records, for each view, the offset SafeFrame adds to the authored position, then snaps to the
 * starting view. SetLookAt either snaps at once or runs a timed move while fading a tree-motion
 * overlay up and down. LateUpdate keeps the camera facing the current target except during moves,
 * when StopLookat is set.
 */
using System;
using ActionManagment;
using UnityEngine;
using ParallaxManagement;
using SafeFrameManagment;

public class MenuCamera : RalroRoSingleton<MenuCamera>
{
    #region Const Parameters

    private const string TINT_COLOR_SHADER_FIELD = "_TintColor";
    /// <summary>
    /// Per view index, the shift SafeFrame applied to the authored camera position; only its z part
    /// is used when placing the camera.
    /// </summary>
    private static Vector3[] AspectRatioDifferences = new Vector3[2];
    private static float CloseZ = -3.87f;
    private static float FarZ = -3.87f;

    #endregion

    #region Static Action Methods

    /// <summary>
    /// Overlay alpha is half the progress, so it peaks at 0.5; FadeDown runs it back from 0.5 to 0.
    /// Example: progress 0.4 gives 0.2 here and 0.3 in FadeDown.
    /// </summary>
    private static Action<object, float> FadeUp = (o, f) =>
    {
        var camera = (MenuCamera)o;
        camera.TreeMotionRenderer.sharedMaterial.SetColor(TINT_COLOR_SHADER_FIELD, camera.TreeMotionColor.SetAlpha(f / 2));
    };

    private static Action<object, float> FadeDown = (o, f) =>
    {
        var camera = (MenuCamera)o;
        camera.TreeMotionRenderer.sharedMaterial.SetColor(TINT_COLOR_SHADER_FIELD, camera.TreeMotionColor.SetAlpha((1 - f) / 2));
    };

    private static Action<object> Deactivate = (o) =>
    {
        ((MenuCamera)o).TreeMotionRenderer.gameObject.SetActive(false);
    };

    /// <summary>
    /// Starts the fade-down job, which hides the overlay object when it finishes.
    /// </summary>
    private static Action<object> FadeDownDelay = (o) =>
    {
        var cam = (MenuCamera)o;
        cam.FadeDownToken = ActionManager.CancelableAction(FadeDown, Deactivate, o, cam.TreeMotionFadeDelay);
    };

    /// <summary>
    /// Interpolates between the static start and end pose filled by SetLookAt; static fields let
    /// this static delegate read them.
    /// </summary>
    private static Action<object, float> Turn = (o, f) =>
    {
        var cam = (MenuCamera)o;
        cam.cachedTransform.position = Vector3.Lerp(startPosition, endPosition, f);
        cam.cachedTransform.rotation = Quaternion.Slerp(startRotation, endRotation, f);
    };

    /// <summary>
    /// Restores look-at tracking and parallax once the move is done; parallax recaches the final
    /// position first so it does not pull the camera back.
    /// </summary>
    private static Action<object> TurnEnd = (o) =>
    {
        var cam = (MenuCamera)o;
        cam.StopLookat = false;
        cam.ParallaxScript.enabled = true;
        cam.ParallaxScript.RecachePosition();
        RequestStopChange();
    };

    #endregion

    #region Parameters

    public float DistanceZ = -1.5f;
    public float BlurFadeDuration = 0.5f;
    public float BlurFadeDownDuration = 0.7f;
    public float RepositionDuration = 1f;
    public float DayDelay = 0.065f;
    public float MoveDuration = 1f;
    private JobCancellationToken FadeUpToken;
    private JobCancellationToken FadeDownToken;
    private JobCancellationToken FadeDownDelayToken;
    private JobCancellationToken TurnToken;
    private JobCancellationToken EndToken;
    public LookAtTypeEnum LookAt;
    public Transform[] CameraTransforms;
    public Transform[] LookAtTransforms;
    public ParallaxCamera ParallaxScript;
    private bool StopLookat;
    /// <summary>
    /// Static, so the per-view offsets are measured only once per run, not on every scene load.
    /// </summary>
    private static bool DistancesCached;

    public Renderer TreeMotionRenderer;
    public Color TreeMotionColor;
    public float TreeMotionFadeDelay;
    public OffsetScroller TreeMotionScroller;
    private static Vector3 startPosition;
    private static Quaternion startRotation;

    private static Vector3 endPosition;
    private static Quaternion endRotation;

    private void OnDisable()
    {
        FadeUpToken.Cancel();
        FadeDownToken.Cancel();
        FadeDownDelayToken.Cancel();
        TurnToken.Cancel();
        EndToken.Cancel();
    }

    #endregion

    #region Enums

    public enum LookAtTypeEnum
    {
        Characters = 0,
        BlackSmith = 1,
    }

    #endregion

    #region Methods

    public static void RequestStartChange()
    {
        BaseSingleton<BillboardManager>.Instance.StartBillboard();
    }

    public static void RequestStopChange()
    {
        BaseSingleton<BillboardManager>.Instance.StopBillboard();
    }

    public int LookAtInt { get { return (int)LookAt; } }

    /// <summary>
    /// Snaps to the view's authored position, lets SafeFrame adjust it for a 1.7777778 (16/9) setup
    /// along the flat forward direction, and stores the resulting shift. The characters view also
    /// refreshes CloseZ and FarZ.
    /// </summary>
    [ContextMenu("Set Position Based On LookAt")]
    public void SetPosition()
    {
        cachedTransform.position = CameraTransforms[RalroRoSingleton<MenuCamera>.Instance.LookAtInt].position;
        cachedTransform.LookAt(LookAtTransforms[(int)LookAt]);

        SafeFrame.SetPerspectiveCamera(1.7777778f, cachedTransform.forward.SetY(0));

        if (LookAt == LookAtTypeEnum.Characters)
        {
            CloseZ = cachedTransform.position.z;
            FarZ = CloseZ + DistanceZ;
        }

        // Rotation is put back to the authored one after SafeFrame and LookAt changed it.
        cachedTransform.rotation = CameraTransforms[RalroRoSingleton<MenuCamera>.Instance.LookAtInt].rotation;
        AspectRatioDifferences[LookAtInt] = cachedTransform.position - CameraTransforms[RalroRoSingleton<MenuCamera>.Instance.LookAtInt].position;
    }

    [ContextMenu("NormalizeLookAt")]
    public void NormalizeLookAt()
    {
        RalroRoSingleton<MenuCamera>.Instance.CameraTransforms[0].LookAt(RalroRoSingleton<MenuCamera>.Instance.LookAtTransforms[0]);
        RalroRoSingleton<MenuCamera>.Instance.CameraTransforms[1].LookAt(RalroRoSingleton<MenuCamera>.Instance.LookAtTransforms[1]);
    }

    private void LateUpdate()
    {
        if (!StopLookat) cachedTransform.LookAt(LookAtTransforms[(int)LookAt]);
    }

    /// <summary>
    /// Measures the blacksmith view first and characters second, then chooses the real starting
    /// view from MainMenuControl.
    /// </summary>
    public override void RalroRoAwake()
    {
        base.RalroRoAwake();
        if (!DistancesCached)
        {
            LookAt = LookAtTypeEnum.BlackSmith;
            SetPosition();
            LookAt = LookAtTypeEnum.Characters;
            SetPosition();

            DistancesCached = true;
        }

        LookAt = MainMenuControl.FirstScreenSmith ? LookAtTypeEnum.BlackSmith : LookAtTypeEnum.Characters;
        SetLookAt(LookAt, true);
    }

    /// <summary>
    /// The instant path places the camera at once; otherwise it sets up a MoveDuration-long move
    /// with parallax and look-at off until TurnEnd.
    /// </summary>
    internal void SetLookAt(LookAtTypeEnum lookTo, bool instant = false)
    {
        if (!instant)
        {
            // The previous index is read before LookAt changes so the start pose uses the old
            // view's offset.
            var previousLooktoInt = LookAtInt;

            LookAt = lookTo;

            ParallaxScript.enabled = false;
            StopLookat = true;

            startPosition = cachedTransform.position.AddZ(AspectRatioDifferences[previousLooktoInt].z);
            startRotation = cachedTransform.rotation;
            endPosition = CameraTransforms[LookAtInt].position.AddZ(AspectRatioDifferences[LookAtInt].z);
            endRotation = CameraTransforms[LookAtInt].rotation;

            RequestStartChange();

            // Speed is made positive, then negated for the characters view, so the scroll
            // direction follows the direction of travel.
            TreeMotionScroller.speed = ((Vector3)TreeMotionScroller.speed).Abs();
            if (lookTo == LookAtTypeEnum.Characters) TreeMotionScroller.speed = -TreeMotionScroller.speed;

            TreeMotionRenderer.gameObject.SetActive(true);
            // Fade up lasts TreeMotionFadeDelay and fade down starts that long before the move
            // ends. Example: move 1 and delay 0.3 fade up over 0 to 0.3, hold until 0.7, and fade
            // down until 1.
            FadeUpToken = ActionManager.CancelableAction(FadeUp, this, TreeMotionFadeDelay);
            FadeDownDelayToken = ActionManager.CancelableAction(FadeDownDelay, this, MoveDuration - TreeMotionFadeDelay);
            TurnToken = ActionManager.CancelableAction(Turn, TurnEnd, this, MoveDuration);
        }
        else
        {
            LookAt = lookTo;

            StopLookat = true;
            ParallaxScript.enabled = false;
            cachedTransform.position = CameraTransforms[LookAtInt].position.AddZ(AspectRatioDifferences[LookAtInt].z);
            cachedTransform.rotation = CameraTransforms[LookAtInt].rotation;
            ParallaxScript.RecachePosition();
            ParallaxScript.enabled = true;
            StopLookat = false;

            // For tutorial IDs 5 and 25 the smith and start-game GUIs open after 0.5; otherwise
            // arriving at the blacksmith makes the smith say a random line.
            if (TutorialManager.ActiveTutorialID == 5 || TutorialManager.ActiveTutorialID == 25)
            {
                EndToken = ActionManager.CancelableAction(() =>
                {
                    SmithGUI.Show(null);
                    MenuGUI.ShowStartGame();
                }, 0.5f);
            }
            else if(lookTo == LookAtTypeEnum.BlackSmith) BaseSingleton<SmithBubbleGUI>.Instance.SayRandom();
        }
    }

    /// <summary>
    /// Array slots must match the enum values: 0 for characters and 1 for blacksmith.
    /// </summary>
    public override void EditorSetup()
    {
        base.EditorSetup();
        Transform[] hierarchyTransform = FindObjectsOfType<Transform>();

        #region Set LookAts
        LookAtTransforms = new Transform[2];
        LookAtTransforms[0] = hierarchyTransform.Find(p => p.name == "CharactersLookAt");
        LookAtTransforms[1] = hierarchyTransform.Find(p => p.name == "BlackSmithLookAt");
        #endregion
        #region Set CameraPositions
        CameraTransforms = new Transform[2];
        CameraTransforms[0] = hierarchyTransform.Find(p => p.name == "CharactersCameraPosition");
        CameraTransforms[1] = hierarchyTransform.Find(p => p.name == "BlackSmithCameraPosition");
        #endregion
    }

    #endregion
}
