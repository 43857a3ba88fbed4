/*
 * Fills three party status panels and shows how many parties are still alive. SetPartyStatus loads
 * each slot. Show takes the selected slot's HP from its argument and every other slot's HP from
 * that panel's own iHpNow.
 */
using UnityEngine;

public class ChangePartyWindow : MonoBehaviour {

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    [SerializeField]
    private GameObject BackButton = null;

    [SerializeField]
    private UILabel LabelPartyNum;

    /// <summary>
    /// パーティステータス[3枠]
    /// </summary>
    [SerializeField]
    private PartyStatus[] PartyStatusList = new PartyStatus[3];


    /// ======================================================================
    /// <summary>
    /// セット
    /// </summary>
    /// <param name="index">パーティ番号</param>
    /// <param name="playerData">登録するプレイヤーパーティ情報</param>
    public void SetPartyStatus(int index, GameBattle2.PLAYER_DATA playerData, gb2PlayerUnit[] unitList)
    {
        // index must be a valid slot, 0 to 2 for the default array.
        PartyStatusList[index].SetPlayerDataUI( playerData );
        PartyStatusList[index].Setgb2PlayerUnitUI( unitList );
    }

	/// <summary>
	/// 表示
	/// </summary>
    public void Show(int iSelectIndex, int _iHpNow, bool bIsBackButton)
    {
        // Example: selected slot 1 with _iHpNow 0, and the other panels at 50 and 0 HP. The count
        // is 1, so the label turns red.
        int iLiveCount = 0;
        BackButton.SetActive( bIsBackButton );
        // 3つステータス情報をパット表示に
        for (int i = 0; i < PartyStatusList.Length; ++i)
        {
            if (i == iSelectIndex)
            {
                // 現在のパー統の場合
                PartyStatusList[i].SetStatusUI(true, _iHpNow);
                // 生きているパーティ数
                if (_iHpNow > 0)
                {
                    iLiveCount++;
                }
            }
            else
            {
                // 現在のパー統じゃなあ場合
                PartyStatusList[i].SetStatusUI(false, 0);
                // 生きているパーティ数
                if (PartyStatusList[i].iHpNow > 0)
                {
                    iLiveCount++;
                }
            }
        }
        // 生きているパーティ数表示する
        LabelPartyNum.text = iLiveCount.ToString();
        // 残りパーティが少ない場合、20-102
        if( iLiveCount == 1 )
        {
            // Only a count of exactly 1 changes the colour here.
            LabelPartyNum.color = Color.red;
        }
        

    }
}
