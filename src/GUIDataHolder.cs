using UnityEngine;

/// <summary>
/// 一覧の行が表示するデータの位置。行の子に置かれ、一覧が行を割り当てる時に書き込む。
/// </summary>
public class GUIDataHolder : MonoBehaviour
{
	/// <summary>
	/// この行が表示するデータの番号。
	/// </summary>
	public int DataListIndex = 0;

	/// <summary>
	/// 一覧のデータの数。
	/// </summary>
	public int DataListCount = 0;
}
