/// <summary>
/// スキル演出の終了判定（GameBattle2 と BattleColosseumMain が演出の終わりを待つ）。
/// </summary>
public class BattleSkillFXManager
{
	private static BattleSkillFXManager instance = null;

	/// <summary>
	/// Creates the single shared instance on the first call and returns that same object on every
	/// later call.
	/// </summary>
	public static BattleSkillFXManager GetInstance()
	{
		if (instance == null)
		{
			instance = new BattleSkillFXManager();
		}
		return instance;
	}

	/// <summary>
	/// 演出が終わったか。演出がない・消えた・非表示なら終わっている
	/// </summary>
	public bool IsFXEnd(BattleSkillFXItem _item)
	{
		// An item that is inactive itself or sits under an inactive parent counts as finished, so
		// a wait on a hidden effect ends at once.
		if (_item == null || !_item.gameObject.activeInHierarchy)
		{
			return true;
		}
		return _item.IsEnd();
	}
}
