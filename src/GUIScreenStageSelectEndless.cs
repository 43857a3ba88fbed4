/*
 * Drives the endless-dungeon select screen through a small state machine. Awake registers one
 * state object per phase, ShowGUI starts the Init phase, and each Update asks the current state
 * for the next phase number, switching only when it differs. Touches, the back action and named
 * events from API and download callbacks all go to whichever state is current. The static
 * isDialogOpen flag blocks input while a dialog, web view or request is pending. A typical run
 * goes Init, Anime, Tutorial, then MainMenu or DungeonList; picking a dungeon leads to CheckBattle
 * and the battle scene, while backing out of MainMenu plays EndAnime and requests the world select
 * screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Serves as the shared context for every state object. Serialized scene references are exposed
/// through read-only properties. CloudObject, WorldNameObject, DungeonID and StageID are writable
/// so states can pass results on; for example, DungeonList sets the IDs that CheckBattle later
/// reads.
/// </summary>
public class GUIScreenStageSelectEndless : GUIScreenStageCommon
{
    /// <summary>
    /// Each value is the policy number a state registers under and returns from OnUpdate. Num,
    /// which is 8, sets the list capacity in Awake, and -1 is what CurrentPolicy reports when no
    /// state is running.
    /// </summary>
    public enum State
    {
        Invalid = -1,
        Init,
        Anime,
        Tutorial,
        MainMenu,
        DungeonList,
        EndAnime,
        CheckBattle,
        RewardCheck,
        Num,
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is non-null only while this screen exists.
    /// </summary>
    public static GUIScreenStageSelectEndless instance;

    private StateMachine _StateMachine;

    /// <summary>
    /// Created by the Init state each time it is entered; Anime, CheckBattle and EndAnime read its
    /// CloudBreakIn component.
    /// </summary>
    private GameObject _CloudObject;
    public GameObject CloudObject
    {
        set { _CloudObject = value; }
        get { return _CloudObject; }
    }

    /// <summary>
    /// Created by Init's InitWorldName coroutine and kept inactive until the Anime state's title
    /// timer runs out.
    /// </summary>
    private GameObject _WorldNameObject;
    public GameObject WorldNameObject
    {
        set { _WorldNameObject = value; }
        get { return _WorldNameObject; }
    }

    [SerializeField]
    private GUIEventFaceIndicator _Face = null;

    [SerializeField]
    private iTweenScreenObject _Party = null;

    [SerializeField]
    private iTweenScreenObject _Ranking = null;

    [SerializeField]
    private iTweenScreenObject _BackButton = null;

    /// <summary>
    /// Duration for the party, ranking and back-button tweens and the mask fades. _ChargeAnimeTime
    /// below times the "InCave" camera path in Anime and CheckBattle instead.
    /// </summary>
    [SerializeField]
    private float _AnimeTime = 0.5f;

    [SerializeField]
    private float _ChargeAnimeTime = 2.0f;

    [SerializeField]
    private iTweenCameraObject _TweenCamera = null;

    /// <summary>
    /// Camera path played by Anime when arriving from the world map and by EndAnime, which passes
    /// true as the third TweenAnimation argument where Anime passes false.
    /// </summary>
    [SerializeField]
    private string _PathName = string.Empty;

    [SerializeField]
    private Transform _LookTarget = null;

    [SerializeField]
    private float _TweenCameraTime = 1.0f;

    [SerializeField]
    private GameObject _MiddleMask = null;

    [SerializeField]
    private GameObject _WhiteMask = null;

    [SerializeField]
    exSpriteFont _RankingText = null;

    [SerializeField]
    exSpriteFont _FloorText = null;

    [SerializeField]
    private RendererEnableObject _Oceans;

    /// <summary>
    /// Selected dungeon and stage. Both stay -1 until a dungeon row is tapped in DungeonList, and
    /// CheckBattle reads them for the asset download and the start request.
    /// </summary>
    int _DungeonID = -1;
    int _StageID = -1;

    [SerializeField]
    GameObject _BlackMask = null;

    public GUIEventFaceIndicator Face { get { return _Face; } }
    public iTweenScreenObject Party { get { return _Party; } }
    public iTweenScreenObject Ranking { get { return _Ranking; } }
    public iTweenScreenObject BackButton { get { return _BackButton; } }
    public float AnimeTime { get { return _AnimeTime; } }
    public float ChargeAnimeTime { get { return _ChargeAnimeTime; } }

    public iTweenCameraObject TweenCamera { get { return _TweenCamera; } }

    public string PathName { get { return _PathName; } }
    public Transform LookTarget { get { return _LookTarget; } }
    public float TweenCameraTime { get { return _TweenCameraTime; } }
    public GameObject MiddleMask { get { return _MiddleMask; } }
    public exSpriteFont RankingText { get { return _RankingText; } }
    public exSpriteFont FloorText { get { return _FloorText; } }
    public int DungeonID { get { return _DungeonID; } set { _DungeonID = value; } }
    public int StageID { get { return _StageID; } set { _StageID = value; } }
    public RendererEnableObject Oceans { get { return _Oceans; } }

    protected override void Awake()
    {
        // The static handles are set before the states are built, and the GUI camera's far clip
        // plane is recorded before any state runs.
        commonInst = this;

        instance = this;
        oldClipValue = GameObject.Find("GUI").camera.farClipPlane;
        isDialogOpen = false;

        // The machine is sized for State.Num entries and seven states are registered below; since
        // Find looks states up by policy, registration order does not matter. Building the states
        // here runs their constructors now, so the Initialize state's BGM starts and the MainMenu
        // and DungeonList views are loaded during Awake.
        _StateMachine = new StateMachine();
        if (_StateMachine != null)
        {
            _StateMachine.Initialize((int)State.Num);
            if (_StateMachine != null)
            {
                _StateMachine.RegistState(new EndlessDungeonState_Tutorial(this, (int)State.Tutorial));
                _StateMachine.RegistState(new EndlessDungeonState_Initialize(this, (int)State.Init));
                _StateMachine.RegistState(new EndlessDungeonState_Animation(this, (int)State.Anime));
                _StateMachine.RegistState(new EndlessDungeonState_MainMenu(this, (int)State.MainMenu));
                _StateMachine.RegistState(new EndlessDungeonState_DungeonList(this, (int)State.DungeonList));
                _StateMachine.RegistState(new EndlessDungeonState_EndAnime(this, (int)State.EndAnime));
                _StateMachine.RegistState(new EndlessDungeonState_CheckBattle(this, (int)State.CheckBattle));
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Final exits the running state and lets every registered state drop its references before
        // the machine and the static handle are released.
        if (_StateMachine != null)
        {
            _StateMachine.Final();
        }
        _StateMachine = null;

        instance = null;
    }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Nulling the field after Destroy makes a second call do nothing; the Initialize state calls
    /// this on its first update.
    /// </summary>
    public void DestroyBlackMask()
    {
        if (_BlackMask != null)
        {
            Destroy(_BlackMask);
            _BlackMask = null;
        }
    }

    /// <summary>
    /// The base update runs first, then the machine makes at most one transition per frame.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        if (_StateMachine != null)
        {
            _StateMachine.Update();
        }
    }

    /// <summary>
    /// While the dialog flag is set, touches stop here, so states receive input only when no dialog
    /// or request is pending.
    /// </summary>
    public void OnTouch(GUICollider collider)
    {
        if (isDialogOpen) return;

        if (_StateMachine != null)
        {
            _StateMachine.OnTouch(collider);
        }
    }

    /// <summary>
    /// The back action becomes a touch on a collider named "BackButton", so MainMenu and
    /// DungeonList handle it through the same entry as the on-screen button.
    /// </summary>
    public void ReturnButton()
    {
        if (isDialogOpen) return;

        if (_StateMachine != null)
        {
            _StateMachine.OnTouch("BackButton");
        }
    }

    /// <summary>
    /// StartState succeeds only when no state is running, so calling ShowGUI again while a phase is
    /// active does not restart the flow at Init.
    /// </summary>
    public override void ShowGUI()
    {
        base.ShowGUI();

        GUIFace.HideLocator();
        GUIFaceIndicator.instance.HideLocator();

        if (_StateMachine != null)
        {
            _StateMachine.StartState((int)State.Init);
        }
    }

    public void DestroyWhiteMask()
    {
        if (_WhiteMask != null)
        {
            Destroy(_WhiteMask);
            _WhiteMask = null;
        }
    }

    /// <summary>
    /// The flag is set before the event so that touches and the back button stay blocked through
    /// the CheckBattle download and start request; the ReturnMenu branch in CheckBattle clears it
    /// again. Among the registered states, only DungeonList reacts to this event.
    /// </summary>
    public override void BattleStart()
    {
        Debug.Log("GUIScreenStageSelectEndless : BattleStart Called ");
        isDialogOpen = true;

        if (_StateMachine != null)
        {
            _StateMachine.SendEvent("BattleStart");
        }
    }

    /// <summary>
    /// Called by name as the success callback of the start request made in CheckBattle.ApiAccess,
    /// which then loads the battle scene.
    /// </summary>
    protected void EndlessBattleStart()
    {
        if (_StateMachine != null)
        {
            _StateMachine.SendEvent("EndlessBattleStart");
        }
    }

    /// <summary>
    /// Called by name as the failure callback of that same request; CheckBattle then restores the
    /// menu UI and goes back to DungeonList.
    /// </summary>
    protected void ReturnMenu()
    {
        if (_StateMachine != null)
        {
            _StateMachine.SendEvent("ReturnMenu");
        }
    }

    /// <summary>
    /// Called by name when CheckBattle's asset bundle download finishes, and moves that state on to
    /// its start request.
    /// </summary>
    void FinishDownload()
    {
        if (_StateMachine != null)
        {
            _StateMachine.SendEvent("ApiAccess");
        }
    }

    /// <summary>
    /// With isFromWorld cleared, the checks in Init, Anime and Tutorial take their non-world branch
    /// until something sets the flag again. CheckBattle calls this just before loading the battle
    /// scene.
    /// </summary>
    protected override void CleanUp()
    {
        base.CleanUp();

        isFromWorld = false;
        GUIManager.HideGUI("UIStageSelectEndless");
    }

    /// <summary>
    /// isDialogOpen stays set from the request until the failure callback runs or the ranking
    /// dialog closes, so no touches reach the states in between.
    /// </summary>
    public void RankingApiAccess()
    {
        isDialogOpen = true;
        APIAgent.Instance.Access(APIAccessId.WORLD_GET_ENDLESS_RANKING_LIST, this, "CallBackRankingSuccess", "CallBackFaild", null, false);
    }

    /// <summary>
    /// Follows the same flow as RankingApiAccess, using the history request and the history success
    /// callback.
    /// </summary>
    public void LogApiAccess()
    {
        isDialogOpen = true;
        APIAgent.Instance.Access(APIAccessId.WORLD_GET_ENDLESS_HISTORY_LIST, this, "CallBackHistorySuccess", "CallBackFaild", null, false);
    }

    void CallBackFaild()
    {
        isDialogOpen = false;
    }

    void CallBackHistorySuccess()
    {
        // The view name set on the shared EndlessDialog is the only difference from the ranking
        // callback, and it is set before the dialog is shown. Closing the dialog releases the
        // input block.
        EndlessDialog.viewName = "Stage/Dungeon/Endless/Dialog/History/View";
        GUIMain.ShowCommonDialog((num) =>
        {
            isDialogOpen = false;
        }, "EndlessDialog");
    }

    void CallBackRankingSuccess()
    {
        EndlessDialog.viewName = "Stage/Dungeon/Endless/Dialog/Ranking/View";
        GUIMain.ShowCommonDialog((num) =>
        {
            isDialogOpen = false;
        }, "EndlessDialog");
    }

    public override bool CanBackButton()
    {
        //カットイン中などは強制不許可
        if (isDialogOpen) return false;

        //個別操作による状態チェック
        int state = -1;
        // Only MainMenu and DungeonList allow back. With no running state the policy stays -1, so
        // back is refused.
        if (this._StateMachine != null) state = this._StateMachine.CurrentPolicy();
        if (
            state != (int)State.MainMenu &&
            state != (int)State.DungeonList
            )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// This overload manages isDialogOpen itself. The overload that takes an action leaves the flag
    /// alone and lets the caller decide what closing does, as the Tutorial state does.
    /// </summary>
    public void WebViewShow()
    {
        isDialogOpen = true;
        OpenWeb(APIAgent.Instance.GetUrlForEndlessDungeonHowToPlay(), "遊び方", (num) =>
        {
            isDialogOpen = false;
        });
    }

    public void WebViewShow(System.Action<int> action)
    {
        OpenWeb(APIAgent.Instance.GetUrlForEndlessDungeonHowToPlay(), "遊び方", action);
    }

    /// <summary>
    /// The static CMDWebWindow settings are written before ShowCommonDialog opens the window, so
    /// each call replaces whatever an earlier web view left.
    /// </summary>
    void OpenWeb(string url, string title, System.Action<int> action)
    {
        CMDWebWindow.SetAlertText(string.Empty);
        CMDWebWindow.SetButtonFonts("閉じる", string.Empty, "CANCEL", string.Empty);

        CMDWebWindow.title = title;
        CMDWebWindow.url = url;

        GUIMain.ShowCommonDialog(action, "CMDWebWindow");
    }

    /// <summary>
    /// Matches the Tutorial state's SetScriptData but attaches no finish handler. The static path
    /// and script name are set before AddComponent so they are in place when the component is
    /// added.
    /// </summary>
    void CallEvent(string script)
    {
        GUIMain.CreateTutorialObject();

        GUITutorialEvent.AssetBundlePath = "EndlessDungeon/EndlessDScript";
        GUITutorialEvent.ScriptName = script;

        GUITutorialEvent comp = gameObject.AddComponent<GUITutorialEvent>();
    }

    /// <summary>
    /// Base for every phase. The private parameterless constructor forces a policy number, and the
    /// default OnUpdate returns that same number, which the machine treats as staying in this
    /// state.
    /// </summary>
    public class IStateBase
    {
        private IStateBase() { }
        public IStateBase(GUIScreenStageSelectEndless parent, int policy) { this._StatePolicy = policy; }
        ~IStateBase() { }

        public virtual void Final() { }

        public virtual void OnEnter() { }
        public virtual int OnUpdate() { return this._StatePolicy; }
        public virtual void OnExit() { }

        public virtual void OnTouch(string colider_name, GUICollider collider = null) { }

        public virtual void SendEvent(string EventName) { }

        public int _StatePolicy = -1;
    }

    /// <summary>
    /// Holds the registered states in a list plus one current state, and uses the value OnUpdate
    /// returns to drive transitions. If a state returns a policy that no registered state has, the
    /// machine is left with no current state; Update, OnTouch and SendEvent then do nothing until
    /// StartState is called again.
    /// </summary>
    protected class StateMachine
    {
        public StateMachine() { }

        public bool isActive { get { return _CurrentState == null ? false : true; } }

        // 初期化
        public void Initialize(int Capacity)
        {
            _StateMachine = new List<IStateBase>(Capacity);
        }

        public int CurrentPolicy()
        {
            if (_CurrentState != null)
            {
                return _CurrentState._StatePolicy;
            }

            return -1;
        }

        /// <summary>
        /// The running state gets OnExit before every state gets Final, and then the list is
        /// dropped. After that, RegistState returns false and Find returns null.
        /// </summary>
        public void Final()
        {
            if (_CurrentState != null)
            {
                _CurrentState.OnExit();
            }

            _CurrentState = null;

            if ((object)_StateMachine != null)
            {
                foreach (var machine in _StateMachine)
                {
                    machine.Final();
                }

                _StateMachine = new List<IStateBase>(_StateMachine.Capacity);
                _StateMachine.Clear();
                _StateMachine = null;
            }
        }

        // ステート登録
        public bool RegistState(IStateBase state)
        {
            // Registration is refused when the list is missing, the state is null, the capacity
            // from Initialize is used up, or another state already has the policy; a duplicate is
            // rejected rather than replacing the first. With capacity 8, an eighth state still
            // fits and a ninth is refused.
            if ((object)_StateMachine == null) return false;

            if (state == null) { return false; }
            if (_StateMachine.Count >= _StateMachine.Capacity) { return false; }
            if (Find(state._StatePolicy) != null) { return false; }

            _StateMachine.Add(state);

            return true;
        }

        public bool StartState(int policy)
        {
            // StartState refuses while a state is running and does not exit it, so within this
            // class ChangeState is the path for moving between running states.
            if (_CurrentState != null) { return false; }

            var state = Find(policy);
            if (state == null) { return false; }

            _CurrentState = state;
            _CurrentState.OnEnter();

            return true;
        }

        public void Update()
        {
            if (_CurrentState == null) { return; }

            // For example, MainMenu returns 3 while it waits and 4 once its view animation ends
            // after Enter is tapped. ChangeState then exits MainMenu and enters DungeonList in the
            // same frame.
            var policy = _CurrentState.OnUpdate();
            _CurrentState = ChangeState(policy);
        }

        public void OnTouch(GUICollider collider)
        {
            if (_CurrentState != null)
            {
                // The collider's object name is the key the states use to look up button handlers.
                _CurrentState.OnTouch(collider.name, collider);
            }
        }

        public void OnTouch(string collider_name)
        {
            if (_CurrentState != null)
            {
                _CurrentState.OnTouch(collider_name);
            }
        }

        public void SendEvent(string Name)
        {
            if (_CurrentState != null)
            {
                _CurrentState.SendEvent(Name);
            }
        }

        IStateBase ChangeState(int policy)
        {
            if (_CurrentState == null) { return null; }
            // A state returning its own policy is the common case and triggers no exit or enter.
            if (_CurrentState._StatePolicy == policy) { return _CurrentState; }

            _CurrentState.OnExit();
            // If no state has the policy, as with EndAnime's -1, the current state becomes null
            // after OnExit and nothing is entered, which halts the machine.
            _CurrentState = Find(policy);
            if (_CurrentState != null)
            {
                _CurrentState.OnEnter();
            }

            return _CurrentState;
        }

        IStateBase Find(int policy)
        {
            if ((object)_StateMachine == null) return null;

            // List.Find returns the first match or null. RegistState keeps policies unique, so
            // there is at most one match.
            return _StateMachine.Find((i) => { return (i._StatePolicy == policy); });
        }

        List<IStateBase> _StateMachine;
        IStateBase _CurrentState;
    }

    /// <summary>
    /// Plays the arrival. Without the world-map flag it runs a short cave path; with it, a full
    /// camera flight with a timed title reveal. Both lead to Tutorial once the camera tween reports
    /// it has ended.
    /// </summary>
    public class EndlessDungeonState_Animation : IStateBase
    {
        GUIScreenStageSelectEndless _Parent = null;
        CloudBreakIn _Cloud = null;
        SsSprite _Title = null;

        iTweenCameraObject _TweenCamera = null;
        /// <summary>
        /// Starts as Anime, so OnUpdate would stay in this state until OnEnter sets Tutorial in
        /// either branch.
        /// </summary>
        int _NextState = (int)State.Anime;
        float _TweenTime = 1.0f;
        string _PathName = null;
        Transform _LookTarget = null;

        public EndlessDungeonState_Animation(GUIScreenStageSelectEndless parent, int policy) : base(parent, policy)
        {
            this._Parent = parent;

            _TweenCamera = parent.TweenCamera;
            _PathName = parent.PathName;
            _LookTarget = parent.LookTarget;
            _TweenTime = parent.TweenCameraTime;
        }

        public override void OnEnter()
        {
            if (_Parent == null) return;

            if (_Parent.CloudObject != null)
            {
                _Cloud = _Parent.CloudObject.GetComponent<CloudBreakIn>();
            }

            if (_Parent.WorldNameObject != null)
            {
                _Title = _Parent.WorldNameObject.GetComponent<SsSprite>();
            }

            // In the non-world branch the ocean rises over 1 second after a 1.2 second delay, and
            // the cave camera path starts at once without the title.
            if (GUIScreenStageCommon.isFromWorld == false)
            {
                MoveOcean(1.0f, 1.2f);

                SetupDungeonList();
            }
            else
            {
                // In the world branch the ocean rises over 10 seconds after a 2 second delay. The
                // title sound is scheduled with a 1 second delay, and UpdateTitle activates the
                // title sprite when its own 1 second timer runs out.
                MoveOcean(10.0f, 2.0f);

                if (_Title != null)
                {
                    SETimerObject comp = _Title.gameObject.AddComponent<SETimerObject>();
                    if (comp != null)
                    {
                        comp._SeType = GameSoundManager._SOUND_SE._SOUND_SE_WORLD_TITLE;
                        comp._Delay = 1.0f;
                    }
                    _TitleTimer = 1.0f;    
                }

                CameraAnimation();

                _NextState = (int)State.Tutorial;
            }
        }
        public override int OnUpdate()
        {
            UpdateTitle();

            // The camera tween ending is the only exit condition; with no camera object, the state
            // keeps returning its own policy.
            if (_TweenCamera != null && _TweenCamera.IsEnd())
            {
                return _NextState;
            }

            return this._StatePolicy;
        }
        public override void OnExit()
        {
        }
        public override void Final()
        {
            _TweenCamera = null;
            _PathName = null;
            _LookTarget = null;
        }

        void CameraAnimation()
        {
            if (_TweenCamera == null) return;

            _TweenCamera.TweenAnimation(_PathName, _TweenTime, false, _LookTarget);
        }

        /// <summary>
        /// A touch during the camera move skips to the end: the title is hidden, the camera jumps
        /// to its last frame, and the ocean tween is stopped and snapped to the zero local position
        /// it was heading for.
        /// </summary>
        public override void OnTouch(string colname, GUICollider collider)
        {
            //移動中でなければ抜ける
            if (_TweenCamera.IsAnime() == false) return;

            if (_Title != null) _Title.gameObject.SetActive(false);

            //カメラアニメをキャンセル
            _TweenCamera.SetEndFrameAnimation();
            //海を元に戻す
            if (_Parent.Oceans != null)
            {
                iTween.Stop(_Parent.Oceans.gameObject);
                _Parent.Oceans.gameObject.transform.localPosition = Vector3.zero;
            }
        }

        void SetupDungeonList()
        {
            // Used only in the non-world branch. The cloud is fast-forwarded, the "InCave" path
            // runs over ChargeAnimeTime, and the title timer is set negative so UpdateTitle leaves
            // the title hidden.
            _Cloud.FastForward();

            _NextState = (int)State.Tutorial;

            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENDLESS_DUNGEON_4);
            _TweenCamera.TweenAnimation("InCave", _Parent.ChargeAnimeTime, true, _LookTarget);

            _TitleTimer = -1.0f;
        }

        float _TitleTimer = 1.0f;
        /// <summary>
        /// Counts down only while the timer is not negative; on the frame it drops below zero, the
        /// title is activated once, and later calls return at once. At 60 fps, a 1.0 second timer
        /// goes below zero on about the 61st frame.
        /// </summary>
        void UpdateTitle()
        {
            if (_TitleTimer < 0.0f) return;

            _TitleTimer -= Time.deltaTime;

            if (_TitleTimer < 0.0f)
            {
                _Title.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Places the ocean 7 units below its rest position, then tweens its local position back to
        /// zero. Time and delay are in seconds, as the iTween hashtable keys take them.
        /// </summary>
        void MoveOcean(float time, float delay)
        {
            _Parent.Oceans.transform.localPosition = new Vector3(0.0f, -7.0f, 0.0f);

            Hashtable param = new Hashtable();
            param.Clear();

            param.Add("position", Vector3.zero);
            param.Add("time", time);
            param.Add("delay", delay);
            param.Add("isLocal", true);

            iTween.MoveTo(_Parent.Oceans.gameObject, param);
        }
    }

    /// <summary>
    /// Runs after a battle is requested from DungeonList. It plays the cave camera path, downloads
    /// the battle map assets, then sends the endless start request, and finally loads the battle
    /// scene or returns to DungeonList. Each step after the camera path is started by a callback
    /// event routed through the parent.
    /// </summary>
    public class EndlessDungeonState_CheckBattle : IStateBase
    {

        GUIScreenStageSelectEndless _Parent = null;
        iTweenCameraObject _TweenCamera = null;
        Transform _LookTarget = null;
        bool _AnimeEnd = false;
        int _NextState = (int)State.CheckBattle;
        float _AnimeTime = 0.5f;
        CloudBreakIn _Cloud = null;

        public EndlessDungeonState_CheckBattle(GUIScreenStageSelectEndless parent, int policy) : base(parent, policy)
        {
            this._Parent = parent;
            _TweenCamera = _Parent.TweenCamera;
            this._LookTarget = _Parent.LookTarget;
            this._AnimeTime = _Parent.ChargeAnimeTime;
        }
        public override void OnEnter()
        {
            // Resetting _NextState lets the state be entered again after an earlier ReturnMenu
            // changed it to DungeonList.
            this._NextState = this._StatePolicy;

            _AnimeEnd = false;
            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_ENDLESS_DUNGEON_3);
            _TweenCamera.TweenAnimation("InCave", _AnimeTime, false, _LookTarget);
            MoveOcean();

            if (_Parent.CloudObject != null)
            {
                _Cloud = _Parent.CloudObject.GetComponent<CloudBreakIn>();
            }

            if (_Cloud != null)
            {
                _Cloud.Show(false);
            }

            if (_Parent.MiddleMask != null)
            {
                _Parent.MiddleMask.SetActive(false);
            }
        }
        public override int OnUpdate()
        {
            // OnUpdate runs every frame, so _AnimeEnd makes Download start only once per entry,
            // after the camera tween ends.
            if (_TweenCamera.IsEnd() && _AnimeEnd == false)
            {
                Download();
                _AnimeEnd = true;
            }

            return this._NextState;
        }
        public override void Final()
        {
            _Parent = null;
        }
        public override void SendEvent(string event_name)
        {
            Debug.Log("Send Event : " + event_name);
            // On EndlessBattleStart, the loading dialog is closed, the game mode is set, the
            // screen is cleaned up and the battle scene is loaded. _NextState also becomes
            // DungeonList, which is where this state goes if it is updated again before the scene
            // changes.
            if (event_name.CompareTo("EndlessBattleStart") == 0)
            {
                _NextState = (int)State.DungeonList;
                if (FakeDialog.s_Instance != null)
                {
                    FakeDialog.s_Instance.ClosePanel(true);
                }
                GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_ENDLESS;
                _Parent.CleanUp();

                GUIMain.LoadScene("GameBattle2");
            }
            else if (event_name.CompareTo("ApiAccess") == 0)
            {
                ApiAccess();
            }
            else if (event_name.CompareTo("ReturnMenu") == 0)
            {
                // Undoes what DungeonList hid on BattleStart and what OnEnter changed on the
                // middle mask, and clears the isDialogOpen flag that BattleStart set. It then
                // returns to DungeonList, whose OnEnter shows the list and party again.
                if (FakeDialog.s_Instance != null)
                {
                    FakeDialog.s_Instance.ClosePanel(true);
                }
                if (_Parent.MiddleMask != null)
                {
                    _Parent.MiddleMask.SetActive(true);
                }
                _Parent.Face.ShowLocator(true);
                _Parent.Ranking.Tween(_Parent.AnimeTime, true);
                _Parent.BackButton.Tween(_Parent.AnimeTime, true);
                GUIScreenStageCommon.isDialogOpen = false;
                _NextState = (int)State.DungeonList;
            }
        }

        void Download()
        {
            // The FakeDialog shown here is closed by either SendEvent branch that follows the
            // start request.
            GUIMain.ShowCommonDialog(null, "FakeDialog");
            Debug.Log("***********************************");
            WorldDungeonMasterData master = masterDataManager.Instance.getWorldDungeonMasterData(_Parent.DungeonID);
            List<string> assetbundleList = new List<string>();
            // Each ID is zero-padded to four digits, so a Background of 7 gives
            // 2D_bg_0007.unity3d.
            assetbundleList.Add(string.Format("BattleMapData/BackGround/2D_bg_{0:0000}.unity3d", master.Background));
            assetbundleList.Add(string.Format("BattleMapData/3DPrefab/BattleMap_{0:0000}.unity3d", master.FieldBase));
            assetbundleList.Add(string.Format("BattleMapData/Sky/2D_sora_{0:0000}.unity3d", master.Sky));
            // Passing the parent's GameObject with the method name FinishDownload turns completion
            // into the ApiAccess event back on this state.
            masterDataManager.Instance.AssetBundleDownloadForSeparete(assetbundleList, _Parent.gameObject, "FinishDownload");
        }

        void ApiAccess()
        {
            if (_Parent != null)
            {
                // The chosen IDs, the dungeon's first tribe and its type are copied into
                // GameManager, and a resume record is saved before the request. Tribe and type are
                // set to zero when no master entry exists for the dungeon.
                GameManager.instance.SelectDungeonId = _Parent.DungeonID;
                GameManager.instance.SelectStageId = _Parent.StageID;

                WorldDungeonMasterData data = masterDataManager.Instance.getWorldDungeonMasterData(_Parent.DungeonID);
                if(data != null)
                {
                    GameManager.instance.SelectDungeonTribe = data.Tribes[0];
                    GameManager.instance.SelectDungeonType = data.Type;
                }
                else
                {
                    GameManager.instance.SelectDungeonTribe = 0;
                    GameManager.instance.SelectDungeonType = 0;
                }

                GBResume.Save(GameManager._GAME_MODE._GAME_MODE_ENDLESS);

                APIAccessParameter param = new APIAccessParameter();
                param.m_nWorldDungeonIdForStart = _Parent.DungeonID;
                // Success and failure go by name to the parent's EndlessBattleStart and ReturnMenu
                // methods.
                APIAgent.Instance.Access(APIAccessId.WORLD_ENDLESS_DUNGEON_START, _Parent, "EndlessBattleStart", "ReturnMenu", param, false);
            }
        }

        /// <summary>
        /// Lowers the ocean to 6 units below rest over 0.4 seconds, undoing the rise that Anime
        /// plays.
        /// </summary>
        void MoveOcean()
        {
            Hashtable param = new Hashtable();
            param.Clear();

            param.Add("position", new Vector3(0.0f, -6.0f, 0.0f));
            param.Add("time", 0.4f);
            param.Add("isLocal", true);

            iTween.MoveTo(_Parent.Oceans.gameObject, param);
        }

    }

    /// <summary>
    /// Shows the dungeon list view and maps collider names to handlers. It leaves only after a
    /// handler sets isEnd and the view's hide animation has ended. Back returns to MainMenu, and
    /// the BattleStart event leads to CheckBattle.
    /// </summary>
    public class EndlessDungeonState_DungeonList : IStateBase
    {
        delegate void ButtonFunc(GUICollider collider);
        Dictionary<string, ButtonFunc> _ButtonFunc = null;
        GUIScreenStageSelectEndless _Parent = null;
        GUIViewEndless_DungeonList _View = null;
        bool isEnd = false;
        iTweenScreenObject _Party = null;

        GUIEventFaceIndicator _Indicator = null;
        iTweenScreenObject _RankButton = null;
        iTweenScreenObject _BackButton = null;

        iTweenCameraObject _TweenCamera = null;
        Transform _LookTarget = null;

        int _NextState = (int)State.DungeonList;
        float _AnimeTime = 0.5f;
        float _PartyAnime = 0.5f;

        public EndlessDungeonState_DungeonList(GUIScreenStageSelectEndless parent, int policy) : base(parent, policy)
        {
            _Parent = parent;

            // The view prefab is loaded under the screen once, in the constructor, and kept hidden
            // until OnEnter.
            var obj = GUIManager.LoadCommonGUI("Stage/Dungeon/Endless/View/GUIViewEndlessDungeon_DungeonList", parent.gameObject);
            if (obj != null) { _View = obj.GetComponent<GUIViewEndless_DungeonList>(); }
            if (_View != null)
            {
                _View.Parent = parent.gameObject;
                _View.SetCommonUI();
                _View.Visible(false);
                _View.AnimeTime = _Parent.AnimeTime;
                _View.Parent = _Parent.gameObject;
            }

            _AnimeTime = _Parent.ChargeAnimeTime;
            _PartyAnime = _Parent.AnimeTime;
            _Party = _Parent.Party;
            InitButtonFunc();

            _TweenCamera = _Parent.TweenCamera;
            _LookTarget = _Parent.LookTarget;

            _Indicator = parent.Face;
            _RankButton = parent.Ranking;
            _BackButton = parent.BackButton;

        }
        public override void Final()
        {
            _Parent = null;
            _View = null;
            if (_ButtonFunc != null)
            {
                _ButtonFunc.Clear();
                _ButtonFunc = null;
            }
        }
        public override void OnEnter()
        {
            if (_View != null)
            {
                _View.Visible(true);
                _View.ShowGUI();
            }
            if (_Party != null)
            {
                _Party.Tween(_PartyAnime);
            }
            isEnd = false;

            // The mask fade is skipped while an iTween is still attached to the mask, so a fade
            // already running, such as the one Tutorial starts, is not restarted.
            var c = _Parent.MiddleMask.GetComponent<iTween>();
            if (c == null)
            {
                Util.ToAlpha(_Parent.MiddleMask, 0.6f, 0.8f, _PartyAnime, 0f);
            }

            this._NextState = _StatePolicy;
        }
        public override void OnExit()
        {
            if (_View != null) _View.Visible(false);
        }
        public override int OnUpdate()
        {
            // A handler must set isEnd, and the view's hide animation must then finish, before the
            // transition happens.
            if (_View != null && _View.IsAnimeEnd() && isEnd == true)
            {
                return _NextState;
            }

            return this._StatePolicy;
        }
        public override void OnTouch(string colname, GUICollider collider)
        {
            // API通信中は操作を制限する
            if (GUIScreenStageCommon.isDialogOpen)
            {
                return;
            }
            // Once a handler has chosen another state, further taps are ignored, as they are while
            // the view is animating.
            if (this._NextState != this._StatePolicy) return;
            if (_View != null && _View.IsAnimation()) return;
            if (this._ButtonFunc == null) return;

            if (_ButtonFunc.ContainsKey(colname))
            {
                _ButtonFunc[colname](collider);
            }

            // After any handler that ends the state, the view and party panel are tweened out, and
            // OnUpdate waits for the view animation to finish.
            if (isEnd == true)
            {
                if (_View != null) _View.HideGUI();
                if (_Party != null)
                {
                    _Party.Tween(_PartyAnime, false, 0.2f);
                }
            }
        }

        void InitButtonFunc()
        {
            if (_ButtonFunc != null) return;

            _ButtonFunc = new Dictionary<string, ButtonFunc>(6);
            _ButtonFunc.Add("DungeonEnterButton", DungeonEnterEvent);
            _ButtonFunc.Add("BackButton", BackButtonEvent);
            _ButtonFunc.Add("rbutton_play", HowToPlayButtonEvent);
            _ButtonFunc.Add("rbutton_rank", RankingButtonEvent);
            _ButtonFunc.Add("LogButton", LogButtonEvent);
            _ButtonFunc.Add("PartyButton", PartyButtonEvent);
            _ButtonFunc.Add("DungeonList", DungeonButtonEvent);
        }

        void DungeonEnterEvent(GUICollider col)
        {
            isEnd = true;
        }

        void BackButtonEvent(GUICollider col)
        {
            isEnd = true;
            _NextState = (int)State.MainMenu;
        }

        void HowToPlayButtonEvent(GUICollider col)
        {
            _Parent.WebViewShow();
        }

        void RankingButtonEvent(GUICollider col)
        {
            _Parent.RankingApiAccess();
        }

        void LogButtonEvent(GUICollider col)
        {
            _Parent.LogApiAccess();
        }


        void PartyButtonEvent(GUICollider col)
        {
            GUIScreenStageCommon.ShowPartySetDialog();
        }

        //Dungeon列ボタンタップ
        void DungeonButtonEvent(GUICollider col)
        {
            // If the tapped collider has no row component, the earlier IDs are kept, which are -1
            // before any row has been chosen. The party dialog opens in either case.
            GUIPartsEndless_DungeonList comp = null;
            if (col != null)
            {
                comp = col.gameObject.GetComponent<GUIPartsEndless_DungeonList>();
            }

            if (comp != null)
            {
                _Parent.DungeonID = comp.DungeonID;
                _Parent.StageID = comp.StageID;
            }

            //パーティ編成ダイアログ呼び出し 
            GUIScreenStageCommon.ShowPartySetDialog(true);
        }

        public override void SendEvent(string event_name)
        {
            // Hides the list, party panel, face indicator, ranking and back buttons, and sets
            // CheckBattle as the next state. The transition still waits in OnUpdate for the view
            // animation to end.
            if (event_name.CompareTo("BattleStart") == 0)
            {
                if (_View != null) _View.HideGUI();
                if (_Party != null)
                {
                    _Party.Tween(_PartyAnime, false, 0.2f);
                }
                _Indicator.HideLocator(true);
                _RankButton.Tween(_PartyAnime, false);
                _BackButton.Tween(_PartyAnime, false);
                _NextState = (int)State.CheckBattle;
                isEnd = true;
            }
        }

    }

    /// <summary>
    /// Plays the exit. The cloud reverses, the side UI and the mask fade, and the camera path
    /// replays with true as its third argument. When the tween ends, it requests the world select
    /// screen and returns -1, which stops the machine.
    /// </summary>
    public class EndlessDungeonState_EndAnime : IStateBase
    {
        GUIScreenStageSelectEndless _Parent = null;

        GUIEventFaceIndicator _Indicator = null;
        iTweenScreenObject _RankButton = null;
        iTweenScreenObject _BackButton = null;
        float _AnimeTime = 0.5f;

        CloudBreakIn _Cloud = null;

        int _NextState = (int)State.Anime;

        iTweenCameraObject _TweenCamera = null;
        float _TweenTime = 1.0f;
        string _PathName = null;
        Transform _LookTarget = null;

        public EndlessDungeonState_EndAnime(GUIScreenStageSelectEndless parent, int policy) : base(parent, policy)
        {
            this._Parent = parent;
            this._Indicator = parent.Face;
            this._RankButton = parent.Ranking;
            this._BackButton = parent.BackButton;
            this._AnimeTime = parent.AnimeTime;

            this._TweenCamera = parent.TweenCamera;
            this._PathName = parent.PathName;
            this._LookTarget = parent.LookTarget;
            this._TweenTime = parent.TweenCameraTime;
        }
        public override void OnEnter()
        {
            if (_Parent == null) return;

            if (_Parent.CloudObject != null)
            {
                _Cloud = _Parent.CloudObject.GetComponent<CloudBreakIn>();
            }
            if (_Cloud != null)
            {
                _Cloud.Reverse();
            }

            this._Indicator.HideLocator(true);
            this._RankButton.Tween(_AnimeTime, false);
            this._BackButton.Tween(_AnimeTime, false);

            if (_Parent.MiddleMask != null)
            {
                Util.ToAlpha(_Parent.MiddleMask, 0.6f, 0.0f, _AnimeTime, 0f);
            }

            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_WORLD_OUT);

            CameraAnimation();

            // Resetting _NextState to this state's own policy makes OnUpdate wait until the camera
            // tween ends.
            _NextState = this._StatePolicy;
        }
        public override int OnUpdate()
        {
            if (_TweenCamera != null && _TweenCamera.IsEnd())
            {
                // -1 matches no registered state, so ChangeState exits this state and leaves the
                // machine idle; ConnectReqScreenWorldSelect is called on the frame the tween ends.
                GUIMain.ConnectReqScreenWorldSelect();
                return -1;
            }

            return _NextState;
        }
        public override void OnExit()
        {
        }
        public override void Final()
        {
            _Indicator = null;
            _RankButton = null;
            _BackButton = null;

            _TweenCamera = null;
            _PathName = null;
            _LookTarget = null;
        }

        void CameraAnimation()
        {
            if (_TweenCamera == null) return;

            _TweenCamera.TweenAnimation(_PathName, _TweenTime, true, _LookTarget);
        }
    }

    /// <summary>
    /// Builds the per-visit cloud and title on entry and hides the views on its first update, then
    /// moves to Anime once both the local setup and the title setup are done.
    /// </summary>
    public class EndlessDungeonState_Initialize : IStateBase
    {
        GUIScreenStageSelectEndless _Parent = null;

        bool _Initialize = false;
        bool _localInit = false;
        /// <summary>
        /// This constructor runs from Awake, so the BGM call inside it starts the music when the
        /// screen is created, not when Init is entered.
        /// </summary>
        public EndlessDungeonState_Initialize(GUIScreenStageSelectEndless parent, int policy) : base(parent, policy)
        {
            this._Parent = parent;
            // Endless BGM
            GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_ENDLESS);
        }
        public override void Final()
        {
            _Parent = null;
        }
        public override void OnEnter()
        {
            // Both flags are cleared so that a re-entry waits for its own setup again.
            _Initialize = false;
            _localInit = false;

            InitCloud();
            // Unity runs a coroutine up to its first yield inside StartCoroutine, so InitWorldName
            // creates the title and sets _Initialize before OnEnter returns.
            _Parent.StartCoroutine(InitWorldName());
            InitRankingData();

            // When not arriving from the world map, the white mask is removed at once; otherwise
            // the first OnUpdate removes it along with the black mask.
            if (isFromWorld == false)
            {
                _Parent.DestroyWhiteMask();
            }
        }
        public override int OnUpdate()
        {
            // One-time setup on the first update after entry: it hides the mask plane and every
            // endless view, resets the face indicator and the middle mask alpha, and removes the
            // masks and any stage load dialog.
            if (_localInit == false)
            {
                _Parent.maskplane.gameObject.SetActive(false);

                HideView();
                if (_Parent.Face != null) _Parent.Face.HideLocator(false);

                if (_Parent.MiddleMask != null)
                {
                    Util.ToAlpha(_Parent.MiddleMask, 0f, 0f, 0f, 0f);
                }

                _Parent.DestroyWhiteMask();
                _Parent.DestroyBlackMask();

                StageLoadDialog.DestroyIfPresent();

                if (_Parent.WorldNameObject != null)
                {
                    _Parent.WorldNameObject.SetActive(false);
                }

                _localInit = true;
            }

            // Anime is entered only when both flags are set; since the coroutine finished during
            // OnEnter, this happens on the first update.
            if (_Initialize == true && _localInit == true)
            {
                return (int)State.Anime;
            }

            return this._StatePolicy;
        }

        void InitCloud()
        {
            // The cloud is parented to the tween camera at local z 1800 with 15 times scale, so it
            // moves with the camera. It is shown only when arriving from the world map.
            _Parent.CloudObject = Instantiate(Resources.Load("CommonUI/Stage/cloudeffect_nomap")) as GameObject;
            if (_Parent.CloudObject == null) return;
            _Parent.CloudObject.transform.parent = _Parent.TweenCamera.transform;
            CloudBreakIn comp = _Parent.CloudObject.GetComponent<CloudBreakIn>();
            if (comp != null)
            {
                comp.baseScale = new Vector3(1.0f, 1.0f, 1.0f) * 15.0f;
                _Parent.CloudObject.transform.localPosition = new Vector3(0.0f, 0.0f, 1800.0f);
                _Parent.CloudObject.transform.localScale = comp.baseScale;

                comp.Init();
            }
            if (isFromWorld == false)
            {
                comp.Show(false);
            }
            else
            {
                comp.Show();
            }

            Util.SetLayer(_Parent.CloudObject, LayerMask.NameToLayer("UIWorld"));
        }
        IEnumerator InitWorldName()
        {
            _Parent.WorldNameObject = (GameObject)Instantiate(_Parent.WorldTitle);
            // Only material slots whose names contain one of the two world01 material names get
            // the endless title texture, assigned by slot index; null slots are skipped.
            Material[] mats = _Parent.WorldNameObject.renderer.sharedMaterials;
            for (int i = 0; i < mats.Length; i++)
            {
                if (mats[i] == null) continue;
                if (mats[i].name.Contains("world01_01_Mat_NonColorMixAlpha")
                    || mats[i].name.Contains("world01_01_Mat_AddColorMixAlpha")
                    )
                {
                    GUIScreenStageCommon.SetResourceTextureAt(i, _Parent.WorldNameObject, "WorldMap/title/world_endless");
                }
            }
            _Parent.WorldNameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -50.0f);
            _Parent.WorldNameObject.transform.localRotation = Quaternion.identity;

            _Parent.WorldNameObject.SetActive(false);

            Util.SetLayer(_Parent.WorldNameObject, LayerMask.NameToLayer("2DGUI"));

            _Initialize = true;

            yield return null;
        }

        void HideView()
        {
            if (_Parent == null) return;

            // Passing true includes inactive children, so views that are already disabled are
            // hidden as well.
            GUIViewEndlessBase[] comps = _Parent.GetComponentsInChildren<GUIViewEndlessBase>(true);

            if (comps == null) return;

            for (int i = 0; i < comps.Length; i++)
            {
                comps[i].Visible(false);
            }

        }

        /// <summary>
        /// Examples: rank 12 with max floor 30 shows 12位 and 30階. Rank 150000 with floor 30 shows
        /// 圏外 and 30階. Rank 0 with floor 5 shows 未挑戦 and 5階. A negative floor shows 未挑戦 for the
        /// floor.
        /// </summary>
        void InitRankingData()
        {
            int rank = masterDataManager.Instance.worldQuestData.endlessDungeonRank;
            string fRank = string.Empty;
            int monthMaxFloor = masterDataManager.Instance.worldQuestData.endlessDungeonMaxFloor;
            string fMonthMaxFloor = masterDataManager.Instance.worldQuestData.endlessDungeonMaxFloor + "階";

            // The out-of-range test comes first, so a zero floor wins over a non-positive rank:
            // rank -1 with floor 0 shows 圏外 and 0階.
            if (rank >= 100000 || monthMaxFloor == 0)
            {
                fRank = "圏外";
            }
            else if (rank <= 0)
            {
                fRank = "未挑戦";
            }
            else
            {
                fRank = rank + "位";
            }

            if (monthMaxFloor < 0)
            {
                fMonthMaxFloor = "未挑戦";
            }
            else
            {
                fMonthMaxFloor = monthMaxFloor + "階";
            }

            _Parent.RankingText.text = fRank;
            _Parent.FloorText.text = fMonthMaxFloor;
        }
    }

    /// <summary>
    /// Shows the main menu view and, like DungeonList, waits for a handler to set isEnd and for the
    /// hide animation to end. Enter goes to DungeonList and Back to EndAnime. The how-to-play,
    /// ranking and log buttons open dialogs through the parent without leaving the state.
    /// </summary>
    public class EndlessDungeonState_MainMenu : IStateBase
    {
        delegate void ButtonFunc();
        Dictionary<string, ButtonFunc> _ButtonFunc = null;
        GUIScreenStageSelectEndless _Parent = null;
        GUIViewEndless_MainMenu _View = null;
        bool isEnd = false;
        int _NextState = (int)State.MainMenu;

        public EndlessDungeonState_MainMenu(GUIScreenStageSelectEndless parent, int policy) : base(parent, policy)
        {
            _Parent = parent;

            var obj = GUIManager.LoadCommonGUI("Stage/Dungeon/Endless/View/GUIViewEndlessDungeon_MainMenu", parent.gameObject);
            if (obj != null) { _View = obj.GetComponent<GUIViewEndless_MainMenu>(); }
            if (_View != null)
            {
                _View.Parent = parent.gameObject;
                _View.Visible(false);
                _View.AnimeTime = _Parent.AnimeTime;
            }

            InitButtonFunc();
        }
        public override void Final()
        {
            _Parent = null;
            _View = null;
        }
        public override void OnEnter()
        {
            if (_View != null)
            {
                _View.Visible(true);
                _View.ShowGUI();
            }

            isEnd = false;

            // Only a mask at alpha 0.7 or more gets the fade with 0.8 and 0.6. A mask near 0.6, as
            // Tutorial leaves it when arriving from the world map, is left as it is.
            exSprite maskSprite = _Parent.MiddleMask.GetComponent<exSprite>();
            if (maskSprite != null)
            {
                if (maskSprite.color.a >= 0.7f)
                {
                    Util.ToAlpha(_Parent.MiddleMask, 0.8f, 0.6f, _Parent.AnimeTime);
                }
            }
        }
        public override void OnExit()
        {
            if (_View != null) _View.Visible(false);
        }
        public override int OnUpdate()
        {
            if (_View != null && _View.IsAnimeEnd() && isEnd == true)
            {
                return _NextState;
            }

            return this._StatePolicy;
        }

        public override void OnTouch(string colname, GUICollider collider)
        {
            Debug.Log(colname);
            // This handler does not check isDialogOpen itself; the parent's OnTouch and
            // ReturnButton already drop input while the flag is set.
            if (_View != null && _View.IsAnimation()) return;
            if (this._ButtonFunc == null) return;

            if (_ButtonFunc.ContainsKey(colname))
            {
                _ButtonFunc[colname]();
            }

            if (isEnd == true)
            {
                if (_View != null) _View.HideGUI();
            }
        }

        void InitButtonFunc()
        {
            if (_ButtonFunc != null) return;

            _ButtonFunc = new Dictionary<string, ButtonFunc>();
            _ButtonFunc.Add("DungeonEnterButton", DungeonEnterEvent);
            _ButtonFunc.Add("BackButton", BackButtonEvent);
            _ButtonFunc.Add("rbutton_play", HowToPlayButtonEvent);
            _ButtonFunc.Add("rbutton_rank", RankingButtonEvent);
            _ButtonFunc.Add("LogButton", LogButtonEvent);
            _ButtonFunc.Add("PartyButton", PartyButtonEvent);
        }

        void DungeonEnterEvent()
        {
            isEnd = true;
            _NextState = (int)State.DungeonList;
        }

        void BackButtonEvent()
        {
            isEnd = true;
            _NextState = (int)State.EndAnime;
        }

        void HowToPlayButtonEvent()
        {
            _Parent.WebViewShow();
        }

        void RankingButtonEvent()
        {
            _Parent.RankingApiAccess();
        }

        void LogButtonEvent()
        {
            _Parent.LogApiAccess();
        }


        void PartyButtonEvent()
        {
        }
    }

    /// <summary>
    /// Waits while the EndlessDialog is active if the last dungeon result carries endless rewards,
    /// then moves to Tutorial. With no result or no rewards, it moves on at the first update.
    /// </summary>
    public class EndlessDungeonState_RewardDialog : IStateBase
    {
        GUIScreenStageSelectEndless _Parent = null;
        GameObject _EndlessDialog = null;
        public EndlessDungeonState_RewardDialog(GUIScreenStageSelectEndless parent, int policy) : base(parent, policy)
        {
            this._Parent = parent;
        }
        public override void Final()
        {
            _EndlessDialog = null;
            _Parent = null;
        }
        public override void OnExit()
        {
        }
        int _NextState = -1;
        public override void OnEnter()
        {
            _NextState = (int)State.Tutorial;

            DungeonResultData result = masterDataManager.Instance.worldQuestData.dungeonResultData;
            if (result == null) return;
            if (result.EndlessRewards == null) return;
            if (result.EndlessRewards.Length <= 0) return;

            _EndlessDialog = GUIManager.GetDialog("EndlessDialog");
        }
        public override int OnUpdate()
        {
            // A missing dialog, as when there are no rewards, means there is nothing to wait for.
            if (_EndlessDialog == null) return _NextState;

            if (_EndlessDialog.activeSelf == false)
            {
                return _NextState;
            }

            return this._StatePolicy;
        }
    }

    /// <summary>
    /// Runs the endless tutorial script the first time and otherwise passes straight on. Without
    /// the script it goes to DungeonList, or to MainMenu when arriving from the world map. With the
    /// script it goes to MainMenu after the script ends and the how-to-play page is closed.
    /// </summary>
    public class EndlessDungeonState_Tutorial : IStateBase
    {

        GUIEventFaceIndicator _Indicator = null;
        iTweenScreenObject _RankButton = null;
        iTweenScreenObject _BackButton = null;
        float _AnimeTime = 0.5f;

        bool isEnd = false;
        int _NextState = -1;

        GUIScreenStageSelectEndless _Parent = null;

        public EndlessDungeonState_Tutorial(GUIScreenStageSelectEndless parent, int policy) : base(parent, policy)
        {
            _Parent = parent;
            this._Indicator = parent.Face;
            this._RankButton = parent.Ranking;
            this._BackButton = parent.BackButton;
            this._AnimeTime = parent.AnimeTime;
        }
        public override void Final()
        {
            _Indicator = null;
            _RankButton = null;
            _BackButton = null;

            _Parent = null;
        }
        public override void OnExit()
        {
            // Shows the face indicator and tweens the ranking and back buttons for whichever state
            // comes next. DungeonList's BattleStart and EndAnime reverse these calls.
            _Indicator.ShowLocator(true);
            _RankButton.Tween(_AnimeTime, true);
            _BackButton.Tween(_AnimeTime, true);
        }
        public override void OnEnter()
        {
            if (SetupScript() == false)
            {
                isEnd = true;
                if (GUIScreenStageCommon.isFromWorld == false)
                {
                    _NextState = (int)State.DungeonList;
                }
                else
                {
                    _NextState = (int)State.MainMenu;
                }
            }

            // Util.ToAlpha gets 0.0 and 0.8 over AnimeTime, or 0.6 instead of 0.8 when arriving
            // from the world map; MainMenu later tests for the higher level.
            float alpha = 0.8f;
            if (isFromWorld == true) alpha = 0.6f;

            Util.ToAlpha(_Parent.MiddleMask, 0.0f, alpha, _Parent.AnimeTime, 0.0f);
        }
        public override int OnUpdate()
        {
            if (isEnd)
            {
                return _NextState;
            }

            return this._StatePolicy;
        }

        bool SetupScript()
        {
            bool ret = false;

            // The client flag is set and saved as soon as the script is scheduled, before it runs,
            // so the tutorial starts only once even if it is not finished.
            if (ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_EVENT_ENDLESS_DUNGEON) == false)
            {
                SetScriptData("EndlessDScript");
                ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_EVENT_ENDLESS_DUNGEON, true);
                ClientDataMgr.SaveAll();
                ret = true;
            }

            return ret;
        }

        void SetScriptData(string script_name)
        {
            GUIMain.CreateTutorialObject();

            GUITutorialEvent.AssetBundlePath = "EndlessDungeon/EndlessDScript";
            GUITutorialEvent.ScriptName = script_name;

            var comp = _Parent.gameObject.AddComponent<GUITutorialEvent>();
            // When the script finishes, the next state is fixed to MainMenu and the how-to-play
            // page opens through the overload that leaves isDialogOpen untouched. Closing the page
            // sets isEnd, which lets OnUpdate move on.
            comp.OnFinished += () =>
            {
                _NextState = (int)State.MainMenu;
                _Parent.WebViewShow((num) =>
                {
                    isEnd = true;
                });
            };
        }
    }
}
