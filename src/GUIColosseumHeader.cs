/*
 * Header for the colosseum screens. ShowGUI fills the period text, title, points and rank from the
 * league header in masterDataManager, and decides whether maintenance is active. Update then
 * refreshes the countdown text every frame. Once both maintenance flags are set, Update opens the
 * maintenance dialog a single time. ShowLocator and HideLocator slide the header between its
 * resting position and a position HIDE_POSITION_Y higher, either instantly or with iTween. In the
 * shown code, the second flag is set only by OnMoveStart, which is the onstart callback of the
 * tween that MoveWithTween starts when _setActive is true.
 */
using UnityEngine;

public class GUIColosseumHeader : GUICommon
{
	/// <summary>
	/// Duration of the slide, passed to iTween as its time.
	/// </summary>
	private const		float		HIDE_TIME		= 0.5f;
	/// <summary>
	/// Offset added to the resting y to get the hidden y; for example, a resting y of 300 gives a
	/// hidden y of 500.
	/// </summary>
	private const		float		HIDE_POSITION_Y	= 200f;	//!< 下段背景が出現するY位置
	private const		iTween.EaseType	HIDE_EASE_TYPE	= iTween.EaseType.linear;

	[SerializeField]    GameObject			goHeader;		//!< ヘッダ
	[SerializeField]    GameObject			goBG;			//!< ヘッダBG
	[SerializeField]    GameObject			goTitleHeld;	//!< タイトル（開催中）
	[SerializeField]    GameObject			goTitleNotHeld;	//!< タイトル（開催前）
	[SerializeField]    GameStringsFont		gsfHeldDate;	//!< (開催予定)開催期間
	[SerializeField]    GUIColosseumPt		uiColosseumPt;	//!< 現在獲得中のポイント
	[SerializeField]    GUIColosseumRank	uiColosseumRank;//!< 現在のランク
	/// <summary>
	/// Set in the inspector to force maintenance on, regardless of the league status.
	/// </summary>
	[SerializeField]	bool				IsMaintenance	= false;	//!< メンテ中かどうか	
	
	/// <summary>
	/// Set by SetCommonUI from the league status and cleared once the dialog has been shown.
	/// </summary>
	bool				m_isMaintenanceNow	= false;	//!< メンテはじまり
	/// <summary>
	/// Armed by the OnMoveStart tween callback, so the dialog waits until the header starts sliding
	/// in.
	/// </summary>
	bool				m_canShowMaintenance= false;	//!< 画面遷移可能
	Vector3				originalPos;
	Vector3				hidePos;

	protected override void Awake()
	{
		base.Awake();
		
		SetTitle("テスト");
		SetActiveResult(false);
		SetActiveRankup(false);
		SetActiveBG(true);

		// The resting position is the authored position shifted in y by GUIMain.VerticalSpaceSize.
		// It is applied at once, and Awake must run before the locator methods read originalPos or
		// hidePos.
		originalPos = new Vector3(
			goHeader.transform.localPosition.x ,
			goHeader.transform.localPosition.y + GUIMain.VerticalSpaceSize,
			goHeader.transform.localPosition.z
		);
		goHeader.transform.localPosition = originalPos;

		hidePos = originalPos;
		hidePos.y += HIDE_POSITION_Y;
	}

	protected override void Update ()
	{
		base.Update ();

		// カウントダウン　または　メンテはじまるまで(0秒になるタイミング)
		if( m_isMaintenanceNow == true &&  m_canShowMaintenance ){
			Debug.Log( "Maintenance!!!!!!!!!!!!" + m_isMaintenanceNow + IsMaintenance );
			// Both flags are cleared before the dialog opens, so it appears once until ShowGUI and
			// a new slide-in arm it again.
			m_canShowMaintenance= false;
			m_isMaintenanceNow = false;		// 画面一つにつき 一度行えばよい
			// メンテナンス開始
			GUIMain.ShowCommonDialog( ( iButton) => {
				// Whichever button is pressed, the dialog callback requests the world-select
				// screen.
				GUIMain.ConnectReqScreenWorldSelect();
				}, "CMDColosseumMaitenance", true);
		}

		ColosseumLeagueHeader header = masterDataManager.Instance.colosseumQuestData.leagueHeader;
		switch (header.OpenStatus) {
		//	ランキング期間
		case ColosseumLeagueHeader.OPEN_STATUS.OPEN_RANKING:
			// During ranking, a negative remaining time shows the not-held title and the
			// preparation text. From 0 up to under 86400 it shows the remaining-time text.
			// Otherwise the period text from SetCommonUI stays.
			if (header.RemainingTime < 0) {
				//	開催直前
				bool bAfter = false;
				goTitleHeld.SetActive(bAfter);
				goTitleNotHeld.SetActive(!bAfter);
				gsfHeldDate.text = header.PreparationTimeText;
			} else if (header.RemainingTime < 86400) {
				//	開催日当日
				gsfHeldDate.text = header.RemainingTimeText;
			}
			break;
		//	開催中
		case ColosseumLeagueHeader.OPEN_STATUS.OPEN:
			// While open, a negative remaining time leaves the display unchanged.
			if (header.RemainingTime < 0) {
			} else if (header.RemainingTime < 86400) {
				//	開催日当日
				gsfHeldDate.text = header.RemainingTimeText;
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// 結果ボタン表示
	/// </summary>
	public void SetActiveResult( bool flg = false )
	{
	}
	
	/// <summary>
	/// 昇格システム表示
	/// </summary>
	public void SetActiveRankup( bool _bFlag = false )
	{
	}
	
	/// <summary>
	/// ヘッダ背景のON/OFF
	/// </summary>
	public void SetActiveBG( bool flg = false )
	{
		goBG.SetActive( flg );
	}
	
	/// <summary>
	/// タイトル表示の切替
	/// </summary>
	public void SetTitle( string _sTitle = "" )
	{
	}
	
	/// <summary>
	/// 表示する情報の設定
	/// </summary>
	private void SetCommonUI()
	{
		ColosseumLeagueHeader header = masterDataManager.Instance.colosseumQuestData.leagueHeader;
		// The held title is shown only for OPEN_RANKING; every other status shows the not-held
		// title.
		bool isHeld = header.OpenStatus == ColosseumLeagueHeader.OPEN_STATUS.OPEN_RANKING;
		gsfHeldDate.text = header.OpenTime;	// 開催期間
		goTitleHeld.SetActive(isHeld);
		goTitleNotHeld.SetActive(!isHeld);

		uiColosseumPt.SetNum( header.LeaguePoint ); 				// ポイント
		uiColosseumRank.SetNum( header.Rank );						// ランク

		// && binds tighter than ||, so this is true when the status is none of OPEN_RANKING, OPEN
		// or PREPARATION, or whenever IsMaintenance is set.
		m_isMaintenanceNow	= ( header.OpenStatus != ColosseumLeagueHeader.OPEN_STATUS.OPEN_RANKING )
							  && ( header.OpenStatus != ColosseumLeagueHeader.OPEN_STATUS.OPEN )
							  && ( header.OpenStatus != ColosseumLeagueHeader.OPEN_STATUS.PREPARATION )
							  || IsMaintenance;
		// The message is stored in a static on CMDColosseumMaitenance so the dialog opened in
		// Update can show it.
		CMDColosseumMaitenance.MaintenanceMessage = Misc.AdjustReturnKeyWord(header.Message);
		Debug.Log( "SetCommonUI!!!!!!!!!!!! mentainance? " + m_isMaintenanceNow + IsMaintenance + IsMaintenance + header.OpenStatus );
	} 

	/// <summary>
	/// ヘッダーの描画
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		SetCommonUI();
	}

	/// <summary>
	/// ヘッダーの描画を隠す
	/// </summary>
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	/// <summary>
	/// ヘッダーを表示する
	/// </summary>
	public void ShowLocator(bool _anim = false, float _delay = 0)
	{
		// The header always starts from the hidden position. Passing true activates it before the
		// tween and wires OnMoveStart.
		MoveWithTween(_anim, hidePos, originalPos, /* setActive= */ true, _delay);
	}
		
	/// <summary>
	/// ヘッダーを隠す
	/// </summary>
	public void HideLocator(bool _anim = false, bool? _setActive = null)
	{
		// With null, the header moves without changing its active state. With false, it is
		// deactivated when the tween completes. With true, it is activated and OnMoveStart is
		// wired.
		MoveWithTween(_anim, originalPos, hidePos, _setActive);
	}
	
	/// <summary>
	/// ヘッダーの移動（演出付きか否か選択）
	/// </summary>
	private void MoveWithTween(bool _useTween, Vector3 _from, Vector3 _to, bool? _setActive = null, float _delay = 0)
	{
		const bool	VALUE_TRUE = true;
		// iTween を削除
		iTween itWork = goHeader.GetComponent<iTween>();
		// Any running tween is stopped and its component destroyed first, so the new MoveTo does
		// not compete with an older one on the same object.
		if (null != itWork)
		{
			iTween.Stop(goHeader);
			DestroyObject(itWork);
		}
		
		// アクティブ状態を引数で指定があったか？
		if (_useTween)
		{
			// An animated move always snaps to _from first, whatever position the header had.
			goHeader.transform.localPosition = _from;
			// Comparing the nullable with true excludes null, so only an explicit true reaches
			// this branch.
			if( _setActive == VALUE_TRUE && _setActive != null )
			{
				goHeader.SetActive( true );
				iTween.MoveTo(
					goHeader,
					iTween.Hash(
						"y",			_to.y,
						"time",			HIDE_TIME,
						"delay",		_delay,
						"islocal",		true,
						"easetype",		HIDE_EASE_TYPE,
						"onstart",		"OnMoveStart",
						"onstarttarget",this.gameObject
					)
				);
			}else if (!_setActive == VALUE_TRUE && _setActive != null) {
				// This branch is reached only for an explicit false: negating a false nullable
				// gives true, and negating null stays null.
				iTween.MoveTo(
					goHeader,
					iTween.Hash(
						"y",			_to.y,
						"time",			HIDE_TIME,
						"delay",		_delay,
						"islocal",		true,
						"easetype",		HIDE_EASE_TYPE,
						"oncomplete",	"SetActiveOnMoved",
						"oncompleteparams",	false,
						"oncompletetarget",	this.gameObject
					)
				);
			}
			else 
			{
				// With null, the tween only moves the header and its active state is left as it
				// is.
				iTween.MoveTo(
					goHeader,
					iTween.Hash(
						"y",			_to.y,
						"time",			HIDE_TIME,
						"delay",		_delay,
						"islocal",		true,
						"easetype",		HIDE_EASE_TYPE
					)
				);
			}
		}
		else	// 演出なし = 即時切り替え
		{
			// An instant move ignores _setActive and _delay and simply places the header at _to.
			goHeader.transform.localPosition = _to;
		}
	}
	
	/// <summary>
	/// Called by iTween as the oncomplete target, with false as the parameter, to hide the header
	/// once it has slid away.
	/// </summary>
	void SetActiveOnMoved(bool _flag)
	{
		goHeader.SetActive(_flag);
	}

	void OnMoveStart()
	{
		Debug.Log("OnMoveStart!!!!!!!!!!!!" + m_isMaintenanceNow + IsMaintenance);
		// Arms the one-shot maintenance dialog that Update checks each frame.
		m_canShowMaintenance = true;
	}

	public void SetActiveHeaderButton( bool _flag )
	{
	}

}
