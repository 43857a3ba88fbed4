/*
 * Runs the world map screen: the player pans, flicks and pinches across a tilted map, taps an area
 * to zoom into its stages, then taps a stage to open the dungeon and party views. AsyncInit loads
 * views, reads the last dungeon result and builds the map through SetStage. It then picks an entry
 * path and sets the worldOpenSeq value for it: plain entry, stage-clear star move, area or world
 * clear sequence, or world intro. Each frame Update advances three eased tweens (scale, pan,
 * star), applies flick inertia, blinks unlocked area outlines and steps the worldOpenSeq state
 * machine. OnAnimCompleted commits the pending animSetState once every tween has ended. A
 * coroutine polls guerrilla dungeon timing and toggles the matching area and stage tags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen controller for one world. Static entry points such as ListStageSelected, partyChosen and
/// GotoDungeon reach the live object through instance, so they only work between Awake and
/// OnDestroy.
/// </summary>
public class GUIScreenStageSelect : GUIScreenStageCommon
{
    private const float STAR_MOVE_TIME = 0.4f;

    /// <summary>
    /// Hides the base class's static of the same name. Awake sets it by casting commonInst, and
    /// OnDestroy clears it to null.
    /// </summary>
    public static new GUIScreenStageSelect instance;

    /// <summary>
    /// Particle container taken from MapInfo. It is shown in the stage view, hidden in the area
    /// view, and ScaleEffects rescales its emitters to match the map.
    /// </summary>
    GameObject effects;
    GameObject bgeffects;
    GameObject clouds;
    /// <summary>
    /// Cloud effect created in AsyncInit and destroyed in CleanUp. MoveToArea, MoveToAreaSelect and
    /// ReturnButton use it to zoom, show or reverse the clouds.
    /// </summary>
    CloudBreakIn cloudscript;
    GUIEffectStageOcean ocean;

    /// <summary>
    /// Replaced in SetStage by the bg_mask child of MapInfo, which gets a per-world texture.
    /// CheckAreaMask reads that texture's pixel colours to tell which area was tapped. It is active
    /// only while the area overview is shown.
    /// </summary>
    [SerializeField]
    exSprite exspBgMask;
    /// <summary>
    /// SetStage gives this material the ocean mask texture for the current world, when one is
    /// found.
    /// </summary>
    [SerializeField]
    Material OceanMaskMat;
    /// <summary>
    /// Moved to the origin and scaled to 100 only for world index 4.
    /// </summary>
    [SerializeField]
    GameObject OceanQuad;

    /// <summary>
    /// Per-world map prefab. SetStage finds its children by name (BOUND_, MASK_, CENTER_, PAN_,
    /// CLEARMASK_, STAGE_, EXTRA_, map_tex) and reparents most of them under exspBg.
    /// </summary>
    GameObject MapInfo;
    /// <summary>
    /// Holds numArea * 2 entries. The first half are area outlines whose alpha blinks in Update.
    /// The second half are copies at z -102 that play the expanding glow burst.
    /// </summary>
    GameObject[] goAreaBounds;
    /// <summary>
    /// Overlays for locked areas. SetAreaAnimations shows them, and case 102 hides the newly opened
    /// one at frame 44.
    /// </summary>
    GameObject[] goAreaMask;
    /// <summary>
    /// Centre marker per area, reparented under its bound. Area tags and the OpenArea effect are
    /// attached to it, so they follow the area.
    /// </summary>
    GameObject[] goAreaCenters;

    /// <summary>
    /// Full-map cover faded in and out by AnimateClearMask, so that the swap of the clear masks
    /// happens while it is opaque.
    /// </summary>
    GameObject goBigMask;

    /// <summary>
    /// Star effect for the stage-clear path. Its onComplete callback, OnStageMoverComplete,
    /// destroys it and resumes the sequence.
    /// </summary>
    GUIEffectStarStageMove stageMover;
    /// <summary>
    /// Area clear animation. In case 202 its frame number paces the five star piece grants, and it
    /// is destroyed when it finishes.
    /// </summary>
    SsSprite ssAreaClear;
    /// <summary>
    /// One area tag per area, created in SetStage and kept inactive. UpdateAreaTag reveals and
    /// initialises them one at a time.
    /// </summary>
    GameObject[] areaTagsGO;
    /// <summary>
    /// Offsets indexed by clear index. They are added to the bounded area position when the area
    /// clear view is framed. SetStage fills them from GUIMapParam plus the vertical space size.
    /// </summary>
    public Vector3[] vClearAddVector = new Vector3[3];

    /// <summary>
    /// Default values only: SetStage overwrites AREA_CLEAR_SCALE, AREA_SCALE, STAGE_SCALE,
    /// STAGE_MIN and STAGE_MAX from the map's GUIMapParam.
    /// </summary>
    public float AREA_CLEAR_SCALE = 0.5f;
    public float AREA_SCALE = 0.5f;
    public float STAGE_SCALE = 2.4f;
    /// <summary>
    /// ScaleMap clamps mapScale to at most STAGE_MIN and at least STAGE_MAX while
    /// boundsCheckEnabled is true. So STAGE_MIN acts as the upper bound and STAGE_MAX as the lower
    /// one.
    /// </summary>
    public float STAGE_MIN = 3f;
    public float STAGE_MAX = 1.5f;
    /// <summary>
    /// Up to three CLEARMASK_ objects, null where the map has none. Case 200 and AnimateClearMask
    /// switch them on and off.
    /// </summary>
    private GameObject[] goClearMask = new GameObject[3];
    /// <summary>
    /// Current uniform scale of exspBg. Positions kept in map units (tween ends, stagePosL,
    /// areaCenters) are multiplied by it to get local positions.
    /// </summary>
    public float mapScale = 1;
    /// <summary>
    /// Upper clamp in degrees for TiltMap. GetTiltForScale reaches this tilt at scale STAGE_MIN.
    /// </summary>
    public float MaxTilt = 30f;

    public float iconScale = 0.45f;

    /// <summary>
    /// State of the intro and clear sequence stepped in Update. Touch input needs a value of 2 or
    /// more, and 2 is the idle interactive state. 0 to 4 are the entry steps, 100 to 106 open an
    /// area, 200 to 230 are the area and world clear steps, and 300 and 301 are a tutorial. -1
    /// matches no case and parks the sequence until a callback moves it on.
    /// </summary>
    public int worldOpenSeq = 0;

    private GameObject goOpenArea;
    private GameObject goOpenStage;

    /// <summary>
    /// Area last set by AreaSetStages, -1 before that. MoveToArea indexes areaCenters with it for
    /// its fallback target.
    /// </summary>
    public int selectedArea = -1;

    /// <summary>
    /// Pan limits recomputed by every PanMap call. x may go no higher than mapPosX and no lower
    /// than mapPosX - mapMoveW. A negative mapMoveW means the scaled map is narrower than the 640
    /// unit view. The y pair works the same way with 960.
    /// </summary>
    private float mapPosX = 0;
    private float mapMoveW = 0;
    private float mapPosY = 0;
    private float mapMoveH = 0;
    /// <summary>
    /// While true, ScaleMap clamps the scale and PanMap clamps the position. Tweens turn it off so
    /// they can move outside the limits.
    /// </summary>
    private bool boundsCheckEnabled = false;
    private bool areaBoundsCheckEnabled = false;
    /// <summary>
    /// Default centres, replaced in SetStage by the negated CENTER_ positions. A negated centre is
    /// the map offset that puts that centre in the middle of the view.
    /// </summary>
    private Vector2[] areaCenters = new Vector2[]
    {
        new Vector2(200f, 10f),
        new Vector2(0f, -50f),
        new Vector2(-200f, 50f)
    };
    /// <summary>
    /// Pan rectangle per area, built from the PAN_ sprite with y flipped. PanMap and
    /// GetStagePosBounded use it to limit panning in the stage view.
    /// </summary>
    private Rect[] areaBounds;

    /// <summary>
    /// x and y stay zero. z is exspBg's depth after setup, and every pan target is forced to this z
    /// so tweens never move the map in depth.
    /// </summary>
    private Vector3 origMapPos;

    private Vector3 saveStagePos;

    /// <summary>
    /// Scale tween: it runs from sclFrom to sclTo over sclTimeAmt seconds once sclDelay has counted
    /// down. sclTime is the elapsed time.
    /// </summary>
    private float sclFrom, sclTo, sclTime, sclTimeAmt, sclDelay;

    /// <summary>
    /// Pan tween ends in map units, already divided by mapScale. Update multiplies them by the
    /// current scale every frame.
    /// </summary>
    private Vector3 mvFrom, mvTo;
    private float mvDelay, mvTime, mvTimeAmt;

    /// <summary>
    /// Index into stagePosL and stageColList of the stage the entry paths focus on, which case 2
    /// and case 105 then auto-select.
    /// </summary>
    int gotoStage = 0;

    /// <summary>
    /// Blink state: newcol is the tint applied to the outlines, coldir the direction of the alpha
    /// (+1 rising, -1 falling), and blureff is below 1 while the glow burst plays.
    /// </summary>
    Color newcol = new Color(1, 1, 1, 0);
    int coldir = -1;
    float blureff = 1;
    /// <summary>
    /// Divisor for the ocean scale set in SetStage (15 / oceanScaleRate).
    /// </summary>
    float oceanScaleRate = 1;

    /// <summary>
    /// Index of the last unlocked area, recomputed by scanning until the next area is locked or the
    /// list ends. SetAreaStars places the star only in this area.
    /// </summary>
    private int lastUnlockedArea = 0;
    /// <summary>
    /// Area whose opening is played in cases 102 to 105. AsyncInit sets it to the last unlocked
    /// area on the clear path.
    /// </summary>
    private int areaClearIndex = -1;
    private int stageClearIndex = 0;
    private bool isWorldClear = false;
    private bool isAreaClear = false;
    private bool isStageClear = false;
    /// <summary>
    /// While false, touch and pinch handlers ignore input. Case 2 and case 105 set it back to true
    /// after auto-selecting a stage.
    /// </summary>
    private bool isStageClearAutoMove = true;
    private bool areaClearLabelShow;
    private bool areaClearSEPlayed;
    private bool areaClearUnlockStage;
    /// <summary>
    /// Number of star pieces granted so far by case 202, from 0 to 5. It keeps each frame threshold
    /// from paying out twice.
    /// </summary>
    private int areaClearGiveStars;
    /// <summary>
    /// Phase of AnimateClearMask: 0 hidden, 1 big mask fading in, 2 fading out. sMaskFlow_Prev
    /// detects the first frame of a phase so the masks are swapped once.
    /// </summary>
    private int sMaskFlow = 0;
    private int sMaskCurrentArea = 0;
    private int sMaskLastArea = 0;

    private int sMaskFlow_Prev = -1;
    private List<GameObject> goAreaTagList;
    private List<GUIPartsAreaTag> csAreaTagList;
    /// <summary>
    /// StartAreaTag sets AreaTagCt to 100 so UpdateAreaTag reveals the first tag at once and later
    /// ones every tenth call.
    /// </summary>
    private bool isAreaTagStart = false;
    private int AreaTagCt = 0;

    /// <summary>
    /// View saved by MoveToDungeon, in map units, for MoveBackAfterSelection to restore.
    /// </summary>
    Vector3 mvBackFromDungeon;
    float mvBackFromDungeonScale;
    /// <summary>
    /// Stops the nav info from opening more than once, and stops OnAnimCompleted opening it before
    /// the first automatic opening.
    /// </summary>
    private bool infoFirstOpen = true;

    /// <summary>
    /// When non-zero, Update counts it down in seconds and closes the screen when it reaches zero.
    /// </summary>
    float screenCloseTime = 0;

    /// <summary>
    /// Set when the screen opens for ranking. It shortens the entry tweens and skips the title
    /// wait.
    /// </summary>
    private bool speedStart = false;

    /// <summary>
    /// Parallel lists: the emergency label of each built stage icon and its stage id, read by
    /// UpdateGuerrillaTag.
    /// </summary>
    private List<exSprite> exspStageTagList;
    private List<int> numStageTagList;

    /// <summary>
    /// Screen offset (y then x) of the selected stage. Dividing by STAGE_SCALE turns it into map
    /// units so that the stage sits off centre at stage scale.
    /// </summary>
    public float IconSelPosY = 280f;
    public float IconSelPosX = 150f;

    /// <summary>
    /// Seconds since the last reset. Sequence steps compare against it and reset it when they
    /// advance.
    /// </summary>
    private float elap, dt;
    private bool gameHeaderShown = false;

    private bool areaOpenBGM = false;

    /// <summary>
    /// Set by MoveToDungeon. The pan tween then squashes the target y for the tilt and adds the
    /// icon offset, and it is cleared when that tween ends.
    /// </summary>
    private bool animToTIlt = false;

    /// <summary>
    /// Set when a touch skips the world title, so that case 1 ends at once.
    /// </summary>
    private bool skipssAnime = false;

    // 特別なイベント再生
    private List<GUIExtraStageCollider> _extraStageList = new List<GUIExtraStageCollider>();

    GameObject worldTopClearObject;
    WorldTopClear worldTopClear;

    /// <summary>
    /// isScriptExec blocks touch while an event script plays. DoScript marks the tower event as
    /// pending; it hides extra stages and diverts OnStageMoverComplete.
    /// </summary>
    bool isScriptExec = false;
    bool DoScript = false;

    /// <summary>
    /// Frame counters for cases 215 and 218, which wait frames rather than seconds.
    /// </summary>
    int waitCnt = 0;
    int timeCnt = 0;

    /// <summary>
    /// Seconds LoopUpdateGuerrillaTag waits before the next check. UpdateGuerrillaData sets it to
    /// one second before the next open or close time.
    /// </summary>
    private float GuerrillaTimeUpdateTiming = 1f;

    protected override void Awake()
    {
        base.Awake();
        // The common base creates commonInst. Casting it here gives static callers typed access,
        // and the cast yields null if the object is not this type.
        instance = commonInst as GUIScreenStageSelect;

        // Resets the flags to their start values before AsyncInit derives them again from the
        // dungeon result.
        areaOpenBGM = false;
        isWorldClear = false;
        isAreaClear = false;
        isStageClear = false;
        isStageClearAutoMove = true;
        speedStart = false;

        boundsCheckEnabled = false;

        skipssAnime = false;
    }

    private void OnEnable()
    {
        // Subscribes the EasyTouch handlers while enabled. OnDisable removes them, so a disabled
        // screen never reacts to gestures.
        setDelegate();
    }

    private void OnDisable()
    {
        deleteDelegate();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Removes the handlers again on destroy. Removing a handler that is not subscribed does
        // nothing, so this is harmless after OnDisable.
        deleteDelegate();
        instance = null;

        // ジェネリックリストのメモリ解放
        if (_extraStageList != null)
        {
            _extraStageList.Clear();
            _extraStageList = new List<GUIExtraStageCollider>();
            _extraStageList = null;
        }
    }

    protected override void CleanUp()
    {
        // Returns early once isClean is set, so a second call skips the destroys below.
        if (isClean) return;
        base.CleanUp();

        // -- Dispose StarAnim ------------------------------------------- //
        if (starAnim != null) GameObject.Destroy(starAnim.gameObject);
        // -- Dispose BaseStar ------------------------------------------- //
        if (goStarBase != null) GameObject.Destroy(goStarBase);
        // -- Dispose BaseStarBoss --------------------------------------- //
        if (goStarBaseBoss != null) GameObject.Destroy(goStarBaseBoss);
        // --------------------------------------------------------------- //
        isFromWorld = false;

        if (clouds != null)
        {
            GameObject.Destroy(clouds);
            clouds = null;
            cloudscript = null;
        }

        lastFriendId = -1;
        isInTransition = false;
        isTutorial = false;

        GUIManager.HideGUI("UIStageSelect");

        // A NavAnimIndex of -2 goes with hiding the nav bar when the screen is left.
        NavAnimIndex = -2;
        SetNavBar();

        // Restores the far clip plane of the GUI camera from oldClipValue.
        GameObject GUIobj = GameObject.Find("GUI");
        if (GUIobj != null)
            GUIobj.camera.farClipPlane = oldClipValue;
    }

    #region ****** Gesture control ******

    private void setDelegate()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;

        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;
        EasyTouch.On_PinchEnd += On_PinchEnd;
    }

    private void deleteDelegate()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;

        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;
        EasyTouch.On_PinchEnd -= On_PinchEnd;
    }

    /// <summary>
    /// Begins a drag in the map views. It records the world-space start for flick speed and resets
    /// the timers and the total drag that the tap checks use. Only the first finger counts, and it
    /// is ignored during pinches, tweens, scripts, or before worldOpenSeq reaches 2.
    /// </summary>
    private void On_TouchStart(Gesture gesture)
    {
        if (isPinching || (worldOpenSeq < 2) || isMoving || !isStageClearAutoMove || isScriptExec) return;

        if (gesture.fingerIndex >= 1) return;

        if (state == StageSelectState.STAGE_MAP || state == StageSelectState.AREA_MAP)
        {
            Vector3 v = gesture.GetTouchToWordlPoint(5.0f, false); // TopMap以下だと画像の拡大でエラー
            touchStart.x = v.x;
            touchStart.y = v.y;

            tapFlg = true;
            flickTime = 0;
            tapTime = 0;
            totalMouseDrag = 0;

            lastDragPosition = gesture.position;
        }
    }

    private void On_TouchDown(Gesture gesture)
    {
        // While the world title plays (sequence 1), a touch before 3 seconds jumps elap to 3 and
        // sets skipssAnime, so case 1 ends the title on the next frame.
        if (worldOpenSeq == 1)
        {
            if (elap < 3f)
            {
                elap = 3f;
                skipssAnime = true;
            }
        }

        if (GUIScreenStageCommon.isTutorial || isPinching || worldOpenSeq < 2 || isMoving || !isStageClearAutoMove || isScriptExec) return;

        if (gesture.fingerIndex >= 1) return;

        if (state == StageSelectState.STAGE_MAP || state == StageSelectState.AREA_MAP)
        {
            if (tapFlg)
            {
                // Runs once per TouchDown event while dragging, so the alpha moves a small
                // fraction toward 0.2 each time. Update raises it back after release.
                if (navInfoIsOpen)
                {
                    // Nudges the nav info alpha toward 0.2 while dragging.
                    InfoSetAlpha(Mathf.Lerp(InfoGetAlpha(), 0.2f, Time.deltaTime));
                }

                // Clears the inertia, so a new drag stops any flick that is still running.
                deltaX = 0;
                deltaY = 0;

                Vector3 v = gesture.GetTouchToWordlPoint(5.0f, false); // TopMap以下だと画像の拡大でエラー

                // Per-event drag in screen pixels. totalMouseDrag sums the distances and is later
                // compared with 10 and 30 to tell taps from drags.
                Vector3 totalDrag = ( gesture.position - lastDragPosition );

                totalMouseDrag += Vector2.Distance(gesture.position, lastDragPosition);
                lastDragPosition = gesture.position;

                // Converts pixels to the 640 wide layout. On a 1280 pixel wide screen the ratio is
                // 0.5, so a 20 pixel drag pans the map 10 units.
                float ratio = 640f / (float)Screen.width;
                float movX = totalDrag.x * ratio;
                float movY = totalDrag.y * ratio;
                // 方向転換したら、flickTime＝0に戻すフラグ
                if (movX > 0 && lastMovX < 0 || movX < 0 && lastMovX > 0 || movY > 0 && lastMovY < 0 || movY < 0 && lastMovY > 0 || (movX == 0 && movY == 0))
                {
                    // Restarting from the turning point measures the flick speed in On_TouchUp
                    // only over the last straight stroke.
                    touchStart.x = v.x;
                    touchStart.y = v.y;
                    flickTime = 0;
                }
                lastMovX = movX;
                lastMovY = movY;

                // Direct pan. tapFlg is true here, so PanMap clamps the result to the current
                // bounds.
                PanMap(movX, movY, false);
            }
        }
    }

    /// <summary>
    /// Ends a touch. In the area view a short tap selects an area; otherwise the finger movement
    /// becomes a flick velocity that Update applies.
    /// </summary>
    private void On_TouchUp(Gesture gesture)
    {
        if (isPinching || worldOpenSeq < 2 || isMoving || !isStageClearAutoMove || isScriptExec) return;

        if (gesture.fingerIndex >= 1) return;

        // エリア選択を選んだ場合
        if (state == StageSelectState.AREA_MAP && tapTime < 0.5 && totalMouseDrag < 10)
        {
            Vector3 guipos = gesture.position;
            Ray r = ((GUIMain)GUIMain.Instance).camera.ScreenPointToRay(guipos);

            // The ray goes through the main GUI camera. CheckAreaMask returns -1 unless it hits
            // the area mask on a pure red, green or blue pixel.
            int tapArea = CheckAreaMask(r);
            if (tapArea != -1 && tapArea >= 0 && tapArea < userAreaData.Count && userAreaData[tapArea].IsLocked == false)
            {
                // Zooms from area scale to stage scale while panning to the area's last stage,
                // puts the star on the newest stage, and hides the area mask so it no longer
                // catches taps.
                AnimSetScale(AREA_SCALE, STAGE_SCALE, ANIM_SCALE_TIME);
                MoveToArea(tapArea, ANIM_MOVE_TIME);
                SetStarAtStagePosition(stageColList.Count - 1);
                exspBgMask.gameObject.SetActive(false);
            }

            tapFlg = false;
        }
        else if (state == StageSelectState.STAGE_MAP || state == StageSelectState.AREA_MAP)
        {
            if (tapFlg && !GUIScreenStageCommon.isTutorial)
            {
                Vector3 v = gesture.GetTouchToWordlPoint(5.0f, false); // TopMap以下だと画像の拡大でエラー
                touchEnd.x = v.x;
                touchEnd.y = v.y;

                // In every branch deltaX ends up as touchEnd.x - touchStart.x. When the two are
                // equal it stays 0 from the reset in On_TouchDown.
                if (touchStart.x < touchEnd.x)
                {
                    deltaX = touchEnd.x - touchStart.x;

                }
                else if (touchStart.x > touchEnd.x)
                {
                    deltaX = -(touchStart.x - touchEnd.x);
                }

                if (touchStart.y < touchEnd.y)
                {
                    deltaY = touchEnd.y - touchStart.y;
                }
                else if (touchStart.y > touchEnd.y)
                {
                    deltaY = -(touchStart.y - touchEnd.y);
                }

                // Divides distance by the stroke time to give a speed in units per second. For
                // example, 60 units over 0.2 seconds gives 300, which Update then applies and
                // decays.
                deltaX /= flickTime;
                deltaY /= flickTime;

                tapFlg = false;
            }
        }
    }

    private void On_PinchIn(Gesture gesture)
    {
        if (GUIScreenStageCommon.isTutorial || isMoving || !isStageClearAutoMove || isScriptExec) return;

        // Pinch zoom works only in the stage view. A pinch-in of 100 pixels changes the scale by
        // -0.2 before ScaleMap's clamps.
        if (state == StageSelectState.STAGE_MAP)
        {
            Debug.Log("Pinch Start");

            isPinching = true;
            ScaleMap(-gesture.deltaPinch * 0.002f, true);
        }
    }

    private void On_PinchOut(Gesture gesture)
    {
        if (GUIScreenStageCommon.isTutorial || isMoving || !isStageClearAutoMove || isScriptExec) return;

        if (state == StageSelectState.STAGE_MAP)
        {
            isPinching = true;
            ScaleMap(gesture.deltaPinch * 0.002f);
        }
    }

    private void On_PinchEnd(Gesture gesture)
    {
        // Clears flick state so that lifting the fingers after a pinch does not start any inertia.
        deltaX = 0;
        deltaY = 0;
        tapFlg = false;
        flickTime = 0;

        isPinching = false;
    }

    #endregion


    public override void HideGUI()
    {
        base.HideGUI();
    }


    public override void ShowGUI()
    {
        base.ShowGUI();

        // Hides the face header without animation until the entry sequence shows it again in case
        // 1.
        GUIFaceIndicator.instance.HideLocator(false);
        GUIFace.HideLocator(false);

        if (!isFromWorld && whitemask != null)
        {
            Destroy(whitemask);
        }

        // The setup runs as a coroutine across several frames, and Update does nothing until it
        // sets isAsyncInit.
        StartCoroutine(AsyncInit());
    }


    IEnumerator AsyncInit()
    {
        // Both views are built from assets each time the screen is shown. ListStageSelected and
        // ReturnButton look them up by the keys "Dungeon" and "Party".
        viewDic = new Dictionary<string, GameObject>();
        viewDic["Dungeon"] = GUIManager.LoadCommonGUI("Stage/Dungeon/View", gameObject);
        yield return null;
        viewDic["Party"] = GUIManager.LoadCommonGUI("Stage/Party/View2", gameObject);
        yield return null;

        /////////
        //  マップ選択時を　前提に書いています。
        //  ダンジョン選択や　パーティ選択時も
        //  扱いを考えないといけないですね。
        //  アセットファイルから　毎回生成してしまうのは
        //  やはり重いですから

        isSceneFinished = false;
        isDialogOpen = false;

        worldSePlayed = false;
        GUIScreenStageCommon.isWeeklyEvolveTutorial = false;

        // Opening for ranking skips every clear sequence and the world intro, shortens tweens
        // through speedStart, and shows the load dialog that is kept at the end.
        if (startOpenRanking > 0)
        {
            GUIScreenStageCommon.isFromWorld = false;
            isStageClear = false;
            isAreaClear = false;
            isWorldClear = false;
            speedStart = true;

            StageLoadDialog.Open(false, -1000);
        }
        yield return null;

        userWorldData = masterDataManager.Instance.worldQuestData.getUserWorldData(GUIScreenStageCommon.worldId);
        userAreaData = userWorldData.AreaDataList;

        // Chooses the active or next guerrilla dungeon for this world and may start the polling
        // coroutine.
        UpdateGuerrillaData(GUIScreenStageCommon.worldId);
        yield return null;

        //  Tutorial ゲーム中断時再開用
        isTutorial = (this.gameObject.GetComponent<GUITutorialStageSelect>() != null);

        // The stored dungeon result picks the path. An area or world clear prepares the AreaClear
        // animation and sets isAreaClear, and a world clear also creates WorldTopClear. A stage
        // clear sets isStageClear unless the screen came from the world map. Any other type is
        // replaced by a fresh result.
        if (masterDataManager.Instance.worldQuestData.dungeonResultData != null)
        {
            if (masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType == DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_AREA
                || masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType == DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_WORLD)
            {
                GUIScreenStageCommon.isFromWorld = false;

                GameObject ac = (GameObject)GameObject.Instantiate(Resources.Load("WorldMap/sprites/AreaClear"));
                ac.transform.parent = this.transform;
                // Places the clear animation near the top of the screen, pushed down by the
                // vertical space size, at z -1000 in front of the map. It stays inactive until
                // case 201.
                ac.transform.localPosition = new Vector3(-315, 500 + GUIMain.VerticalSpaceSize, -1000);
                ac.transform.localEulerAngles = Vector3.zero;
                ac.transform.localScale = Vector3.one;
                ssAreaClear = ac.GetComponent<SsSprite>();
                ssAreaClear.PlayCount = 1;
                ssAreaClear.gameObject.SetActive(false);

                masterDataManager.Instance.worldQuestData.CheckAreaClearScreenNeed();

                isAreaClear = true;

                if (masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType == DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_WORLD)
                {
                    isWorldClear = true;
                    worldTopClearObject = (GameObject)(GameObject.Instantiate(Resources.Load("Prefab/WorldTopClear", typeof(GameObject))));
                    worldTopClearObject.transform.parent = this.transform;
                    worldTopClear = worldTopClearObject.GetComponent<WorldTopClear>();
                }
            }
            else if (masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType == DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_STAGE)
            {
                if (!GUIScreenStageCommon.isFromWorld)
                {
                    isStageClear = true;
                }
            }
            else
            {
                masterDataManager.Instance.worldQuestData.dungeonResultData = new DungeonResultData();
            }

            // Setting the type to NONE keeps a later visit from replaying this result. A WORLD
            // result is kept because ReturnButton and FinishLeave read it afterwards.
            if (masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType != DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_WORLD)
            {
                masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType = DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_NONE;
            }
        }

        bool isTutorialEndChecking = false;
        // After the quest-end tutorial the plain entry path is forced, and its component later
        // parks the sequence at -1.
        if (GameManager.instance.TutorialEnd == true)
        {
            isTutorialEndChecking = true;

            if (this.gameObject.GetComponent<GUITutorialQuestEnd>() == null)
            {
                this.gameObject.AddComponent<GUITutorialQuestEnd>();
            }

            GameManager.instance.TutorialEnd = false;
            GUIScreenStageCommon.isFromWorld = false;
            isStageClear = false;
        }

        // The profile tutorial runs once: not from the world map, exactly 2 normal dungeon clears,
        // worldId 2, the tutorial flag not yet set, and either the leader or the comment step not
        // yet done. Setting and saving the flag keeps it from firing again.
        bool isWeeklyEvolveTutorial = (GUIScreenStageCommon.isFromWorld == false && masterDataManager.Instance.worldQuestData.GetNormalDungeonClearNum() == 2 && GUIScreenStageCommon.worldId == 2 && ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_PROFILE_1) == false && (ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.API_LEADER_MONSTER_DONE) == false || ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.API_PROFILE_COMMENT_DONE) == false));
        bool isWeeklyEvolveTutorialOnce = false;
        if (isWeeklyEvolveTutorial)
        {
            ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_PROFILE_1, true);
            ClientDataMgr.SaveAll();
            isWeeklyEvolveTutorialOnce = true;
            isWeeklyEvolveTutorial = false;

            // The listed device generations get the NoArk version of the leader tutorial; all
            // others get the standard one.
            if ((iPhoneSettings.generation == iPhoneGeneration.iPhone3GS ||
                    iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen ||
                    iPhoneSettings.generation == iPhoneGeneration.iPhone4 ||
                    iPhoneSettings.generation == iPhoneGeneration.iPhone4S ||
                    iPhoneSettings.generation == iPhoneGeneration.iPadMini1Gen ||
                    iPhoneSettings.generation == iPhoneGeneration.iPodTouch5Gen ||
                    iPhoneSettings.generation == iPhoneGeneration.iPad1Gen))
            {
                if (this.gameObject.GetComponent<GUITutorialLeaderSetNoArk>() == null)
                {
                    this.gameObject.AddComponent<GUITutorialLeaderSetNoArk>();
                }
            }
            else
            {
                if (this.gameObject.GetComponent<GUITutorialLeaderSet>() == null)
                {
                    this.gameObject.AddComponent<GUITutorialLeaderSet>();
                }
            }

            GUIScreenStageCommon.isFromWorld = false;
            isStageClear = false;
        }

        if (!GUIScreenStageCommon.isFromWorld && whitemask != null)
        {
            Destroy(whitemask);
        }

        // Two-digit world index used in resource paths; for example index 3 gives "03" and the
        // path "MAP_INFO_0003".
        int w_id = masterDataManager.Instance.getWorldIndexFromWorldId(GUIScreenStageCommon.worldId);
        GUIScreenStageCommon.WorldIdStr = w_id.ToString("00");

        ShowGameHeader(false, false);
        GUIFace.HideLocator(false);

        screenCloseTime = 0;
        NavAnimIndex = -2;
        // Starts in the area state. Every entry path below either stays there or tweens to the
        // stage state through animSetState.
        state = StageSelectState.AREA_MAP;

        // ワールドマップ構築
        yield return StartCoroutine(SetStage());

        if (GUIScreenStageCommon.isTutorial)
        {
            GUIScreenStageCommon.PMaskEnable(true, -200f);
            GUIScreenStageCommon.PSetMaskPlaneColor(0f, 0f, 0f, 0f);
        }
        else
        {
            maskplane.gameObject.SetActive(false);
        }
        darkmask.gameObject.GetComponent<GUICollider>().activeCollider = false;
        NAVBAR.transform.localPosition -= Vector3.up * GUIMain.VerticalSpaceSize;
        yield return null;

        Debug.Log("## AsyncInit " + 4);
        // The dark mask starts opaque so the map build and the first jump stay hidden. Each path
        // then fades it with MaskTo or sets it directly.
        maskAlpha = 1f;
        maskCol.a = maskAlpha;
        darkmask.color = maskCol;

        clouds = GameObject.Instantiate(Resources.Load("CommonUI/Stage/cloudeffect_nomap")) as GameObject;
        clouds.transform.parent = exspBg.transform.parent;
        cloudscript = clouds.GetComponent<CloudBreakIn>();
        // The clouds' base scale is 15 (30 * 0.5), and Init gets the map size so the clouds cover
        // the full map.
        cloudscript.baseScale = Vector3.one * 30f * 0.5f;
        clouds.transform.localScale = cloudscript.baseScale;
        cloudscript.Init(MAP_W, MAP_H);

        // Finds the last unlocked area by stopping when the next area is locked or the list ends.
        // With lock flags [false, false, true] it stops at 1. With an empty list the loop body
        // never runs and the index stays 0.
        int unlockedArea = 0;
        for (unlockedArea = 0; unlockedArea < userAreaData.Count; unlockedArea++)
        {
            lastUnlockedArea = unlockedArea;
            if (unlockedArea == userAreaData.Count - 1 || userAreaData[unlockedArea + 1].IsLocked) break;
        }

        // The tower event is marked as seen at once. Only the stage-clear path consumes DoScript,
        // and the other paths clear it or leave it unused.
        if (masterDataManager.Instance.worldQuestData.IsShowWorld03TowerLockButton() && !ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_WORLD03_TOWER))
        {
            DoScript = true;
            masterDataManager.Instance.worldQuestData.SetSeenProductionWorld03Tower();
        }

        // Arriving from the world map: the area view is framed slightly below AREA_SCALE and
        // sequence 0 plays the title and the zoom to AREA_SCALE.
        if (GUIScreenStageCommon.isFromWorld)
        {
            elap = 0;
            maskAlpha = 0f;
            maskCol.a = 0f;
            darkmask.color = maskCol;
            areaBoundsCheckEnabled = true;
            SetPositionAndScale(GetAreaPosBounded(unlockedArea, AREA_SCALE), AREA_SCALE - 0.05f);
            areaBoundsCheckEnabled = false;
            GUIScreenStageCommon.goToLatestStage = false;
            worldOpenSeq = 0;
            SetAreaAnimations();
            DoScript = false;
        }
        else if (isAreaClear)
        {
            cloudscript.Show(false);
            maskAlpha = 1f;
            maskCol.a = 1f;
            darkmask.color = maskCol;
            areaBoundsCheckEnabled = true;

            int clearIndex = unlockedArea - 1;
            if (clearIndex < 0) clearIndex = 0;
            if (isWorldClear)
            {
                clearIndex = unlockedArea;
            }

            SetPositionAndScale(GetAreaPosBounded(unlockedArea, AREA_SCALE) + vClearAddVector[clearIndex], AREA_CLEAR_SCALE);
            areaBoundsCheckEnabled = false;
            cloudscript.FastForward();
            SetAreaAnimations();
            areaClearIndex = unlockedArea;

            // Hides the renderers of the outlines and their glow copies so no outline shows during
            // the clear sequence.
            for (int i = 0; i < numArea * 2; i++)
            {
                goAreaBounds[i].renderer.enabled = false;
            }

            elap = 3f;
            // Hands control to case 200, with elap already past its 0.5 second wait.
            worldOpenSeq = 200;
            MaskTo(0.0f, true);
            isStageClearAutoMove = false;
        }
        else
        {
            maskAlpha = 1f;
            maskCol.a = 1f;
            darkmask.color = maskCol;
            effects.SetActive(true);
            cloudscript.Show(false);
            cloudscript.FastForward();
            AnimSetScale(STAGE_SCALE - 0.01f, STAGE_SCALE, ANIM_SCALE_TIME);
            animSetState = StageSelectState.STAGE_MAP;

            // Stage clear: the star flies from the previous stage to the newest one. This indexes
            // stageClearIndex - 1, so the area needs at least two built stage icons.
            if (isStageClear)
            {
                AreaSetStages(unlockedArea);
                gotoStage = stagePosL.Count - 1;
                stageClearIndex = gotoStage;
                MaskTo(0.001f, true);
                elap = 3f;
                // Parks the sequence until OnStageMoverComplete sets it to 1, at which point elap
                // of 3 ends the title at once.
                worldOpenSeq = -1;

                GameObject moverObj = GameObject.Instantiate(Resources.Load("CommonUI/Stage/StarStageMover")) as GameObject;
                stageMover = moverObj.GetComponent<GUIEffectStarStageMove>();
                stageMover.isBossClear = stageColList[stageClearIndex].isBossStage;
                stageMover.starAnim = starAnim;
                stageMover.CurrentStage = stageColList[stageClearIndex - 1];
                stageMover.NextStage = stageColList[stageClearIndex];
                stageMover.ACCEL = 20f;
                stageMover.DECEL = 10f;
                stageMover.MAX_SPEED = 100f;
                stageMover.MIN_SPEED_AFTER_DECEL = 15f;
                stageMover.EFFECT_WAIT = 1f;
                stageMover.DECEL_PCT = 0.75f;
                stageMover.WARM_TIME = 0.5f;
                stageMover.onComplete += OnStageMoverComplete;
                stageMover.Init();

                if (stagePosL.Count > 0)
                {
                    boundsCheckEnabled = false;
                    float stageScale = STAGE_SCALE;

                    Vector3 addUp = Vector3.zero;
                    // Only world 2 is framed 30 units lower.
                    if (GUIScreenStageCommon.worldId == 2)
                    {
                        addUp = -Vector3.up * 30f;
                    }

                    AnimSetScale(stageScale - 0.1f, stageScale, ANIM_SCALE_TIME);
                    // First frames the previous stage without bounds, then after a 5 second delay
                    // pans over 1.5 seconds to the newest stage within bounds.
                    SetPositionAndScale(GetStagePosBounded(gotoStage - 1, GUIScreenStageCommon.areaIndex, STAGE_SCALE, false) + addUp, STAGE_SCALE);
                    Debug.Log("GetStagePosBounded Param : " + gotoStage + " " + GUIScreenStageCommon.areaIndex + " " + STAGE_SCALE);
                    Debug.Log("StageClear GetStagePosBounded : " + GetStagePosBounded(gotoStage, GUIScreenStageCommon.areaIndex, STAGE_SCALE));
                    Debug.Log("addUp : " + addUp);
                    AnimSetPan(GetStagePosBounded(gotoStage, GUIScreenStageCommon.areaIndex, STAGE_SCALE) + addUp, 1.5f, 5f);
                }
            }
            else
            {
                // goToLatestStage jumps to the last unlocked area and, after AreaSetStages, to
                // that area's newest stage by id.
                if (GUIScreenStageCommon.goToLatestStage)
                {
                    GUIScreenStageCommon.areaIndex = unlockedArea;
                    GameManager.instance.SelectAreaIndex = unlockedArea;
                }
                if (GUIScreenStageCommon.areaIndex < 0)
                {
                    GUIScreenStageCommon.areaIndex = 0;
                }

                AreaSetStages(GUIScreenStageCommon.areaIndex);

                if (GUIScreenStageCommon.goToLatestStage)
                {
                    GUIScreenStageCommon.lastStageId = stageColList[stagePosL.Count - 1].stageId;
                    GUIScreenStageCommon.goToLatestStage = false;
                }

                int stageNo = 0;
                // Looks up the position of lastStageId in the area's full stage list. gotoStage
                // stays 0 if no stage matches.
                foreach (UserStageData d in userAreaData[GUIScreenStageCommon.areaIndex].StageDataList)
                {
                    if (d.StageId == GUIScreenStageCommon.lastStageId)
                    {
                        gotoStage = stageNo;
                        break;
                    }
                    stageNo++;
                }

                elap = 0;
                // Case 3 fades the mask in next.
                worldOpenSeq = 3;

                // Map-unit target that puts the chosen stage at the icon offset instead of the
                // view centre.
                Vector3 stagePos = stagePosL[gotoStage] - Vector3.up * (IconSelPosY / STAGE_SCALE) - Vector3.right * (IconSelPosX / STAGE_SCALE);
                SetStarAtStagePosition(gotoStage);
                if (stagePosL.Count > 0)
                {
                    SetPositionAndScale(stagePos, STAGE_SCALE);
                    float scaleTime = speedStart ? 0.001f : ANIM_SCALE_TIME;
                    AnimSetScale(STAGE_SCALE - 0.1f, STAGE_SCALE - 0.05f, scaleTime);
                }

                // Tutorials park the sequence at -1 behind a mask. QuestEndTutorialEnded later
                // resumes it at 3.
                if (isTutorialEndChecking)
                {
                    worldOpenSeq = -1;
                    MaskTo(1.0f, true);
                }
                else if (isWeeklyEvolveTutorialOnce)
                {
                    worldOpenSeq = -1;
                    MaskTo(DARK_MASK, true);
                }
            }

            isStageClearAutoMove = false;
            exspBgMask.gameObject.SetActive(false);
        }

        // Centres the clouds horizontally against the map offset.
        clouds.transform.localPosition = new Vector3(-exspBg.transform.localPosition.x, 0, 0);

        if (startOpenRanking > 0)
        {
            instance.maskplane.gameObject.SetActive(true);
            Util.SetLocalZ(instance.maskplane.transform, -200f);
            instance.maskplane.color = new Color(0, 0, 0, 1);
        }

        if (GUIScreenStageCommon.isFromWorld)
        {
            GUIScreenStageCommon.summon = false;
            if (whitemask != null)
            {
                Destroy(whitemask);
            }
        }

        // After a game over or retire the load dialog stays up for 4 more seconds, then the result
        // is cleared.
        if (!GUIScreenStageCommon.isFromWorld
            && (GameManager.instance.GameResult == GameManager.GAME_BATTLE_RESULT.GAME_BATTLE_RESULT_GAMEOVER
                || GameManager.instance.GameResult == GameManager.GAME_BATTLE_RESULT.GAME_BATTLE_RESULT_RETIRE))
        {
            yield return StartCoroutine(StageLoadDialog.WaitForSeconds(4f));
            GameManager.instance.GameResult = GameManager.GAME_BATTLE_RESULT.GAME_BATTLE_RESULT_NONE;
        }

        yield return null;

        // The dialog opened for ranking is left in place.
        if (startOpenRanking == 0)
        {
            StageLoadDialog.DestroyIfPresent();
        }
        elap = 0;
        // Opens the gate in Update.
        isAsyncInit = true;
    }

    private void OnStageMoverComplete(int x)
    {
        // With the tower event pending, the finishing steps run in OnTowerAppearFinished once the
        // script ends.
        if (DoScript)
        {
            CallEvent("World03Event/TowerAppearScript", "TowerAppearScript", OnTowerAppearFinished);
        }
        else
        {
            // Sequence 1 with elap already at 3 closes the title on the next frame, which shows
            // the header, buttons and area tags.
            worldOpenSeq = 1;
            Destroy(stageMover.gameObject);
            MaskTo(0.0f, true);
        }
    }

    private void OnTowerAppearFinished()
    {
        masterDataManager.Instance.worldQuestData.SetSeenProductionWorld03Tower();
        worldOpenSeq = 1;
        Destroy(stageMover.gameObject);
        MaskTo(0.0f, true);
    }


    protected override void Update()
    {
        // Nothing runs until AsyncInit has finished building the map.
        if (!isAsyncInit) return;
        base.Update();

        // The arrow keys tilt the map by one degree per frame within 0 to MaxTilt.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            TiltMap(mapRot.x + 1);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            TiltMap(mapRot.x - 1);
        }

        AnimateClearMask();

        // dt has a floor of 0.002 so tweens and timers still advance when Time.deltaTime is zero.
        float dt = Time.deltaTime;
        if (dt <= 0f)
        {
            dt = 0.002f;
        }

        // アニメーション関連 ------------------------------------
        if (isMoving)
        {
            // _m records whether any of the scale, pan or star tweens is still running this frame.
            bool _m = false;

            if (sclTime < sclTimeAmt)
            {
                if (sclDelay > 0) sclDelay -= Time.deltaTime;
                else
                {
                    sclTime += dt;
                    _m = true;

                    // Clears particles when the scale tween ends, since ScaleEffects has changed
                    // their sizes along the way.
                    if (sclTime > sclTimeAmt)
                    {
                        sclTime = sclTimeAmt;
                        RefreshEffects();
                    }

                    // Ease in-out sine: v becomes (1 - cos(pi * v)) / 2. Because s is 1 and mn is
                    // 0, v = 0.25 gives 0.146 and v = 0.5 gives 0.5.
                    float v = sclTime / sclTimeAmt;
                    float ori = mapScale;
                    float res = 0;
                    float s = (1 - 0);  // 変化量
                    float mn = 0;
                    s -= mn;
                    v = -s / 2 * (Mathf.Cos(Mathf.PI * (v) / 1) - 1) + mn;
                    if (sclFrom > sclTo)
                    {
                        res = Mathf.Lerp(sclFrom, sclTo, v);
                    }
                    else
                    {
                        res = Mathf.Lerp(sclFrom, sclTo, v);
                    }

                    // ScaleMap takes a change, so passing the difference from the current scale
                    // lands exactly on the eased value.
                    ScaleMap(res - ori);
                }
            }

            if (mvTime < mvTimeAmt)
            {
                // Unlike the scale tween, the pan tween keeps _m true during its delay, so
                // isMoving stays set while it waits.
                _m = true;

                if (mvDelay > 0) mvDelay -= dt;
                else
                {
                    mvTime += dt;
                    if (mvTime > mvTimeAmt)
                    {
                        mvTime = mvTimeAmt;
                    }

                    float v = mvTime / mvTimeAmt;
                    float s = (1 - 0);  // 変化量
                    float mn = 0;
                    s -= mn;
                    v = -s / 2 * (Mathf.Cos(Mathf.PI * (v) / 1) - 1) + mn;

                    // Both ends are kept in map units and multiplied by the current scale each
                    // frame. This keeps the pan target right while a scale tween runs alongside
                    // it.
                    Vector3 mvFromto = mvFrom * mapScale;
                    Vector3 mvToto = Vector3.zero;
                    if (animToTIlt == true)
                    {
                        mvToto = mvTo;
                        mvToto *= mapScale;
                        // When heading to a dungeon, the y target shrinks by cos(tilt), for
                        // example by 0.866 at 30 degrees, and the icon offset is added so the
                        // stage lines up on the tilted map.
                        mvToto.y = AdjustYForTilt(mvToto.y, mapRot.x);

                        Vector3 iconOffset = -Vector3.up * IconSelPosY / (STAGE_SCALE) - Vector3.right * IconSelPosX / (STAGE_SCALE);
                        mvToto += iconOffset * mapScale;
                    }
                    else
                    {
                        mvToto = mvTo * mapScale;
                    }

                    mvToto.z = mvTo.z;

                    exspBg.gameObject.transform.localPosition = Vector3.Lerp(mvFromto, mvToto, v);

                    // A zero pan still runs PanMap's clamps and updates the ocean position.
                    PanMap(0, 0);

                    if (mvTime == mvTimeAmt)
                    {
                        animToTIlt = false;
                    }
                }

            }

            if (star_mvTime < star_mvTimeAmt)
            {
                _m = true;
                if (star_mvDelay > 0)
                {
                    star_mvDelay -= dt;
                }
                else
                {
                    // Move effects start on the first frame only when the star travels more than 5
                    // units. They stop on arrival together with the arrival sound.
                    if (star_mvTime == 0)
                    {
                        float dist = Vector3.Distance(star_mvFrom, star_mvTo);
                        if (dist > 5f)
                        {
                            starAnim.SetMoveEffects(true);
                        }
                    }

                    star_mvTime += dt;

                    if (star_mvTime >= star_mvTimeAmt)
                    {
                        star_mvTime = star_mvTimeAmt;
                        starAnim.SetMoveEffects(false);

                        float dist = Vector3.Distance(star_mvFrom, star_mvTo);
                        if (dist > 5f)
                        {
                            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TEMPLE_RELEASE_ANIME10, false, false, 3);
                        }
                    }

                    float v = star_mvTime / star_mvTimeAmt;

                    float s = (1 - 0);  // 変化量
                    float mn = 0;
                    s -= mn;
                    v = -s / 2 * (Mathf.Cos(Mathf.PI * (v) / 1) - 1) + mn;

                    Vector3 st_mvFrom = star_mvFrom;
                    Vector3 st_mvTo = star_mvTo;
                    st_mvTo.z = star_mvTo.z;

                    // The arc follows the direction of the pan tween. It only bends when that
                    // direction has a horizontal part above 0.1.
                    Vector3 mvShot = mvTo - mvFrom;
                    mvShot.Normalize();

                    Vector3 curveDiff = Vector3.zero;
                    if (Mathf.Abs(mvShot.x) > 0.1f)
                    {
                        float dist = Vector3.Distance(star_mvFrom, star_mvTo);
                        if (dist > 5f)
                        {
                            // The perpendicular is flipped to point upward. sin(pi * v) peaks
                            // halfway, so a purely horizontal shot bulges 20 units upward at v =
                            // 0.5.
                            Vector3 toward = new Vector3(mvShot.y, -mvShot.x, 0);
                            if (toward.y < 0)
                            {
                                toward = -toward;
                            }
                            curveDiff = toward * Mathf.Sin(0.5f * 2 * Mathf.PI * v) * (20f * Mathf.Abs(mvShot.x));
                        }
                    }


                    starAnim.transform.localPosition = Vector3.Lerp(st_mvFrom, st_mvTo, v) + curveDiff;
                }
            }

            // Fires OnAnimCompleted once, on the first frame when all three tweens have ended.
            if (isMoving && !_m)
            {
                OnAnimCompleted();
            }
            isMoving = _m;
        }

        if (state == StageSelectState.STAGE_MAP || state == StageSelectState.AREA_MAP)
        {
            if (!isMoving)
            {
                if (!isPinching)
                {
                    // Flick inertia: each frame the map pans by velocity times deltaTime, then the
                    // velocity drops by 50 per frame and is zeroed below 200. From 400 the frames
                    // pan at 400, 350, 300, 250, 200 and 150, then stop.
                    float mx = deltaX * Time.deltaTime;
                    float my = deltaY * Time.deltaTime;
                    if (deltaX != 0 || deltaY != 0)
                    {
                        PanMap(mx, my, true);
                        float flickStop = 200;
                        float flickDec = 50;
                        if (Mathf.Abs(deltaX) < flickStop)
                        {
                            deltaX = 0;
                        }
                        else if (deltaX < 0)
                        {
                            deltaX += flickDec;
                        }
                        else
                        {
                            deltaX -= flickDec;
                        }

                        if (Mathf.Abs(deltaY) < flickStop)
                        {
                            deltaY = 0;
                        }
                        else if (deltaY < 0)
                        {
                            deltaY += flickDec;
                        }
                        else
                        {
                            deltaY -= flickDec;
                        }
                    }
                    // flickTime grows while the finger is down. On_TouchUp divides the stroke by
                    // it to get the flick speed.
                    if (tapFlg)
                    {
                        flickTime += Time.deltaTime;
                        tapReleaseTime = 0;
                    }

                    tapTime += Time.deltaTime;
                }

                if (!tapFlg)
                {
                    // After release the nav info fades back to full alpha at 0.5 per second.
                    float at = InfoGetAlpha();
                    if (navInfoIsOpen && at < 1)
                    {
                        at += Time.deltaTime * 0.5f;
                        InfoSetAlpha(at);
                    }
                }
            }
        }

        // The outline blink runs only in the idle area overview, after 2 seconds, with no tween
        // running.
        if (state == StageSelectState.AREA_MAP && worldOpenSeq >= 2 && worldOpenSeq <= 99 && isMoving == false && elap > 2.0f)
        {
            //1番目の文字列がアニメーション用スプライトのため、そこだけ透過率をチェック
            exSprite area_spr = goAreaBounds[0].GetComponent<exSprite>();
            // The first outline's alpha carries the blink value from frame to frame.
            if (area_spr != null)
            {
                float t = area_spr.color.a;
                // Glow burst: over about one second the copies of unlocked outlines grow to 1.05
                // times their size while fading from alpha 1 to 0, then they are deactivated.
                if (blureff < 1)
                {
                    for (int i = numArea; i < numArea * 2; i++)
                    {
                        if(userAreaData[i - numArea].IsLocked == false)
                        {
                            goAreaBounds[i].transform.localScale = ( 1 + blureff * 0.05f ) * Vector3.one;
                            newcol.a = 1 - blureff;
                            goAreaBounds[i].GetComponent<exSprite>().color = newcol;
                        }
                    }
                    blureff += dt;

                    if (blureff > 1)
                    {
                        for (int i = numArea; i < numArea * 2; i++)
                        {
                            if (userAreaData[i - numArea].IsLocked == false)
                            {
                                goAreaBounds[i].gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    // Blink: the outline alpha rises to 0.8. It then restarts the glow burst and
                    // falls back to 0.2 before rising again.
                    if (coldir > 0)
                    {
                        // At the top of the blink the glow burst restarts: the copies are
                        // reactivated at normal size and alpha 0.8.
                        t += dt;
                        if (t > 0.8f)
                        {
                            coldir = -1;
                            blureff = 0;
                            for (int i = numArea; i < numArea * 2; i++)
                            {
                                if ( userAreaData[ i - numArea] .IsLocked == false )
                                {
                                    goAreaBounds[i].gameObject.SetActive(true);
                                    //透過率変更用
                                    goAreaBounds[i].transform.localScale = Vector3.one;
                                    newcol.a = 0.8f;
                                    goAreaBounds[i].GetComponent<exSprite>().color = newcol;
                                }
                            }
                        }
                    }
                    else
                    {
                        t -= dt;
                        if (t < 0.2f)
                        {
                            coldir = 1;
                        }
                    }

                    newcol.a = t;
                    // Only outlines of unlocked areas blink; locked ones keep their colour.
                    for (int i = 0; i < numArea; i++)
                    {
                        if (userAreaData[i].IsLocked == false)
                        {
                            goAreaBounds[i].GetComponent<exSprite>().color = newcol;
                        }
                    }
                }
            }
        }

        elap += dt;

        // Closing countdown. On a world clear a dialog with a very long duration is shown first,
        // and the clouds drift to follow the map each frame.
        if (screenCloseTime != 0)
        {
            if (isWorldClear && FakeDialog.s_Instance == null)
            {
                GUIMain.ShowCommonDialog(null, "FakeDialog");
                FakeDialog.sDuration = 1000000;
            }

            screenCloseTime -= dt;

            if (clouds != null)
            {
                Vector2 newpos = Vector2.Lerp(clouds.transform.localPosition, new Vector3(-exspBg.transform.localPosition.x, -exspBg.transform.localPosition.y), Time.deltaTime);
                clouds.transform.localPosition = new Vector3(newpos.x, newpos.y, clouds.transform.localPosition.z);
            }
            // When the time runs out, UIWorldSelect is pushed first if the previous screen was
            // UIStart, then the screen cleans up and goes back.
            if (screenCloseTime <= 0)
            {
                if (GUIMain.GetBeforeUIName() == "UIStart")
                {
                    GUIMain.PushScreenStack("UIWorldSelect");
                }
                CleanUp();
                GUIMain.BackScreen(false);
            }
        }

        // Sequence state machine. Each case waits on elap, a frame counter or an animation, then
        // sets the next value.
        switch (worldOpenSeq)
        {
            case 0:
                // World title appears at 0.4 s while the map zooms in from AREA_SCALE - 0.2
                // to AREA_SCALE over 1.5 s.
                if (elap > 0.4f)
                {
                    goWorldLabel.SetActive(true);
                    worldOpenSeq++;

                    AnimSetScale(AREA_SCALE - 0.2f, AREA_SCALE, 1.5f);
                }
                break;
            // The title ends after 3 seconds, and when arriving from the world map only after its
            // animation has also finished. A skip ends it at once.
            case 1:
                bool finishSsWorldLabel = true;
                if (GUIScreenStageCommon.isFromWorld)
                {
                    if (elap > 1.4f && !worldSePlayed)
                    {
                        worldSePlayed = true;

                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_WORLD_TITLE, false, false, 3);
                    }

                    finishSsWorldLabel = ssWorldLabel.IsAnimationFinished();
                }
                if ((elap >= 3.0f && finishSsWorldLabel) || skipssAnime)
                {
                    // Leaving the title shows the header, face, buttons and indicators and starts
                    // revealing area tags, which moves the sequence to the idle state 2.
                    Destroy(goWorldLabel);

                    worldOpenSeq++;
                    elap = 0;
                    if (isStageClear)
                    {
                        isMoving = false;
                    }
                    NavAnimIndex = -1;
                    ShowGameHeader(true, true);
                    GUIFace.ShowLocator(false);
                    GUIFace.instance.ShowFaceAnimation();
                    ShowButtons(true);
                    rewardIndicator.ShowIndicator(true);
                    if (worldClearButton != null)
                    {
                        worldClearButton.ShowIndicator(true);
                    }
                    if (GUIScreenStageCommon.isFromWorld)
                    {
                        SetNavBar();
                    }
                    StartAreaTag();

                    if (GUIScreenStageCommon.isFromWorld)
                    {
                        MaskTo(0, true);
                        ShowScrollTitle(true, userWorldData.WorldName, "ワールド" + masterDataManager.Instance.getWorldIndexFromWorldId(GUIScreenStageCommon.worldId));
                    }
                }
                break;
            case 2:
                // Auto-selects gotoStage once, which opens its dungeon view, unless the quest-end
                // tutorial is running. It then sets isStageClearAutoMove, which unblocks touch.
                if (elap > 0.05f && isStageClearAutoMove == false && this.gameObject.GetComponent<GUITutorialQuestEnd>() == null)
                {
                    if (stageColList.Count > 0)
                    {
                        ListStageSelected(userAreaData[GUIScreenStageCommon.areaIndex].StageDataList[gotoStage].StageId);
                    }
                    isStageClearAutoMove = true;
                }

                // Called every frame while idle, so the area tags keep appearing one at a time.
                UpdateAreaTag();

                if (GUIScreenStageCommon.isFromWorld)
                {
                    // When arriving from the world map, the nav info opens once after 1 second of
                    // idle.
                    if (elap > 1.0f && navInfoIsOpen == false && infoFirstOpen)
                    {
                        infoFirstOpen = false;
                        OpenNavInfo();
                    }
                }
                else
                {
                    infoFirstOpen = false;
                }
                break;
            case 3:
                // Case 3 starts the fade-in. With speedStart it removes the mask at once and jumps
                // to 1 with elap 3 so the title closes next frame. Otherwise case 4 waits 1 second
                // before doing the same.
                MaskTo(0.0f);
                if (speedStart)
                {
                    maskAlpha = 0.0f;
                    maskCol.a = maskAlpha;
                    darkmask.color = maskCol;
                    maskAlphaDir = 0.0f;
                    worldOpenSeq = 1;
                    elap = 3f;
                }
                else
                {
                    worldOpenSeq++;
                }
                break;
            case 4:
                if (elap > 1)
                {
                    elap = 3f;
                    worldOpenSeq = 1;
                }
                break;

            // エリア読み込み後エリアが開く演出のトリガー
            case 100:
                // Resets elap, then case 101 waits 0.1 seconds before the opening effect.
                elap = 0;
                worldOpenSeq++;
                break;
            case 101:
                if (elap >= 0.1f)
                {
                    elap = 0;
                    worldOpenSeq++;
                }
                break;
            // エリアが開く演出
            case 102:
                // Spawns OpenArea on the area's centre once. The scale of 1/AREA_SCALE cancels the
                // map scale, and z works out to -250.
                if (goOpenArea == null)
                {
                    goOpenArea = (GameObject)GameObject.Instantiate(Resources.Load("WorldMap/sprites/OpenArea"));
                    goOpenArea.transform.parent = goAreaCenters[areaClearIndex].transform;
                    goOpenArea.transform.localPosition = new Vector3(0, 0, -900 + 900 - 100 - 150);
                    goOpenArea.transform.localScale = Vector3.one * (1 / AREA_SCALE);
                    goOpenArea.GetComponent<SsSprite>().PlayCount = 1;
                    elap = 0;

                    this.StartAreaTag();
                    // The cleared area's tag stays hidden until frame 44 unlocks it.
                    areaTagsGO[areaClearIndex].SetActive(false);
                    areaClearLabelShow = false;
                    areaClearSEPlayed = false;
                    areaClearUnlockStage = false;
                }
                else if (goOpenArea.GetComponent<SsSprite>().IsAnimationFinished())
                {
                    goOpenArea.GetComponent<SsSprite>().Pause();

                    worldOpenSeq++;
                    elap = 0;
                }
                else
                {
                    // Frame thresholds drive the effect: the sound after frame 1, the area title
                    // after 35, and the removal of the lock mask and the tag unlock after 44.
                    if (!areaClearLabelShow && goOpenArea.GetComponent<SsSprite>().AnimFrame > 35)
                    {
                        ShowScrollTitle(true, userAreaData[areaClearIndex].AreaName, "エリア" + userAreaData[areaClearIndex].Priority);
                        areaClearLabelShow = true;
                    }
                    if (!areaClearSEPlayed && goOpenArea.GetComponent<SsSprite>().AnimFrame > 1)
                    {
                        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EREA_CLEAR_RELEASE, false, false, 3);
                        areaClearSEPlayed = true;
                    }
                    if (!areaClearUnlockStage && goOpenArea.GetComponent<SsSprite>().AnimFrame > 44)
                    {
                        areaClearUnlockStage = true;
                        goAreaMask[areaClearIndex].SetActive(false);

                        GUIPartsAreaTag csAreaTag = areaTagsGO[areaClearIndex].GetComponent<GUIPartsAreaTag>();
                        csAreaTag.DoUnlock();
                        areaTagsGO[areaClearIndex].SetActive(true);
                        csAreaTagList[areaClearIndex].SetWorldNameVisible(false);
                    }

                    #region

                    // Eases the effect from 1/AREA_SCALE to 1.8 times that over one third of a
                    // second. With AREA_SCALE 0.5 it grows from 2 to 3.6.
                    float areaEffectStartScale = (1 / AREA_SCALE);
                    float areaEffectFinalScale = areaEffectStartScale * 1.8f;
                    float areaEffectLerpValue = elap * 3;
                    if (areaEffectLerpValue > 1)
                    {
                        areaEffectLerpValue = 1;
                    }

                    var s = areaEffectFinalScale;
                    var mn = areaEffectStartScale;
                    s -= mn;  // 変化量
                    areaEffectLerpValue = -s / 2 * (Mathf.Cos(Mathf.PI * (areaEffectLerpValue) / 1) - 1) + mn;

                    goOpenArea.transform.localScale = Vector3.one * areaEffectLerpValue;
                    #endregion
                }
                break;

            // エリアが開き終わってから少し拡大して戻る演出
            case 103:
                // Here the variables are swapped so that the ease starts at the enlarged scale and
                // returns to the start scale over 0.5 seconds (3.6 back to 2 for AREA_SCALE 0.5).
                // The step then holds until 2.25 seconds have passed.
                float areaStartElapTime = 0.5f;
                float areaEffectStartScale2 = (1 / AREA_SCALE);
                float areaEffectFinalScale2 = areaEffectStartScale2 * 1.8f;
                float areaApplyProMax = Mathf.Clamp01(elap / areaStartElapTime);
                if (areaApplyProMax > 1) { areaApplyProMax = 1f; }

                var aS = areaEffectStartScale2;
                var aMn = areaEffectFinalScale2;
                aS -= aMn;  // 変化量
                // 行ってfinal_priority、戻ってstart_priority
                areaApplyProMax = -aS / 2 * (Mathf.Cos(Mathf.PI * (areaApplyProMax) / 1) - 1) + aMn;

                goOpenArea.transform.localScale = Vector3.one * areaApplyProMax;

                if ( elap > areaStartElapTime * 4.5f )
                {
                    elap = 0;

                    //エリアオープン後クエストクリアの場合ワールドアイコン開放チュートリアルを見せる
                    bool length1 = masterDataManager.Instance.worldQuestData.GetNormalAreaClearNum() == 1;
                    bool length2 = masterDataManager.Instance.worldQuestData.GetNormalWorldClearNum() == 0;

                    if (length1 && length2)
                    {
                        worldOpenSeq = 300;
                        break;
                    }

                    // Zooms into the opened area. The first stage icon and the star stay hidden
                    // until case 105 plays their reveal.
                    worldOpenSeq++;
                    Destroy(goOpenArea);

                    ShowScrollTitle(false, string.Empty, string.Empty);

                    isMoving = false;
                    animSetState = StageSelectState.STAGE_MAP;
                    // Case 104 waits until this tween completes and OnAnimCompleted sets the stage
                    // state.
                    AnimSetScale(mapScale, STAGE_SCALE, ANIM_SCALE_TIME);
                    MoveToArea(areaClearIndex, ANIM_MOVE_TIME);
                    Vector3 stagePos = stagePosL[0] - Vector3.up * IconSelPosY / STAGE_SCALE - Vector3.right * IconSelPosX / STAGE_SCALE;
                    AnimSetPan(stagePos, ANIM_MOVE_TIME);
                    exspBgMask.gameObject.SetActive(false);
                    stageColList[0].gameObject.SetActive(false);
                    starAnim.gameObject.SetActive(false);
                }
                break;

            case 104:
                // Once the stage view is active, all area tags come back and the first stage's
                // reveal animation plays just below its icon.
                if (state == StageSelectState.STAGE_MAP)
                {
                    for (int i = 0; i < areaTagsGO.Length; i++)
                    {
                        areaTagsGO[i].SetActive(true);

                        if (null != csAreaTagList[i])
                        {
                            csAreaTagList[i].SetWorldNameVisible(true);
                        }
                    }

                    goOpenStage = (GameObject)GameObject.Instantiate(Resources.Load("WorldMap/sprites/AreaClearToStage"));
                    goOpenStage.transform.parent = exspBg.transform;
                    goOpenStage.transform.localScale = stageColList[0].transform.localScale;
                    goOpenStage.GetComponent<SsSprite>().PlayCount = 1;
                    goOpenStage.transform.localPosition = stageColList[0].transform.localPosition + new Vector3(-1, -20, 0);

                    worldOpenSeq++;

                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_STAGE_OPEN, false, false, 3);
                }

                // All clear masks are hidden on every frame of this step.
                for (int i = 0; i < 3; i++)
                {
                    if (goClearMask[i] != null)
                    {
                        goClearMask[i].SetActive(false);
                    }
                }
                break;
            case 105:
                // After the reveal, the first stage is auto-selected and control returns to idle
                // state 2. The scroll title moves to its stage view height.
                if (goOpenStage.GetComponent<SsSprite>().IsAnimationFinished())
                {
                    Destroy(goOpenStage);

                    stageColList[0].gameObject.SetActive(true);
                    starAnim.gameObject.SetActive(true);

                    ListStageSelected(userAreaData[GUIScreenStageCommon.areaIndex].StageDataList[gotoStage].StageId);
                    isStageClearAutoMove = true;

                    worldOpenSeq = 2;

                    GUIFace.ShowLocator(false);
                    GUIFace.instance.ShowFaceAnimation();
                    ShowButtons(true);
                    rewardIndicator.ShowIndicator(true);
                    if (worldClearButton != null)
                    {
                        worldClearButton.ShowIndicator(true);
                    }

                    infoFirstOpen = false;

                    ScrollTitleYStart = 636f + GUIMain.VerticalSpaceSize * 2f;
                    ScrollTitleYEnd = 635f + GUIMain.VerticalSpaceSize * 2f;
                }

                break;
            case 106:
                break;
            // 開かれたエリアの所にワールドアイコン開放チュートリアルの読み込み
            case 300:
                // Adds the tutorial component. Case 301 waits until it has removed itself, then
                // runs the same zoom as case 103 and moves on to 104.
                ShowScrollTitle(false, string.Empty, string.Empty);
                if (this.gameObject.GetComponent<GUITutorialWeeklyEvolve>() == null)
                {
                    this.gameObject.AddComponent<GUITutorialWeeklyEvolve>();
                }
                worldOpenSeq++;
                break;
            // ワールドアイコン開放チュートリアルの表示待ち
            case 301:
                // チュートリアルが終了して、ステージに戻る
                if (this.gameObject.GetComponent<GUITutorialWeeklyEvolve>() == null)
                {
                    worldOpenSeq = 104;
                    Destroy(goOpenArea);

                    ShowScrollTitle(false, string.Empty, string.Empty);

                    isMoving = false;
                    animSetState = StageSelectState.STAGE_MAP;
                    AnimSetScale(mapScale, STAGE_SCALE, ANIM_SCALE_TIME);
                    MoveToArea(areaClearIndex, ANIM_MOVE_TIME);
                    Vector3 stagePos = stagePosL[0] - Vector3.up * IconSelPosY / STAGE_SCALE - Vector3.right * IconSelPosX / STAGE_SCALE;
                    AnimSetPan(stagePos, ANIM_MOVE_TIME);
                    exspBgMask.gameObject.SetActive(false);
                    stageColList[0].gameObject.SetActive(false);
                    starAnim.gameObject.SetActive(false);
                }
                break;

            ////////////////////////////////////////////////////////////////////////////////////////

            case 200:
                // After 0.5 seconds the title of the cleared area is shown 1000 units nearer the
                // camera; case 218 undoes this offset.
                if (elap > 0.5f)
                {
                    int index = areaClearIndex - 1;
                    if (index < 0) index = 0;
                    if (isWorldClear)
                    {
                        index = areaClearIndex;
                    }
                    ScrollTitleYStart = 591f + GUIMain.VerticalSpaceSize * 2f;
                    ScrollTitleYEnd = 590f + GUIMain.VerticalSpaceSize * 2f;
                    ShowScrollTitle(true, userAreaData[index].AreaName, "エリア" + userAreaData[index].Priority);
                    Util.SetLocalZ(this.scrolltitle.transform, this.scrolltitle.transform.localPosition.z - 1000f);

                    ShowGameHeader(true, true);

                    worldOpenSeq++;
                    elap = 0;
                }

                {
                    // Runs every frame in this state: the last unlocked area is recomputed, the
                    // cleared area's clear mask is shown, and the new area's clear mask is hidden
                    // (skipped on a world clear).
                    int i = 0;
                    for (i = 0; i < userAreaData.Count; i++)
                    {
                        lastUnlockedArea = i;
                        if (i == userAreaData.Count - 1 || userAreaData[i + 1].IsLocked) break;
                    }

                    int clearIndex = i - 1;
                    if (clearIndex < 0) clearIndex = 0;

                    if (isWorldClear)
                    {
                        clearIndex = i;
                    }

                    if (goClearMask[clearIndex] != null)
                    {
                        goClearMask[clearIndex].SetActive(true);
                    }
                    if (!isWorldClear && goClearMask[i] != null)
                    {
                        goClearMask[i].SetActive(false);
                    }
                }
                break;
            case 201:
                // The area clear animation starts after one more second.
                if (elap > 1f)
                {
                    ssAreaClear.gameObject.SetActive(true);
                    areaClearGiveStars = 0;
                    worldOpenSeq++;
                    elap = 0;
                }
                break;
            case 202:
                // Fades the BGM from 1.0 to 0.3 over 0.3 seconds; at elap 0.15 it is 0.3 + 0.7 *
                // 0.5 = 0.65. The star piece sound plays once after that.
                if (elap <= 0.3f)
                {
                    GameSoundManager.Instance.changeBGMVolume(0.3f + 0.7f * (1 - (elap / 0.3f)));
                }

                if (elap > 0.3f && !areaOpenBGM)
                {
                    areaOpenBGM = true;
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_GET_QUEST_CLEAR_STAR_PIECE, false, false, 3);
                }

                boundsCheckEnabled = false;
                if (ssAreaClear != null)
                {
                    // When the animation ends the clear screen is marked done. Worlds below index
                    // 4 pan to the area centre raised 200 units and start the swap of the clear
                    // masks. Index 4 and above go to the bonus panel in case 214.
                    if (ssAreaClear.IsAnimationFinished())
                    {
                        GameObject.Destroy(ssAreaClear.gameObject);
                        ssAreaClear = null;

                        masterDataManager.Instance.worldQuestData.FinishAreaClearScreen();

                        if (masterDataManager.Instance.getWorldIndexFromWorldId(GUIScreenStageCommon.worldId) < 4)
                        {
                            if (!isWorldClear)
                            {
                                Vector2 area3Diff = new Vector2(0, 200);
                                AnimSetPan(areaCenters[areaClearIndex] + area3Diff, 1.5f);
                            }

                            worldOpenSeq++;
                            elap = 0;

                            // ワールドページでなければ、エリアタグのフラグや演出の設定をする
                            if (!isWorldClear)
                            {
                                StartAreaTag();

                                int i = 0;
                                for (i = 0; i < userAreaData.Count; i++)
                                {
                                    lastUnlockedArea = i;
                                    if (i == userAreaData.Count - 1 || userAreaData[i + 1].IsLocked) break;
                                }

                                int clearIndex = i - 1;
                                if (clearIndex < 0) clearIndex = 0;

                                sMaskFlow = 1;
                                sMaskCurrentArea = i;
                                sMaskLastArea = clearIndex;
                            }
                        }
                        else
                        {
                            worldOpenSeq = 214;
                            elap = 0;
                        }
                    }
                    else
                    {
                        const float COMPLETE_FRAME_05 = 209.2f;
                        const float COMPLETE_FRAME_10 = 213.4f;
                        const float COMPLETE_FRAME_15 = 217.4f;
                        const float COMPLETE_FRAME_20 = 221.3f;
                        const float COMPLETE_FRAME_25 = 225.3f;

                        // One star piece is granted as the frame passes each of the five
                        // thresholds. The counter guards each grant, so a frame that skips past
                        // several thresholds grants them all on that frame.
                        if ((ssAreaClear.AnimFrame > COMPLETE_FRAME_05) && (areaClearGiveStars < 1))
                        {
                            ++areaClearGiveStars;
                            masterDataManager.Instance.addStarPieceOnLocal(1);
                        }
                        if ((ssAreaClear.AnimFrame > COMPLETE_FRAME_10) && (areaClearGiveStars < 2))
                        {
                            ++areaClearGiveStars;
                            masterDataManager.Instance.addStarPieceOnLocal(1);
                        }
                        if ((ssAreaClear.AnimFrame > COMPLETE_FRAME_15) && (areaClearGiveStars < 3))
                        {
                            ++areaClearGiveStars;
                            masterDataManager.Instance.addStarPieceOnLocal(1);
                        }
                        if ((ssAreaClear.AnimFrame > COMPLETE_FRAME_20) && (areaClearGiveStars < 4))
                        {
                            ++areaClearGiveStars;
                            masterDataManager.Instance.addStarPieceOnLocal(1);
                        }
                        if ((ssAreaClear.AnimFrame > COMPLETE_FRAME_25) && (areaClearGiveStars < 5))
                        {
                            ++areaClearGiveStars;
                            masterDataManager.Instance.addStarPieceOnLocal(1);
                        }
                    }
                }
                break;
            case 203:
                // Keeps revealing area tags, but inactive, while the BGM recovers.
                if (!isWorldClear)
                {
                    UpdateAreaTag(false);
                }

                // Raises the BGM from 0.3 back to 1 over 0.7 seconds.
                if (elap <= 0.7f)
                {
                    GameSoundManager.Instance.changeBGMVolume(Mathf.Clamp01(0.3f + elap));
                }
                // After 1.5 seconds a world clear leaves through ReturnButton; an area clear goes
                // on to the area opening at 100.
                if (elap > 1.5f)
                {
                    if (isWorldClear)
                    {
                        ReturnButton();
                    }
                    else
                    {
                        worldOpenSeq = 100;
                        elap = 0;
                    }

                }
                break;
            case 214:
                // Bonus panel: the text names the area boss added to the rare gacha when its
                // monster data is found, and falls back to general text otherwise. The panel
                // starts at x 720, outside the view.
                if (isAreaClear == false)
                {
                    if (!isWorldClear)
                    {
                        Vector2 area3Diff = new Vector2(0, 200);
                        AnimSetPan(areaCenters[areaClearIndex] + area3Diff, 1.5f);
                    }

                    worldOpenSeq = 230;
                    elap = 0;
                }
                else
                {
                    string masterText = string.Empty;
                    int gachaMonsterID = masterDataManager.Instance.worldQuestData.dungeonResultData.AddGachaMonsterId;

                    MonsterParameter param = MonsterManager.GetMonsterParamByMID(gachaMonsterID);
                    if (param != null)
                    {
                        masterText = MonsterRarityText.GetText(param.rarity) + " " + param.name;

                        if (bonusText1 != null) bonusText1.text = Misc.AdjustReturnKeyWord(string.Format("レアガチャにエリアボス|<color=#E30071>{0}</color>|が追加されました！", masterText));
                        if (bonusText2 != null) bonusText2.text = Misc.AdjustReturnKeyWord(string.Format("レアガチャにエリアボス|<color=#E30071>{0}</color>|が追加されました！", masterText));
                    }
                    else
                    {
                        if (bonusText1 != null) bonusText1.text = Misc.AdjustReturnKeyWord("レアガチャに<color=#E30071>エリアボス</color>|が追加されました！");
                        if (bonusText2 != null) bonusText2.text = Misc.AdjustReturnKeyWord("レアガチャに<color=#E30071>エリアボス</color>|が追加されました！");
                    }

                    areaClearBonus.SetActive(true);
                    areaClearBonus.transform.position = new Vector3(720f, areaClearBonus.transform.position.y, -15);
                    worldOpenSeq++;
                    waitCnt = 0;
                }
                break;
            case 215:
                // Waits 10 frames, then slides the panel in with iTween. FinishAppear is called by
                // name when the slide ends and moves the sequence to 217.
                waitCnt++;
                if (waitCnt > 10)
                {
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WINDOW_OPEN1, false, false, 3);
                    Hashtable move = new Hashtable();
                    move.Add("x", 0);
                    move.Add("time", 0.5f);
                    move.Add("oncompletetarget", this.gameObject);
                    move.Add("oncomplete", "FinishAppear");
                    move.Add("easetype", iTween.EaseType.easeInOutQuad);
                    iTween.MoveTo(areaClearBonus, move);
                    worldOpenSeq = 216;
                    waitCnt = 0;
                }
                break;
            case 216:
                break;
            case 217:
                // A tap starts the exit. timeCnt starts at 30, so case 218 passes its check on its
                // first frame.
                if (Input.GetMouseButtonDown(0))
                {
                    if (worldOpenSeq == 217)
                    {
                        worldOpenSeq++;
                        timeCnt = 30;
                    }
                }
                break;
            case 218:
                // Slides the panel out to x -720. FinishLeave is called by name when that ends,
                // and the scroll title goes back to its normal depth.
                timeCnt++;
                if (timeCnt > 30)
                {
                    Hashtable move = new Hashtable();
                    move.Add("x", -720f);
                    move.Add("time", 0.5f);
                    move.Add("oncompletetarget", this.gameObject);
                    move.Add("oncomplete", "FinishLeave");
                    move.Add("easetype", iTween.EaseType.easeInOutQuad);
                    iTween.MoveTo(areaClearBonus, move);
                    GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SKILL_WINDOW_OPEN1, false, false, 3);

                    ShowScrollTitle(false, string.Empty, string.Empty);
                    Util.SetLocalZ(this.scrolltitle.transform, this.scrolltitle.transform.localPosition.z + 1000f);

                    worldOpenSeq++;
                }
                break;
            case 219:
                break;
            case 220:
                //UIが消えるので、消した時にWhiteMaskも消えて表示できなくなるため、マスクを戦闘と同じ位置に持ってきて操作可能にする
                instance.maskplane.gameObject.SetActive(true);
                // Fades a black mask plane in by 0.02 per frame, about 50 frames, then hands over
                // to 230.
                instance.maskplane.color = new Color(0, 0, 0, 0);
                worldOpenSeq++;
                break;
            case 221:
                var col = instance.maskplane.color;
                col.a += 0.02f;
                instance.maskplane.color = col ;
                if (col.a >= 1)
                {
                    //2重登録にならないよう直で
                    worldOpenSeq = 230;
                }
                break;
            case 222:
                worldTopClear.StartWorldGacha();
                worldOpenSeq++;
                break;
            case 223:
                //ガチャ演出が終わったらマスクを遠くに移動
                if (worldTopClear.IsWorldGachaPhase() == false)
                {
                    // Once the gacha phase has ended, the mask is pushed back to z -170.
                    var pos = instance.maskplane.gameObject.transform.localPosition;
                    instance.maskplane.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, -170);
                    worldOpenSeq = 230;
                }
                break;
            case 224:
                col = instance.maskplane.color;
                col.a -= 0.02f;
                instance.maskplane.color = col;
                if (col.a <= 0)
                {
                    //2重登録にならないよう直で
                    worldOpenSeq = 230;
                }
                break;
            case 230:
                //ワールドならマスク表示 (表示中は、ない場合も居たので、保険)
                if (isWorldClear)
                {
                    // On a world clear the mask is made fully opaque at z -170. Every route ends
                    // in case 203, which fades the BGM back and then leaves.
                    instance.maskplane.gameObject.SetActive(true);
                    instance.maskplane.color = new Color(0, 0, 0, 1);
                    var pos = instance.maskplane.gameObject.transform.localPosition;
                    instance.maskplane.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, -170);
                }
                worldOpenSeq = 203;
                elap = 0;
                break;
        }
    }

    public void FinishAppear()
    {
        // Called by iTween through its method name, so the name and public access must stay the
        // same.
        worldOpenSeq = 217;
        timeCnt = 0;
    }

    public void FinishLeave()
    {
        //クリアしたエリアの設定
        if (!isWorldClear)
        {
            // Outside a world clear this mirrors the end of case 202: hide the mask, pan to the
            // area, start the tags and begin the clear mask swap with the last and the new area.
            instance.maskplane.gameObject.SetActive(false);


            Vector2 area3Diff = new Vector2(0, 200);
            AnimSetPan(areaCenters[areaClearIndex] + area3Diff, 1.5f);


            StartAreaTag();

            int i = 0;
            for (i = 0; i < userAreaData.Count; i++)
            {
                lastUnlockedArea = i;
                if (i == userAreaData.Count - 1 || userAreaData[i + 1].IsLocked) break;
            }

            int clearIndex = i - 1;
            if (clearIndex < 0) clearIndex = 0;

            sMaskFlow = 1;
            sMaskCurrentArea = i;
            sMaskLastArea = clearIndex;
        }

        worldOpenSeq = 230;
        timeCnt = 0;

        // A world clear in a world of index 4 or more goes through the mask fade in 220 instead of
        // straight to 230.
        if (masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType == DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_WORLD
            && masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) >= 4)
        {
            worldOpenSeq = 220;
        }
    }

    private void nextBtnEvent(int i)
    {
        worldOpenSeq++;
        elap = 0;

        // ワールドページでなければ、エリアタグのフラグや演出の設定をする
        if (!isWorldClear)
        {
            StartAreaTag();
            int ii = 0;
            for (ii = 0; ii < userAreaData.Count; ii++)
            {
                lastUnlockedArea = ii;
                if (ii == userAreaData.Count - 1 || userAreaData[ii + 1].IsLocked) break;
            }

            int clearIndex = ii - 1;
            if (clearIndex < 0) clearIndex = 0;

            sMaskFlow = 1;
            sMaskCurrentArea = ii;
            sMaskLastArea = clearIndex;
        }
    }

    public void AutoMoveToArea(int aid)
    {
        // Tweens from the current scale to stage scale, and OnAnimCompleted then commits the stage
        // state.
        animSetState = StageSelectState.STAGE_MAP;
        AnimSetScale(mapScale, STAGE_SCALE, ANIM_SCALE_TIME);
        MoveToArea(aid, ANIM_MOVE_TIME);
    }

    public void MoveBackAfterSelection()
    {
        // Restores the view MoveToDungeon saved and turns the bounds back on before the tween, so
        // the returned view is clamped.
        boundsCheckEnabled = true;
        animSetState = StageSelectState.STAGE_MAP;
        AnimSetScale(mapScale, mvBackFromDungeonScale, ANIM_DUNG_MOVE_TIME);
        AnimSetPan(mvBackFromDungeon, ANIM_DUNG_MOVE_TIME);
        state = StageSelectState.STAGE_MAP;
        deltaY = deltaX = 0;
        tapFlg = false;
    }

    void SetPositionAndScale(Vector3 pos, float scale)
    {
        // The position is given in map units. Setting mapScale first makes ScaleMap(0) see no
        // change, so it only applies the scale, tilt, clamps and icon sizes without moving the
        // position again.
        mapScale = scale;
        pos *= mapScale;
        pos.z = origMapPos.z;
        exspBg.gameObject.transform.localPosition = pos;
        ScaleMap(0);
    }

    private void AnimSetPan(Vector3 mTo, float tm, float delay = 0)
    {
        mTo.z = origMapPos.z;
        // The current position is turned back into map units, so the tween's start and end use the
        // same units.
        Vector3 mFromTex = exspBg.gameObject.transform.localPosition;
        mFromTex.x /= mapScale;
        mFromTex.y /= mapScale;

        isMoving = true;
        mvFrom = mFromTex;
        mvTo = mTo;
        mvTime = 0;
        mvTimeAmt = tm;
        mvDelay = delay;
    }

    private void AnimSetScale(float sFrom, float sTo, float sTimeAmt = ANIM_SCALE_TIME, float delay = 0)
    {
        isMoving = true;
        sclFrom = sFrom;
        sclTo = sTo;
        sclDelay = delay;
        sclTime = 0;
        sclTimeAmt = sTimeAmt;
        // Jumps to the start scale at once, and the tween then eases from there to sTo.
        ScaleMap(sclFrom - mapScale);
    }

    public void MoveToArea(int aid, float animT = ANIM_MOVE_TIME)
    {
        AreaSetStages(aid);
        animSetState = StageSelectState.STAGE_MAP;
        Vector3 tPos;
        // The area centre is only a fallback; with any stage built, the target is the newest stage
        // bounded to the area.
        tPos = areaCenters[selectedArea];

        if (stagePosL.Count > 0)
        {
            tPos = GetStagePosBounded(stagePosL.Count - 1, GUIScreenStageCommon.areaIndex, STAGE_SCALE);
        }

        tapFlg = false;

        boundsCheckEnabled = false;
        AnimSetPan(tPos, animT);

        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_AREA_ZOOM, false, false, 3);
        if (navInfoIsOpen)
        {
            OpenNavInfo();
        }

        ShowScrollTitle(false, string.Empty, string.Empty);

        if (cloudscript != null){cloudscript.ZoomClouds(true);}
        effects.SetActive(true);
    }

    /// <summary>
    /// Commits the state the tweens were heading for. Stage map turns bounds on and may show the
    /// area info. Dungeon list shows only the chosen stage's label and opens the menu. Area map
    /// shows the world title.
    /// </summary>
    private void OnAnimCompleted()
    {
        isInTransition = false;

        switch (animSetState)
        {
            case StageSelectState.STAGE_MAP:
                state = animSetState;
                boundsCheckEnabled = true;

                if (isStageClearAutoMove)
                {
                    OpenNavInfo();
                    ShowScrollTitle(true, userAreaData[GUIScreenStageCommon.areaIndex].AreaName, "エリア" + userAreaData[GUIScreenStageCommon.areaIndex].Priority);
                }
                break;
            case StageSelectState.DUNGEON_LIST:
                ShowStageLabel(StarCurStage);
                ListStageSelectedMenu();
                break;
            case StageSelectState.AREA_MAP:
                state = animSetState;
                areaBoundsCheckEnabled = false;
                if (!infoFirstOpen)
                {
                    OpenNavInfo();
                }
                ShowScrollTitle(true, userWorldData.WorldName, "ワールド" + masterDataManager.Instance.getWorldIndexFromWorldId(GUIScreenStageCommon.worldId));
                isPinching = false;
                break;
        }
        animSetState = StageSelectState.UNDEFINED;
    }

    /// <summary>
    /// Clamps an area centre so the view stays inside the whole map at the given scale. With MAP_W
    /// 2048 and scale 0.5 the map is 1024 wide, so x must stay between -192 and 192. A centre x of
    /// 500 becomes 250, is clamped to 192, and returns as 384 in map units.
    /// </summary>
    Vector3 GetAreaPosBounded(int aid, float toMapScale)
    {
        float mapPosX_tmp = ((MAP_W * toMapScale) / 2) - 320;
        float mapPosY_tmp = ((MAP_H * toMapScale) / 2) - 480;
        float mapPosX_helper = mapPosX_tmp;
        float mapMoveW_tmp = (MAP_W * toMapScale) - 640;
        float mapPosY_helper = mapPosY_tmp;
        float mapMoveH_tmp = (MAP_H * toMapScale) - 960;
        Vector3 pos = areaCenters[aid];
        Vector3 res = pos * toMapScale;

        if (res.x > mapPosX_helper)
        {
            res.x = mapPosX_helper;
        }
        else if (mapPosX_helper - mapMoveW_tmp > res.x)
        {
            res.x = mapPosX_helper - mapMoveW_tmp;
        }
        if (mapPosY_helper < res.y)
        {
            res.y = mapPosY_helper;
        }
        else if (mapPosY_helper - mapMoveH_tmp > res.y)
        {
            res.y = mapPosY_helper - mapMoveH_tmp;
        }

        pos = res / toMapScale;
        
        return pos;
    }

    Vector3 GetStageCenteredView(int[] stageix)
    {
        Vector3 center = Vector3.zero;
        foreach (int i in stageix)
        {
            center += stagePosL[i];
        }

        return center / stageix.Length;
    }

    float GetStageCenteredScale(int[] stageix, float sclOut = 1.3f)
    {
        float xMin = float.MaxValue, xMax = float.MinValue,
              yMax = float.MinValue, yMin = float.MaxValue;

        foreach (int i in stageix)
        {
            if (xMin > stagePosL[i].x) xMin = stagePosL[i].x;
            if (xMax < stagePosL[i].x) xMax = stagePosL[i].x;
            if (yMax < stagePosL[i].y) yMax = stagePosL[i].y;
            if (yMin > stagePosL[i].y) yMin = stagePosL[i].y;
        }

        float wDiff = xMax - xMin;
        float hDiff = yMax - yMin;

        float wOut = wDiff * sclOut;
        float hOut = hDiff * sclOut;

        float sclrW = 620 / wOut;
        float sclrH = 800 / hOut;

        float sclr = (sclrW < sclrH) ? sclrW : sclrH;

        return sclr;
    }

    /// <summary>
    /// Same clamp as GetAreaPosBounded but against the pan rectangle of the current
    /// GUIScreenStageCommon.areaIndex. With checkBounds false it only sets the z.
    /// </summary>
    Vector3 GetStagePosBounded(int index, int aix, float toMapScale, bool checkBounds = true)
    {
        Vector3 pos = stagePosL[index];

        float mapPosX_tmp = -areaBounds[GUIScreenStageCommon.areaIndex].left * toMapScale - 320;
        float mapMoveW_tmp = (areaBounds[GUIScreenStageCommon.areaIndex].width * toMapScale) - 640;
        float mapPosY_tmp = areaBounds[GUIScreenStageCommon.areaIndex].top * toMapScale - 480;
        float mapMoveH_tmp = (areaBounds[GUIScreenStageCommon.areaIndex].height * toMapScale) - 960;

        Vector3 res = pos * toMapScale;
        if (checkBounds)
        {
            if (res.x > mapPosX_tmp)
            {
                res.x = mapPosX_tmp;
            }
            else if (mapPosX_tmp - mapMoveW_tmp > res.x)
            {
                res.x = mapPosX_tmp - mapMoveW_tmp;
            }
            if (mapPosY_tmp < res.y)
            {
                res.y = mapPosY_tmp;
            }
            else if (mapPosY_tmp - mapMoveH_tmp > res.y)
            {
                res.y = mapPosY_tmp - mapMoveH_tmp;
            }
        }

        pos = res / toMapScale;
        pos.z = origMapPos.z;

        return pos;
    }

    float AdjustYForTilt(float y, float useTilt)
    {
        if (useTilt == 0)
        {
            return y;
        }
        // 0.017453292 is pi/180, the degrees-to-radians factor. At a 30 degree tilt y is
        // multiplied by about 0.866.
        float rt = y * Mathf.Cos(useTilt * 0.017453292f);
        return rt;
    }

    float GetTiltForScale(float scale)
    {
        // Tilt grows linearly from 0 at scale 1 to MaxTilt at STAGE_MIN. With STAGE_MIN 3 and
        // MaxTilt 30, scale 2 gives 15 degrees.
        float res = (1 - ((scale - STAGE_MIN) / (1 - STAGE_MIN))) * MaxTilt;
        return res;
    }

    private void PanMap(float mx, float my, bool isFlick = false)
    {
        // Panning happens only in the two map states and never during a pinch.
        if (state != StageSelectState.STAGE_MAP && state != StageSelectState.AREA_MAP) return;
        if (isPinching) return;

        bool isAreaMode = (state == StageSelectState.AREA_MAP);

        // The area view is bounded by the whole map centred on the origin. The stage view is
        // bounded by the current area's pan rectangle.
        if (isAreaMode)
        {
            mapPosX = ((MAP_W * mapScale) / 2) - 320;
            mapMoveW = (MAP_W * mapScale) - 640;
            mapPosY = ((MAP_H * mapScale) / 2) - 480;
            mapMoveH = (MAP_H * mapScale) - 960;
        }
        else
        {
            mapPosX = -areaBounds[GUIScreenStageCommon.areaIndex].left * mapScale - 320;
            mapMoveW = (areaBounds[GUIScreenStageCommon.areaIndex].width * mapScale) - 640;
            mapPosY = areaBounds[GUIScreenStageCommon.areaIndex].top * mapScale - 480;
            mapMoveH = (areaBounds[GUIScreenStageCommon.areaIndex].height * mapScale) - 960;
        }

        Vector3 v = exspBg.gameObject.transform.localPosition;
        // When the scaled map is smaller than the view in both directions it is pinned to the
        // limit corner instead of moving.
        if (mapMoveW < 0 && mapMoveH < 0 && boundsCheckEnabled)
        {
            v.x = mapPosX;
            v.y = mapPosY;
        }
        else
        {
            v.x += mx;
            v.y += my;
        }

        // Clamps apply during direct drags, flicks, or when either bounds flag is on. In the area
        // view an axis narrower than the view snaps back to the original centre.
        if (boundsCheckEnabled || tapFlg || isFlick || areaBoundsCheckEnabled)
        {
            if (mapPosX < v.x)
            {
                v.x = ((mapMoveW < 0) && isAreaMode) ? origMapPos.x : mapPosX;
            }
            else if (mapPosX - mapMoveW > v.x)
            {
                v.x = ((mapMoveW < 0) && isAreaMode) ? origMapPos.x : mapPosX - mapMoveW;
            }
            if (mapPosY < v.y)
            {
                v.y = ((mapMoveH < 0) && isAreaMode) ? origMapPos.y : mapPosY;
            }
            else if (mapPosY - mapMoveH > v.y)
            {
                v.y = ((mapMoveH < 0) && isAreaMode) ? origMapPos.y : mapPosY - mapMoveH;
            }
        }

        exspBg.gameObject.transform.localPosition = v;
        if (ocean != null)
        {
            ocean.SetPosition(v / mapScale, mapScale);
        }
    }

    /// <summary>
    /// Rotates the map on x by the clamped angle. Children named "area..." and the star are rotated
    /// back so they still face the camera.
    /// </summary>
    private void TiltMap(float angle)
    {
        if (angle < 0)
        {
            angle = 0;
        }

        if (angle > MaxTilt)
        {
            angle = MaxTilt;
        }

        this.mapRot.x = angle;
        exspBg.gameObject.transform.localEulerAngles = mapRot;

        foreach (Transform child in exspBg.transform)
        {
            if (child.name.Contains("area") || child.name == "starAnim")
            {
                child.localEulerAngles = -mapRot;
            }
        }
    }

    /// <summary>
    /// Changes the scale by amt. The position is multiplied by the same ratio so the map point at
    /// the view centre stays in place, and the tilt follows the scale above 1.
    /// </summary>
    private void ScaleMap(float amt, bool autoZoomToArea = false)
    {
        float ori = mapScale;
        mapScale += amt;
        if (boundsCheckEnabled)
        {
            if (mapScale > STAGE_MIN) mapScale = STAGE_MIN;
            if (mapScale < STAGE_MAX) mapScale = STAGE_MAX;
        }

        if (mapScale > 1)
        {
            float res = GetTiltForScale(mapScale);
            TiltMap(res);
        }
        else
        {
            TiltMap(0);
        }

        Vector3 prevPos = exspBg.gameObject.transform.localPosition;

        exspBg.gameObject.transform.localScale = Vector3.one * mapScale;
        // For example, going from 1.5 to 3 with the map at x 100 moves it to x 200.
        exspBg.gameObject.transform.localPosition = new Vector3(prevPos.x * (mapScale / ori), prevPos.y * (mapScale / ori), prevPos.z);

        if (ocean != null)
        {
            ocean.SetPosition(prevPos / mapScale, mapScale);
        }

        if (boundsCheckEnabled)
        {
            PanMap(0, 0);
        }

        // Passes the ratio between the new and old scale, so particle sizes and speeds keep up
        // with the map.
        ScaleEffects(mapScale / ori);

        if (stageColList != null)
        {
            // Above scale 2.3 the icons shrink in local space so their size on screen stays the
            // same. At mapScale 3 the factor is 0.767, which gives an icon scale of 0.345. Below
            // 2.3 the icons keep their current scale.
            float localCorrection = 2.3f / mapScale;
            if (localCorrection < 1.0f)
            {
                foreach (GUICollider col in stageColList)
                {
                    col.gameObject.transform.localScale = new Vector3(iconScale * localCorrection, iconScale * localCorrection, iconScale);
                }

                starAnim.gameObject.transform.localScale = new Vector3(iconScale * localCorrection, iconScale * localCorrection, iconScale);
            }
        }
    }

    public int CheckAreaMask(Ray castThis)
    {
        RaycastHit res;

        // The hit must be the area mask. The UV at the hit point picks a texel of the mask
        // texture. Only exactly pure red, blue or green map to areas 0, 1 and 2; any other colour
        // gives -1.
        if (Physics.Raycast(castThis, out res))
        {
            if (res.collider.gameObject != exspBgMask.gameObject)
            {
                Debug.Log("not the mask " + res.collider.gameObject.name);
                return -1;
            }
            Texture2D tex = (Texture2D)exspBgMask.gameObject.renderer.material.mainTexture;
            Vector2 texCoord = res.textureCoord;
            texCoord = new Vector2(texCoord.x * tex.width, texCoord.y * tex.height);
            Color col = tex.GetPixel((int)texCoord.x, (int)texCoord.y);

            if (col.r == 1 && col.g == 0 && col.b == 0)
            {
                return 0;
            }
            if (col.r == 0 && col.g == 1 && col.b == 0)
            {
                return 2;
            }
            if (col.r == 0 && col.g == 0 && col.b == 1)
            {
                return 1;
            }
        }
        return -1;
    }

    private void AreaSetStages(int aid)
    {
        // With -1 the current area stays selected. Otherwise the area is also written to the
        // shared index and GameManager.
        if (aid != -1)
        {
            selectedArea = aid;
            GUIScreenStageCommon.areaIndex = aid;
            GameManager.instance.SelectAreaIndex = aid;
        }

        // Rebuilds the stage icons and extra stage for the area, then hides all outlines and lock
        // masks, since those belong to the area overview only.
        SetAreaStars();
        SetExtraStars();

        foreach (var item in goAreaBounds)
        {
            item.SetActive(false);
        }
        foreach (var item in goAreaMask)
        {
            item.SetActive(false);
        }
    }

    private void RefreshEffects()
    {
        if (effects != null)
        {
            foreach (Transform tchild in effects.transform)
            {
                ParticleEmitter ps = tchild.gameObject.GetComponent<ParticleEmitter>();
                if (ps != null)
                {
                    ps.ClearParticles();
                }
            }
        }

        if (bgeffects != null)
        {
            foreach (Transform tchild in bgeffects.transform)
            {
                ParticleEmitter ps = tchild.gameObject.GetComponent<ParticleEmitter>();
                if (ps != null)
                {
                    ps.ClearParticles();
                }
            }
        }
    }

    private void ScaleEffects(float amt)
    {
        // A ratio of zero would flatten every emitter, so it is skipped.
        if (amt == 0)
        {
            return;
        }
        if (effects != null)
        {
            foreach (Transform tchild in effects.transform)
            {
                ParticleEmitter ps = tchild.gameObject.GetComponent<ParticleEmitter>();
                if (ps != null)
                {
                    ps.minSize *= amt;
                    ps.maxSize *= amt;
                    ps.maxEnergy *= amt;
                    ps.minEnergy *= amt;
                    ps.rndVelocity *= amt;
                    ps.localVelocity *= amt;
                }
                else if (tchild.gameObject.name.Contains("birds"))
                {
                    // Bird objects are scaled by 1/mapScale so they keep the same size on screen
                    // whatever the map scale.
                    tchild.localScale = Vector3.one / mapScale;
                }
            }
        }

        if (bgeffects != null)
        {
            foreach (Transform tchild in bgeffects.transform)
            {
                ParticleEmitter ps = tchild.gameObject.GetComponent<ParticleEmitter>();
                if (ps != null)
                {
                    ps.minSize *= amt;
                    ps.maxSize *= amt;
                    ps.maxEnergy *= amt;
                    ps.minEnergy *= amt;
                    ps.rndVelocity *= amt;
                    ps.localVelocity *= amt;
                }
            }
        }
    }

    private void AnimateClearMask()
    {
        // Called every frame from Update. Without a big mask on this map, the masks are never
        // swapped.
        if (goBigMask == null)
        {
            return;
        }

        exSprite ex = goBigMask.GetComponent<exSprite>();
        Color col = ex.color;

        // Alpha moves 0.03 per frame, so each fade takes about 34 frames.
        float cDiff = 0.03f;

        if (sMaskFlow == 0)
        {
            col.a = 0;
        }
        else if (sMaskFlow == 1)
        {
            // On entering phase 1 the last area's clear mask is shown and the current one hidden,
            // and the big mask fades in over them.
            if (sMaskFlow != sMaskFlow_Prev)
            {
                // flag reset ...
                col.a = 0;
                if (goClearMask[sMaskLastArea] != null)
                {
                    goClearMask[sMaskLastArea].SetActive(true);
                }

                if (goClearMask[sMaskCurrentArea] != null)
                {
                    goClearMask[sMaskCurrentArea].SetActive(false);
                }
            }
            col.a += cDiff;
            col.a = Mathf.Min(col.a, 1f);
            sMaskFlow_Prev = sMaskFlow;

            if (col.a >= 1)
            {
                sMaskFlow = 2;
            }
        }
        else if (sMaskFlow == 2)
        {
            // Once the big mask is fully opaque the masks are swapped and it fades out, so the
            // swap is never seen.
            if (sMaskFlow != sMaskFlow_Prev)
            {
                // flag reset ...
                col.a = 1;
                if (goClearMask[sMaskLastArea] != null)
                {
                    goClearMask[sMaskLastArea].SetActive(false);
                }
                if (goClearMask[sMaskCurrentArea] != null)
                {
                    goClearMask[sMaskCurrentArea].SetActive(true);
                }
                Debug.Log("LAST : " + sMaskLastArea + ", CURRENT : " + sMaskCurrentArea);
            }
            col.a -= cDiff;
            col.a = Mathf.Max(col.a, 0f);
            sMaskFlow_Prev = sMaskFlow;

            if (col.a <= 0)
            {
                sMaskFlow = 0;
            }
        }

        ex.color = col;
    }

    private void SetAreaAnimations()
    {
        // Every outline is activated. Locked areas within the data also get their lock mask and
        // have the outline renderer turned off, so only unlocked areas show.
        for (int i = 0; i < numArea; ++i)
        {
            goAreaBounds[i].SetActive(true);
            if (userAreaData.Count <= i) continue;

            if (userAreaData[i].IsLocked)
            {
                goAreaMask[i].SetActive(true);
                goAreaBounds[i].renderer.enabled = false;
            }
        }
    }

    private void StartAreaTag()
    {
        // 100 is above the threshold of 8, so the next UpdateAreaTag call reveals a tag at once.
        AreaTagCt = 100;
        isAreaTagStart = true;
    }

    private void UpdateAreaTag(bool isOn = true)
    {
        bool _isGuerrilla = false;

        if (isAreaTagStart)
        {
            // The lists are created once and never cleared here. Once every area has a tag in
            // them, further calls add nothing.
            if (goAreaTagList == null && csAreaTagList == null)
            {
                goAreaTagList = new List<GameObject>();
                csAreaTagList = new List<GUIPartsAreaTag>();
            }

            // After the first reveal the counter starts at 0, so the next tag appears on every
            // tenth call.
            if (AreaTagCt++ > 8)
            {
                AreaTagCt = 0;
                if (goAreaTagList.Count == csAreaTagList.Count)
                {
                    int currentNum = goAreaTagList.Count;

                    if (goAreaTagList.Count < userAreaData.Count && currentNum < areaTagsGO.Length)
                    {
                        areaTagsGO[currentNum].SetActive(isOn);

                        if (areaTagsGO[currentNum] != null)
                        {
                            goAreaTagList.Add(areaTagsGO[currentNum]);

                            GUIPartsAreaTag csAreaTag = areaTagsGO[currentNum].GetComponent<GUIPartsAreaTag>();
                            if (csAreaTag != null)
                            {
                                csAreaTag.ScaleBase = (1 / AREA_SCALE);
                                csAreaTag.Init();
                                // The area currently being opened keeps its tag locked until case
                                // 102 unlocks it.
                                csAreaTag.forceLocked = (areaClearIndex == currentNum && !isWorldClear);
                                csAreaTag.UAData = userAreaData[currentNum];
                                csAreaTag.EDInfo = null;
                                // The guerrilla dungeon's area gets its info.
                                if (_guerrillaData != null && userAreaData[currentNum].AreaId == _guerrillaData.WorldAreaId) {
                                    csAreaTag.EDInfo = _guerrillaData;
                                    _isGuerrilla = true;
                                }
                                csAreaTagList.Add(csAreaTag);
                            }

                            // Reparented to the area centre, with no rotation and at z -120 in
                            // front of the map.
                            areaTagsGO[currentNum].transform.parent = goAreaCenters[currentNum].transform;
                            areaTagsGO[currentNum].transform.localPosition = new Vector3(0, 0, -120);
                            areaTagsGO[currentNum].transform.localEulerAngles = new Vector3(0, 0, 0);
                        }
                    }
                }
            }
        }
    }

    public static void QuestEndTutorialEnded()
    {
        // Resumes the sequence parked at -1 with the fade-in step.
        instance.worldOpenSeq = 3;
    }

    IEnumerator SetStage()
    {
        // Builds the map for the current world. The steps depend on one another: the map
        // parameters must be read before the area objects, and exspBg must have its texture before
        // the mask is fitted to it.
        GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_MYPAGE);

        // Section ROOT : ワールドタイトル表示
        {
            goWorldLabel = (GameObject)Instantiate(WorldTitle);
            ssWorldLabel = goWorldLabel.GetComponent<SsSprite>();

            // マテリアルを参照しなおして更新する
            Material[] mats = goWorldLabel.renderer.sharedMaterials;
            // Title materials whose names match get the current world's title texture set at their
            // slot.
            for (int i = 0; i < mats.Length; i++)
            {
                if (mats[i] != null)
                {
                    if (mats[i].name.Contains("world01_01_Mat_NonColorMixAlpha") || mats[i].name.Contains("world01_01_Mat_AddColorMixAlpha"))
                    {
                        GUIScreenStageCommon.SetResourceTextureAt(i, goWorldLabel, "WorldMap/title/world" + GUIScreenStageCommon.WorldIdStr + "_01");
                    }
                }
            }
            goWorldLabel.SetActive(false);
        }

        //Section NEW : ワールド海マスク表示
        do
        {
            // 海のマスクを変更する
            Texture octex = (Texture)Resources.Load("WorldMap/ocean/ocean_mask" + GUIScreenStageCommon.WorldIdStr);
            if (octex != null)
            {
                OceanMaskMat.mainTexture = octex;
            }

        } while (false);

        #region ********* Section OLD : ワールドマップ作成
        // Section OLD : ワールドマップ作成
        Debug.Log("WorldID : " + GUIScreenStageCommon.WorldIdStr);
        // The map prefab comes from Resources or, when asset bundles are in use, from an async
        // bundle load that this coroutine waits for.
        if (!APIAgent.Instance.IsUseAssetBundle)
        {
            MapInfo = (GameObject)Instantiate(Resources.Load("WorldMap/objects/MAP_INFO_00" + GUIScreenStageCommon.WorldIdStr));
        }
        else
        {
            yield return StartCoroutine(AssetManager.St_LoadGameObjectAsync("WorldMap/objects/MAP_INFO_00" + GUIScreenStageCommon.WorldIdStr, "MAP_INFO_00" + GUIScreenStageCommon.WorldIdStr, (UnityEngine.Object obj) =>
            {
                Debug.Log("set from bundle");
                MapInfo = (GameObject)Instantiate(obj);
            }));
        }
        MapInfo.transform.parent = base.transform;

        GUIMapParam mparam = MapInfo.GetComponent<GUIMapParam>();

        AREA_SCALE = mparam.AREA_SCALE;
        STAGE_SCALE = mparam.STAGE_SCALE;
        STAGE_MIN = mparam.STAGE_MIN;
        STAGE_MAX = mparam.STAGE_MAX;
        AREA_CLEAR_SCALE = mparam.AREA_CLEAR_SCALE;

        // oceanScaleRate is AREA_SCALE divided by the map width in units of 2048, at least 1. A
        // 4096 wide map at AREA_SCALE 0.5 gives 0.25, which makes the ocean scale 15 / 0.25 = 60.
        // World index 4 uses a fixed 0.75.
        float area_w = mparam.MAP_W;
        area_w /= 2048f;
        oceanScaleRate = AREA_SCALE / Mathf.Max(1, area_w);

        int w_id = masterDataManager.Instance.getWorldIndexFromWorldId(GUIScreenStageCommon.worldId);
        if (w_id == 4) //ワールドが４なら
        {
            oceanScaleRate = 0.75f;
        }
        //  海の座標を調整している、オーシャンそのものの位置変更はオーシャンに
        if (w_id == 4)
        {
            OceanQuad.transform.localPosition = new Vector3(0, 0, 0);
            OceanQuad.transform.localScale = new Vector3(100, 100, 100);
        }

        vClearAddVector[0] = mparam.vADD_VECTOR[0] + Vector3.up * GUIMain.VerticalSpaceSize;
        vClearAddVector[1] = mparam.vADD_VECTOR[1] + Vector3.up * GUIMain.VerticalSpaceSize;
        vClearAddVector[2] = mparam.vADD_VECTOR[2] + Vector3.up * GUIMain.VerticalSpaceSize;

        effects = MapInfo.transform.Find("effects").gameObject;
        effects.SetActive(false);
        bgeffects = MapInfo.transform.Find("bgeffects").gameObject;

        exspBgMask = MapInfo.transform.Find("bg_mask").gameObject.GetComponent<exSprite>();
        exspBgMask.transform.parent = exspBg.gameObject.transform;
        Transform oceanTF = exspBg.transform.Find("Ocean");
        if(null != oceanTF)
            oceanTF.transform.localScale = (15f / oceanScaleRate) * Vector3.one;

        // Every world has three areas, which matches the three pure colours CheckAreaMask knows.
        numArea = 3; // エリア数固定

        areaTagsGO = new GameObject[numArea];
        for (int i = 0; i < numArea; i++)
        {
            // Tags and their children go on exspBg's layer so the map camera draws them.
            areaTagsGO[i] = GUIManager.LoadCommonGUI( "World/PartsAreaTag", gameObject);
            areaTagsGO[i].SetActive(false);
            areaTagsGO[i].layer = exspBg.gameObject.layer;

            foreach(Transform childtf in areaTagsGO[i].transform)
            {
                childtf.gameObject.layer = exspBg.gameObject.layer;
            }
        }

        areaCenters = new Vector2[numArea]; // エリア数分の枠数になるので「numArea」でこそないが、とりあえず初期化して問題ない（null参照にはならない）
        areaBounds = new Rect[numArea];
        goAreaBounds = new GameObject[numArea * 2];
        goAreaCenters = new GameObject[numArea];
        goAreaMask = new GameObject[numArea];
        for (int i = 0; i < numArea; i++)
        {
            // Names are 1-based with four digits, for example "BOUND_0001". CENTER_ uses three
            // digits.
            Transform bTF = MapInfo.transform.Find("BOUND_" + (i + 1).ToString("D4"));
            if (bTF != null)
            {
                goAreaBounds[i] = bTF.gameObject;
                goAreaBounds[i].transform.parent = exspBg.gameObject.transform;
                Util.SetLocalZ(goAreaBounds[i].transform, -3f);
                goAreaBounds[i].SetActive(false);
                goAreaBounds[i].layer = exspBg.gameObject.layer;

                // The copy at z -102 plays the glow burst.
                goAreaBounds[i + numArea] = GameObject.Instantiate(goAreaBounds[i]) as GameObject;
                goAreaBounds[i + numArea].transform.parent = exspBg.gameObject.transform;
                Util.SetLocalZ(goAreaBounds[i + numArea].transform, -102f);
                goAreaBounds[i + numArea].SetActive(false);
                goAreaBounds[i + numArea].layer = exspBg.gameObject.layer;
            }

            Transform mTF = MapInfo.transform.Find("MASK_" + (i + 1).ToString("D4"));
            if (mTF != null)
            {
                goAreaMask[i] = mTF.gameObject;
                goAreaMask[i].layer = exspBg.gameObject.layer;
                goAreaMask[i].transform.parent = exspBg.gameObject.transform;
                Util.SetLocalZ(goAreaMask[i].transform, -120f);
                goAreaMask[i].SetActive(false);
            }

            Transform bcTF = MapInfo.transform.Find("CENTER_" + (i + 1).ToString("D3"));
            if (bcTF != null)
            {
                // The centre is stored negated so that it works as the map offset that centres the
                // area.
                areaCenters[i] = new Vector3(-bcTF.localPosition.x, -bcTF.localPosition.y);
                goAreaCenters[i] = bcTF.gameObject;
                goAreaCenters[i].transform.parent = bTF;
                Util.SetLocalZ(goAreaCenters[i].transform, -1f);
                goAreaCenters[i].layer = exspBg.gameObject.layer;
            }
            Transform pTF = MapInfo.transform.Find("PAN_" + (i + 1).ToString("D4"));
            if (pTF != null)
            {
                exSprite spr = pTF.GetComponent<exSprite>();
                float enlarge = 1;

                float moveDown = 50f;
                // Builds the pan rectangle with y flipped and the bottom stretched 50 units. A
                // PAN_ at (100, -200) of size 400 by 300 gives left -100, top 400, width 400,
                // height 350.
                areaBounds[i] = new Rect(pTF.localPosition.x - spr.width * enlarge / 2, -pTF.localPosition.y + spr.height * enlarge / 2 + moveDown, spr.width * enlarge, spr.height * enlarge + moveDown);

                pTF.gameObject.renderer.enabled = false;
            }

            Transform pCM = MapInfo.transform.Find("CLEARMASK_" + (i + 1).ToString("D4"));
            if (pCM != null)
            {
                goClearMask[i] = pCM.gameObject;
                goClearMask[i].transform.parent = exspBg.gameObject.transform;
                Util.SetLocalZ(goClearMask[i].transform, -200f);
                goClearMask[i].SetActive(false);
                goClearMask[i].layer = exspBg.gameObject.layer;

            }
        }

        // BIG_MASK stays active; AnimateClearMask keeps it transparent until a swap.
        Transform pBB = MapInfo.transform.Find("BIG_MASK");
        if (pBB != null)
        {
            goBigMask = pBB.gameObject;
            goBigMask.transform.parent = exspBg.gameObject.transform;
            Util.SetLocalZ(goBigMask.transform, -200f);
            goBigMask.SetActive(true);
            goBigMask.layer = exspBg.gameObject.layer;
        }

        effects.transform.parent = exspBg.gameObject.transform;
        effects.transform.localPosition = Vector3.forward * -3;
        bgeffects.transform.parent = exspBg.gameObject.transform;
        bgeffects.transform.localPosition = Vector3.forward * -3;

        stageColList = new List<GUIStageCollider>();

        GameObject map_tex = MapInfo.transform.Find("map_tex").gameObject;
        exspBg.SetTextureObject(map_tex);
        exspBg.width = map_tex.transform.localScale.x;
        exspBg.height = map_tex.transform.localScale.y;

        MAP_H = mparam.MAP_H;
        MAP_W = mparam.MAP_W;

        // The mask material is copied before its texture is set, so the shared material is not
        // changed.
        Texture2D mask = AssetManager.LoadTexture("WorldMap/maps/MASK_00" + GUIScreenStageCommon.WorldIdStr, 1, 1, TextureFormat.ARGB32, false, true) as Texture2D;
        Material maskmat = new Material(exspBgMask.gameObject.renderer.sharedMaterial);
        maskmat.mainTexture = mask;
        exspBgMask.gameObject.renderer.material = maskmat;
        // Fits the mask to the map's size: a wide mask takes the map width and a tall one the map
        // height, keeping its aspect.
        float maskAsp = (exspBgMask.width / exspBgMask.height);
        if (maskAsp > 1)
        {
            exspBgMask.width = exspBg.width;
            exspBgMask.height = exspBg.width / maskAsp;
        }
        else
        {
            exspBgMask.width = (exspBg.height * maskAsp);
            exspBgMask.height = exspBg.height;
        }
        exspBgMask.color = new Color(1, 1, 1, 0);

        // The map starts shifted left by half its width minus 320.
        exspBg.gameObject.transform.localPosition = new Vector3(MAP_W / 2f - 320f, 0, exspBg.gameObject.transform.localPosition.z);
        #endregion
        // origMapPos is zero except for z, which fixes the depth every pan keeps.
        origMapPos = Vector3.zero;
        origMapPos.z = exspBg.gameObject.transform.localPosition.z;
    }

    private void CleanAreaStars()
    {
        // Destroys the built stage icons and clears stagePosL, which keeps the two lists empty and
        // in step.
        if (stageColList != null)
        {
            foreach (GUIStageCollider col in stageColList)
            {
                Destroy(col.gameObject);
            }
            stageColList.Clear();
        }
        if (stagePosL != null)
        {
            stagePosL.Clear();
        }
    }

    private void SetAreaStars()
    {
        // The first call loads the star and the two icon templates. Later calls only reactivate
        // them, since they are deactivated after use.
        if (goStarBase == null)
        {
            GameObject temp = GUIManager.LoadCommonGUI( "Stage/StarAnim", gameObject);
            temp.name = "starAnim";
            starAnim = temp.GetComponent<GUIEffectStarStage>();
            goStarBase = GUIManager.LoadCommonGUI( "Stage/StarBase", gameObject);
            goStarBaseBoss = GUIManager.LoadCommonGUI( "Stage/StarBaseBoss", gameObject);
        }
        else // 履歴から戻ってきて、アクティブが解除されているため、アクティブにしなおす
        {
            goStarBase.SetActive(true);
            goStarBaseBoss.SetActive(true);
            starAnim.gameObject.SetActive(true);
        }

        CleanAreaStars();

        int st_num = 0;

        bool isBoss = false;
        exspStageTagList = new List<exSprite>();
        numStageTagList = new List<int>();
        if (exspStageTagList != null)
        {
            exspStageTagList.Clear();
        }

        if (numStageTagList != null)
        {
            numStageTagList.Clear();
        }

        // Only unlocked stages get an icon. st_num counts every stage, so STAGE_ names use the
        // position in the full list, and only the last stage of the list uses the boss template.
        foreach (UserStageData d in userAreaData[GUIScreenStageCommon.areaIndex].StageDataList)
        {
            st_num++;
            isBoss = false;
            //ステージ作成
            if (!d.IsLocked)
            {
                GameObject go = null;
                if (st_num == userAreaData[GUIScreenStageCommon.areaIndex].StageDataList.Count)
                {
                    go = GameObject.Instantiate(goStarBaseBoss) as GameObject;
                    isBoss = true;
                }
                else
                {
                    go = GameObject.Instantiate(goStarBase) as GameObject;
                }
                go.name = "area" + d.StageId;

                Transform param_tf = MapInfo.transform.Find("STAGE_" + (GUIScreenStageCommon.areaIndex + 1).ToString("D4") + "_" + st_num.ToString("D4"));
                // A stage with no STAGE_ object on the map is dropped, so indexes in stageColList
                // need not match positions in StageDataList.
                if (param_tf == null)
                {
                    Destroy(go);
                    continue;
                }

                Transform bg_tf = go.transform.Find("bg");

                if (d.IsNew)
                {
                    bg_tf.gameObject.renderer.enabled = false;
                }
                else if (d.IsClear)
                {
                    go.transform.Find("new").gameObject.SetActive(false);
                }
                else
                {
                    go.transform.Find("new").gameObject.SetActive(false);
                }

                go.transform.parent = exspBg.gameObject.transform;
                go.transform.localPosition = new Vector3(param_tf.localPosition.x, param_tf.localPosition.y, -3f);
                go.transform.localScale = new Vector3(iconScale, iconScale, iconScale);
                GUIStageCollider csStatgeColli = go.GetComponent<GUIStageCollider>();
                csStatgeColli.stageId = d.StageId;
                stageColList.Add(csStatgeColli);

                csStatgeColli.isBossStage = isBoss;

                exSpriteFont label = go.transform.FindChild("label").GetComponent<exSpriteFont>();
                if (label != null)
                {
                    label.text = d.StageName;
                    label.gameObject.SetActive(false);
                }

                exSprite emergency_label = go.transform.Find("emergency_label").GetComponent<exSprite>();
                GUIStageCollider emstagecol = emergency_label.GetComponent<GUIStageCollider>();
                emstagecol.stageId = d.StageId;
                if (emergency_label != null)
                {
                    emergency_label.gameObject.SetActive(false);
                    if (_guerrillaData != null && d.StageId == _guerrillaData.WorldStageId)
                    {
                        emergency_label.gameObject.SetActive(true);
                    }
                    exspStageTagList.Add(emergency_label);
                    numStageTagList.Add(d.StageId);
                }

                GUIStageParam stageparam = param_tf.GetComponent<GUIStageParam>();
                if (stageparam != null && bg_tf != null)
                {
                    bg_tf.localScale = Vector3.one * stageparam.bg_size;
                    go.transform.Find("new").localScale = Vector3.one * stageparam.bg_size;
                }

                // Stored negated as the map offset that centres the stage, at the same index as
                // its entry in stageColList.
                stagePosL.Add(-(go.transform.localPosition));

                //ステージを解放済みかどうか

                if (d.IsClear) continue;
                if (d.IsLocked == true)
                {
                    if (bg_tf != null)
                    {
                        exSprite exspBG = bg_tf.GetComponent<exSprite>();
                        if (exspBG != null)
                        {
                            exspBG.color = new Color(0.2f, 0.2f, 0.2f, 1);
                        }
                        csStatgeColli.activeCollider = false;
                    }

                    label.gameObject.SetActive(false);
                }
            }
        }

        // ベースはclone専用とする。
        goStarBase.SetActive(false);
        goStarBaseBoss.SetActive(false);
        starAnim.transform.parent = exspBg.transform;
        starAnim.transform.localScale = Vector3.one * iconScale;

        // The star sits on the newest stage only in the last unlocked area; in other areas it is
        // parked at y 2048.
        if (stageColList.Count > 0 && lastUnlockedArea == GUIScreenStageCommon.areaIndex)
        {
            SetStarAtStagePosition(stageColList.Count - 1);

            stageColList[StarCurStage].transform.FindChild("label").gameObject.SetActive(true);
        }
        else
        {
            starAnim.transform.localPosition = Vector3.up * 2048;
        }
        Util.SetLocalZ(starAnim.transform, -5f);
    }

    private void SetExtraStars() {
        CleanExtraStar();

        // Each area has one extra stage slot, EXTRA_ with the area number and 0001.
        int count = 1;

        for ( int num = 0; num < count; num++)
        {

            Transform param_tf = MapInfo.transform.Find("EXTRA_" + (GUIScreenStageCommon.areaIndex + 1).ToString("D4") + "_" + (num + 1).ToString("D4"));
            if (param_tf == null)
            {
                Debug.Log("No TF");
            }
            else
            {
                // ここで何のリソースをロードするかのパラメーターを取得する
                GUIExtraStageParam param = param_tf.GetComponent<GUIExtraStageParam>();
                // The param on the map object names which GUI asset to load for the extra stage.
                GameObject go = GUIManager.LoadCommonGUI(param._CommonGUIPath, gameObject);

                GUIExtraStageCollider col = go.GetComponent<GUIExtraStageCollider>();
                if (col == null)
                {
                    Debug.Log("col Empty");
                    GameObject.Destroy(go);
                    continue;
                }

                // ジェネリックリストに登録
                _extraStageList.Add(col);
                col.Param = param;
                go.name = "area_extra_" + (num + 1).ToString("D4");
                go.transform.parent = exspBg.gameObject.transform;
                go.transform.localPosition = new Vector3(param_tf.localPosition.x, param_tf.localPosition.y, -3f);
                go.transform.localScale = new Vector3(iconScale, iconScale, iconScale);
                bool release = col.IsReleased();

                // While the tower event is pending the extra stage stays hidden whatever its
                // release state.
                if (DoScript)
                {
                    release = false;
                }
                go.SetActive(release);
                col.SetPlaySEFlg(DoScript);
            }
        }
    }

    private void CleanExtraStar()
    {
        // Destroys every extra stage built earlier so rebuilding an area does not leave copies.
        for (int j = 0; j < _extraStageList.Count; j++)
        {
            GameObject.Destroy(_extraStageList[j].gameObject);
            _extraStageList[j] = null;
        }
        _extraStageList.Clear();
    }

    private void SetStarAtStagePosition(int st_index)
    {
        // Also saves the icon position that ResetStarPosition restores later.
        StarCurStage = st_index;
        StarCurArea = GUIScreenStageCommon.areaIndex;
        starAnim.transform.localPosition = stageColList[StarCurStage].transform.localPosition;
        saveStagePos = stageColList[StarCurStage].transform.localPosition;
    }

    public GameObject GetCurrentFriendButton()
    {
        if (instance.viewDic.ContainsKey("Party"))
        {
            GUIViewStageParty svp = instance.viewDic["Party"].GetComponent<GUIViewStageParty>();
            return svp.GetCurrentFriendButton();
        }

        return null;
    }

    public static void partyChosen(int partyid)
    {
        // Stores the chosen party, then starts the dungeon request through GotoDungeon.
        GUIScreenStageCommon.lastPartyId = partyid;

        GotoDungeon();
    }

    public override void MoveToDungeon()
    {
        // Finds lastStageId in the current area. It saves the return view with a scale of at least
        // STAGE_MAX, then tweens toward the stage with tilt after a 0.4 second delay (0.01 with
        // speedStart). The icon's collider is turned off and the mask darkened. If the stage is
        // not found, the menu opens directly.
        animSetState = StageSelectState.DUNGEON_LIST;
        boundsCheckEnabled = false;
        tapFlg = false;
        for (int i = 0; i < userAreaData[GUIScreenStageCommon.areaIndex].StageDataList.Count; i++)
        {
            if (userAreaData[GUIScreenStageCommon.areaIndex].StageDataList[i].StageId == GUIScreenStageCommon.lastStageId)
            {
                mvBackFromDungeon = exspBg.gameObject.transform.localPosition;
                mvBackFromDungeon.x /= mapScale;
                mvBackFromDungeon.y /= mapScale;
                mvBackFromDungeonScale = mapScale;
                if (mvBackFromDungeonScale < STAGE_MAX)
                {
                    mvBackFromDungeonScale = STAGE_MAX;
                }
                animToTIlt = true;
                //  カメラ移動の調整
                Vector3 stagePos = stagePosL[i];
                Vector3 toPos = stagePos;
                float stageDelay = speedStart ? 0.01f : 0.4f;
                float panTime = speedStart ? 0.01f : ANIM_DUNG_MOVE_TIME;
                AnimSetPan(toPos, panTime, stageDelay);
                AnimSetScale(mapScale, STAGE_SCALE, panTime, stageDelay);
                if (!GUIScreenStageCommon.isTutorial)
                {
                    MoveStarToStage(i, stageDelay);
                }
                stageColList[i].activeCollider = false;
                MaskTo(DARK_MASK, true);
                StarCurStage = i;
                StarCurArea = GUIScreenStageCommon.areaIndex;

                return;
            }
        }
        ListStageSelectedMenu();
    }

    // ↓入力可能状態でスタート。
    public static void ListStageSelected(int sid, bool isBack = false)
    {
        // A drag of more than 30 pixels is not treated as a stage tap.
        if (instance.totalMouseDrag > 30) return;

        // From the map it flies to the stage. With isBack, used when returning from the party
        // view, it reopens the dungeon menu directly.
        if (instance.state == StageSelectState.STAGE_MAP || isBack)
        {
            GUIScreenStageCommon.lastStageId = sid;
            GUIViewStageDungeon2 svd = instance.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
            svd.userStageData = instance.userAreaData[GUIScreenStageCommon.areaIndex].getStageData(sid);
            svd.isBack = isBack;

            instance.ShowScrollTitle(false, string.Empty, string.Empty);

            if (!isBack)
            {
                instance.MoveToDungeon();
                instance.OpenNavInfo(true);
                if (instance.worldClearButton != null)
                {
                    instance.worldClearButton.ShowIndicator(false);
                }
            }
            else
            {
                instance.ListStageSelectedMenu();
            }
            isInTransition = true;
        }
    }

    #region SCREEN NAVIGATION FUNCTIONS
    public void FadeToEarth()
    {
        // Fades to black and sets a one second countdown, after which Update cleans up and goes
        // back.
        MaskTo(1.0f, true);
        screenCloseTime = 1.0f;
    }

    public override void ResetStarPosition()
    {
        // Undoes MoveStarToFront: the icon goes back to its saved place and depths. A boss stage
        // gets its label back from the star, and the star returns just in front of the icon.
        if (StarCurStage != -1)
        {
            stageColList[StarCurStage].transform.localPosition = saveStagePos;
            if (!stageColList[StarCurStage].isBossStage)
            {
                Util.SetLocalZ(stageColList[StarCurStage].transform.Find("label").transform, -903f);
                Util.SetLocalZ(stageColList[StarCurStage].transform.Find("bg").transform, -900f);
                Util.SetLocalZ(stageColList[StarCurStage].transform.Find("new").transform, -905f);
                Util.SetLocalZ(stageColList[StarCurStage].transform.Find("emergency_label").transform, -902f);
            }
            else
            {
                Transform label = starAnim.transform.Find("label");
                if (label != null)
                {
                    Vector3 pos = label.localPosition;
                    label.parent = stageColList[StarCurStage].transform;
                    label.localPosition = pos;
                    Util.SetLocalZ(label, -903f);
                }
            }

            Vector3 stPos = stageColList[StarCurStage].transform.localPosition;
            stPos.z -= 5;
            starAnim.gameObject.transform.localPosition = stPos;
            Util.SetLocalZ(starAnim.transform.Find("anime"), -1000f);
        }
    }

    public void MoveStarToFront()
    {
        if (StarCurStage != -1)
        {
            // Brings the star 3 units in front of the dark mask in world z so it stays visible
            // over it.
            Vector3 v = starAnim.transform.position;
            v.z = darkmask.transform.position.z - 3;
            starAnim.transform.position = v;
            Util.SetLocalZ(starAnim.transform.Find("anime"), -4f);

            saveStagePos = stageColList[StarCurStage].transform.localPosition;
            // Normal stages have their icon moved onto the star with near depths. A boss stage
            // instead moves its label onto the star.
            if (!stageColList[StarCurStage].isBossStage)
            {
                stageColList[StarCurStage].transform.localPosition = starAnim.transform.localPosition;
                Util.SetLocalZ(stageColList[StarCurStage].transform.Find("label").transform, -1f);
                Util.SetLocalZ(stageColList[StarCurStage].transform.Find("bg").transform, -1f);
                Util.SetLocalZ(stageColList[StarCurStage].transform.Find("new").transform, -2f);
                Util.SetLocalZ(stageColList[StarCurStage].transform.Find("emergency_label").transform, 10f);
            }
            else
            {
                Transform label = stageColList[StarCurStage].transform.Find("label");
                if (label != null)
                {
                    Vector3 pos = label.localPosition;
                    label.parent = starAnim.transform;
                    label.localPosition = pos;
                    Util.SetLocalZ(label, -1f);
                }
            }
        }
    }

    private void ShowStageLabel(int stix)
    {
        for (int i = 0; i < stageColList.Count; i++)
        {
            GameObject label = stageColList[i].transform.Find("label").gameObject;
            if (i == stix)
            {
                label.SetActive(true);
            }
            else
            {
                label.SetActive(false);
            }
        }
    }

    #region EVENT FUNCTIONS

    public void ButtonWorldClear()
    {
        // Only shown while no tutorial, transition or scene exit is running.
        if (!GUIScreenStageCommon.isTutorial && !GUIScreenStageCommon.isInTransition && !isSceneFinished)
        {
            ShowWorldClearPopup();
        }
    }
    #endregion
    #endregion

    // ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** 
    // ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** 
    // ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** ** 


    public static void TutorialConnectDungeon(DungeonFellowListItem fdat)
    {
        // Copies the chosen helper into the shared friend fields. A null helper keeps the previous
        // values.
        if (fdat != null)
        {
            GUIScreenStageCommon.lastFriendId = fdat.UserId;
            GUIScreenStageCommon.lastFriendIdIsFriend = (fdat.FriendFlg == 1);
            GUIScreenStageCommon.lastFriendName = fdat.UserName;
            GUIScreenStageCommon.lastFriendMessage = fdat.Description;
            GUIScreenStageCommon.lastFriendLogin = fdat.LoginTime;
            GUIScreenStageCommon.lastFriendLevel = fdat.UserLevel;
            GUIScreenStageCommon.lastFriendPoint = fdat.FriendPoint;
        }

        GUIScreenStageCommon.SetDungeonParam();

        APIAccessParameter param = new APIAccessParameter();
        param.m_nWorldDungeonIdForStart = GUIScreenStageCommon.lastDungeonID;
        param.m_nWorldDeckNoForStart = 1;
        param.m_nWorldFellowUserIdForStart = GUIScreenStageCommon.lastFriendId;
        // Deck 1 is used. The result comes back through the methods named tutConnectSuccess or
        // tutConnectError, so those names must stay the same.
        APIAgent.Instance.Access(APIAccessId.WORLD_DUNGEON_START, instance, "tutConnectSuccess", "tutConnectError", param /*タップなので、同時押し防止出ないで良い */);

        // The tutorial jumps ahead at once, without waiting for the request to finish.
        instance.gameObject.GetComponent<GUITutorialStageSelect>().JumpToSeq(GUITutorialStageSelect.STAGE_TUT_SEQ.GO_BATTLE2);
    }
    public void tutConnectSuccess()
    {
        if (FriendConfirmDialog.instance != null) { FriendConfirmDialog.instance.ForceClosePanel(); }

        instance.gameObject.GetComponent<GUITutorialStageSelect>().JumpToSeq(GUITutorialStageSelect.STAGE_TUT_SEQ.TUTORIAL_END);
    }
    public void tutConnectError()
    {
        this.gameObject.GetComponent<GUITutorialStageSelect>().JumpToSeq(GUITutorialStageSelect.STAGE_TUT_SEQ.GO_BATTLE);
    }
    public static void GotoDungeon()
    {
        // The tutorial skips the request and calls stageConnectSuccess after 0.5 seconds.
        if (GUIScreenStageCommon.isTutorial)
        {
            instance.StartCoroutine(instance.tutorialStartStage());
            return;
        }

        // isSceneFinished lets only one request start. stageConnectError clears it for a retry.
        if (!instance.isSceneFinished)
        {
            instance.isSceneFinished = true;
            GUIScreenStageCommon.SetDungeonParam();
            GBResume.Save(GameManager._GAME_MODE._GAME_MODE_NORMAL);

            APIAccessParameter param = new APIAccessParameter();
            param.m_nWorldDungeonIdForStart = GUIScreenStageCommon.lastDungeonID;
            // The request counts decks from 1, so party index 0 becomes deck 1.
            param.m_nWorldDeckNoForStart = GUIScreenStageCommon.lastPartyId + 1;
            param.m_nWorldFellowUserIdForStart = GUIScreenStageCommon.lastFriendId;

            //ゲリラ用に仕様変更
            if (GUIScreenStageCommon.lastGuerrillaDungeonID == -1) {
                APIAgent.Instance.Access(APIAccessId.WORLD_DUNGEON_START,
                                         instance,
                                         "stageConnectSuccess",
                                         "stageConnectError",
                                         param /*タップなので、同時押し防止出ないで良い */);
            }
            else {
                param.m_nGuerrilaDungeonId = GUIScreenStageCommon.lastGuerrillaDungeonID;
                APIAgent.Instance.Access(APIAccessId.WORLD_GUERRILLA_DUNGEON_START, 
                                         instance,
                                         "stageConnectSuccess",
                                         "stageConnectError",
                                         param /*タップなので、同時押し防止出ないで良い */);
            }
        }
    }

    public IEnumerator tutorialStartStage()
    {
        yield return new WaitForSeconds(0.5f);
        stageConnectSuccess();
    }

    void stageConnectSuccess()
    {
        // Shows a blocking dialog while the battle assets download. FinishDownload closes it.
        GUIMain.ShowCommonDialog(null, "FakeDialog");

        Debug.Log("***********************************");

        WorldDungeonMasterData dData = null;

        // A guerrilla dungeon's master data is found through its stage id.
        if (GUIScreenStageCommon.lastGuerrillaDungeonID == -1) {
            dData = masterDataManager.Instance.getWorldDungeonMasterData(GUIScreenStageCommon.lastDungeonID);
        }
        else {
            GuerrillaDungeonInfo _gd_info = masterDataManager.Instance.worldQuestData.GetGuerrillaDungeonInfo(GUIScreenStageCommon.lastGuerrillaDungeonID);
            dData = masterDataManager.Instance.getWorldDungeonMasterDataByStageId(_gd_info.WorldStageId);
        }

        //バトル背景/ベース/空
        List<string> bundles = new List<string>();
        //バトル背景
        bundles.Add(string.Format("BattleMapData/BackGround/2D_bg_{0:0000}.unity3d", dData.Background));
        //ベース
        bundles.Add(string.Format("BattleMapData/3DPrefab/BattleMap_{0:0000}.unity3d", dData.FieldBase));
        //空
        bundles.Add(string.Format("BattleMapData/Sky/2D_sora_{0:0000}.unity3d", dData.Sky));
        // FinishDownload is called by name when the downloads are done.
        masterDataManager.Instance.AssetBundleDownloadForSeparete(bundles, gameObject, "FinishDownload");


    }

    void FinishDownload()
    {
        if (FakeDialog.s_Instance != null)
        {
            FakeDialog.s_Instance.ClosePanel(true);
        }

        // The tutorial data switches the game mode to the tutorial battle.
        GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_NORMAL;
        if (masterDataManager.Instance.tutorialData.IsTutorial)
        {
            GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_TUTORIAL2;
        }

        if (this.gameObject.GetComponent<GUITutorialStageSelect>() != null)
        {
            this.gameObject.GetComponent<GUITutorialStageSelect>().CleanTutorial();
        }

        // Cleans up the screen before loading the battle scene.
        CleanUp();
        GUIMain.LoadScene("GameBattle2");
    }

    public void TutorialFriendSelectedDone()
    {
        if (GUIScreenStageCommon.isTutorial)
        {
            if (viewDic.ContainsKey("Party"))
            {
                GUIViewStageParty svp = viewDic["Party"].GetComponent<GUIViewStageParty>();
                svp.SetParty(0);
            }
        }
    }

    void stageConnectError()
    {
        // Shows the party view again at x 0 and clears the flags set for the start, so the player
        // can try again.
        if (viewDic.ContainsKey("Party"))
        {
            GUIViewStageParty svp = viewDic["Party"].GetComponent<GUIViewStageParty>();
            svp.ShowParty();
            Util.SetLocalX(viewDic["Party"].transform, 0);
        }

        isSceneFinished = false;
        GUIScreenStageCommon.UnPrepareGotoDungeon();
    }

    public void MoveToAreaSelect()
    {
        // Zooms back out to the area overview. Stage icons and the extra stage are removed, the
        // outlines and area mask come back, and the clouds return.
        AnimSetPan(GetAreaPosBounded(GUIScreenStageCommon.areaIndex, AREA_SCALE), ANIM_OUT_MOVE_TIME);
        AnimSetScale(mapScale, AREA_SCALE, ANIM_SCALE_TIME);
        exspBgMask.gameObject.SetActive(true);
        areaBoundsCheckEnabled = false;
        tapFlg = false;
        boundsCheckEnabled = false;
        animSetState = StageSelectState.AREA_MAP;
        isPinching = false;
        starAnim.gameObject.SetActive(false);
        CleanAreaStars();
        CleanExtraStar();
        SetAreaAnimations();
        isInTransition = true;

        if (navInfoIsOpen)
        {
            OpenNavInfo();
        }

        if (cloudscript != null)
        {
            cloudscript.gameObject.SetActive(true);
            cloudscript.Show(true);
            cloudscript.ZoomClouds(false);
        }
        effects.SetActive(false);

        ShowScrollTitle(false, string.Empty, string.Empty);
    }

    public GameObject GetCurrentStage()
    {
        // The last icon belongs to the newest unlocked stage of the area.
        if (stageColList != null && stageColList.Count > 0)
        {
            return stageColList[stageColList.Count - 1].gameObject;
        }

        return null;
    }

    public void ShowGameHeader(bool show, bool anime = true)
    {
        if (show)
        {
            // The locator is only shown again after a hide, so repeated show calls do not replay
            // its animation.
            if (!gameHeaderShown)
            {
                GUIFaceIndicator.instance.ShowLocator(anime);
                gameHeaderShown = true;
            }
        }
        else
        {
            GUIFaceIndicator.instance.HideLocator(anime);
            gameHeaderShown = false;
        }
    }

    #region OVER RIDES

    public override bool CanBackButton()
    {
        // The back button is blocked while any tutorial or event component is attached.
        if (base.CanBackButton())
        {
            if (GUIScreenStageCommon.isTutorial)
            {
                return false;
            }
            if (this.gameObject.GetComponent<GUITutorialQuestEnd>() != null)
            {
                return false;
            }
            if (this.gameObject.GetComponent<GUITutorialLeaderSet>() != null)
            {
                return false;
            }
            if (this.gameObject.GetComponent<GUITutorialLeaderSetNoArk>() != null)
            {
                return false;
            }
            if (this.gameObject.GetComponent<GUITutorialStageSelectEvent>() != null)
            {
                return false;
            }
            return true;
        }

        return false;
    }

    public override void ReturnButton()
    {
        // Ignored during tutorials, transitions, scene exits and before setup ends.
        if (GUIScreenStageCommon.isTutorial || GUIScreenStageCommon.isInTransition || isSceneFinished || !isAsyncInit)
        {
            return;
        }

        Debug.Log("ReturnButton - state : " + state);

        switch (state)
        {

            case StageSelectState.AREA_MAP:
                {
                    // デフォルトはワールドに戻る
                    if (masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType != DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_WORLD)
                    {
                        isSceneFinished = true;
                        GUIScreenStageCommon.isInTransition = true;
                        GUIMain.ConnectReqScreenWorldSelect();
                    }
                    else
                    {
                        ShowGameHeader(false, true);
                        GUIFace.HideLocator(true);
                        ShowButtons(false);

                        rewardIndicator.ShowIndicator(false);
                        if (worldClearButton != null)
                        {
                            worldClearButton.ShowIndicator(false);
                        }

                        screenCloseTime = 2.0f;
                        isSceneFinished = true;
                        areaBoundsCheckEnabled = false;
                        boundsCheckEnabled = false;
                        tapFlg = false;
                        deltaX = deltaY = 0;

                        if (masterDataManager.Instance.getWorldIndexFromWorldId(GameManager.instance.SelectWorldId) < 4)
                        {
                            clouds.SetActive(true);
                            cloudscript.Reverse();
                            cloudscript.ReverseTime = screenCloseTime;

                            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_WORLD_OUT, false, false, 3);
                        }
                        else if (masterDataManager.Instance.worldQuestData.dungeonResultData.ClearType != DungeonResultData._QUEST_CLEAR_TYPE._QUEST_CLEAR_TYPE_WORLD)
                        {
                            clouds.SetActive(true);
                            cloudscript.Reverse();
                            cloudscript.ReverseTime = screenCloseTime;

                            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_WORLD_OUT, false, false, 3);
                        }

                        AnimSetScale(mapScale, mapScale - 0.1f, ANIM_SCALE_TIME);
                        animSetState = StageSelectState.WORLD;

                        NavAnimIndex = -2;
                        OpenNavInfo(true);
                        ScrollTitleYStart = 1200f;
                        ShowScrollTitle(false, string.Empty, string.Empty);
                        isInTransition = true;
                    }
                    state = StageSelectState.WORLD;
                }
                break;
            case StageSelectState.STAGE_MAP:
                // From a stage the view zooms out to the area overview.
                MoveToAreaSelect();
                break;
            case StageSelectState.DUNGEON_LIST:
                // Closes the dungeon view, clears the selected stage, resets star depths and lifts
                // the mask.
                viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>().HideDungeon();
                GUIScreenStageCommon.lastStageId = -1;
                AreaStarResetZ();
                MaskTo(0.0f);
                animSetState = StageSelectState.STAGE_MAP;
                StarCurStage = -1;

                if (worldClearButton != null)
                {
                    worldClearButton.ShowIndicator(true);
                }
                isInTransition = true;
                break;
            case StageSelectState.PARTY:
                // Returns from party to the dungeon list with isBack, which reopens the menu
                // without flying the map.
                viewDic["Party"].GetComponent<GUIViewStageParty>().HideParty();
                if (GUIScreenStageCommon.lastStageId != -1)
                {
                    ListStageSelected(GUIScreenStageCommon.lastStageId, true);
                }
                state = StageSelectState.DUNGEON_LIST;
                isInTransition = true;

                if (navInfoIsOpen)
                {
                    OpenNavInfo();
                }
                break;
            default:
                break;
        }
    }
    #endregion


    #region チュートリアル専用関数
    /// <summary>
    /// チュートリアルアクタのイベン再生
    /// </summary>
    /// <param name="bundle_path">アセットバンドルぱす</param>
    /// <param name="script_name">スクリプトぱす</param>
    public void CallEvent(string bundle_path, string script_name, System.Action finish_event = null)
    {
        // Attaches the event player. With no callback given, the face UI is hidden now and
        // restored through ShowFaceScript at the end. A given callback replaces that, and the UI
        // and isScriptExec are then left as they are.
        GUIMain.CreateTutorialObject();
        GUITutorialStageSelectEvent tut = base.gameObject.AddComponent<GUITutorialStageSelectEvent>();
        tut.AssetBundlePath = bundle_path;
        tut.ScriptName = script_name;
        if (finish_event == null)
        {
            HideFaceScript();
            tut.OnFinished = ShowFaceScript;
        }
        else
        {
            tut.OnFinished = finish_event;
        }
    }

    /// <summary>
    /// フェイス画面の裏表示を消す
    /// </summary>
    void HideFaceScript()
    {
        // Hides the header, face, buttons and titles behind a nearly clear mask, and sets
        // isScriptExec so touch input is ignored while the script plays.
        MaskTo(0.001f, true);
        ShowGameHeader(false, true);
        GUIFace.HideLocator(true);
        ShowButtons(false);
        rewardIndicator.ShowIndicator(false);
        if (worldClearButton != null)
        {
            worldClearButton.ShowIndicator(false);
        }

        OpenNavInfo(true);
        ShowScrollTitle(false, string.Empty, string.Empty);
        isInTransition = true;
        isScriptExec = true;
    }

    /// <summary>
    /// フェイス画面の裏表示を再再表示
    /// </summary>
    void ShowFaceScript()
    {
        // Restores the UI hidden by HideFaceScript and starts the area tags again. When arriving
        // from the world map the world title replaces the area title.
        isInTransition = false;
        ShowGameHeader(true, true);
        GUIFace.ShowLocator(false);
        GUIFace.instance.ShowFaceAnimation();
        ShowButtons(true);
        rewardIndicator.ShowIndicator(true);
        if (worldClearButton != null)
        {
            worldClearButton.ShowIndicator(true);
        }
        if (GUIScreenStageCommon.isFromWorld)
        {
            SetNavBar();
        }
        ShowScrollTitle(true, userAreaData[GUIScreenStageCommon.areaIndex].AreaName, "エリア" + userAreaData[GUIScreenStageCommon.areaIndex].Priority);
        StartAreaTag();
        if (GUIScreenStageCommon.isFromWorld)
        {
            ShowScrollTitle(true, userWorldData.WorldName, "ワールド" + masterDataManager.Instance.getWorldIndexFromWorldId(GUIScreenStageCommon.worldId));
        }
        MaskTo(0.0f);

        isScriptExec = false;
    }
    #endregion


    private void UpdateGuerrillaTag()
    {
        // Runs only after the area tags have started appearing.
        if (goAreaTagList == null || csAreaTagList == null || areaTagsGO.Length == 0 || !isAreaTagStart)
            return;

        // Each area tag gets the guerrilla info when its area holds the guerrilla dungeon and
        // loses it otherwise.
        for (int i = 0; i < areaTagsGO.Length; i++) {
            GUIPartsAreaTag csAreaTag = areaTagsGO[i].GetComponent<GUIPartsAreaTag>();

            if (csAreaTag != null && csAreaTag.UAData != null) {
                csAreaTag.EDInfo = null;
                if (_guerrillaData != null && userAreaData[i].AreaId == _guerrillaData.WorldAreaId) {
                    csAreaTag.EDInfo = _guerrillaData;
                }
            }
        }

        // With a guerrilla dungeon in this area, only the emergency label of that stage is shown.
        // With none, every label is hidden.
        if (_guerrillaData != null) {
            if (exspStageTagList != null && exspStageTagList.Count > 0) {
                foreach (var d in userAreaData[GUIScreenStageCommon.areaIndex].StageDataList) {
                    if (d.StageId == _guerrillaData.WorldStageId) {
                        for (int i = 0; i < exspStageTagList.Count; i++) {
                            int j = numStageTagList[i];
                            if (exspStageTagList[i] != null) {
                                exspStageTagList[i].gameObject.SetActive(false);
                                if (j == d.StageId)
                                {
                                    exspStageTagList[i].gameObject.SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        } else if (exspStageTagList != null && exspStageTagList.Count > 0) {
            foreach (exSprite ss in exspStageTagList) {
                if (ss != null) {
                    ss.gameObject.SetActive(false);
                }
            }
        }
    }

    IEnumerator LoopUpdateGuerrillaTag()
    {
        // Waits the timing set by UpdateGuerrillaData, then checks again. Each check stops this
        // loop and starts a new one timed to the next change, so only one loop runs.
        while (true) {
            yield return new WaitForSeconds(GuerrillaTimeUpdateTiming);
            UpdateGuerrillaData(GUIScreenStageCommon.worldId);
            UpdateGuerrillaTag();
        }
    }

    private void UpdateGuerrillaData(int worldId_e)
    {
        int i = 0;

        int open_time  = 0;
        int close_time = 0;

        // Clears the current guerrilla info and stops any running poll before searching again.
        _guerrillaData = null;

        StopCoroutine("LoopUpdateGuerrillaTag");

        if (  masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo != null 
	        && masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo.Length > 0) {

	        foreach (var itr in masterDataManager.Instance.worldQuestData.guerrillaDungeonInfo) {
                if (itr == null)
                    continue;

                if (itr.WorldId != worldId_e)
                    continue;

                // Skips entries of other worlds and entries marked as not arrived.
                if (itr.HasArrive == HAS_ARRIVE.NO)
                    continue;

                int limitcount = itr.LimitCount;
                int clearcount = itr.ClearCount;
		        // A limit of 0 means unlimited clears; otherwise the entry counts only while its
		        // clears are below the limit.
		        if (limitcount == 0 || limitcount > 0 && clearcount < limitcount) {
                    // Remaining times are the stored values minus the whole seconds since GetTime,
                    // based on Time.time.
                    open_time = itr.OpenRemainingTime - (int)(Time.time - itr.GetTime);
                    close_time =itr.CloseRemainingTime - (int)(Time.time - itr.GetTime);
			
                    // An open dungeon becomes the current guerrilla data and is checked again one
                    // second before it closes, with a floor of 0.5 seconds. Open at -10 and close
                    // at 120 gives a check after 119 seconds.
                    if (open_time <= 0 && close_time > 0) {
				        _guerrillaData = itr;
				        GuerrillaTimeUpdateTiming = close_time - 1.0f;
				        if (GuerrillaTimeUpdateTiming <= 1.0f)
					        GuerrillaTimeUpdateTiming = 0.5f;
						
                        StartCoroutine("LoopUpdateGuerrillaTag");
				        break;
			        }
			        else if (close_time > 0) {
                        GuerrillaTimeUpdateTiming = open_time - 1.0f;
				        if (GuerrillaTimeUpdateTiming <= 1.0f)
					        GuerrillaTimeUpdateTiming = 0.5f;

                        StartCoroutine("LoopUpdateGuerrillaTag");
                        break;
			        }
                }
                i++;
	        }
        }
    }
}
