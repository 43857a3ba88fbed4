/// <summary>
/// ダンジョンのスコア詳細の並び（サーバーが返す scoreDetail、既定は10個の0）。
/// </summary>
public class DungeonStampData
{
	public enum SCORE_DETAIL
	{
		ALL_ENEMY_DAMAGE = 0,	// 敵に与えたダメージ
		ALL_PLAYER_DAMAGE,		// 受けたダメージ
		MAX_CHAIN,				// 最大連鎖
		TURN_COUNT,				// ターン数
		CONTINUE,				// コンティニュー数
		RR_BOMB,				// 虹玉を虹玉に投げた
		BB_BOMB,				// 爆弾を爆弾に投げた
		RB_BOMB,				// 虹玉を爆弾に投げた
		ALL_KILL,				// 1ターンで全滅させた
		ALL_ALIVE,				// 全員生存
	}
}
