/// <summary>
/// StoneBreak の演出状態: INIT から光の玉の移動（LIGHTBALL_MOVE）、石の落下（DROP_DOWN）へ進む。
/// </summary>
public enum BREAK_EFFECT_STATE
{
	INIT = 0,			// 初期化
	LIGHTBALL_MOVE,		// 光の玉が移動
	DROP_DOWN,			// 石が落ちる
}
