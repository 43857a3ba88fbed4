using UnityEngine;

/// <summary>
/// GUI の土台 (GUIManager) から部品が受け取るもの: GUI を映すカメラ。
/// </summary>
public interface GUIBaseNotification
{
	Camera camera { get; }
}
