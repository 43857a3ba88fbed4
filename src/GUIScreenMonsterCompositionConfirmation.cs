/*
 * Confirmation screen for enhancing one monster with the selected food monsters. ShowGUI resets
 * state flags unless the screen is reached in back mode, and adds a plus-value badge. It takes the
 * target from monsterDataComposition and the food from the selected list, loads a panel chosen by
 * those values, and resets the screen stack. EatMonster records the target's stats, then sends a
 * power-up or skill power-up request with the food IDs. On success, a gold-animation callback
 * refreshes monster data and opens the enhancement animation screen with the main and eaten
 * monster IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// モンスター強化調整画面
/// </summary>
public class GUIScreenMonsterCompositionConfirmation : GUIScreen
{
	// モンスターリスト初期化フラグ
	static bool	bIsMonsterListInit = false;

	/// <summary>
	/// Set in ShowGUI from monsterDataComposition; its uniqueID becomes the request's target ID.
	/// </summary>
	[System.NonSerialized] public MonsterData confirmationMonster = null;
	/// <summary>
	/// Filled in Awake and again in ShowGUI from the selected list; every entry's uniqueID is sent
	/// for consumption.
	/// </summary>
	[System.NonSerialized] public List<MonsterData> foodMonsters = null;
	[System.NonSerialized] public bool m_bIsNikotama = false;
	[System.NonSerialized] public bool m_bIsSkillAble = false;
	/// <summary>
	/// When this serialized toggle is on, SetCommonUI always loads the single base panel, whatever
	/// the food count.
	/// </summary>
	public  bool USE_TORTADOR_SKILLMIXER = false;

	// eat関連のフラグ
	private bool eatReq  = false;
	/// <summary>
	/// Cleared when a request is sent and set by either callback; reqs and waits are tracked
	/// separately.
	/// </summary>
	private bool eatWait = false;
	private bool connectSuccess = false;

	// インスタンス
	public static GUIScreenMonsterCompositionConfirmation		instance = null;

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		if( bIsMonsterListInit == false )
		{
			bIsMonsterListInit = true;
		}

		instance = this;

        foodMonsters = MonsterManager.GetSelectMonsterList();

		base.Awake();
	}

	/// <summary>
	/// CommonUI設定
	/// </summary>
	[SerializeField]void SetCommonUI()
	{
		// CommonUIの読み込み
		if( GUIManager.IsLoadedGUI( "UIMonsterCompositionConfirmation" ) )
		{
			// Only the first food monster is checked. With an empty list, both this flag and the
			// skill flag are false.
			if( foodMonsters.Count > 0 && foodMonsters[0].isNikotama ){
				// 謎の卵かどうか 入手経路はバトルガチャかレジェンドガチャ
				m_bIsNikotama = true;
			} else {
				// 謎の卵以外は初期化
				m_bIsNikotama = false;
			}

            // スキルがあう場合かどうか
			if (foodMonsters.Count > 0 && foodMonsters[0].skillId == MonsterManager.monsterDataComposition.skillId){
				m_bIsSkillAble = true;
			} else {
				m_bIsSkillAble = false;
			}

			GameObject obj;
			// Panel choice: with the toggle on, the base panel is used. With it off, the second
			// panel is used when there is at least one food monster, and the base panel otherwise.
			if( USE_TORTADOR_SKILLMIXER ){
				obj = GUIManager.LoadCommonGUI("Menu/MonsterConfirmationBasePanel", this.gameObject);
			} else {
				if( foodMonsters.Count > 0 ){
					obj = GUIManager.LoadCommonGUI ("Menu/MonsterConfirmation2BasePanel", this.gameObject);
				} else {
					obj = GUIManager.LoadCommonGUI ("Menu/MonsterConfirmationBasePanel", this.gameObject);
				}
			}

			if( obj == null ){
				
				Debug.LogError("CommonUI Parts Load Failed!!");
				
			} else {
				// 座標の初期化
				Vector3 pos = obj.transform.localPosition;
				
				// 元の座標を保存しておく（スライドした時に使用）
				GUICollider guiCollider = obj.GetComponent<GUICollider>();
				guiCollider.SetOriginalPos( pos );
			}

			// The panel receives both the target and the food list; these are set in ShowGUI just
			// before this call.
			GUIMonsterConfirmationBasePanel target = obj.GetComponent<GUIMonsterConfirmationBasePanel>();
			if( target != null){
				target.SetMonsterConfirmation(confirmationMonster);
				target.SetMonsterParts(foodMonsters);
			}
		}
	}

	/// <summary>
	/// モンスターデータステートフラグ表示関連の初期化
	/// 
	/// 「もどる」処理用
	/// </summary>
	public  void InitMonsterDataState()
	{
		// Used for the return path. It clears the flags, marks party, endless-party and locked
		// monsters, and dims the composition target so it cannot be picked again.
		MonsterManager.ClearMonsterDataStateFlag();
		MonsterManager.SetAllMonsterDataStateFlagInParty();
		MonsterManager.SetAllMonsterDataStateFlagInPartyEndless();
		MonsterManager.SetAllMonsterDataStateFlagInLock();
		MonsterManager.monsterDataComposition.dimmedMonster = true;
	}

	// 表示
	public override void ShowGUI()
	{
		// アイコンの情報を格納
		MonsterManager.iCONInformation = MonsterICONInformation.None;

		// Flags are reset only on forward navigation; in back mode the existing flags are left as
		// they are.
		if( GUIMain.backMode == false )
		{
			InitMonsterDataState();
		}

		// プラス値の表示
		GameObject plusObj = GUIManager.LoadCommonGUI("StageUtil/PartsPlusEgg", this.gameObject );
		// The badge's Y position rises by half of VerticalSpaceSize; for example, 100 gives 290 +
		// 50 = 340.
		plusObj.transform.localPosition = new Vector3(-87, 290 + GUIMain.VerticalSpaceSize * 0.5f, -30);
		plusObj.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		GUIPartsPlusEgg plusObjData = plusObj.GetComponent<GUIPartsPlusEgg>();
		plusObjData.Plus = MonsterManager.monsterDataComposition.plus;

		// Both fields must be assigned before SetCommonUI, which reads them to choose and fill the
		// panel.
		confirmationMonster = MonsterManager.monsterDataComposition;
		foodMonsters = MonsterManager.GetSelectMonsterList();

        

		SetCommonUI();

		GUIFaceIndicator.ShowReturnButton();
		
		base.ShowGUI();

		// This handler makes icon taps do nothing on this screen.
		MonsterManager.monsterIconTouchEnded = delegate(MonsterData monster)
		{
			return;
		};
		// After the stack is cleared, UIMonsterTop is the only screen pushed onto it.
		GUIMain.ClearScreenStack();
		GUIMain.PushScreenStack("UIMonsterTop");

	}

	public void EatMonster(bool bIsSkillMixer = false)
	{
		APIAccessParameter parm = new APIAccessParameter();
		// The ID array matches foodMonsters in length and order; for example, three food monsters
		// give three consumed IDs.
		parm.m_naMonsterIdsForConsume = new int[foodMonsters.Count];
		parm.m_nMonsterTargetId = confirmationMonster.uniqueID;
		for( int i = 0; i < foodMonsters.Count; ++i )
		{
			parm.m_naMonsterIdsForConsume[i] = foodMonsters[i].uniqueID;
		}
		
		// These stats are copied before the request is sent, while the target still holds its
		// pre-enhancement values.
		GUIScreenEnhanceSSAnimation.beforeLevel			= confirmationMonster.level;
		GUIScreenEnhanceSSAnimation.beforeSkillLevel	= confirmationMonster.skillLv;
		GUIScreenEnhanceSSAnimation.beforeExp			= confirmationMonster.exp;
		GUIScreenEnhanceSSAnimation.beforeSkillId		= confirmationMonster.skillId;
		GUIScreenEnhanceSSAnimation.beforePLUS			= confirmationMonster.plus;
		
		if( bIsSkillMixer ){
			// The callbacks are named by string, so renaming EatMonsterSuccess or EatMonsterError
			// requires changing these arguments too.
			APIAgent.Instance.Access( APIAccessId.MONSTER_SKILL_POWER_UP, this, "EatMonsterSuccess", "EatMonsterError", parm, false, false );
		} else {
			APIAgent.Instance.Access( APIAccessId.MONSTER_POWER_UP, this, "EatMonsterSuccess", "EatMonsterError", parm, false, false );
		}
		// Sending a request clears the wait flag and marks a request as pending.
		eatWait = false;
		eatReq = true;

        connectSuccess = false;
	}

	private void EatMonsterSuccess()
	{
        // Success does not act immediately. It installs a gold-animation callback, and only when
        // that runs are the flags set, monster data refreshed and the animation screen requested.
        // The callback reads the fields through the static instance.
        GoldAnimeControl.instance.goldAnimeCB = () =>
        {
			eatWait = true;
            connectSuccess = true;
			MonsterManager.UpdateMonsterData();
			GUIScreenEnhanceSSAnimation.mainMonsterID = instance.confirmationMonster.monsterId;
			GUIScreenEnhanceSSAnimation.mainMonsterUniqueID = instance.confirmationMonster.uniqueID;
			List<int> eatMonsterIDList = new List<int>();
			for(int i = 0; i < instance.foodMonsters.Count; i++){
				eatMonsterIDList.Add( instance.foodMonsters[i].monsterId );
			}
			GUIScreenEnhanceSSAnimation.monsterIDs = eatMonsterIDList;
			GUIMain.ReqScreen("UIMonsterEnhanceSSAnimation", true);

            connectSuccess = false;
        };
	}

	private void EatMonsterError()
	{
		// An error only marks the wait as finished; the request flag and screen are left
		// unchanged.
		eatWait = true;
	}

	private void Update(){
	}
}
