/*
 * Drives the colosseum league battle result screen as a state machine. Awake registers the object
 * as the single static instance and builds the states, and Update advances the machine each frame.
 * INIT_ALL reads the league battle result from master data, unless dummy data is on. It then picks
 * the win or lose effect, stops sound, and branches to REPLAY in replay mode or to EFFECT
 * otherwise. The normal path runs EFFECT, ANIM_SMASH, POINT and, when the point panel reports a
 * treasure, REWARD, then EXIT, which IsFinished reports. Screen taps arrive through one EasyTouch
 * subscription and go to whichever handler the current state has put in m_OnTappedScreen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Text = System.Text;

/// <summary>
/// 防衛戦 リザルト勝ち
/// </summary>
[System.Serializable]
public class NGUIBattleColosseumResult_Win : MonoBehaviour
{

	/// <summary>
	/// ウィンドウ出現エフェクトのタイプ
	/// </summary>
	public enum WINDOW_EFFECT_TYPE{
		/// <summary>
		/// Chooses the starting pose WindowInAnim sets before tweening back. POPUP starts tiny,
		/// DROP starts at double scale, and SLIDE_FR and SLIDE_FL start 680 units to the right or
		/// left.
		/// </summary>
		POPUP,
		DROP,
		SLIDE_FR,
		SLIDE_FL,
	}

	/// <summary>
	/// ステート.
	/// </summary>
	private enum State
	{
		/// <summary>
		/// INIT_ALL is the entry state Init sets. EXIT has no callbacks, and reaching it is what
		/// IsFinished reports.
		/// </summary>
		INIT_ALL,
		ANIM_SMASH,
		POINT,
		EFFECT,
		REWARD,
		RANKING,
		REPLAY,
		EXIT,
	}
	[SerializeField]
	/// <summary>
	/// パーティエフェクト.
	/// </summary>
	NGUIBattleColosseumResult_Party goPartyRoot;

	[SerializeField]
	/// <summary>
	/// エフェクトのルート.
	/// </summary>
	GameObject goEffectWin;
	[SerializeField]
	/// <summary>
	/// エフェクトのルート.
	/// </summary>
	GameObject goEffectLose;
	/// <summary>
	/// Holds whichever of goEffectWin or goEffectLose INIT_ALL picks from IsWin. EFFECT_OnEnter
	/// activates it.
	/// </summary>
	GameObject goEffect;

	[SerializeField]
	/// <summary>
	///  調伏書の親
	/// </summary>
	GameObject goDemoteRoot;

	[SerializeField]
	/// <summary>
	///  スコア
	/// </summary>
	NGUIBattleColosseumResult_Point2 goPointRoot;

	[SerializeField]
	/// <summary>
	///  ランキング最上部
	/// </summary>
	NGUIBattleColosseumResult_Ranking goRankingRoot;

	[SerializeField]
	/// <summary>
	///  報酬の親
	/// </summary>
	NGUIBattleColosseumResult_Reward3 goRewardRoot;
	[SerializeField]
	/// <summary>
	///  報酬の背景マスクの親
	/// </summary>
	UITexture texRewardMask;

	[SerializeField]
	UIButton btnButton;

    /// <summary>
    /// 何度もプレイできるか
    /// </summary>
    [SerializeField]
    bool IsDebugLoop;

    /// <summary>
    /// ダミーデータ使うか
    /// </summary>
    [SerializeField]
    bool IsDebugUseDummy;

	/// <summary>
	/// 最新の状態.
	/// </summary>
	[SerializeField]
	State currentState;

	/// <summary>
	/// インスタンス.
	/// </summary>
	static NGUIBattleColosseumResult_Win instance;

	/// <summary>
	/// ステートマシーン
	/// </summary>
	private StateMachine<State> sm = new StateMachine<State>(true);

    // タップ
    System.Action m_OnTappedScreen = null;
    // ボタンプレス
    System.Action m_OnPressedButtonAct = null;

	/// <summary>
	/// 判定勝ち
	/// </summary>
	public bool IsWin = true;

	/// <summary>
	/// Filled from master data in INIT_ALL only when dummy data is off. In dummy mode it stays
	/// null, so every state branches on IsDebugUseDummy before reading it.
	/// </summary>
	private ColosseumLeagueBattleResult m_battleResult;

    // ダミーログ
    static void _print(params object[] _obj)
    {
    }

    /// <summary>
    /// In dummy mode each read builds a fresh {50, 100, 150}; otherwise each read goes back to
    /// master data. The two lookups below give the reached and next thresholds only when the list
    /// is ascending, as the dummy list is.
    /// </summary>
    private int[] AchievedPointList
    {
        get
        {
            if(IsDebugUseDummy) return new int[] { 50, 100, 150 };
                return masterDataManager.Instance.colosseumQuestData.info.NextNeedLeaguePoints;

        }
    }

    /// <summary>
    /// Builds a comma-separated string of the thresholds for _print. Because _print's body is
    /// empty, nothing is output.
    /// </summary>
    private void DumpLogAchieve()
    {
        string str = "";
        for (int i = 0; i < this.AchievedPointList.Length; i++)
        {
            str += this.AchievedPointList[i].ToString() + ", ";
        }
        _print("DumpLogAchieve", str);
    }

    public int GetLastAchieve(int _total)
    {
        // A null list gives -1. An empty list also ends at -1, because the loop below never runs.
        if (this.AchievedPointList == null)
        {
            _print("!!!!!! AchievedPointList is null.", _total);
            return -1;
        }
        this.DumpLogAchieve();
        // Scans from the end, so the first hit is the highest entry not above _total. With {50,
        // 100, 150}, 120 skips 150 and returns 100, 150 returns 150, and 30 finds nothing and
        // returns -1.
        for (int i = this.AchievedPointList.Length - 1; 0 <= i; i--)
        {
            if (this.AchievedPointList[i] <= _total)
            {
                _print("GetLastAchieve (", _total, ") is " , this.AchievedPointList[i]);
                return this.AchievedPointList[i];
            }
        }
        _print("!!!!!! no got achievement.", _total);
        return -1;
    }

    public int GetNextAchieve(int _total)
    {
        if (this.AchievedPointList == null || this.AchievedPointList.Length == 0)
        {
            _print("!!!!!! no achievement exists.", _total);
            return -1;
        }
        this.DumpLogAchieve();
        // Returns the first entry strictly greater than _total. With {50, 100, 150}, 80 gives 100
        // and 120 gives 150. A total of exactly 150 gives -1, because an equal total counts as
        // already reached.
        for (int i = 0; i < this.AchievedPointList.Length; i++)
        {
            // Unlike the _print calls, this writes each entry checked to the Unity console.
            Debug.Log("&&&& " + i + ", " + this.AchievedPointList[i]);
            if (_total < this.AchievedPointList[i])
            {
                _print("GetNextAchieve: Next archievement( " , _total,") is ", this.AchievedPointList[i]);
                return this.AchievedPointList[i];
            }
        }
        _print("!!!!!! Already get all achievement.", _total);
        return -1;
    }

    /// <summary>
    /// The touch subscription follows the enable state, so a disabled screen gets no EasyTouch
    /// callbacks. The add and remove must stay paired, or a re-enable would deliver each tap twice.
    /// </summary>
    protected virtual void OnEnable()
    {
        this.setDelegate();
    }
    protected virtual void OnDisable()
    {
        this.deleteDelegate();
    }
    #region デリゲート
    void setDelegate()
    {
        EasyTouch.On_TouchStart += this.OnTappedScreen;
    }
    void deleteDelegate()
    {
        EasyTouch.On_TouchStart -= this.OnTappedScreen;
    }
    #endregion

    /// <summary>
    /// 最初のロード.
    /// </summary>
    void Awake()
    {
		// Set before Init, so ResultStart and IsFinished see this object as soon as it exists.
		NGUIBattleColosseumResult_Win.instance = this;
		this.Init();
    }

    /// <summary>
    /// 終了処理.
    /// </summary>
    void OnDestroy()
    {
        // Clears the machine, hides the panels and drops the static reference. IsFinished then
        // returns false, and ResultStart can load a new screen.
        this.sm.Clear();
        this.Clear();
		NGUIBattleColosseumResult_Win.instance = null;
    }

    /// <summary>
    /// ステートマシーン処理.
    /// </summary>
    void Update()
    {
		this.sm.Update();
		// A mirror of the machine's state for the inspector; nothing in this class reads it back
		// to drive the machine.
		this.currentState = this.sm.CurrentState;
    }

    #region タップ
    // タップ時の制御
    void OnTappedScreen(Gesture gesture)
    {
        // A tap does nothing unless the current state has installed a handler. States set it on
        // entry and null it on exit, so a stale handler is not left for the next state.
        if (this.m_OnTappedScreen != null)
        {
            Debug.Log("OnTappedScreen Act = " + this.m_OnTappedScreen.Method.Name);
            this.m_OnTappedScreen();
        }
    }
    #endregion
    #region ボタンプレス
    void OnPressedButton()
    {
        // Uses the same dispatch for the button; states null m_OnPressedButtonAct on exit
        // alongside the tap handler.
        if (this.m_OnPressedButtonAct != null)
        {
            Debug.Log("OnPressedButton Act = " + this.m_OnPressedButtonAct.Method.Name);
            this.m_OnPressedButtonAct();
        }
    }
    #endregion

    /// <summary>
    /// リソース読み込み(指定の親の下に).
    /// </summary>
    public static void Load(string guiName, Transform _parent = null)
    {
        Debug.Log("guiName:" + guiName);
        // Instantiates the prefab found at Resources path Quest/BattleColosseum/ plus guiName. The
        // clone is renamed to guiName, which drops Unity's "(Clone)" suffix.
        GameObject window = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/BattleColosseum/" + guiName, typeof(GameObject)));
        window.name = guiName;

        // With a parent, local position and scale are reset so the window sits at the parent's
        // origin at unit size. Without one, it keeps the prefab's transform at scene root.
        if (_parent != null)
        {
            window.transform.parent = _parent;
            window.transform.localPosition = Vector3.zero;
            window.transform.localScale = Vector3.one;
        }

        window.SetActive(true);
    }

    /// <summary>
    /// リソース読み込み(指定の親の下に).
    /// </summary>
    public static void ResultStart(Transform _parent = null)
    {
        // Loads only when no instance is alive, so repeated calls while the screen exists do not
        // stack a second copy. The new object's Awake sets instance.
        if (NGUIBattleColosseumResult_Win.instance == null)
        {
            Load("NGUIBattleColosseumResult_Win", _parent);
        }
    }

    /// <summary>
    /// 初期化額.
    /// </summary>
    public void Init()
    {
        // リスト
        this.sm.Clear();
        // Each state gets enter, update and exit callbacks.
        this.sm.Add(State.INIT_ALL, this.INIT_ALL_OnEnter, this.INIT_ALL_OnUpdate, this.INIT_ALL_OnExit);
        this.sm.Add(State.ANIM_SMASH, this.ANIM_SMASH_OnEnter, this.ANIM_SMASH_OnUpdate, this.ANIM_SMASH_OnExit);
        this.sm.Add(State.POINT, this.POINT_OnEnter, this.POINT_OnUpdate, this.POINT_OnExit);
        this.sm.Add(State.EFFECT, this.EFFECT_OnEnter, this.EFFECT_OnUpdate, this.EFFECT_OnExit);
        this.sm.Add(State.REWARD, this.REWARD_OnEnter, this.REWARD_OnUpdate, this.REWARD_OnExit);
        this.sm.Add(State.RANKING, this.RANKING_OnEnter, this.RANKING_OnUpdate, this.RANKING_OnExit);
        this.sm.Add(State.REPLAY, this.REPLAY_OnEnter, this.REPLAY_OnUpdate, this.REPLAY_OnExit);
        this.sm.Add(State.EXIT, null, null, null);
        this.sm.SetState(State.INIT_ALL);
    }

    /// <summary>
    /// 終了判定
    /// </summary>
    public static bool IsFinished()
    {
		// Returns false both while the screen is running and after it is destroyed, since
		// OnDestroy nulls instance.
		if (NGUIBattleColosseumResult_Win.instance != null && NGUIBattleColosseumResult_Win.instance.sm.CurrentState == State.EXIT)
        {
            return true;
        }
        return false;
    }

    public void Clear()
    {
        // Hides all four panels, and REWARD_UpdateMask(0) deactivates the reward mask at zero
        // alpha.
        goPartyRoot.gameObject.SetActive(false);
        goRewardRoot.gameObject.SetActive(false);
        goPointRoot.gameObject.SetActive(false);
        goRankingRoot.gameObject.SetActive(false);
		REWARD_UpdateMask(0.0f);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void INIT_ALL_OnEnter()
    {
        // タップ処理
        this.m_OnTappedScreen = null;

        Debug.Log("INIT_ALL_OnEnter");

        // With dummy data on, IsWin keeps its inspector value and m_battleResult is not read.
        if (IsDebugUseDummy)
        {
        }
        else
        {
            m_battleResult = masterDataManager.Instance.colosseumQuestData.leagueBattleResult;
            IsWin = m_battleResult.Result == ColosseumQuestData.MATCH_RESULT.WIN;
        }

        goEffectWin.SetActive(false);
        goEffectLose.SetActive(false);

		// Runs on every pass through INIT_ALL, including the debug loop back from REWARD, so each
		// pass starts with every panel hidden.
		this.Clear();
        if (IsWin)
        {
            goEffect = goEffectWin;
        }
        else
        {
            goEffect = goEffectLose;
        }
		// The chosen effect stays hidden here until EFFECT_OnEnter turns it on.
		goEffect.SetActive(false);

        GameSoundManager.Instance.stopLoopSe();
        GameSoundManager.Instance.stopBGM();

        // Replay mode skips the whole result sequence and goes to REPLAY.
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM_REPLAY)
        {
            this.sm.Next(State.REPLAY);
        }
        else
        {
            this.sm.Next(State.EFFECT);
        }
    }

    private void INIT_ALL_OnUpdate()
    {
    }
    private void INIT_ALL_OnExit()
    {
    }

    /// <summary>
    /// ステート.
    /// </summary>
    private void ANIM_SMASH_OnEnter()
    {
        // A tap first shortcuts the party animation. Only a tap after it has finished moves on to
        // POINT.
        this.m_OnTappedScreen = ANIM_SMASH_OnTappedScreen;

        if (IsDebugUseDummy)
        {
            this.goPartyRoot.SetDummyData();
        }
        else
        {
            this.goPartyRoot.SetData(this.m_battleResult);
        }

        this.goPartyRoot.StartAnim();
        // Uses the panel's own WindowInAnim with the NGUICommonUI type, not the method in this
        // class.
        this.goPartyRoot.WindowInAnim(NGUICommonUI.WINDOW_EFFECT_TYPE.SLIDE_FR);
    }
    private void ANIM_SMASH_OnUpdate()
    {
    }
    private void ANIM_SMASH_OnExit()
    {
		sm.Resume();
        this.m_OnTappedScreen = null;
        this.m_OnPressedButtonAct = null;
    }
    /// <summary>
    /// タップ時
    /// </summary>
    private void ANIM_SMASH_OnTappedScreen()
    {
        if (this.goPartyRoot.IsFinished)
        {
            this.sm.SetState(State.POINT);
        }
        else
        {
            this.goPartyRoot.DoShortcut();
        }
    }

    /// <summary>
    /// エフェクト.
    /// </summary>
    private void EFFECT_OnEnter()
    {
        this.m_OnTappedScreen = EFFECT_OnTappedScreen;

        goEffect.SetActive(true);

        // A win plays one SE and starts the win BGM 4 seconds later; a loss plays another SE and
        // the lose BGM after 3 seconds. The coroutines run on this MonoBehaviour, so deactivating
        // it before the delay cancels the BGM.
        if (this.IsWin)
        {
            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_COLOSSEUM_4);
            StartCoroutine(delaySoundBgm(GameSoundManager._SOUND_BGM._SOUND_BGM_BATTLE_COLOSSEUM_RESULT, 4.0f));
        }
        else
        {
            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_COLOSSEUM_7);
            StartCoroutine(delaySoundBgm(GameSoundManager._SOUND_BGM._SOUND_BGM_BATTLE_COLOSSEUM_RESULT_LOSE, 3.0f));
        }
        // EFFECT_OnUpdate requests ANIM_SMASH unconditionally, so the effect's length is set by
        // this Wait, not by any check in the update.
        this.sm.Wait(3.0f);
    }
    private void EFFECT_OnUpdate()
    {
        this.sm.Next(NGUIBattleColosseumResult_Win.State.ANIM_SMASH);
    }
    private void EFFECT_OnExit()
    {
        this.m_OnTappedScreen = null;
        this.m_OnPressedButtonAct = null;
    }
    /// <summary>
    /// タップ時
    /// </summary>
    private void EFFECT_OnTappedScreen()
    {
        // A tap cuts the effect short: in replay mode it goes to REPLAY, otherwise straight to
        // ANIM_SMASH.
        if (GameManager.instance.GameMode == GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM_REPLAY)
        {
            this.sm.SetState(NGUIBattleColosseumResult_Win.State.REPLAY);
        }
        else 
        {
            Debug.Log("WWWWWWWWWWWWOOOOOOOOOOOOOOOO!!!!!!!");
            this.sm.SetState(NGUIBattleColosseumResult_Win.State.ANIM_SMASH);
        }
    }

    // BGMを遅らせて演出増強
    public static IEnumerator delaySoundBgm(GameSoundManager._SOUND_BGM _bgm, float time)
    {
        // Shared delay helpers; each must be started with StartCoroutine, because calling them
        // alone only creates the iterator.
        yield return new WaitForSeconds(time);
        GameSoundManager.Instance.playBGM(_bgm);
    }
    public static IEnumerator delaySoundSe(GameSoundManager._SOUND_SE _se, float time)
    {
        yield return new WaitForSeconds(time);
        GameSoundManager.Instance.playSE(_se);
    }

    /// <summary>
    /// 点数
    /// </summary>
    private void POINT_OnEnter()
    {
        this.m_OnTappedScreen = POINT_OnTappedScreen;

        if (IsDebugUseDummy)
        {
            if (IsWin)
            {
                goPointRoot.SetDummyData();
            }
            else
            {
                goPointRoot.SetDummyDataLose();
            }

            // With the dummy thresholds, 80 gives 100 and 120 gives 150. These results are only
            // logged; the dummy panel data comes from SetDummyData.
            int nextAchieveBefore = GetNextAchieve(80);
            int nextAchieveAfter = GetNextAchieve(120);

            _print("#### Achivement is ", 80, "->", nextAchieveBefore, nextAchieveAfter);

        }
        else
        {
            // Next thresholds before and after this battle go to the point panel. Going from 80 to
            // 120 points against {50, 100, 150} gives 100 then 150.
            int nextAchieveBefore = GetNextAchieve(m_battleResult.BeforeSumWinLeaguePoint);
            int nextAchieveAfter = GetNextAchieve(m_battleResult.SumWinLeaguePoint);
            _print("#### Achivement is ", m_battleResult.BeforeSumWinLeaguePoint, "->", nextAchieveBefore, nextAchieveAfter);
            goPointRoot.SetData(m_battleResult, nextAchieveBefore, nextAchieveAfter);
        }

        goPointRoot.StartAnim();
        goPointRoot.WindowInAnim(NGUICommonUI.WINDOW_EFFECT_TYPE.SLIDE_FR);
        goPartyRoot.WindowOutAnim(NGUICommonUI.WINDOW_EFFECT_TYPE.SLIDE_FL);
    }
    private void POINT_OnUpdate()
    {

        // Once the point animation ends, a treasure leads straight to REWARD. Otherwise the tap
        // handler switches from shortcut to exit and the machine is paused, so the next tap ends
        // the screen.
        if (goPointRoot.IsFinished)
        {
            if (goPointRoot.IsGetTreasure)
            {
                sm.Next(State.REWARD);
            }
            else
            {
                m_OnTappedScreen = POINT_OnPressButton;
                this.sm.Pause();
            }
        }

    }
    private void POINT_OnExit()
    {
        // Undoes the Pause from POINT_OnUpdate when leaving.
        sm.Resume();
        this.m_OnTappedScreen = null;
        this.m_OnPressedButtonAct = null;
    }
    private void POINT_OnPressButton()
    {
        sm.SetState(State.EXIT);
    }
    /// <summary>
    /// タップ時
    /// </summary>
    private void POINT_OnTappedScreen()
    {
        goPointRoot.DoShortcut();
    }



    /// <summary>
    /// 報酬
    /// </summary>
    private void REWARD_OnEnter()
    {
        // In REWARD a tap ends the screen, or loops in debug mode, at once; there is no shortcut
        // stage.
        m_OnTappedScreen = REWARD_OnPressButton;

        if (IsDebugUseDummy)
        {
            goRewardRoot.SetDummyData();
        }
        else
        {
            // Passes the reached and next thresholds for the new total. With {50, 100, 150} and
            // 120 points these are 100 and 150, and -1 fills either side when none applies.
            goRewardRoot.SetData(m_battleResult.Rewards, GetLastAchieve(m_battleResult.SumWinLeaguePoint), GetNextAchieve(m_battleResult.SumWinLeaguePoint));
        }
        goRewardRoot.StartAnim();


        goRewardRoot.WindowInAnim(NGUICommonUI.WINDOW_EFFECT_TYPE.POPUP);

        // Fades the mask alpha from 0 to 0.5. iTween calls REWARD_UpdateMask by its name string,
        // so renaming that method breaks the fade.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", 0.5f,
            "onupdate", "REWARD_UpdateMask"
        ));
    }
    private void REWARD_OnUpdate()
    {

    }
    private void REWARD_OnExit()
    {
        this.m_OnTappedScreen = null;
        this.m_OnPressedButtonAct = null;
        // Fades the mask back down. The final value of 0 makes REWARD_UpdateMask deactivate it.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0.5f,
            "to", 0,
            "onupdate", "REWARD_UpdateMask"
        ));
    }

    /// <summary>
    /// タップ時
    /// </summary>
    private void REWARD_OnPressButton()
    {
        // Debug loop: a win replays once as a loss, then exits. Outside dummy mode,
        // INIT_ALL_OnEnter overwrites IsWin from the battle result, so the flip only changes the
        // outcome with dummy data.
        if (IsDebugLoop && IsWin)
        {
            IsWin = !IsWin;
            sm.SetState(State.INIT_ALL);
        }
        else
        {
            sm.SetState(State.EXIT);
        }

    }

    private void REWARD_UpdateMask(float _x)
    {
            // At exactly 0 the mask is switched off rather than left active and invisible. At 0.25
            // it stays active with a quarter alpha.
            if (0 < _x)
            {
                texRewardMask.gameObject.SetActive(true);
            }
            else
            {
                texRewardMask.gameObject.SetActive(false);
            }
            texRewardMask.alpha = _x;
    }

    /// <summary>
    /// ランキング
    /// </summary>
    private void RANKING_OnEnter()
    {
        // Tap handling starts empty on entry; RANKING_OnUpdate fills it in.
        this.m_OnTappedScreen = null;

        if (IsDebugUseDummy)
        {
            goRankingRoot.SetDummyData();
        }
        else
        {
            goRankingRoot.SetData(m_battleResult);
        }

        this.goRankingRoot.WindowInAnim(NGUICommonUI.WINDOW_EFFECT_TYPE.SLIDE_FR);
        sm.Wait(0.5f);
    }
    private void RANKING_OnUpdate()
    {
        // Installed in the update rather than on entry, so a tap cannot reach
        // RANKING_OnTappedScreen until this state's update has run once.
        if (this.m_OnTappedScreen == null)
		{
            this.m_OnTappedScreen = this.RANKING_OnTappedScreen;
        }
    }
    private void RANKING_OnExit()
    {
        this.m_OnTappedScreen = null;
    }
    private void RANKING_OnTappedScreen()
    {
        this.sm.SetState(State.EXIT);
    }

    /// <summary>
    /// リプレイ
    /// </summary>
    private void REPLAY_OnEnter()
    {
        // Replay shows only the dimming mask at 0.5 alpha, using the same fade as REWARD.
        iTween.ValueTo(gameObject, iTween.Hash(
                "from", 0,
                "to", 0.5f,
                "onupdate", "REWARD_UpdateMask"
        ));
        // A tap ends at once; otherwise, after Wait(1.0f), REPLAY_OnUpdate moves to EXIT.
        this.m_OnTappedScreen = REWARD_OnTappedScreen;

        sm.Wait(1.0f);
    }
    private void REPLAY_OnUpdate()
    {
        sm.Next(State.EXIT);
    }
    private void REPLAY_OnExit()
    {
        this.m_OnTappedScreen = null;
    }

    private void REWARD_OnTappedScreen()
    {
        sm.SetState(State.EXIT);
    }





    //************************* 追加処理
    /// <summary>
    /// ウィンドウと共に出現するエフェクト
    /// </summary>
    /// <param name="_gameobject">Gameobject.</param>
    /// <param name="_type">Type.</param>
    /// <param name="_delay">Delay.</param>
    public void WindowInAnim(GameObject _gameobject, WINDOW_EFFECT_TYPE _type = WINDOW_EFFECT_TYPE.POPUP, float _delay = 0.0f)
    {
        // Only the starting x position and scale are overwritten; y and z keep their current
        // values in every case.
        Transform t = _gameobject.transform;
        Vector3 initScale = t.localScale;
        Vector3 initPos = t.localPosition;

        switch (_type)
        {
            // POPUP and DROP center the window on x and spring its scale to 1 over 0.3 seconds,
            // from 0.01 or from 2.0.
            case WINDOW_EFFECT_TYPE.POPUP:
                t.localPosition = new Vector3(0.0f, initPos.y, initPos.z);
                t.localScale = new Vector3(0.01f, 0.01f, 1.0f);
                iTween.ScaleTo(_gameobject, iTween.Hash(
                    "x", 1, "y", 1,
                    "time", 0.3f,
                    "islocal", true,
                    "easeType", "spring",
                    "delay", _delay
                ));
                break;
            case WINDOW_EFFECT_TYPE.DROP:
                t.localPosition = new Vector3(0.0f, initPos.y, initPos.z);
                t.localScale = new Vector3(2.0f, 2.0f, 1.0f);
                iTween.ScaleTo(_gameobject, iTween.Hash(
                    "x", 1, "y", 1,
                    "time", 0.3f,
                    "islocal", true,
                    "easeType", "spring",
                    "delay", _delay
                ));
                break;
            // The slides start 680 units off-center and spring the local x back to 0 over 0.3
            // seconds; scale is left as is.
            case WINDOW_EFFECT_TYPE.SLIDE_FR:
                _gameobject.transform.localPosition = new Vector3(680.0f, initPos.y, initPos.z);
                iTween.MoveTo(_gameobject, iTween.Hash(
                    "x", 0,
                    "time", 0.3f,
                    "islocal", true,
                    "easeType", "spring",
                    "delay", _delay
                ));
                break;
            case WINDOW_EFFECT_TYPE.SLIDE_FL:
                _gameobject.transform.localPosition = new Vector3(-680.0f, initPos.y, initPos.z);
                iTween.MoveTo(_gameobject, iTween.Hash(
                    "x", 0,
                    "time", 0.3f,
                    "islocal", true,
                    "easeType", "spring",
                    "delay", _delay
                ));
                break;
        }

        // Activated last, after the start pose is set, so the window never shows at its old pose.
        _gameobject.SetActive(true);
    }
}
