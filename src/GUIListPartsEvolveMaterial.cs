/*
 * Builds one list row for a weekly dungeon that drops evolution materials. It shows the stage and
 * dungeon names, plus an icon for each material with the count the player holds. Awake finds the
 * name labels, the held-count templates and two sets of six weekday icons by child name. ShowGUI
 * fills the row and then calls ShowDayObject to move the weekday icons and the name sprite out of
 * place. A tap that moves less than 20 units opens a dialog listing the monsters that can use
 * these materials.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// List parts for status.
/// </summary>
public class GUIListPartsEvolveMaterial : GUIListPartBS
{
	/// <summary>
	/// Row contents; setting Data rebuilds the row through ShowGUI.
	/// </summary>
	private CheckEvolutionDungeonListItem data;
	//
	private GameObject goDungeonName;
	private GameStringsFont gsfDungeonName;
	//
	private GameStringsFont gsfHardLevel;
	//
	GameObject goZero;
	/// <summary>
	/// Templates copied under each material icon: goNonZero when some are held, goZero when none
	/// are.
	/// </summary>
	GameObject goNonZero;
	//
	private List<GameObject> goDayList;
	//
	private List<GameObject> goDayList_WK;
	//
	private Vector2 nowPostion;
	private Vector2 beganPostion;
	
	public CheckEvolutionDungeonListItem Data {
		get {
			return data;
		}
		set {
			data = value;
			ShowGUI();
		}
	}
	
	protected override void Awake()
	{	
		// Six slots per list are filled with this object first, so the name matching below can
		// assign by index; the lists must exist before base.Awake runs.
		goDayList = new List<GameObject>();
		goDayList_WK = new List<GameObject>();

		goDayList.Add(gameObject);
		goDayList.Add(gameObject);
		goDayList.Add(gameObject);
		goDayList.Add(gameObject);
		goDayList.Add(gameObject);
		goDayList.Add(gameObject);
		goDayList_WK.Add(gameObject);
		goDayList_WK.Add(gameObject);
		goDayList_WK.Add(gameObject);
		goDayList_WK.Add(gameObject);
		goDayList_WK.Add(gameObject);
		goDayList_WK.Add(gameObject);
		
		base.Awake ();
		
		foreach(Transform tran in this.transform)
		{
			if (tran.name == "SPRF_DUNGEON_NAME") {
				goDungeonName = tran.gameObject;
				gsfDungeonName = goDungeonName.GetComponent<GameStringsFont>();
			}
			if (tran.name == "SPRF_HARD_LEVEL") {
				gsfHardLevel = tran.gameObject.GetComponent<GameStringsFont>();
			}
			if (tran.name == "SPRF_N_ZERO")
				goNonZero = tran.gameObject;
			if (tran.name == "SPRF_ZERO")
				goZero = tran.gameObject;
			if (tran.name == "SPR_ICO_BS_MON")
				goDayList[0] = tran.gameObject;
			if (tran.name == "SPR_ICO_BS_TUE")
				goDayList[1] = tran.gameObject;
			if (tran.name == "SPR_ICO_BS_WED")
				goDayList[2] = tran.gameObject;
			if (tran.name == "SPR_ICO_BS_THU")
				goDayList[3] = tran.gameObject;
			if (tran.name == "SPR_ICO_BS_FRI")
				goDayList[4] = tran.gameObject;
			if (tran.name == "SPR_ICO_BS_SATSUN")
				goDayList[5] = tran.gameObject;
			if (tran.name == "SPR_ICO_MON")
				goDayList_WK[0] = tran.gameObject;
			if (tran.name == "SPR_ICO_TUE")
				goDayList_WK[1] = tran.gameObject;
			if (tran.name == "SPR_ICO_WED")
				goDayList_WK[2] = tran.gameObject;
			if (tran.name == "SPR_ICO_THU")
				goDayList_WK[3] = tran.gameObject;
			if (tran.name == "SPR_ICO_FRI")
				goDayList_WK[4] = tran.gameObject;
			if (tran.name == "SPR_ICO_SATSUN")
				goDayList_WK[5] = tran.gameObject;
		}
	}

	private static Dictionary<String, int> apj = new Dictionary<String, int>();
	/// <summary>
	/// 隠す
	/// </summary>
	private void ShowDayObject ()
	{
		int showIndex = 0;
		// The weekday comes from the first character of the weekly dungeon's stage name; a
		// character not listed in the switch leaves the index at 0.
		CheckEvolutionForWeeklyDungeon cefw = CheckData.GetEvolutionInfoForWeeklyDungeon();
		String day = cefw.StageName.Substring(0, 1);
		switch ( day ) {
			case "月":
				showIndex = 0;
				break;
			case "火":
				showIndex = 1;
				break;
			case "水":
				showIndex = 2;
				break;
			case "木":
				showIndex = 3;
				break;
			case "金":
				showIndex = 4;
				break;
			case "土":
				showIndex = 5;
				break;
		}
		
		for (int i = 0; i < 6; i++) {
			if (i != showIndex) {
				// Moves every weekday icon except the matched one to local x 8000.
				goDayList[i].transform.localPosition = new Vector3(8000, 0,0);
			}
		}

		// Then moves all six icons of both sets to local x 8000.
		for (int i = 0; i < 6; i++) {
			goDayList[i].transform.localPosition = new Vector3(8000, 0,0);
			goDayList_WK[i].transform.localPosition = new Vector3(8000, 0,0);
		}
		
		// DungeonName
		goDungeonName.transform.localPosition = new Vector3(8000, 0,0);
	}

	/// <summary>
	/// Raises the execute until awake event.
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		base.InitChild (tran);
	}
	
	/// <summary>
	/// スプライトの差し替え
	/// </summary>
	public void ChangeSprite(String sprName)
	{
	}
	
	/// <summary>
	/// Shows the GU.
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		// フォント
		CheckEvolutionForWeeklyDungeon dungeonInfo = CheckData.GetEvolutionInfoForWeeklyDungeon();
		// The stage name comes from the shared weekly dungeon info, and the second label comes
		// from this row's Data.
		gsfDungeonName.text = dungeonInfo.StageName;
		gsfHardLevel.text = Data.DungeonName;
		
		// Materials
		CheckEvolutionMaterialListItem[] materials = Data.MaterialItems;
		for (int idx = 0; idx < materials.Length; idx++)
		{
			CheckEvolutionMaterialListItem li = materials[idx];
			MonsterData md = new MonsterData();
			md.monsterId             = li.MonsterMasterId;
			
			MonsterData iconMd = MonsterManager.CreateMonsterIcon(md,this.transform,false,true,true);
			// Material icons start at x = -212 and are 106 apart: index 0 is at -212 and index 4
			// at 212, and the count is not capped.
			float iconXStart = -212f;
			float iconWidth = 106f;
			iconMd.MonsterPrefab.transform.localPosition = new Vector3(
				  (iconXStart + iconWidth * idx)
				, -13.0f
				, -2.0f
			);
			GUIListPartMonster gLPM = iconMd.MonsterPrefab.GetComponent<GUIListPartMonster>();
			gLPM.disableInformation = true;
			
			
			// Positive counts use the non-zero template at y -30 and zero uses the zero template
			// at y -32; a negative count gets no label.
			if (li.Num > 0)
			{
				GameObject go = Instantiate(goNonZero) as GameObject;
				go.transform.parent = iconMd.MonsterPrefab.transform;
				go.transform.localPosition = new Vector3(0.0f, -30.0f, -1.0f);
				go.GetComponent<GameStringsFont>().text = li.Num.ToString() + "個所持";
			}
			else if(li.Num == 0)
			{
				GameObject go = Instantiate(goZero) as GameObject;
				go.transform.parent = iconMd.MonsterPrefab.transform;
				go.transform.localPosition = new Vector3(0.0f, -32.0f, -1.0f);
				go.GetComponent<GameStringsFont>().text = li.Num.ToString() + "個所持";
			}
			
			// Forwards icon touches to this row and silences the icon's own select and cancel
			// sounds.
			GUICollider coll = iconMd.MonsterPrefab.GetComponent<GUICollider>();
			if(coll != null)
			{
				coll.onTouchBegan += (Touch touch,Vector2 pos)=>{ OnTouchBegan(touch,pos); };
				coll.onTouchMoved += (Touch touch,Vector2 pos)=>{ OnTouchMoved(touch,pos); };
				coll.onTouchEnded += (Touch touch,Vector2 pos,bool flag)=>{ OnTouchEnded(touch,pos,flag); };
				coll.touchBehavior = GUICollider.TouchBehavior.None;
				coll.playSelectSE = false;
				coll.playCancelSE = false;
			}
		}
		// Runs last, so the name text has been set before its sprite is moved.
		ShowDayObject();
	}

	public override void OnTouchBegan(Touch touch, Vector2 pos)
	{
		if(!activeCollider) return;
		
		nowPostion = pos;
		beganPostion = pos;

		base.OnTouchBegan(touch, pos);
	}
	
	public override void OnTouchMoved(Touch touch, Vector2 pos)
	{
		if(!activeCollider) return;

		nowPostion = pos;
		
		base.OnTouchMoved(touch, pos);
	}
	
	/// <summary>
	/// Raises the touch ended event.
	/// </summary>
	/// <param name='touch'>
	/// Touch.
	/// </param>
	/// <param name='pos'>
	/// Position.
	/// </param>
	/// <param name='flag'>
	/// Flag.
	/// </param>
	public override void OnTouchEnded(Touch touch, Vector2 pos, bool flag)
	{
		if(!activeCollider) return;
		
		nowPostion = pos;

		base.OnTouchEnded(touch, pos, flag);
		
		// Distance between touch-down and release; under 20 units counts as a tap, so a scroll
		// does not open the dialog.
		Vector2 difVector = (beganPostion - pos);
		float difLength = difVector.magnitude;
		
		if ( difLength<20f )
		{
			// ダンジョンボタンを押した場合
			// CommandDialogを開く
			CMDEvolveAvalable.SetMonsterList(Data.MonsterList.Monsters);
			GUIMain.ShowCommonDialog(null,"CMDEvolveAvalable" );
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void Update()
	{
		base.Update ();
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy ();
	}
}
