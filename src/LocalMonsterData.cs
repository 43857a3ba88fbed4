/*
 * Holds one owned monster: its master record, level, experience and action skill level. It also
 * applies experience, skill, evolution and fusion changes to that monster. It serializes through
 * LocalBaseData's push and pop helpers as five values in a fixed order, and fills userMonsterData
 * objects for sending. Each path that sets m_nMasterId also reloads m_oMaster from
 * masterDataManager.
 */
using UnityEngine;

/// <summary>
/// ローカルモンスターデータ.
/// </summary>
public class LocalMonsterData : LocalBaseData
{
	/// <summary>
	/// マスター.
	/// </summary>
	public monsterMasterData m_oMaster;
	
	/// <summary>
	/// MasterのID.
	/// </summary>
	public int m_nMasterId;
	
	/// <summary>
	/// レベル.
	/// </summary>
	public int m_nLevel;
	
	/// <summary>
	/// 経験値.
	/// </summary>
	public int m_nExp;
	
	/// <summary>
	/// スキルレベル.
	/// </summary>
	public int m_nActionSkillLevel;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="id">ID.</param>
	/// <param name="lv">レベル.</param>
	/// <param name="skillLv">スキルレベル.</param>
	public LocalMonsterData(int id, int lv, int skillLv)
	{
		m_oMaster = masterDataManager.Instance.getMonsterMasterData(id);
		
		m_nMasterId = id;
		// The requested level is clamped by the master's limits, and experience is then derived
		// from that clamped level.
		m_nLevel = CalcMonster.LimitLevel(m_oMaster, lv);
		m_nExp = CalcMonster.CalcExp(m_oMaster, m_nLevel);
		m_nActionSkillLevel = CalcMonster.LimitActionSkillLevel(m_oMaster.ActionSkillId, skillLv);
	}

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="strData">データ文字列.</param>
	public LocalMonsterData(string strData)
	{
		// Falls back to master ID 1 at level 1 when loading reports failure.
		if (!LoadDataString(strData))
		{
			m_nMasterId = 1;
			m_nLevel = 1;
			m_nExp = 0;
			m_nActionSkillLevel = 1;
			m_oMaster = masterDataManager.Instance.getMonsterMasterData(m_nMasterId);
		}
	}

	/// <summary>
	/// レベルアップにより余った経験値を算出.
	/// </summary>
	/// <param name="exp">加算対象の経験値.</param>
	/// <returns>レベルアップにより余った経験値.</returns>
	public int AddExpForLevelUp(int exp)
	{
		// At max level, all experience goes straight in, capped by LimitExp, and nothing is left
		// over.
		if (m_nLevel >= m_oMaster.MaxLevel)
		{
			AddExpDirect(exp);
			return 0;
		}
		// Gains at most one level per call and returns the rest, so callers loop until 0 comes
		// back. For example, at 80 of the 150 needed for the next level, adding 100 fills 70,
		// raises the level and returns 30.
		int nNextLevelExp = CalcMonster.CalcExp(m_oMaster, (m_nLevel + 1));
		int nNextLevelExpDiff = nNextLevelExp - m_nExp;
		// A negative gap would otherwise subtract experience; clamping it to 0 lets the level rise
		// without consuming any.
		if (nNextLevelExpDiff < 0)
		{
			nNextLevelExpDiff = 0;
		}		
		if (exp >= nNextLevelExpDiff)
		{
			AddExpDirect(nNextLevelExpDiff);
			exp -= nNextLevelExpDiff;
			m_nLevel++;
		}
		else
		{
			AddExpDirect(exp);
			exp = 0;
		}
		return exp;
	}

	/// <summary>
	/// スキルレベルアップの確認.
	/// </summary>
	/// <returns>スキルレベルアップの有無.</returns>
	/// <param name="userMonsterId">素材のユーザーモンスターID.</param>
	public bool CheckSkillLevelUp(int userMonsterId)
	{
		// Both the monster being raised (looked up by m_nId) and the material must exist as user
		// monsters, and the raised one must have a skill below its max level.
		userMonsterData exp = masterDataManager.Instance.userMonster.getMonsterData(m_nId);
		if (exp == null)
		{
			return false;
		}
		if (exp.ActionSkillId <= 0)
		{
			return false;
		}
		if (exp.IsActionSkillLevelMax)
		{
			return false;
		}
		userMonsterData data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId);
		if (data == null)
		{
			return false;
		}
		int nSkillLvUpBaseProbability = 0;
		monsterMasterData fusionMonsterMaster = masterDataManager.Instance.getMonsterMasterData(data.MonsterId);
		// The chance is 100 when both share an action skill and 0 otherwise. Random.Range(0, 100)
		// returns 0 to 99, so matching skills always level up and others never do.
		if (exp.ActionSkillId == data.ActionSkillId)
		{
			nSkillLvUpBaseProbability = 100;
		}
		if (Random.Range(0, 100) < nSkillLvUpBaseProbability)
		{
			m_nActionSkillLevel++;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 進化.
	/// </summary>
	public void Evolute()
	{
		ClassChange(m_oMaster.EvolutionAfterID);
	}

	/// <summary>
	/// 合成.
	/// </summary>
	public void Fusion()
	{
		ClassChange(m_oMaster.FusionAfterID);
	}

	/// <summary>
	/// 経験値加算.
	/// </summary>
	/// <param name="exp">加算経験値.</param>
	private int AddExpDirect(int exp)
	{
		m_nExp += exp;
		m_nExp = CalcMonster.LimitExp(m_oMaster, m_nExp);
		return m_nExp;
	}

	/// <summary>
	/// クラスチェンジ.
	/// </summary>
	/// <param name="monsterId">モンスターID.</param>
	private void ClassChange(int monsterId)
	{
		int nOrgActionSkillId = m_oMaster.ActionSkillId;
		monsterMasterData monsterMaster = masterDataManager.Instance.getMonsterMasterData(monsterId);
		m_oMaster = monsterMaster;
		m_nMasterId = monsterId;
		// A class change restarts at level 1 with no experience; the skill level survives, clamped
		// to the new limits, only when the action skill ID is unchanged.
		m_nLevel = 1;
		m_nExp = 0;
		if (nOrgActionSkillId != m_oMaster.ActionSkillId)
		{
			m_nActionSkillLevel = 1;
		}
		else
		{
			m_nActionSkillLevel = CalcMonster.LimitActionSkillLevel(m_oMaster.ActionSkillId, m_nActionSkillLevel);
		}
	}
	
	/// <summary>
	/// ログ出力.
	/// </summary>
	public void DumpLog()
	{
	}

	/// <summary>
	/// 送信用ユーザモンスターデータの作成.
	/// </summary>
	/// <returns>送信用ユーザモンスターデータ.</returns>
	public userMonsterData CreateUserMonsterData()
	{
		userMonsterData data = new userMonsterData();
		UpdateUserMonsterData(data);
		return data;
	}
	
	/// <summary>
	/// 送信用ユーザモンスターデータの更新.
	/// </summary>
	public void UpdateUserMonsterData(userMonsterData data)
	{
		data.UserMonsterId = m_nId;
		// The sent monster ID comes from the master record rather than from m_nMasterId.
		data.MonsterId = m_oMaster.MonsterId;
		data.Level = m_nLevel;
		data.Exp = m_nExp;
		data.ActionSkillLevel = m_nActionSkillLevel;
	}

	/// <summary>
	/// データ読み込み.
	/// </summary>
	/// <returns>処理に成功したかどうか.</returns>
	/// <param name="strData">データ文字列.</param>
	public override bool LoadDataString(string strData)
	{
		SetStringData(strData);
		// Values are read in the same order GetDataString writes them; changing one side without
		// the other shifts every following field.
		m_nId = PopInt();
		m_nMasterId = PopInt();
		m_nLevel = PopInt();
		m_nExp = PopInt();
		m_nActionSkillLevel = PopInt();
		m_oMaster = masterDataManager.Instance.getMonsterMasterData(m_nMasterId);
		// Clears the split buffer and cursor once parsing is done.
		ResetWork();
		return true;
	}

	/// <summary>
	/// データ出力.
	/// </summary>
	/// <returns>データ文字列.</returns>
	public override string GetDataString()
	{
		// Resetting first drops any earlier output, so the string holds only these five values,
		// each followed by the separator.
		ResetWork();
		PushData(m_nId);
		PushData(m_nMasterId);
		PushData(m_nLevel);
		PushData(m_nExp);
		PushData(m_nActionSkillLevel);
		return m_oStrData;
	}
}
