using UnityEngine;

/// <summary>
/// ステージ選択マップに置かれたエクストラステージの目印 ("EXTRA_エリア_番号")。
/// 表示に使う共通部品のパスと、そのステージのダンジョンを持つ。
/// </summary>
public class GUIExtraStageParam : MonoBehaviour
{
	/// <summary>
	/// GUIManager.LoadCommonGUI で読むエクストラステージの部品。
	/// </summary>
	public string _CommonGUIPath = string.Empty;

	/// <summary>
	/// このエクストラステージのダンジョン。
	/// </summary>
	public int _DungeonId = 0;
}
