using UnityEngine;

/// <summary>
/// NGUI で作られた画面 (マルチプレイ画面など)。RsGUIManager.ReqScreen で出し入れされ、
/// 並び順は指定が無ければ画面の層に置く。
/// </summary>
public class UIScreen : UIBase
{
	protected override void Awake()
	{
		if (panelSortOrder == PanelSortOrder.Auto) {
			panelSortOrder = PanelSortOrder.Screen;
		}
		base.Awake();
	}
}
