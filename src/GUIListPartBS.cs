using UnityEngine;

/// <summary>
/// GUISelectPanelBSUD / GUISelectPanelBSPartsLR の部品 (一覧の一行、またはページ)。
/// タッチの受け方と親パネルへの受け渡しは GUIListPart と同じ。
/// </summary>
public class GUIListPartBS : GUIListPart
{
}
