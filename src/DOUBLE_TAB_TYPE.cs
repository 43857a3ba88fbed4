/// <summary>
/// 二つのタブ (GUIDoubleTab) のどちらか。GUIDoubleTab.SelectTab に番号として渡す。
/// </summary>
public enum DOUBLE_TAB_TYPE
{
	LEFT = 0,
	RIGHT = 1,
}
