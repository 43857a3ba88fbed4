/*
 * Drives the stage-select party dialog. It holds a flickable party list, a dungeon confirmation
 * panel, a page indicator, and a start button that opens friend selection or, when stamina is
 * short, a life dialog. ShowGUI derives the 0-based partyId from MonsterManager and calls
 * SetCommonUI, which loads every child panel hidden. ShowParty then positions them, rebuilds the
 * button and scales the dialog in, ending in FinishShow. HideParty and HidePartyGUI scale or slide
 * it out, ending in FinishHide, which reports to GUIScreenStageCommon. Update follows the list's
 * selection and the stamina while the party is shown and flicking is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class GUIViewStageParty : GUICommonMultiViewLR {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it refers to the live dialog only while one
	/// exists.
	/// </summary>
	public static GUIViewStageParty instance = null;
	/// <summary>
	/// 0-based party index. The list panel and MonsterManager.CurrentMonsterPartyIDX both count
	/// from 1, so every conversion adds or subtracts 1.
	/// </summary>
	static public int PartyId {
		get{
			return partyId;
		}
	}

	public int worldId = 1;

	/// <summary>
	/// Stamina cost of the stage. It is compared with the user's Stamina to choose the button
	/// prefab, and in Update with StaminaMax to decide whether the button can be pressed at all.
	/// </summary>
	public int NeedLife = 1;

	public float Rate = 1f;

	private List<MonsterParty> monsterPartyList;
	private GUISelectPanelMonsterParty SelectPanelMonsterParty;
	private GUIPanelStageConfirmDungeon StageConfirmDungeon;

	private GameObject goIndicator;
	private GUIPageIndicator csIndicator;

	private GameObject DungeonInfo;
	private GameObject startBattleBtn;

	private GameObject leftArrow;
	private GameObject rightArrow;

	private exSpriteFont Time;
	/// <summary>
	/// True while the no-stamina button prefab is loaded; Update watches it to rebuild the button
	/// when stamina crosses NeedLife in either direction.
	/// </summary>
	private bool showNoLifeButton=false;

	/// <summary>
	/// Read by ShowParty and reset to false at the end of every ShowParty call.
	/// </summary>
	public bool disableAnimation = false;

	/// <summary>
	/// True from ShowParty until a hide starts. ShowParty returns early while it is set, and Update
	/// does nothing while it is clear.
	/// </summary>
	private bool showParty = false;

	/// <summary>
	/// Z depth applied to the dialog in ShowParty; Awake replaces this default with
	/// GUIScreenStageCommon.PARTY_DIALOG_Z.
	/// </summary>
	private float offsetZ = -150f;
	/// <summary>
	/// Collapsed scale: a show tween grows the dialog from it, and a scale-out hide shrinks the
	/// dialog back to its x and y.
	/// </summary>
	private Vector3 mockDialogOffset = new Vector3(0.01f, 0.01f, 1.0f);

	private float partyOffsetX = .0f;
	/// <summary>
	/// Scratch colour whose alpha FadeInCommon computes before copying it onto sprites and fonts.
	/// </summary>
	private Color fadecol = Color.white;

	private GameObject SelectListPanel;
	/// <summary>
	/// Only when set does SetCommonUI look up the per-mode background children and the flick area;
	/// otherwise they are left null and later uses are skipped by null checks.
	/// </summary>
	public bool isPopup;
	private GameObject panelbgN;
	private GameObject panelbgW;
	private GameObject panelbgS;
	private GameObject panelbgEvent;
	private GameObject panelbgEmergency;
	private GameObject flickarea;
	/// <summary>
	/// Selects the fade direction in FadeInCommon: true after ShowParty, false after HideParty.
	/// </summary>
	private bool isFadeIn;

	protected override void Awake()
	{
		// The singleton is registered before base.Awake runs; the party list and dialog depth are
		// then cached, and the party-editing flags reset so Update does not react to a stale
		// partyChanged.
		instance = this;
		base.Awake();
		monsterPartyList = MonsterManager.GetMonsterParty();
		offsetZ = GUIScreenStageCommon.PARTY_DIALOG_Z;

		// パーティ編成時の呼び出し元画面のリセット
		GUIScreenPartyBase.PartyType = GUIScreenPartyBase.PARTY_TYPE.NORMAL;
		GUIScreenPartyBase.partyChanged = false;
		GUIScreenPartyBase.listSEPlayed = false;
	}

	/// <summary>
	/// Shared across instances. ShowGUI seeds it from CurrentMonsterPartyIDX, and Update overwrites
	/// it from the list each frame while flicking is enabled.
	/// </summary>
	private static int partyId = 0;

	private bool showGUIDone = false;
	public DungeonFellowListItem friendData;
	public SummonDungeonInfo _summonDungeonInfo;
	public GuerrillaDungeonInfo _guerrillaDungeonInfo;

	/// <summary>
	/// True for EVENT stages or when a summon dungeon is set. Only the final layout branch reads
	/// it, where it lowers the list, info and indicator by 100 and the button by 110.
	/// </summary>
	private bool isLower = false;

	/// <summary>
	/// Loads the party parts, list panel, dungeon confirmation and page indicator as children and
	/// places them for the current stage type. It leaves all of them inactive for ShowParty to
	/// reveal, and sets showGUIDone so Update may start running.
	/// </summary>
	void SetCommonUI()
	{
		// フレンド起動は位置を調整する
		float baseTopY = 480.0f + GUIMain.VerticalSpaceSize;
		float subSpace = GUIMain.VerticalSpaceSize / 2;
		// Negative vertical space is clamped to 0, so subSpace never raises the panels on a short
		// screen.
		if (subSpace < 0f) subSpace = 0f;
		var flickSpace = baseTopY - 100f;
		var SummonDungeonOffsetY = isLower ? 100 : 0;
		GameObject NormalBattleStart = GUIManager.LoadCommonGUI("Party/MonsterSelectDialogLRPartyPanel", gameObject);

		SelectListPanel = GUIManager.LoadCommonGUI("Party/MonsterPartySelectListPanel2", gameObject);

		DungeonInfo =
				GUIManager.LoadCommonGUI("Stage/Confirm/DungeonConfirm2", gameObject);

		// The confirmation component sits on the first child of the loaded prefab; its
		// inTransition flag is toggled around every show and hide.
		StageConfirmDungeon = DungeonInfo.transform.GetChild(0).gameObject.GetComponent<GUIPanelStageConfirmDungeon>();
		
		Vector3 ssp = SelectListPanel.transform.localPosition;
		ssp.x = 0f;
		// The three named stage types use fixed positions; only the final branch follows the
		// screen height.
		if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
			ssp.y = -115f; 
			ssp.z = -5f; 
			if(_guerrillaDungeonInfo!=null){
				ssp.y = -30f; 
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK){
			ssp.y = -120f; 
			ssp.z = -5f; 
			if(_summonDungeonInfo!=null){
				ssp.y = -194f; 
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT){
			ssp.y = -35f; 
			ssp.z = -5f; 
		}else{
			// With VerticalSpaceSize 100, subSpace is 50 and flickSpace 480, so the list sits at
			// 480 - 455 - 60 = -35, or -135 when isLower.
			ssp.y = flickSpace - 455f - subSpace * 1.2f - SummonDungeonOffsetY;
			ssp.z = -5f; 
		}
		SelectListPanel.transform.localPosition = ssp;

		GUICollider gc = SelectListPanel.GetComponent<GUICollider>();
		// The collider keeps its own original position, so it is updated to match the moved
		// transform.
		gc.SetOriginalPos(ssp);
		SelectPanelMonsterParty = SelectListPanel.GetComponent<GUISelectPanelMonsterParty>();
		
		SelectPanelMonsterParty.SetParentListView(gameObject);
		
		partyOffsetX = SelectListPanel.transform.localPosition.x;
		
		showParty = false;
		
		leftArrow = SelectListPanel.transform.Find("MoveLeftBtn").gameObject;
		rightArrow = SelectListPanel.transform.Find("MoveRightBtn").gameObject;

		// チュートリアル中は、左右スクロールボタン押下無効
		if (GUIScreenStageCommon.isTutorial) {
			// 左側矢印ボタン
			GUICollider leftcol = leftArrow.GetComponent<GUICollider>();
			if (leftcol != null) {
				leftcol.activeCollider = false;
			}
			// 右側矢印ボタン
			GUICollider rightcol = rightArrow.GetComponent<GUICollider>();
			if (rightcol != null) {
				rightcol.activeCollider = false;
			}
		}
		
		SelectPanelMonsterParty.selectParts = NormalBattleStart;
			
		multilistViewObject[0] = SelectListPanel;
		
		
		Debug.Log("baseTopY : " + flickSpace);
		
		if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
			DungeonInfo.transform.localPosition = new Vector3(0f, 140.0f, -5f);
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK){
			DungeonInfo.transform.localPosition = new Vector3(0f, 160.0f, -5f);
			if(_summonDungeonInfo!=null){
				Debug.Log("SUMMON SUMMON SUMMON SUMMON SUMMON");
				DungeonInfo.transform.localPosition = new Vector3(0f, 58.0f, -5f);
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT){
			DungeonInfo.transform.localPosition = new Vector3(0f, 160.0f, -5f);
		}else{
			// With VerticalSpaceSize 0, flickSpace is 380 and the panel sits at y 160, or 60 when
			// isLower.
			DungeonInfo.transform.localPosition   = new Vector3(0f, flickSpace - 220 - SummonDungeonOffsetY, -25f);
		}


		DungeonInfo.SetActive(false);

		leftArrow.SetActive(false);
		rightArrow.SetActive(false);

		// The list is 1-based: partyId 2 selects index 3.
		SelectPanelMonsterParty.SetSelectedIndexRev(partyId + 1);

		SelectPanelMonsterParty.gameObject.SetActive(false);

		goIndicator = GUIManager.LoadCommonGUI("Util/PageIndicatorL", gameObject);
		if(goIndicator != null)
		{
			csIndicator = goIndicator.GetComponent<GUIPageIndicator>();
			if(csIndicator != null)
            {
                // パネルの量に合わせてインジケータを調整する
                csIndicator.SetUp(MonsterManager.MonsterPartyMax, partyId, true, 40.0f);
            }
            // イベント限定時のポジションの変更
           
			if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
				goIndicator.transform.localPosition = new Vector3(0f, -272f, -5f);
				if(_guerrillaDungeonInfo!=null){
					goIndicator.transform.localPosition = new Vector3(0f, -167f, -5f);
				}
			}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK){
				goIndicator.transform.localPosition = new Vector3(0f, -270f, -5f);
				if(_summonDungeonInfo!=null){
					goIndicator.transform.localPosition = new Vector3(0f, -322f, -5f);
				}
			}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT){
				goIndicator.transform.localPosition = new Vector3(0f, -170f, -5f);
			}else{
				// With VerticalSpaceSize 0 this gives 380 - 615 = -235, minus 100 when isLower.
				goIndicator.transform.localPosition   = new Vector3(0f, flickSpace - 615f - subSpace * 1.4f - SummonDungeonOffsetY, -25f);
			}
		}

		goIndicator.SetActive(false);

		NormalBattleStart.SetActive(false);

		
		// From here Update may run its checks, once its other gates also pass.
		showGUIDone = true;

		if (isPopup) {
			panelbgN = transform.Find("panelbgN").gameObject;
			panelbgW = transform.Find("panelbgW").gameObject;
			panelbgS = transform.Find("panelbgS").gameObject;
			panelbgEvent = transform.Find("panelbgEvent").gameObject;
			panelbgEmergency = transform.Find("panelbgEmergency").gameObject;
			flickarea = transform.Find("flickarea").gameObject;
			Util.SetLocalX(panelbgN.transform, 0f);
			Util.SetLocalX(panelbgW.transform, 0f);
			Util.SetLocalX(panelbgS.transform, 0f);
			Util.SetLocalX(panelbgEvent.transform, 0f);
			Util.SetLocalX(panelbgEmergency.transform, 0f);

			panelbgN.SetActive(false);
			panelbgW.SetActive(false);
			panelbgS.SetActive(false);
			panelbgEvent.SetActive(false);
			panelbgEmergency.SetActive(false);
			flickarea.SetActive(false);
		} else {
			panelbgN = null;
			panelbgW = null;
			panelbgEvent = null;
			panelbgEmergency = null;

			flickarea = null;
		}
	}


	/// <summary>
	/// Destroys any previous start button and loads a fresh one. When Stamina is below NeedLife it
	/// loads the no-energy prefab that opens the life dialog; otherwise it loads the friend-pick
	/// prefab. The button is left inactive for ShowParty or Update to activate. Here flickSpace is
	/// measured the other way (200 - baseTopY). With VerticalSpaceSize 0, the final branch
	/// therefore puts the button at -280 - 25 = -305, or -415 when isLower.
	/// </summary>
	private void MakeBattleButton() {
		Debug.Log("MakeBattleButton");
		
		float baseTopY = 480.0f+GUIMain.VerticalSpaceSize;

		var SummonDungeonOffsetY = isLower ? 110 : 0;

		float flickSpace = 200f - baseTopY;
		float subSpace = GUIMain.VerticalSpaceSize / 2;
		if(subSpace < 0f) subSpace = 0f;
		
		if (startBattleBtn != null)
		{
			GameObject.Destroy(startBattleBtn);
			startBattleBtn = null;
		}
		
		showNoLifeButton = false;
		
		if(masterDataManager.Instance.userDataInfo.Stamina < NeedLife){
			startBattleBtn = GUIManager.LoadCommonGUI("Stage/Party/StartBattleButtonNoEnergy", gameObject);
			showNoLifeButton = true;
		}else{
			startBattleBtn = GUIManager.LoadCommonGUI("Stage/Party/StartPickFriend", gameObject);
		}
		
		GUICollider gc = startBattleBtn.GetComponent<GUICollider>();
		// Scale is reset to 1 on both the collider and the transform before positioning.
		gc.originalScale = new Vector3(1f, 1f, 1f);
		startBattleBtn.transform.localScale = gc.originalScale;
		if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
			gc.SetOriginalPos(new Vector3(-140f, -350f, -5f));
			if(_guerrillaDungeonInfo!=null){
				gc.SetOriginalPos(new Vector3(-140f, -276f, -5f));
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK){
			gc.SetOriginalPos(new Vector3(-140f, -357f, -5f));
			if(_summonDungeonInfo!=null){
				gc.SetOriginalPos(new Vector3(-140f, -413f, -5f));
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT){
			gc.SetOriginalPos(new Vector3(-140f, -268f, -5f));
		}else{
			gc.SetOriginalPos(new Vector3(0f, flickSpace - 25.0f +subSpace * 1.4f - SummonDungeonOffsetY, -50f));
		}
		gc.ShowGUI();

		if(showNoLifeButton){
			// In the UIMultiPlay screen the life dialog is requested through RsGUIManager instead
			// of the common dialog.
			gc.onTouchEnded += (r1, r2, r3) => {
				if(GUIMain.GetGUIScreenName() != "UIMultiPlay"){
					GUIMain.ShowCommonDialog(null, "LifeNaviDialog", true);
				}else{
					RsGUIManager.ReqDialog("UILifeNaviDialog", false, null);
				}
			};
			// バトル開始
		}else{

			// Plays the OK sound, leaves the party step and moves on to friend selection.
			gc.onTouchEnded += (r1, r2, r3) => {
				GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);

				GUIScreenStageCommon.BackParty();
				GUIScreenStageCommon.ChooseFriend();
			};
		}
		
		startBattleBtn.SetActive(false);
	}

	/// <summary>
	/// Slides the dialog out and asks the stage screen to prepare the dungeon. It then waits 0.35
	/// s, longer than the 0.16 s hide tween, before reporting the chosen party.
	/// </summary>
	public IEnumerator pauseGoDungeon(float waitTime=.001f ) {
		yield return new WaitForSeconds(waitTime);
		
		HideParty(false, true); 

		GUIScreenStageCommon.PrepareGotoDungeon();

		yield return new WaitForSeconds(0.35f);

		GUIScreenStageCommon.partyChosen(PartyId);
	}

	public GameObject GetCurrentFriendButton(){
		return SelectPanelMonsterParty.GetCurrentFriendButton(partyId);
	}

	/// <summary>
	/// Derives partyId from the 1-based CurrentMonsterPartyIDX (3 becomes 2; 0 becomes -1, which
	/// ShowParty clamps to 0), then builds the hidden UI. isLower must be set first, because
	/// SetCommonUI's layout reads it.
	/// </summary>
	public override void ShowGUI(){
		
		base.ShowGUI();

		isLower = GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT || 
			      _summonDungeonInfo!=null;
		
		// 無理やり・・・
		MonsterManager.monsterIconTouchEnded = null;
		
		partyId = MonsterManager.CurrentMonsterPartyIDX - 1;

		SetCommonUI();
	
	}
	
	/// <summary>
	/// Starts a hide. It disables flicking so Update stops, marks the confirmation panel as in
	/// transition, and hides the indicator, the arrows and the mode's background. It then either
	/// shrinks the dialog to mockDialogOffset or slides it to local x -680 over 0.16 s; both tweens
	/// end in FinishHide.
	/// </summary>
	public void HideParty(bool isScaleTo = true, bool hideStack = true)
	{



		isFadeIn = false;
		SelectPanelMonsterParty.isLREnabled = false;

		StageConfirmDungeon.inTransition = true;

		Hashtable itTime = new Hashtable(); 

		showParty = false;

		goIndicator.SetActive(false);

		Debug.Log("HideParty");

		if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
			if(panelbgN != null)panelbgN.SetActive(false);
			if(panelbgEmergency != null)panelbgEmergency.SetActive(false);
			if(flickarea != null)flickarea.SetActive(false);
		
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK){
			if(_summonDungeonInfo!=null){
				if(panelbgS  != null)panelbgS.SetActive(false);
			}else{
				if(panelbgW  != null)panelbgW.SetActive(false);
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT){
			if(panelbgEvent != null)panelbgEvent.SetActive(false);
		}

		// Any running show tween is removed first, so it cannot complete later and call FinishShow
		// on a dialog that is hiding.
		DeleteiTween (gameObject);
		showParty = false;
		
		if(isScaleTo)
		{
			itTime.Add("x", mockDialogOffset.x);
			itTime.Add("y", mockDialogOffset.y);
			itTime.Add("time", 0.16f);
			itTime.Add("delay", 0);
			itTime.Add("easeType", "easeInSine");
			itTime.Add("oncompletetarget", gameObject);
			itTime.Add("oncomplete", "FinishHide");
			itTime.Add("islocal", true);
				
			iTween.ScaleTo(gameObject, itTime);
		}
		else
		{
			itTime.Add("x", -680.0f);
			itTime.Add("time", 0.16f);
			itTime.Add("delay", 0);
			itTime.Add("easeType", "easeInSine");
			itTime.Add("oncompletetarget", gameObject);
			itTime.Add("oncomplete", "FinishHide");
			itTime.Add("islocal", true);
				
			iTween.MoveTo(gameObject, itTime);
		}

		leftArrow.SetActive(false);
		rightArrow.SetActive(false);
	}


	/// <summary>
	/// Repeats SetCommonUI's placement of the list, confirmation panel and indicator for the
	/// current stage type and dungeon info at each show; ShowParty calls it first. Unlike
	/// SetCommonUI, it uses z -2 for NORMAL and -33 for the final branch, and keeps the existing z
	/// for EVENT.
	/// </summary>
	private void SetPartsPos(){
		
		float baseTopY = 480.0f+GUIMain.VerticalSpaceSize;
		float subSpace = GUIMain.VerticalSpaceSize / 2;
		if(subSpace < 0f) subSpace = 0f;
		var flickSpace = baseTopY - 100f;

		var NormalOffsetY       = isLower  ? 100 : 0;

		// 安全処理
		if(SelectListPanel == null)return;

		Vector3 ssp = SelectListPanel.transform.localPosition;
		ssp.x = 0f;
		if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
			ssp.y = -115f; 
			ssp.z = -2f; 
			if(_guerrillaDungeonInfo!=null){
				ssp.y = -30f; 
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK){
			ssp.y = -120f; 
			ssp.z = -5f; 
			if(_summonDungeonInfo!=null){
				ssp.y = -194f; 
			}	
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT){
			ssp.y = -35f; 
		}else{
			ssp.y = flickSpace - 455f - subSpace * 1.2f - NormalOffsetY;
			ssp.z = -33f; 
		}

		SelectListPanel.transform.localPosition = ssp;

		GUICollider gc = SelectListPanel.GetComponent<GUICollider>();
		gc.SetOriginalPos(ssp);
		
		partyOffsetX = SelectListPanel.transform.localPosition.x;
		
		if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
			DungeonInfo.transform.localPosition = new Vector3(0f, 140.0f, -5f);
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK){
			DungeonInfo.transform.localPosition = new Vector3(0f, 160.0f, -5f);
			if(_summonDungeonInfo!=null){
				Debug.Log("SUMMON SUMMON SUMMON SUMMON SUMMON 2");
				DungeonInfo.transform.localPosition = new Vector3(0f, 58.0f, -5f);
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT){
			DungeonInfo.transform.localPosition = new Vector3(0f, 160.0f, -5f);
		}else{
			DungeonInfo.transform.localPosition   = new Vector3(0f, flickSpace - 220 - NormalOffsetY, -25f);
		}

		if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
			goIndicator.transform.localPosition = new Vector3(0f, -272f, -5f);
			if(_guerrillaDungeonInfo!=null){
				goIndicator.transform.localPosition = new Vector3(0f, -167f, -5f);
			}

		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK){
			goIndicator.transform.localPosition = new Vector3(0f, -270f, -5f);
			if(_summonDungeonInfo!=null){
				goIndicator.transform.localPosition = new Vector3(0f, -322f, -5f);
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT){
				goIndicator.transform.localPosition = new Vector3(0f, -170f, -5f);
		}else{
			goIndicator.transform.localPosition = new Vector3(0f, flickSpace - 615f - subSpace * 1.4f - NormalOffsetY, -25f);
		}
	}

	
	/// <summary>
	/// Removes the first iTween component found on go, if any; callers do this before starting a
	/// tween so two never drive the dialog together.
	/// </summary>
	private void DeleteiTween(GameObject go) {
		
		iTween it = go.GetComponent<iTween>();
		
		if(null != it) {
			
			Destroy(it);
		}
	}
	
	/// <summary>
	/// Reveals the dialog. It refreshes the layout and start button and fills the confirmation
	/// panel with the summon, guerrilla and last stage data. It rebuilds the list with friendData,
	/// then spring-scales the dialog from 0.01 to 1 over 0.3 s after a 0.2 s delay, calling
	/// FinishShow at the end. Flicking stays off and the list panel inactive until then. A second
	/// call while showParty is true does nothing.
	/// </summary>
	public void ShowParty(){
		if(showParty)return;

		isLower = GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT || 
			       _summonDungeonInfo!=null;
		
		SetPartsPos();
		
		MakeBattleButton();
		
		isFadeIn = true;
		
		Hashtable itTime = new Hashtable(); 

		// ここでモンスターのID変化フラグをクリアしておく
		MonsterManager.ClearMonsterDataStateFlag();

		if (SelectPanelMonsterParty != null)
		{
			StageConfirmDungeon.inTransition = true;
			// A CurrentMonsterPartyIDX of 0 leaves partyId at -1 from ShowGUI; it is clamped to
			// the first party here.
			if(partyId < 0){
				partyId = 0;
			}
			
			float duration = 0.4f;
			
			if(disableAnimation){
				duration = 0.0001f;
			}
			
			SelectPanelMonsterParty.gameObject.SetActive(true);

			DungeonInfo.SetActive(true);
			DungeonInfo.transform.GetChild(0).gameObject.GetComponent<GUIPanelStageConfirmDungeon>().summonDungeonInfo = _summonDungeonInfo;
			DungeonInfo.transform.GetChild(0).gameObject.GetComponent<GUIPanelStageConfirmDungeon>().GuerrillaDungeonInfo = _guerrillaDungeonInfo;
			DungeonInfo.transform.GetChild(0).gameObject.GetComponent<GUIPanelStageConfirmDungeon>().stageData = GUIScreenStageCommon.lastStageData;
			startBattleBtn.SetActive(true);

			SelectPanelMonsterParty.initLocation = true;
			SelectPanelMonsterParty.friendData = friendData;
			SelectPanelMonsterParty.AllBuild();
			showParty = true;
			
			SelectPanelMonsterParty.isLREnabled = false; // animation 中に左右フリック無効
			
			DeleteiTween(gameObject);
			gameObject.SetActive(true);

			SelectListPanel.SetActive(false);
			
			Util.SetLocalZ (gameObject.transform, offsetZ);
			gameObject.transform.localScale = mockDialogOffset;
			
			itTime.Clear();
			itTime.Add("x", 1);
			itTime.Add("y", 1);
			itTime.Add("time", 0.3f);
			itTime.Add("delay", 0.2f);
			itTime.Add("easeType", "spring");
			itTime.Add("oncompletetarget", gameObject);
			itTime.Add("oncomplete", "FinishShow");
			itTime.Add("islocal", true);
			
			iTween.ScaleTo(gameObject, itTime);
		}
		
		disableAnimation = false;

		// Forces Update to recolour the new button on its first active frame, even if the party is
		// unchanged.
		checkPartyFirstTime = true;
		
		if(_summonDungeonInfo!=null){
			Util.SetLocalY (gameObject.transform, 0);
		}else{
			Util.SetLocalY (gameObject.transform, 0);
		}


		// Each stage type shows its own background. The flick area's collider centre is moved near
		// the list's height for that layout, for example -194 for a summon dungeon.
		if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
			if(_guerrillaDungeonInfo==null){
				if(panelbgN != null)panelbgN.SetActive(true);
				if(flickarea != null){
					flickarea.SetActive(true);
					flickarea.GetComponent<BoxCollider>().center= new Vector3(0, -115, 0);
				}
			}else{
				if(panelbgEmergency != null)panelbgEmergency.SetActive(true);
				if(flickarea != null){
					flickarea.SetActive(true);
					flickarea.GetComponent<BoxCollider>().center = new Vector3(0, -28, 0);
				}
			}
		
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK){
			if(_summonDungeonInfo!=null){
				if(panelbgS  != null)panelbgS.SetActive(true);
				if(flickarea != null){
					flickarea.SetActive(true);
					flickarea.GetComponent<BoxCollider>().center = new Vector3(0, -194, 0);
				}
			}else{
				if(panelbgW  != null)panelbgW.SetActive(true);
				if(flickarea != null){
					flickarea.SetActive(true);
					flickarea.GetComponent<BoxCollider>().center = new Vector3(0, -120, 0);
				}			
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT){
			if(panelbgEvent != null)panelbgEvent.SetActive(true);
			if(flickarea != null){
				flickarea.SetActive(true);
				flickarea.GetComponent<BoxCollider>().center = new Vector3(0, -35, 0);
			}
		}
	}
	
	/// <summary>
	/// Saves the current party back as the 1-based CurrentMonsterPartyIDX (partyId 1 stores 2)
	/// before scaling out, so the next ShowGUI reopens on it. CloseViewByMoveTo slides out without
	/// saving.
	/// </summary>
	public void CloseView()
	{
		MonsterManager.CurrentMonsterPartyIDX = PartyId + 1;
		
		HidePartyGUI(true, 0f);
	}

	public void CloseViewByMoveTo()
	{
		HidePartyGUI(false, 0.0f);
	}

	/// <summary>
	/// A lighter hide than HideParty: it hides the list at once and starts the scale or slide tween
	/// after delay seconds, leaving the other parts to FinishHide. It does nothing until
	/// SetCommonUI has created the list.
	/// </summary>
	public void HidePartyGUI(bool isScaleTo = true,float delay = 0)
	{
		Hashtable itTime = new Hashtable(); 
		
		if (SelectPanelMonsterParty != null)
		{
			SelectListPanel.SetActive(false);
			
			DeleteiTween(gameObject);

			showParty = false;
			
			if(isScaleTo) {
				
				itTime.Add("x", mockDialogOffset.x);
				itTime.Add("y", mockDialogOffset.y);
				itTime.Add("time", 0.16f);
				itTime.Add("delay", delay);
				itTime.Add("easeType", "easeInSine");
				itTime.Add("oncompletetarget", gameObject);
				itTime.Add("oncomplete", "FinishHide");
				itTime.Add("islocal", true);
				
				iTween.ScaleTo(gameObject, itTime);
			}
			else {
				
				itTime.Add("x", -680.0f);
				itTime.Add("time", 0.16f);
				itTime.Add("delay", delay);
				itTime.Add("easeType", "easeInSine");
				itTime.Add("oncompletetarget", gameObject);
				itTime.Add("oncomplete", "FinishHide");
				itTime.Add("islocal", true);
				
				iTween.MoveTo(gameObject, itTime);
			}
		}
	}
	
	private float partyToX = 0f;

	/// <summary>
	/// Sets alpha on the active sprite borders, sprites and enabled fonts under go, keeping their
	/// RGB. Fading in, alpha is v; fading out, it is 1 - v, so v = 0.25 gives 0.25 on show and 0.75
	/// on hide.
	/// </summary>
	void FadeInCommon(GameObject go, float v, float tx)
	{
		fadecol.a = isFadeIn ? v : (1.0f - v);

		exSpriteBorder[] borders = go.transform.GetComponentsInChildren<exSpriteBorder>();
		foreach (exSpriteBorder sp in borders){
			if (sp.gameObject.activeSelf){
				sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, fadecol.a);
			}
		}

		exSprite[] sps = go.transform.GetComponentsInChildren<exSprite>();
		foreach (exSprite sp in sps){
			if (sp.gameObject.activeSelf){
				sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, fadecol.a);
			}
		}
		
		exSpriteFont[] fonts = go.transform.GetComponentsInChildren<exSpriteFont>();
		
		foreach (exSpriteFont font in fonts) {
			if (font.gameObject.activeSelf && font.enabled) {
				font.topColor = new Color(font.topColor.r, font.topColor.g, font.topColor.b, fadecol.a);
				font.botColor = new Color(font.botColor.r, font.botColor.g, font.botColor.b, fadecol.a);
			}
		}
	}

	/// <summary>
	/// Each of these handlers takes a progress value v and routes one part of the dialog through
	/// FadeInCommon.
	/// </summary>
	public void UpdateDungeonInfo(float v)
	{
		FadeInCommon(DungeonInfo, v, isFadeIn ? 0 : 800);
	}
	
	public void UpdatePartyPanel(float v)
	{
		FadeInCommon(SelectPanelMonsterParty.gameObject, v, partyToX);
	}
	
	public void UpdatePartyStartButton(float v)
	{
		FadeInCommon(startBattleBtn, v, isFadeIn ? 0 : 800);
	}
	
	/// <summary>
	/// Runs when the show tween ends. It shows the list, arrows and indicator, re-enables flicking,
	/// re-applies the selection and clears the transition flags. At the first party the left arrow,
	/// and at the last the right arrow, is moved to y 40000 instead of being deactivated. For
	/// NORMAL stages the stage screen's mask is enabled at -200, which FinishHide disables again.
	/// </summary>
	public void FinishShow() {
	 	
		SelectListPanel.SetActive(true);
		
		leftArrow.SetActive(true);
		rightArrow.SetActive(true);
		
		//左矢印
		if(partyId == 0)
		{
			Util.SetLocalY (leftArrow.transform, 40000);
		}
		//右矢印
		else if(partyId == MonsterManager.MonsterPartyMax -1)
		{
			Util.SetLocalY (rightArrow.transform, 40000);
		}

		goIndicator.SetActive(true);
		SelectPanelMonsterParty.isLREnabled = true;
		SelectPanelMonsterParty.SetSelectedIndexRev(partyId + 1);

		StageConfirmDungeon.inTransition = false;

		if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
			GUIScreenStageCommon.PMaskEnable(true, -200.0f);
		}

		GUIScreenStageCommon.isInTransition = false;

		GUIScreenStageCommon.FinishShowParty();
	}
	
	/// <summary>
	/// Runs when either hide tween ends. It deactivates every child part and hides the mode's
	/// background. For EVENT stages it also clears the stage transition flag and restores the event
	/// screen's return button. It then tells GUIScreenStageCommon the party is closed, passing the
	/// summon dungeon info.
	/// </summary>
	public void FinishHide() {
		
		DungeonInfo.SetActive(false);
		startBattleBtn.SetActive(false);
		goIndicator.SetActive(false);
		SelectPanelMonsterParty.gameObject.SetActive(false);
		StageConfirmDungeon.inTransition = false;

		if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL){
			if(panelbgN != null)panelbgN.SetActive(false);
			if(panelbgEmergency != null)panelbgEmergency.SetActive(false);
			GUIScreenStageCommon.PMaskEnable(false, -200.0f);
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK){
			if(_summonDungeonInfo!=null){
				if(panelbgS  != null)panelbgS.SetActive(false);
			}else{
				if(panelbgW  != null)panelbgW.SetActive(false);
			}
		}else if(GUIScreenStageCommon.isNormalSS==GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT){
			if(panelbgEvent != null)panelbgEvent.SetActive(false);

			GUIScreenStageCommon.isInTransition = false;

			GUIScreenStageSelectEvent.instance.ReturnButton();
		}

		GUIScreenStageCommon.CloseParty();
		GUIScreenStageCommon.HidePartyComplete(_summonDungeonInfo);
	}

	
	public override void HideGUI()
	{
		base.HideGUI();
		
	}


	
	/// <summary>
	/// Selects pid in the list (1-based, so pid + 1) and stores it; while flicking is enabled,
	/// Update rereads it from the list each frame.
	/// </summary>
	public void SetParty(int pid)
	{
		SelectPanelMonsterParty.SetSelectedIndexRev(pid + 1);
		
		partyId = pid;
	}

	/// <summary>
	/// Every second, writes the summon dungeon's remaining time: CloseRemainingTime minus the whole
	/// seconds elapsed since GetTime, for example 600 - 75 = 525. UnityEngine.Time is written out
	/// because the field named Time hides the class.
	/// </summary>
	private IEnumerator UpdateTime()
	{
		while(true){
			Time.text = CalcTimeString.GetTimeStringFromSecond((_summonDungeonInfo.CloseRemainingTime - (int)(UnityEngine.Time.time - _summonDungeonInfo.GetTime)));
			yield return new WaitForSeconds(1.0f);
		}
	}


	/// <summary>
	/// Starts at -1, so any first selected party index of 0 or more counts as a change.
	/// </summary>
	private int lastPartyId = -1;
	public bool checkPartyFirstTime = true;
	/// <summary>
	/// Runs only after SetCommonUI, while flicking is enabled and the party is shown, which
	/// excludes the show and hide animations. It reads the 0-based party from the list and moves
	/// the indicator. When the party changed or checkPartyFirstTime is set, it whitens the start
	/// button if the party can start, or greys it to 0.4 and disables it. It then rebuilds the
	/// button when stamina crosses NeedLife, and rebuilds the list when party editing marks it
	/// changed.
	/// </summary>
	protected override void Update(){
		
		base.Update();

		if(!showGUIDone)return;
		
		if(!SelectPanelMonsterParty.isLREnabled) return;
		
		if (!showParty) return;

		partyId = SelectPanelMonsterParty.GetSelectedIdxRev() - 1;
		
		if (csIndicator != null)
		{
			csIndicator.Refresh(partyId);
		}

		if (startBattleBtn != null  && ( lastPartyId != partyId || checkPartyFirstTime == true )) {
			checkPartyFirstTime = false;
			if (SelectPanelMonsterParty.canStartBattle(partyId + 1)){
				Debug.Log("OK");
				// Even a valid party stays unpressable when maximum stamina cannot cover NeedLife
				// and current stamina is also short.
				if(masterDataManager.Instance.userDataInfo.StaminaMax < NeedLife && masterDataManager.Instance.userDataInfo.Stamina < NeedLife){
					startBattleBtn.GetComponent<GUICollider>().activeCollider = false;
				}else{
					startBattleBtn.GetComponent<GUICollider>().activeCollider = true;
				}

				startBattleBtn.GetComponent<exSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				
				exSpriteFont[] fonts = startBattleBtn.gameObject.GetComponentsInChildren<exSpriteFont>();
				foreach (exSpriteFont font in fonts) {
					var c = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					font.botColor = c;
					font.topColor = c;
				}
				
			} else {
				Debug.Log("NG");
				startBattleBtn.GetComponent<GUICollider>().activeCollider = false;
				startBattleBtn.GetComponent<exSprite>().color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
				
				exSpriteFont[] fonts = startBattleBtn.gameObject.GetComponentsInChildren<exSpriteFont>();
				foreach (exSpriteFont font in fonts) {
					var c = new Color(0.4f, 0.4f, 0.4f, 1.0f);
					font.botColor = c;
					font.topColor = c;
				}
			}
			lastPartyId = partyId;
		}

		//HPが予定の数値に到達していたらスタミナを見て切り替える。
		if(showParty){
			// showNoLifeButton records which prefab is loaded. Once stamina reaches, or drops
			// below, NeedLife, the other prefab is loaded and the confirmation panel's stamina
			// refreshed. checkPartyFirstTime is set so the next frame recolours the new button.
			userData ud = masterDataManager.Instance.userDataInfo;
			if(showNoLifeButton){
				if(ud.Stamina >= NeedLife){
					checkPartyFirstTime = true;
					MakeBattleButton();
					StageConfirmDungeon.UpdateStamina();
					startBattleBtn.SetActive(true);
				}

			}else{
				if(ud.Stamina < NeedLife){
					checkPartyFirstTime = true;
					MakeBattleButton();
					StageConfirmDungeon.UpdateStamina();
					startBattleBtn.SetActive(true);				
				}

			}
		}

		// partyChanged also pushes the edit into partyId through UpdateParty, while
		// partyChangedMulti only rebuilds the list; each flag is cleared so its rebuild happens
		// once.
		if( GUIScreenPartyBase.partyChanged )
		{
			GUIScreenPartyBase.UpdateParty(partyId);
			if( null != SelectPanelMonsterParty)
				SelectPanelMonsterParty.AllBuild();
			GUIScreenPartyBase.partyChanged = false;
		}
		if( GUIScreenPartyBase.partyChangedMulti )
		{
			if( null != SelectPanelMonsterParty)
				SelectPanelMonsterParty.AllBuild();
			GUIScreenPartyBase.partyChangedMulti = false;
		}
	}

	private void OnDestroy(){
		base.OnDestroy();
		// Cleared so instance does not keep pointing at this destroyed dialog.
		instance = null;
	}
}
