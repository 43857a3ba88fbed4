/*
 * Bottom bar of the composition list. It enables or greys its clear and select buttons depending
 * on whether any monster is selected, and keeps owned-count and total-cost text current every
 * frame. In extend mode, the select button confirms and then sends the selected monsters to the
 * server as material for MonsterManager.monsterDataComposition. EatMonster records the target's
 * stats in GUIScreenEnhanceSSAnimation statics before the MONSTER_POWER_UP request. APIAgent
 * reports the result by method name to EatMonsterSuccess or EatMonsterError. On success, the gold
 * animation callback refreshes monster data and requests the enhance animation screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIMonsterBottomComposition : Singleton<GUIMonsterBottomSell> 
{
	GUIScreenMonsterCompositionList screenMonsterCompositionList;
	Transform clearButton = null;
	Transform selectButton = null;
	GUICollider clearButtonCollider = null;
	GUICollider selectButtonCollider = null;

	public bool stayUp = false;

	exSpriteFont spfSelectButton = null;

	GameStringsFont OWN_NUM = null;
	GameStringsFont SELL_NUM = null;
	GameStringsFont COST_NUM = null;
	Vector3 originalPos;
	private bool eatReq;
	private bool eatWait;
	private bool connectSuccess;
	/// <summary>
	/// Static list of master monster ids of the consumed monsters. Each EatMonster call rebuilds
	/// it, and the success callback hands it to the animation screen.
	/// </summary>
	private static List<int> monid;
	
	/// <summary>
	/// Recursive search below tran for nodes named OWN_NUM, SELL_NUM or COST_NUM. With duplicates,
	/// the last node visited sets the field.
	/// </summary>
	void SearchString(Transform tran) { foreach(Transform child in tran) { SearchString(child); } if(tran.name == "OWN_NUM"){ OWN_NUM = tran.GetComponent<GameStringsFont>(); }else if(tran.name == "SELL_NUM"){ SELL_NUM = tran.GetComponent<GameStringsFont>(); }else if(tran.name == "COST_NUM"){ COST_NUM = tran.GetComponent<GameStringsFont>(); } }
	void Awake() 
	{
		// UpdateComposition calls ModifyListView on this reference, so the parent must carry
		// GUIScreenMonsterCompositionList.
		screenMonsterCompositionList = transform.parent.GetComponent<GUIScreenMonsterCompositionList>();
		originalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		SearchString(transform);

		foreach(Transform child in transform)
		{
			switch(child.name)
			{
				case "ClearButton":
				clearButton = child;
				clearButtonCollider = clearButton.GetComponent<GUICollider>();
				if(clearButtonCollider != null)
				{
					// The flag from onTouchEnded gates the action. Clearing resets selection state
					// through the list screen's static instance.
					clearButtonCollider.onTouchEnded += (t, pos, flag) => 
					{
						if(flag){
							GUIScreenMonsterCompositionList.instance.InitMonsterDataState();
						}
					};
				}
				break;
				
				case "SelectButton":
				selectButton = child;
				selectButtonCollider = selectButton.GetComponent<GUICollider>();
				if(selectButtonCollider != null)
				{
					selectButtonCollider.onTouchEnded += (t, pos, flag) => 
					{
						if(flag){
							// In extend mode, selecting opens the CMDMonsterCompositionConfirm
							// dialog, whose close goes to DoEnhance. Otherwise it only goes back a
							// screen.
							if(GUIScreenMonsterCompositionList.extendMode){
								GUIMain.ShowCommonDialog(DoEnhance, "CMDMonsterCompositionConfirm");
							}else{
								GUIMain.BackScreen();
							}
						}
					};
				}
				foreach(Transform s in child)
				{
					switch(s.name)
					{
						case "COMMONDIALOGUI_SELECT":
							spfSelectButton = s.gameObject.GetComponent<exSpriteFont>();
							break;
					}
				}
				break;

			}
		}
	}

	/// <summary>
	/// Greys the clear button to half brightness, hides the select button and disables both
	/// colliders. StayUp reverses each of these steps.
	/// </summary>
	public void Sleep()
	{
		if(clearButton != null)
		{
			Util.SetColor (clearButton.gameObject, new Color(0.5f, 0.5f, 0.5f));
			Util.SetSpriteColor(clearButton.gameObject, new Color(0.5f, 0.5f, 0.5f, 1));
		}
		if(selectButton != null)
		{
			selectButton.gameObject.SetActive(false);
		}
		if(clearButtonCollider != null)
		{
			clearButtonCollider.activeCollider = false;
		}
		if(selectButtonCollider != null)
		{
			selectButtonCollider.activeCollider = false;
		}
	}

	public void StayUp()
	{
		if(clearButton != null)
		{
			Util.SetColor (clearButton.gameObject, new Color(1, 1, 1));
			Util.SetSpriteColor(clearButton.gameObject, new Color(1, 1, 1, 1));
		}
		if(selectButton != null)
		{
			selectButton.gameObject.SetActive(true);
		}
		if(clearButtonCollider != null)
		{
			clearButtonCollider.activeCollider = true;
		}
		if(selectButtonCollider != null)
		{
			selectButtonCollider.activeCollider = true;
		}
	}

	private void Start () 
	{
		if(GUIScreenMonsterCompositionList.extendMode) {
			if(spfSelectButton != null) {
				// In extend mode, the select button's label is replaced with a different text.
				spfSelectButton.text = "強化";
			}
		}
	}

	public void UpdateComposition()
	{
		// Edge-triggered on stayUp. The list view shifts by +100 when the selection goes from none
		// to some, and by -100 when it returns to none, so later frames in the same state do not
		// move it again.
		if(MonsterManager.numNumberSelect <= 0 && stayUp)
		{
			stayUp = false;
			screenMonsterCompositionList.ModifyListView(-100f, 0f);
			Sleep();
		}else if(MonsterManager.numNumberSelect > 0 && !stayUp)
		{
			stayUp = true;
			screenMonsterCompositionList.ModifyListView(100f, 0f);
			StayUp();
		}
	}

	private void Update () 
	{
		UpdateComposition();
		
		if(OWN_NUM != null)
		{
			// Owned monster count over MonsterNumMax, for example 37/100.
			OWN_NUM.text = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All).Count + "/" + MonsterManager.MonsterNumMax;
		}

		if(COST_NUM != null)
		{
			int costNum = 0;
			foreach(MonsterData md in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All))
			{
				// Sums the cost of every owned monster, selected or not, looking each up by master
				// id on every frame.
				costNum += MonsterManager.GetMonsterParamByMID(md.monsterId).cost;
			}
			COST_NUM.text = costNum + "/" + MonsterManager.MonsterCostMax;
		}
	}

	void DoEnhance(int idx) {
		// Enhances only if the confirm dialog closed with OK. The idx argument is not read.
		if(CMDMonsterCompositionConfirm.OnCloseIdx == (int)CMDMonsterCompositionConfirm.EnumSelBtn.SelBtn_OK) {
			EatMonster();
		}
	}

	#region " GOD HAND卿のいじめによる強化合成 "
	public void EatMonster()
	{
		// Reads the current selection once; both lists below follow its order.
		List<MonsterData>	selectList		= MonsterManager.GetSelectMonsterList();

		monid = new List<int>();
		
		for(int i = 0 ; i < selectList.Count ; i++)
		{
			monid.Add(selectList[i].monsterId);
		}

		APIAccessParameter	param			= new APIAccessParameter();
		// The server receives uniqueID values, while monid keeps master monsterId values for the
		// animation screen.
		param.m_naMonsterIdsForConsume		= new int[selectList.Count];
		param.m_nMonsterTargetId			= MonsterManager.monsterDataComposition.uniqueID;
		
		for(int i = 0 ; i < selectList.Count ; i++)
		{
			param.m_naMonsterIdsForConsume[i] = selectList[i].uniqueID;
		}

		// Records level, skill level, exp, skill id and plus before the request, so the animation
		// can show before and after values.
		GUIScreenEnhanceSSAnimation.beforeLevel = MonsterManager.monsterDataComposition.level;
		GUIScreenEnhanceSSAnimation.beforeSkillLevel = MonsterManager.monsterDataComposition.skillLv;
		GUIScreenEnhanceSSAnimation.beforeExp = MonsterManager.monsterDataComposition.exp;
		GUIScreenEnhanceSSAnimation.beforeSkillId = MonsterManager.monsterDataComposition.skillId;
		GUIScreenEnhanceSSAnimation.beforePLUS = MonsterManager.monsterDataComposition.plus;

		// Success and failure are routed by method name. The flags below are set right after the
		// request is issued.
		APIAgent.Instance.Access(APIAccessId.MONSTER_POWER_UP, this, "EatMonsterSuccess", "EatMonsterError", param, false, false);
		eatWait				= false;
		eatReq				= true;
		connectSuccess		= false;
	}
	
	private void EatMonsterSuccess()
	{
		//gold control anime
		GoldAnimeControl.instance.goldAnimeCB = delegate() {
			// Runs inside the gold animation callback, so the animation screen is requested only
			// after that animation reports back.
			eatWait = true;
			connectSuccess = true;
			// Refreshes monster data before reading the target's ids for the animation screen.
			MonsterManager.UpdateMonsterData();
			
			GUIScreenEnhanceSSAnimation.mainMonsterID = MonsterManager.monsterDataComposition.monsterId;
			GUIScreenEnhanceSSAnimation.mainMonsterUniqueID = MonsterManager.monsterDataComposition.uniqueID;
			GUIScreenEnhanceSSAnimation.monsterIDs = monid;
			GUIMain.ReqScreen("UIMonsterEnhanceSSAnimation");
			connectSuccess = false;
		};
		
		
	}
	
	private void EatMonsterError()
	{
		// Only ends the wait. The selection and the current screen are left as they are.
		eatWait				= true;
	}
	#endregion
}
