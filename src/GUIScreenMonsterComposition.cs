/*
 * Screen for picking the monster to be enhanced. ShowGUI first resets and recomputes state flags
 * on all monsters: party membership, lock, sell, evolve, skill and max-level status. It then loads
 * the shared monster list panel into slot 0 of multilistViewObject, builds the list with every
 * monster allowed, and shows the screen. Finally it installs a tap handler. A tap on a monster
 * that is not dimmed makes it the enhance base and requests the confirmation screen.
 */
using System;
using UnityEngine;
using System.Linq;

/// <summary>
/// モンスター合成
/// </summary>
public class GUIScreenMonsterComposition : GUIScreenMultiView
{
	// モンスターリスト初期化フラグ
	static bool	bIsMonsterListInit = false;

	// インスタンス
	public static GUIScreenMonsterComposition		instance = null;

	// セレクトパネル
	public GUISelectPanelMonster selectPanelMonster;
	
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		// The flag is static, so it is set by the first Awake and stays true for later instances.
		if( bIsMonsterListInit == false )
		{
			bIsMonsterListInit = true;
		}

		// The newest instance replaces the static reference each time this screen wakes.
		instance = this;
		
		
		base.Awake();
	}

	/// <summary>
	/// CommonUI設定
	/// </summary>
	[SerializeField]void SetCommonUI()
	{
		// CommonUIの読み込み
		if( GUIManager.IsLoadedGUI( "UIMonsterComposition" ) )
		{
			// The panel is loaded only if this screen's GUI is loaded. It is moved to x = -16, and
			// that position is saved as its original position for sliding.
			GameObject obj = GUIManager.LoadCommonGUI ("Menu/MonsterSelectListPanel", this.gameObject);
			
			if( obj == null ){
				
				Debug.LogError("CommonUI Parts Load Failed!!");
				
			} else {

				// モンスター選択パネル
				selectPanelMonster = obj.GetComponent<GUISelectPanelMonster>();

				// 座標の初期化
				Vector3 pos = obj.transform.localPosition;
				pos.x = -16;
				obj.transform.localPosition = pos;

				// 元の座標を保存しておく（スライドした時に使用）
				GUICollider guiCollider = obj.GetComponent<GUICollider>();
				guiCollider.SetOriginalPos( pos );

				// 親にリストを設定
				obj.GetComponent<GUISelectPanelParts>().SetParentListView( this.gameObject );
				
				// The panel always occupies slot 0. Replacing the slot on later calls keeps the
				// list from growing each time ShowGUI runs.
				if( multilistViewObject.Count <= 0 ){
					multilistViewObject.Add( obj );
				}else{
					multilistViewObject[0] = obj;
				}
			}
		}
	}

	// 表示
	public override void ShowGUI()
	{
		// アイコンの情報を格納（とりあえず強化は除外）
		MonsterManager.iCONInformation = MonsterICONInformation.HP;
		
		// 表示を消す(単体か複数かの判定できないのでここで持続)
		MonsterManager.ClearMonsterDataStateFlag();
		
		// パーティーフラグ
		MonsterManager.SetAllMonsterDataStateFlagParty();
		MonsterManager.SetAllMonsterDataStateFlagPartyEndless();
		MonsterManager.SetAllMonsterDataStateFlagPartyAtack__Coloss();
		MonsterManager.SetAllMonsterDataStateFlagPartyDefence__Coloss();
		
		// ロック、EAT時に選択できないフラグ
		MonsterManager.SetAllMonsterDataStateFlagInLockWithoutDimm();
		
		// 調整中、進化素材フラグ
		MonsterManager.SetAllMonsterDataStateFlagInConfirmationAndInEvolutionMaterial();
		
		// エサ不可フラグ
		MonsterManager.SetAllMonsterDataStateFlagInSell();
		
		// 進化可能フラグ
		MonsterManager.SetAllMonsterDataStateFlagCanEvolve();

		// スキル1の合成不可フラグ
		MonsterManager.SetAllMonsterDataStateFlagInSkill_1();

		// スキル2の合成不可フラグ
		MonsterManager.SetAllMonsterDataStateFlagInSkill_2();

		// 最大レベルモンスター
		MonsterManager.SetAllMonsterDataStateFlagEvolveMax();
		MonsterManager.SetAllMonsterDataStateFlagInEnhanceMax();

		// お気に入り
		MonsterManager.SetAllMonsterDataStateFlagFavorite();

		// 紫モンスターチェック
		MonsterManager.SetAllMonsterDataStateFlagInMAT_PLUS();

		// The order matters: flags are set first, then the panel is loaded, then the list is
		// built.
		SetCommonUI();

		GUISortBehaviourButton.monsterSelectBehaviour = MonsterSelectBehaviour.All;
		BuildMonsterList( GUISortBehaviourButton.monsterSelectBehaviour, false );

		GUIListPartMonster.SetIconFlashType_ALL();

		GUIFaceIndicator.ShowReturnButton();
		
		base.ShowGUI();

		// The handler is assigned after base.ShowGUI. Dimmed monsters ignore the tap, so only
		// monsters left undimmed by the flags above can become the base.
		MonsterManager.monsterIconTouchEnded = delegate(MonsterData monster)
		{
			// エサの場合は選択できない
			if( monster.dimmedMonster )
			{
				return;
			}
            MonsterManager.SetEnhanceBase(monster);
			GUIMain.ReqScreen("UIMonsterCompositionConfirmation", true);
		};
	}

	public static void ReturnToShopItems()
	{
		// Requests the UIMenu screen with the same true argument used by the other screen requests
		// here.
		GUIMain.ReqScreen("UIMenu", true);
	}
}
