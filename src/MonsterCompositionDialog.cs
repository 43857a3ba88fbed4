/*
 * Shows a confirmation panel for one monster, held in the static compositionMonsters field, which
 * callers set before Show and OnDestroy clears. InitChild caches text and gauge components by
 * child object name. Show puts a fresh instance of the monster's prefab under panelParts,
 * replacing any earlier one. It then fills the stats from MonsterManager using the monster id and
 * level, and fills level, experience and skills from the user's record found by unique id. Last,
 * it picks a prompt from the name of the current GUI.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

/// <summary>
/// モンスター合成用ゲット表示ダイアログ
/// </summary>
public class MonsterCompositionDialog : CommonDialog
{
	/// <summary>
	/// Show only fills the panel when this is non-null, has a uniqueID above zero and has a
	/// MonsterPrefab; otherwise only the base dialog is shown.
	/// </summary>
	public static MonsterData compositionMonsters = null;
	[SerializeField] private GameObject panelParts = null;
	[SerializeField] private ItemsDictionary monsterCompositionItems;

	/// <summary>
	/// Each of these is found by InitChild and may stay null when no child has the matching name;
	/// Show skips the null ones, except MESSAGE_TEXT.
	/// </summary>
	private GameStringsFont	sellPrice = null;
	private GameStringsFont COMPOSITION_TEXT;
	private GameStringsFont N_1ATTACK;
	private GameStringsFont N_2RECOVER;
	private GameStringsFont N_3HP;
	private GameStringsFont N_4MP;
	private GameStringsFont N_5LEVEL;
	private GameStringsFont N_6COST;
	private GameStringsFont LV_NOW_NUM;
	private GameStringsFont LV_MAX_NUM;
	private GameStringsFont EXP_NUM;
	private exSpriteBorderGaugeBar EXP_BAR;
	private GameStringsFont T_ACTIONSKILL;
	private GameStringsFont T_ACTIONSKILLDESC;
	private GameStringsFont T_AUTOSKILL;
	private GameStringsFont T_AUTOSKILLDESC;
	private GameStringsFont T_ACTIONSKILL_LV;
	private GameStringsFont MESSAGE_TEXT;

	protected override void Awake()
	{
		base.Awake();
	}

	private static Dictionary<string, int> abm = null;

	private void OnDestroy()
	{
		base.OnDestroy();
		// Clearing the static reference means a later dialog shows no monster until a caller
		// assigns one again.
		compositionMonsters = null;
	}

	/// <summary>
	/// Matches tran by exact name. Except for SELL_NUM, a field is only taken while it is still
	/// null, so the first child with a given name wins; a later SELL_NUM replaces the earlier one.
	/// </summary>
	protected override void InitChild(Transform tran)
	{
		Debug.Log("** tran.name :" + tran.name);
		base.InitChild(tran);

		if(tran.name == "SELL_NUM")
		{
			sellPrice = tran.GetComponent<GameStringsFont>();
		}
		else if(COMPOSITION_TEXT == null && tran.name == "COMPOSITION_TEXT")
		{
			COMPOSITION_TEXT = tran.GetComponent<GameStringsFont>();
		}
		else if(N_1ATTACK == null && tran.name == "N_1ATTACK")
		{
			N_1ATTACK = tran.GetComponent<GameStringsFont>();
		}
		else if(N_2RECOVER == null && tran.name == "N_2RECOVER")
		{
			N_2RECOVER = tran.GetComponent<GameStringsFont>();
		}
		else if(N_3HP == null && tran.name == "N_3HP")
		{
			N_3HP = tran.GetComponent<GameStringsFont>();
		}
		else if(N_4MP == null && tran.name == "N_4MP")
		{
			N_4MP = tran.GetComponent<GameStringsFont>();
		}
		else if(N_5LEVEL == null && tran.name == "N_5LEVEL")
		{
			N_5LEVEL = tran.GetComponent<GameStringsFont>();
		}
		else if(N_6COST == null && tran.name == "N_6COST")
		{
			N_6COST = tran.GetComponent<GameStringsFont>();
		}
		else if(LV_NOW_NUM == null && tran.name == "LV_NOW_NUM")
		{
			LV_NOW_NUM = tran.GetComponent<GameStringsFont>();
		}
		else if(LV_MAX_NUM == null && tran.name == "LV_MAX_NUM")
		{
			LV_MAX_NUM = tran.GetComponent<GameStringsFont>();
		}
		else if(EXP_NUM == null && tran.name == "EXP_NUM")
		{
			EXP_NUM = tran.GetComponent<GameStringsFont>();
		}
		else if(EXP_BAR == null && tran.name == "EXP_BAR")
		{
			EXP_BAR = tran.GetComponent<exSpriteBorderGaugeBar>();
		}
		else if(T_ACTIONSKILL == null && tran.name == "T_ACTIONSKILL")
		{
			T_ACTIONSKILL = tran.GetComponent<GameStringsFont>();
		}
		else if(T_ACTIONSKILLDESC == null && tran.name == "T_ACTIONSKILLDESC")
		{
			T_ACTIONSKILLDESC = tran.GetComponent<GameStringsFont>();
		}
		else if(T_AUTOSKILL == null && tran.name == "T_AUTOSKILL")
		{
			T_AUTOSKILL = tran.GetComponent<GameStringsFont>();
		}
		else if(T_AUTOSKILLDESC == null && tran.name == "T_AUTOSKILLDESC")
		{
			T_AUTOSKILLDESC = tran.GetComponent<GameStringsFont>();
		}
		else if(T_ACTIONSKILL_LV == null && tran.name == "T_ACTIONSKILL_LV")
		{
			T_ACTIONSKILL_LV = tran.GetComponent<GameStringsFont>();
		}
		else if(MESSAGE_TEXT == null && tran.name == "MESSAGE_TEXT")
		{
			MESSAGE_TEXT = tran.GetComponent<GameStringsFont>();
		}
	}

	public override void ClosePanel(bool animation = true)
	{
		base.ClosePanel(true);
	}

	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);


		if(compositionMonsters != null && compositionMonsters.uniqueID > 0 && compositionMonsters.MonsterPrefab != null)
		{
			// Clears the old contents so only one monster sits in panelParts when Show runs again;
			// detaching first takes the child out of the hierarchy at once, since Destroy only
			// takes effect later in the frame.
			foreach(Transform item in panelParts.transform)
			{
				if(item != null)
				{
					item.parent = null;
					GameObject.Destroy(item.gameObject);
				}
			}

			GameObject go = Instantiate(compositionMonsters.MonsterPrefab) as GameObject;
			GUIListPartMonster guiL = go.GetComponent<GUIListPartMonster>();
			// If the prefab has a list part, its monster data is cleared and it displays only the
			// plus value copied from compositionMonsters.
			if(guiL != null)
			{
				guiL.ClearMonsterData();
				guiL.plus = compositionMonsters.plus;
				guiL.showPLUS = true;
				guiL.plusPos(new Vector2(30,38));
			}

			go.transform.parent = panelParts.transform;
			go.transform.localPosition = new Vector3(0f, 0f, -5f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);

			// Both the physics collider and the GUICollider are turned off, so the copy shown here
			// receives no presses.
			go.collider.enabled = false;
			GUICollider guiC = go.GetComponent<GUICollider>();
			guiC.enabled = false;

			go.SetActive(true);


			// The upper stats come from master data by monster id and md.level, while the level
			// numbers, experience and skills below come from the user's record for md.uniqueID.
			MonsterData md = compositionMonsters;
			MonsterParameter mp = MonsterManager.GetMonsterParamByMID(md.monsterId);
			userMonsterData umd = MonsterManager.GetUserMonsterDataByUnique(md.uniqueID);

			if(COMPOSITION_TEXT != null) { COMPOSITION_TEXT.text = MonsterManager.GetMonsterParamByMID(md.monsterId).name; }
			if(N_1ATTACK != null) { N_1ATTACK.text = MonsterManager.GetAttackBy(md.monsterId, md.level).ToString(); }
			if(N_2RECOVER != null) { N_2RECOVER.text = MonsterManager.GetRecoverBy(md.monsterId, md.level).ToString(); }
			if(N_3HP != null) { N_3HP.text = MonsterManager.GetHPBy(md.monsterId, md.level).ToString(); }
			if(N_4MP != null) { N_4MP.text = MonsterManager.GetMPBy(md.monsterId, md.level).ToString(); }
			if(N_5LEVEL != null) { N_5LEVEL.text = md.level + "/40"; }
			if(N_6COST != null) { N_6COST.text = string.Empty + mp.cost; }

			if(LV_NOW_NUM != null) { LV_NOW_NUM.text = umd.Level.ToString(); LV_NOW_NUM.text = md.level.ToString(); }
			if(LV_MAX_NUM != null) { LV_MAX_NUM.text = umd.LevelMax.ToString(); }
			if(EXP_NUM != null) { EXP_NUM.text = umd.ExpForNextLevel.ToString(); }
			if(EXP_BAR != null)
			{
				// Fill ratio is experience into the level over the experience the level needs. For
				// example, 50 over 200 gives about 0.25 as the x scale. The tiny addend keeps a
				// zero base from dividing by zero, and the result is clamped to 0 through 1.015.
				float n = umd.ExpFromLevel;
				float d = umd.ExpBaseForNextLevel;
				float fillAmount = n / (d + 0.00001f);
				float MAX = 1.015f;
				float clampAmount = Mathf.Clamp (fillAmount, 0f, MAX);
				EXP_BAR.scale = new Vector2 (clampAmount, 0.8f);
			}

			if(T_ACTIONSKILL != null) { T_ACTIONSKILL.text = MonsterManager.GetActionSkillName(umd.ActionSkillId); }
			if(T_ACTIONSKILLDESC != null) { T_ACTIONSKILLDESC.text = MonsterManager.GetActionSkillExplain(umd.ActionSkillId, false); }
			if(T_AUTOSKILL != null) { T_AUTOSKILL.text = MonsterManager.GetAutoSkillName(umd.AutoSkillId); }
			if(T_AUTOSKILLDESC != null) { T_AUTOSKILLDESC.text = MonsterManager.GetAutoSkillExplain(umd.AutoSkillId, false); }
			// The skill level label is shown only when master data has an entry for the action
			// skill id; otherwise it is hidden.
			if(T_ACTIONSKILL_LV != null)
			{
				actionSkillMasterData actionSkillMaster = null;
				actionSkillMaster = masterDataManager.Instance.getActionSkillMasterData(umd.ActionSkillId);
				if (actionSkillMaster != null) {
					T_ACTIONSKILL_LV.gameObject.SetActive(true);
					T_ACTIONSKILL_LV.text = "Lv." + umd.ActionSkillLevel;
				} else {
					T_ACTIONSKILL_LV.gameObject.SetActive(false);
				}
			}

			// The prompt depends on which GUI is current; any other name leaves MESSAGE_TEXT
			// unchanged.
			switch(GUIManager.GetCurrentGUI().name)
			{
			case "UIMonsterEvolution":
				MESSAGE_TEXT.text = "このモンスターを進化させますか？";
				break;
			case "UIMonsterCompotision":
				MESSAGE_TEXT.text = "このモンスターを強化しますか？";
				break;
			case "UIProfileMonster":
				MESSAGE_TEXT.text = "このモンスターを\nリーダーとして設定しますか？";
				break;
			}
		}

    }
}
