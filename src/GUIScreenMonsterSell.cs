/*
 * Runs the monster sell screen. It installs the sell sort order and icon state flags in
 * MonsterManager, loads a common monster list panel, and sets a tap handler. The handler numbers
 * selected monsters in tap order, or, for a monster flagged isNikotama, selects it together with
 * its partner and opens the sell dialog. SellMonster sends the selected unique IDs to the server,
 * and the success and error callbacks set sellWait. Update then refreshes player status, monster
 * data, flags and the list once sellReq and sellWait are both set. Selection state lives in
 * MonsterManager statics such as numNumberSelect and in each MonsterData's numberSelect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIScreenMonsterSell : GUIScreenMultiView
{
    private static bool bIsMonsterListInit = false;
	public static bool nikotamaFlag = false;
	private GUIScrollPopDwBtn gUIScrollPopDwBtn = null;
	public GUISelectPanelMonster selectPanelMonster = null;

	GUIMonsterBottomSell bottomSell = null;

	//ゴールドが増えたら報告させる
	bool sellReq = false;
	//ゴールドの通信から帰ってきたかどうか
	bool sellWait = false;
	//売却前のゴールドを記録
	int beforeGold;
	//売却したモンスターを記録
	List<MonsterData> sellMonsters = null;


	/// <summary>
	/// Instance.
	/// </summary>
	public static GUIScreenMonsterSell  instance = null;
	
	/// <summary>
	/// Offsets are added to each select panel's current max and min limits, so repeated calls
	/// accumulate: calling with max 20 twice raises maxLocate by 40. The down button offset is
	/// assigned instead, and only once ShowGUI has found that button.
	/// </summary>
	public void ModifyListView(float max, float min, float dwBtnOffset)
	{
		for(int i = 0; i < multilistViewObject.Count; i++)
		{
		
			GameObject obj = multilistViewObject[i];
			if(obj != null)
			{
				GUISelectPanel panel = obj.GetComponent<GUISelectPanel>();
				if(panel != null)
				{
					panel.maxLocate = panel.maxLocate + max;
					panel.minLocate = panel.minLocate + min;
				}
			}
		}
		
		if(gUIScrollPopDwBtn != null)
		{
			gUIScrollPopDwBtn.y_offset = dwBtnOffset;
		}
	}

	protected override void Awake()
	{
		// The sell sort order is installed before base.Awake. Every icon refresh call in this
		// class passes MonsterManager.sortBehaviour.
		MonsterManager.sortBehaviour = MonsterManager.SellSortBehavior();

		if( !bIsMonsterListInit )
		{
			bIsMonsterListInit = true;
		}
		
		// Update uses the static instance to refresh the list after a sale, and OnDestroy clears
		// it.
		instance = this; 
        base.Awake();

        // borderBottom is read after base.Awake. If it has no GUIMonsterBottomSell, bottomSell
        // stays null and BuildMonsterList skips it.
        bottomSell = borderBottom.GetComponent<GUIMonsterBottomSell>();
	}

	public override void BuildMonsterList (MonsterSelectBehaviour bh = MonsterSelectBehaviour.All , bool useLastPanel = false )
	{
		// The bottom sell bar is put to sleep, with stayUp cleared, before every rebuild.
		if (bottomSell != null) {
			bottomSell.stayUp = false;
			bottomSell.Sleep ();
		}
		base.BuildMonsterList (bh, useLastPanel);
	}

    private void SetCommonUI()
    {
		//リストビュー
		if(GUIManager.IsLoadedGUI("UIMonsterSell"))
		{
			GameObject obj = GUIManager.LoadCommonGUI("Menu/MonsterSelectListPanel", gameObject);
			
			if(obj == null)
			{ 
				Debug.LogError( "CommonUI Parts Load Failed!!");
				return;
			}
			
			selectPanelMonster = obj.GetComponent<GUISelectPanelMonster>();

            // ボタンの相対位置を変更  positionを確定している
            Vector3 q = obj.transform.localPosition;
            // The panel is pinned at x = -16, and that position is stored as the collider's
            // original position.
            q.x = -16.0f;
            obj.transform.localPosition = q;

            // 元の座標を覚えておく.
            GUICollider guiCollider = obj.GetComponent<GUICollider>();
            guiCollider.SetOriginalPos(q );

			obj.GetComponent<GUISelectPanelParts>().SetParentListView( gameObject );
			
			// Slot 0 is replaced rather than appended on later calls, so repeated ShowGUI calls
			// keep a single list entry.
			if(multilistViewObject.Count <= 0)
			{
				multilistViewObject.Add( obj );
			}
			else
			{
				multilistViewObject[0] = obj;
			}
		}
	}
	
	/// <summary>
	/// Clears and recomputes every icon state flag, then refreshes all icons with the current sort
	/// order. The Nikotama variants add the InNikotama pass. The WithoutNumberSelect variants call
	/// ClearMonsterDataStateFlagWithoutNumberSelect instead and skip the EvolveMax and EnhanceMax
	/// passes.
	/// </summary>
	public void InitMonsterDataState()
	{
		MonsterManager.ClearMonsterDataStateFlag();
        MonsterManager.SetAllMonsterDataStateFlagSkill_1();
        MonsterManager.SetAllMonsterDataStateFlagSkill_2();
		MonsterManager.SetAllMonsterDataStateFlagConfirmationAndEvolutionMaterial ();
		MonsterManager.SetAllMonsterDataStateFlagSell();
		MonsterManager.SetAllMonsterDataStateFlagMAT_PLUS();
		MonsterManager.SetAllMonsterDataStateFlagCanEvolve ();
		MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeader();
        MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeaderEndless(); 
        MonsterManager.SetAllMonsterDataStateFlagInPartyAtack__Coloss(); 
        MonsterManager.SetAllMonsterDataStateFlagInPartyDefence__Coloss(); 
		MonsterManager.SetAllMonsterDataStateFlagInLock();
		MonsterManager.SetAllMonsterDataStateFlagEvolveMax();
		MonsterManager.SetAllMonsterDataStateFlagEnhanceMax();
		MonsterManager.SetAllMonsterDataStateFlagInFavorite();
		MonsterManager.IconSetMonsterData( MonsterManager.GetMonsterDataS() , MonsterManager.sortBehaviour , true );
	}	
	
	public void InitMonsterDataStateNikotama()
	{
		MonsterManager.ClearMonsterDataStateFlag();
		MonsterManager.SetAllMonsterDataStateFlagSkill_1();
		MonsterManager.SetAllMonsterDataStateFlagSkill_2();
		MonsterManager.SetAllMonsterDataStateFlagConfirmationAndEvolutionMaterial ();
		MonsterManager.SetAllMonsterDataStateFlagSell();
		MonsterManager.SetAllMonsterDataStateFlagMAT_PLUS();
		MonsterManager.SetAllMonsterDataStateFlagCanEvolve ();
		MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeader();
		MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeaderEndless();
		MonsterManager.SetAllMonsterDataStateFlagInPartyAtack__Coloss(); 
		MonsterManager.SetAllMonsterDataStateFlagInPartyDefence__Coloss(); 
		MonsterManager.SetAllMonsterDataStateFlagInNikotama();
		MonsterManager.SetAllMonsterDataStateFlagInLock();
		MonsterManager.SetAllMonsterDataStateFlagEvolveMax();
		MonsterManager.SetAllMonsterDataStateFlagEnhanceMax();
		MonsterManager.SetAllMonsterDataStateFlagInFavorite();
		MonsterManager.IconSetMonsterData( MonsterManager.GetMonsterDataS() , MonsterManager.sortBehaviour , true );
	}	

	public void InitMonsterDataStateClearWithoutNumberSelect()
	{
		MonsterManager.ClearMonsterDataStateFlagWithoutNumberSelect();
		MonsterManager.SetAllMonsterDataStateFlagSkill_1();
		MonsterManager.SetAllMonsterDataStateFlagSkill_2();
		MonsterManager.SetAllMonsterDataStateFlagConfirmationAndEvolutionMaterial ();
		MonsterManager.SetAllMonsterDataStateFlagSell();
		MonsterManager.SetAllMonsterDataStateFlagMAT_PLUS();
		MonsterManager.SetAllMonsterDataStateFlagCanEvolve ();
		MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeader();
		MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeaderEndless(); 
		MonsterManager.SetAllMonsterDataStateFlagInPartyAtack__Coloss(); 
		MonsterManager.SetAllMonsterDataStateFlagInPartyDefence__Coloss();  
		MonsterManager.SetAllMonsterDataStateFlagInLock();
		MonsterManager.SetAllMonsterDataStateFlagInFavorite();
		MonsterManager.IconSetMonsterData( MonsterManager.GetMonsterDataS() , MonsterManager.sortBehaviour , true );
	}	
	
	public void InitMonsterDataStateNikotamaWithoutNumberSelect()
	{
		MonsterManager.ClearMonsterDataStateFlagWithoutNumberSelect();
		MonsterManager.SetAllMonsterDataStateFlagSkill_1();
		MonsterManager.SetAllMonsterDataStateFlagSkill_2();
		MonsterManager.SetAllMonsterDataStateFlagConfirmationAndEvolutionMaterial ();
		MonsterManager.SetAllMonsterDataStateFlagSell();
		MonsterManager.SetAllMonsterDataStateFlagMAT_PLUS();
		MonsterManager.SetAllMonsterDataStateFlagCanEvolve ();
		MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeader();
		MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeaderEndless();
		MonsterManager.SetAllMonsterDataStateFlagInPartyAtack__Coloss(); 
		MonsterManager.SetAllMonsterDataStateFlagInPartyDefence__Coloss();  
		MonsterManager.SetAllMonsterDataStateFlagInNikotama();
		MonsterManager.SetAllMonsterDataStateFlagInLock();
		MonsterManager.SetAllMonsterDataStateFlagInFavorite();
		MonsterManager.IconSetMonsterData( MonsterManager.GetMonsterDataS() , MonsterManager.sortBehaviour , true );
	}

    public override void ShowGUI()
    {
		MonsterManager.iCONInformation = MonsterICONInformation.HP;
		// MonsterSellMax caps the numbers the tap handler hands out. The count that triggers
		// dimming is compared with MonsterSellMaxSell instead.
		MonsterManager.MonsterSellMax = 100000;
		nikotamaFlag = false;
		
		// On back navigation the flags are not rebuilt. Otherwise they are rebuilt, with the
		// InNikotama pass added when a selection already exists.
		if(!GUIMain.backMode)
		{
			if(MonsterManager.numNumberSelect > 0)
			{
				InitMonsterDataStateNikotama();
			}
			else
			{
				InitMonsterDataState();
			}
		}

		// SetCommonUI has to run before the scroll-button lookup at the end of ShowGUI, which
		// reads multilistViewObject[0].
		SetCommonUI();
		
		GUISortBehaviourButton.monsterSelectBehaviour = MonsterSelectBehaviour.All;
		BuildMonsterList( GUISortBehaviourButton.monsterSelectBehaviour );
		GUIListPartMonster.SetIconFlashType_ALL();//全てのモンスターアイコンを点滅させる処理
		GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();
		
		MonsterManager.monsterIconTouchEnded = (MonsterData monster) => 
		{ 
			// Dimmed monsters and party members ignore taps, and the flag recompute at the end of
			// the handler is skipped for them.
			if(monster.dimmedMonster)
			{
				return;
			}
			
			if(monster.inPartyMonster)
			{
				return;
			}
			
			nikotamaFlag = false;
			// A monster flagged isNikotama starts a two-monster sale only when nothing is selected
			// yet. CheckNikotamaPartnerMonster returns -2, -1 or 0 for the refusal cases below,
			// and otherwise an ID that GetMonsterData resolves to the partner.
			if(monster.isNikotama && (MonsterManager.numNumberSelect <= 0 ))
			{
				int partner = MonsterManager.CheckNikotamaPartnerMonster(monster.uniqueID);
				if(partner == -2)
				{
					// お気に入りのため、素材に選べません
					GUIMain.ShowCommonDialog(null,"NikotamaSellInFavoriteDialog" , true);
				}
				else if(partner == -1)
				{
					// パーティに編成されているため、素材に選べません。
					GUIMain.ShowCommonDialog(null,"NikotamaSellInPartyDialog", true);
				}
				else if(partner == 0)
				{
					// マッチする相手がいないため、素材に選べません
					GUIMain.ShowCommonDialog(null,"NikotamaSellNoMatchDialog" , true);
				}
				else
				{
					// The tapped monster becomes 1 and its partner 2, and the sell dialog opens at
					// once. Choosing 0 sells both; any other choice sets the tapped monster's
					// number to 0 and rebuilds all flags.
					monster.numberSelect = 1;
					MonsterManager.GetMonsterData(partner).numberSelect = 2;
					MonsterManager.numNumberSelect = 2;
					nikotamaFlag = true;
					List<MonsterData> md = MonsterManager.GetSelectMonsterList();
					
					// モンスター編集前確認ダイアログ表示
					GUIMain.ShowMonsterSellDialog( (int x) => 
					{ 
						if(x == 0)
						{
							SellMonster();	// まとめ処理
						}
						else
						{
							// もしキャンセルなら判定をもとにもどす
							monster.numberSelect = 0;
							InitMonsterDataState();
						}
					}
					, md , true ); 

				}
			}
			else
			{
				// A new pick gets the highest existing number plus one, so numbers follow tap
				// order: with 1 and 2 taken, the next tap gets 3 and the count becomes 3. Setting
				// the count to the new number relies on deselection keeping the numbers contiguous
				// from 1. Once the highest number reaches MonsterSellMax, no number is given.
				if(monster.numberSelect <= 0)
				{
					int max = 0;
					
					List<MonsterData> monsterList = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false);
					foreach(MonsterData tmpMonster in monsterList)
					{
						if(tmpMonster.numberSelect > max)
						{
							max = tmpMonster.numberSelect;
						}
					}
					
					if(max < MonsterManager.MonsterSellMax)
					{
						monster.numberSelect = max + 1;//上書きすることで、すでに選択状態になっていたら、数字が大きい方から置き換わる
						MonsterManager.numNumberSelect = max + 1;
					}
				}
				else
				{
					// Deselecting clears this monster's number and shifts every higher number down
					// by one. For example, numbers 1, 2, 3 with 2 removed become 1 and 2. The
					// selected count is then recounted; a monster counts when its number is above
					// 0.
					MonsterManager.numNumberSelect = 0;
					int number = monster.numberSelect;
					monster.numberSelect = -1;
					List<MonsterData> monsterList = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false);
					foreach(MonsterData tmpMonster in monsterList)
					{
						if(tmpMonster.numberSelect > 0) 
						{
							MonsterManager.numNumberSelect++;
						}
						
						if(tmpMonster.numberSelect > number)
						{
							tmpMonster.numberSelect = tmpMonster.numberSelect - 1;
						}
					}
				}
			}
			
			// After every tap that gets this far, the flags are recomputed. At MonsterSellMaxSell
			// or more, unselected icons are dimmed. With some selection and no nikotama pair, the
			// InNikotama pass is added. Otherwise the plain recompute runs.
			if( MonsterManager.numNumberSelect >= MonsterManager.MonsterSellMaxSell)
			{
				MonsterManager.SetAllMonsterDataStateFlagDimmNoSelected();
			}
			else if(MonsterManager.numNumberSelect > 0 && !nikotamaFlag) 
			{
				InitMonsterDataStateNikotamaWithoutNumberSelect();
			}
			else
			{
				InitMonsterDataStateClearWithoutNumberSelect();
			}
		};
		
		// The scroll down button is taken from the first list panel so ModifyListView can set its
		// offset later.
		if(multilistViewObject.Count > 0)
		{
			GameObject obj = multilistViewObject[0];
			GUISelectPanelParts selectPanelParts = obj.GetComponent<GUISelectPanelParts>();
			if(selectPanelParts != null)
			{
				gUIScrollPopDwBtn = selectPanelParts.scrollPopDwBtn;
			}
		}
    }
	
	public void SellMonster()
	{
		// The selection is snapshotted into sellMonsters, and its unique IDs become the consume
		// list. The success and error callbacks are passed to APIAgent by method name.
		sellMonsters = MonsterManager.GetSelectMonsterList();
		APIAccessParameter request = new APIAccessParameter();
		request.m_naMonsterIdsForConsume = new int[sellMonsters.Count];
		for(int i = 0; i < sellMonsters.Count; i++)
		{
			request.m_naMonsterIdsForConsume[i] = sellMonsters[i].uniqueID;
		}
		
		APIAgent.Instance.Access( APIAccessId.MONSTER_SELL, this, "SellMonsterSuccess", "SellMonsterError",request, false, false);
		
		// The count is reset and sellReq is set right away, while sellWait stays false until a
		// callback sets it. beforeGold keeps the gold at this point for SellMonsterSuccess to
		// compare against.
		MonsterManager.numNumberSelect = 0;
		sellWait = false;
		sellReq = true;
		beforeGold = masterDataManager.Instance.userDataInfo.Gamemoney;
	}
	
	void SellMonsterSuccess()
	{
			// When gold changed, completion waits for the gold animation callback; when it didn't,
			// completion is immediate.
			if (beforeGold != masterDataManager.Instance.userDataInfo.Gamemoney)
			{
				//所持金額が更新されたかどうか
				GoldAnimeControl.instance.goldAnimeCB = () =>
				{
					sellWait = true;
				};
				
			}
			else
			{
				sellWait = true;
			}
	}
	
	void SellMonsterError()
	{
		// Failure also sets sellWait, so Update refreshes the screen either way.
		sellWait = true;
	}
	
	void Update()
	{
		// Runs once per sale, because both flags are cleared after the refresh. The refresh
		// rereads monster data, rebuilds the flags with InitMonsterDataState and rebuilds the full
		// list.
		if(sellReq && sellWait)
		{
			GUIFaceIndicator.S_UpdatePlayerStatus();
			MonsterManager.UpdateMonsterData();
			instance.InitMonsterDataState();
			instance.BuildMonsterList( MonsterSelectBehaviour.All, false );
			GUIListPartMonster.SetIconFlashType_ALL();
			sellReq = false;
			sellWait = false;
		}
	}

	public static void ReturnToShopItems()
	{
		GUIMain.ReqScreen( "UIMenu" ,true);	
	}
	
	void OnDestroy()
	{
		// The static instance is cleared so it stops referring to the destroyed screen.
		instance = null; 
	}		
}
