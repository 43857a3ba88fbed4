/*
 * Runs the friend-bonus dialog. ShowGUI rebuilds the parts prefab and a scrollable list from the
 * user's world fellow history, then fills the count, point and gacha labels from that same
 * history. The view springs up from a tiny scale through iTween; closing shrinks it back, and
 * FinishHide deactivates it and messages SendMessageClass. The list panel is shown only once the
 * scale-up completes and is hidden before the shrink starts. Three small data holders at the end
 * carry rank, reward and help-icon values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Application = UnityEngine.Application;
using Debug = UnityEngine.Debug;

/**
 *	フレンド報酬画面
 */
public class GUIViewFriendBonus : GUICommonMultiView {
	
	//SelectPanelクラス指定.
	private GUISelectPanelFriendBonus friendBonusPanel;
	/// <summary>
	/// Holds the loaded parts prefab so that the next SetCommonUI can destroy it before loading a
	/// new one.
	/// </summary>
	private GameObject friendBonusParts;
	
	//背景
	[SerializeField]
	private GameObject	panelBG;
	
	//Tx;
	[SerializeField]
	private GameObject	TXT_NUM_FRIEND_NUM;		//フレンド人数
	[SerializeField]
	private GameObject	TXT_NUM_FRIEND_PT_GET;	//フレンドポイント(獲得)
	[SerializeField]
	private GameObject	TXT_MESSAGE_GET;		//獲得数に応じて"　"(スペース)を入れる
	[SerializeField]
	private GameObject	TXT_NUM_FRIEND_PT_NEW;	//使用後のフレンドポイント
	[SerializeField]
	private GameObject	TXT_NUM_FRIEND_PT_NEW_ERR;	//使用後のフレンドポイント エラー用
	[SerializeField]
	private GameObject	TXT_NUM_GACHA;			//ガチャ
	[SerializeField]
	private GameObject	TXT_NUM_GACHA_LEFT;
	[SerializeField]
	private GameObject	TXT_NUM_GACHA_RIGHT;
	
	//Txフォント
	private GameStringsFont TXT_NUM_FRIEND_NUM_Font;	
	private GameStringsFont TXT_NUM_FRIEND_PT_GET_Font;	
	private GameStringsFont TXT_MESSAGE_GET_Font;		
	private GameStringsFont TXT_NUM_FRIEND_PT_NEW_Font;	
	private GameStringsFont TXT_NUM_FRIEND_PT_NEW_ERR_Font;	
	private GameStringsFont TXT_NUM_GACHA_Font;			

	//終了時のコール先.
	[HideInInspector]
	public GameObject		SendMessageClass;
	[HideInInspector]
	public string			FinishSendMessage;
	
	//ガチャポント獲得
	[SerializeField]
	private GameObject		GachaPtGet;
	[SerializeField]
	private GameObject		GachaPtErr;
	
	/// <summary>
	/// Collapsed local scale: it is the start scale of the show tween and the end scale of the hide
	/// tween, while z stays 1.
	/// </summary>
	private Vector3 mockDialogOffset = new Vector3(0.01f, 0.01f, 1.0f);

	//フレンドリスト用
	private List<WorldFellowHistoryListItem> ListItems = new List<WorldFellowHistoryListItem>();
	

	public GUIViewFriendBonus()
	{
	}
	
	// Use this for initialization
	private void Awake()
	{
        base.Awake();
		
		panelBG.SetActive( false );

	}

	/// <summary>
	/// Destroys the previous parts and list panel, then loads new ones. It links the child named
	/// PanelParts to the panel's selectParts, builds the list from Fellows and starts the show
	/// tween. It caches fonts only for the label group of the branch it picks, then writes the
	/// values through UpdateText.
	/// </summary>
	private void SetCommonUI()
	{
		Debug.Log( "Friend SetCommonUI" );
		
		//パーツ
		if ( null != friendBonusParts ) {
			Destroy( friendBonusParts );
		}
		if ( null != friendBonusPanel ) {
			Destroy( friendBonusPanel.gameObject );
		}
		GameObject parts = GUIManager.LoadCommonGUI("World/FriendBonus/Parts", gameObject);
		friendBonusParts = parts;

		//フレンドリスト
		GameObject newSelectPanel;
		newSelectPanel = GUIManager.LoadCommonGUI("World/FriendBonus/SelectListPanel", gameObject);

		friendBonusPanel = newSelectPanel.GetComponent<GUISelectPanelFriendBonus>();
		friendBonusPanel.SetParentListView2( gameObject );
		
		//パーツを生成して、SelectPanelと結び付ける.
		foreach (Transform tran in parts.transform) {
			if( tran.gameObject.name == "PanelParts" ) {
				newSelectPanel.GetComponent<GUISelectPanelFriendBonus>().selectParts = tran.gameObject;
			}
		}
		
		multilistViewObject[0] = newSelectPanel;
		
		// Cleared first so that repeated ShowGUI calls rebuild the list and don't append the same
		// fellows again.
		ListItems.Clear();
		for ( int j = 0; j < masterDataManager.Instance.userEtcData.worldFellowHistory.Fellows.Length; j++ ){
			ListItems.Add( masterDataManager.Instance.userEtcData.worldFellowHistory.Fellows[j] );
		}
		
		//最初に初期位置を表示
		friendBonusPanel.initLocation = true;
		
		friendBonusPanel.AllBuild( ListItems );
		
		ShowFriendGUI();
		
		// The show tween only changes scale, so this world position holds while the dialog springs
		// open.
		transform.position = new Vector3(0f, 0f, -500f );
		
		if ( null != TXT_NUM_FRIEND_NUM ) {
			TXT_NUM_FRIEND_NUM_Font = TXT_NUM_FRIEND_NUM.GetComponent<GameStringsFont>();
		}
		GachaPtGet.SetActive( false );
		GachaPtErr.SetActive( false );
		
		// Picks the label group at this threshold, so 10000 shows GachaPtErr and 9999 shows
		// GachaPtGet. Font fields are never cleared, so fonts cached on an earlier show stay set
		// and UpdateText still writes to them.
		if ( masterDataManager.Instance.userEtcData.worldFellowHistory.FriendPointAfter >= 10000 ){
			//使用後ゲットゲージMAX上限オーバー
			GachaPtErr.SetActive( true );
		
			if ( null != TXT_NUM_FRIEND_PT_NEW_ERR ) {
				TXT_NUM_FRIEND_PT_NEW_ERR_Font = TXT_NUM_FRIEND_PT_NEW_ERR.GetComponent<GameStringsFont>();
			}
		} else {

			GachaPtGet.SetActive( true );
		
			if ( null != TXT_NUM_FRIEND_PT_GET ) {
				TXT_NUM_FRIEND_PT_GET_Font = TXT_NUM_FRIEND_PT_GET.GetComponent<GameStringsFont>();
			}
			if ( null != TXT_MESSAGE_GET ) {
				TXT_MESSAGE_GET_Font = TXT_MESSAGE_GET.GetComponent<GameStringsFont>();
			}
			if ( null != TXT_NUM_FRIEND_PT_NEW ) {
				TXT_NUM_FRIEND_PT_NEW_Font = TXT_NUM_FRIEND_PT_NEW.GetComponent<GameStringsFont>();
			}
			if ( null != TXT_NUM_GACHA ) {
				TXT_NUM_GACHA_Font = TXT_NUM_GACHA.GetComponent<GameStringsFont>();
			}
		}
		
		UpdateText();

	}

	/// <summary>
	/// Runs the base ShowGUI first, then rebuilds all content each time the view is shown.
	/// </summary>
	public override void ShowGUI()
	{
		Debug.Log( "Friend show gui" );
        base.ShowGUI();
		
		SetCommonUI();
	}

	/// <summary>
	/// Removes any running iTween component so that a new scale tween doesn't compete with one
	/// still in progress.
	/// </summary>
	private void DeleteiTween( GameObject go )
	{
		iTween animaTionControl = go.GetComponent<iTween>();
		if (null != animaTionControl) 
		{
			Destroy(animaTionControl);
		}
	}
	
	/// <summary>
	/// Always turns the background on. Only if a list panel exists does it reset scale to
	/// mockDialogOffset and spring to 1 over 0.3s after a 0.2s delay, with FinishShow called when
	/// the tween ends.
	/// </summary>
	public void ShowFriendGUI()
	{
		panelBG.SetActive( true );
		
		Hashtable tween = new Hashtable();

		if ( null != friendBonusPanel ) {
			DeleteiTween( gameObject );
			
			Util.SetLocalZ(gameObject.transform, 0);

			gameObject.transform.localScale = mockDialogOffset;

			tween.Add("x", 1);
			tween.Add("y", 1);
			tween.Add("time", 0.3f);
			tween.Add("delay", 0.2f);
			tween.Add("easeType", "spring");
			tween.Add("oncompletetarget", gameObject);
			tween.Add("oncomplete", "FinishShow");
			tween.Add("islocal", true);

			iTween.ScaleTo(gameObject, tween);
		}
	}
	
	public void CloseView(){
		HideFriendGUI(0);
	}
	
	/// <summary>
	/// Hides the list at once, then shrinks the view in 0.16s after the given delay. With no panel
	/// nothing animates, so FinishHide never runs and no message is sent.
	/// </summary>
	public void HideFriendGUI( float delay = 0 )
	{
		Hashtable tween = new Hashtable();

		if ( null != friendBonusPanel ) {
			DeleteiTween( gameObject );
			friendBonusPanel.gameObject.SetActive(false);

			tween.Add("x", mockDialogOffset.x);
			tween.Add("y", mockDialogOffset.y);
			tween.Add("time", 0.16f);
			tween.Add("delay", delay);
			tween.Add("easeType", "easeInSine");
			tween.Add("oncompletetarget", gameObject);
			tween.Add("oncomplete", "FinishHide");
			tween.Add("islocal", true);

			iTween.ScaleTo(gameObject, tween);
		}
	}

	/// <summary>
	/// Clears the shared transition flag and reveals the list only after the scale-up has finished.
	/// </summary>
	public void FinishShow ()
	{
		GUIScreenStageCommon.isInTransition = false;
		friendBonusPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Calls the method named FinishSendMessage on SendMessageClass, skipped when no target is set.
	/// </summary>
	public void FinishHide ()
	{
		gameObject.SetActive(false);
		panelBG.SetActive( false );
		
        if( null != SendMessageClass ){
        	SendMessageClass.SendMessage( FinishSendMessage );
        }
	}
	
	/// <summary>
	/// Reads the fellow history from masterDataManager again, so it reflects the current values.
	/// Each label is written only if its font was cached.
	/// </summary>
	public void UpdateText(){
		//フレンド人数
		if ( null != TXT_NUM_FRIEND_NUM_Font ){
			TXT_NUM_FRIEND_NUM_Font.text = masterDataManager.Instance.userEtcData.worldFellowHistory.FellowCount.ToString() + "人";
		}
	
		//ゲットポイント
		string point = masterDataManager.Instance.userEtcData.worldFellowHistory.FriendPoint.ToString();
		
		if ( null != TXT_NUM_FRIEND_PT_GET_Font ){
			TXT_NUM_FRIEND_PT_GET_Font.text = point;
		}
		
		if ( null != TXT_MESSAGE_GET_Font ){
			TXT_MESSAGE_GET_Font.text = "獲得!";
		
			//❣文言を調整!
			for ( int i = 2; i < point.Length; i++ ){
				TXT_MESSAGE_GET_Font.text =  "　" + TXT_MESSAGE_GET_Font.text;
			}
		}
		
		//使用後ポイント
		if ( null != TXT_NUM_FRIEND_PT_NEW_Font ){
			TXT_NUM_FRIEND_PT_NEW_Font.text = masterDataManager.Instance.userEtcData.worldFellowHistory.FriendPointAfter.ToString();
		}
		
		//3.使用後ポイント エラー用
		if ( null != TXT_NUM_FRIEND_PT_NEW_ERR_Font ){
			TXT_NUM_FRIEND_PT_NEW_ERR_Font.text = masterDataManager.Instance.userEtcData.worldFellowHistory.FriendPointAfter.ToString();
		}
		
		// Integer division gives the gacha count: 450 points gives 2, shown as "2回". 199 gives 0,
		// which hides all three gacha labels.
		int Txnum = masterDataManager.Instance.userEtcData.worldFellowHistory.FriendPointAfter / 200;

		if ( Txnum < 1 ){
			if ( null != TXT_NUM_GACHA ) {
				TXT_NUM_GACHA.SetActive( false );
			}
			if ( null != TXT_NUM_GACHA_LEFT ) {
				TXT_NUM_GACHA_LEFT.SetActive( false );
			}
			if ( null != TXT_NUM_GACHA_RIGHT ) {
				TXT_NUM_GACHA_RIGHT.SetActive( false );
			}
		} else {
			if ( null != TXT_NUM_GACHA ) {
				TXT_NUM_GACHA.SetActive( true );
			}
			if ( null != TXT_NUM_GACHA_LEFT ) {
				TXT_NUM_GACHA_LEFT.SetActive( true );
			}
			if ( null != TXT_NUM_GACHA_RIGHT ) {
				TXT_NUM_GACHA_RIGHT.SetActive( true );
			}
			if ( null != TXT_NUM_GACHA_Font ) {
				TXT_NUM_GACHA_Font.text = Txnum.ToString() + "回";
			}
		}

	}
}
//ダミー
public class DummyGateFriendRankData {
	public int Rank;
	public int Score;
	public int monsterID;
	public string UserName;

	
	/// <summary>
	/// Copies each argument into the matching public field without any checks.
	/// </summary>
	public DummyGateFriendRankData(
		int _Rank,
		int _Score,
		int _monsterID,
		string _UserName
		) {
		Rank = _Rank;
		Score = _Score;
		monsterID = _monsterID;
		UserName = _UserName;
	}
}
/// <summary>
/// Plain holder of clear state, clear info, reward amount and type, and a message, each set only by
/// the constructor.
/// </summary>
public class DummyGateRewardData {
	public bool clear;
	public string ClearInfo;
	public int rewardN;
	public int rewardType;
	public string message;
	
	
	public DummyGateRewardData(
		bool _clear,
		string _ClearInfo,
		int _rewardN,
		int _rewardType,
		string _message
		) {
		clear = _clear;
		ClearInfo = _ClearInfo;
		rewardN = _rewardN;
		rewardType = _rewardType;
		message = _message;
	}
}


/// <summary>
/// Serializable so Unity can show and edit lists of name-and-texture pairs in the inspector.
/// </summary>
[System.Serializable]
public class HelpIconTable {
	public string iconName;			// インスペクタのリストに表示する名前
	public Texture2D iconImage;

}
