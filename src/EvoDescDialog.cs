/*
 * Shows where a monster can be obtained, in one of four window layouts chosen by the static
 * s_Type. Callers fill the static s_ fields before the dialog is set up; InitChild reads s_Type to
 * bind the labels, icon and rarity stars of the matching window, and Show turns on only that
 * window and copies the static values into it. Button_Go closes the dialog and requests the weekly
 * stage select screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EvoDescDialog : CommonDialog
{
	public enum eDESCTYPE
	{
		CAN_GO		 , //! そのモンスターが入手できるダンジョンが開放されており、クエスト選択を開くことができる
		CAN_GO_ZERO	 , //! モンスターが入手できるダンジョンがレベル未到達のため、まだ開放されていない。
		NO_GO		 , //! ダンジョン名のみ表示
		SEALED_TEMPLE , //! 封印神殿で入手
	}

	//! これらのパラメータが使われる
	;
	/// <summary>
	/// Static so they can be set before the dialog object exists; they keep their values between
	/// dialogs until reassigned.
	/// </summary>
	public static EvoDescDialog.eDESCTYPE s_Type = eDESCTYPE.NO_GO;
	public static int                     s_monsterHave = 0;
	public static int      s_monsterId   = 1;
	public static string   s_monsterName = "AAAA";
	public static int      s_rarity      = 1;
	public static string   s_DayName     = String.Empty;
	public static bool     s_isSealDungeon	= false;
	public static string   s_Island      = String.Empty;
	public static string   s_Difficulty  = String.Empty;
	public static string   s_Dungeon     = String.Empty;
	public static bool     s_isNone      = false;

	//! 変数
	private GameObject							goWindow_0;
	private GameObject							goWindow_1;
	private GameObject							goWindow_2;
	private GameObject							goWindow_3;

	private GameObject							T_NONE;

	private GameObject							T_DESC;
	private GameObject							T_DUM;

	private GameObject							goMonsterIcon;
	private GameStringsFont						V_MONSNAME;
	private GameStringsFont						V_HAVENUM;
	private List<GameObject>					listRarity = new List<GameObject>();
	private GameStringsFont						V_DAY;
	private GameStringsFont						V_DAY2;
	private GameStringsFont						V_ISLAND;
	private GameStringsFont						V_GO;
	private GameStringsFont						V_DIFFICULTY;
	private GameStringsFont						V_DUNGEON;

	protected override void Awake()
	{
		base.Awake();
	}


	protected override void InitChild( Transform tran )
	{
		base.InitChild( tran );

		// The four windows and T_NONE must be direct children, since .gameObject is read from each
		// lookup result.
		goWindow_0 = transform.FindChild ("Window_0").gameObject;
		goWindow_1 = transform.FindChild ("Window_1").gameObject;
		goWindow_2 = transform.FindChild ("Window_2").gameObject;
		goWindow_3 = transform.FindChild ("Window_3").gameObject;
		T_NONE = transform.FindChild ("T_NONE").gameObject;

		GameObject goUserPanel = null;
		GameObject target = null;
		// Only the window matching s_Type is bound; the labels of the other windows are left
		// untouched.
		if( s_Type == eDESCTYPE.CAN_GO )
		{
			target = goWindow_0 ;
		}
		else if( s_Type == eDESCTYPE.CAN_GO_ZERO )
		{ 
			target = goWindow_1 ;
		}
		else if( s_Type == eDESCTYPE.NO_GO )
		{
			target = goWindow_2 ;
		}
		else if( s_Type == eDESCTYPE.SEALED_TEMPLE )
		{
			target = goWindow_3 ;
		}
		goUserPanel = target.transform.FindChild("_USERPANEL").gameObject;
		T_DESC = target.transform.FindChild("T_DESC").gameObject;
		T_DUM = target.transform.FindChild("T_DUM").gameObject;
		goMonsterIcon = goUserPanel.transform.FindChild("monsterIcon").gameObject;
		V_MONSNAME = goUserPanel.transform.FindChild("V_MONSNAME").GetComponent<GameStringsFont>();
		V_HAVENUM = goUserPanel.transform.FindChild("V_HAVENUM").GetComponent<GameStringsFont>();
		// Seven star objects, rarity_0 to rarity_6, must exist under _USERPANEL; they are stored
		// in index order for Show.
		for (int i = 0; i < 7; i++)
		{
			string str = "rarity_" + i;
			GameObject goRarity = goUserPanel.transform.FindChild(str).gameObject;
			listRarity.Add (goRarity);
		}
		V_DAY = target.transform.FindChild("V_DAY").GetComponent<GameStringsFont>();
		V_ISLAND = target.transform.FindChild("V_ISLAND").GetComponent<GameStringsFont>();
		// V_DAY2 and But_Go exist only in some layouts, so they are checked before use and their
		// fields stay null when absent.
		if (target.transform.FindChild ("V_DAY2") != null) {
			V_DAY2 = target.transform.FindChild ("V_DAY2").GetComponent<GameStringsFont> ();
		}
		if (target.transform.FindChild ("But_Go") != null) {
			GameObject goGo = target.transform.FindChild ("But_Go").gameObject;
			V_GO = goGo.transform.FindChild ("V_GO").GetComponent<GameStringsFont> ();
		}
		V_DIFFICULTY = target.transform.FindChild("V_DIFFICULTY").GetComponent<GameStringsFont>();
		V_DUNGEON = target.transform.FindChild("V_DUNGEON").GetComponent<GameStringsFont>();
	}

	public override void Show( Action<int> f, float sizeX, float sizeY, float aT )
	{
		base.Show(f, sizeX, sizeY, aT);
		// All four windows are hidden first so only the window for s_Type remains visible.
		goWindow_0.SetActive(false);
		goWindow_1.SetActive(false);
		goWindow_2.SetActive(false);
		goWindow_3.SetActive(false);
		if( s_Type == eDESCTYPE.CAN_GO )
		{
			goWindow_0.SetActive(true);
		}
		else if( s_Type == eDESCTYPE.CAN_GO_ZERO )
		{ 
			goWindow_1.SetActive(true);
		}
		else if( s_Type == eDESCTYPE.NO_GO )
		{
			goWindow_2.SetActive(true);
		}
		else if( s_Type == eDESCTYPE.SEALED_TEMPLE )
		{
			goWindow_3.SetActive(true);
		}

		// 設定処理
		if (goMonsterIcon != null)
		{
			MonsterManager.SetMonsterIconTexture( goMonsterIcon.renderer.material, s_monsterId);
		}
		// Shows the first s_rarity stars: with s_rarity 3, rarity_0 to rarity_2 are shown and
		// rarity_3 to rarity_6 hidden; any value of 7 or more shows all seven.
		for (int i = 0; i < 7; i++)
		{
			if (i < s_rarity)
			{
				if (listRarity [i] != null) {
					listRarity [i].SetActive (true);
				}
			}
			else
			{
				if (listRarity[i] != null) {
					listRarity[i].SetActive(false);
				}
			}
		}
		if (V_MONSNAME != null)
		{
			V_MONSNAME.text = s_monsterName;
		}
		if (V_HAVENUM != null)
		{
			V_HAVENUM.text = s_monsterHave.ToString();
		}

		// For a sealed dungeon the day label carries the island name; otherwise it shows the day
		// name with a fixed suffix. The island label gets the dungeon name in corner brackets
		// either way.
		if (s_isSealDungeon) {
			if (V_ISLAND != null) {
				V_ISLAND.text = "「" + s_Dungeon + "」";
			}
			if (V_DAY != null) {
				V_DAY.text = s_Island;
			}
		} else {
			if (V_ISLAND != null) {
				V_ISLAND.text = "「" + s_Dungeon + "」";
			}
			if (V_DAY != null) {
				V_DAY.text = s_DayName + "限定";
			}
		}

		if (V_DAY2 != null)
		{
			V_DAY2.text = s_DayName;
		}
		if (V_GO != null) {
			V_GO.text = s_Island + "へ";
		}
		if (V_DIFFICULTY != null)
		{
			V_DIFFICULTY.text = s_Difficulty;
		}
		if (V_DUNGEON != null)
		{
			V_DUNGEON.text = s_Dungeon;
		}
		// s_isNone replaces the description and every location label with T_NONE, while the
		// monster panel keeps the values set above.
		if (s_isNone) {
			if( T_NONE != null )
			{
				T_NONE.SetActive( true );
			}
			if( T_DESC != null )
			{
				T_DESC.SetActive( false );
			}
			if( T_DUM != null )
			{
				T_DUM.SetActive( false );
			}
			if( V_ISLAND != null )
			{
				V_ISLAND.gameObject.SetActive( false );
			}
			if( V_DAY != null )
			{
				V_DAY.gameObject.SetActive( false );
			}
			if( V_DAY2 != null )
			{
				V_DAY2.gameObject.SetActive( false );
			}
			if( V_DIFFICULTY != null )
			{
				V_DIFFICULTY.gameObject.SetActive( false );
			}
			if( V_DUNGEON != null )
			{
				V_DUNGEON.gameObject.SetActive( false );
			}
		}
	}

	protected override void Update() {
		base.Update();
	}


	/// <summary>
	/// Closes first, then sets the stage screen's static world id and origin flag before requesting
	/// the stage select screen.
	/// </summary>
	public void Button_Go()
	{
		ClosePanel( true );

		GUIScreenStageCommon.worldId = 1;

		GUIScreenStageCommon.isFromWorld = true ;
		
		GUIMain.ConnectReqScreen( "UIStageSelectWeek", 1406, null, false ) ;
	}


}
