/*
 * Runs the endless-dungeon main menu: a panel of friends' endless-dungeon history slides in from
 * the right, and a button slides in from the left. SetCommonUI builds the panel only once, under
 * _PanelRoot or under this object, and records the resting positions of the button and the root;
 * later calls only play a sound and return. ShowGUI restores those positions and then tweens both
 * items in from off-screen after a 0.2 s delay. HideGUI tweens them back out in the opposite
 * directions. Every tween calls AnimeComp on this object, so when both items exist it is called
 * twice.
 */
using UnityEngine;


/// <summary>
/// 「専用ダンジョンメインメニュー」のビュークラス
/// </summary>
public class GUIViewEndless_MainMenu : GUIViewEndlessBase
{
	[SerializeField]GameObject		_Button;
	[SerializeField]GameObject		_PanelRoot;
	/// <summary>
	/// Label shown when no friend history exists; it is cleared when there is history.
	/// </summary>
	[SerializeField]GameStringsFont NoFriend;

	float									_AnimeTime = 0.5f;
	/// <summary>
	/// Resting positions recorded by the first SetCommonUI and restored by ResetView; being
	/// serialized, inspector values apply until they are recorded.
	/// </summary>
	[SerializeField]Vector3 _ButtonOrigine = Vector3.zero;
	[SerializeField]Vector3 _PanelRootOrigine = Vector3.zero;

	//Property----------------------------------------------------------
	public float AnimeTime
	{
		set
		{
			_AnimeTime = value;
		}
	}

	//Function----------------------------------------------------------
	public override void ShowGUI()
	{
		// Called on every open, but only the first call builds the panel; later calls play the
		// sound and return early.
		SetCommonUI();
		_PartsObj.SetActive(false);

		base.ShowGUI();

		// Put both items back at their recorded positions before pushing them off-screen, so each
		// tween starts from a known place.
		ResetView();

		if( null != _PanelRoot ) {
			Vector3 pos = _PanelRoot.transform.localPosition;
			Vector3 szPos = pos;
			szPos.x += Screen.width *2f;
			_PanelRoot.transform.localPosition  = szPos;

			// The target x is forced to 0 whatever the resting x was; y and z keep their resting
			// values.
			pos.x = 0.0f;
			iTween.MoveTo( _PanelRoot.gameObject,
			              iTween.Hash(
				"position",		pos,
				"time",				_AnimeTime,
				"islocal",		true,
				"easetype",		iTween.EaseType.linear,
				"delay", 0.2f,
				"oncomplete",		"AnimeComp",
				"oncompletetarget",	gameObject
			));
		}

		if( null != _Button ) {
			Vector3 pos = _Button.transform.localPosition;
			Vector3 szPos = pos;
			// The button starts two screen widths to the left, opposite to the panel.
			szPos.x -= Screen.width *2f;
			_Button.transform.localPosition  = szPos;

			pos.x = 0.0f;
			iTween.MoveTo( _Button.gameObject,
			              iTween.Hash(
				"position",		pos,
				"time",				_AnimeTime,
				"islocal",		true,
				"easetype",		iTween.EaseType.linear,
				"delay", 0.2f,
				"oncomplete",		"AnimeComp",
				"oncompletetarget",	gameObject
			));
		}

		// Mark the view as animating only when at least one tween was started.
		if( null != _Button || null != _PanelRoot ) {
			_AnimeState = AnimeState.Animation;
		}
	}

	/// <summary>
	/// 共通のUIを設定する
	/// </summary>
	public override void SetCommonUI()
	{
		Debug.Log("Call SetCommonUI");
		GameObject rootObj = _PanelRoot;
		// Panel already built: play the sound and keep the stored origins. The first call, which
		// builds, plays no sound here.
		if( null != _Panel ) {
			GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_ENDLESS_DUNGEON_7 );
			return;
		}
		// With no panel root, the parts and panel load under this object, and this object's
		// position becomes the stored root origin.
		if( null == rootObj )
			rootObj = gameObject;
		GameObject pnlObj = null;
		pnlObj = GUIManager.LoadCommonGUI( "Stage/Dungeon/Endless/Parts/GUIListPartsEndlessDeungeon_MainMenu", rootObj );
		GameObject slctPnlObj = null;
		slctPnlObj = GUIManager.LoadCommonGUI( "Stage/Dungeon/Endless/Panel/GUISelectPanelEndlessDungeon_MainMenu", rootObj );
		if( null != slctPnlObj ) {
			_Panel = slctPnlObj.GetComponent< GUISelectPanelEndlessBase >();
			_Panel.SetParentListView2( gameObject );
			_Panel.TopBorder = _TopBorder;
			_Panel.BottomBorder = _BottomBorder;
			multilistViewObject[ 0 ] = slctPnlObj;

			Transform trans = pnlObj.transform.FindChild( "DungeonParts" );
			_PartsObj = trans.gameObject;
			_Panel.selectParts = _PartsObj;
		}

		// ボーダーを設定
		int layer = LayerMask.NameToLayer( "2DGUI" );
		SetDrawClip( _TopBorder, DrawClip.STATE.CLIP_UP, -10.0f, 20.0f, layer, rootObj );
		SetDrawClip( _BottomBorder, DrawClip.STATE.CLIP_DW, -10.0f, 20.0f, layer, rootObj );

		// The cast yields null for any other panel type, and then the history build and the
		// no-friend message are both skipped.
		GUISelectPaneleEndless_MainMenu r = _Panel as GUISelectPaneleEndless_MainMenu;
		if( null != r ) {
			EndlessDungeonFriendHistory[] arry = masterDataManager.Instance.worldQuestData.endlessDungeonFriendHistory;
			r.AllBuild( arry );

			// With no history entries, show the no-friend message and switch off the panel's
			// collider.
			if( 0 < arry.Length ) {
				NoFriend.text = string.Empty;
			} else {
				NoFriend.text = "フレンドが未挑戦です";
				r.activeCollider = false;
			}
		}

		_PartsObj.SetActive(false);

		// Recorded only on the first build, because later calls return before reaching this point.
		if( null != _Button ) {
			_ButtonOrigine = _Button.transform.localPosition;
		}
		if( null != rootObj ) {
			_PanelRootOrigine = rootObj.transform.localPosition;
		}
	}

	/// <summary>
	/// ビューをリセットする（状況によって上書き）
	/// </summary>
	public override void ResetView()
	{
		if( null != _Button ) {
			_Button.transform.localPosition = _ButtonOrigine;
		}
		if( null != _PanelRoot ) {
			_PanelRoot.transform.localPosition = _PanelRootOrigine;
		}
		else {
			// Without a panel root, the whole view is moved back, which matches SetCommonUI taking
			// the origin from this object.
			transform.localPosition = _PanelRootOrigine;
		}
	}

	public override void HideGUI()
	{
		if( null != _PanelRoot ) {
			Vector3 pos = _PanelRoot.transform.localPosition;
			Vector3 szPos = pos;
			szPos.x += Screen.width *2f;
			_PanelRoot.transform.localPosition  = pos;

			iTween.MoveTo( _PanelRoot.gameObject,
			              iTween.Hash(
				"position",		szPos,
				"time",				_AnimeTime,
				"islocal",		true,
				"easetype",		iTween.EaseType.linear,
				"delay", 0.2f,
				"oncomplete",		"AnimeComp",
				"oncompletetarget",	gameObject
			));
		}

		if( null != _Button ) {
			Vector3 pos = _Button.transform.localPosition;
			Vector3 szPos = pos;
			// The button leaves to the left and the panel to the right, both after 0.2 s, from
			// their current positions.
			szPos.x -= Screen.width *2f;
			_Button.transform.localPosition  = pos;

			iTween.MoveTo( _Button.gameObject,
			              iTween.Hash(
				"position",		szPos,
				"time",				_AnimeTime,
				"islocal",		true,
				"delay", 0.2f,
				"easetype",		iTween.EaseType.linear,
				"oncomplete",		"AnimeComp",
				"oncompletetarget",	gameObject
			));
		}

		if( null != _Button || null != _PanelRoot ) {
			_AnimeState = AnimeState.Animation;
		}

		GameSoundManager.Instance.playSE( GameSoundManager._SOUND_SE._SOUND_SE_ENDLESS_DUNGEON_7 );
	}
}
