using UnityEngine;

/// <summary>
/// パーティ編成の画面 ("UIMonsterParty")。UpdateParty で今のパーティの並びをサーバーに送る。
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
	}
}
