using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// パーティの枠に入れるモンスターを選ぶ画面の基本クラス。表示する時に SetCommonUI で一覧を作り、
/// 選ばれているモンスター (monsters) のアイコンと合計値を出す。
/// </summary>
public class GUIScreenMonsterSelectView : GUIScreenMultiView
{
	/// <summary>
	/// 入れ替える枠の位置 (パーティの何番目か)。
	/// </summary>
	public static int partyLocation = 0;

	/// <summary>
	/// 選ばれているモンスター。
	/// </summary>
	protected List<MonsterData> monsters = new List<MonsterData>();

	/// <summary>
	/// 合計値 (HP・攻撃・コスト) の欄を出すか。
	/// </summary>
	public bool TotalParamEnable = false;

	private List<GameObject> icons = new List<GameObject>();
	private bool commonUIReady = false;


	public override void ShowGUI()
	{
		base.ShowGUI();
		// 一覧などの部品は最初に表示する時に一度だけ作る。
		if (!commonUIReady) {
			commonUIReady = true;
			SetCommonUI();
		}
		ShowIcons();
		UpdateParams();
	}


	/// <summary>
	/// 一覧などの部品を作る: モンスターを選ぶ共通の一覧 (ほかの選ぶ画面、GUIScreenSkillLearn と同じ部品) を
	/// multilistViewObject の最初に置く。
	/// </summary>
	protected virtual void SetCommonUI()
	{
		GameObject panel = GUIManager.LoadCommonGUI("Menu/MonsterSelectListPanel", gameObject);
		if (panel == null) {
			return;
		}
		panel.GetComponent<GUISelectPanelParts>().SetParentListView(gameObject);
		if (multilistViewObject.Count <= 0) multilistViewObject.Add(panel);
		else multilistViewObject[0] = panel;
	}

	/// <summary>
	/// 選ばれているモンスターのアイコンを "PartyIcons" の下に横に並べる。
	/// </summary>
	protected void ShowIcons()
	{
		MonsterSelectViewUtil.ShowIcons(transform, monsters, icons);
	}

	/// <summary>
	/// 選ばれているモンスターの HP・攻撃・コストの合計を "TOTAL_HP" / "TOTAL_ATTACK" / "TOTAL_COST" に書く。
	/// </summary>
	protected void UpdateParams()
	{
		if (TotalParamEnable) {
			MonsterSelectViewUtil.UpdateParams(transform, monsters);
		}
	}
}
