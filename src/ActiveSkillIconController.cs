/*
 * Holds one action skill master record, set through Unity serialization, and exposes it read-only
 * through ActionSkillData.
 */
using UnityEngine;

/// <summary>
/// ユニットのアクティブ（アクション）スキルのアイコン。アイコンが表すスキルのデータを持つ。
/// </summary>
public class ActiveSkillIconController : MonoBehaviour
{
	[SerializeField] private actionSkillMasterData actionSkillData;

	public actionSkillMasterData ActionSkillData
	{
		get { return actionSkillData; }
	}
}
