/// <summary>
/// クライアント内だけで使う定義.
/// </summary>
public class GlobalDefineLocal
{
	/// <summary>
	/// フレンドリストのソート. The ids 1..10 are the sort dialog's button results (0 is cancel,
	/// 11 reapplies the current key, see FriendCommon.ShowSortDialog); the order values multiply
	/// the comparison.
	/// </summary>
	public class sortData
	{
		public const int ASCENDING			= 1;		// 昇順
		public const int DESCENDING			= -1;		// 降順
		public const int MUL_REVERSE		= -1;		// 順序反転の係数

		public const int SORT_NONE			= 0;		// ソートしない
		public const int MONSTER_LEVEL		= 1;		// レベル
		public const int FIND_LOGIN			= 2;		// 最終プレイ
		public const int MONSTER_ATTR		= 3;		// 属性別
		public const int MONSTER_RACE		= 4;		// 種族別
		public const int MONSTER_ATTACK		= 5;		// 攻撃力
		public const int MONSTER_MAGIC		= 6;		// 魔法力
		public const int MONSTER_HP			= 7;		// HP
		public const int MONSTER_COST		= 8;		// コスト
		public const int MONSTER_RARITY		= 9;		// レアリティ
		public const int MONSTER_SKILL		= 10;		// スキル別
		public const int USE_MEMORY_DATA	= -1;		// 保持データをそのまま使う
		public const int OVERWRITE_REQUEST	= -2;		// 再取得で上書き
	}
}
