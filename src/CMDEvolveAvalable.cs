/*
 * Defines three modal dialogs built on CommonDialog: a list of monsters that can evolve, a
 * dungeon-result ranking, and a list of evolution or skill materials from a dungeon result. Each
 * dialog follows the same pattern. It stores itself in a static instance during Awake, loads a
 * panel prefab and a list-parts prefab in SetCommonUI, gives the panel a view rectangle, and
 * passes its data to the panel's AllBuild before calling base.Show. Show must run SetCommonUI
 * first because that is where the panel component is assigned. The static Close methods act on
 * whichever instance is currently alive.
 */
using UnityEngine;
using System;

#region その他データ取得
/**
 * @class CMDEvolveAvalable
 * 
 */

#region 進化素材データ格納
public class CMDEvolveAvalable : CommonDialog
{
	/// <summary>
	/// Assigned in Awake and cleared in OnDestroy, so the static Close works only while a dialog
	/// exists.
	/// </summary>
	public static CMDEvolveAvalable instance;

	//------選択モンスターリストデータ------
	static CheckEvolutionMonsterListItem[] monster_item_list;
	
	//------各部コンポーネント------
	GameObject	goSelectPanel = null;
	GUISLPanelEvolveAvalable csSelectPanel = null;
	GameObject goListParts = null;

	/// <summary>
	/// Stored in a static field that Show later reads, so callers must set the list before the
	/// dialog is shown; the array reference is kept as passed.
	/// </summary>
	public static void SetMonsterList(CheckEvolutionMonsterListItem[] mli)
	{
		monster_item_list = mli;
	}
	
	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}
	
	public void OnDestroy()
	{
		base.OnDestroy();
		instance = null;	
	}

	protected override void InitChild(Transform		tm)
	{
		base.InitChild( tm );
		if( tm.name == "TitleText" )
		{
		}
		else if( tm.name == "Disable" )
		{
		}
	}
		
	//共通UI設定
	void SetCommonUI()
	{
		// The panel is centred horizontally, and the collider's original position is synced to it
		// so the collider records the same centred position.
		goSelectPanel = GUIManager.LoadCommonGUI( "StageUtil/SLPanelEvolveAvalable", gameObject );	// SLPanelEvolveAvalable
		Vector3 panelpos = goSelectPanel.transform.localPosition;
		panelpos.x = 0.0f;
		goSelectPanel.transform.localPosition = panelpos;
		GUICollider collider = goSelectPanel.GetComponent<GUICollider>();
		collider.SetOriginalPos( panelpos ); // 自身の位置

		csSelectPanel = goSelectPanel.GetComponent<GUISLPanelEvolveAvalable>();
		goListParts		 = GUIManager.LoadCommonGUI( "StageUtil/ListPartsEvolveAvalable", gameObject );	// ListPartsEvolveAvalable
		csSelectPanel.selectParts = goListParts;
		
		{
			// The list viewport is 640 wide (-320 to 320) and 510 tall (-236 to 274) in
			// panel-local units.
			Rect rect = new Rect();
			rect.xMin = -320.0f;
			rect.xMax = 320.0f;
			rect.yMin = -236.0f;
			rect.yMax = 274.0f;
			csSelectPanel.ListWindowViewRect = rect;
		}
	}
	
	/// <summary>
	/// SetCommonUI creates the panel here, on every Show, before AllBuild uses csSelectPanel.
	/// </summary>
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		SetCommonUI();
		
		csSelectPanel.initLocation = true;
		csSelectPanel.AllBuild( monster_item_list );
		
		base.Show( f, sizeX, sizeY, aT );
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	public override void ClosePanel( bool animation = true )
	{	
		base.ClosePanel( animation );

		// The OK sound effect plays after the base close has been started, for every close,
		// including closes through the static Close.
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);
	}
	
	/// <summary>
	/// Closes with the default animation through the live instance.
	/// </summary>
	static public void Close()
	{
		instance.ClosePanel();
	}
}
#endregion


#region ランキング
/**
 * @class CMDGameRanking
 * 
 * @note ダンジョン結果ランキング
 */

public class CMDGameRanking : CommonDialog
{

	public enum RANK_TYPE
	{
		WORLD,
		FRIEND,
	}

	public enum SCORE_TYPE
	{
		SCORE,
		KNOCK,
	}

	public static CMDGameRanking instance;
		
	//------各部コンポーネント------
	GameObject	goSelectPanel = null;
	GUISLPanelGameRanking csSelectPanel = null;
	GameObject goListParts = null;

	//------ランキングデータ------
	static private RANK_TYPE rankType = RANK_TYPE.WORLD;
	/// <summary>
	/// Left at its default, which is the first enum member SCORE, until a caller sets ScoreType;
	/// both type fields are static, so the choice carries over to later dialogs.
	/// </summary>
	static private SCORE_TYPE scoreType;

	/// <summary>
	/// Reset to false in Awake and set to true only once the open animation finishes, so it reports
	/// whether the open animation has finished.
	/// </summary>
	static private bool isWindowOpened = false;

	/**
	 * 自分の順位を取得する（全国）
	 * @return 順位
	 */
	public static int IsUserExistInWorldRanking()
	{
		// Returns the rank only when the entry holding the user's recorded result rank belongs to
		// this user. For example, if WorldRankForResult is 12 and the entry ranked 12 has the
		// user's ID, the method returns 12. If no such entry exists, it returns -1.
		userData userdata = masterDataManager.Instance.userDataInfo;
		WorldQuestData questdata = masterDataManager.Instance.worldQuestData;
		DungeonRankingListItem[] rankingdata = questdata.rankingListItemsForAllForResult;
		
		for (int i = 0; i < rankingdata.Length; i++)
		{
			if (rankingdata[i].Rank == questdata.WorldRankForResult)
			{
				if (rankingdata[i].UserId == userdata.UserId)
				{
					return rankingdata[i].Rank;
				}
			}
		}
		
		return -1;
	}
	
	/**
	 * 自分の順位を取得する（ともだち）
	 * @return 順位
	 */
	public static int IsUserExistInFriendRanking()
	{
		userData userdata = masterDataManager.Instance.userDataInfo;
		WorldQuestData questdata = masterDataManager.Instance.worldQuestData;
		// Same lookup as the world version, but it matches against FriendRankForResult in the
		// friend result list.
		DungeonRankingListItem[] rankingdata = questdata.rankingListItemsForFriendForResult;
		for (int i = 0; i < rankingdata.Length; i++)
		{
			if (rankingdata[i].Rank == questdata.FriendRankForResult)
			{
				if (rankingdata[i].UserId == userdata.UserId)
				{
					return rankingdata[i].Rank;
				}
			}
		}
		
		return -1;
	}

	static public RANK_TYPE RankType
	{
		get { return rankType; }
		set { rankType = value; }
	}

	static public SCORE_TYPE ScoreType
	{
		get { return scoreType; }
		set { scoreType = value; }
	}

	// ウィンドウが表示されているかどうか
	static public bool IsWindowOpened()
	{
		return isWindowOpened;
	}

	// ウィンドウアニメーション完了次に呼ばれる
	protected virtual void WindowOpened()
	{
		base.WindowOpened();
		// Set after the base handler runs, which happens once the window's open animation
		// completes.
		isWindowOpened = true;
	}

	protected override void Awake()
	{
		instance = this;
		base.Awake();
		// Set after base.Awake so each new dialog starts in the not-opened state.
		isWindowOpened = false;
	}
	
	public void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}

	protected override void InitChild(Transform		tm)
	{
		base.InitChild( tm );
		if( tm.name == "TitleText" )
		{
		}
		else if( tm.name == "Disable" )
		{
		}
	}
		
	//共通UI設定
	void SetCommonUI()
	{
		goSelectPanel = GUIManager.LoadCommonGUI( "StageUtil/SLPanelGameRanking", gameObject );	// SLPanelGameRanking
		Vector3 panelpos = goSelectPanel.transform.localPosition;
		panelpos.x = 0.0f;
		goSelectPanel.transform.localPosition = panelpos;
		GUICollider collider = goSelectPanel.GetComponent<GUICollider>();
		collider.SetOriginalPos( panelpos ); // 自身の位置

		csSelectPanel = goSelectPanel.GetComponent<GUISLPanelGameRanking>();
		goListParts		 = GUIManager.LoadCommonGUI( "StageUtil/ListPartsGameRanking", gameObject );	// ListPartsGameRanking
		csSelectPanel.selectParts = goListParts;
		
		{
			Rect rect = new Rect();
			rect.xMin = -320.0f;
			rect.xMax = 320.0f;
			// Both vertical edges are pushed out by GUIMain.VerticalSpaceSize. The height is 567
			// plus twice that value.
			rect.yMin = -250.0f - GUIMain.VerticalSpaceSize;
			rect.yMax = 317.0f + GUIMain.VerticalSpaceSize;
			csSelectPanel.ListWindowViewRect = rect;
		}
	}
	
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		SetCommonUI();
		
		csSelectPanel.initLocation = true;
		WorldQuestData questdata = masterDataManager.Instance.worldQuestData;
		DungeonRankingListItem[] rankingdata = null;
		// Picks one of four result arrays, score or knock combined with world or friend, and
		// builds the list from it.
		switch (scoreType)
		{
		// スコアランキング
		case SCORE_TYPE.SCORE:
			switch (RankType)
			{
			case RANK_TYPE.WORLD:
				rankingdata = questdata.rankingListItemsForAllForResult;
				csSelectPanel.AllBuild(rankingdata);
				break;
			case RANK_TYPE.FRIEND:
				rankingdata = questdata.rankingListItemsForFriendForResult;
				csSelectPanel.AllBuild(rankingdata);
				break;
			}
			break;
		// ノックランキング
		case SCORE_TYPE.KNOCK:
			switch (RankType)
			{
			case RANK_TYPE.WORLD:
				rankingdata = questdata.rankingSubdueListItemsForAllForResult;
				csSelectPanel.AllBuild(rankingdata);
				break;
			case RANK_TYPE.FRIEND:
				rankingdata = questdata.rankingSubdueListItemsForFriendForResult;
				csSelectPanel.AllBuild(rankingdata);
				break;
			}
			break;
		}

		base.Show( f, sizeX, sizeY, aT );
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	public override void ClosePanel( bool animation = true )
	{
		// 通常表示の時のみ
		if (CloseEffect == EFFECT_TYPE.NONE)
		{
			// スクロールバーを見えなくする
			csSelectPanel.SetActiveScrollBar(false);
			goListParts.SetActive(false);
		}

		// When the close has no effect (CloseEffect is NONE), the scroll bar and list parts are
		// hidden first so they vanish before the base close.
		base.ClosePanel( animation );
	}
	
	static public void Close()
	{
		instance.ClosePanel();
	}
}
#endregion


#region 進化素材確認
/**
 * @class CMDResultEvolveMaterial
 * 
 */
public class CMDResultEvolveMaterial : CommonDialog
{
	public static CMDResultEvolveMaterial instance;
	
	//------選択モンスターリストデータ------
	int[] resultMonsterIDS;
	CEFM_MonsterListItem[] evolveMonsterItemList;

	public bool isTribeEvolveMaterial;
	public bool isSkillEvolveMaterial;

	//------各部コンポーネント------
	GameObject	goSelectPanel = null;
	GUISLPanelResultEvolveMaterial csSelectPanel = null;
	GameObject goListParts = null;

	[SerializeField]
	private GameObject sprUnitIcon = null;
	
	public void SetMonsterList()
	{
		// Reads the dungeon-result evolution info, which supplies the monster IDs shown as icons
		// and the material list passed to the panel.
		CheckEvolutionForDungeonResult evolveforResult = CheckData.GetEvolutionInfoForDungeonResult();
		resultMonsterIDS	   = evolveforResult.MonsterIds;
		evolveMonsterItemList = evolveforResult.MonsterList.Monsters;

		// The flag is set only when there is exactly one result monster and its master data has
		// Tribe 8 and Attribute 6. When set, Show draws no icons.
		if (resultMonsterIDS.Length > 0 && resultMonsterIDS.Length == 1)
		{
			monsterMasterData md = masterDataManager.Instance.getMonsterMasterData(resultMonsterIDS[0]);
			if (md.Tribe == 8 && md.Attribute == 6)
			{
				isTribeEvolveMaterial = true;
			}
		}
	}
	

	protected override void Awake()
	{
		instance = this;
		base.Awake();

		// Runs during Awake, so the result data is fetched when the dialog is created rather than
		// when it is shown.
		SetMonsterList();
	}
	
	public void OnDestroy()
	{
		base.OnDestroy();
		instance = null;	
	}

	protected override void InitChild(Transform		tm)
	{
		base.InitChild( tm );
		if( tm.name == "TitleText" )
		{
		}
		else if( tm.name == "Disable" )
		{
		}
	}
		
	//共通UI設定
	void SetCommonUI()
	{
		// Dungeons of type EVENT_NORMAL use the skill-material panel prefab, and the panel is told
		// to use its skill UI.
		isSkillEvolveMaterial = GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL);
		if (isSkillEvolveMaterial)
		{
			goSelectPanel = GUIManager.LoadCommonGUI("StageUtil/SLPanelResultSkillMaterial", gameObject);
		}
		else
		{
			goSelectPanel = GUIManager.LoadCommonGUI("StageUtil/SLPanelResultEvolveMaterial", gameObject);
		}
		Vector3 panelpos = goSelectPanel.transform.localPosition;
		panelpos.x = 0.0f;
		goSelectPanel.transform.localPosition = panelpos;
		GUICollider collider = goSelectPanel.GetComponent<GUICollider>();
		collider.SetOriginalPos( panelpos ); // 自身の位置

		csSelectPanel = goSelectPanel.GetComponent<GUISLPanelResultEvolveMaterial>();
		csSelectPanel.isSkillUI = isSkillEvolveMaterial;
		goListParts		 = GUIManager.LoadCommonGUI( "StageUtil/ListPartsResultEvolveMaterial", gameObject );	// ListPartsResultEvolveMaterial
		csSelectPanel.selectParts = goListParts;
		
		{
			Rect rect = new Rect();
			rect.xMin = -320.0f;
			rect.xMax = 320.0f;
			// The viewport spans -330 to 52 vertically, leaving the area above it for the icon
			// grid that Show builds.
			rect.yMin = -330.0f;
			rect.yMax = 52.0f;
			csSelectPanel.ListWindowViewRect = rect;
		}
	}
	
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		SetCommonUI();

		float baseX = 0;
		float baseY = 298.0f;
		float baseWidth = 112.0f;
		float baseHeight = 112.0f;
		// The icon grid starts two cells left of centre and half a cell above baseY, so firstX is
		// -224 and firstY is 354.
		float firstX = baseX - (baseWidth * 2);
		float firstY = baseY + (baseHeight / 2);
		
		if (!isTribeEvolveMaterial)
		{
			for ( int i = 0; i < resultMonsterIDS.Length; i++ )
			{
				GameObject obj = Instantiate( sprUnitIcon ) as GameObject;
				MonsterManager.SetMonsterIconTexture(obj.GetComponent<exSprite>().renderer.material, resultMonsterIDS[i]);
				obj.transform.parent = transform;
				// Icons are laid out five per row, with column i % 5 and row i / 5. Index 4 sits
				// at (224, 354) and index 5 wraps to (-224, 242). The z value of -70 places the
				// icons at a fixed depth in front of the dialog.
				obj.transform.localPosition = new Vector3(firstX + (baseWidth * (i % 5)), firstY - (baseHeight * (i /5)), -70.0f);
			}
		}
		
		csSelectPanel.initLocation = true;
		// initLocation is set before AllBuild on every Show.
		csSelectPanel.AllBuild(evolveMonsterItemList);
		
		base.Show( f, sizeX, sizeY, aT );
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	public override void ClosePanel( bool animation = true )
	{	
		base.ClosePanel( animation );
	}
	
	static public void Close()
	{
		instance.ClosePanel();
	}
}
#endregion

#endregion
