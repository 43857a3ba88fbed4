/*
 * Animates the colosseum result score board: league points, the running total toward the next
 * rank-up, and a treasure drop and opening. SetData, or a dummy setter, stores the before and
 * after values and the rank thresholds; StartAnim builds an INIT/ANIM/EXIT machine that Update
 * ticks. INIT_OnEnter pools six particle copies, resets the displays to their before values, hides
 * the treasure and rank-up objects, and queues ANIM after 0.3 s. ANIM runs Co_PointAnimation,
 * which waits 1 s, counts up or down by the sign of nMove and sets m_isFinished, and ANIM_OnUpdate
 * then moves to EXIT. DoShortcut raises m_WasShortcut, which stops the count loops from yielding
 * and ends Co_Wait; the coroutines clear it between stages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NGUIBattleColosseumResult_Point2 : NGUICommonUI {
	//inspector
	[SerializeField] private GameObject goScoreBoardPanel;				// 獲得ポイント-累計ポイントボード。
	[SerializeField] private GUIColosseumPt colosseumPt_Point;			// 闘技場ポイント表示用オブジェクト：現在値。
	[SerializeField] private GUIColosseumPt colosseumPt_Move;			// 闘技場ポイント表示用オブジェクト：変化値。
	[SerializeField] private GUIColosseumRank colosseumRank_Before;		// 闘技場ランク表示用オブジェクト：変化前
	[SerializeField] private GUIColosseumRank colosseumRank_After;		// 闘技場ランク表示用オブジェクト：変化後
	[SerializeField] private GUIColosseumPt colosseumPt_TotalPoint;		// 累計ポイント表示用オブジェクト。
	[SerializeField] private GUIColosseumPt colosseumPt_TotalPointRest;	// 次のランクアップポイント表示用オブジェクト。
	[SerializeField] private GameObject goBgForUp;						// ランクアップ表示用背景
	[SerializeField] private GameObject goEffectForUp;					// ランクアップ指定のエフェクト
	[SerializeField] private GameObject goTotalPoint;					// 累計ポイント
	[SerializeField] private GameObject goPoint;						// ポイント
	[SerializeField] private GameObject goColosseumTreasure;			// 闘技場報酬Object。
	[SerializeField] private GameObject goColosseumTreasureOpen;		// 闘技場報酬Object。
	[SerializeField] private GameObject goPointEffect;					// 粒子エフェクト。
	[SerializeField] private GameObject goAlreadyGetAll;				// 最高ランク達成表示Object
	//end of inspector
	
	//member value
	private List<GameObject> goParticles = new List<GameObject>();		// 粒子エフェクト。
	
	//ポイント数
	private int nMove;						// ポイント差分
	private int nPointBefore;				// 獲得前ポイント保持用。
	private int nPointAfter;				// 獲得後ポイント保持用。
	private int nTotalPointBefore;			// 獲得前累計ポイント保持用。
	private int nTotalPointAfter;			// 獲得後累計ポイント保持用。
	private int nTotalPointRestNext;		// 獲得後次のランクアップに必要なpt
	private int nAchiveBefore;				// 獲得前の次のランクアップ到達pt
	private int nAchiveAfter;				// 獲得後の次のランクアップ到達pt
	private int nTotalPointRest;			// 獲得前次のランクアップに必要なpt
	
	//報酬
	private bool bIsTreasureGet;			// 報酬が獲得できればtrue

	private bool bIsWin;					// 勝利ならtrue

	private bool bIsHeldRanking;			// 指定ランキング期間ならtrue
	
	
	/// <summary>
	/// Set by Co_PointAnimation when counting ends; ANIM_OnUpdate polls it to move to EXIT.
	/// </summary>
	private bool m_isFinished = false;
	/// 演出の早送りリクエストを受けたかどうか
	private bool m_WasShortcut = false;
	
	/// <summary>
	/// Makes the final particle burst play once, whether Co_GetTreasure or the end of Co_CountUp
	/// reaches it first; StartAnim resets it.
	/// </summary>
	private bool m_isFinishedEffect = false;
	/// 宝箱を取得したか
	private bool m_isGetTreasure = false;
	
	/// 宝箱を取得したか
	public bool IsGetTreasure
	{
		get	
		{
			return m_isGetTreasure;
		}
	}

	/// <summary>
	/// A copy of sm.CurrentState for the inspector; nothing in this class reads it back.
	/// </summary>
	[SerializeField] private State currentState;
	void Update() {
		sm.Update();
		currentState = sm.CurrentState;
	}

	private StateMachine<State> sm = new StateMachine<State>( false );

	public bool IsFinished {
		get {
			return sm.CurrentState == State.EXIT;
		}
	}

	public void FinishAnim()
	{
		// Jumps straight to EXIT; this method itself stops no coroutine.
		sm.SetState( State.EXIT );
	}
	
	// 演出のスキップを要求
	public void DoShortcut() {
		if( m_EnableShortcut ) {
			m_WasShortcut = true;
		}
	}
	
	// 演出をスキップを有効にするか
	private bool m_EnableShortcut = true;

	public void StartAnim()
	{
		m_isFinished = false;
		m_isFinishedEffect = false;
		// Re-registering after Clear lets each StartAnim replay from INIT.
		sm.Clear();
		sm.Add( State.INIT, INIT_OnEnter, INIT_OnUpdate, INIT_OnExit );
		sm.Add( State.ANIM, ANIM_OnEnter, ANIM_OnUpdate, ANIM_OnExit );
		sm.Add( State.EXIT, null, null, null );
		sm.SetState( State.INIT );
	}
	
	private enum State
	{
		INIT,
		ANIM,
		EXIT,
	}
	
	public void DumpLog()
	{
	}
	/// ダミーデータを設定
	public void SetDummyData()
	{
		// ポイント
		nPointBefore = 140;
		nPointAfter = 150;
		nMove = 10;
		// 報酬
		nTotalPointBefore = 140;
		nTotalPointAfter =150;
		nAchiveBefore = 150;
		nAchiveAfter = 150;
		// 150 − 140 gives 10 points still needed before the rank-up.
		nTotalPointRest = nAchiveBefore - nTotalPointBefore;
		bIsTreasureGet = true;
		bIsWin = true;
		bIsHeldRanking = true;
		
		// 設定。
		colosseumPt_Point.SetNum(nPointBefore);
		colosseumPt_TotalPoint.SetNum(nTotalPointBefore);
		colosseumPt_TotalPointRest.SetNum(nTotalPointRest);

		// A threshold of 0 or less means no next rank, so the all-achieved mark replaces the rest
		// counter.
		if(nAchiveAfter <= 0)
		{
			goAlreadyGetAll.SetActive(true);
			colosseumPt_TotalPointRest.gameObject.SetActive(false);
		}
		else
		{
			goAlreadyGetAll.SetActive(false);
			colosseumPt_TotalPointRest.gameObject.SetActive(true);
		}
		
		DumpLog();
	}
	/// ダミーデータを設定
	public void SetDummyDataLose()
	{
		// ポイント
		nPointBefore = 0;
		nPointAfter = 0;
		nMove = 0;
		// 報酬
		nTotalPointBefore = 170;
		nTotalPointAfter =170;
		nAchiveBefore = 100;
		nAchiveAfter = 100;
		// 100 − 170 gives −30; with nMove 0, no count runs to change it.
		nTotalPointRest = nAchiveBefore - nTotalPointBefore;
		bIsTreasureGet = false;
		bIsWin = false;
		bIsHeldRanking = false;
		
		// 設定。
		colosseumPt_Point.SetNum(nPointBefore);
		colosseumPt_TotalPoint.SetNum(nTotalPointBefore);
		colosseumPt_TotalPointRest.SetNum(nTotalPointRest);
		
		if(nAchiveAfter <= 0)
		{
			goAlreadyGetAll.SetActive(true);
			colosseumPt_TotalPointRest.gameObject.SetActive(false);
		}
		else
		{
			goAlreadyGetAll.SetActive(false);
			colosseumPt_TotalPointRest.gameObject.SetActive(true);
		}
		
		DumpLog();
	}

	/// データを設定
	public void SetData(ColosseumLeagueBattleResult _result, int _nextAchieveBefore, int _nextAchieveAfter)
	{
		_result.DumpLog();
		Debug.Log("=====================================================");
		// ポイント
		nPointBefore = _result.BeforeLeaguePoint;
		nPointAfter = _result.LeaguePoint;
		nMove = _result.MovePoint;
		// 累計pt
		nTotalPointBefore = _result.BeforeSumWinLeaguePoint;
		nTotalPointAfter = _result.SumWinLeaguePoint;
		//次のランクアップまでに必要なpt
		nAchiveBefore = _nextAchieveBefore;
		nAchiveAfter = _nextAchieveAfter;
		// For example, a threshold of 150 with a total of 140 gives 10, so in Co_CountUp the rest
		// reaches 0 on the tenth step.
		nTotalPointRest = _nextAchieveBefore - nTotalPointBefore;
		
		// 宝箱獲得数
		bIsTreasureGet = 0 < _result.Rewards.Length;

		if(nAchiveAfter <= 0)
		{
			goAlreadyGetAll.SetActive(true);
			colosseumPt_TotalPointRest.gameObject.SetActive(false);
		}
		else
		{
			goAlreadyGetAll.SetActive(false);
			colosseumPt_TotalPointRest.gameObject.SetActive(true);
		}
		
		bIsWin = _result.Result == ColosseumQuestData.MATCH_RESULT.WIN;
		
		// 設定。
		colosseumPt_Point.SetNum(nPointBefore);
		colosseumPt_TotalPoint.SetNum(nTotalPointBefore);
		colosseumPt_TotalPointRest.SetNum(nTotalPointRest);

		//ランキング開催中か
		bIsHeldRanking = masterDataManager.Instance.colosseumQuestData.leagueHeader.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.OPEN_RANKING;
		
		DumpLog();
	}
	void INIT_OnEnter () {
		//エフェクト準備
		foreach(GameObject go in goParticles)
		{
			Destroy (go);
		}
		goParticles.Clear();
		goPointEffect.SetActive (false);
		// Six pooled copies; PlayEffect takes the first inactive one and shows nothing if all six
		// are active.
		for (int i = 0; i < 6; i++) {
			GameObject go = Instantiate( goPointEffect ) as GameObject;
			go.SetActive(false);
			goParticles.Add (go);
		}
		
		// 数値初期化。
		colosseumPt_Move.SetNum(0);
		colosseumPt_TotalPoint.SetNum(nTotalPointBefore);
		colosseumPt_TotalPointRest.SetNum(nTotalPointRest);
		Util.SetLocalY (goScoreBoardPanel.transform, 0f);
		// Uses the threshold from before the match, whereas SetData sets the same mark from the
		// threshold after it.
		goAlreadyGetAll.SetActive(nAchiveBefore <= 0);
		
		goColosseumTreasure.SetActive(false);
		goColosseumTreasureOpen.SetActive(false);
		m_isGetTreasure = false;
		
		goBgForUp.SetActive (false);
		goEffectForUp.SetActive (false);
		
		//ランキング開催中でなければ、総合、着順を非表示にする
		if (!bIsHeldRanking) {
			// Y 1000000 moves the total-point board far out of view instead of deactivating it.
			Util.SetY(goTotalPoint.transform, 1000000f);
			Util.SetLocalX(goPoint.transform, 0f);
		}
		
		// ANIM starts after the 0.3 s Wait.
		sm.Next( State.ANIM );
		sm.Wait( 0.3f );
	}
	void INIT_OnUpdate(){}
	void INIT_OnExit(){}
	void INIT_OnPressButton(){
	}
	
	void ANIM_OnEnter () {
		StartCoroutine( Co_PointAnimation() );
		// The win background appears at the start of ANIM whatever the size of nMove.
		if (bIsWin) {
			goBgForUp.SetActive(true);
		}
	}
	
	void ANIM_OnUpdate() {
		if( m_isFinished ) {
			sm.Next( State.EXIT );
		}
	}
	
	void ANIM_OnExit() {
		goColosseumTreasure.SetActive(false);
		goColosseumTreasureOpen.SetActive(false);
	}
	
	void ANIM_OnPressButton () {
	}
	
	/// ポイントのアニメーション
	private IEnumerator Co_PointAnimation()
	{
		yield return StartCoroutine( Co_Wait (1f) );
		// With nMove 0 neither count runs, so the animation finishes right after the one-second
		// wait.
		if (0 < nMove)
		{
			yield return StartCoroutine(Co_CountUp());
		}
		else if (nMove < 0)
		{
			yield return StartCoroutine(Co_CountDown());
		}
		m_isFinished = true;
	}
	
	/// ポイントのカウントアップアニメーション
	private IEnumerator Co_CountUp()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EXP_COUNTUP, true, false, 3);
		
		// 増減値カウント用。
		
		int iMove = nMove;
		
		// The first phase counts only the change display, one per frame: nMove 10 shows 1 to 10
		// over ten frames, or all in one frame once a shortcut is raised.
		int iTmpMove = 0;
		
		m_isGetTreasure = false;
		
		// アニメーション。
		int nGetPoint = Mathf.Abs(iMove);
		while(0 < nGetPoint) {
			nGetPoint--;
			
			iTmpMove++;
			
			this.colosseumPt_Move.SetNum(iTmpMove);
			
			if (!m_WasShortcut)
			{
				yield return null;
			}
		}
		
		GameSoundManager.Instance.stopLoopSe();
		
		yield return StartCoroutine( Co_Wait (0.5f) );	//演出
		
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EXP_COUNTUP, true, false, 3);
		
		// The second phase moves points, total and rest one step per frame for each point of
		// nMove.
		while(0 < iMove) {
			iMove --;
			this.nPointBefore ++;
			this.nTotalPointBefore ++;
			this.nTotalPointRest --;
			
			this.colosseumPt_Point.SetNum( this.nPointBefore );
			
			this.colosseumPt_TotalPoint.SetNum( this.nTotalPointBefore );
			//ランキング開催中であれば累計ポイントを表示する
			if (bIsHeldRanking) {
				// The rest is shown only while it is non-negative; for example, with 140 before, a
				// threshold of 150 and nMove 15, it reaches 0 on step 10.
				if (0 <= this.nTotalPointRest)
				{
					this.colosseumPt_TotalPointRest.SetNum( this.nTotalPointRest, GUIColosseumNum.COLOR_TYPE.PLUS );
					
					// Reaching exactly 0 triggers the rank-up effect and, if rewards exist, the
					// treasure drop; the rest then becomes the gap between thresholds, for example
					// 200 − 150 = 50, and keeps falling over the remaining steps.
					if (this.nTotalPointRest == 0)
					{
						//次ランクへの必要ポイント数がゼロになったら
						goEffectForUp.SetActive (true);
						PlayEffect (this.colosseumPt_TotalPointRest.transform);
						if( bIsTreasureGet ) {
							GameSoundManager.Instance.stopLoopSe();
							// The loop sound stops during the drop and restarts only if steps
							// remain.
							yield return StartCoroutine (Co_GetTreasure ());
							
							if (0 < iMove)
							{
								GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EXP_COUNTUP, true, false, 3);
							}
							// Set after the drop, so the opening stage runs once counting has
							// ended.
							m_isGetTreasure = true;
						}
						
						this.nTotalPointRest = nAchiveAfter - nAchiveBefore;
						Debug.Log ("NextAchieve to " + this.nTotalPointRest + " (" + nAchiveAfter + ")");
						this.colosseumPt_TotalPointRest.SetNum( this.nTotalPointRest, GUIColosseumNum.COLOR_TYPE.PLUS );
						
						// Equal thresholds give a gap of 0, so the all-achieved mark is shown.
						if(nTotalPointRest <= 0)
						{
							goAlreadyGetAll.SetActive(true);
							colosseumPt_TotalPointRest.gameObject.SetActive(false);
						}
						else
						{
							goAlreadyGetAll.SetActive(false);
							colosseumPt_TotalPointRest.gameObject.SetActive(true);
						}
					}
				}
			}

			if (!m_WasShortcut)
			{
				yield return null;
			}
		}
		
		GameSoundManager.Instance.stopLoopSe();

		//エフェクトと最終演出
		if (!m_isFinishedEffect)
		{
			m_isFinishedEffect = true;
			PlayEffect (this.colosseumPt_Point.transform);
			// The total-point burst plays without sound, so the pair makes a single sound.
			PlayEffect (this.colosseumPt_TotalPoint.transform, false);
		}
		
		// Final values come from the stored after-values, so the display ends at the result's
		// figures whatever the stepping reached.
		this.colosseumPt_Move.SetNum(nMove);
		this.colosseumPt_Point.SetNum( this.nPointAfter );
		this.colosseumPt_TotalPoint.SetNum( this.nTotalPointAfter );
		
		// Cleared so that the treasure stage below waits for a fresh DoShortcut.
		m_WasShortcut = false;
		
		//報酬ゲットしたら開封演出
		if (m_isGetTreasure)
		{
			// Waits, for as long as it takes, until DoShortcut sets the flag, then opens the
			// treasure.
			while(!m_WasShortcut)
			{
				yield return null;
			}
			yield return StartCoroutine (Co_GetTreasureOpen ());
		}
	}
	
    /// ポイントのカウントダウンアニメーション
	private IEnumerator Co_CountDown()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EXP_COUNTUP, true, false, 3);
		
		// 増減値カウント用。
		int iMove = nMove;
		
		int iTmpMove = 0;
		
		// The change display is drawn in the MINUS colour from the start.
		this.colosseumPt_Move.SetNum(0, GUIColosseumNum.COLOR_TYPE.MINUS);
		
		m_isGetTreasure = false;
		
		// アニメーション。
		int nGetPoint = Mathf.Abs(iMove);
		while(0 < nGetPoint) {
			nGetPoint--;
			this.colosseumPt_Move.SetNum(--iTmpMove, GUIColosseumNum.COLOR_TYPE.MINUS);

			if (!m_WasShortcut)
			{
				yield return null;
			}
		}
		
		GameSoundManager.Instance.stopLoopSe();
		
		yield return StartCoroutine( Co_Wait (0.5f) );	//演出
		
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_EXP_COUNTUP, true, false, 3);
		
		while(iMove < 0) {
			iMove ++;
			// Points never drop below 0: with 5 before and nMove −8, stepping stops after 5, and
			// nPointAfter is then shown.
			if (0 < nPointBefore)
			{
				this.colosseumPt_Point.SetNum( --this.nPointBefore, GUIColosseumNum.COLOR_TYPE.MINUS );
			}
			else
			{
				break;
			}

			if (!m_WasShortcut)
			{
				yield return null;
			}
		}
		
		this.colosseumPt_Move.SetNum(nMove, GUIColosseumNum.COLOR_TYPE.MINUS);
		this.colosseumPt_Point.SetNum( this.nPointAfter, GUIColosseumNum.COLOR_TYPE.MINUS );
		
		GameSoundManager.Instance.stopLoopSe();
		
		PlayEffect ( this.colosseumPt_Point.transform );
	}
	
	/// エフェクトの再生
	private void PlayEffect(Transform _t, bool _se=true)
	{
		// Find returns null when all six copies are active; then only the sound, if requested,
		// plays.
		GameObject go = goParticles.Find(x => x.activeSelf == false);
		
		if( go != null ) {
			go.SetActive(true);
			Util.SetX(go.transform, _t.position.x);
			Util.SetY(go.transform, _t.position.y);
			Util.SetZ(go.transform, _t.position.z);
		}
		
		if (_se)
		{
			GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SCORE_SKIP, false, false, 3);
		}
	}
	private IEnumerator Co_GetTreasure () {
		m_WasShortcut = false;
		
		// Shifts the score board by −0.5 on y over 0.3 s at linear speed as the treasure appears.
		iTween.MoveAdd (goScoreBoardPanel, iTween.Hash ("y", -0.5, "time", 0.3f, "easeType", iTween.EaseType.linear));
		goColosseumTreasure.SetActive(true);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TREASURE_DROP, false, false, 3);
		
		//演出
		yield return StartCoroutine( Co_Wait (0.3f) );
		//エフェクトと最終演出
		if (!m_isFinishedEffect)
		{
			m_isFinishedEffect = true;
			PlayEffect (this.colosseumPt_Point.transform);
			PlayEffect (this.colosseumPt_TotalPoint.transform, false);
		}
		
		//演出
		yield return StartCoroutine( Co_Wait (3.0f) );
	}

	private IEnumerator Co_GetTreasureOpen () {
		m_WasShortcut = false;
		
		goColosseumTreasureOpen.SetActive(true);
		
		//演出
		yield return StartCoroutine( Co_Wait (0f) );
		goColosseumTreasure.SetActive(false);
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_TREASURE_OPEN, false, false, 3);
		// Schedules a second sound 0.6 s later without waiting for it.
		StartCoroutine(NGUIBattleColosseumResult_Win.delaySoundSe(GameSoundManager._SOUND_SE._SOUND_SE_LOGIN_BONUS_START, 0.6f));
		
		//演出
		yield return StartCoroutine( Co_Wait (3.0f) );
		goColosseumTreasure.SetActive(false);
	}
	private IEnumerator Co_Wait (float _t) {
		// Clears any earlier request so that only a DoShortcut during this wait cuts it short; the
		// clear at the end keeps the request from reaching the next stage.
		m_WasShortcut = false;
		while(!m_WasShortcut && 0 < _t ) {
			_t -= Time.deltaTime;
			yield return 0;
		}
		m_WasShortcut = false;
	}
}
