/// <summary>
/// タッチを受け取るもの。GUIManager.gUIColliders に GUI 名ごとに登録され、GUIManager がタッチを渡す。
/// </summary>
public interface ITouchEvent
{
	/// <summary>
	/// Began を受けてから Ended を受けるまで true。
	/// </summary>
	bool isTouchBegan { get; }
}
