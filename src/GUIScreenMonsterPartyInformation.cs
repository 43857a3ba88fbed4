using UnityEngine;

/// <summary>
/// パーティの情報の画面 ("UIMonsterPartyInformation")。partyNum は見ているパーティの番号 (0 から)。
/// </summary>
public class GUIScreenMonsterPartyInformation : GUIScreenPartyBase
{
	public static int partyNum = 0;
}
