/*
 * Shows the material monsters for a skill mix as a grid of tappable thumbnails and keeps the
 * player's choice in step with shared static state. Awake reorders the shared monster list so
 * previously flagged materials come first. ShowGUI then builds a thumbnail for each usable entry
 * and pre-selects the leading ones. Each tap toggles a thumbnail in listSelectPrefab, whose order
 * drives the selection numbers, and then refreshes cost, rate, rarity flag and the seal button.
 * Update re-runs the dimming pass every frame, and that pass can also drop selections that no
 * longer qualify.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIListPartsSkillMixer : GUIListPart
{
	/// <summary>
	/// Thumbnails per grid row; the layout starts a new row after this many.
	/// </summary>
	public const int c_THUMBNAIL_ROW = 5;
	/// <summary>
	/// Cap on selected materials, checked both when a tap adds one and when unselected thumbnails
	/// are dimmed.
	/// </summary>
	public const int c_SELECTION_LIMIT = 30;

	public	int DumDummy
	{
		get{ return _Dummy; }
		// Storing any value redraws through ShowGUI.
		set{ _Dummy = value; ShowGUI(); }
	}

	/// <summary>
	/// Its local position is the top-left grid cell, and its parent receives every thumbnail. If it
	/// is null, thumbnails are still created but not positioned or re-parented.
	/// </summary>
	public	GameObject	InitialThumb;

	protected override void Awake()
	{
		base.Awake();

		// Must run before listData is read. It assigns a new list to EX_listMonsterData, so
		// reading first would keep the old, cleared list.
		SPECIAL_AlterMonsterListBySelection();
		listData = GUIMonsterConfirmationBasePanel.EX_listMonsterData;
		GUIScreenSkillMixer.instance.SkillMixerListPart = this;
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}


	public virtual void ShowGUI()
	{
		base.ShowGUI();

		int cnt = 0;
		int idx = -1;
		foreach( MonsterData md in listData )
		{
			idx++;
			// Skipped entries do not advance cnt, so the grid has no gaps; IDX keeps the
			// position in listData.
			if(md==null || md.uniqueID <= 0 || md.MonsterPrefab==null) continue;

			GameObject mobj = Instantiate(md.MonsterPrefab) as GameObject;
			listMonsterPrefab.Add(mobj);


			mobj.GetComponent<GUIListPartMonster>().monster = md;
			mobj.GetComponent<GUIListPartMonster>().IDX = idx;

			if(InitialThumb!=null)
			{
				Vector3 vBasePos = InitialThumb.transform.localPosition;
				float fOffsetX = 110;
				float fOffsetY = 110;

				Vector3	offset = new Vector3();
				// Example: the eighth shown entry (cnt 7) sits in column 2, row 1, that is 220
				// right of and 110 below InitialThumb. z is forced to -20 after the base is added.
				offset.x = (cnt%c_THUMBNAIL_ROW)*fOffsetX;
				offset.y = -(cnt/c_THUMBNAIL_ROW)*fOffsetY;
				offset += vBasePos;
				offset.z = -20;

				mobj.transform.parent = InitialThumb.transform.parent;
				mobj.transform.localPosition = offset;
				mobj.transform.localScale = Vector3.one;
			}
			else
			{
				Debug.Log("INITIAL THUMB IS NULL!!!");
			}

			mobj.collider.enabled = true;
			mobj.SetActive( true );
			GUICollider gc = mobj.GetComponent<GUICollider>();
			{
				// Drag start and press timer are static on the screen, so all thumbnails share
				// them and the last one touched resets them.
				gc.onTouchBegan += delegate(Touch touch, Vector2 pos){ 
					GUIScreenSkillMixer.s_vThumbnailDragin = pos;
					GUIScreenSkillMixer.s_PressCounter = 0.0f;
					OnTouchBegan(touch,pos); };

				gc.onTouchMoved += delegate(Touch touch, Vector2 pos)
				{ 
					OnTouchMoved(touch,pos);
					// Time only accumulates on move events, so a hold without movement adds
					// nothing to the press time.
					GUIScreenSkillMixer.s_PressCounter += Time.deltaTime;
				};

				gc.onTouchEnded += delegate(Touch touch, Vector2 pos, bool flag)
				{
					Debug.Log( "<><><><><><><><><><><><><><><><><><><><><><>: " + GUIScreenSkillMixer.s_PressCounter );
					Vector2 dis = (GUIScreenSkillMixer.s_vThumbnailDragin - pos);
					// A release counts as a tap only within 40.5 units of the start and with under
					// 1/6 s of move time. Any other release is ignored, including the base
					// OnTouchEnded call below.
					if( dis.magnitude <= 40.5f && GUIScreenSkillMixer.s_PressCounter < 1.0f/6.0f )
				{

					GUIListPartMonster gcp = mobj.GetComponent<GUIListPartMonster>();
					// IDX is the position in the reordered shared list, so the material's skill
					// comes from that entry.
					int xSKILL_ID_BY_INDEX = GUIMonsterConfirmationBasePanel.EX_listMonsterData[gcp.IDX].skillId;

					actionSkillMasterData xBASIS_SKILL = masterDataManager.Instance.getActionSkillMasterData( 
							GUIMonsterConfirmationBasePanel.EX_monsterBase.skillId );
					actionSkillMasterData xINDEXED_SKILL = masterDataManager.Instance.getActionSkillMasterData( xSKILL_ID_BY_INDEX );
					actionSkillMasterData xSKILL_AFTER = masterDataManager.Instance.getActionSkillMasterData( 
							GUIMonsterConfirmationBasePanel.EX_skill_id_after );
					actionSkillMasterData xSKILL_CACHED = masterDataManager.Instance.getActionSkillMasterData(
							GUIScreenSkillMixer.s_SkillId_Cache );

					// These logs read Rank without null checks, so the base, target and cached
					// skills must all resolve.
					Debug.Log( "SkillDataBase : " + xBASIS_SKILL.Rank );
					if( xINDEXED_SKILL!=null )
						Debug.Log( "SkillDataCheck : " + xINDEXED_SKILL.Rank );
					Debug.Log( "SkillDataAfter : " + xSKILL_AFTER.Rank );
					Debug.Log( "SkillDataCache : " + xSKILL_CACHED.Rank );

					// Toggling needs a material skill that exists and ranks no higher than the
					// base monster's skill. Otherwise selection is unchanged, but the tap is still
					// passed on.
					bool bSelect = true;
					if( xINDEXED_SKILL==null )
						bSelect = false;
					else
					{
						//素材ランク > 基本スキルランク モンスターを省く
						if( xINDEXED_SKILL.Rank > xBASIS_SKILL.Rank )
						{
							bSelect = false;
						}
					}
					if(bSelect)
					{

						gcp.useMonster = !gcp.useMonster;
						gcp.SetDimmed(false);

						if( gcp.useMonster )
						{
							// Adding needs room under the cap and a target rank no higher than the
							// cached one. Example: 29 selected, target rank 2 and cached rank 3
							// allows it.
							if( listSelectPrefab.Count < c_SELECTION_LIMIT && xSKILL_AFTER.Rank <= xSKILL_CACHED.Rank )
							{
								listSelectPrefab.Add( gcp.gameObject );
								GUIMonsterConfirmationBasePanel.EX_listMonsterData[gcp.IDX].numberSelect = listSelectPrefab.Count;

								// The rate is recomputed with the new entry included. Going past
								// 100 rolls the addition back, so a material that pushes the rate
								// over 100 cannot stay selected.
								if(ShowRateBySelected() > 100.0f)
								{
									listSelectPrefab.Remove( gcp.gameObject);
									GUIMonsterConfirmationBasePanel.EX_listMonsterData[gcp.IDX].numberSelect = -1;
									gcp.useMonster = false;
								}
							}
							else
							{
								gcp.useMonster = false;
							}
						} else {
							listSelectPrefab.Remove( gcp.gameObject );
							GUIMonsterConfirmationBasePanel.EX_listMonsterData[gcp.IDX].numberSelect = -1;
						}

						// Renumbers after every change; dropping the second of three picks turns
						// 1,2,3 into 1,-1,2.
						ComputeSelectNumber();
						GUIScreenSkillMixer.instance.ReshowExpGold();
						GUIScreenSkillMixer.instance.ReshowRate( ShowRateBySelected() );
						CheckMonsterAbove3_InSelection();
						ProcessSealButton();
					}
					// Set before the base handler so it can tell this release came from a
					// thumbnail tap.
					m_bChildTouch = true;
					OnTouchEnded( touch, pos, flag );
				}
				};
			}
			cnt++;
		}//END of FOREACH

		// Pre-selects the first listSelect_Idiot.Count thumbnails, which matches the flagged
		// materials because Awake put them at the front of the list walked above.
		ReselectMonsterByIdiot_EX();
		CheckMonsterAbove3_InSelection();
		SetDimForAllThumb();
		ProcessSealButton();

		// Plus values are copied only after all thumbnails exist and selection is settled.
		for( int ix=0; ix<listMonsterPrefab.Count; ix++ )
		{
			GUIListPartMonster gcix = listMonsterPrefab[ix].GetComponent<GUIListPartMonster>();
			gcix.plus = gcix.monster.plus;
			gcix.showPLUS = true;
		}

	}
	
	public override void OnTouchBegan( Touch touch, Vector2 pos )
	{
		// Positions are recorded before the base handler. m_bChildTouch is then cleared, so only a
		// later thumbnail tap sets it again.
		if (!activeCollider)
			return;
		nowPostion = pos;
		beganPostion = pos;
		Debug.Log("touchStart");
		
		base.OnTouchBegan( touch, pos );

		Debug.Log("touchEnd");

		m_bChildTouch = false;
	}
	
	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		if (!activeCollider)
			return;
		nowPostion = pos;
		
		base.OnTouchEnded( touch, pos, flag );
		
		Vector2 dis = beganPostion - pos;
		float distance = dis.magnitude;
		// A release within 20 units of the press only logs here.
		if( distance < 20 )
		{
			Debug.Log("GUILIstPartsProfile::OnTouchEnded()");
		}
	}
	
//  Update is called once per frame
	protected override void Update()
	{
		base.Update();

		// Runs every frame and may deselect thumbnails, so the selection can change without a tap.
		SetDimForAllThumb();

	}


	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	private	int	_Dummy;
	private	List<MonsterData>	listData;
	private	bool	m_bChildTouch;
	/// <summary>
	/// Every created thumbnail in grid order; pre-selection and dimming walk this order.
	/// </summary>
	private	List<GameObject>	listMonsterPrefab = new List<GameObject>();
	/// <summary>
	/// Selected thumbnails in the order picked; numbering, rate, cost and rarity all read from it.
	/// </summary>
	private	List<GameObject>	listSelectPrefab = new List<GameObject>();
	/// <summary>
	/// Cached by CheckMonsterAbove3_InSelection and returned by IsMonsterAbove3.
	/// </summary>
	private	bool	m_bAbove3Exist;

	protected Vector2 nowPostion;
	protected Vector2 beganPostion;




	//====================================================================================

	private	List<MonsterData>	listSelect_Idiot = new List<MonsterData>();
	private	List<MonsterData>	listUnselect_Idiot = new List<MonsterData>();
	/// <summary>
	/// Splits the original material list by per-index flags for the base monster and target skill,
	/// using the second source when the first returns null. It then rebuilds the shared list with
	/// flagged entries first. Example: flags false,true,false,true over A,B,C,D give B,D,A,C.
	/// </summary>
	private	void SPECIAL_AlterMonsterListBySelection()
	{
		List<bool> bSkillSelectedList = masterDataManager.Instance.getSkillMixerSelectedMaterialMonsterStatusList(
			GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID, GUIMonsterConfirmationBasePanel.EX_skill_id_after );

		if( bSkillSelectedList==null )
		{
			Debug.Log( "NO SELECT" );
			bSkillSelectedList = masterDataManager.Instance.getSkillMixerSelectedMaterialMonsterStatusList2( 
				GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID, GUIMonsterConfirmationBasePanel.EX_skill_id_after );
		}

		// The panel's own selection is cleared before the shared list is rebuilt.
		GUIMonsterConfirmationBasePanel.s_Instance.ClearORIGINALSelectionForSkillMixer();

		for( int ix=0; ix<bSkillSelectedList.Count; ix++ )
		{
			if( bSkillSelectedList[ix] )
			{
				listSelect_Idiot.Add( GUIMonsterConfirmationBasePanel.EX_listMonsterData_ORIGINAL[ix] );
			}
			else
			{
				listUnselect_Idiot.Add( GUIMonsterConfirmationBasePanel.EX_listMonsterData_ORIGINAL[ix] );
			}
		}
		Debug.Log("<><><><>SELECTED: " + listSelect_Idiot.Count + " / " + listUnselect_Idiot.Count + 
			"==>" + GUIMonsterConfirmationBasePanel.EX_listMonsterData_ORIGINAL.Count );
		GUIMonsterConfirmationBasePanel.EX_listMonsterData.Clear();
		// A fresh list object replaces the shared reference, so earlier holders keep the cleared
		// old list.
		GUIMonsterConfirmationBasePanel.EX_listMonsterData = new List<MonsterData>();


		for( int ix=0; ix<listSelect_Idiot.Count; ix++ )
		{
			GUIMonsterConfirmationBasePanel.EX_listMonsterData.Add( listSelect_Idiot[ix] );
		}
		for( int ix=0; ix<listUnselect_Idiot.Count; ix++ )
		{
			GUIMonsterConfirmationBasePanel.EX_listMonsterData.Add( listUnselect_Idiot[ix] );
		}

		Debug.Log("<><><><>NEW COUNT: " + GUIMonsterConfirmationBasePanel.EX_listMonsterData.Count );
	}	


	/// <summary>
	/// Gives each selected thumbnail a 1-based number in listSelectPrefab order and -1 to the rest.
	/// It writes the thumbnail's numberSelect, not the MonsterData field set elsewhere.
	/// </summary>
	private	void ComputeSelectNumber()
	{
		//Reset all
		foreach(GameObject go in listMonsterPrefab)
		{
			GUIListPartMonster gc = go.GetComponent<GUIListPartMonster>();
			if( gc.useMonster==false )
				gc.numberSelect = -1;
		}

		int cnt = 1;	//start index from 1
		foreach(GameObject go in listSelectPrefab)
		{
			GUIListPartMonster gc = go.GetComponent<GUIListPartMonster>();
			if( gc.useMonster==true )
			{
				gc.numberSelect = cnt;
				cnt++;
			}
			else
			{
				gc.numberSelect = -1;
			}
		}
	}

	/// <summary>
	/// The first pass deselects and dims thumbnails whose material skill is missing or ranks above
	/// the base skill, and undims the others. The second pass dims every unselected thumbnail once
	/// the cap is reached or the target rank is at or above the cached rank. Example: target 3 and
	/// cached 3 dims them all.
	/// </summary>
	public	void SetDimForAllThumb()
	{
		for( int ix=0; ix<listMonsterPrefab.Count; ix++ )
		{
			GUIListPartMonster gcix = listMonsterPrefab[ix].GetComponent<GUIListPartMonster>();
			int xSKILL_ID = GUIMonsterConfirmationBasePanel.EX_listMonsterData[gcix.IDX].skillId;
			actionSkillMasterData xBASIS_SKILL = masterDataManager.Instance.getActionSkillMasterData( 
				GUIMonsterConfirmationBasePanel.EX_monsterBase.skillId );
			actionSkillMasterData xSKILL = masterDataManager.Instance.getActionSkillMasterData( xSKILL_ID );
			if( xSKILL==null )
			{
				gcix.useMonster = false;
				listSelectPrefab.Remove( gcix.gameObject );
				gcix.SetDimmed(true);
				continue;
			}
			
			//素材ランク > 基本スキルランク => 表示しない
			if( xSKILL.Rank <= xBASIS_SKILL.Rank )
			{
				gcix.SetDimmed( false );
				continue;
			}

			gcix.useMonster = false;
			listSelectPrefab.Remove(gcix.gameObject);
			gcix.SetDimmed(true);
		}

		actionSkillMasterData xSKILL_AFTER = masterDataManager.Instance.getActionSkillMasterData( 
			GUIMonsterConfirmationBasePanel.EX_skill_id_after );
		actionSkillMasterData xSKILL_CACHED = masterDataManager.Instance.getActionSkillMasterData(
			GUIScreenSkillMixer.s_SkillId_Cache );

		for( int ix=0; ix<listMonsterPrefab.Count; ix++ )
		{
			GUIListPartMonster gcix = listMonsterPrefab[ix].GetComponent<GUIListPartMonster>();
			//素材ランク ＞ 必要ランク になるモンスターを省く
			if( !gcix.useMonster )
			{
				if( listSelectPrefab.Count >= c_SELECTION_LIMIT ||
					xSKILL_AFTER.Rank >= xSKILL_CACHED.Rank )
				{
					gcix.SetDimmed( true );
				}
			}
		}

		ComputeSelectNumber();
	}

	/// <summary>
	/// Collects each selected thumbnail's uniqueID in selection order and returns master data's
	/// result for the base monster and that list unchanged.
	/// </summary>
	public	int ShowRankBySelected()
	{
		int xSKILL_ID = 0;

		int[] xID_ARRAY = new int[listSelectPrefab.Count];
		for( int ix=0; ix<listSelectPrefab.Count; ix++ )
		{
			GUIListPartMonster xGLPM = listSelectPrefab[ix].GetComponent<GUIListPartMonster>();
			xID_ARRAY[ix] = xGLPM.uniqueID;
		}
		
		xSKILL_ID = masterDataManager.Instance.getRankFromMonsterList(
			GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID, xID_ARRAY );
		Debug.Log("SKILL_ID : " + xSKILL_ID + "(" + xID_ARRAY.Length + ")" );

		return xSKILL_ID;
	}

	/// <summary>
	/// Uses the same ID collection but also passes the target skill. Callers treat 100 as full and
	/// anything above as too many materials.
	/// </summary>
	public	float ShowRateBySelected()
	{
		float xRATE = 0.0f;

		int[] xID_ARRAY = new int[listSelectPrefab.Count];
		for( int ix=0; ix<listSelectPrefab.Count; ix++ )
		{
			GUIListPartMonster xGLPM = listSelectPrefab[ix].GetComponent<GUIListPartMonster>();
			xID_ARRAY[ix] = xGLPM.uniqueID;
		}
		
		xRATE = masterDataManager.Instance.getRateFromMonsterList(
			GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID,
			GUIMonsterConfirmationBasePanel.EX_skill_id_after, xID_ARRAY );
		Debug.Log("RATE : " + xRATE + "%(" + xID_ARRAY.Length + ")" );

		return xRATE;
	}

	/// <summary>
	/// Marks the first listSelect_Idiot.Count thumbnails in grid order as selected and writes the
	/// running count into each one's shared entry; the rest get -1.
	/// </summary>
	public	void ReselectMonsterByIdiot_EX()
	{
		Debug.Log("STATIC: " + GUIMonsterConfirmationBasePanel.EX_listMonsterData.Count + " / " + listMonsterPrefab.Count );
		for( int ix=0; ix<listMonsterPrefab.Count; ix++ )
		{
			GUIListPartMonster gcix = listMonsterPrefab[ix].GetComponent<GUIListPartMonster>();
			if( ix<listSelect_Idiot.Count )
			{
				gcix.useMonster = true;
				listSelectPrefab.Add( gcix.gameObject );
				GUIMonsterConfirmationBasePanel.EX_listMonsterData[gcix.IDX].numberSelect = listSelectPrefab.Count;
			} else {
				gcix.useMonster = false;
				GUIMonsterConfirmationBasePanel.EX_listMonsterData[gcix.IDX].numberSelect = -1;
			}

		}
		ComputeSelectNumber();
	}





	/// <summary>
	/// Assumes the flag list is indexed in parallel with EX_listMonsterData_ORIGINAL.
	/// </summary>
	public	void ReselectMonsterBySKillRank(int sActionSkillID)
	{
		List<bool> bSkillSelectedList = masterDataManager.Instance.getSkillMixerSelectedMaterialMonsterStatusList(
			GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID, sActionSkillID );
		if( bSkillSelectedList==null )
			bSkillSelectedList = masterDataManager.Instance.getSkillMixerSelectedMaterialMonsterStatusList2( 
				GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID, sActionSkillID );
		if(listSelectPrefab.Count>0)listSelectPrefab.Clear();


		
		int cnt1 = 0;
		foreach(GameObject go in listMonsterPrefab)
		{
			GUIListPartMonster gc = go.GetComponent<GUIListPartMonster>();
			gc.useMonster = bSkillSelectedList[GUIMonsterConfirmationBasePanel.EX_listMonsterData_ORIGINAL.IndexOf( gc.monster )];
			if( gc.useMonster==true )
			{
				listSelectPrefab.Add( gc.gameObject );		// THIS IS LOCAL LIST
				GUIMonsterConfirmationBasePanel.EX_listMonsterData[gc.IDX].numberSelect = listSelectPrefab.Count;
			}
			else
			{
				GUIMonsterConfirmationBasePanel.EX_listMonsterData[gc.IDX].numberSelect = -1;
			}
		}
		
		ComputeSelectNumber();
	}

	/// <summary>
	/// SetSealButton gets false only when there is a selection, money covers the cost and the ranks
	/// differ. A jump of two or more ranks also needs a rate of 100. Example: base rank 1, target 3
	/// and rate 80 clear bSELECTION, so true is passed.
	/// </summary>
	public void ProcessSealButton()
	{
		bool bSELECTION = false;
		bool bGAMEMONEY = false;
		bool bRANK_ENOUGH = false;

		//	RULE 1 : must have SELECTION
		if( listSelectPrefab.Count<=0 )
			bSELECTION = false;
		else
			bSELECTION = true;

		//	RULE 2 : GAMEMONEY require
		int sEXP;
		int sGOLD;
		ComputeExpGold( out sEXP, out sGOLD );
		// ComputeExpGold returns the cost negated, so the absolute value restores it.
		sGOLD = Mathf.Abs( sGOLD );
		if( masterDataManager.Instance.userDataInfo.Gamemoney < sGOLD )
			bGAMEMONEY = false;
		else
			bGAMEMONEY = true;

		//	RULE 3 : NOT SAME SKILL
		actionSkillMasterData xBASIS_SKILL = masterDataManager.Instance.getActionSkillMasterData( 
			GUIMonsterConfirmationBasePanel.EX_monsterBase.skillId );
		actionSkillMasterData xSKILL_AFTER = masterDataManager.Instance.getActionSkillMasterData( 
			GUIMonsterConfirmationBasePanel.EX_skill_id_after );

		if( xBASIS_SKILL.Rank == xSKILL_AFTER.Rank )
			bRANK_ENOUGH = true;

		if( xSKILL_AFTER.Rank - xBASIS_SKILL.Rank >= 2 &&
		    ShowRateBySelected() < 100 )
		{
			bSELECTION = false;
		}

		if( bSELECTION && bGAMEMONEY && !bRANK_ENOUGH )
		{
			//ALL FINE
			GUIScreenSkillMixer.instance.SetSealButton(false);
		}
		else
		{
			GUIScreenSkillMixer.instance.SetSealButton(true);
		}
	}

	/// <summary>
	/// Sums experience and price over the selected materials, then negates gold; prices 100 and 150
	/// give -250. An empty selection gives 0 and 0.
	/// </summary>
	public void ComputeExpGold( out int sEXP, out int sGOLD )
	{
		sEXP = 0;
		sGOLD = 0;

		foreach(GameObject go in listSelectPrefab)
		{
			GUIListPartMonster gcp = go.GetComponent<GUIListPartMonster>();

			//先頭のモンスターの図鑑番号と選択モンスター図鑑番号で経験値が変わる
			sEXP += MonsterManager.GetEnhanceExp_EX( 
				GUIMonsterConfirmationBasePanel.EX_monsterBase.monsterId, gcp.monster.level, gcp.monster.monsterId );
			
			sGOLD += MonsterManager.GetEnhancePrice( 
				gcp.monster.monsterId, gcp.monster.level );
		}

		sGOLD *= -1;
	}

	/// <summary>
	/// Any selected monster with rarity 3 or more sets the flag, and the loop stops at the first
	/// one.
	/// </summary>
	public void CheckMonsterAbove3_InSelection()
	{
		bool bExist = false;
		foreach(GameObject go in listSelectPrefab)
		{
			GUIListPartMonster gcp = go.GetComponent<GUIListPartMonster>();

			MonsterParameter monsterParam = MonsterManager.GetMonsterParamByMID(gcp.monster.monsterId);
			if(monsterParam.rarity >=3)
			{
				bExist = true;
				break;
			}
		}

		m_bAbove3Exist = bExist;
	}

	public	bool IsMonsterAbove3()
	{
		return m_bAbove3Exist;
	}

	public	int GetSelectedThumbNum()
	{
		return listSelectPrefab.Count;
	}

}
