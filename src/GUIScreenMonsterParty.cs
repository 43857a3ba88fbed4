using UnityEngine;

/// <summary>
/// パーティ編成の画面 ("UIMonsterParty")。UpdateParty (戻るボタン、GUIFaceIndicator.UIReturn) で今のパーティの
/// 並びをサーバーに送り、前の画面に戻る。
/// </summary>
public class GUIScreenMonsterParty : GUIScreenPartyBase
{
	public static GUIScreenMonsterParty instance;

	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}

	public void UpdateParty()
	{
		UpdateParty(GUIScreenMonsterPartyInformation.partyNum);
		GUIMain.BackScreen(true);
	}

	/// <summary>
	/// パーティの枠のボタン (prefab の GUICollider、pullDownVal が枠の番号): その枠のモンスターを選び直す一覧を開く。
	/// </summary>
	public void ButtonPartySlot(GUICollider _push)
	{
		OpenMonsterPartyMonsterList(GUIScreenMonsterPartyInformation.partyNum, _push.pullDownVal);
	}
}
