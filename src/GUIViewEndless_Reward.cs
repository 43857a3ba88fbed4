/*
 * Shows the endless-dungeon clear rewards as a dialog that grows out of the centre. ShowGUI builds
 * the reward list from the stored rewards, then calls ClearEndlessDungeonReward on the dungeon
 * result data, then scales the view up from _MinScale. The select panel stays hidden until the
 * FinishShow callback turns it back on. Closing goes through the parent command set via ParentCMD:
 * CloseView asks it to close the panel, and FinishHide destroys this object, deactivates its
 * parent and then does the same.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 「ダンジョンクリア報酬」のビュークラス
/// </summary>
public class GUIViewEndless_Reward : GUIViewEndlessBase
{
	private CMDEndlessDungeonReward _ParentCMD = null;
	
	/// <summary>
	/// Starting scale for the open animation; z is 1 so that only x and y grow.
	/// </summary>
	[SerializeField]private Vector3 _MinScale = new Vector3( 0.01f, 0.01f, 1.0f );

	// Property -----------------------------------
	public CMDEndlessDungeonReward ParentCMD
	{
		// Write-only; while it is unset, CloseView and FinishHide skip ClosePanel.
		set {
			_ParentCMD = value;
		}
	}

	// Function -----------------------------------

	public override void ShowGUI()
	{
		Debug.Log("ShowGUI");
		// 共通UI設定
		SetCommonUI();
		if( null != _PartsObj )
			_PartsObj.SetActive(false);

		// 中央から飛んで出てくる感じ
		OpenView( true );
	}

	/// <summary>
	/// 共通のUIを設定する
	/// </summary>
	public override void SetCommonUI()
	{
		GameObject pnlObj = null;
		pnlObj = GUIManager.LoadCommonGUI( "Stage/Dungeon/Endless/Dialog/Reward/Parts", gameObject );
		GameObject slctPnlObj = null;
		slctPnlObj = GUIManager.LoadCommonGUI( "Stage/Dungeon/Endless/Dialog/Reward/SelectListPanel", gameObject );
		if( null != slctPnlObj ) {
			_Panel = slctPnlObj.GetComponent< GUISelectPanelEndlessBase >();
			_Panel.SetParentListView2( gameObject );
			_Panel.TopBorder = _TopBorder;
			_Panel.BottomBorder = _BottomBorder;
			multilistViewObject[ 0 ] = slctPnlObj;

			Transform trans = pnlObj.transform.FindChild( "PanelParts" );
			_PartsObj = trans.gameObject;
			_Panel.selectParts = _PartsObj;
		}

		// ボーダーを設定
		int layer = LayerMask.NameToLayer( "2DGUI" );
		SetDrawClip( _TopBorder, DrawClip.STATE.CLIP_UP, -10.0f, 5.0f, layer, gameObject );
		SetDrawClip( _BottomBorder, DrawClip.STATE.CLIP_DW, -10.0f, 5.0f, layer, gameObject );

		GUISelectPanelEndless_Reward r = _Panel as GUISelectPanelEndless_Reward;
		// A null reward array skips both the build and the clear; an empty array is still built
		// and cleared.
		EndlessDungeonReward[] arry = masterDataManager.Instance.worldQuestData.endlessDungeonRewards;
		if( null != arry ) {
			if( null != r ) {
				r.AllBuild( arry );
			}
			masterDataManager.Instance.worldQuestData.dungeonResultData.ClearEndlessDungeonReward();
		}

		// Hide the template so only the built rows show; this relies on PanelParts having been
		// found above.
		_PartsObj.SetActive(false);
	}

	/// <summary>
	/// 中心からでかくなる感じのアニメーション付きで、ダイアログを表示する
	/// </summary>
    public void OpenView( bool anim )
    {
		Debug.Log("OpenView");
        Hashtable ht = new Hashtable();
		
		// With no panel, nothing is hidden or scaled, and FinishShow is never scheduled.
		if( null != _Panel ) {
	
			// Hidden while the scale runs, and shown again only in FinishShow.
			_Panel.gameObject.SetActive( false );

			// iTweenコンポーネントを探して消す
			DeleteiTween( gameObject );
			
			// localScaleを最小にしておく
			gameObject.transform.localScale = _MinScale;
			
			// Scale x and y up to 1; z is not set and keeps _MinScale's z.
			ht.Add( "x", 1 );
			ht.Add( "y", 1 );
			// Even without animation, a 0.0001 s tween is used so that FinishShow still arrives
			// through the same completion callback.
			if( false == anim ) {
				ht.Add( "time", 0.0001f );
				ht.Add( "easeType", "linear" );
				ht.Add( "delay", 0.0f );
			}
			else {
				ht.Add( "time", 0.3f );
				ht.Add( "easeType", "spring" );
				ht.Add( "delay", 0.2f );
			}

			ht.Add( "oncompletetarget", gameObject );
			ht.Add( "oncomplete", "FinishShow" );
			ht.Add( "islocal", true );
			iTween.ScaleTo( gameObject, ht );
		}
    }

    /// <summary>
    /// 親コマンドにパネルを閉じさせる
    /// </summary>
	public void CloseView()
	{
		if( null != _ParentCMD ) {
			Debug.Log( "ClosePanel : " + _ParentCMD );
			_ParentCMD.ClosePanel( true );
		}
	}

	/// <summary>
	/// Removes only the first iTween component found on go, if there is one.
	/// </summary>
	void DeleteiTween( GameObject go )
	{
		iTween it = go.GetComponent< iTween >();
		if( null != it ) {
			GameObject.Destroy( it );
		}
	}

	public void FinishHide()
	{
		// Unity defers Destroy to the end of the frame, so the lines below still run on this
		// object and its parent.
		GameObject.Destroy( this.gameObject );
		transform.parent.gameObject.SetActive( false );
		if( null != _ParentCMD ) {
			Debug.Log("ClosePanel : "+_ParentCMD);
			_ParentCMD.ClosePanel( true );
		}
	}

	public void FinishShow()
	{
		// Completion callback of the ScaleTo in OpenView, reached once the dialog is full size.
		_Panel.gameObject.SetActive( true );
	}
}
