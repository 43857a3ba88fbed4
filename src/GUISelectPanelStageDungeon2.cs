/*
 * Builds and shows the popup list of dungeon parts on the stage select screen, in a mode chosen by
 * GUIScreenStageCommon.isNormalSS (WEEK, EVENT or otherwise normal). AllBuild sorts the dungeons
 * by priority, creates a part from the selectParts template for each shown dungeon, and when a
 * dialog panel exists scales it open with iTween. The tween calls FinishShow, which sets isDialog
 * and hands the parts their finish step. CloseView clears isDialog again, so only a closed dialog
 * lets AllBuild or GuerillaBuild create parts. stageParts holds every created part for
 * UnlockStage, FinishShow and OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class GUISelectPanelStageDungeon2 : GUICollider 
{
	public GameObject selectParts;
	public GameObject selectGuerillaParts;	// set で遷移してきた場合にゲリラダンジョンのプレハブParts
	
	public List<GUIListPartsStageDungeon2> stageParts;

	/// <summary>
	/// Set by an EVENT build and read by the inclusion test in AllBuild and GuerillaBuild; it stays
	/// set for later builds on this instance.
	/// </summary>
	private bool isEvent = false;
	public bool isShinden = false;

	public GameObject dialogPanel;

	[SerializeField] private GameObject dialogEventPanel;
	[SerializeField] private GameStringsFont gsfKillCount; // 集いイベント用討伐数
	[SerializeField] private GameStringsFont gsfEventName; // 集いイベント用ステージ名
	[SerializeField] private GameObject	   goEventName;	   // 集いイベント用ボスのNAME画像
	public bool isDialog = false;

	//部屋の名前のテキストのオブジェクト
	private exSpriteFont STAGE_TITLE;
	
	/// <summary>
	/// Below 5 the normal list starts at y -160; 5 or more starts at -250 and indents each part by
	/// 14.
	/// </summary>
	public int listShowCount = 1;
	/// <summary>
	/// -1 means no shinden type; any other value marks each new part as shinden with this type.
	/// </summary>
	public int shindenType = -1;

	//ステージ名の色指定　順に火水風地月光闇神の色　※Tex_g22_000015のtop color、bottom color
	//例）水の色は206,189,255,206,189,255
	private int[] _r_st_t = { 0, 206, 255, 106, 171, 249, 255, 255 };
	/// <summary>
	/// Each channel is divided by 255 for the title colour, so index 1's top colour becomes about
	/// (0.81, 0.74, 1.0).
	/// </summary>
	private int[] _g_st_t = { 0, 189, 166, 218, 255, 239, 246, 246 };
	private int[] _b_st_t = { 0, 255, 166, 255, 130, 135, 0, 0 };
	private int[] _r_st_b = { 0, 150, 255, 26, 66, 226, 142, 142 };
	private int[] _g_st_b = { 0, 114, 56, 163, 198, 198, 80, 80 };
	private int[] _b_st_b = { 0, 255, 56, 255, 1, 10, 0, 0 };

	public GUISelectPanelStageDungeon2(){
	}

	public bool initLocation
	{
		get; 
		set;
	}
	// ポップアップダイアログタイプの切り替え
	public GameObject DialogPanel
	{
		get
		{
			// Only the WEEK and EVENT modes have a dialog; in any other mode this returns null,
			// parts are parented to this panel and no open animation runs.
			if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK )
			{
				return dialogPanel;
			}
			else if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT )
			{
				return dialogEventPanel;
			}
			return null;
		}
	}


	protected override void Awake()
	{
		base.Awake();

		stageParts = new List<GUIListPartsStageDungeon2>();

		if(DialogPanel != null)
		{
			// Looks only at the dialog's direct children for one named "StageTitle"; if none
			// exists STAGE_TITLE stays null and a WEEK build would fail when setting the title.
			foreach(Transform obj in DialogPanel.transform)
			{
				if(obj.gameObject.name == "StageTitle")
				{
					STAGE_TITLE = obj.gameObject.GetComponent<exSpriteFont>();
				}
			}
			// The dialog starts hidden and is only shown by the scale-in in AllBuild.
			DialogPanel.SetActive(false);
		}
	
		if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
		{
			// 集いイベント用挿入部分（討伐数）
			if( this.gsfKillCount != null )
			{
				// "N0" formats with group separators and no decimals, for example 12345 as
				// "12,345" in an English culture.
				this.gsfKillCount.text = masterDataManager.Instance.worldQuestData.eventBossSubdueNumber.ToString ("N0");
			}
			// 集いイベント用挿入部分（ステージ名）
			if( this.gsfEventName != null )
			{
				Debug.Log("eventStageId : " + masterDataManager.Instance.worldQuestData.eventStageId);
				string eventName = string.Empty;
				foreach(WorldStageMasterData world in masterDataManager.Instance.worldStageMasterDataList)
				{
					// The loop does not stop at a match, so the last matching stage's description
					// is used; with no match the name is empty and only the suffix shows.
					if(world.WorldStageID == masterDataManager.Instance.worldQuestData.eventStageId)
						eventName = world.Description;
				}
				this.gsfEventName.text = eventName + "討伐数";
			}
			// 集いイベント用挿入部分（ステージの各Boss名の画像）
			if( this.goEventName != null )
			{
				this.goEventName.renderer.material.mainTexture = AssetManager.LoadTexture(
					"Images/EventName/event_name_list" , 1 , 1 , TextureFormat.RGBA4444 ,
					false , false );
			}
		}
	}


	// 指定IDに対応する,穴ダンジョンをアンロックする
	public void UnlockStage(int stageID)
	{
		Debug.Log("SelectPanel UnlockStage : stageID=" + stageID);

		// Every part whose DungeonId matches is unlocked, not just the first.
		foreach( var slot in stageParts){
			Debug.Log("GUIListPartsStageDungeon2 : " + slot.stageData.DungeonId + 
			          ", " + slot.stageData.DungeonName );

			if( slot.stageData.DungeonId == stageID)
			{
				slot.UnlockEnshutu();
			}
		}
	}
	
	public void AllBuild(List<UserDungeonData> datas) {
		// ポップアップダイアログタイプの切り替え
		if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK)
		{
			Debug.Log("Open List Dialog");
			GUIScreenStageCommon.PMaskEnable( true , -200.0f );
		}
		// While the dialog is open, rebuilding is skipped; only the mask, title and dialog steps
		// below still run.
		if(!isDialog)
		{
			if(stageParts.Count > 0)
			{
				foreach(GUIListPartsStageDungeon2 listPart in stageParts)
				{
					// Old parts are destroyed and the list cleared before rebuilding, so calling
					// AllBuild twice does not duplicate parts.
					Destroy(listPart.gameObject);
				}
			}
			stageParts.Clear();
			GUICollider guiCol = selectParts.gameObject.GetComponent<GUICollider>();
			// Start positions by mode: normal is (40, -160 or -250), WEEK is (0, 340), EVENT is
			// (0, 200).
			float topYpos = this.listShowCount < 5 ? -160 : -250;
			float topXpos = 40.0f;
			if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK)
			{
				topXpos = 0.0f;
				// 曜日Boss候補一覧に移動した場合
				topYpos = 340.0f;
			}
			else if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
			{
				// 集いイベント用一覧に移動した場合
				topXpos = 0.0f;
				topYpos = 200.0f;
			}
			float size = 90f;
			int index = 0;
			
			// ソートをアレンジする
			List<int> lstPriority = new List<int>();
			List<UserDungeonData> sortDatas = new List<UserDungeonData>();
			foreach (var dt in datas) {
				if (!lstPriority.Contains(dt.Priority)) lstPriority.Add(dt.Priority);
			}
			
			// Each priority is kept once, so dungeons sharing a priority are added once each,
			// in their input order.
			lstPriority.Sort();
			
			foreach (var no in lstPriority )
			{
				foreach ( var dt in datas )
				{
					if( no == dt.Priority)
					{
						sortDatas.Add(dt);
						Debug.Log("sortDatas.Add");
					}
				}
			}

			float _addYpos = 0.0f;
			float _addSize = 0.0f;

			if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT) // 集いイベント--
			{
				// A negative step makes WEEK and EVENT lists grow downward, while the normal list
				// grows upward by 90.
				size = 90.0f * -1;
				int Bosses = 0;
				foreach (var dt in sortDatas) {
					if( ! dt.IsBlocked){
					++Bosses;
					}
				}
				
				// EVENT rows step by -90 plus -25, so three rows sit at y 200, 85 and -30; WEEK
				// rows sit at 340, 250 and 160.
				_addSize = -25.0f;
				this.isEvent = true;
			}
			else if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK) // 曜日Boss候補一覧
			{
				size = 90.0f * -1;
			}
			
			foreach (var dt in sortDatas) {
				bool _lockCheck = false;
				bool _grayScale = false;
				// A dungeon is shown when it is open and unblocked, when the panel is shinden, or
				// in event mode when unblocked; WEEK mode also shows unblocked locked dungeons,
				// greyed.
				if ((!dt.IsLocked && !dt.IsBlocked)||
				    (this.isShinden || 
				     (this.isEvent && !dt.IsBlocked))
				   ) {
					_lockCheck = true;
				}
				else if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK &&
				        !dt.IsBlocked)
				{
					_lockCheck = true;
					_grayScale = true;
				}
				
				// The first dungeon that fails the test stops the loop, so every later dungeon in
				// sorted order is skipped even if it is open.
				if (_lockCheck) {
					GameObject obj = Instantiate(selectParts) as GameObject;
					if(DialogPanel != null)
					{
						obj.transform.parent = DialogPanel.transform;
					}
					else
					{
						obj.transform.parent = this.transform;
					}
					obj.name = "DUNGEON_" + index.ToString();
					GUIListPartsStageDungeon2 part = obj.GetComponent<GUIListPartsStageDungeon2>();
					if (part != null) {
						if(this.listShowCount >= 5)
						{	
							part.IndentX = 14.0f;
						}
						
						// WEEK and EVENT override the indent set just above, so the 14 indent
						// applies only to the normal list.
						if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK ||
						   GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT)
						{
							part.IndentX = 0.0f;
							part.MarginX = 5.0f;
						}
						if(this.shindenType != -1)
						{
							part.isShinden = true;
							part.shindenDungeonType = this.shindenType;
						}else{
							part.isShinden = false;
						}
						Debug.Log ("AllBuild : " + index + ", " + obj.name + ", " + topXpos + ", " + topYpos);
						if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK) {
							// 曜日Boss候補一覧
							part.SetOriginalPos(new Vector3(topXpos,topYpos, -5f));
						} else if (GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT) {
							// 集いイベント用一覧
							part.SetOriginalPos(new Vector3(topXpos, topYpos, -5f));
						} else {
							// 通常一覧
							part.SetOriginalPos(new Vector3(topXpos, topYpos, -25));
						}
						
						part.stageData = dt;
					}
					
					// _addYpos stays 0, so the step is size plus _addSize.
					topYpos += ( size + _addSize + _addYpos);
					
					if (GUIScreenStageCommon.isNormalSS != GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK
					    && GUIScreenStageCommon.isNormalSS != GUIScreenStageCommon.STAGE_SELECT_TYPE.EVENT) // 曜日Boss候補一覧
					{
						// The normal list also steps 10 left per row, giving (40,-160), (30,-70),
						// (20,20) for three parts.
						topXpos -= 10.0f;
					}
					// Parts are created inactive and take sequential listIndex values from 0 in
					// display order.
					obj.SetActive(false);
					part.listIndex = index;
					part.isGuerrilla = false;
					stageParts.Add(part);
					index++;
					
					// Greyed WEEK parts are marked locked after they join stageParts, so
					// FinishShow still scales and finishes them.
					if (_grayScale) {
						part.IsLocked = true;
						part.SetGrayScale();
					}
				} else {
					break;
				}
			}
		}
		
		if(DialogPanel != null)
		{
			Debug.Log("Open List Dialog");
			GUIScreenStageCommon.PMaskEnable( true , -200.0f );
			// ポップアップダイアログに部屋名のテキストを追加
			
			// 各ページのWeekStageNameをコピー
			if(GUIScreenStageCommon.isNormalSS == GUIScreenStageCommon.STAGE_SELECT_TYPE.WEEK)
			{	// 曜日Boss候補一覧
				this.STAGE_TITLE.text = GUIScreenStageCommon.WeekStageName;
				// The week index picks the colour entry; it must lie in 0 to 7, the length of each
				// colour array.
				int index = GUIScreenStageSelectWeek.weekIdx;
				this.STAGE_TITLE.topColor = new Color((float)_r_st_t[index] / 255, (float)_g_st_t[index] / 255, (float)_b_st_t[index] / 255, 1);
				this.STAGE_TITLE.botColor = new Color((float)_r_st_b[index] / 255, (float)_g_st_b[index] / 255, (float)_b_st_b[index] / 255, 1);
			}
			//ダイアログ表示
			if(!isDialog)
			{
				// Scales the dialog's x and y from 0 to 1 over 0.3 s after a 0.3 s delay with
				// spring easing, keeping its z scale.
				Hashtable args = new Hashtable();
				args.Add("x", 1f);
				args.Add("y", 1f);
				args.Add("delay", 0.3f);
				args.Add("time",0.3f);
				args.Add("islocal",true);
				args.Add("easeType","spring");
				
				// 通常ダンジョンリスト
				// 集いイベントも同じ

				Util.SetLocalZ(DialogPanel.transform, -250.0f );

				// Starting from zero scale makes the dialog grow into view once it is activated on
				// the next line.
				DialogPanel.transform.localScale = new Vector3(0 ,0 , DialogPanel.transform.localScale.z);
				DialogPanel.SetActive(true);

				// FinishShow runs on this object when the tween ends; until then isDialog stays
				// false.
				args.Add("oncomplete","FinishShow");
				args.Add("onCompleteTarget",this.gameObject);
				iTween.ScaleTo(DialogPanel,args);
			}
		}
	}
	
	//ゲリラ用ステージパーツ作成
	public void GuerillaBuild(UserDungeonData dt , GuerrillaDungeonInfo gdInfo, bool isLife)
	{
		// Guerrilla parts exist only in the normal list, and not while a dialog is open.
		if(GUIScreenStageCommon.isNormalSS != GUIScreenStageCommon.STAGE_SELECT_TYPE.NORMAL)
		{
			return;
		}
		if(!isDialog)
		{
			int index = stageParts.Count;
			
			// Same inclusion test as AllBuild, but a failing dungeon is simply not added and WEEK
			// greying does not apply.
			if ((!dt.IsLocked && !dt.IsBlocked)||
				(this.isShinden || 
				(this.isEvent && !dt.IsBlocked))
				) {
				GameObject obj = Instantiate(selectGuerillaParts) as GameObject;
				obj.transform.parent = this.transform;
				// The guerrilla part gets a fixed spot at x -640, its y raised by the vertical
				// space size.
				obj.transform.localPosition = new Vector3(-640,350 + GUIMain.VerticalSpaceSize, -25f);
				obj.name = "DUNGEON_" + index.ToString();
				GUIListPartsStageDungeon2 part = obj.GetComponent<GUIListPartsStageDungeon2>();
				if (part != null) {
					if(this.listShowCount >= 5)
					{
						part.IndentX = 14.0f;
					}
					if(this.shindenType != -1)
					{
						part.isShinden = true;
						part.shindenDungeonType = this.shindenType;
					}else{
						part.isShinden = false;
					}
					part.SetOriginalPos(new Vector3( -640,350 + GUIMain.VerticalSpaceSize, -25f));
					part.stageData = dt;
					GUIHideObject gh = part.gameObject.GetComponent<GUIHideObject>();
					// With isLife the hide position sits 36 units lower (314 instead of 350), and
					// the shadow is updated to match.
					if(isLife){
						gh.OriginalPos = new Vector3( -640,314 + GUIMain.VerticalSpaceSize, -25f);
					}else{
						gh.OriginalPos = new Vector3( -640,350 + GUIMain.VerticalSpaceSize, -25f);
					}
					part.UpdateShadowPos(isLife);
				}
				// Every guerrilla part gets listIndex 1, whatever its place in stageParts.
				part.listIndex = 1;
				part.GuerillaSetting( gdInfo );
				part.isGuerrilla = true;
				stageParts.Add(part);
				index++;
			}
		}
	}
	
	public void FinishShow()
	{
		// Marks the dialog open, which stops AllBuild and GuerillaBuild from creating parts until
		// CloseView.
		isDialog = true;
		
		foreach (GUIListPartsStageDungeon2 part in stageParts)
		{
			// Every part, including ones created inactive, is set to full scale before its finish
			// step.
			part.gameObject.transform.localScale = new Vector3(1f,1f,1f);
			part.OnFinish();
		}
		GUIScreenStageCommon.commonInst.ShowDungeonComplete();
		Debug.Log ("Dialog Out End");
	}
	
	public void CloseView()
	{
		if(GUIScreenStageSelectWeek.instance != null)
		{
			// If the week screen exists and refuses to return, the dialog stays open and nothing
			// is changed.
			if(!GUIScreenStageSelectWeek.instance.CanReturnButton() ) return;
		}
		
		Debug.Log ("Dialog Delete");
		// Clearing isDialog lets the next AllBuild rebuild the parts and replay the open
		// animation.
		isDialog = false;
		GUIScreenStageCommon.PMaskEnable( false , -200.0f );

		if(GUIScreenStageSelectWeek.instance != null)
		{
			GUIScreenStageSelectWeek.instance.ReturnButton();
		}
		
		// 集いイベント対応
		if( GUIScreenStageSelectEvent.instance != null )
		{
			GUIScreenStageSelectEvent.instance.ReturnButton();
		}
	}

	private void OnDestroy()
	{
		// Releases the ex2d objects of both part templates, every built part, both dialog panels,
		// the kill-count text and the stage title, skipping any that are null.
		base.OnDestroy();

		if ( selectParts != null )
		{
			Util.ex2dGoClear( selectParts.gameObject );
		}

		if ( selectGuerillaParts != null )
		{
			Util.ex2dGoClear( selectGuerillaParts.gameObject );
		}

		foreach( var part in stageParts )
		{
			if ( part != null )
			{
				Util.ex2dGoClear( part.gameObject );
			}
		}

		if ( dialogPanel != null )
		{
			Util.ex2dGoClear( this.dialogPanel.gameObject );
		}

		if ( dialogEventPanel != null )
		{
			Util.ex2dGoClear( this.dialogEventPanel.gameObject );
		}

		if ( gsfKillCount != null )
		{
			Util.ex2dGoClear( this.gsfKillCount.gameObject );
		}

		if ( STAGE_TITLE != null )
		{
			Util.ex2dGoClear( this.STAGE_TITLE.gameObject );
		}
	}
}
