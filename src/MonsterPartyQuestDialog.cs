/*
 * Builds a party info panel. On Show or a tab change it discards the rows it cloned before, clones
 * one hidden template plate per member of the party chosen by the static partyNum, then one for
 * the static friendMonsters entry, and stacks them downward. While placing rows it sums attack and
 * MP per colour attribute and writes those sums to the colour plates found in Awake. Awake must
 * run first, since it hides the templates and finds the labels that later calls fill. buttonNum,
 * set by ActionTab, picks which kind of template is cloned.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// モンスターパーティ情報ダイアログ
/// </summary>
public class MonsterPartyQuestDialog : CommonDialog
{
	/// <summary>
	/// Static so it can be set before the dialog opens, and cleared in OnDestroy. It is shown after
	/// the party members when it has a prefab.
	/// </summary>
	public static MonsterData friendMonsters; // 表示したいフレンドモンスター
	/// <summary>
	/// Index into MonsterManager.GetMonsterParty(). An out-of-range value shows no party members,
	/// only the friend if one is set.
	/// </summary>
	public static int partyNum;

	//属性タイプ
	private GameStringsFont REDAP_NUM;
	private GameStringsFont REDMP_NUM;
	private GameStringsFont GREENAP_NUM;
	private GameStringsFont GREENMP_NUM;
	private GameStringsFont BLUEAP_NUM;
	private GameStringsFont BLUEMP_NUM;
	private GameStringsFont YELLOWAP_NUM;
	private GameStringsFont YELLOWMP_NUM;
	private GameStringsFont PURPLEAP_NUM;
	private GameStringsFont PURPLEMP_NUM;

	private GameObject monsterStatus;
	private GameObject monsterActionSkill;
	private GameObject monsterAutoSkill;

	private GameObject fmonsterStatus;
	private GameObject fmonsterActionSkill;
	private GameObject fmonsterAutoSkill;

	/// <summary>
	/// Clones made by the last rebuild. They are destroyed at the start of the next rebuild so rows
	/// never pile up.
	/// </summary>
	private List<GameObject> partyMember = new List<GameObject>();

	private GUICollider[] buttonC = new GUICollider[3];
	private GameObject[] buttonOn = new GameObject[3];
	private GameObject[] buttonOff = new GameObject[3];
	private bool[] buttonF = new bool[3];

	/// <summary>
	/// 0 is status, 1 is action skill, 2 is auto skill. It selects the template that SetListParts
	/// clones.
	/// </summary>
	private int buttonNum;

	public GameObject goSelectTab;

	private int totalcost;
	private int totalhp;
	private int totalrc;
	private int totalmp;
	private int redap;
	private int redmp;
	private int greenap;
	private int greenmp;
	private int blueap;
	private int bluemp;
	private int yellowap;
	private int yellowmp;
	private int purpleap;
	private int purplemp;
	private int totalAttack;

	private static Dictionary<string, int> abn;

	//dialogの終了時
	private void OnDestroy()
	{
		base.OnDestroy();
		// Resets the static friend so a later dialog does not inherit it.
		friendMonsters = null;
	}

	/// <summary>
	/// Depth-first, pre-order search under tr for a descendant named st. It returns that object's
	/// GameStringsFont as soon as a name matches, even if the component is absent, so a match
	/// without a label ends the search with null.
	/// </summary>
	private GameStringsFont SearchSF(Transform tr, string st)
	{
		foreach (Transform c in tr)
		{
			if (c.name == st)
			{
				return c.GetComponent<GameStringsFont>();
			}
			var found = SearchSF(c, st);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	private void ActionTab(GameObject go)
	{
		goSelectTab = go;
		// Any name other than status or actionskill falls through to the auto skill view.
		switch (go.name)
		{
		case "status": buttonNum = 0; break;
		case "actionskill": buttonNum = 1; break;
		case "autoskill":
		default: buttonNum = 2; break;
		}
		// Rebuilds every row with the newly selected template kind.
		UpdateMonsterPartyParam();
	}

	private void UpdateMonsterPartyParam()
	{
		// Totals are zeroed here because SetListParts only adds to them.
		totalcost = 0;
		totalhp = 0;
		totalrc = 0;
		totalmp = 0;
		redap = 0;
		redmp = 0;
		greenap = 0;
		greenmp = 0;
		blueap = 0;
		bluemp = 0;
		yellowap = 0;
		yellowmp = 0;
		purpleap = 0;
		purplemp = 0;
		totalAttack = 0;

		foreach (var item in partyMember)
		{
			if (null != item)
			{
				Destroy(item);
			}
		}
		partyMember.Clear();

		List<MonsterParty> party = MonsterManager.GetMonsterParty();
		int index = 0;
		int ptyidx = 0;
		// The bounds and null checks let an invalid partyNum or a party without monster data skip
		// straight to the friend.
		if (partyNum >= 0 && partyNum < party.Count && party[partyNum].monsterData != null)
		{
			foreach (MonsterData monster in party[partyNum].monsterData)
			{
				// Null slots and monsters without a prefab are skipped without using up a row
				// index, so placed rows stay contiguous. For example, slots A, null, C, D get
				// indices 0, 1, 2, and the friend gets 3.
				if (monster == null)
				{
					continue;
				}

				if (null == monster.MonsterPrefab)
				{
					continue;
				}

				SetListParts(monster, ptyidx, false);
				ptyidx++;
			}
		}

		//フレンドはその後に
		if (friendMonsters != null && null != friendMonsters.MonsterPrefab)
		{
			// The friend row takes the index after the last placed member, so it sits at the
			// bottom.
			SetListParts(friendMonsters, ptyidx, true);
			ptyidx++;
		}

		// Each label is optional. A colour plate or label missing from the hierarchy just leaves
		// that value unwritten.
		if (REDAP_NUM != null)
		{
			REDAP_NUM.text = redap.ToString();
		}
		if (REDMP_NUM != null)
		{
			REDMP_NUM.text = redmp.ToString();
		}
		if (GREENAP_NUM != null)
		{
			GREENAP_NUM.text = greenap.ToString();
		}
		if (GREENMP_NUM != null)
		{
			GREENMP_NUM.text = greenmp.ToString();
		}
		if (BLUEAP_NUM != null)
		{
			BLUEAP_NUM.text = blueap.ToString();
		}
		if (BLUEMP_NUM != null)
		{
			BLUEMP_NUM.text = bluemp.ToString();
		}
		if (YELLOWAP_NUM != null)
		{
			YELLOWAP_NUM.text = yellowap.ToString();
		}
		if (YELLOWMP_NUM != null)
		{
			YELLOWMP_NUM.text = yellowmp.ToString();
		}
		if (PURPLEAP_NUM != null)
		{
			PURPLEAP_NUM.text = purpleap.ToString();
		}
		if (PURPLEMP_NUM != null)
		{
			PURPLEMP_NUM.text = purplemp.ToString();
		}
	}

	/// <summary>
	/// パーツを置く
	/// </summary>
	/// <param name="monster">Monster.</param>
	private void SetListParts(MonsterData monster, int ptyidx, bool friend)
	{
		// Clones the template for the current tab, using the friend variant when friend is true,
		// builds it from monster, parents it to the dialog and positions it, then adds the
		// monster's stats to the running totals. Row y is the status template's local y minus
		// ptyidx * 96, so index 2 sits 192 units below it, and z is -5.
		var leaderSkillName = string.Empty;
		var leaderSkillDesc = string.Empty;
		MonsterParameter monsterParam = null;

		if (monster != null)
		{
			GameObject setObj = null;
			if (buttonNum == 0)
			{
				if (null != monsterStatus)
				{
					if(friend)
						setObj = Instantiate(fmonsterStatus) as GameObject;
					else
						setObj = Instantiate(monsterStatus) as GameObject;
				}
			}
			else if (buttonNum == 1)
			{
				if (null != monsterActionSkill)
				{
					if(friend)
						setObj = Instantiate(fmonsterActionSkill) as GameObject;
					else
						setObj = Instantiate(monsterActionSkill) as GameObject;
				}
			}
			else if (buttonNum == 2)
			{
				if (null != monsterAutoSkill)
				{
					if(friend)
						setObj = Instantiate(fmonsterAutoSkill) as GameObject;
					else
						setObj = Instantiate(monsterAutoSkill) as GameObject;
				}
			}
			setObj.SetActive(true);
			partyMember.Add(setObj);
			if (null != setObj)
			{
				// Parameters are looked up by monster id. A null result leaves the row built but
				// adds nothing to the totals.
				monsterParam = MonsterManager.GetMonsterParamByMID(monster.monsterId);
				var ts = setObj.GetComponent<GUIListPartsMonsterPartyInfo>();
				ts.ResetInitChild(setObj.transform);
				ts.Build(monster);
				setObj.transform.parent = this.transform;
				setObj.transform.localScale = Vector3.one;
				setObj.transform.localPosition = new Vector3(0, monsterStatus.transform.localPosition.y - ptyidx * 96f, -5f);
			}
		}
		if (monsterParam != null)
		{
			totalcost += monsterParam.cost;
			totalhp += MonsterManager.GetHPBy(monster.monsterId, monster.level);
			totalrc += MonsterManager.GetRecoverBy(monster.monsterId, monster.level);
			totalmp += MonsterManager.GetMPBy(monster.monsterId, monster.level);
			// Attack comes from the level-scaled lookup, while MP is read directly from the
			// monster's own mp field.
			int at= monsterParam.attr;
			int ap = MonsterManager.GetAttackBy(monster.monsterId, monster.level);
			int mp = monster.mp;

			// Index 0 is the first placed row, which is treated as the leader.
			if (ptyidx == 0)
			{
				//リーダーならリーダースキル格納
				leaderSkillName = (MonsterManager.GetLeaderSkillName(monster.skillId));
				leaderSkillDesc = (MonsterManager.GetLeaderSkillExplain(monster.skillId));
			}
			ptyidx++;

			//属性チェック
			if (at == (int) monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_RED)
			{
				redap += ap;
				redmp += mp;
			}
			else if (at == (int) monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_YELLOW)
			{
				yellowap += ap;
				yellowmp += mp;
			}
			else if (at == (int) monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_GREEN)
			{
				greenap += ap;
				greenmp += mp;
			}
			else if (at == (int) monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_BLUE)
			{
				blueap += ap;
				bluemp += mp;
			}
			else if (at == (int) monsterMasterData.MONSTER_ATTRIBUTE.ATTRIBUTE_PURPLE)
			{
				purpleap += ap;
				purplemp += mp;
			}
			totalAttack += ap;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		// Only direct children are checked. The templates are hidden so that only the clones made
		// later are visible.
		foreach (Transform item in transform)
		{
			if (item.name == "MonsterStatusPlate")
			{
				monsterStatus = item.gameObject;
				monsterStatus.SetActive(false);
			}
			else if (item.name == "FMonsterStatusPlate")
			{
				fmonsterStatus = item.gameObject;
				fmonsterStatus.SetActive(false);
			}
			else if (item.name == "MonsterActionSkillPlate")
			{
				monsterActionSkill = item.gameObject;
				monsterActionSkill.SetActive(false);
			}
			else if (item.name == "FMonsterActionSkillPlate")
			{
				fmonsterActionSkill = item.gameObject;
				fmonsterActionSkill.SetActive(false);
			}
			else if (item.name == "MonsterAutoSkillPlate")
			{
				monsterAutoSkill = item.gameObject;
				monsterAutoSkill.SetActive(false);
			}
			else if (item.name == "FMonsterAutoSkillPlate")
			{
				fmonsterAutoSkill = item.gameObject;
				fmonsterAutoSkill.SetActive(false);
			}
			else if (item.name == "PlateRed")
			{
				// The attack and magic labels may sit deeper inside each plate, hence the
				// recursive search.
				REDAP_NUM = SearchSF(item, "ATTACK_NUM");
				REDMP_NUM = SearchSF(item, "MAGIC_NUM");
			}
			else if (item.name == "PlateGreen")
			{
				GREENAP_NUM = SearchSF(item, "ATTACK_NUM");
				GREENMP_NUM = SearchSF(item, "MAGIC_NUM");
			}
			else if (item.name == "PlateBlue")
			{
				BLUEAP_NUM = SearchSF(item, "ATTACK_NUM");
				BLUEMP_NUM = SearchSF(item, "MAGIC_NUM");
			}
			else if (item.name == "PlateYellow")
			{
				YELLOWAP_NUM = SearchSF(item, "ATTACK_NUM");
				YELLOWMP_NUM = SearchSF(item, "MAGIC_NUM");
			}
			else if (item.name == "PlatePurple")
			{
				PURPLEAP_NUM = SearchSF(item, "ATTACK_NUM");
				PURPLEMP_NUM = SearchSF(item, "MAGIC_NUM");
			}
		}
	}

	public void Start()
	{

	}

	/// <summary>
	/// 表示
	/// </summary>
	/// <param name="f">F.</param>
	/// <param name="sizeX">Size x.</param>
	/// <param name="sizeY">Size y.</param>
	/// <param name="aT">A t.</param>
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
		// Rebuilds after the base show, so each opening reflects the current static party index
		// and friend.
		UpdateMonsterPartyParam();
	}
}
