using JsonFx.Json;

using UnityEngine;

/// <summary>
/// モンスター進化ログ.
/// </summary>
public class LocalMonsterEvolutionLog
{
	/// <summary>
	/// 進化前ログ.
	/// </summary>
	public LocalMonsterEvolutionLogItem m_oLogBefore;

	/// <summary>
	/// 進化後ログ.
	/// </summary>
	public LocalMonsterEvolutionLogItem m_oLogAfter;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public LocalMonsterEvolutionLog()
	{
		m_oLogBefore = new LocalMonsterEvolutionLogItem();
		m_oLogAfter = new LocalMonsterEvolutionLogItem();
	}

	/// <summary>
	/// リセット.
	/// </summary>
	public void Reset()
	{
		m_oLogBefore.Reset();
		m_oLogAfter.Reset();
	}

	/// <summary>
	/// 開始.
	/// </summary>
	public void SetStart(userMonsterData data)
	{
		// The before snapshot is only taken here, so SetStart has to come before SetEnd for each
		// evolution.
		m_oLogBefore.Set(data);
	}

	/// <summary>
	/// 終了.
	/// </summary>
	public void SetEnd(userMonsterData data)
	{
		m_oLogAfter.Set(data);
	}

	/// <summary>
	/// ログ出力.
	/// </summary>
	public void DumpLog()
	{
	}
}
