/// <summary>
/// 全体で使う定数。
/// </summary>
public class GlobalDefine
{
	/// <summary>
	/// 画面の基本の横幅（画面切り替えのスライド量にも使う）
	/// </summary>
	public const int SCREEN_WIDTH = 640;

	/// <summary>
	/// コロシアムの定数
	/// </summary>
	public enum colosseumData
	{
		CONST_SHAKE_MAX = 6,	// シェイク対戦で一度に表示する相手の最大数（多い時はこの数だけ無作為に選ぶ）
	}
}
