/*
 * Drives a colosseum screen where the player picks a defence party by scrolling a party panel.
 * Awake sets the party type to colosseum defence, ShowGUI loads the header, the party list panel
 * and a page indicator, and Update polls the panel each frame. The static partyCursor holds a
 * zero-based party index, while defaultParty and MonsterManager.CurrentMonsterPartyIDX are
 * one-based. Once the selection differs from defaultParty and the panel is at rest and untouched,
 * UpdateParty queues a MONSTER_SET_PARTY_ALL request carrying every party's members. Until
 * ShowGUIPartyEdit has stored the panel reference, UpdatePartyEdit returns at once.
 */
using UnityEngine;
using System;

public class GUIScreenColosseumShakeTop : GUIScreenStageCommon
{
	public static int partyCursor = 0;

	//-------------------------------------------------------------------------------- attach here
	private GUISelectPanelMonsterParty SelectPanelMonsterParty= null;
	private GameObject goIndicator;
	private GUIPageIndicator csIndicator;
	//-------------------------------------------------------------------------------- attach here

	public GUIScreenColosseumShakeTop()
	{

	}

	/// <summary>
	/// Hides the base class's instance with new; it is set in Awake and cleared in OnDestroy, so it
	/// is null while no such screen exists.
	/// </summary>
	static public new GUIScreenColosseumShakeTop instance = null;
	//---------------------------------------------------------------------------------------------//
	protected override void Awake()
	{
		base.Awake();
		
		instance = this;


		//----------------------------------------------------------------------- attach here
		AwakePartyEdit();

	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		GameObject goHeader = GUIManager.LoadCommonGUI("Colosseum/UIColosseumHeader", gameObject);

		GUIColosseumHeader csHeader = goHeader.GetComponent<GUIColosseumHeader>();
		csHeader.SetTitle("対戦方法選択");
		csHeader.SetActiveResult(false);
		csHeader.SetActiveBG(true);
		//----------------------------------------------------------------------- attach here
		ShowGUIPartyEdit();
	}

	//-------------------------------------------------------- SCREEN
	protected override void Update()
	{
		base.Update();

		//----------------------------------------------------------------------- attach here
		UpdatePartyEdit();
	}

	//---------------------------- for Pop
	public void ButtonBack()
	{
		GUIMain.BackScreen(true);
	}

	public override void OnLifeRecoverPopup(bool isOpening)
	{
		// While the life-recover popup is open the mask is on and the dungeon view's new-star
		// effect is hidden; on close the effect returns only if the stage state is DUNGEON_LIST.
		if (isOpening)
		{
			GUIScreenStageCommon.PMaskEnable(true, commonInst.mFingerAlign - 140.0f);
			GUIScreenStageCommon.isDialogOpen = true;
			if (GUIScreenStageCommon.commonInst.viewDic.ContainsKey("Dungeon"))
			{
				GUIViewStageDungeon2 tcViewDungeon = GUIScreenStageCommon.commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
				tcViewDungeon.ToggleNewStarEffect(false);
			}
		}
		else
		{
			GUIScreenStageCommon.PMaskEnable(false, commonInst.mFingerAlign - 200.0f);
			GUIScreenStageCommon.isDialogOpen = false;
			if (GUIScreenStageCommon.commonInst.state == StageSelectState.DUNGEON_LIST && GUIScreenStageCommon.commonInst.viewDic.ContainsKey("Dungeon"))
			{
				GUIViewStageDungeon2 tcViewDungeon = GUIScreenStageCommon.commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
				tcViewDungeon.ToggleNewStarEffect(true);
			}
		}
	}

	//-------------------------------------------------------- PARTY EDIT
	//---------------------------------------------------------------------------------------------//
	private void SetCommonUIPartyEdit()
	{
		if (GUIManager.IsLoadedGUI("UIColosseumShakeTop"))
		{
			//----------------------------------------------------------------------- LRPARTY PREPARE
			GameObject goLRPartyPanel = GUIManager.LoadCommonGUI("Party/MonsterPartySelectListPanel", gameObject);

			if (goLRPartyPanel == null)
			{
				Debug.LogError("CommonUI Parts Load Failed!!");
				// Returning here leaves SelectPanelMonsterParty null, so UpdatePartyEdit does
				// nothing on later frames.
				return;
			}

			// The panel starts at x 5000; y follows the screen height, e.g. a VerticalSpaceSize of
			// 100 gives 190 - 30 - 430 = -270, and the collider records this spot as its original
			// position.
			Vector3 initPos = goLRPartyPanel.transform.localPosition;
			initPos.x = 5000.0f;
			initPos.y = 190.0f - GUIMain.VerticalSpaceSize * 0.3f - 430.0f;
			goLRPartyPanel.transform.localPosition = initPos;

			GUICollider csColl = goLRPartyPanel.GetComponent<GUICollider>();
			csColl.SetOriginalPos(initPos);
			SelectPanelMonsterParty = goLRPartyPanel.GetComponent<GUISelectPanelMonsterParty>();

			//----------------------------------------------------------------------- ATTACK LAST
			GameObject goSelectParts = GUIManager.LoadCommonGUI("Party/MonsterSelectLRPartyPanel", gameObject);

			if (goSelectParts == null)
			{
				Debug.LogError("CommonUI Parts Load Failed!!");
				// On this failure the panel is already stored but its selectParts stays unset.
				return;
			}
			else
			{
				SelectPanelMonsterParty.selectParts = goSelectParts;
			}
	
			Util.SetLocalZ(goSelectParts.transform, -100000f);
		}
	}

	private void ShowGUIPartyEdit()
	{
		MonsterManager.iCONInformation = MonsterICONInformation.None;
		MonsterManager.ClearMonsterDataStateFlag();

		//---------------------------------------------------------------------- COMMONUI URLOAD MEMO
		SetCommonUIPartyEdit();
	
		defaultParty = MonsterManager.CurrentMonsterPartyIDX;
		Debug.Log("defaultParty "+defaultParty);
		//---------------------------------------------------------------------- INITIAL
		partyCursor = defaultParty - 1;

		if (SelectPanelMonsterParty != null)
		{
			SelectPanelMonsterParty.initLocation = true;
			SelectPanelMonsterParty.AllBuild();
			SelectPanelMonsterParty.SetSelectedIndexRev(partyCursor + 1);
		}

		goIndicator = GUIManager.LoadCommonGUI("Util/PageIndicatorL", gameObject);
		if (goIndicator != null)
		{
			csIndicator = goIndicator.GetComponent<GUIPageIndicator>();

			if (csIndicator != null)
			{
				csIndicator.SetUp(MonsterManager.MonsterPartyMax, partyCursor, true, 40.0f);
			}
		
			// The indicator uses the same height formula as the panel with 37 in place of 190, so
			// it sits 153 units above it.
			goIndicator.transform.localPosition = new Vector3(0.0f, 37.0f - GUIMain.VerticalSpaceSize * 0.3f - 430.0f, -2.5f);
		}

		// A party edit elsewhere that set partyChanged makes this screen send the full party set
		// once and clear the flag.
		if (GUIScreenPartyBase.partyChanged == true)
		{
			UpdateParty();
			GUIScreenPartyBase.partyChanged = false;
		}

	}

	private void AwakePartyEdit()
	{
		//사용전에 블럭 Awake에서 초기화시 매번 초기화됨
		GUIScreenPartyBase.partyChanged = false;
		GUIScreenPartyBase.PartyType = GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE;
	}

	private int defaultParty = 1;

	public void UpdateParty()
	{
		bool change = false;
		APIAccessParameter param = new APIAccessParameter();
	
		// The current party index is updated even when no parties exist and nothing is sent.
		MonsterManager.CurrentMonsterPartyIDX = partyCursor + 1;
		param.m_nMonsterPartyDefaultNo = partyCursor + 1;
	
		// Parties beyond MonsterPartyMax are not sent; with zero parties no request is queued.
		int partyCount =  Mathf.Min(MonsterManager.GetMonsterParty().Count,MonsterManager.MonsterPartyMax);
		if (partyCount > 0)
		{
			param.m_naMonsterPartyNos = new int[ partyCount ];
			param.m_naaMonsterIdsForPartys = new int[ partyCount ][];
			for (int i=0; i<partyCount; i++)
			{
				param.m_naMonsterPartyNos[i] = i + 1;
				param.m_naaMonsterIdsForPartys[i] = new int[MonsterManager.MonsterPartyMemberMax];
			
				// Slots past a party's monsterData count keep the array default 0, and null slots
				// are written as 0, so with five slots and three members the last two ids are 0.
				for (int j=0; j<MonsterManager.MonsterPartyMemberMax; j++)
				{
					if (MonsterManager.GetMonsterParty()[i].monsterData != null && MonsterManager.GetMonsterParty()[i].monsterData.Count > j)
					{
						if (MonsterManager.GetMonsterParty()[i].monsterData[j] != null)
						{
							change = true;
							param.m_naaMonsterIdsForPartys[i][j] = MonsterManager.GetMonsterParty()[i].monsterData[j].uniqueID;
						}
						else{
							param.m_naaMonsterIdsForPartys[i][j] = 0;
						}
					}
				}
			}
			
			APIAgent.Instance.ReserveAccess(APIAccessId.MONSTER_SET_PARTY_ALL, param);
		}

	}

	private void UpdatePartyEdit()
	{
		//===================================================================================== UPDATE METHOD BELOW
		//==================================================================================================
		//==============================================
		//=================================

		if (SelectPanelMonsterParty == null)
		{
			return;
		}

		// GetSelectedIdxRev is one-based, matching the value passed to SetSelectedIndexRev.
		partyCursor = SelectPanelMonsterParty.GetSelectedIdxRev() - 1;

		// UPDATE PARTY !!!
		if (defaultParty != partyCursor + 1 && SelectPanelMonsterParty.GetScrollSpeed() == 0.0f && SelectPanelMonsterParty.IsTouchingDown() == false)
		{
			UpdateParty();
			defaultParty = partyCursor + 1;
		}

		if (csIndicator != null)
		{
			// Refreshed every frame with the zero-based cursor, the same scale used in SetUp.
			csIndicator.Refresh(partyCursor);
		}

	}


}
