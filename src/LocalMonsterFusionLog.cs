using JsonFx.Json;

using UnityEngine;

/// <summary>
/// モンスター合成ログ.
/// </summary>
public class LocalMonsterFusionLog
{
	/// <summary>
	/// 合成前ログ.
	/// </summary>
	public LocalMonsterFusionLogItem m_oLogBefore;
	
	/// <summary>
	/// 合成後ログ.
	/// </summary>
	public LocalMonsterFusionLogItem m_oLogAfter;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public LocalMonsterFusionLog()
	{
		m_oLogBefore = new LocalMonsterFusionLogItem();
		m_oLogAfter = new LocalMonsterFusionLogItem();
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
		// SetStart records the state before fusion and SetEnd the state after; Reset clears both.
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
