/*
 * Shows the event dungeon header with the player's kill ranking and subdue count, and slides it
 * between a shown and a hidden position. Awake fixes both positions; ShowGUI fills the counters
 * from masterDataManager; ShowLocator and HideLocator move the header through MoveWithTween, which
 * can also switch the object on or off.
 */
using UnityEngine;

/// <summary>
/// イベントダンジョンヘッダーGUI
/// </summary>
public class GUIEventDungeonHeader: GUICommon
{
	#region Constant
	private const float 	HIDE_TIME				= 0.5f;			   	// 消える時間
	private const float 	HIDE_POSITION_Y			= 200.0f;			// 消える高さ（VERTICAL SIZE に加算。）
	private const iTween.EaseType HIDE_EASE_TYPE	= iTween.EaseType.linear;
	#endregion

	#region Serialize Field
	[SerializeField] private GUIColosseumPt			uiColosseumPt_KillCount;
	[SerializeField] private GUIColosseumRank		uiColosseumRank_KillCount;
	[SerializeField] GameObject						goEventName	= null;

	#endregion

	#region Private Field

	private Vector3							originalPos		= Vector3.zero;	// 表示時座標
	private Vector3							hidePos			= Vector3.zero;	// 非表示時座標
	#endregion


	#region Public Method
	/// <summary>
	/// 表示時・非表示時の座標を設定する
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		// The scene position is shifted by VerticalSpaceSize and the hidden one sits
		// HIDE_POSITION_Y above it: for y 300 and a space size of 40, shown y is 340 and hidden y
		// is 540.
		originalPos	= new Vector3(transform.localPosition.x, transform.localPosition.y + GUIMain.VerticalSpaceSize, transform.localPosition.z);
		transform.localPosition = originalPos;
		hidePos = originalPos;
		hidePos.y	+= HIDE_POSITION_Y;
		if( null != goEventName ){
			goEventName.renderer.material.mainTexture = AssetManager.LoadTexture ("Images/EventName/event_name_top", 1, 1, TextureFormat.RGBA4444, false, false);
			// The event name is hidden when no event id is set.
			if( masterDataManager.Instance.worldQuestData.eventId == 0 ){
				goEventName.SetActive(false);
			}
		}


	}

	protected override void Update()
	{
		base.Update();
	}

	private void SetCommonUI()
	{
		// ランキング
		int	nRank	= masterDataManager.Instance.worldQuestData.eventKnockdownRank;
		uiColosseumRank_KillCount.SetNum( nRank );
		// A rank of 0 or below passes - as the out-of-rank text; any other rank passes 圏外.
		uiColosseumRank_KillCount.SetRankOutText(( nRank <= 0 ) ? "-" : "圏外" );

		// PT
		int	nSubdueNumber	= masterDataManager.Instance.worldQuestData.eventBossSubdueNumber;
		uiColosseumPt_KillCount.SetNum( nSubdueNumber );
	}
	#region GUICommon(abstract)
	/// <summary>
	/// メイン画面を表示にする
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		SetCommonUI();
	}

	/// <summary>
	/// メイン画面を非表示にする
	/// </summary>
	public override void HideGUI()
	{
		base.HideGUI();
	}
	#endregion
	#endregion

	#region Public Method

	/// <summary>
	/// ヘッダーを表示する
	/// </summary>
	public void ShowLocator(bool _anim = false, float _delay = 0 )
	{
		// Passing true switches the header on before it slides in.
		MoveWithTween( _anim, hidePos, originalPos, true, _delay );
	}

	/// <summary>
	/// ヘッダーを非表示にする
	/// </summary>
	public void HideLocator(bool _anim = false, bool? _setActive = null )
	{
		// With the default null the active state is left as it is.
		MoveWithTween( _anim, originalPos, hidePos, _setActive );
	}
	#endregion
	/// <summary>
	/// Tweenで移動
	/// </summary>
	private void MoveWithTween( bool _useTween, Vector3 _from, Vector3 _to, bool? _setActive = null, float _delay = 0 )
	{
		const bool 	TURUE	= true;
		iTween	itween	= this.GetComponent<iTween>();

		if( null != itween )
		{
			// Stopping and removing a running tween keeps an earlier move from overriding this
			// one.
			iTween.Stop(gameObject);
			DestroyObject( itween );
		}

		if( _useTween )
		{
			transform.localPosition	= _from;

			// The object is switched on before the tween starts, since iTween runs as a component
			// on this object.
			if( _setActive == TURUE )
			{	gameObject.SetActive( TURUE);
				iTween.MoveTo(gameObject, iTween.Hash(
					"y", _to.y, "time", HIDE_TIME, "delay", _delay, "islocal", true,
					"easetype", HIDE_EASE_TYPE));
			}
			else if( _setActive == false )
			{
				// Switching off waits for the move to end: iTween calls SetActiveOnMoved by name
				// with false on completion.
				iTween.MoveTo(gameObject, iTween.Hash(
					"y", _to.y, "time", HIDE_TIME, "delay", _delay, "islocal", true,
					"easetype", HIDE_EASE_TYPE,
					"oncomplete", "SetActiveOnMoved", "oncompleteparams", false));
			}
			else
			{
				iTween.MoveTo(gameObject, iTween.Hash(
					"y", _to.y, "time", HIDE_TIME, "delay", _delay, "islocal", true,
					"easetype", HIDE_EASE_TYPE));
			}
		}
		else
		{
			// Without a tween the position jumps to the target and _setActive is applied at once.
			transform.localPosition	= _to;
			if( _setActive.HasValue )
			{
				gameObject.SetActive( _setActive.Value );
			}
		}
	}
	/// <summary>
	/// Target of the oncomplete message set in MoveWithTween and found by name, so renaming it
	/// stops a hide from switching the object off.
	/// </summary>
	private void SetActiveOnMoved( bool _flag )
	{
		gameObject.SetActive( _flag );
	}

	void OnDestroy()
	{
		base.OnDestroy();

		if( null != uiColosseumPt_KillCount )
		{
			Util.ex2dGoClear( uiColosseumPt_KillCount.gameObject );
		}
		if( null != uiColosseumRank_KillCount )
		{
			Util.ex2dGoClear( uiColosseumRank_KillCount.gameObject );
		}
	}
}
