/*
 * Slides the endless-dungeon list view in from the right and back out, and fills its select panel
 * by calling AllBuild once for each stage of every world flagged as an endless dungeon.
 * SetCommonUI loads the parts template and the select panel, wires them together, sets the
 * clipping borders, builds the list and then records the view's resting local position. ResetView
 * returns the view to that position, so SetCommonUI has to run before ShowGUI or the slide-in ends
 * at the zero origin. Show and hide both tween over _AnimeTime, call AnimeComp on this object when
 * done, and set _AnimeState to Animation.
 */
using UnityEngine;

/// <summary>
/// 「専用ダンジョンリスト」のビュークラス
/// </summary>
public class GUIViewEndless_DungeonList : GUIViewEndlessBase
{
	/// <summary>
	/// Resting local position, captured at the end of SetCommonUI; it stays at zero until then.
	/// </summary>
	Vector3 _OriginePos = Vector3.zero;
	float		_AnimeTime = 0.5f;

	//Property----------------------------------------------------------
	public float AnimeTime
	{
		// Write-only: it sets the duration of later show and hide tweens, not of one already
		// running.
		set
		{
			_AnimeTime = value;
		}
	}

	//Function----------------------------------------------------------
	public override void ShowGUI()
	{
		// Snap back to the stored resting position first, so that position is the tween target
		// rather than wherever an earlier hide left the view.
		ResetView();
		if( null != _PartsObj )
			_PartsObj.SetActive(false);

		Vector3 pos = transform.localPosition;
		Vector3 szPos = pos;
		// Start two screen widths to the right; for example, on a 1280-pixel-wide screen the view
		// starts 2560 units right of its rest x and slides left to it.
		szPos.x += Screen.width *2f;
		transform.localPosition  = szPos;

		iTween.MoveTo( gameObject,
			iTween.Hash(
				"position",		pos,
				"time",				_AnimeTime,
				"islocal",		true,
				"easetype",		iTween.EaseType.linear,
				"oncomplete",		"AnimeComp",
		        "oncompletetarget",	gameObject
			));
		_AnimeState = AnimeState.Animation;

		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_ENDLESS_DUNGEON_7 );
	}
	protected override void Update()
	{ }

	/// <summary>
	/// 共通のUIを設定する
	/// </summary>
	public override void SetCommonUI()
	{
		GameObject pnlObj = null;
		// The template is loaded whether or not the select panel loads; its DungeonParts child
		// becomes the panel's row template.
		pnlObj = GUIManager.LoadCommonGUI( "Stage/Dungeon/Endless/Parts/GUIListPartsEndlessDungeon_DungeonList", gameObject );
		GameObject slctPnlObj = null;
		slctPnlObj = GUIManager.LoadCommonGUI( "Stage/Dungeon/Endless/Panel/GUISelectPanelEndlessDungeon_DungeonList", gameObject );
		if( null != slctPnlObj ) {
			_Panel = slctPnlObj.GetComponent< GUISelectPanelEndlessBase >();
			_Panel.SetParentListView2( gameObject );
			_Panel.TopBorder = _TopBorder;
			_Panel.BottomBorder = _BottomBorder;
			multilistViewObject[ 0 ] = slctPnlObj;

			_Panel.activeCollider = false;

			Transform trans = pnlObj.transform.FindChild( "DungeonParts" );
			_PartsObj = trans.gameObject;
			_Panel.selectParts = _PartsObj;
		}

		// ボーダーを設定
		int layer = LayerMask.NameToLayer( "2DGUI" );
		SetDrawClip( _TopBorder, DrawClip.STATE.CLIP_UP, -10.0f, 5.0f, layer, null );
		SetDrawClip( _BottomBorder, DrawClip.STATE.CLIP_DW, -10.0f, 5.0f, layer, null );

		GUISelectPanelEndless_DungeonList r = _Panel as GUISelectPanelEndless_DungeonList;
		if( null != r ) {
			// AllBuild runs once per stage, with that stage's dungeon list and its own stage id,
			// across every area of every endless world.
			foreach( UserWorldData wldData in masterDataManager.Instance.worldQuestData.userWorldDataList ) {
				if( wldData.IsEndlessDungeon ) {
					foreach( UserAreaData ar in wldData.AreaDataList ) {
						foreach( UserStageData std in ar.StageDataList ) {
							r.AllBuild( std.DungeonDataList , _Parent , std.StageId );
						}
					}
				}
			}
		}

		// Hide the template itself so only the built rows are shown; this relies on DungeonParts
		// having been found above.
		_PartsObj.SetActive(false);
		// Taken after loading and building, as the target that ResetView restores.
		_OriginePos = transform.localPosition;
	}

	public override void HideGUI()
	{
		Vector3 pos = transform.localPosition;
		Vector3 szPos = pos;

		// The target is two screen widths to the right; the tween starts 0.2 s later from the
		// current position.
		szPos.x += Screen.width *2f;
		transform.localPosition  = pos;

		iTween.MoveTo( gameObject,
			iTween.Hash(
				"position",		szPos,
				"time",				_AnimeTime,
				"islocal",		true,
				"easetype",		iTween.EaseType.linear,
				"delay",			0.2f,
				"oncomplete","AnimeComp",
		        "oncompletetarget", gameObject
			));
		_AnimeState = AnimeState.Animation;

		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_ENDLESS_DUNGEON_7 );
	}

	/// <summary>
	/// ビューをリセットする（状況によって上書き）
	/// </summary>
	public override void ResetView()
	{
		transform.localPosition = _OriginePos;
	}
}
