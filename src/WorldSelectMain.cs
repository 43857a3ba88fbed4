/*
 * Runs the world-select screen: a globe the player drags, flicks, pinches, twists and tilts, then
 * taps to pick a world. A pick sends a server request, turns the globe to the world, zooms the
 * camera in behind a cloud cover and requests the next screen. Update dispatches on mSeq, while
 * the Planet state picks which animation seqWorldSelect plays, and the EasyTouch handlers feed it
 * deltas, flags and direct rotations. Start picks one entry path and may begin the world-clear
 * phases, whose counter lives in masterDataManager so they resume after the movie screen. Popups
 * are gated by isDialogOpen and lock input through SetDisableControl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity calls Awake, Start, Update and the enable, disable and destroy hooks. Many other methods
/// are reached by name as strings, through APIAgent callbacks, iTween's onComplete, StartCoroutine
/// and popup close messages, so renaming one of them breaks its caller.
/// </summary>
[Serializable]
public class WorldSelectMain : MonoBehaviour
{
    private const float _PANEL_MAX_X_POSITION = 0f;
    private const float _PANEL_MIN_X_POSITION = -640f;
    private const float _PANEL_MAX_Y_POSITION = 0f;
    private const float _PANEL_MIN_Y_POSITION = 0f;
    private const float _MOVE_VALUE = 1f;
    private const float _FLICK_TIME_LIMIT = 1f;
    private const float _FLICK_MOVEX = 5f;
    private const float _FLICK_MOVEY = 5f;
    private const float TargetZoomSpeed = 0.5f;
    private const float TargetZoomSpeedMin = 0.4f;
    private const float TargetZoomTime = 2.5f;
    private const float CAMERA_NEAR_CLIP_ADD = 10f;
    /// <summary>
    /// Upper bound in degrees for swipeRotation, the globe's tilt about X. The lower bound is 0,
    /// and both Update and the target rotation clamp to this range.
    /// </summary>
    private const float SWIPE_ROT_MAX = 90f;
    /// <summary>
    /// Tilt in degrees per unit of two-finger swipe Y. A swipe vector Y of 100 lowers swipeRotation
    /// by 19 degrees.
    /// </summary>
    private const float SWIPE_VECTOR_RATE = 0.19f;
    /// <summary>
    /// Bounds used by PlaySEEarthRotation. Per-frame angle speeds from 8 to 20 map onto roll-sound
    /// intervals from 0.9 down to 0.35 seconds.
    /// </summary>
    private const float SEEarthRotationSpeedMin = 8f;
    private const float SEEarthRotationSpeedMax = 20f;
    private const float SEEarthRotationIntervalMin = 0.35f;
    private const float SEEarthRotationIntervalMax = 0.9f;
    /// <summary>
    /// Per-second Lerp factors for the double-tap camera reset and the DefaultSwipe tilt reset. At
    /// 60 fps, 15 times 1/60 closes a quarter of the remaining gap each frame.
    /// </summary>
    private const float defaultCameraPosSpeed = 15f;
    private const float defaultSwipeRotSpeed = 15f;
    /// <summary>
    /// Top-level sequence that Update switches on every frame. Start always assigns it, and the
    /// sequence methods, touch handlers and API callbacks move it on.
    /// </summary>
    private WorldSelectMain._SEQ_WORLD mSeq;
    /// <summary>
    /// World-space points at depth 5 from EasyTouch. touchPosInit zeroes touchDown and touchEnd
    /// each frame, and clears touchStart while no finger is down, so these hold only the current
    /// frame's input.
    /// </summary>
    private Vector2 touchStart = new Vector2(0f, 0f);
    private Vector2 touchEnd = new Vector2(0f, 0f);
    private Vector2 touchDown = new Vector2(0f, 0f);
    private Vector2 lastTouchDown = new Vector2(0f, 0f);
    private WorldSelectMain.RELEASE_PHASE mReleasePhase;
    /// <summary>
    /// World ID that the release phase turns the globe toward, set by IsCheckStartReleasePhase.
    /// </summary>
    private int iReleaseWorldId;
    private Ray ray;
    public Camera camera;
    [SerializeField]
    private GameObject RootObject;
    /// <summary>
    /// Local position of RootObject, captured in Awake. Its X fixes the camera X in
    /// UpdateCameraPosition and in both zoom animations.
    /// </summary>
    private Vector3 RootObjectOffset;
    [SerializeField]
    private float CameraOffsetX;
    [SerializeField]
    private float CameraOffsetY;
    [SerializeField]
    private float Speed = 0.01f;
    [SerializeField]
    private GameObject earthObj;
    [SerializeField]
    private GameObject rotateObj;
    [SerializeField]
    private GameObject worldTop;
    [SerializeField]
    private GameObject worldTopNavi;
    [SerializeField]
    private float planetZoomSpeed = 40f;
    [SerializeField]
    private Vector3 defaultEarthRotate;
    [SerializeField]
    private Vector3 tutorialDefaultEarthRotate;
    [SerializeField]
    private float cameraPosZMin = -10f;
    [SerializeField]
    private float cameraPosBase = -40f;
    [SerializeField]
    private float cameraPosZMax = -9.5f;
    [SerializeField]
    private float cameraPosZZoomMax = -8.5f;
    [SerializeField]
    private float cameraPosZTarget = -8f;
    [SerializeField]
    private float DisableTapMovementLength = 0.2f;
    [SerializeField]
    private float flickEndHotTime = 0.1f;
    [SerializeField]
    private GameObject[] worldButtonArray = new GameObject[5];
    /// <summary>
    /// Flick velocity, set on release from the touch distance. seqWorldSelect turns it into inertia
    /// and moves it toward zero by 1 per frame.
    /// </summary>
    private float deltaX;
    private float deltaY;
    /// <summary>
    /// True from touch start until release. touchPosInit uses it to run flickTime while the finger
    /// is held and tapReleaseTime after release.
    /// </summary>
    private bool tapFlg;
    /// <summary>
    /// Seconds the current finger has been down, reset on each touch start. A hold longer than 0.3
    /// seconds cancels inertia on release.
    /// </summary>
    private float flickTime;
    private float tapReleaseTime;
    /// <summary>
    /// Set by pinch events and cleared by On_PinchEnd. While it is set, IsEnableWorldTap refuses
    /// taps.
    /// </summary>
    private bool isPinching;
    /// <summary>
    /// Drag length summed over On_TouchDown calls, and cleared flickEndHotTime seconds after a
    /// release.
    /// </summary>
    private float flickMovementLength;
    /// <summary>
    /// Holds the globe's animation state. The state selects the seqWorldSelect branch, and the
    /// clear, release and transition steps poll it.
    /// </summary>
    private Planet planet;
    [SerializeField]
    private GameObject SpaceObj;
    /// <summary>
    /// Star field rest point and its eased target. The target moves with drags and inertia and is
    /// kept within 2 units of the rest point.
    /// </summary>
    private Vector3 SpaceObjBasePosition;
    private Vector3 SpaceObjTargetPosition;
    /// <summary>
    /// World ID chosen by the last tap. The success callbacks and EndWorldSelect read it.
    /// </summary>
    private int mSelectWorldId;
    private float TargetPointMoveSpeed = 5f;
    /// <summary>
    /// Index into TargetPointInfo for the current target rotation, or -1 after a failed lookup.
    /// </summary>
    private int TargetPointIndex;
    /// <summary>
    /// Follow-up that EndEarthTargetRot performs once the target rotation finishes.
    /// </summary>
    private WorldSelectMain.AfterEarthRotExec TargetPointRotExec;
    [SerializeField]
    private TargetPointInfo[] TargetPointInfo;
    [SerializeField]
    private float TargetRotate_EarthRotSpeedMax = 45f;
    [SerializeField]
    private float TargetRotate_SwipeRotSpeedMax = 60f;
    [SerializeField]
    private float TargetRotate_CamZSpeedMax = 1f;
    /// <summary>
    /// Start rotations as Euler angles, indexed by world index minus 1 on a first launch.
    /// </summary>
    public Vector3[] TargetStartPoint;
    /// <summary>
    /// Destination whose screen EndWorldSelect requests, set by the success callbacks.
    /// </summary>
    private WorldSelectMain.AfterWorldSelectExec AfterWorldSelectExecType;
    [SerializeField]
    private GameObject TargetMarker;
    /// <summary>
    /// Cached TargetMarker component. Update waits for IsActive to turn false before starting the
    /// rotation.
    /// </summary>
    private TargetMarker TargetMarkerScript;
    private float TargetRotate_EarthRotSpeed;
    private float TargetRotate_SwipeRotSpeed;
    private float TargetRotate_CamZSpeed;
    /// <summary>
    /// Duration and elapsed time of the current target rotation. Their ratio is the Lerp parameter
    /// for the spin and the offset object.
    /// </summary>
    private float TargetRotate_TimeMax;
    private float TargetRotate_Time;
    private Vector3 TargetRotate_EarthRotAxis;
    /// <summary>
    /// Rotations the globe interpolates between during the target rotation.
    /// </summary>
    private Quaternion TargetRotate_EarthTargetRotStart;
    private Quaternion TargetRotate_EarthTargetRotEnd;
    [SerializeField]
    private float zoom_cam_time = 2f;
    [SerializeField]
    private float zoom_cam_y_width_min = 2f;
    [SerializeField]
    private float zoom_cam_y_width_max = 4f;
    [SerializeField]
    private float zoom_cam_z_tan_rate = 0.7f;
    [SerializeField]
    private float zoom_cam_pos_rate_exp = 2.2f;
    [SerializeField]
    private float zoom_cam_rot_speed_rate = 0.1f;
    /// <summary>
    /// Elapsed zoom time, starting camera Z and chosen parabola width, all set in EndEarthTargetRot
    /// when a zoom begins.
    /// </summary>
    private float TargetZoomTimeNow;
    private float TargetZoomPosZTemp;
    private float zoom_cam_y_width;
    /// <summary>
    /// Lerp factor per second for the return to world view in seqAreaToWorld.
    /// </summary>
    private float zoom_out_cam_speed = 600f;
    /// <summary>
    /// When true, the touch handlers and world taps are ignored. Dialogs, requests and the clear
    /// and release phases set it.
    /// </summary>
    private bool bIsDisableControl;
    [SerializeField]
    private GUIScreen screen;
    /// <summary>
    /// Static, so other screens can set it before this one loads. A value of false hides the title
    /// face indicator in Awake.
    /// </summary>
    public static bool faceAnimation = true;
    private bool isDisableEarthRotation;
    /// <summary>
    /// Static flags that gate the one-shot popups, and each popup clears its own flag when shown.
    /// The event flag is read from ClientDataMgr once, when the class is first used.
    /// </summary>
    public static bool m_IsStartNews = ClientDataMgr.IsPopupEventPopupDialog();
    public static bool m_IsComeback = true;
    public static bool m_IsSpecialLoginBonus = true;
    /// <summary>
    /// Resting tilt in degrees that DefaultSwipe eases back to.
    /// </summary>
    private float defaultSwipeRotation = 1f;
    /// <summary>
    /// Current tilt about X in degrees. Input and animations write it, and Update clamps and
    /// applies it.
    /// </summary>
    private float swipeRotation;
    /// <summary>
    /// Roll sound state: whether a sound is inside its repeat interval, and the seconds since it
    /// started.
    /// </summary>
    private bool bIsPlaySEEarthRotation;
    private float SEEarthRotationIntervalNow;
    [SerializeField]
    private GameObject CloudOutObj;
    private WorldCloudOut CloudOutScr;
    [SerializeField]
    private GameObject CloudInObj;
    private WorldCloudIn CloudInScr;
    /// <summary>
    /// Double-tap reset flag and target. While the flag is set, UpdateCameraPosition eases toward
    /// the Awake position instead of applying zoom.
    /// </summary>
    private bool bIsDefaultCameraPosition;
    private Vector3 defaultCameraPosition;
    /// <summary>
    /// Set by DefaultSwipe. Update eases the tilt back to defaultSwipeRotation and then clears it.
    /// </summary>
    private bool bIsDefaultSwipe;
    [SerializeField]
    private GameObject TutorialEnd_ActiveWorldObject;
    [SerializeField]
    private string TutorialEnd_SendMessage;
    [SerializeField]
    private bool IsTutorialCtrl_SlideHorizon;
    [SerializeField]
    private bool IsTutorialCtrl_SlideHorizonReverse = true;
    private float TutorialCtrl_SlideHorizon_Param;
    [SerializeField]
    private float TutorialCtrl_SlideHorizon_SuccessParam = -30f;
    [SerializeField]
    private bool IsTutorialCtrl_PinchOut;
    [SerializeField]
    private float TutorialCtrl_PinchOut_SuccessParam = 2f;
    private float TutorialCtrl_PinchOut_Param;
    [SerializeField]
    private bool IsTutorialCtrl_Twist;
    [SerializeField]
    private float TutorialCtrl_Twist_SuccessParam = 45f;
    private float TutorialCtrl_Twist_Param;
    [SerializeField]
    private bool IsTutorialCtrl_Swipe2;
    [SerializeField]
    private float TutorialCtrl_Swipe2_SuccessParam = 120f;
    private float TutorialCtrl_Swipe2_Param;
    [SerializeField]
    private bool bIsTutorial2Ctrl;
    /// <summary>
    /// Timer and speed for the tutorial auto-spin. At the defaults the globe turns 20 degrees per
    /// second for 3 seconds, 60 degrees in all, before inertia mode takes over.
    /// </summary>
    private float EarthAutoRotationForTutorialTime;
    [SerializeField]
    private float EarthAutoRotationForTutorialTimeMax = 3f;
    [SerializeField]
    private float EarthAutoRotationForTutorialSpeed = 20f;
    /// <summary>
    /// Local position the tutorial offset object moves to during selection rotations. It is zero by
    /// default.
    /// </summary>
    private Vector3 TutorialEarthOffsetTarget = new Vector3(0f, 0f, 0f);
    [SerializeField]
    private GameObject EarthLightObject;
    [SerializeField]
    private Vector3 EarthLightAddScaleByCameraZ;
    private Vector3 EarthLightBaseScale;
    private float EarthLightScaleRate;
    private float EarthLightCameraBasePositionZ;
    private bool IsPushDailyDungeonButton;
    [SerializeField]
    private GameObject TutorialEarthOffsetObject;
    private Vector3 TutorialEarthOffsetBase;
    /// <summary>
    /// Clear-phase helper, created in Start only during a clear phase and destroyed by the default
    /// phase.
    /// </summary>
    private GameObject worldTopClearObject;
    private WorldTopClear worldTopClear;
    [SerializeField]
    private Vector3 World1ToDailyDungeonStartRotation;
    [SerializeField]
    private Vector3 World1ToDailyDungeonEndRotation;
    [SerializeField]
    private float World1ToDailyDungeonTime = 5f;
    [SerializeField]
    private exSprite Barrier;
    [SerializeField]
    private GameObject BarrierMovie;
    [SerializeField]
    private GameObject DebugText;
    /// <summary>
    /// When set, a normal world selection writes a world-clear result before changing screen.
    /// </summary>
    [SerializeField]
    private bool IsDebugWorldClear;
    /// <summary>
    /// Set when a tap skips the selection animation. Update then ends the selection once the cloud
    /// cover finishes.
    /// </summary>
    private bool bSkip;
    /// <summary>
    /// False until Start finishes, so Update does nothing before the buttons and the planet exist.
    /// </summary>
    private bool m_bIsInitialize;
    /// <summary>
    /// Progress of EndWorldSelect: 0 opens the load dialog, 1 requests the screen, and 2 or more
    /// does nothing.
    /// </summary>
    private int EndWorldSelectStep;
    /// <summary>
    /// Scene name and ID saved for the deferred screen change after the navigation panel fades.
    /// </summary>
    private string pushWorldTopIconNextSceneName;
    private int pushWorldTopIconextSceneId;
    /// <summary>
    /// Timed rotation state: start and end rotations, duration, elapsed time, and the flag that
    /// flips the turn direction.
    /// </summary>
    private Quaternion quatStartEarthRotation;
    private Quaternion quatEndEarthRotation;
    private float EarthRotationTimeMax;
    private float EarthRotationTimeCurrent;
    private bool IsTimeRotReverse;
    /// <summary>
    /// True while a popup from this class is open. The AddShow methods and OpenDialog check it
    /// before opening another.
    /// </summary>
    private bool isDialogOpen;
    /// <summary>
    /// Popup created by OpenDialog or AddShowFriendBonus, destroyed by CloseDialog.
    /// </summary>
    private GameObject PopupObject;
    private string strBannerApiSucessSceneName = string.Empty;
    /// <summary>
    /// Set when an information action leaves the screen, and cleared by Awake. While it is set, the
    /// news and new-friend popups are skipped.
    /// </summary>
    private static bool m_IsScreenChanged;

    /// <summary>
    /// Follow-up to a finished target rotation, read by EndEarthTargetRot. _MAX has no case there.
    /// </summary>
    public enum AfterEarthRotExec
    {
        _NONE,
        _EXEC_WORLD_SELECT,
        _EXEC_CLEAR_PHASE,
        _EXEC_RELEASE_PHASE,
        _EXEC_EVENTDUNGEON_SELECT,
        _EXEC_BATTLECOLOSSEUM_SELECT,
        _MAX
    }

    /// <summary>
    /// Destination picked by the selection. Each value maps to one screen name in EndWorldSelect.
    /// </summary>
    public enum AfterWorldSelectExec
    {
        _NORMAL,
        _DAILYDUNGEON,
        _EVENTDUNGEON,
        _ENDLESSDUNGEON,
        _BATTLECOLOSSEUM
    }

    /// <summary>
    /// Values match m_nWorldTopClearPhase, from 0 to 11. NextClearPhase increments the counter, and
    /// any value past COUNTSTOP_END falls to the default case that ends the phases.
    /// </summary>
    public enum CLEAR_PHASE
    {
        NONE,
        READY,
        GACHA,
        EVENT1,
        MOVIE_INIT,
        MOVIE,
        MOVIE_END,
        EVENT2,
        RELEASE,
        COUNTSTOP_INIT,
        COUNTSTOP,
        COUNTSTOP_END
    }

    /// <summary>
    /// Release phases in order. NextReleasePhase moves forward by adding 1.
    /// </summary>
    public enum RELEASE_PHASE
    {
        NONE,
        RELEASE,
        END
    }

    /// <summary>
    /// _WORLD_START idles while the StartAnim tween runs, and _END has no work. The other values
    /// each have a step method or an inline case in Update.
    /// </summary>
    public enum _SEQ_WORLD
    {
        _INIT,
        _WORLD_START,
        _WORLD_SELECT,
        _TARGETMARKER_ANIM,
        _WORLD_TO_AREA,
        _AREA_TO_WORLD,
        _WORLD_CLEAR_PHASE,
        _WORLD_RELEASE_PHASE,
        _WORLD1_TO_DAILYDUNGEON,
        _END
    }

    /// <summary>
    /// Public switch that stops drags, flicks, pinches, twists, double taps and two-finger swipes
    /// from moving the globe or camera. World taps still pass, because IsEnableWorldTap does not
    /// read it.
    /// </summary>
    public bool IsDisableEarthRotation
    {
        get
        {
            return this.isDisableEarthRotation;
        }
        set
        {
            this.isDisableEarthRotation = value;
        }
    }

    /// <summary>
    /// Captures base values before anything moves: the light scale, the camera position and Z, and
    /// the root offset.
    /// </summary>
    private void Awake()
    {
        // Cleared on every load, so news and new-friend popups blocked by a leave action can show
        // again.
        m_IsScreenChanged = false;
        if (!faceAnimation)
        {
            screen.faceindicatorType = FaceIndicatorType.HideTitle;
            screen.faceType = FaceType.Default;
        }
        // Gives the world top UI the spinning object.
        UIWorldTop worldTopComponent = this.worldTop.GetComponent<UIWorldTop>();
        worldTopComponent.EarthObj = this.rotateObj;
        this.EarthLightBaseScale = this.EarthLightObject.transform.localScale;
        this.EarthLightCameraBasePositionZ = this.camera.transform.position.z;
        // Cloud-in is shown on load. Start hides it again on the first-launch and re-entry paths.
        this.CloudInObj.SetActive(true);
        this.defaultCameraPosition = this.camera.transform.position;
        this.RootObjectOffset = this.RootObject.transform.localPosition;
        iTween.Init(this.camera.gameObject);
        this.m_bIsInitialize = false;
    }

    private void Start()
    {
        this.EndWorldSelectStep = 0;
        this.CloudOutObj.SetActive(false);
        this.CloudOutScr = this.CloudOutObj.GetComponent<WorldCloudOut>();
        this.CloudInScr = this.CloudOutObj.GetComponent<WorldCloudIn>();
        // Every button is hidden first, so only unlocked worlds and released specials end up
        // visible.
        for (int i = 0; i < this.worldButtonArray.Length; i++)
        {
            this.worldButtonArray[i].SetActive(false);
        }
        // Walks the user's world list. The log line prints each world ID with the array length.
        for (int j = 0; j < masterDataManager.Instance.worldQuestData.userWorldDataList.Count; j++)
        {
            bool isLocked = masterDataManager.Instance.worldQuestData.userWorldDataList[j].IsLocked;
            int worldId = masterDataManager.Instance.worldQuestData.userWorldDataList[j].WorldId;
            Debug.Log(string.Concat(new object[]
            {
                "id ",
                worldId,
                " leng",
                this.worldButtonArray.Length
            }));
            // Button index is world ID - 1. ID 0 and IDs past the array are skipped.
            if (!isLocked && worldId != 0 && worldId - 1 < this.worldButtonArray.Length)
            {
                this.worldButtonArray[worldId - 1].SetActive(true);
            }
        }
        // The special slots follow their release flags after the loop, overriding what the unlock
        // data set for them. Slot 8 is always hidden here.
        if (!masterDataManager.Instance.IsDailyDungeonReleased)
        {
            this.worldButtonArray[0].SetActive(false);
        }
        else
        {
            this.worldButtonArray[0].SetActive(true);
        }
        if (!masterDataManager.Instance.worldQuestData.IsEventWorldLocked())
        {
            this.worldButtonArray[3].SetActive(true);
        }
        else
        {
            this.worldButtonArray[3].SetActive(false);
        }
        if (!masterDataManager.Instance.IsEndlessDungeonReleased)
        {
            this.worldButtonArray[4].SetActive(false);
        }
        else
        {
            this.worldButtonArray[4].SetActive(true);
        }
        if (!masterDataManager.Instance.IsBattleColosseumReleased)
        {
            // Indices 6 and 8 are past the default size of 5, so the serialized array must hold at
            // least 9 buttons.
            this.worldButtonArray[6].SetActive(false);
        }
        else
        {
            this.worldButtonArray[6].SetActive(true);
        }
        this.worldButtonArray[8].SetActive(false);
        // The planet starts idle. seqWorldSelect and the touch handlers drive its state from here.
        this.planet = new Planet(this.earthObj, Planet._PLANET_STATE._NONE);
        this.SpaceObjBasePosition = this.SpaceObj.transform.position;
        // The star field rest Y is aligned with the globe, so the clamps in seqWorldSelect center
        // on it.
        this.SpaceObjBasePosition.y = this.earthObj.transform.position.y;
        this.SpaceObjTargetPosition = this.SpaceObjBasePosition;
        // A zero step clamps the current Z into range and sets Y and the far clip from it.
        this.UpdateCameraPosition(0f, this.cameraPosZMin, this.cameraPosZMax);
        this.TargetMarkerScript = this.TargetMarker.GetComponent<TargetMarker>();
        // Entry paths are tried in this order: daily-dungeon transition, return from an area,
        // first launch since the game top started, plain re-entry. The first two keep the cloud-in
        // object active.
        if (this.IsStartWorld1ToDailyDungeon())
        {
            this.StartWorld1ToDailyDuongeon();
            this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD1_TO_DAILYDUNGEON;
        }
        else if (masterDataManager.Instance.userTemporary.m_bStandbySelectWorldReturn)
        {
            this.StartReturnAreaSelect();
            this.mSeq = WorldSelectMain._SEQ_WORLD._AREA_TO_WORLD;
            // Cleared so the next load skips the return animation unless EndWorldSelect sets the
            // flag again.
            masterDataManager.Instance.userTemporary.m_bStandbySelectWorldReturn = false;
        }
        else if (!GameManager.instance.GameTopStarted)
        {
            this.StartFirstBegin();
            this.CloudInObj.SetActive(false);
            this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_SELECT;
            // Marks the game top as started, so later loads restore the saved spin instead.
            GameManager.instance.GameTopStarted = true;
        }
        else
        {
            this.StartSecondBegin();
            this.CloudInObj.SetActive(false);
            this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_SELECT;
        }
        // The barrier movie starts hidden. A world clear at world index 4 or above brings it
        // forward to Z 0.
        this.BarrierMovie.SetActive(false);
        // A world clear with bonus monsters starts the reward sequence. A phase already counting,
        // such as after the movie screen, resumes with the next step.
        if (!this.IsClearPhase())
        {
            if (masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType == DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_WORLD && masterDataManager.Instance.worldQuestData.dungeonResultData.ClearBonusMonsterIds.Length > 0)
            {
                Debug.Log("mSeq : " + this.mSeq);
                if (masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) >= 4)
                {
                    this.BarrierMovie.transform.localPosition = new Vector3(this.BarrierMovie.transform.localPosition.x, this.BarrierMovie.transform.localPosition.y, 0f);
                    this.BarrierMovie.SetActive(true);
                }
                this.StartClearPhase();
            }
        }
        else
        {
            this.NextClearPhase();
        }
        // Either branch above may have put the counter above 0. The UI is then hidden, input is
        // locked, and the clear helper is loaded for the phases.
        if (this.IsClearPhase())
        {
            this.worldTop.SetActive(false);
            this.SetDisableControl(true);
            GUIFaceIndicator.instance.HideLocator(false);
            GUIFace.HideLocator(false);
            // The clear helper is loaded only when a phase is active, and it is destroyed when the
            // phases finish.
            this.worldTopClearObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/WorldTopClear", typeof(GameObject)));
            this.worldTopClearObject.transform.parent = base.transform;
            this.worldTopClear = this.worldTopClearObject.GetComponent<WorldTopClear>();
        }
        this.DebugText.SetActive(false);
        // The tutorial overrides the start rotation and hides every world button.
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            this.rotateObj.transform.rotation = Quaternion.Euler(this.tutorialDefaultEarthRotate);
            foreach (GameObject worldButton in this.worldButtonArray)
            {
                worldButton.SetActive(false);
            }
        }
        // Recomputed on each load from the login bonus status, so the special bonus popup can show
        // at most once per load while the item is in the GET state.
        WorldSelectMain.m_IsSpecialLoginBonus = (masterDataManager.Instance.userEtcData.loginBonusSpecialItem.status == LoginBonusItem.STATUS.GET);
        this.m_bIsInitialize = true;
    }

    /// <summary>
    /// Faces the globe toward the latest world of type 1. World index 3 picks TargetStartPoint[2],
    /// and an index of 0, or one past the array, falls back to slot 0.
    /// </summary>
    private void StartFirstBegin()
    {
        int worldId = masterDataManager.Instance.worldQuestData.GetLatestWorldIdFromType(1);
        int startPointIndex = masterDataManager.Instance.getWorldIndexFromWorldId(worldId) - 1;
        if (startPointIndex < 0 || startPointIndex >= this.TargetStartPoint.Length)
        {
            startPointIndex = 0;
        }
        this.rotateObj.transform.rotation = Quaternion.Euler(this.TargetStartPoint[startPointIndex]);
    }

    /// <summary>
    /// Restores the spin that Update saved on the last frame of the previous visit.
    /// </summary>
    private void StartSecondBegin()
    {
        this.rotateObj.transform.rotation = masterDataManager.Instance.userTemporary.m_rotationEarthObject;
    }

    private void StartReturnAreaSelect()
    {
        // A large positive step clamps the camera to cameraPosZMax, fully zoomed in, so the return
        // animation can pull back out from there.
        this.UpdateCameraPosition(10000f, this.cameraPosZMin, this.cameraPosZMax);
        // This is the end rotation that StartEarthTargetRotation saved when the world was picked.
        this.rotateObj.transform.rotation = masterDataManager.Instance.userTemporary.m_rotationSelectWorld;
    }

    private void Update()
    {
        if (!this.m_bIsInitialize)
        {
            return;
        }
        // Popup checks run in a fixed order each frame and are skipped in the tutorial and during
        // the daily-dungeon transition. Methods that test isDialogOpen open nothing while another
        // popup is up, so the first eligible one opens and the rest retry on later frames.
        if (!masterDataManager.Instance.tutorialData.IsTutorial && !this.IsStartWorld1ToDailyDungeon() && masterDataManager.Instance.userEtcData.continuationLoginBonusDatas != null && masterDataManager.Instance.userEtcData.continuationLoginBonusDatas.Length >= 1)
        {
            this.AddShowContinuationLoginBonus();
        }
        if (!masterDataManager.Instance.tutorialData.IsTutorial && !this.IsStartWorld1ToDailyDungeon() && masterDataManager.Instance.userEtcData.worldFellowHistory.FellowCount >= 1 && masterDataManager.Instance.userEtcData.worldFellowHistory.Fellows.Length >= 1)
        {
            this.AddShowFriendBonus();
        }
        if (!masterDataManager.Instance.tutorialData.IsTutorial && !this.IsStartWorld1ToDailyDungeon() && masterDataManager.Instance.userEtcData.myPageStatus.ComebackTarget == 1)
        {
            this.AddShowComeBack();
        }
        if (!masterDataManager.Instance.tutorialData.IsTutorial && !this.IsStartWorld1ToDailyDungeon() && WorldSelectMain.m_IsSpecialLoginBonus)
        {
            this.AddSpcialLoginBonus();
        }
        if (!masterDataManager.Instance.tutorialData.IsTutorial && !this.IsStartWorld1ToDailyDungeon() && masterDataManager.Instance.userEtcData.myPageStatus.GetNextInfoViewInfo() != null && !WorldSelectMain.m_IsScreenChanged)
        {
            this.AddShowInfoDetail();
        }
        if (!masterDataManager.Instance.tutorialData.IsTutorial && !this.IsStartWorld1ToDailyDungeon())
        {
            this.AddShowEvent();
        }
        if (!masterDataManager.Instance.tutorialData.IsTutorial && !this.IsStartWorld1ToDailyDungeon() && masterDataManager.Instance.userEtcData.myPageStatus.NumNewFriend >= 1 && !WorldSelectMain.m_IsScreenChanged)
        {
            this.AddShowNewFriendBonus();
        }
        // In the tutorial the star field's rest Y follows the globe, which the tutorial offset
        // object can move.
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            this.SpaceObjBasePosition.y = this.earthObj.transform.position.y;
        }
        // Partial gesture progress is discarded while the gesture tutorial is off.
        if (!this.IsTutorial2Ctrl())
        {
            this.InitTutorial2Param();
        }
        switch (this.mSeq)
        {
            case WorldSelectMain._SEQ_WORLD._INIT:
                this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_SELECT;
                break;
            case WorldSelectMain._SEQ_WORLD._WORLD_START:
                break;
            case WorldSelectMain._SEQ_WORLD._WORLD_SELECT:
                this.seqWorldSelect();
                break;
            // Waits for the marker animation to end, then starts the rotation toward the target
            // and fades the world plates.
            case WorldSelectMain._SEQ_WORLD._TARGETMARKER_ANIM:
                if (!this.TargetMarkerScript.IsActive())
                {
                    this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_TO_AREA;
                    this.planet.State = Planet._PLANET_STATE._TARGET_ROTATION;
                    // Captured here so the offset object can Lerp from this start point during the
                    // rotation.
                    this.TutorialEarthOffsetBase = this.TutorialEarthOffsetObject.transform.localPosition;
                    this.FadeOutPlateAll();
                }
                break;
            case WorldSelectMain._SEQ_WORLD._WORLD_TO_AREA:
                this.seqWorldSelect();
                break;
            case WorldSelectMain._SEQ_WORLD._AREA_TO_WORLD:
                this.seqAreaToWorld();
                break;
            case WorldSelectMain._SEQ_WORLD._WORLD_CLEAR_PHASE:
                this.seqWorldWorldClearPhase();
                break;
            case WorldSelectMain._SEQ_WORLD._WORLD_RELEASE_PHASE:
                this.seqWorldWorldReleasePhase();
                break;
            case WorldSelectMain._SEQ_WORLD._WORLD1_TO_DAILYDUNGEON:
                this.seqWorld1ToDailyDungeon();
                break;
            case WorldSelectMain._SEQ_WORLD._END:
                break;
        }
        // Arrow keys tilt the globe by one degree per frame.
        if (UnityEngine.Input.GetKey(KeyCode.UpArrow))
        {
            this.swipeRotation -= 1f;
        }
        else if (UnityEngine.Input.GetKey(KeyCode.DownArrow))
        {
            this.swipeRotation += 1f;
        }
        // The 0.25-degree snap ends the ease, because Lerp alone approaches the target without
        // ever reaching it.
        if (this.bIsDefaultSwipe)
        {
            this.swipeRotation = Mathf.Lerp(this.swipeRotation, this.defaultSwipeRotation, defaultSwipeRotSpeed * Time.deltaTime);
            if (Mathf.Abs(this.swipeRotation - this.defaultSwipeRotation) <= 0.25f)
            {
                this.swipeRotation = this.defaultSwipeRotation;
                this.bIsDefaultSwipe = false;
            }
        }

        // The tilt is kept to 0..90 degrees about X. The globe's pivot takes only this tilt, and
        // rotateObj carries the spin.
        this.swipeRotation = Mathf.Clamp(this.swipeRotation, 0f, SWIPE_ROT_MAX);
        this.earthObj.transform.rotation = Quaternion.Euler(this.swipeRotation, 0f, 0f);

        this.touchPosInit();
        // Saved every frame so that StartSecondBegin restores the same spin on re-entry.
        masterDataManager.Instance.userTemporary.m_rotationEarthObject = this.rotateObj.transform.rotation;
        this.UpdateEarthLightObjectTransform();
        this.UpdateEarthTimeRotation();
        // A tap in On_TouchUp sets bSkip and starts the cloud-out. When the cover ends,
        // EndWorldSelect runs each frame and steps through its stages.
        if (this.bSkip && this.CloudOutScr.IsEnd())
        {
            this.EndWorldSelect();
        }
    }

    /// <summary>
    /// Per-frame globe motion chosen by the planet state: inertia, target rotation, forward or
    /// reverse zoom, or the tutorial auto-spin. The star field is then clamped and eased, and in
    /// free selection the mouse wheel zooms.
    /// </summary>
    private void seqWorldSelect()
    {
        if (this.planet != null && this.planet.State == Planet._PLANET_STATE._ROTATION && !this.isDisableEarthRotation)
        {
            // Inertia applies only if the finger was down for at most 0.3 s. A longer hold stops
            // the globe on release.
            if (this.flickTime <= 0.3f)
            {
                // Flick Y turns the globe about world X and flick X about world Y, scaled by frame
                // time. deltaX 12 at 60 fps turns it -0.2 degrees this frame.
                float rotationX = this.deltaY * Time.deltaTime;
                float rotationY = -this.deltaX * Time.deltaTime;
                // The sum of the per-frame angles serves as the roll sound's speed measure.
                float angleSpeed = Mathf.Abs(rotationX) + Mathf.Abs(rotationY);
                this.rotateObj.transform.Rotate(rotationX, rotationY, 0f, Space.World);
                this.PlaySEEarthRotation(angleSpeed);

                // Each frame moves the flick velocity 1 unit toward zero. The globe stops once
                // both axes fall inside (-1, 1), which prevents oscillation around zero.
                if (this.deltaX < 0f)
                {
                    this.deltaX += 1f;
                }
                else
                {
                    this.deltaX -= 1f;
                }
                if (this.deltaY < 0f)
                {
                    this.deltaY += 1f;
                }
                else
                {
                    this.deltaY -= 1f;
                }
                if (-1f < this.deltaX && this.deltaX < 1f && -1f < this.deltaY && this.deltaY < 1f)
                {
                    this.deltaX = 0f;
                    this.deltaY = 0f;
                    this.tapReleaseTime = 0f;
                    this.planet.State = Planet._PLANET_STATE._NONE;
                }
                // The star field shifts in proportion to the squared rotation step, then eases 25%
                // toward it. The clamp below keeps it within plus or minus 2 units of the base.
                float moveRate = Mathf.Sqrt(rotationX * rotationX + rotationY * rotationY) * 0.05f;
                Vector3 lastTargetPosition = this.SpaceObjTargetPosition;
                this.SpaceObjTargetPosition = this.SpaceObjBasePosition;
                this.SpaceObjTargetPosition.x = this.SpaceObjTargetPosition.x + rotationY * moveRate;
                this.SpaceObjTargetPosition.y = this.SpaceObjTargetPosition.y + rotationX * moveRate * -1f;
                this.SpaceObjTargetPosition = Vector3.Lerp(lastTargetPosition, this.SpaceObjTargetPosition, 0.25f);
            }
            else
            {
                this.deltaX = 0f;
                this.deltaY = 0f;
                this.tapReleaseTime = 0f;
                this.planet.State = Planet._PLANET_STATE._NONE;
            }
        }
        else if (this.planet != null && this.planet.State == Planet._PLANET_STATE._TARGET_ROTATION)
        {
            // Guards the Lerp against dividing by zero when the target needed no rotation.
            if (this.TargetRotate_TimeMax != 0f)
            {
                this.rotateObj.transform.rotation = Quaternion.Lerp(this.TargetRotate_EarthTargetRotStart, this.TargetRotate_EarthTargetRotEnd, this.TargetRotate_Time / this.TargetRotate_TimeMax);
            }
            // Only the selection targets also lower the tilt and pull the camera in. Clear and
            // release rotations turn the globe alone.
            if (this.TargetPointRotExec == WorldSelectMain.AfterEarthRotExec._EXEC_WORLD_SELECT || this.TargetPointRotExec == WorldSelectMain.AfterEarthRotExec._EXEC_EVENTDUNGEON_SELECT || this.TargetPointRotExec == WorldSelectMain.AfterEarthRotExec._EXEC_BATTLECOLOSSEUM_SELECT)
            {
                // The speeds set in StartEarthTargetRotation make the tilt reach 0 and the camera
                // reach cameraPosZMax as the time reaches TimeMax.
                this.swipeRotation -= Time.deltaTime * this.TargetRotate_SwipeRotSpeed;
                this.swipeRotation = Mathf.Clamp(this.swipeRotation, 0f, SWIPE_ROT_MAX);
                this.UpdateCameraPosition(Time.deltaTime * this.TargetRotate_CamZSpeed, this.cameraPosZMin, this.cameraPosZMax);
                // This ratio has no zero guard like the Lerp above has. It is clamped so the
                // offset Lerp stays between base and target.
                float rotateRate = this.TargetRotate_Time / this.TargetRotate_TimeMax;
                rotateRate = Mathf.Clamp(rotateRate, 0f, 1f);
                this.TutorialEarthOffsetObject.transform.localPosition = Vector3.Lerp(this.TutorialEarthOffsetBase, this.TutorialEarthOffsetTarget, rotateRate);
            }
            // The end check comes before the time advance, so the frame that first reaches TimeMax
            // still draws the final pose. EndEarthTargetRot then runs on the following frame.
            if (this.TargetRotate_Time >= this.TargetRotate_TimeMax)
            {
                this.deltaX = 0f;
                this.deltaY = 0f;
                this.tapReleaseTime = 0f;
                this.planet.State = Planet._PLANET_STATE._NONE;
                this.EndEarthTargetRot();
            }
            this.TargetRotate_Time += Time.deltaTime;
            if (this.TargetRotate_Time >= this.TargetRotate_TimeMax)
            {
                this.TargetRotate_Time = this.TargetRotate_TimeMax;
            }
            // The star field rests at its base while the globe turns by itself.
            this.SpaceObjTargetPosition = this.SpaceObjBasePosition;
        }
        else if (this.planet != null && this.planet.State == Planet._PLANET_STATE._TARGET_ZOOMIN)
        {
            Vector3 targetPos;
            // X is pinned to the root offset, without CameraOffsetX.
            targetPos.x = this.RootObjectOffset.x;
            targetPos.y = this.camera.transform.position.y;
            // Z follows tan(t / zoom_cam_time * PI * zoom_cam_z_tan_rate). At rate 0.7 the angle
            // reaches 0.7 * PI, past PI / 2, so tan goes to infinity and then flips sign near the
            // end of the zoom. The clamp to cameraPosZZoomMax below only bounds the positive side.
            targetPos.z = Mathf.Tan(this.TargetZoomTimeNow / this.zoom_cam_time * 3.1415927f * this.zoom_cam_z_tan_rate) * (this.cameraPosZTarget - this.TargetZoomPosZTemp) + this.TargetZoomPosZTemp;
            if (targetPos.z > this.cameraPosZZoomMax)
            {
                targetPos.z = this.cameraPosZZoomMax;
            }
            // Y is rebuilt from the new Z with the same 0.08 slope that UpdateCameraPosition uses,
            // before the parabola term is subtracted.
            targetPos.y = (targetPos.z - this.cameraPosZMin) * 0.08f;
            float zoomRate = this.TargetZoomTimeNow / this.zoom_cam_time * this.zoom_cam_pos_rate_exp;
            float parabolaWidth = 0.25f * this.zoom_cam_y_width;
            // This subtracts a parabola, w * r^2 - w * r with w = zoom_cam_y_width / 4, so Y dips
            // up to r = 1 and rises after it. With exp 2.2 and width 3, at t = half of
            // zoom_cam_time r = 1.1, giving 0.75 * 1.21 - 0.75 * 1.1 = 0.0825.
            targetPos.y -= parabolaWidth * zoomRate * zoomRate - parabolaWidth * zoomRate;
            // Easing a quarter of the way each frame smooths the jumps of the tangent curve.
            this.camera.transform.position = Vector3.Lerp(this.camera.transform.position, targetPos, 0.25f);

            // The cloud-out started in EndEarthTargetRot. Once it ends, EndWorldSelect advances
            // one stage per frame.
            if (this.CloudOutScr.IsEnd())
            {
                this.EndWorldSelect();
            }
            // The loading dialog opens 0.6 s into the zoom for normal and daily worlds. Step 1 in
            // EndWorldSelect then skips straight to the screen request.
            if (this.TargetZoomTimeNow > 0.6f && (this.AfterWorldSelectExecType == WorldSelectMain.AfterWorldSelectExec._NORMAL || this.AfterWorldSelectExecType == WorldSelectMain.AfterWorldSelectExec._DAILYDUNGEON) && this.EndWorldSelectStep == 0)
            {
                StageLoadDialog.Open(false, -1000f);
                this.EndWorldSelectStep++;
            }
            this.TargetZoomTimeNow += Time.deltaTime;
            if (this.TargetZoomTimeNow > this.zoom_cam_time)
            {
                this.TargetZoomTimeNow = this.zoom_cam_time;
            }
        }
        else if (this.planet != null && this.planet.State == Planet._PLANET_STATE._TARGET_ZOOMIN_REVERSE)
        {
            Vector3 reverseTargetPos;
            reverseTargetPos.x = this.RootObjectOffset.x;
            reverseTargetPos.y = this.camera.transform.position.y;
            reverseTargetPos.z = Mathf.Tan(this.TargetZoomTimeNow / this.zoom_cam_time * 3.1415927f * this.zoom_cam_z_tan_rate) * (this.cameraPosZTarget - this.TargetZoomPosZTemp) + this.TargetZoomPosZTemp;
            if (reverseTargetPos.z > this.cameraPosZZoomMax)
            {
                reverseTargetPos.z = this.cameraPosZZoomMax;
            }
            // The reverse zoom takes Y from tan(t / time * PI + PI) negated. It starts at 0 and
            // grows without bound as t nears half of zoom_cam_time.
            float reverseTan = Mathf.Tan(this.TargetZoomTimeNow / this.zoom_cam_time * 3.1415927f + 3.1415927f);
            reverseTargetPos.y = reverseTan * -1 * 0.08f;
            float reverseZoomRate = this.TargetZoomTimeNow / this.zoom_cam_time * this.zoom_cam_pos_rate_exp;
            float reverseParabolaWidth = 0.25f * this.zoom_cam_y_width * -1;
            // With the width negated, the parabola bends the other way. For r 0.5 and width 3, w
            // is -0.75 and Y changes by -(-0.1875 + 0.375), which is -0.1875.
            reverseTargetPos.y -= reverseParabolaWidth * reverseZoomRate * reverseZoomRate - reverseParabolaWidth * reverseZoomRate;
            this.camera.transform.position = Vector3.Lerp(this.camera.transform.position, reverseTargetPos, 0.25f);
            if (this.CloudOutScr.IsEnd())
            {
                this.EndWorldSelect();
            }
            if (this.TargetZoomTimeNow > 0.6f && (this.AfterWorldSelectExecType == WorldSelectMain.AfterWorldSelectExec._NORMAL || this.AfterWorldSelectExecType == WorldSelectMain.AfterWorldSelectExec._DAILYDUNGEON) && this.EndWorldSelectStep == 0)
            {
                StageLoadDialog.Open(false, -1000f);
                this.EndWorldSelectStep++;
            }
            this.TargetZoomTimeNow += Time.deltaTime;
            if (this.TargetZoomTimeNow > this.zoom_cam_time)
            {
                this.TargetZoomTimeNow = this.zoom_cam_time;
            }
        }
        else if (this.planet != null && this.planet.State == Planet._PLANET_STATE._ROTATION_FOR_TUTORIAL)
        {
            float autoRotationSpeed = this.EarthAutoRotationForTutorialSpeed;
            if (this.IsTutorialCtrl_SlideHorizonReverse)
            {
                autoRotationSpeed *= -1f;
            }
            this.rotateObj.transform.Rotate(0f, autoRotationSpeed * Time.deltaTime, 0f, Space.World);
            this.EarthAutoRotationForTutorialTime += Time.deltaTime;
            if (this.EarthAutoRotationForTutorialTime >= this.EarthAutoRotationForTutorialTimeMax)
            {
                this.planet.State = Planet._PLANET_STATE._ROTATION;
            }
        }
        // The clamp runs after every branch, so it also bounds the drag offsets added in
        // On_TouchDown.
        if (this.SpaceObjTargetPosition.x > this.SpaceObjBasePosition.x + 2f)
        {
            this.SpaceObjTargetPosition.x = this.SpaceObjBasePosition.x + 2f;
        }
        if (this.SpaceObjTargetPosition.x < this.SpaceObjBasePosition.x - 2f)
        {
            this.SpaceObjTargetPosition.x = this.SpaceObjBasePosition.x - 2f;
        }
        if (this.SpaceObjTargetPosition.y > this.SpaceObjBasePosition.y + 2f)
        {
            this.SpaceObjTargetPosition.y = this.SpaceObjBasePosition.y + 2f;
        }
        if (this.SpaceObjTargetPosition.y < this.SpaceObjBasePosition.y - 2f)
        {
            this.SpaceObjTargetPosition.y = this.SpaceObjBasePosition.y - 2f;
        }
        // The star field eases 10 percent of the way per frame toward its clamped target.
        this.SpaceObj.transform.position = Vector3.Lerp(this.SpaceObj.transform.position, this.SpaceObjTargetPosition, 0.1f);
        if (this.mSeq == WorldSelectMain._SEQ_WORLD._WORLD_SELECT)
        {
            float axis = Input.GetAxis("Mouse ScrollWheel");
            // Zoom scales with camera distance: Z / cameraPosBase is about 0.25 at -10, so each
            // scroll step moves four times as far as it would at -40.
            this.UpdateCameraPosition(axis * 2f / (this.camera.transform.position.z / this.cameraPosBase), this.cameraPosZMin, this.cameraPosZMax);
        }
    }

    /// <summary>
    /// Pulls the camera back to its default height after a return from an area. It then resumes a
    /// pending clear phase or returns to free selection.
    /// </summary>
    private void seqAreaToWorld()
    {
        // With speed 600 the Lerp factor exceeds 1 at normal frame times, so Y snaps to the
        // default height in one frame.
        float zoomStep = Mathf.Lerp(this.camera.transform.position.y, this.defaultCameraPosition.y, this.zoom_out_cam_speed * Time.deltaTime);
        // The Y gap is passed to UpdateCameraPosition as a Z step, so a camera above the default
        // height moves outward, and Y is then rebuilt from the new Z.
        zoomStep -= this.camera.transform.position.y;
        this.UpdateCameraPosition(zoomStep, this.cameraPosZMin, this.cameraPosZMax);
        // The tolerance of 0.001 absorbs float error. A clear phase left pending resumes here
        // instead of returning to free selection.
        if (this.camera.transform.position.y <= this.defaultCameraPosition.y + 0.001f)
        {
            if (this.IsClearPhase())
            {
                this.NextClearPhase();
            }
            else
            {
                this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_SELECT;
            }
        }
    }

    /// <summary>
    /// The daily-dungeon transition runs while this static flag on the stage screen is set. Update
    /// also skips the popups while it holds.
    /// </summary>
    private bool IsStartWorld1ToDailyDungeon()
    {
        return GUIScreenStageCommon.isWeeklyEvolveTutorial;
    }

    /// <summary>
    /// Locks input, hides the UI and the world plates, and sets the start pose at full tilt and
    /// full zoom before the scripted rotation.
    /// </summary>
    private void StartWorld1ToDailyDuongeon()
    {
        this.SetDisableControl(true);
        this.worldTop.SetActive(false);
        GUIFaceIndicator.instance.HideLocator(false);
        GUIFace.HideLocator(false);
        this.rotateObj.transform.rotation = Quaternion.Euler(this.World1ToDailyDungeonStartRotation);
        this.swipeRotation = 90f;
        this.UpdateCameraPosition(10000f, this.cameraPosZMin, this.cameraPosZMax);
        this.SetActivePlateAll(false);
        base.StartCoroutine("StartWorld1ToDailyDuongeonCoroutine");
    }

    /// <summary>
    /// Started by name. After one second it plays the sound and starts the two-phase timed rotation
    /// to the end pose.
    /// </summary>
    private IEnumerator StartWorld1ToDailyDuongeonCoroutine()
    {
        yield return new WaitForSeconds(1f);
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TEMPLE_RELEASE_ANIME11, false, false, 3);
        this.StartEarthRotation(Quaternion.Euler(this.World1ToDailyDungeonEndRotation), this.World1ToDailyDungeonTime);
        yield break;
    }

    /// <summary>
    /// Polls for the end of the timed rotation, then requests the daily dungeon info for world 1.
    /// Setting the state to _NONE keeps the request from being sent again.
    /// </summary>
    private void seqWorld1ToDailyDungeon()
    {
        if (this.planet.State == Planet._PLANET_STATE._TIME_ROTATION_END)
        {
            this.mSelectWorldId = 1;
            APIAgent.Instance.Access(APIAccessId.WORLD_GET_DAILY_DUNGEON_INFO, this, "World1ToDailyDungeonSuccess", "World1ToDailyDungeonError", null, true, false);
            this.planet.State = Planet._PLANET_STATE._NONE;
        }
    }

    /// <summary>
    /// Turns toward the daily dungeon target without the marker and goes straight to
    /// _WORLD_TO_AREA. After the rotation, EndEarthTargetRot zooms in and EndWorldSelect requests
    /// the weekly screen.
    /// </summary>
    private void World1ToDailyDungeonSuccess()
    {
        GUIScreenStageCommon.worldId = this.mSelectWorldId;
        GUIScreenStageCommon.isFromWorld = true;
        this.StartEarthTargetRotation("selectDailyDungeon", this.mSelectWorldId, WorldSelectMain.AfterEarthRotExec._EXEC_WORLD_SELECT, false);
        this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_TO_AREA;
        this.planet.State = Planet._PLANET_STATE._TARGET_ROTATION;
        this.AfterWorldSelectExecType = WorldSelectMain.AfterWorldSelectExec._DAILYDUNGEON;
    }

    private void World1ToDailyDungeonError()
    {
    }

    /// <summary>
    /// Finds the TargetPointInfo entry for a target name and parameter, scanning in array order.
    /// </summary>
    private int GetEarthTargetIndex(string InFunctionName, int InRecieveParam)
    {
        // Because order decides, a wildcard entry placed before a specific one with the same name
        // takes every parameter.
        for (int i = 0; i < this.TargetPointInfo.Length; i++)
        {
            if (this.TargetPointInfo[i].FunctionName == InFunctionName)
            {
                // A RecieveParam of -1 or below matches any parameter. Otherwise the first entry
                // with an equal name and parameter wins. -1 means not found.
                if (this.TargetPointInfo[i].RecieveParam <= -1 || this.TargetPointInfo[i].RecieveParam == InRecieveParam)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    private void StartEarthTargetRotation(string InFunctionName, int InRecieveParam, WorldSelectMain.AfterEarthRotExec InExecIndex, bool InTargetMarkerActive)
    {
        // A failed lookup returns before any rotation field or the exec type changes.
        this.TargetPointIndex = this.GetEarthTargetIndex(InFunctionName, InRecieveParam);
        if (this.TargetPointIndex < 0)
        {
            Debug.Log("StartEarthTargetRotation:Error!!");
            return;
        }
        // The marker moves to the target even when it is not activated.
        this.TargetMarker.transform.position = this.TargetPointInfo[this.TargetPointIndex].TargetObject.transform.position;
        if (InTargetMarkerActive)
        {
            this.TargetMarkerScript.Activate();
        }
        this.TargetPointRotExec = InExecIndex;
        // Direction from the globe center to the target point, in world space.
        Vector3 targetDirection = Vector3.Normalize(this.TargetPointInfo[this.TargetPointIndex].TargetObject.transform.position - this.rotateObj.transform.position);
        Vector3 rotationAxis = Vector3.Normalize(Vector3.Cross(targetDirection, new Vector3(0f, 0f, -1f)));
        // The angle in degrees between the target's direction and -Z, the camera-facing side of
        // the globe. Rotating by it about the cross product brings the target point to face the
        // camera.
        float targetAngle = Mathf.Acos(Vector3.Dot(targetDirection, new Vector3(0f, 0f, -1f))) * 180f / 3.1415927f;
        // Premultiplying applies the turn in world space. A target straight above the center has
        // direction (0, 1, 0), so the angle with -Z is 90 degrees and the axis is (-1, 0, 0),
        // which turns the point down onto -Z.
        Quaternion endRotation = Quaternion.AngleAxis(targetAngle, rotationAxis) * this.rotateObj.transform.rotation;
        // Event and colosseum targets use fixed end rotations in place of the computed one.
        if (InExecIndex == WorldSelectMain.AfterEarthRotExec._EXEC_EVENTDUNGEON_SELECT)
        {
            endRotation = Quaternion.Euler(new Vector3(39.88934f, 256.0993f, 225.3186f));
        }
        else if (InExecIndex == WorldSelectMain.AfterEarthRotExec._EXEC_BATTLECOLOSSEUM_SELECT)
        {
            endRotation = Quaternion.Euler(new Vector3(338f, 183f, 127f));
        }
        // Each motion gets its own duration from its distance and maximum speed, and the longest
        // one wins. For example, 90 degrees at 45 deg/s is 2 s, a swipe of 60 at 60 is 1 s, and a
        // camera gap of 0.5 at 1 is 0.5 s, so TimeMax = 2. The other two speeds are then slowed to
        // finish in that same time.
        float earthRotTime = targetAngle / this.TargetRotate_EarthRotSpeedMax;
        // With no follow-up action only the globe turns, so the tilt and the camera are left out
        // of the duration.
        if (this.TargetPointRotExec != WorldSelectMain.AfterEarthRotExec._NONE)
        {
            float swipeRotTime = this.swipeRotation / this.TargetRotate_SwipeRotSpeedMax;
            float camZTime = (this.cameraPosZMax - this.camera.transform.position.z) / this.TargetRotate_CamZSpeedMax;
            if (earthRotTime >= swipeRotTime && earthRotTime >= camZTime)
            {
                this.TargetRotate_TimeMax = earthRotTime;
            }
            else if (swipeRotTime >= earthRotTime && swipeRotTime >= camZTime)
            {
                this.TargetRotate_TimeMax = swipeRotTime;
            }
            else if (camZTime >= earthRotTime && camZTime >= swipeRotTime)
            {
                this.TargetRotate_TimeMax = camZTime;
            }
            // If all three durations are zero (target already in front, swipe at 0, camera at
            // max), TimeMax is 0 and these divisions give NaN or infinity.
            this.TargetRotate_SwipeRotSpeed = this.swipeRotation / this.TargetRotate_TimeMax;
            this.TargetRotate_CamZSpeed = (this.cameraPosZMax - this.camera.transform.position.z) / this.TargetRotate_TimeMax;
        }
        else
        {
            this.TargetRotate_TimeMax = earthRotTime;
        }
        // The start is the current spin, so the Lerp begins where the globe already stands.
        this.TargetRotate_EarthTargetRotStart = this.rotateObj.transform.rotation;
        this.TargetRotate_EarthTargetRotEnd = endRotation;
        this.TargetRotate_EarthRotAxis = rotationAxis;
        this.TargetRotate_EarthRotSpeed = targetAngle / this.TargetRotate_TimeMax;
        this.TargetRotate_Time = 0f;
        // Saved so that a return from the area restores this pose in StartReturnAreaSelect.
        masterDataManager.Instance.userTemporary.m_rotationSelectWorld = endRotation;
    }

    /// <summary>
    /// Mirrors the object's X and Z scale on two independent coin flips. Random.Range with int
    /// bounds excludes the upper bound, so each flip yields 0 or 1.
    /// </summary>
    private void UpdateStarObjectScale(GameObject InObj)
    {
        float signX;
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            signX = 1f;
        }
        else
        {
            signX = -1f;
        }
        float signZ;
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            signZ = 1f;
        }
        else
        {
            signZ = -1f;
        }
        InObj.transform.localScale = new Vector3(InObj.transform.localScale.x * signX, InObj.transform.localScale.y, InObj.transform.localScale.z * signZ);
    }

    /// <summary>
    /// Moves the camera by a Z step within [InZMin, InZMax] and derives X and Y from the result, or
    /// runs the double-tap reset instead. The far clip follows in both cases.
    /// </summary>
    private void UpdateCameraPosition(float AddPosZ, float InZMin, float InZMax)
    {
        Vector3 position = default(Vector3);
        if (!this.bIsDefaultCameraPosition)
        {
            // X is reset from the root offset on each call, which drops any X the camera had.
            position.x = this.RootObjectOffset.x + this.CameraOffsetX;
            position.z = this.camera.transform.position.z + AddPosZ;
            // The max check runs last, so if InZMin exceeded InZMax the max would win.
            if (position.z < InZMin)
            {
                position.z = InZMin;
            }
            if (position.z > InZMax)
            {
                position.z = InZMax;
            }
            // Camera Y is tied to Z, rising 0.08 per unit of zoom above InZMin. For example, Z
            // -9.5 with min -10 gives 0.04 plus CameraOffsetY.
            position.y = (position.z - InZMin) * 0.08f + this.CameraOffsetY;

            this.camera.transform.position = position;
        }
        else
        {
            // During the double-tap reset the zoom input is ignored, and the camera eases back to
            // its Awake position until it is within 0.01.
            this.camera.transform.position = Vector3.Lerp(this.camera.transform.position, this.defaultCameraPosition, defaultCameraPosSpeed * Time.deltaTime);
            if (Vector3.Distance(this.camera.transform.position, this.defaultCameraPosition) <= 0.01f)
            {
                this.camera.transform.position = this.defaultCameraPosition;
                this.bIsDefaultCameraPosition = false;
            }
        }
        // The far clip follows the distance to the globe plus 10, so the globe is never clipped
        // while zooming.
        this.camera.farClipPlane = Vector3.Distance(this.camera.transform.position, this.earthObj.transform.position) + 10f;
    }

    /// <summary>
    /// iTween callback chain. Step 0 jumps the camera to a fixed pose and tweens it back over 1.25
    /// seconds to where it was. The tween's completion calls this method again with 1, which
    /// returns to free selection.
    /// </summary>
    private void StartAnim(string _animStep)
    {
        // int.Parse throws on text that is not a number, so callers must pass digit strings.
        switch (int.Parse(_animStep))
        {
            case 0:
                {
                    Vector3 position = this.camera.transform.position;
                    // Update does nothing in _WORLD_START, so no input-driven motion runs while
                    // the tween plays.
                    this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_START;
                    this.camera.transform.position = new Vector3(0.18f, 1.05f, -8.73f);
                    iTween.MoveTo(this.camera.gameObject, iTween.Hash(new object[]
                    {
                        "x",
                        position.x,
                        "y",
                        position.y,
                        "z",
                        position.z,
                        "time",
                        1.25f,
                        "islocal",
                        true,
                        "easetype",
                        iTween.EaseType.easeInCubic,
                        "onComplete",
                        "StartAnim",
                        "oncompleteparams",
                        "1",
                        "onCompleteTarget",
                        base.gameObject
                    }));
                    break;
                }
            case 1:
                this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_SELECT;
                break;
        }
    }

    /// <summary>
    /// Called each frame once the cloud cover ends. Each call advances one stage, so the load
    /// dialog opens on one frame and the screen is requested on the next, unless the zoom already
    /// opened the dialog.
    /// </summary>
    private void EndWorldSelect()
    {
        switch (this.AfterWorldSelectExecType)
        {
            case WorldSelectMain.AfterWorldSelectExec._NORMAL:
                if (this.EndWorldSelectStep == 0)
                {
                    StageLoadDialog.Open(false, -1000f);
                    this.EndWorldSelectStep++;
                }
                else if (this.EndWorldSelectStep == 1)
                {
                    // Writes a world-clear result for the chosen world into the shared quest data
                    // before the screen change.
                    if (this.IsDebugWorldClear)
                    {
                        GameManager.instance.SelectWorldId = this.mSelectWorldId;
                        DungeonResultData dungeonResultData = new DungeonResultData();
                        dungeonResultData.ClearType = DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_WORLD;
                        masterDataManager.Instance.worldQuestData.dungeonResultData = dungeonResultData;
                    }
                    // The stage screen reads the world ID and the from-world flag.
                    GUIScreenStageCommon.worldId = this.mSelectWorldId;
                    GUIScreenStageCommon.isFromWorld = true;
                    GUIMain.ReqScreen("UIStageSelect", false);
                    this.EndWorldSelectStep++;
                }
                break;
            case WorldSelectMain.AfterWorldSelectExec._DAILYDUNGEON:
                if (this.EndWorldSelectStep == 0)
                {
                    StageLoadDialog.Open(false, -1000f);
                    this.EndWorldSelectStep++;
                }
                else if (this.EndWorldSelectStep == 1)
                {
                    GUIScreenStageCommon.worldId = this.mSelectWorldId;
                    GUIScreenStageCommon.isFromWorld = true;
                    GUIMain.ReqScreen("UIStageSelectWeek", false);
                    this.EndWorldSelectStep++;
                }
                break;
            case WorldSelectMain.AfterWorldSelectExec._EVENTDUNGEON:
                if (this.EndWorldSelectStep == 0)
                {
                    StageLoadDialog.Open(false, -1000f);
                    this.EndWorldSelectStep++;
                }
                else if (this.EndWorldSelectStep == 1)
                {
                    GUIScreenStageCommon.worldId = this.mSelectWorldId;
                    GUIScreenStageCommon.isFromWorld = true;
                    GUIMain.ReqScreen("UIStageSelectEvent", false);
                    this.EndWorldSelectStep++;
                }
                break;
            case WorldSelectMain.AfterWorldSelectExec._ENDLESSDUNGEON:
                if (this.EndWorldSelectStep == 0)
                {
                    StageLoadDialog.Open(false, -1000f);
                    this.EndWorldSelectStep++;
                }
                else if (this.EndWorldSelectStep == 1)
                {
                    GUIScreenStageCommon.worldId = this.mSelectWorldId;
                    GUIScreenStageCommon.isFromWorld = true;
                    GUIMain.ReqScreen("UIStageSelectEndless", false);
                    this.EndWorldSelectStep++;
                }
                break;
            case WorldSelectMain.AfterWorldSelectExec._BATTLECOLOSSEUM:
                if (this.EndWorldSelectStep == 0)
                {
                    StageLoadDialog.Open(false, -1000f);
                    this.EndWorldSelectStep++;
                }
                else if (this.EndWorldSelectStep == 1)
                {
                    GUIScreenStageCommon.worldId = this.mSelectWorldId;
                    GUIScreenStageCommon.isFromWorld = true;
                    GUIMain.ReqScreen("UIColosseumTop", false);
                    this.EndWorldSelectStep++;
                }
                break;
        }
        // Set on every call, so returning to this screen plays the zoom-out from the saved
        // selection rotation.
        masterDataManager.Instance.userTemporary.m_bStandbySelectWorldReturn = true;
    }

    /// <summary>
    /// Allows a world tap only in free selection, with input enabled, no pinch, and a drag no
    /// longer than the limit. Each refusal logs a letter.
    /// </summary>
    private bool IsEnableWorldTap()
    {
        if (this.bIsDisableControl)
        {
            UnityEngine.Debug.Log("a");
            return false;
        }
        if (this.mSeq != WorldSelectMain._SEQ_WORLD._WORLD_SELECT)
        {
            UnityEngine.Debug.Log("b");
            return false;
        }
        if (this.isPinching)
        {
            UnityEngine.Debug.Log("c");
            return false;
        }
        // A drag longer than DisableTapMovementLength counts as a rotation, not a world tap.
        if (this.flickMovementLength > this.DisableTapMovementLength)
        {
            UnityEngine.Debug.Log("d");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Public entry for world taps. The ID arrives as a string, and int.Parse throws on anything
    /// else.
    /// </summary>
    public void selectWorld(string _worldId)
    {
        Debug.Log("selectWorld " + _worldId);
        if (!this.IsEnableWorldTap())
        {
            return;
        }
        // Taps are ignored while the gesture tutorial is on.
        if (this.IsTutorial2Ctrl())
        {
            return;
        }
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            GUITutorialWorldSelect.HideTouchAndArrow();
        }
        // The face locators hide before the request. A maintenance response on the event path
        // shows them again.
        GUIFaceIndicator.instance.HideLocator(true);
        GUIFace.HideLocator(true);
        int worldId = int.Parse(_worldId);
        this.mSelectWorldId = worldId;
        // IDs 1, 4, 5, 7 and 9 are special dungeons, and every other ID is a normal world.
        if (worldId == 1)
        {
            // World 1 is refused during the tutorial.
            if (masterDataManager.Instance.tutorialData.IsTutorial)
            {
                return;
            }
            this.requestWorldGetDailyDunGeonInfo();
        }
        else if (worldId == 4)
        {
            this.requestWorldGetEventDunGeonInfo();
        }
        else if (worldId == 5)
        {
            this.requestWorldGetEndlessDunGeonInfo();
        }
        else if (worldId == 7)
        {
            this.requestWorldGetBattleColosseumInfo();
        }
        else if (worldId == 9)
        {
            this.requestWorldGetMultiInfo();
        }
        else
        {
            this.requestWorldGetDunGeonInfo(worldId);
        }
    }

    /// <summary>
    /// Runs once the target rotation reaches its end. Selection targets start a zoom behind the
    /// cloud cover, and clear and release rotations set the inertia state that their phase loops
    /// poll for.
    /// </summary>
    private void EndEarthTargetRot()
    {
        switch (this.TargetPointRotExec)
        {
            // With no follow-up, the globe returns to inertia mode and free selection.
            case WorldSelectMain.AfterEarthRotExec._NONE:
                this.planet.State = Planet._PLANET_STATE._ROTATION;
                this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_SELECT;
                break;
            case WorldSelectMain.AfterEarthRotExec._EXEC_WORLD_SELECT:
                this.planet.State = Planet._PLANET_STATE._TARGET_ZOOMIN;
                this.CloudOutObj.SetActive(true);
                this.TargetZoomTimeNow = 0f;
                this.TargetZoomPosZTemp = this.camera.transform.position.z;
                {
                    // The zoom-in width is scaled by camera Z over (cameraPosZMax +
                    // cameraPosZMin). With the defaults, -9.5 + -10 = -19.5, so a camera at -9.75
                    // gives a rate of 0.5 and a width of 2 + (4 - 2) * 0.5 = 3.
                    float widthRate = this.TargetZoomPosZTemp / (this.cameraPosZMax + this.cameraPosZMin);
                    this.zoom_cam_y_width = (this.zoom_cam_y_width_max - this.zoom_cam_y_width_min) * widthRate + this.zoom_cam_y_width_min;
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EARTH_SELECT, false, false, 3);
                    break;
                }
            case WorldSelectMain.AfterEarthRotExec._EXEC_CLEAR_PHASE:
                this.planet.State = Planet._PLANET_STATE._ROTATION;
                this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_CLEAR_PHASE;
                break;
            case WorldSelectMain.AfterEarthRotExec._EXEC_RELEASE_PHASE:
                this.planet.State = Planet._PLANET_STATE._ROTATION;
                this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_RELEASE_PHASE;
                break;
            case WorldSelectMain.AfterEarthRotExec._EXEC_EVENTDUNGEON_SELECT:
                // Event and colosseum targets use the reverse zoom, with the same width setup.
                this.planet.State = Planet._PLANET_STATE._TARGET_ZOOMIN_REVERSE;
                this.CloudOutObj.SetActive(true);
                this.TargetZoomTimeNow = 0f;
                this.TargetZoomPosZTemp = this.camera.transform.position.z;
                {
                    float widthRate = this.TargetZoomPosZTemp / (this.cameraPosZMax + this.cameraPosZMin);
                    this.zoom_cam_y_width = (this.zoom_cam_y_width_max - this.zoom_cam_y_width_min) * widthRate + this.zoom_cam_y_width_min;
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EARTH_SELECT, false, false, 3);
                    break;
                }
            case WorldSelectMain.AfterEarthRotExec._EXEC_BATTLECOLOSSEUM_SELECT:
                this.planet.State = Planet._PLANET_STATE._TARGET_ZOOMIN_REVERSE;
                this.CloudOutObj.SetActive(true);
                this.TargetZoomTimeNow = 0f;
                this.TargetZoomPosZTemp = this.camera.transform.position.z;
                {
                    float widthRate = this.TargetZoomPosZTemp / (this.cameraPosZMax + this.cameraPosZMin);
                    this.zoom_cam_y_width = (this.zoom_cam_y_width_max - this.zoom_cam_y_width_min) * widthRate + this.zoom_cam_y_width_min;
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EARTH_SELECT, false, false, 3);
                    break;
                }
        }
    }

    /// <summary>
    /// Applies the same gates as selectWorld, with the tutorial checked before the gesture
    /// tutorial, then sends the daily dungeon request.
    /// </summary>
    private void selectDailyDungeon()
    {
        if (!this.IsEnableWorldTap())
        {
            return;
        }
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            return;
        }
        if (this.IsTutorial2Ctrl())
        {
            return;
        }
        this.requestWorldGetDailyDunGeonInfo();
    }

    /// <summary>
    /// Logs a horizontal flick of 5 units or more made within 1 second with vertical movement of 5
    /// or less. It changes no state.
    /// </summary>
    private void flickJudge()
    {
        if (Util.vec2PosJudge(this.touchStart) && Util.vec2PosJudge(this.touchEnd) && this.flickTime <= 1f && Util.getMoveY(this.touchStart, this.touchEnd) <= 5f)
        {
            float moveX = 0f;
            if (this.touchStart.x < this.touchEnd.x)
            {
                moveX = this.touchEnd.x - this.touchStart.x;
                if (moveX >= 5f)
                {
                    Debug.Log("Back Map");
                }
            }
            else if (this.touchStart.x > this.touchEnd.x)
            {
                moveX = this.touchStart.x - this.touchEnd.x;
                if (moveX >= 5f)
                {
                    Debug.Log("Next Map");
                }
            }
        }
    }

    /// <summary>
    /// Per-frame input bookkeeping after the sequence step. While the finger is held, flickTime
    /// grows and tapReleaseTime stays 0. After release, tapReleaseTime grows and touchStart is
    /// cleared.
    /// </summary>
    private void touchPosInit()
    {
        if (this.tapFlg)
        {
            this.flickTime += Time.deltaTime;
            this.tapReleaseTime = 0f;
        }
        else
        {
            this.tapReleaseTime += Time.deltaTime;
            this.touchStart.x = 0f;
            this.touchStart.y = 0f;
        }
        // Keeps the previous frame's drag point before the per-frame values are zeroed.
        this.lastTouchDown = this.touchDown;
        this.touchDown.x = 0f;
        this.touchDown.y = 0f;
        this.touchEnd.x = 0f;
        this.touchEnd.y = 0f;
    }

    /// <summary>
    /// Subscribes to static EasyTouch events. Each += here has a matching -= in deleteDelegate.
    /// </summary>
    private void setDelegate()
    {
        EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler(this.On_TouchStart);
        EasyTouch.On_TouchDown += new EasyTouch.TouchDownHandler(this.On_TouchDown);
        EasyTouch.On_TouchUp += new EasyTouch.TouchUpHandler(this.On_TouchUp);
        EasyTouch.On_PinchIn += new EasyTouch.PinchInHandler(this.On_PinchIn);
        EasyTouch.On_PinchOut += new EasyTouch.PinchOutHandler(this.On_PinchOut);
        EasyTouch.On_PinchEnd += new EasyTouch.PinchEndHandler(this.On_PinchEnd);
        EasyTouch.On_Twist += new EasyTouch.TwistHandler(this.On_Twist);
        EasyTouch.On_Swipe2Fingers += new EasyTouch.Swipe2FingersHandler(this.On_Swipe2Fingers);
        EasyTouch.On_DoubleTap += new EasyTouch.DoubleTapHandler(this.On_DoubleTap);
    }

    private void deleteDelegate()
    {
        EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler(this.On_TouchStart);
        EasyTouch.On_TouchDown -= new EasyTouch.TouchDownHandler(this.On_TouchDown);
        EasyTouch.On_TouchUp -= new EasyTouch.TouchUpHandler(this.On_TouchUp);
        EasyTouch.On_PinchIn -= new EasyTouch.PinchInHandler(this.On_PinchIn);
        EasyTouch.On_PinchOut -= new EasyTouch.PinchOutHandler(this.On_PinchOut);
        EasyTouch.On_PinchEnd -= new EasyTouch.PinchEndHandler(this.On_PinchEnd);
        EasyTouch.On_Twist -= new EasyTouch.TwistHandler(this.On_Twist);
        EasyTouch.On_Swipe2Fingers -= new EasyTouch.Swipe2FingersHandler(this.On_Swipe2Fingers);
        EasyTouch.On_DoubleTap -= new EasyTouch.DoubleTapHandler(this.On_DoubleTap);
    }

    private void OnEnable()
    {
        this.setDelegate();
    }

    private void OnDisable()
    {
        this.deleteDelegate();
    }

    /// <summary>
    /// Removing a handler that is not subscribed leaves a C# event unchanged, so unsubscribing
    /// again after OnDisable has no effect.
    /// </summary>
    private void OnDestroy()
    {
        this.deleteDelegate();
    }

    /// <summary>
    /// flickTime resets before the lock check, so a touch during a lock still restarts the hold
    /// timer.
    /// </summary>
    private void On_TouchStart(Gesture gesture)
    {
        this.flickTime = 0f;
        if (this.bIsDisableControl)
        {
            return;
        }
        Vector3 touchToWordlPoint = gesture.GetTouchToWordlPoint(5f, false);
        this.touchStart.x = touchToWordlPoint.x;
        this.touchStart.y = touchToWordlPoint.y;
        // Any state except the target animations is set to idle on touch, which stops inertia at
        // once.
        this.tapFlg = true;
        if (this.planet != null && this.planet.State != Planet._PLANET_STATE._TARGET_ROTATION && this.planet.State != Planet._PLANET_STATE._TARGET_ZOOMIN && this.planet.State != Planet._PLANET_STATE._TARGET_ZOOMIN_REVERSE)
        {
            this.planet.State = Planet._PLANET_STATE._NONE;
        }
    }

    private void On_TouchDown(Gesture gesture)
    {
        if (this.bIsDisableControl)
        {
            return;
        }
        if (this.IsTutorial2Ctrl() && !this.IsTutorialCtrl_SlideHorizon)
        {
            return;
        }
        // Slide tutorial: only the allowed horizontal direction is kept and vertical motion is
        // dropped. The slide param then accumulates until it passes the success threshold.
        if (this.IsTutorialCtrl_SlideHorizon)
        {
            if (!this.IsTutorialCtrl_SlideHorizonReverse)
            {
                if (gesture.deltaPosition.x > 0f)
                {
                    gesture.deltaPosition.x = 0f;
                }
            }
            else if (gesture.deltaPosition.x < 0f)
            {
                gesture.deltaPosition.x = 0f;
            }
            gesture.deltaPosition.y = 0f;
        }
        // Drag length per event is the pixel delta scaled by frame time. A delta of (6, 8) at 0.02
        // seconds adds 0.2, exactly the default limit, which still allows a tap.
        float moveX = gesture.deltaPosition.x * Time.deltaTime;
        float moveY = gesture.deltaPosition.y * Time.deltaTime;
        this.flickMovementLength += Mathf.Sqrt(moveX * moveX + moveY * moveY);
        Vector3 touchToWordlPoint = gesture.GetTouchToWordlPoint(5f, false);
        this.touchDown.x = touchToWordlPoint.x;
        this.touchDown.y = touchToWordlPoint.y;
        // Dragging zeroes the flick velocity, so inertia waits for the release.
        if (this.mSeq == WorldSelectMain._SEQ_WORLD._WORLD_SELECT)
        {
            this.ray = this.camera.ScreenPointToRay(gesture.position);
            this.deltaX = 0f;
            this.deltaY = 0f;
            this.planetRotation(gesture);
        }
        if (this.mSeq == WorldSelectMain._SEQ_WORLD._WORLD_SELECT && !this.isDisableEarthRotation)
        {
            // The star field drifts against the drag by a quarter of the move.
            this.SpaceObjTargetPosition.x = this.SpaceObjTargetPosition.x - moveX * 0.25f;
            this.SpaceObjTargetPosition.y = this.SpaceObjTargetPosition.y - moveY * 0.25f;
        }
        if (this.IsTutorial2Ctrl())
        {
            // Progress sums raw pixel deltas after the direction filter above.
            this.TutorialCtrl_SlideHorizon_Param += gesture.deltaPosition.x;
            // The threshold's sign flips with direction. The default of -30 needs a leftward slide
            // of 30, or a rightward one of 30 when reversed.
            if ((!this.IsTutorialCtrl_SlideHorizonReverse && this.TutorialCtrl_SlideHorizon_Param <= this.TutorialCtrl_SlideHorizon_SuccessParam) || (this.IsTutorialCtrl_SlideHorizonReverse && this.TutorialCtrl_SlideHorizon_Param >= -this.TutorialCtrl_SlideHorizon_SuccessParam))
            {
                Debug.Log("TutorialCtrl_SlideHorizon_Success !!");
                this.IsTutorialCtrl_SlideHorizon = false;
                this.TutorialCtrl_SlideHorizon_Param = 0f;
                GUITutorialWorldSelect.instance.WorldEventEnd();
                // Success hands over to the scripted rotation toward world 2.
                this.StartEarthAutoRotationForTutorial();
            }
        }
        else
        {
            this.TutorialCtrl_SlideHorizon_Param = 0f;
        }
    }

    /// <summary>
    /// Turns the globe to world 2's target with no follow-up, so EndEarthTargetRot returns it to
    /// free selection, and shows the tutorial end object.
    /// </summary>
    private void StartEarthAutoRotationForTutorial()
    {
        this.StartEarthRotation(2, WorldSelectMain.AfterEarthRotExec._NONE);
        this.TutorialEnd_ActiveWorldObject.SetActive(true);
    }

    /// <summary>
    /// Direct drag rotation with one finger in free selection. A pixel delta of 10 along X at Speed
    /// 0.01 turns the globe -1 degree about world Y.
    /// </summary>
    private void planetRotation(Gesture gesture)
    {
        if (gesture.touchCount == 1 && this.mSeq == WorldSelectMain._SEQ_WORLD._WORLD_SELECT && !this.isDisableEarthRotation)
        {
            float rotationX = gesture.deltaPosition.y * this.Speed * 10;
            float rotationY = -gesture.deltaPosition.x * this.Speed * 10;
            this.rotateObj.transform.Rotate(rotationX, rotationY, 0f, Space.World);
        }
    }

    private void On_TouchUp(Gesture gesture)
    {
        // A tap during the marker or rotation animation skips it. A cloud-out starts, and Update
        // ends selection when it finishes. This is blocked in the tutorial and during clear
        // phases.
        if (this.mSeq == WorldSelectMain._SEQ_WORLD._TARGETMARKER_ANIM || this.mSeq == WorldSelectMain._SEQ_WORLD._WORLD_TO_AREA)
        {
            if (!masterDataManager.Instance.tutorialData.IsTutorial && masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase == 0 && !this.bSkip)
            {
                this.CloudOutObj.SetActive(true);
                this.bSkip = true;
            }
        }
        if (this.bIsDisableControl)
        {
            return;
        }
        if (this.IsTutorial2Ctrl())
        {
            return;
        }
        Vector3 touchToWordlPoint = gesture.GetTouchToWordlPoint(5f, false);
        this.touchEnd.x = touchToWordlPoint.x;
        this.touchEnd.y = touchToWordlPoint.y;
        this.tapFlg = false;
        if (this.mSeq == WorldSelectMain._SEQ_WORLD._WORLD_SELECT)
        {
            // Each delta is end minus start. When the two coordinates are equal, the delta keeps
            // its earlier value.
            if (this.touchStart.x < this.touchEnd.x)
            {
                this.deltaX = this.touchEnd.x - this.touchStart.x;
            }
            else if (this.touchStart.x > this.touchEnd.x)
            {
                this.deltaX = -(this.touchStart.x - this.touchEnd.x);
            }
            if (this.touchStart.y < this.touchEnd.y)
            {
                this.deltaY = this.touchEnd.y - this.touchStart.y;
            }
            else if (this.touchStart.y > this.touchEnd.y)
            {
                this.deltaY = -(this.touchStart.y - this.touchEnd.y);
            }
            // Halving the flick distance sets the starting inertia speed in seqWorldSelect.
            this.deltaX *= 0.5f;
            this.deltaY *= 0.5f;
            if (this.mSeq == WorldSelectMain._SEQ_WORLD._WORLD_SELECT && this.planet.State != Planet._PLANET_STATE._TARGET_ROTATION)
            {
                this.planet.State = Planet._PLANET_STATE._ROTATION;
            }
            // The accumulated drag length is cleared only after flickEndHotTime. This keeps a tap
            // right after a drag from selecting a world.
            base.StartCoroutine("generateFlickEndHotTime");
        }
        // The star field target snaps back to rest on each release that gets past the locks.
        this.SpaceObjTargetPosition = this.SpaceObjBasePosition;
    }

    /// <summary>
    /// Zooms out with a negative step divided by Z over cameraPosBase. With pinch delta 10, 1/60
    /// second, gain 40 and Z -10, the step is -6.67 / 0.25, about -26.7, which the clamp stops at
    /// -10.
    /// </summary>
    private void On_PinchIn(Gesture gesture)
    {
        if (this.bIsDisableControl)
        {
            return;
        }
        if (this.isDisableEarthRotation)
        {
            return;
        }
        if (this.IsTutorial2Ctrl())
        {
            return;
        }
        if (this.mSeq == WorldSelectMain._SEQ_WORLD._WORLD_SELECT)
        {
            this.UpdateCameraPosition(-Time.deltaTime * gesture.deltaPinch * this.planetZoomSpeed / (this.camera.transform.position.z / this.cameraPosBase), this.cameraPosZMin, this.cameraPosZMax);
            this.isPinching = true;
        }
    }

    /// <summary>
    /// Zooms in with the same scaling. During the pinch-out tutorial it also adds each pinch delta
    /// to the progress.
    /// </summary>
    private void On_PinchOut(Gesture gesture)
    {
        if (this.bIsDisableControl)
        {
            return;
        }
        if (this.isDisableEarthRotation)
        {
            return;
        }
        if (this.IsTutorial2Ctrl() && !this.IsTutorialCtrl_PinchOut)
        {
            return;
        }
        if (this.mSeq == WorldSelectMain._SEQ_WORLD._WORLD_SELECT)
        {
            this.UpdateCameraPosition(Time.deltaTime * gesture.deltaPinch * this.planetZoomSpeed / (this.camera.transform.position.z / this.cameraPosBase), this.cameraPosZMin, this.cameraPosZMax);
            this.isPinching = true;
        }
        if (this.IsTutorial2Ctrl())
        {
            this.TutorialCtrl_PinchOut_Param += gesture.deltaPinch;
            // The pinch progress is floored at 0, so pinching in cannot build a debt.
            if (this.TutorialCtrl_PinchOut_Param <= 0f)
            {
                this.TutorialCtrl_PinchOut_Param = 0f;
            }
            if (this.TutorialCtrl_PinchOut_Param >= this.TutorialCtrl_PinchOut_SuccessParam)
            {
                Debug.Log("TutorialCtrl_PinchOut_Success !!");
                this.IsTutorialCtrl_PinchOut = false;
                this.TutorialCtrl_PinchOut_Param = 0f;
                GUITutorialWorldSelect.instance.WorldEventEnd();
            }
        }
        else
        {
            this.TutorialCtrl_PinchOut_Param = 0f;
        }
    }

    /// <summary>
    /// Clears the pinch flag unless input is locked or globe movement is disabled.
    /// </summary>
    private void On_PinchEnd(Gesture gesture)
    {
        if (this.bIsDisableControl)
        {
            return;
        }
        if (this.isDisableEarthRotation)
        {
            return;
        }
        this.isPinching = false;
    }

    /// <summary>
    /// Twists the globe about the view axis by the gesture angle. In the twist tutorial the summed
    /// absolute angle is the progress.
    /// </summary>
    private void On_Twist(Gesture gesture)
    {
        if (this.bIsDisableControl)
        {
            return;
        }
        if (this.isDisableEarthRotation)
        {
            return;
        }
        if (this.IsTutorial2Ctrl() && !this.IsTutorialCtrl_Twist)
        {
            return;
        }

        // Only a positive twist counts during the twist tutorial.
        if (this.IsTutorialCtrl_Twist && gesture.twistAngle < 0f)
        {
            gesture.twistAngle = 0f;
        }
        Quaternion newRotation = Quaternion.AngleAxis(gesture.twistAngle, new Vector3(0f, 0f, 1f));
        // Premultiplying twists about the world Z axis, the view axis.
        newRotation *= this.rotateObj.transform.rotation;

        this.rotateObj.transform.rotation = newRotation;
        if (this.IsTutorial2Ctrl())
        {
            this.TutorialCtrl_Twist_Param += Mathf.Abs(gesture.twistAngle);
            if (this.TutorialCtrl_Twist_Param >= this.TutorialCtrl_Twist_SuccessParam)
            {
                Debug.Log("TutorialCtrl_Twist_Success !!");
                this.IsTutorialCtrl_Twist = false;
                this.TutorialCtrl_Twist_Param = 0f;
                GUITutorialWorldSelect.instance.WorldEventEnd();
            }
        }
        else
        {
            this.TutorialCtrl_Twist_Param = 0f;
        }
    }

    /// <summary>
    /// Tilts the globe from the vertical swipe. When the debug text object is active, it shows the
    /// swipe vector and length.
    /// </summary>
    private void On_Swipe2Fingers(Gesture gesture)
    {
        if (this.bIsDisableControl)
        {
            return;
        }
        if (this.isDisableEarthRotation)
        {
            return;
        }
        if (this.IsTutorial2Ctrl() && !this.IsTutorialCtrl_Swipe2)
        {
            return;
        }

        if (this.DebugText.activeSelf)
        {
            GameStringsFont debugLabel = this.DebugText.GetComponent<GameStringsFont>();
            debugLabel.text = string.Concat(new object[]
            {
                "x:",
                gesture.swipeVector.x,
                " y:",
                gesture.swipeVector.y,
                " Len:",
                gesture.swipeLength.ToString()
            });
        }
        // A swipe with positive Y lowers the tilt, and Update clamps the result.
        this.swipeRotation -= gesture.swipeVector.y * SWIPE_VECTOR_RATE;
        if (this.IsTutorial2Ctrl())
        {
            // The swipe tutorial succeeds on absolute tilt, not on swipe distance. The tilt is
            // clamped to 0..90 in Update, so a success value of 120 can never be reached unless it
            // is changed in the inspector.
            this.TutorialCtrl_Swipe2_Param = this.swipeRotation;
            if (this.TutorialCtrl_Swipe2_Param >= this.TutorialCtrl_Swipe2_SuccessParam)
            {
                Debug.Log("TutorialCtrl_Swipe2_Success !!");
                this.IsTutorialCtrl_Swipe2 = false;
                this.TutorialCtrl_Swipe2_Param = 0f;
                GUITutorialWorldSelect.instance.WorldEventEnd();
            }
        }
        else
        {
            this.TutorialCtrl_Swipe2_Param = 0f;
        }
    }

    /// <summary>
    /// Requests the camera reset. The next UpdateCameraPosition call, made each frame by the
    /// mouse-wheel zoom in free selection, carries it out.
    /// </summary>
    private void On_DoubleTap(Gesture gesture)
    {
        if (this.bIsDisableControl)
        {
            return;
        }
        if (this.isDisableEarthRotation)
        {
            return;
        }
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            return;
        }
        if (this.IsTutorial2Ctrl())
        {
            return;
        }
        this.bIsDefaultCameraPosition = true;
    }
    
    private IEnumerator generateFlickEndHotTime()
    {
        yield return new WaitForSeconds(this.flickEndHotTime);
        this.flickMovementLength = 0f;
    }

    /// <summary>
    /// Normal worlds: input locks, then APIAgent calls back by method name on this object.
    /// </summary>
    private void requestWorldGetDunGeonInfo(int worldId)
    {
        APIAccessParameter apiaccessParameter = new APIAccessParameter();
        apiaccessParameter.m_nWorldId = worldId;
        this.SetDisableControl(true);
        APIAgent.Instance.Access(APIAccessId.WORLD_GET_DUNGEON_INFO, this, "worldGetDunGeonInfoSuccess", "worldGetDunGeonInfoError", apiaccessParameter, true, false);
    }

    /// <summary>
    /// Shows the marker at the world and waits in _TARGETMARKER_ANIM. The icons fade only outside
    /// the tutorial.
    /// </summary>
    private void worldGetDunGeonInfoSuccess()
    {
        this.StartEarthTargetRotation("selectWorld", this.mSelectWorldId, WorldSelectMain.AfterEarthRotExec._EXEC_WORLD_SELECT, true);
        this.mSeq = WorldSelectMain._SEQ_WORLD._TARGETMARKER_ANIM;
        this.AfterWorldSelectExecType = WorldSelectMain.AfterWorldSelectExec._NORMAL;
        if (!masterDataManager.Instance.tutorialData.IsTutorial)
        {
            this.worldTop.SendMessage("FadeOutIcons");
        }
    }

    private void worldGetDunGeonInfoError()
    {
    }

    private void requestWorldGetDailyDunGeonInfo()
    {
        this.SetDisableControl(true);
        APIAgent.Instance.Access(APIAccessId.WORLD_GET_DAILY_DUNGEON_INFO, this, "worldGetDailyDunGeonInfoSuccess", "worldGetDailyDunGeonInfoError", null, true, false);
    }

    /// <summary>
    /// Daily dungeon target shown with the marker. EndWorldSelect later requests the weekly stage
    /// screen.
    /// </summary>
    private void worldGetDailyDunGeonInfoSuccess()
    {
        this.StartEarthTargetRotation("selectDailyDungeon", this.mSelectWorldId, WorldSelectMain.AfterEarthRotExec._EXEC_WORLD_SELECT, true);
        this.mSeq = WorldSelectMain._SEQ_WORLD._TARGETMARKER_ANIM;
        this.AfterWorldSelectExecType = WorldSelectMain.AfterWorldSelectExec._DAILYDUNGEON;
        this.worldTop.SendMessage("FadeOutIcons");
    }

    private void worldGetDailyDunGeonInfoError()
    {
    }

    private void requestWorldGetEventDunGeonInfo()
    {
        this.SetDisableControl(true);
        APIAgent.Instance.Access(APIAccessId.WORLD_GET_EVENT_DUNGEON_INFO, this, "worldGetEventDunGeonInfoSuccess", "worldGetEventDunGeonInfoError", null, true, false);
    }

    /// <summary>
    /// During event maintenance a dialog shows instead, and input returns 0.1 seconds after it
    /// closes. Otherwise the globe turns to a fixed event pose.
    /// </summary>
    private void worldGetEventDunGeonInfoSuccess()
    {
        if (masterDataManager.Instance.worldQuestData.IsEventMaintenance)
        {
            CMDEventMaitenance.isEventTop = false;
            GUIMain.ShowCommonDialog(delegate(int x)
            {
                base.StartCoroutine(this.WaitSetDisableControl(false, 0.1f));
            }, "CMDEventMaitenance", true);
            // Maintenance restores the UI locators, and control comes back 0.1 s after the dialog
            // closes, so the closing tap does not reach the globe.
            GUIFaceIndicator.instance.ShowLocator(true, false);
            GUIFace.ShowLocator(false);
            GUIFace.instance.ShowDefault();
        }
        else
        {
            this.StartEarthTargetRotation("selectEventDungeon", this.mSelectWorldId, WorldSelectMain.AfterEarthRotExec._EXEC_EVENTDUNGEON_SELECT, true);
            this.mSeq = WorldSelectMain._SEQ_WORLD._TARGETMARKER_ANIM;
            this.AfterWorldSelectExecType = WorldSelectMain.AfterWorldSelectExec._EVENTDUNGEON;
            this.worldTop.SendMessage("FadeOutIcons");
        }
    }

    private void worldGetEventDunGeonInfoError()
    {
    }

    private void requestWorldGetEndlessDunGeonInfo()
    {
        this.SetDisableControl(true);
        APIAgent.Instance.Access(APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO, this, "worldGetEndlessDunGeonInfoSuccess", "worldGetEndlessDunGeonInfoError", null, true, false);
    }

    /// <summary>
    /// The endless dungeon uses the normal zoom, and EndWorldSelect requests the endless stage
    /// screen.
    /// </summary>
    private void worldGetEndlessDunGeonInfoSuccess()
    {
        this.StartEarthTargetRotation("selectEndlessDungeon", this.mSelectWorldId, WorldSelectMain.AfterEarthRotExec._EXEC_WORLD_SELECT, true);
        this.mSeq = WorldSelectMain._SEQ_WORLD._TARGETMARKER_ANIM;
        this.AfterWorldSelectExecType = WorldSelectMain.AfterWorldSelectExec._ENDLESSDUNGEON;
        this.worldTop.SendMessage("FadeOutIcons");
    }

    private void worldGetEndlessDunGeonInfoError()
    {
    }

    private void requestWorldGetBattleColosseumInfo()
    {
        this.SetDisableControl(true);
        APIAgent.Instance.Access(APIAccessId.COLOSSEUM_GET_INFO, this, "worldGetBattleColosseumInfoSuccess", "worldGetBattleColosseumInfoError", null, true, false);
    }

    /// <summary>
    /// The colosseum turns to a fixed pose and uses the reverse zoom.
    /// </summary>
    private void worldGetBattleColosseumInfoSuccess()
    {
        this.StartEarthTargetRotation("selectBattleColosseum", this.mSelectWorldId, WorldSelectMain.AfterEarthRotExec._EXEC_BATTLECOLOSSEUM_SELECT, true);
        this.mSeq = WorldSelectMain._SEQ_WORLD._TARGETMARKER_ANIM;
        this.AfterWorldSelectExecType = WorldSelectMain.AfterWorldSelectExec._BATTLECOLOSSEUM;
        this.worldTop.SendMessage("FadeOutIcons");
    }

    private void worldGetBattleColosseumInfoError()
    {
    }

    /// <summary>
    /// Fetches the multiplayer info without updating the user info.
    /// </summary>
    private void requestWorldGetMultiInfo()
    {
        this.SetDisableControl(true);
        APIAccessParameter apiaccessParameter = new APIAccessParameter();
        apiaccessParameter.m_bUpdateUserInfo = false;
        APIAgent.Instance.Access(APIAccessId.WORLD_GET_MULTI_INFO, this, "worldGetMultiInfoSuccess", "worldGetMultiInfoError", apiaccessParameter, true, false);
    }

    /// <summary>
    /// Opens a blocking dialog, queues three asset bundles per multiplayer dungeon and downloads
    /// them. FinishDownloadMultiData runs by message when the download is done.
    /// </summary>
    private void worldGetMultiInfoSuccess()
    {
        GUIMain.ShowCommonDialog(null, "FakeDialog", true);

        List<string> assetBundlePaths = new List<string>();

        foreach (MultiDungeonInfo multiDungeonInfo in masterDataManager.Instance.worldQuestData.multiInfo.dungeons)
        {
            // Dungeons without master data are skipped, so their bundles are not queued.
            WorldDungeonMasterData worldDungeonMasterData = masterDataManager.Instance.getWorldDungeonMasterData(multiDungeonInfo.dungeonId);
            if (worldDungeonMasterData == null)
            {
                continue;
            }

            // IDs are zero-padded to four digits, so a Background of 12 gives 2D_bg_0012.
            string backgroundPath = string.Format("BattleMapData/BackGround/2D_bg_{0:0000}.unity3d", worldDungeonMasterData.Background);
            string fieldPath = string.Format("BattleMapData/3DPrefab/BattleMap_{0:0000}.unity3d", worldDungeonMasterData.FieldBase);
            string skyPath = string.Format("BattleMapData/Sky/2D_sora_{0:0000}.unity3d", worldDungeonMasterData.Sky);

            assetBundlePaths.Add(backgroundPath);
            assetBundlePaths.Add(fieldPath);
            assetBundlePaths.Add(skyPath);
        }

        masterDataManager.Instance.AssetBundleDownloadForSeparete(assetBundlePaths, base.gameObject, "FinishDownloadMultiData");
    }

    private void worldGetMultiInfoError()
    {
    }

    /// <summary>
    /// Routes the multiplayer button through selectWorld with ID 9, so the usual tap gates apply.
    /// </summary>
    private void MultiPlayButton()
    {
        selectWorld(9.ToString());
    }

    /// <summary>
    /// Closes the blocking dialog if one exists and switches to the multiplayer screen.
    /// </summary>
    private void FinishDownloadMultiData()
    {
        if (FakeDialog.s_Instance != null)
        {
            FakeDialog.s_Instance.ClosePanel(true);
        }
        GUIMain.ReqScreen("UIMultiPlay", true);
    }

    /// <summary>
    /// Sets the control lock after a delay, so the tap that closes a dialog does not reach the
    /// globe.
    /// </summary>
    private IEnumerator WaitSetDisableControl(bool bFlg, float fTimer)
    {
        yield return new WaitForSeconds(fTimer);
        this.SetDisableControl(bFlg);
        yield break;
    }

    /// <summary>
    /// Opens the event list web window with a fixed title and the event list URL. Input stays
    /// locked until the dialog closes.
    /// </summary>
    private void EventListButton()
    {
        CMDWebWindow.SetAlertText(string.Empty);
        CMDWebWindow.title = "現在開催中のイベント情報";
        CMDWebWindow.url = APIAgent.Instance.GetUrlForOpenEventList();
        this.SetDisableControl(true);
        GUIMain.ShowCommonDialog(delegate(int x)
        {
            this.SetDisableControl(false);
        }, "CMDWebWindowEventList", true);
    }

    /// <summary>
    /// Selects world 1 through the normal tap path and marks that the button was used.
    /// </summary>
    private void DailyDungeonButton()
    {
        Debug.Log(string.Empty);
        this.IsPushDailyDungeonButton = true;
        this.selectWorld(1.ToString());
    }

    /// <summary>
    /// Fetches the information list before opening the news popup. An error unlocks input.
    /// </summary>
    private void InfoButton()
    {
        this.SetDisableControl(true);
        APIAgent.Instance.Access(APIAccessId.SYSTEM_GET_INFORMATION_LIST, this, "GetInformationListSuccess", "GetInformationListError", null, false, false);
    }

    /// <summary>
    /// OpenDialog locks input again, and CloseDialog unlocks it.
    /// </summary>
    private void GetInformationListSuccess()
    {
        this.AddShowNewsDialog();
    }

    private void GetInformationListError()
    {
        this.SetDisableControl(false);
    }

    /// <summary>
    /// Fetches the panel missions and shows the mission dialog. Input unlocks when the dialog
    /// closes or on error.
    /// </summary>
    private void MissionButton()
    {
        this.SetDisableControl(true);
        APIAgent.Instance.Access(APIAccessId.MISSION_GET_PANEL_MISSION_INFO, this, "GetPanelMissionSuccess", "GetPanelMissionError", null, false, false);
    }

    private void GetPanelMissionSuccess()
    {
        GUIMain.ShowCommonDialog(delegate(int x)
        {
            this.SetDisableControl(false);
        }, "UIPanelMission", true);
    }

    private void GetPanelMissionError()
    {
        this.SetDisableControl(false);
    }

    /// <summary>
    /// Fetches the present list, then opens the present box popup at its icon.
    /// </summary>
    private void PresentButton()
    {
        this.SetDisableControl(true);
        APIAgent.Instance.Access(APIAccessId.SYSTEM_GET_PRESENT_LIST, this, "GetPresentListSuccess", "GetPresentListError", null, false, false);
    }

    private void GetPresentListSuccess()
    {
        this.AddShowPresentBoxDialog();
    }

    private void GetPresentListError()
    {
        this.SetDisableControl(false);
    }

    /// <summary>
    /// The world top icons share PushWorldTopIcon, each passing its screen name and API access ID.
    /// </summary>
    private void FriendButton()
    {
        this.PushWorldTopIcon("UIFriendList", 1607);
    }

    private void btnMonsterShake()
    {
        this.PushWorldTopIcon("UIMShakeTop", 1306);
    }

    private void btnLibrary()
    {
        this.PushWorldTopIcon("UIMonsterAlbum4", 1005);
    }

    private void ProfileButton()
    {
        this.PushWorldTopIcon("UIProfile", 1800);
    }

    /// <summary>
    /// Does nothing until the colosseum is released. The badge flag is saved once, the defense
    /// count is cleared, and input is unlocked before selectWorld, whose tap check refuses while
    /// input is locked.
    /// </summary>
    private void BattleColosseumButton()
    {
        if (masterDataManager.Instance.IsBattleColosseumReleased)
        {
            if (ClientDataMgr.GetClientData(ClientDataMgr.DATA_ID.CHECK_COLOSSEUM_BADGE) == 0)
            {
                ClientDataMgr.SetClientData(ClientDataMgr.DATA_ID.CHECK_COLOSSEUM_BADGE, 1);
                ClientDataMgr.SaveAll();
            }
            masterDataManager.Instance.userEtcData.ClearColosseumDefenseNum();
            this.SetDisableControl(false);
            UIWorldTop worldTopComponent = this.worldTop.GetComponent<UIWorldTop>();
            worldTopComponent.DeactivateWorldNaviCallScript(false);
            this.selectWorld(7.ToString());
        }
    }

    /// <summary>
    /// If the navigation panel is visible, it fades first and a coroutine changes screen when the
    /// fade ends. Otherwise the screen changes at once.
    /// </summary>
    private void PushWorldTopIcon(string sceneName, int apiAccessId)
    {
        if (this.FadeOutWorldTopNavi())
        {
            this.pushWorldTopIconNextSceneName = sceneName;
            this.pushWorldTopIconextSceneId = apiAccessId;
            base.StartCoroutine("CheckFadeOUtWorldTopNaviFinished");
        }
        else
        {
            GUIMain.ConnectReqScreen(sceneName, apiAccessId, null, true);
        }
    }

    /// <summary>
    /// Starts the fade, and returns true only when the panel is active.
    /// </summary>
    private bool FadeOutWorldTopNavi()
    {
        UIWorldTopNavi worldTopNaviComponent = this.worldTopNavi.GetComponent<UIWorldTopNavi>();
        if (worldTopNaviComponent.gameObject.activeSelf)
        {
            worldTopNaviComponent.FadeOut(true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Polls the fade once per frame, then requests the saved screen.
    /// </summary>
    private IEnumerator CheckFadeOUtWorldTopNaviFinished()
    {
        UIWorldTopNavi wtn = this.worldTopNavi.GetComponent<UIWorldTopNavi>();
        while (wtn.IsFade())
        {
            yield return 0;
        }
        GUIMain.ConnectReqScreen(this.pushWorldTopIconNextSceneName, this.pushWorldTopIconextSceneId, null, true);
        yield break;
    }

    public void SetDisableControl(bool InDisableFlag)
    {
        this.bIsDisableControl = InDisableFlag;
    }

    /// <summary>
    /// Starts a target rotation toward a world's target with the given follow-up, and the tutorial,
    /// clear and release flows use it. The exec type is reset to normal, and no marker is shown.
    /// </summary>
    public void StartEarthRotation(int worldId, WorldSelectMain.AfterEarthRotExec InAfterEarthRotExec = WorldSelectMain.AfterEarthRotExec._NONE)
    {
        this.AfterWorldSelectExecType = WorldSelectMain.AfterWorldSelectExec._NORMAL;
        this.StartEarthTargetRotation("selectWorld", worldId, InAfterEarthRotExec, false);
        this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_TO_AREA;
        this.planet.State = Planet._PLANET_STATE._TARGET_ROTATION;
        this.TutorialEarthOffsetBase = this.TutorialEarthOffsetObject.transform.localPosition;
    }

    /// <summary>
    /// Sets up the two-phase timed rotation: a fixed spin first, then the turn to the given
    /// rotation over InTime seconds. UpdateEarthTimeRotation runs it each frame.
    /// </summary>
    public void StartEarthRotation(Quaternion InTargetQuaternion, float InTime)
    {
        this.quatStartEarthRotation = this.rotateObj.transform.localRotation;
        this.quatEndEarthRotation = InTargetQuaternion;
        this.EarthRotationTimeMax = InTime;
        this.EarthRotationTimeCurrent = 0f;
        this.planet.State = Planet._PLANET_STATE._TIME_ROTATION_1;
        this.IsTimeRotReverse = false;
    }

    /// <summary>
    /// Runs the timed rotation while its states are active. Update calls it every frame, whatever
    /// mSeq holds.
    /// </summary>
    private void UpdateEarthTimeRotation()
    {
        if (this.planet.State == Planet._PLANET_STATE._TIME_ROTATION_1)
        {
            // The first phase spins the globe at -50 deg/s about Y for 1.2 s, about 60 degrees,
            // before the timed rotation to the target.
            if (this.EarthRotationTimeCurrent >= 1.2f)
            {
                this.EarthRotationTimeCurrent = 0f;
                this.planet.State = Planet._PLANET_STATE._TIME_ROTATION_2;
            }
            else
            {
                // Premultiplying applies the spin in world space, not in the globe's local axes.
                Quaternion newRotation = Quaternion.AngleAxis(Time.deltaTime * -50f, new Vector3(0f, 1f, 0f));
                newRotation *= this.rotateObj.transform.rotation;
                this.rotateObj.transform.rotation = newRotation;
                this.EarthRotationTimeCurrent += Time.deltaTime;
            }
        }
        else if (this.planet.State == Planet._PLANET_STATE._TIME_ROTATION_2)
        {
            // Time is clamped to the duration, so the last frame lands exactly on it and ends the
            // rotation.
            this.EarthRotationTimeCurrent = Mathf.Clamp(this.EarthRotationTimeCurrent + Time.deltaTime, 0f, this.EarthRotationTimeMax);
            float timeRate = this.EarthRotationTimeCurrent / this.EarthRotationTimeMax;
            float remainingAngle = Quaternion.Angle(this.rotateObj.transform.localRotation, this.quatEndEarthRotation);
            // The step per second is (360 - start/end angle) / TimeMax, so the globe travels the
            // long way round. For example, start/end 90 degrees over 5 s gives 54 deg/s. The
            // negative sign makes RotateTowards move away from the end rotation until the reverse
            // flag flips it.
            float rotationStep = -Time.deltaTime * (360f - Quaternion.Angle(this.quatStartEarthRotation, this.quatEndEarthRotation)) / this.EarthRotationTimeMax;
            // Once the remaining angle plus the step reaches 180 degrees, the globe has passed the
            // far side. From here on it turns toward the target, and the flag keeps that direction
            // for the rest of the rotation.
            if (remainingAngle - rotationStep >= 180f)
            {
                if (!this.IsTimeRotReverse)
                {
                    rotationStep *= -1f;
                }
                this.IsTimeRotReverse = true;
            }
            if (this.IsTimeRotReverse)
            {
                rotationStep *= -1f;
            }
            this.rotateObj.transform.localRotation = Quaternion.RotateTowards(this.rotateObj.transform.localRotation, this.quatEndEarthRotation, rotationStep);

            // seqWorld1ToDailyDungeon polls for this end state.
            if (this.EarthRotationTimeCurrent >= this.EarthRotationTimeMax)
            {
                this.planet.State = Planet._PLANET_STATE._TIME_ROTATION_END;
            }
        }
    }

    /// <summary>
    /// Sends StartFadeOut to each child of a visible world button that has the clipping component.
    /// Iterating a Transform visits its direct children only.
    /// </summary>
    public void FadeOutPlateAll()
    {
        foreach (GameObject worldButton in this.worldButtonArray)
        {
            if (worldButton.activeSelf)
            {
                foreach (Transform child in worldButton.transform)
                {
                    if (child.gameObject.GetComponent<UIWorldObjeClipping>() != null)
                    {
                        child.gameObject.SendMessage("StartFadeOut");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides the same clipping children. Only buttons that are active at the time are
    /// touched.
    /// </summary>
    public void SetActivePlateAll(bool InFlag)
    {
        foreach (GameObject worldButton in this.worldButtonArray)
        {
            if (worldButton.activeSelf)
            {
                foreach (Transform child in worldButton.transform)
                {
                    if (child.gameObject.GetComponent<UIWorldObjeClipping>() != null)
                    {
                        child.gameObject.SetActive(InFlag);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays the roll sound and spaces repeats by the current angle speed.
    /// </summary>
    private void PlaySEEarthRotation(float InAngleSpeed)
    {
        if (this.bIsPlaySEEarthRotation)
        {
            // Maps angle speed 8..20 to an interval 0.9..0.35 s between roll sounds: faster spins
            // repeat sooner. For example, speed 14 gives rate 0.5 and an interval of 0.625 s.
            // Below 8 no new sound starts.
            float intervalRate = (InAngleSpeed - SEEarthRotationSpeedMin) / (SEEarthRotationSpeedMax - SEEarthRotationSpeedMin);
            intervalRate = 1f - Mathf.Clamp(intervalRate, 0f, 1f);
            float interval = (SEEarthRotationIntervalMax - SEEarthRotationIntervalMin) * intervalRate + SEEarthRotationIntervalMin;
            if (interval <= this.SEEarthRotationIntervalNow)
            {
                this.bIsPlaySEEarthRotation = false;
            }
        }
        else if (InAngleSpeed >= SEEarthRotationSpeedMin)
        {
            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EARTH_ROLL, false, false, 3);
            this.SEEarthRotationIntervalNow = 0f;
            this.bIsPlaySEEarthRotation = true;
        }
        // Counts the time since the last sound on every call, whether or not one played.
        this.SEEarthRotationIntervalNow += Time.deltaTime;
    }

    public void EnableTutorial2Ctrl(bool InFlag)
    {
        this.bIsTutorial2Ctrl = InFlag;
    }

    private bool IsTutorial2Ctrl()
    {
        if (this.bIsTutorial2Ctrl)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Zeroes every tutorial progress counter. Update calls it each frame while the gesture
    /// tutorial is off.
    /// </summary>
    public void InitTutorial2Param()
    {
        this.TutorialCtrl_SlideHorizon_Param = 0f;
        this.TutorialCtrl_PinchOut_Param = 0f;
        this.TutorialCtrl_Twist_Param = 0f;
        this.TutorialCtrl_Swipe2_Param = 0f;
    }

    /// <summary>
    /// Arms one gesture goal and resets its progress. The matching handler clears the flag on
    /// success and calls WorldEventEnd.
    /// </summary>
    public void StartTutorialCtrl_SlideHorizon()
    {
        this.IsTutorialCtrl_SlideHorizon = true;
        this.TutorialCtrl_SlideHorizon_Param = 0f;
    }

    public void StartTutorialCtrl_PinchOut()
    {
        this.IsTutorialCtrl_PinchOut = true;
        this.TutorialCtrl_PinchOut_Param = 0f;
    }

    public void StartTutorialCtrl_Twist()
    {
        this.IsTutorialCtrl_Twist = true;
        this.TutorialCtrl_Twist_Param = 0f;
    }

    public void StartTutorialCtrl_Swipe2()
    {
        this.IsTutorialCtrl_Swipe2 = true;
        this.TutorialCtrl_Swipe2_Param = 0f;
    }
    
    /// <summary>
    /// Starts the eased return of the tilt to its resting value.
    /// </summary>
    public void DefaultSwipe()
    {
        this.bIsDefaultSwipe = true;
    }

    /// <summary>
    /// Scales the glow by how far the camera has moved in from its Awake Z. With an added scale of
    /// (0.1, 0.1, 0), moving from -10 to -9.5 adds 0.05 to X and Y.
    /// </summary>
    private void UpdateEarthLightObjectTransform()
    {
        if (this.EarthLightObject != null)
        {
            float cameraMoveZ = this.camera.transform.position.z - this.EarthLightCameraBasePositionZ;
            if (cameraMoveZ < 0f)
            {
                cameraMoveZ = 0f;
            }
            // The glow grows only as the camera moves in past its start Z. Moving out never
            // shrinks it below its base scale.
            this.EarthLightObject.transform.localScale = this.EarthLightBaseScale + this.EarthLightAddScaleByCameraZ * cameraMoveZ;
        }
    }

    /// <summary>
    /// Shows the login bonus dialog while bonus data exists.
    /// </summary>
    public void AddShowContinuationLoginBonus()
    {
        if (!this.isDialogOpen)
        {
            // Dialogs are shown one at a time. Update calls this each frame, so the barrier and
            // control lock are reapplied every frame while bonus data exists.
            this.isDialogOpen = false;
            if (masterDataManager.Instance.userEtcData.continuationLoginBonusDatas == null || masterDataManager.Instance.userEtcData.continuationLoginBonusDatas.Length <= 0)
            {
                return;
            }
            this.isDialogOpen = true;
            // The close callback frees the popup slot, hides the barrier and unlocks input.
            GUIMain.ShowCommonDialog(delegate(int x)
            {
                this.isDialogOpen = false;
                GUIManager.HideGUI("ListViewDialogBarrier");
                this.SetDisableControl(false);
            }, "LoginBonusDialog", true);
        }
        GUIManager.ShowGUI("ListViewDialogBarrier");
        this.SetDisableControl(true);
    }

    /// <summary>
    /// Loads the friend bonus view under the parent object and routes its finish message to
    /// CloseDialog, which zeroes the fellow count that Update checks.
    /// </summary>
    public void AddShowFriendBonus()
    {
        if (!this.isDialogOpen)
        {
            this.isDialogOpen = true;
            this.PopupObject = GUIManager.LoadCommonGUI("World/FriendBonus/View", base.gameObject.transform.parent.gameObject);
            GUIViewFriendBonus popupView = this.PopupObject.GetComponent<GUIViewFriendBonus>();
            if (popupView != null)
            {
                popupView.SendMessageClass = base.gameObject;
                popupView.FinishSendMessage = "CloseDialog";
            }
            GUIManager.ShowGUI("ListViewDialogBarrier");
            this.SetDisableControl(true);
        }
    }

    /// <summary>
    /// Shows the next queued news item. NORMAL news uses the multi-page window, and other
    /// categories use a two-button window labelled by category.
    /// </summary>
    public void AddShowInfoDetail()
    {
        if (!this.isDialogOpen)
        {
            this.isDialogOpen = true;
            MyPageNewsInfo myPageNewsInfo = masterDataManager.Instance.userEtcData.myPageStatus.GetNextInfoViewInfo();
            if (myPageNewsInfo == null)
            {
                // Returning here leaves isDialogOpen true with no dialog, which blocks every later
                // popup.
                return;
            }
            MyPageNewsInfo.CATEGORY_TYPE infoType = myPageNewsInfo.LinkCategoryType;
            CMDWebWindow.SetAlertText(string.Empty);
            string dialog = string.Empty;
            if (infoType == MyPageNewsInfo.CATEGORY_TYPE.NORMAL)
            {
                dialog = "CMDWebWindowMultiInfo";
                CMDWebWindowMulti.UpdatePopupData();
            }
            else
            {
                dialog = "CMDWebWindow2Button";
                // Only non-NORMAL news is popped from the queue. Normal news stays in the queue
                // for the multi-page window.
                myPageNewsInfo = masterDataManager.Instance.userEtcData.myPageStatus.PopInfoViewInfo();
                CMDWebWindowMulti.SetPageData(myPageNewsInfo);
                CMDWebWindow.SetButtonFonts(WorldSelectMain.GetButtonTextForInformation(infoType), "NO", "CANCEL", string.Empty);
                CMDWebWindow.UseCloseButton = false;
            }
            // A result of 0 runs the linked action. Before that, the callback frees the popup
            // slot, clears the detail path and unlocks input.
            GUIMain.ShowCommonDialog(delegate(int x)
            {
                this.isDialogOpen = false;
                masterDataManager.Instance.userEtcData.myPageStatus.InfoDetailPath = string.Empty;
                GUIManager.HideGUI("ListViewDialogBarrier");
                this.SetDisableControl(false);
                if (x == 0)
                {
                    WorldSelectMain.ActionForInformation(infoType);
                }
            }, dialog, true);
            GUIManager.ShowGUI("ListViewDialogBarrier");
            this.SetDisableControl(true);
        }
    }

    /// <summary>
    /// Opens the event list once while the static start flag is set, and records that the popup was
    /// read today.
    /// </summary>
    private void AddShowEvent()
    {
        if (!this.isDialogOpen && WorldSelectMain.m_IsStartNews)
        {
            WorldSelectMain.m_IsStartNews = false;
            this.EventListButton();
            ClientDataMgr.SetReadEventPopupDialogToday();
        }
    }

    /// <summary>
    /// Update calls this while the comeback target is 1. The static flag lets the web window open
    /// only once, with a fixed title and the comeback URL from APIAgent.
    /// </summary>
    private void AddShowComeBack()
    {
        if (!this.isDialogOpen && WorldSelectMain.m_IsComeback)
        {
            this.isDialogOpen = true;
            WorldSelectMain.m_IsComeback = false;
            this.SetDisableControl(true);
            string urlForComeBack = APIAgent.Instance.GetUrlForComeBack();
            Debug.Log("OPEN : " + urlForComeBack);
            CMDWebWindow.url = urlForComeBack;
            CMDWebWindow.title = "カムバックボーナス";
            GUIMain.ShowCommonDialog(delegate(int x)
            {
                this.isDialogOpen = false;
                this.SetDisableControl(false);
            }, "CMDWebWindow", true);
        }
    }

    /// <summary>
    /// Same pattern as the comeback popup, driven by the flag that Start sets from the special
    /// login bonus status.
    /// </summary>
    private void AddSpcialLoginBonus()
    {
        if (!this.isDialogOpen && WorldSelectMain.m_IsSpecialLoginBonus)
        {
            this.isDialogOpen = true;
            WorldSelectMain.m_IsSpecialLoginBonus = false;
            string urlForSpecialLoginBonus = APIAgent.Instance.GetUrlForSpecialLoginBonus();
            this.SetDisableControl(true);
            Debug.Log("OPEN : " + urlForSpecialLoginBonus);
            CMDWebWindow.url = urlForSpecialLoginBonus;
            CMDWebWindow.title = "スペシャルログインボーナス";
            GUIMain.ShowCommonDialog(delegate(int x)
            {
                this.isDialogOpen = false;
                this.SetDisableControl(false);
            }, "CMDWebWindow", true);
        }
    }

    /// <summary>
    /// Picks the full new-friend view when NumAddCost is above 0, or the mini view otherwise. Both
    /// are anchored at the parent's position.
    /// </summary>
    public void AddShowNewFriendBonus()
    {
        if (masterDataManager.Instance.userEtcData.myPageStatus.NumAddCost > 0)
        {
            this.OpenDialog("World/NewFriendBonus/GUIViewNewFriendBonus", base.gameObject.transform.parent.position);
        }
        else
        {
            this.OpenDialog("World/NewFriendBonus/GUIViewNewFriendBonusMini", base.gameObject.transform.parent.position);
        }
    }

    /// <summary>
    /// Loads a popup under the parent, routes its close message to CloseDialog and anchors it at
    /// BasePosition. Nothing opens while another popup is up.
    /// </summary>
    public void OpenDialog(string InPathName, Vector3 BasePosition)
    {
        if (!this.isDialogOpen)
        {
            this.isDialogOpen = true;
            this.PopupObject = GUIManager.LoadCommonGUI(InPathName, base.gameObject.transform.parent.gameObject);
            GUICommonMultiViewAppend popupView = this.PopupObject.GetComponent<GUICommonMultiViewAppend>();
            if (popupView != null)
            {
                popupView.CloseSendMessageObject = base.gameObject;
                popupView.CloseSendMessage = "CloseDialog";
                popupView.TargetPosition = BasePosition;
            }
            GUIManager.ShowGUI("ListViewDialogBarrier");
            this.SetDisableControl(true);
        }
    }

    /// <summary>
    /// Anchors the news popup at the info icon on the world top.
    /// </summary>
    public void AddShowNewsDialog()
    {
        Transform iconTransform = this.worldTop.transform.Find("IconInfo");
        this.OpenDialog("OptionMessage/GUIViewNews", iconTransform.position);
    }

    public void AddShowPresentBoxDialog()
    {
        Transform iconTransform = this.worldTop.transform.Find("IconPresent");
        this.OpenDialog("PresentBox/GUIViewPresentBox", iconTransform.position);
    }

    /// <summary>
    /// Close path for the popups created by OpenDialog and AddShowFriendBonus, reached by message.
    /// </summary>
    public void CloseDialog()
    {
        this.isDialogOpen = false;
        if (this.PopupObject != null)
        {
            UnityEngine.Object.Destroy(this.PopupObject);
            this.PopupObject = null;
        }
        GUIManager.HideGUI("ListViewDialogBarrier");
        this.SetDisableControl(false);
        // Closing any popup clears the fellow count, which stops AddShowFriendBonus from reopening
        // each frame.
        masterDataManager.Instance.userEtcData.worldFellowHistory.FellowCount = 0;
        UIWorldTop worldTopComponent = this.worldTop.GetComponent<UIWorldTop>();
        // Refreshes the world top icons after the popup closes.
        worldTopComponent.SendMessage("UpdateIcon");
    }

    /// <summary>
    /// The phase counter lives in userTemporary, so a phase survives leaving for the movie screen.
    /// </summary>
    private bool IsClearPhase()
    {
        return masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase > 0;
    }

    /// <summary>
    /// Resets the counter and clears the clear type so the same result does not restart the phases
    /// on a later load, then moves to READY.
    /// </summary>
    private void StartClearPhase()
    {
        masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase = 0;
        masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType = DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_NONE;
        this.NextClearPhase();
    }

    /// <summary>
    /// Public step for outside code that finishes the event phases, which have no poll in
    /// seqWorldWorldClearPhase.
    /// </summary>
    public void EndClearEvent()
    {
        this.NextClearPhase();
    }

    /// <summary>
    /// Advances the clear phases by one step. READY waits for the return animation. Gacha, fades,
    /// movie, events, release rotation and count-stop then follow in enum order, and a value past
    /// COUNTSTOP_END ends them.
    /// </summary>
    private void NextClearPhase()
    {
        masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase++;
        // Phase 1 (READY) leaves mSeq alone, so the return animation in seqAreaToWorld can finish
        // and call this again.
        if (masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase != 1)
        {
            this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_CLEAR_PHASE;
        }
        Debug.Log("CLEAR PHASE " + masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase);
        switch ((WorldSelectMain.CLEAR_PHASE)masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase)
        {
            case WorldSelectMain.CLEAR_PHASE.NONE:
                break;
            case WorldSelectMain.CLEAR_PHASE.READY:
                break;
            case WorldSelectMain.CLEAR_PHASE.GACHA:
                Debug.Log("CLEAR_PHASE_GACHA");
                Debug.Log("SelectWorldId : " + GameManager.instance.SelectWorldId);
                this.worldTopClear.StartWorldGacha();
                break;
            case WorldSelectMain.CLEAR_PHASE.EVENT1:
                Debug.Log("CLEAR_PHASE_EVENT1");
                // EVENT1 and EVENT2 add a tutorial component and wait for EndClearEvent.
                base.gameObject.AddComponent<GUITutorialWorldClear>();
                if (masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) <= 2)
                {
                    GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_MYPAGE);
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.MOVIE_INIT:
                Debug.Log("CLEAR_PHASE_MOVIE_INIT");
                // The barrier starts transparent. seqWorldWorldClearPhase raises its alpha to 1,
                // then MOVIE begins.
                this.Barrier.gameObject.SetActive(true);
                this.Barrier.color = new Color(0f, 0f, 0f, 0f);
                break;
            case WorldSelectMain.CLEAR_PHASE.MOVIE:
                Debug.Log("GUIScreenMovie.PlayMovie : " + this.worldTopClear.GetMovieName());
                GUIScreenMovie.PlayMovie = this.worldTopClear.GetMovieName();
                GUIScreenMovie.AssetBundleFileName = this.worldTopClear.GetMovieFileName();
                // Leaves for the movie screen. On the next load, Start sees the counter above 0
                // and calls NextClearPhase, which enters MOVIE_END.
                GUIMain.ReqScreen("UIMovie", true);
                break;
            case WorldSelectMain.CLEAR_PHASE.MOVIE_END:
                Debug.Log("CLEAR_PHASE_MOVIE_END");
                this.Barrier.gameObject.SetActive(true);
                // After the movie the barrier starts opaque and fades out. World index 4 and above
                // show the barrier movie, and the others restart the menu music.
                this.Barrier.color = new Color(0f, 0f, 0f, 1f);
                if (masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) >= 4)
                {
                    this.BarrierMovie.SetActive(true);
                }
                else
                {
                    GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_MYPAGE);
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.EVENT2:
                Debug.Log("CLEAR_PHASE_EVENT2");
                base.gameObject.AddComponent<GUITutorialWorldClear>();
                break;
            case WorldSelectMain.CLEAR_PHASE.RELEASE:
                Debug.Log("CLEAR_PHASE_RELEASE");
                // When a count-stop is due, the globe rotation is skipped and the count-stop
                // phases run. Otherwise the globe turns to the next world, and those count-stop
                // phases each skip themselves.
                if (this.worldTopClear.IsCountStopCheck())
                {
                    this.NextClearPhase();
                }
                else
                {
                    // The globe turns to the next world with the clear follow-up.
                    // EndEarthTargetRot then sets inertia, which the RELEASE poll detects.
                    this.StartEarthRotation(this.worldTopClear.GetNextWorldID(), WorldSelectMain.AfterEarthRotExec._EXEC_CLEAR_PHASE);
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.COUNTSTOP_INIT:
                Debug.Log("CLEAR_PHASE_COUNTSTOP_INIT");
                // Each count-stop phase repeats the check, so when no count-stop is due the three
                // steps pass through in one call chain to the default case.
                if (this.worldTopClear.IsCountStopCheck())
                {
                    this.Barrier.gameObject.SetActive(true);
                    this.Barrier.color = new Color(0f, 0f, 0f, 0f);
                }
                else
                {
                    this.NextClearPhase();
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.COUNTSTOP:
                Debug.Log("CLEAR_PHASE_COUNTSTOP");
                if (this.worldTopClear.IsCountStopCheck())
                {
                    // The count-stop hides the barrier movie for world index 4 and above.
                    this.worldTopClear.StartCountStop();
                    if (masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) >= 4)
                    {
                        this.BarrierMovie.SetActive(false);
                    }
                }
                else
                {
                    this.NextClearPhase();
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.COUNTSTOP_END:
                Debug.Log("CLEAR_PHASE_COUNTSTOP_END");
                if (this.worldTopClear.IsCountStopCheck())
                {
                    this.Barrier.gameObject.SetActive(true);
                    this.Barrier.color = new Color(0f, 0f, 0f, 1f);
                }
                else
                {
                    this.NextClearPhase();
                }
                break;
            // Past COUNTSTOP_END, control and the world top come back and the counter resets to 0,
            // which ends IsClearPhase.
            default:
                Debug.Log("DEFAULT !!");
                this.Barrier.gameObject.SetActive(false);
                this.worldTop.SetActive(true);
                this.worldTop.SendMessage("UpdateFadeInIcons");
                this.SetDisableControl(false);
                GUIFaceIndicator.instance.ShowLocator(true, false);
                GUIFace.ShowLocator(false);
                GUIFace.instance.ShowFaceAnimation();
                if (null != this.worldTopClearObject)
                {
                    UnityEngine.Object.Destroy(this.worldTopClearObject);
                    this.worldTopClear = null;
                }
                this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_SELECT;
                masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase = 0;
                break;
        }
    }

    /// <summary>
    /// Polls the active phase each frame and advances when its work ends. READY, EVENT1, MOVIE and
    /// EVENT2 have no case here and wait for an outside call.
    /// </summary>
    private void seqWorldWorldClearPhase()
    {
        switch ((WorldSelectMain.CLEAR_PHASE)masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase)
        {
            case WorldSelectMain.CLEAR_PHASE.GACHA:
                if (!this.worldTopClear.IsWorldGachaPhase())
                {
                    this.NextClearPhase();
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.MOVIE_INIT:
                // The barrier fades by 0.02 per frame, about 50 frames from transparent to opaque.
                this.Barrier.color = new Color(0f, 0f, 0f, this.Barrier.color.a + 0.02f);
                if (this.Barrier.color.a >= 1f)
                {
                    this.NextClearPhase();
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.MOVIE_END:
                this.Barrier.color = new Color(0f, 0f, 0f, this.Barrier.color.a - 0.02f);
                if (this.Barrier.color.a <= 0f)
                {
                    if (masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) >= 4)
                    {
                        // Pushing the barrier movie to Z -1500 moves it out of view once the fade
                        // is done, in place of deactivating it.
                        this.BarrierMovie.transform.localPosition = new Vector3(this.BarrierMovie.transform.localPosition.x, this.BarrierMovie.transform.localPosition.y, -1500f);
                    }
                    this.NextClearPhase();
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.RELEASE:
                // Waits for the release rotation to finish.
                if (this.planet.State == Planet._PLANET_STATE._ROTATION)
                {
                    this.NextClearPhase();
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.COUNTSTOP_INIT:
                this.Barrier.color = new Color(0f, 0f, 0f, this.Barrier.color.a + 0.02f);
                if (this.Barrier.color.a >= 1f)
                {
                    this.NextClearPhase();
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.COUNTSTOP:
                if (!this.worldTopClear.IsWorldCountStopPhase())
                {
                    this.NextClearPhase();
                }
                break;
            case WorldSelectMain.CLEAR_PHASE.COUNTSTOP_END:
                this.Barrier.color = new Color(0f, 0f, 0f, this.Barrier.color.a - 0.02f);
                if (this.Barrier.color.a <= 0f)
                {
                    this.NextClearPhase();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Offers the world release when world 3 is cleared and the flag was unset, targeting world 6.
    /// It returns false while a popup, the tutorial or the transition is active.
    /// </summary>
    private bool IsCheckStartReleasePhase()
    {
        bool result = false;
        if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_WORLD02_CLEAR) && masterDataManager.Instance.worldQuestData.isClearedWorld(3))
        {
            this.iReleaseWorldId = 6;
            result = true;
        }
        // The flag is saved even when the release is suppressed below, so the release can only
        // ever be offered once.
        ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_WORLD02_CLEAR, true);
        ClientDataMgr.SaveAll();
        if (this.isDialogOpen || masterDataManager.Instance.tutorialData.IsTutorial || this.IsStartWorld1ToDailyDungeon())
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Resets the globe to the default pose and begins the release phases.
    /// </summary>
    private void StartReleasePhase()
    {
        this.mReleasePhase = WorldSelectMain.RELEASE_PHASE.NONE;
        this.rotateObj.transform.rotation = Quaternion.Euler(this.defaultEarthRotate);
        this.NextReleasePhase();
    }

    private void NextReleasePhase()
    {
        // The release phase advances by increment: NONE -> RELEASE rotates to the released world,
        // then END restores control.
        this.mReleasePhase += 1;
        if (this.mReleasePhase != WorldSelectMain.RELEASE_PHASE.NONE)
        {
            this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_RELEASE_PHASE;
        }
        Debug.Log("RELEASE_PHASE " + this.mReleasePhase);
        switch (this.mReleasePhase)
        {
            case WorldSelectMain.RELEASE_PHASE.RELEASE:
                this.StartEarthRotation(this.iReleaseWorldId, WorldSelectMain.AfterEarthRotExec._EXEC_RELEASE_PHASE);
                break;
            case WorldSelectMain.RELEASE_PHASE.END:
                this.worldTop.SetActive(true);
                this.worldTop.SendMessage("UpdateFadeInIcons");
                this.SetDisableControl(false);
                GUIFaceIndicator.instance.ShowLocator(true, false);
                GUIFace.ShowLocator(false);
                GUIFace.instance.ShowFaceAnimation();
                this.mSeq = WorldSelectMain._SEQ_WORLD._WORLD_SELECT;
                this.mReleasePhase = WorldSelectMain.RELEASE_PHASE.NONE;
                break;
        }
    }

    /// <summary>
    /// Polls the release rotation. END is handled inside NextReleasePhase.
    /// </summary>
    private void seqWorldWorldReleasePhase()
    {
        switch (this.mReleasePhase)
        {
            case WorldSelectMain.RELEASE_PHASE.RELEASE:
                if (this.planet.State == Planet._PLANET_STATE._ROTATION)
                {
                    this.NextReleasePhase();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Button label for a news category. Categories without a label get an empty string.
    /// </summary>
    public static string GetButtonTextForInformation(MyPageNewsInfo.CATEGORY_TYPE _type)
    {
        switch (_type)
        {
            case MyPageNewsInfo.CATEGORY_TYPE.GACHA:
                return "ガチャへ";
            case MyPageNewsInfo.CATEGORY_TYPE.SHOP:
                return "ショップへ";
            case MyPageNewsInfo.CATEGORY_TYPE.MONSTER:
                return "モンスターへ";
        }
        return string.Empty;
    }

    public static void ActionForInformation(MyPageNewsInfo.CATEGORY_TYPE _type)
    {
        // Any action except NORMAL leaves this screen, so the news and new-friend popups stay off
        // until the next Awake.
        WorldSelectMain.m_IsScreenChanged = true;
        switch (_type)
        {
            case MyPageNewsInfo.CATEGORY_TYPE.NORMAL:
                WorldSelectMain.m_IsScreenChanged = false;
                break;
            case MyPageNewsInfo.CATEGORY_TYPE.GACHA:
                // The GACHA, SHOP and MONSTER actions each open their screen through the face
                // instance.
                GUIFace.instance.UIGacha();
                break;
            case MyPageNewsInfo.CATEGORY_TYPE.SHOP:
                GUIFace.instance.UIShop();
                break;
            case MyPageNewsInfo.CATEGORY_TYPE.MONSTER:
                GUIFace.instance.UIMonster();
                break;
        }
    }
}
