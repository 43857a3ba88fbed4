/*
 * Drives the skill mixer screen. On show it reloads the material list and selection panel, then
 * fills the header with the base monster's current skill, the chosen target skill, their ranks and
 * the success rate, and fills the footer with the experience and gold cost. The base monster and
 * the target skill id live in static fields of GUIMonsterConfirmationBasePanel: ReshowSkillAfter
 * writes the target id, and Awake, SetTab and Update read these fields. Each frame, Update decides
 * again which footer warning to show from the list part's cost and selection. The screen scales in
 * and out with iTween between 0.01 and 1, and the confirm buttons pass the selected monsters to
 * the composition confirmation screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenSkillMixer : GUICommonMultiView
{
	/// <summary>
	/// Set in Awake to the most recently created screen, so other components can call back into it,
	/// for example through ReshowRate or ReshowSkillAfter.
	/// </summary>
	new public static GUIScreenSkillMixer instance = null;

	/// <summary>
	/// Taken from the select panel prefab in SetCommonUI and replaced each time that method runs.
	/// ShowRankGUI, HideFriendGUI and ActionTab do nothing while it is null.
	/// </summary>
	GUISelectPanelSkillMixer selectPanel = null;

	GameStringsFont V_BEFORE = null;
	GameStringsFont V_AFTER = null;
	GameStringsFont V_RANK_BEFORE = null;
	GameStringsFont V_RANK_AFTER = null;
	GameStringsFont V_EXP = null;
	GameStringsFont V_GOLD = null;
	GameStringsFont V_RATE = null;
	GameStringsFont V_RATE_BTN_A = null;
	GameStringsFont V_RATE_BTN_B = null;
	GameObject goAlertAbove3 = null;
	GameObject goAlertGold = null;
	GameObject goAlertNoEvo = null;
	GameObject goButtonSeal = null;
	GameObject goButtonConfirm = null;
	GameObject goRateMax = null;
	GameObject goRateNormal = null;

	GameObject goLoadListPart;
	GameObject goLoadSelectPanel;

	// upper and lower clipping
	GameObject   goUPClip;
	DrawClip     csUPClip;
	GameObject   goDWClip;
	DrawClip     csDWClip;
    public GUIListPartsSkillMixer SkillMixerListPart;
	int  tabId = 1;

	// GUI position offset
	float offsetZ = -150.0f;
	/// <summary>
	/// Scale used for the hidden state: the show tween grows from it to 1, and the hide tween
	/// shrinks back to it.
	/// </summary>
	Vector3 mockDialogOffset = new Vector3( 0.01f, 0.01f, 1.0f );

	public static int          startTab = 1;
	public static Vector2      s_vThumbnailDragin = new Vector2(0.0f, 0.0f);

	/// <summary>
	/// Copy of the target skill id taken when the screen is created in Awake. Later
	/// ReshowSkillAfter calls change the shared id but not this copy.
	/// </summary>
	public static int s_SkillId_Cache = 0;
	public static float s_PressCounter  = 0.0f;

	/// <summary>
	/// Sets the instance before base.Awake runs. It then shrinks the list rect, creates two clip
	/// objects, and caches header and footer widgets by child name. The footer alerts start hidden,
	/// and Update switches them on later.
	/// </summary>
	void Awake()
	{
		instance = this;

		base.Awake();

		// Runs after base.Awake, so it adjusts the listViewRect that the base class sets up.
		HackBorderBottom();

		GameObject upper = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
		goUPClip = upper;
		csUPClip = goUPClip.GetComponent<DrawClip>();

		GameObject lower = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
		goDWClip = lower;
		csDWClip = goDWClip.GetComponent<DrawClip>();

		// Only direct children are scanned. A widget under a child with another name stays null,
		// which is why most later uses check for null.
		foreach( Transform obj in transform )
		{
			if( obj.name == "_Header" )
			{
				V_BEFORE 			= obj.FindChild( "V_BEFORE" ).GetComponent<GameStringsFont>();
				V_AFTER				= obj.FindChild( "V_AFTER" ).GetComponent<GameStringsFont>();
				V_RANK_BEFORE 		= obj.FindChild( "V_RANK_BEFORE" ).GetComponent<GameStringsFont>();
				V_RANK_AFTER 		= obj.FindChild( "V_RANK_AFTER" ).GetComponent<GameStringsFont>();
				V_RATE				= obj.FindChild( "V_RATE" ).GetComponent<GameStringsFont>();
				goRateMax			= obj.FindChild("BorderRateMax").gameObject;
				goRateNormal		= obj.FindChild("BorderRateNormal").gameObject;
			}
			else if( obj.name == "_Footer" )
			{
				Transform transCost = obj.FindChild("CostPanel");
				V_EXP				= transCost.FindChild("V_EXP").GetComponent<GameStringsFont>();
				V_GOLD				= transCost.FindChild("V_GOLD").GetComponent<GameStringsFont>();
				goAlertAbove3			= obj.FindChild("T_WARNING").gameObject;
				goAlertAbove3.SetActive(false);
				goAlertGold				= obj.FindChild("T_GOLDNUFF").gameObject;
				goAlertGold.SetActive(false);
				goAlertNoEvo			= obj.FindChild("T_NOEVO").gameObject;
				goAlertNoEvo.SetActive(false);
			}
			else if( obj.name == "btn_confirm_seal" )
			{
				goButtonSeal		= obj.gameObject;
				V_RATE_BTN_B		= obj.FindChild("V_RATE_B").GetComponent<GameStringsFont>();
			}
			else if( obj.name == "btn_confirm" )
			{
				goButtonConfirm		= obj.gameObject;
				V_RATE_BTN_A		= obj.FindChild("V_RATE_A").GetComponent<GameStringsFont>();
			}
		}

		s_SkillId_Cache = GUIMonsterConfirmationBasePanel.EX_skill_id_after;
	}

	/// <summary>
	/// Destroys any list part and select panel left by an earlier ShowGUI and loads fresh copies,
	/// so showing the screen again does not stack duplicates. It must run before SetTab, which uses
	/// selectPanel.
	/// </summary>
	void SetCommonUI()
	{
		Debug.Log("Ranking SetCommonUI");

		if(goLoadListPart != null)
		{
			Destroy(goLoadListPart);
		}

		if(goLoadSelectPanel != null)
		{
			Destroy(goLoadSelectPanel);
		}

		if(selectPanel != null )
		{
			selectPanel = null;
		}

		goLoadListPart = GUIManager.LoadCommonGUI("SkillMixer/SkillMixerListParts", gameObject);
		goLoadSelectPanel = GUIManager.LoadCommonGUI("SkillMixer/SelectListPanel_SkillMixer", gameObject);

		selectPanel = goLoadSelectPanel.GetComponent<GUISelectPanelSkillMixer>();
		selectPanel.SetParentListView2(gameObject);
		selectPanel.transform.SetLocalZ(-10.0f);

		// The select panel draws its entries from the child named "ListPart" of the list part
		// prefab. If no child has that name, selectParts is not set here.
		foreach(Transform trans in goLoadListPart.transform)
		{
			if(trans.gameObject.name == "ListPart")
			{
				goLoadSelectPanel.GetComponent<GUISelectPanelSkillMixer>().selectParts = trans.gameObject;
			}
		}

		// Registers the new panel as the first view of the multi-view base class, replacing the
		// destroyed one.
		multilistViewObject[0] = goLoadSelectPanel;
	}


	/// <summary>
	/// Places the clip bands, rebuilds the selection panel, and writes the before and after skill
	/// names, ranks and success rate. It then refreshes the cost. If the target skill id has no
	/// master data, the after labels repeat the current skill and the rate widgets are cleared.
	/// </summary>
	void SetTab()
	{

		// クリップ
		csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP,  105.0f+GUIMain.VerticalSpaceSize, -16.0f, 40.0f);
		csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -198.0f+GUIMain.VerticalSpaceSize, -16.0f, 40.0f);
		Vector3 gs = new Vector3( 1.0f, 2.0f, 1.0f );
		// Only the upper clip is stretched to double height. Both clips sit at z -20, in front of
		// the select panel at -10.
		csUPClip.transform.localScale = gs;
		csUPClip.transform.SetLocalZ(-20.0f);
		csDWClip.transform.SetLocalZ(-20.0f);

		selectPanel.initLocation = true;
		selectPanel.AllBuild();


		actionSkillMasterData action_skill_data = masterDataManager.Instance.getActionSkillMasterData(GUIMonsterConfirmationBasePanel.EX_monsterBase.skillId);
		if(V_BEFORE != null){
			V_BEFORE.text  = action_skill_data.SkillName;
		}
		if(V_RANK_BEFORE != null){
			V_RANK_BEFORE.text = "ランク" + action_skill_data.Rank;
		}

		actionSkillMasterData action_skill_after_data = masterDataManager.Instance.getActionSkillMasterData(GUIMonsterConfirmationBasePanel.EX_skill_id_after);
		if(action_skill_after_data != null){
			if(V_AFTER != null){
				V_AFTER.text   = action_skill_after_data.SkillName;
			}
			if(V_RANK_AFTER != null){
				V_RANK_AFTER.text  = "ランク" + action_skill_after_data.Rank;
			}

			// The rate is a percentage. Exactly 100 shows the max border, and a value between 0
			// and 1 shows the below-1% text. Any other positive value is cut to an int, so 57.8
			// displays as 57. A rate of 0 or below matches neither branch, so the rate widgets
			// keep their previous state.
			float fRate = masterDataManager.Instance.getSkillMixerSelectedMaterialMonsterRate(GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID, GUIMonsterConfirmationBasePanel.EX_skill_id_after);
			if(fRate == 100)
			{
				if(goRateMax != null ) goRateMax.SetActive(true);
				if(goRateNormal != null ) goRateNormal.SetActive(false);
				if(V_RATE != null ) V_RATE.text = string.Empty;
				if(V_RATE_BTN_A != null ) V_RATE_BTN_A.text = "成功率100％";
				if(V_RATE_BTN_B != null ) V_RATE_BTN_B.text = "成功率100％";
			}
			else if(fRate > 0)
			{
				if(goRateMax != null ) goRateMax.SetActive(false);
				if(goRateNormal != null ) goRateNormal.SetActive(true);
				int nRateInt = (int)fRate;
				if(fRate < 1){
					if(V_RATE != null )   V_RATE.text = "成功率1%未満" ;
					if(V_RATE_BTN_A != null ) V_RATE_BTN_A.text = "成功率1%未満";
					if(V_RATE_BTN_B != null ) V_RATE_BTN_B.text = "成功率1%未満";
				}
				else
				{
					if(V_RATE != null )   V_RATE.text = nRateInt.ToString() + "%" ;
					if(V_RATE_BTN_A != null ) V_RATE_BTN_A.text = "成功率" + nRateInt.ToString() + "％";
					if(V_RATE_BTN_B != null ) V_RATE_BTN_B.text = "成功率" + nRateInt.ToString() + "％";
				}


			}
		}else{
			Debug.Log("SKILLMIXER : SKillAfter is NULL!!");
			if(V_AFTER != null){
				V_AFTER.text   = action_skill_data.SkillName;
			}
			if(V_RANK_AFTER != null){
				V_RANK_AFTER.text  = "ランク" + action_skill_data.Rank;
			}

			if(goRateMax != null ) goRateMax.SetActive(false);
			if(goRateNormal != null ) goRateNormal.SetActive(false);
			if(V_RATE != null ) V_RATE.text = string.Empty;
			if(V_RATE_BTN_A != null ) V_RATE_BTN_A.text = string.Empty;
			if(V_RATE_BTN_B != null ) V_RATE_BTN_B.text = string.Empty;
		}

		ReshowExpGold();
	}

	/// <summary>
	/// Runs every frame. It rescales drifting clip positions, then decides the footer warnings in
	/// priority order: not enough gold hides the other two warnings, and the above-3 warning hides
	/// the no-evolution warning. The alert objects are expected to have been found under _Footer in
	/// Awake.
	/// </summary>
	protected override void Update()
	{
		base.Update();

		// Clips
		if( csUPClip != null ){
			Vector3 p = csUPClip.transform.localPosition;
			// A clip y of 1000 or more in magnitude is divided by 100. For the lower clip it is
			// then shifted down by twice VerticalSpaceSize, so -19800 becomes -198 minus 2 times
			// that size.
			if( Mathf.Abs(p.y) >= 1000 ){
				p.y /= 100.0f;
			}
			csUPClip.transform.localPosition = p;
		}

		if( csDWClip != null ){
			Vector3 p = csDWClip.transform.localPosition;
			if( Mathf.Abs(p.y) >= 1000 ){
				p.y /= 100.0f;
				p = new Vector3( p.x, p.y - (GUIMain.VerticalSpaceSize * 2), p.z );
			}
			csDWClip.transform.localPosition = p;
		}

		actionSkillMasterData action_skill_data = masterDataManager.Instance.getActionSkillMasterData(GUIMonsterConfirmationBasePanel.EX_monsterBase.skillId);
		actionSkillMasterData action_skill_after_data = masterDataManager.Instance.getActionSkillMasterData(GUIMonsterConfirmationBasePanel.EX_skill_id_after);

		if(SkillMixerListPart != null )
		{
			// The no-evolution warning shows only when a target skill exists, it has the same rank
			// as the current skill, and at least one thumbnail is selected.
			if(action_skill_after_data != null && action_skill_data.Rank == action_skill_after_data.Rank && SkillMixerListPart.GetSelectedThumbNum()>0)
			{
				goAlertNoEvo.SetActive(true);
			}else{
				goAlertNoEvo.SetActive(false);
			}
		}
		if(SkillMixerListPart != null )
		{
			int nExp = 0;
			int nGold = 0;
			SkillMixerListPart.ComputeExpGold(out nExp, out nGold);
			// The cost can come back negative, so its sign is dropped before comparing with the
			// user's money. For example, -3000 becomes 3000 and shows the gold warning when
			// Gamemoney is 2999.
			nGold = Math.Abs(nGold);
			if(masterDataManager.Instance.userDataInfo.Gamemoney < nGold)
			{
				goAlertGold.SetActive(true);
				goAlertAbove3.SetActive(false);
				goAlertNoEvo.SetActive(false);
			}
			else
			{
				goAlertGold.SetActive(false);
				if(SkillMixerListPart.IsMonsterAbove3())
				{
					goAlertAbove3.SetActive(true);
					goAlertNoEvo.SetActive(false);
				}
				else
				{
					goAlertAbove3.SetActive(false);
				}
			}
		}
	}

	private void ActionTab(GameObject go)
	{
		// SetTab uses selectPanel, so a tab action before SetCommonUI has run is ignored.
		if( (null == selectPanel) )
		{
			return ;
		}

		// Tab Change
		SetTab();
	}


	// Screen 表示
	public override void ShowGUI()
	{
		Debug.Log("ranking show gui");
		base.ShowGUI();

		// 本画面共通の初期化
		SetCommonUI();

		SetTab();
	}

	/// <summary>
	/// Removes any running iTween from the object before a new scale tween starts, so a show tween
	/// and a hide tween do not both drive its scale.
	/// </summary>
	void DeleteiTween( GameObject go )
	{
		iTween itw = go.GetComponent<iTween>();
		if( null != itw )
			GameObject.Destroy( itw );
	}

	/// <summary>
	/// Makes the screen and panel active and refreshes all labels through SetTab. It then moves the
	/// screen to offsetZ and scales it from 0.01 up to 1 over 0.3 seconds, after which iTween calls
	/// FinishShow by name.
	/// </summary>
	public void ShowRankGUI()
	{
		Hashtable data = new Hashtable();

		if( selectPanel != null ){
			DeleteiTween( gameObject );
			this.gameObject.SetActive(true);
			selectPanel.gameObject.SetActive(true);
			Debug.Log("ShowRankGUI start");
			SetTab();

			gameObject.transform.SetLocalZ( offsetZ );
			gameObject.transform.localScale = mockDialogOffset;

			data.Add("x", 1);
			data.Add("y", 1);
			data.Add("time", 0.30f);
			data.Add("delay", 0);
			data.Add("oncompletetarget", gameObject);
			data.Add("oncomplete", "FinishShow");
			data.Add("islocal", true);
			iTween.ScaleTo(gameObject, data);
		}
	}

	public void CloseView()
	{
		HideFriendGUI();
	}

	// Screen 非表示
	public void HideFriendGUI()
	{
		Hashtable data = new Hashtable();
		if( selectPanel != null ){
			DeleteiTween( gameObject );
			data.Add("x", mockDialogOffset.x);
			data.Add("y", mockDialogOffset.y);
			data.Add("time", 0.3f);
			data.Add("oncompletetarget", gameObject);
			data.Add("oncomplete", "FinishHide");
			data.Add("islocal", true);
			iTween.ScaleTo(gameObject, data);
		}
	}

	public void FinishShow()
	{
		// Clears the shared transition flag only when the show tween has finished.
		GUIScreenStageCommon.isInTransition = false;
	}
	public void FinishHide()
	{
		gameObject.SetActive( false );
	}

	/// <summary>
	/// Stores the new target skill id in the shared static field, so the next SetTab or Update
	/// reads it, and updates only the after labels. Rate and cost are refreshed by their own
	/// methods. An id with no master data falls back to showing the current skill.
	/// </summary>
	public void ReshowSkillAfter(int skill_id)
	{
		GUIMonsterConfirmationBasePanel.EX_skill_id_after = skill_id;
		actionSkillMasterData action_skill_after_data = masterDataManager.Instance.getActionSkillMasterData(GUIMonsterConfirmationBasePanel.EX_skill_id_after);
		if(action_skill_after_data != null){
			if(V_AFTER != null){
				V_AFTER.text   = action_skill_after_data.SkillName;
			}
			if(V_RANK_AFTER != null){
				V_RANK_AFTER.text  = "ランク" + action_skill_after_data.Rank;
			}

		}else{
			Debug.Log("SKILLMIXER : SKillAfter is NULL!!");
			actionSkillMasterData action_skill_data = masterDataManager.Instance.getActionSkillMasterData(GUIMonsterConfirmationBasePanel.EX_monsterBase.skillId);

			if(V_AFTER != null){
				V_AFTER.text   = action_skill_data.SkillName;
			}
			if(V_RANK_AFTER != null){
				V_RANK_AFTER.text  = "ランク" + action_skill_data.Rank;
			}

		}


	}

	/// <summary>
	/// Both values stay 0 when there is no list part. A positive experience value is tinted with a
	/// custom color and a negative gold value with another, and zero or other values go back to
	/// white. The gold label shows the signed value, unlike Update, which compares the absolute
	/// value.
	/// </summary>
	public void ReshowExpGold()
	{
		int nExp = 0;
		int nGold = 0;
		if(SkillMixerListPart != null )
		{
			SkillMixerListPart.ComputeExpGold(out nExp, out nGold);
		}
		if(V_EXP != null )   {
			V_EXP.text = nExp.ToString();
			Color myRed = new Color(0.2f, 0.9f, 0.53f);
			if(nExp>0){
				((exSpriteFont)V_EXP.GetComponent<exSpriteFont>()).topColor = myRed;
				((exSpriteFont)V_EXP.GetComponent<exSpriteFont>()).botColor = myRed;
			}
			else{
				((exSpriteFont)V_EXP.GetComponent<exSpriteFont>()).topColor = Color.white;
				((exSpriteFont)V_EXP.GetComponent<exSpriteFont>()).botColor = Color.white;
			}
		}
		if(V_GOLD != null )   {
			V_GOLD.text = nGold.ToString();
			Color myRed = new Color(1.0f, 0.48f, 0.0f);
			if(nGold<0){
				((exSpriteFont)V_GOLD.GetComponent<exSpriteFont>()).topColor = myRed;
				((exSpriteFont)V_GOLD.GetComponent<exSpriteFont>()).botColor = myRed;
			}
			else{
				((exSpriteFont)V_GOLD.GetComponent<exSpriteFont>()).topColor = Color.white;
				((exSpriteFont)V_GOLD.GetComponent<exSpriteFont>()).botColor = Color.white;
			}

		}

	}

	/// <summary>
	/// Uses the same thresholds as SetTab. Unlike SetTab, a rate of 0 or below shows 0% with the
	/// normal border.
	/// </summary>
	public void ReshowRate(float rate_num)
	{
		if(rate_num == 100){
			if(goRateMax != null ) goRateMax.SetActive(true);
			if(goRateNormal != null ) goRateNormal.SetActive(false);
			if(V_RATE != null ) V_RATE.text = string.Empty;
			if(V_RATE_BTN_A != null ) V_RATE_BTN_A.text = "成功率100％";
			if(V_RATE_BTN_B != null ) V_RATE_BTN_B.text = "成功率100％";
		}
		else if(rate_num > 0){
			if(goRateMax != null ) goRateMax.SetActive(false);
			if(goRateNormal != null ) goRateNormal.SetActive(true);
			int nRateInt = (int)rate_num;
			if(rate_num < 1){
				if(V_RATE != null )   V_RATE.text = "1%未満" ;
				if(V_RATE_BTN_A != null ) V_RATE_BTN_A.text = "成功率1%未満";
				if(V_RATE_BTN_B != null ) V_RATE_BTN_B.text = "成功率1%未満";
			}
			else{
				if(V_RATE != null )   V_RATE.text = nRateInt.ToString() + "%" ;
				if(V_RATE_BTN_A != null ) V_RATE_BTN_A.text = "成功率" + nRateInt.ToString() + "％";
				if(V_RATE_BTN_B != null ) V_RATE_BTN_B.text = "成功率" + nRateInt.ToString() + "％";
			}
		}
		else
		{
			if(goRateMax != null ) goRateMax.SetActive(false);
			if(goRateNormal != null ) goRateNormal.SetActive(true);
			if(V_RATE != null ) V_RATE.text = "0%";
			if(V_RATE_BTN_A != null ) V_RATE_BTN_A.text = "成功率0%";
			if(V_RATE_BTN_B != null ) V_RATE_BTN_B.text = "成功率0%";
		}
	}

	public void ShowAlertAbove3(bool bON)
	{
		if(goAlertAbove3  != null ) goAlertAbove3.SetActive(bON);
	}

	/// <summary>
	/// The seal button and the plain confirm button are shown one at a time: turning one on turns
	/// the other off.
	/// </summary>
	public void SetSealButton(bool bON)
	{
		if(goButtonSeal != null ) goButtonSeal.SetActive(bON);
		if(goButtonConfirm != null ) goButtonConfirm.SetActive(!bON);
	}

	/// <summary>
	/// Opens the rank table dialog and sets it to close with a slide effect.
	/// </summary>
	public void ButtonSkillRank()
	{
		// Show RankTable
		GUIMain.ShowCommonDialog(null, "UISkillMixerRankDialog", true);
		GameObject go = GUIManager.GetDialog("UISkillMixerRankDialog") as GameObject;
		if( go != null ) {
			CommonDialog dlg = go.GetComponent<CommonDialog>() as CommonDialog;
			dlg.CloseEffect = CommonDialog.EFFECT_TYPE.SLIDE_FL;
		}
	}

	public void SetSelectionBySkillRank(int sActionSkillID)
	{
		if(SkillMixerListPart != null )
		{
			Debug.Log("RESELCT MONSTER LIST!!");
			SkillMixerListPart.ReselectMonsterBySKillRank(sActionSkillID);
		}
	}

	/// <summary>
	/// Closes the dialog that holds this screen and then reopens the rank table. The rank table is
	/// shown only when the screen has a parent.
	/// </summary>
	public void Button_Close()
	{
		//Close the Guide Dialog
		if( gameObject.transform.parent != null ){
			CommonDialog dlg = gameObject.transform.parent.GetComponent<CommonDialog>() as CommonDialog;
			dlg.ClosePanel(true);

			// Show RankTable
			GUIMain.ShowCommonDialog(null, "UISkillMixerRankDialog", true);
			GameObject go = GUIManager.GetDialog("UISkillMixerRankDialog") as GameObject;
			if( go != null ) {
				CommonDialog dlg2 = go.GetComponent<CommonDialog>() as CommonDialog;
				dlg2.CloseEffect = CommonDialog.EFFECT_TYPE.SLIDE_FL;
			}
		}

	}

	/// <summary>
	/// Adds up the plus values of the selected monsters. For example, if selected monsters carry 2
	/// and 3 and the base monster carries 1, plusTotal becomes 6. If any plus value is present, a
	/// confirmation dialog opens first, and mixing proceeds only when its first button (index 0) is
	/// chosen. Otherwise it proceeds at once.
	/// </summary>
	public void Button_KYOKA()
	{
		List<MonsterData> list = MonsterManager.GetSelectMonsterList();
		int nPlusSUM = 0;
		for(int a = 0; a < list.Count; a ++ )
		{
            nPlusSUM = list[a].plus + nPlusSUM;
		}

        if (nPlusSUM > 0)
        {
            MonsterEnhancePlusDialog.plusTotal = nPlusSUM + MonsterManager.monsterDataComposition.plus;
            GUIMain.ShowCommonDialog(
                (index) =>
                {
                    if (index == 0)
                    {
                        Button_KYOKA_GO();
                    }

                },
                "MonsterSkillEvolvePlusDialog", true);
        }
        else
        {
            Button_KYOKA_GO();
        }
	}

	/// <summary>
	/// Does nothing when no monsters are selected. Otherwise it hands the selection to the
	/// composition confirmation screen as the food monsters and starts EatMonster there. It then
	/// closes the dialog that holds this screen, whether or not that confirmation screen exists.
	/// </summary>
	public void Button_KYOKA_GO()
	{
		if( MonsterManager.GetSelectMonsterList().Count <= 0 )
		{
			return;
		}

		if( GUIScreenMonsterCompositionConfirmation.instance != null ){
			GUIScreenMonsterCompositionConfirmation.instance.foodMonsters = MonsterManager.GetSelectMonsterList();

			// Builds a debug log line of each food monster's index and unique id.
			string str = "KUSO TAREBOKEEEE!!!! : \n";
			int nTemp = 0;
			foreach(MonsterData md in GUIScreenMonsterCompositionConfirmation.instance.foodMonsters)
			{
				str = str + "[" + nTemp + "] = "+ md.uniqueID + "\n";
				++nTemp;
			}
			Debug.Log(str);

			GUIScreenMonsterCompositionConfirmation.instance.EatMonster(true);
		}

		//Close the Guide Dialog
		if( gameObject.transform.parent != null ){
			CommonDialog dlg = gameObject.transform.parent.GetComponent<CommonDialog>() as CommonDialog;
			dlg.ClosePanel(true);
		}
	}


	/// <summary>
	/// Lowers the list rect's bottom by the square of (original monster count / 5, using integer
	/// division) times 0.91. For example, 12 monsters give 12/5 = 2, and 2 × 2 × 0.91 = 3.64.
	/// </summary>
	private void HackBorderBottom()
	{
		int nTemp = (GUIMonsterConfirmationBasePanel.EX_listMonsterData_ORIGINAL.Count / 5);
		float fHeight = (float)nTemp;
		listViewRect.yMin = listViewRect.yMin - (fHeight * fHeight * 0.91f);
	}
}
