/// <summary>
/// Records one action in a turn: which side acted, the kind of action, the skill ids involved, the
/// actor's HP before and after, the auto skills it triggered, the targets it affected, and effect
/// values for the action and auto skills. The side and the kind are stored as ints, not enums, so
/// comparing them against PLAYER_TYPE or TYPE needs a cast. Nothing ties HpAfter to HpBefore or to
/// the targets' numbers; each is stored as set.
/// </summary>
public class ColosseumLeagueBattleDetailTurnAction : ColosseumLeagueBattleDetailMonsterBase
{
	public enum PLAYER_TYPE
	{
		ATTACK,
		DEFENCE
	}

	/// <summary>
	/// Numbering starts at 1, so the constructor's default Type of 0 matches none of these members.
	/// </summary>
	public enum TYPE
	{
		NORMAL = 1,
		ACTION_SKILL,
		AUTO_SKILL,
		AUTO_SKILL2
	}

	/// <summary>
	/// Holds a PLAYER_TYPE value as an int, where ATTACK is 0 and DEFENCE is 1, so a new action
	/// reads as ATTACK.
	/// </summary>
	private int playerType;

	private int type;

	private int skillId;

	private int autoSkillId;

	private int autoSkillId2;

	private int hpBefore;

	private int hpAfter;

	private ColosseumLeagueBattleDetailTurnActionAutoSkill[] autoSkills;

	private ColosseumLeagueBattleDetailTurnTarget[] targets;

	private int action_skill_effect;

	private int action_skill_effective_time;

	private bool second_effect_flg;

	private int auto_skill_effect;

	private int auto_skill_effect2;

	public int PlayerType
	{
		get
		{
			return playerType;
		}
		set
		{
			playerType = value;
		}
	}

	public int Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
		}
	}

	public int SkillId
	{
		get
		{
			return skillId;
		}
		set
		{
			skillId = value;
		}
	}

	public int AutoSkillId
	{
		get
		{
			return autoSkillId;
		}
		set
		{
			autoSkillId = value;
		}
	}

	public int AutoSkillId2
	{
		get
		{
			return autoSkillId2;
		}
		set
		{
			autoSkillId2 = value;
		}
	}

	public int HpBefore
	{
		get
		{
			return hpBefore;
		}
		set
		{
			hpBefore = value;
		}
	}

	public int HpAfter
	{
		get
		{
			return hpAfter;
		}
		set
		{
			hpAfter = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnActionAutoSkill[] AutoSkills
	{
		get
		{
			return autoSkills;
		}
		set
		{
			autoSkills = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnTarget[] Targets
	{
		get
		{
			return targets;
		}
		set
		{
			targets = value;
		}
	}

	public int ActionSkillEffect
	{
		get
		{
			return action_skill_effect;
		}
		set
		{
			action_skill_effect = value;
		}
	}

	public int ActionSkillEffectiveTime
	{
		get
		{
			return action_skill_effective_time;
		}
		set
		{
			action_skill_effective_time = value;
		}
	}

	public bool secondEffectFlg
	{
		get
		{
			return second_effect_flg;
		}
		set
		{
			second_effect_flg = value;
		}
	}

	public int AutoSkillEffect
	{
		get
		{
			return auto_skill_effect;
		}
		set
		{
			auto_skill_effect = value;
		}
	}

	public int AutoSkillEffect2
	{
		get
		{
			return auto_skill_effect2;
		}
		set
		{
			auto_skill_effect2 = value;
		}
	}

	public ColosseumLeagueBattleDetailTurnAction()
	{
		playerType = 0;
		type = 0;
		skillId = 0;
		hpBefore = 0;
		hpAfter = 0;
		// Both arrays start empty rather than null, so callers can loop over them on a fresh
		// action without a null check.
		autoSkills = new ColosseumLeagueBattleDetailTurnActionAutoSkill[0];
		targets = new ColosseumLeagueBattleDetailTurnTarget[0];
		autoSkillId = 0;
		autoSkillId2 = 0;
		action_skill_effect = 0;
		action_skill_effective_time = 0;
		second_effect_flg = false;
		auto_skill_effect = 0;
		auto_skill_effect2 = 0;
	}

	public void DumpLog(int id)
	{
	}
}
