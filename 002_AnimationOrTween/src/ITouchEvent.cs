using UnityEngine;

/// <summary>
/// タッチを受け取るもの。GUIManager.gUIColliders に GUI 名ごとに登録され、GUIManager がタッチを渡す。
/// </summary>
public interface ITouchEvent
{
	/// <summary>
	/// Began を受けてから Ended を受けるまで true。
	/// </summary>
	bool isTouchBegan { get; }

	void OnTouchBegan(Touch touch, Vector2 pos);

	void OnTouchMoved(Touch touch, Vector2 pos);

	void OnTouchEnded(Touch touch, Vector2 pos, bool flag);
}
