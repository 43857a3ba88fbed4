using UnityEngine;

/// <summary>
/// データの入れ物 (GUIDataHolder) を持つ一覧の行。一覧は GetDataHolder で入れ物のオブジェクトを
/// 受け取ってデータの位置を書き込み、ItemUpdate で表示を更新させる。
/// </summary>
public class GUIListPartBH : GUIListPart
{
	/// <summary>
	/// GUIDataHolder の付いたオブジェクト。既定では自分。
	/// </summary>
	public virtual GameObject GetDataHolder ()
	{
		return gameObject;
	}

	/// <summary>
	/// 入れ物のデータの位置が変わった時に呼ばれる。
	/// </summary>
	public virtual void ItemUpdate ()
	{
	}

}
