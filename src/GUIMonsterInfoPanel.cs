using UnityEngine;

/// <summary>
/// モンスター情報のダイアログの一頁。index はその頁の番号。
/// </summary>
public class GUIMonsterInfoPanel : MonoBehaviour
{
	public int index = 0;
}
