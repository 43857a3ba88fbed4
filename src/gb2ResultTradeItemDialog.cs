/*
 * Shows a dialog listing obtained items. SetGetItem clones the item template once per id under
 * m_GetItemBasePoint, hides the template and has the UIGrid lay out the clones. OpenDialog and
 * pushBtnOk fade the dialog in and out through GameBattle2, and pushBtnOk also runs m_EndCallback
 * if one is set.
 */
using UnityEngine;

public class gb2ResultTradeItemDialog : MonoBehaviour
{
	// ゲームコントローラー
	[SerializeField] public GameBattle2 ScriptGameBattle2;
	
	// 獲得アイテム
    [SerializeField] private GameObject  m_GetItemBasePoint;	// 生成ポイント
	[SerializeField] private GameObject  m_GetItemParts;		// 獲得アイテムパーツのプレハブ
	
	// 交換アイテム
    [SerializeField] private GameObject  m_TradeItemBasePoint;	// 生成ポイント
	[SerializeField] private GameObject  m_TradeItemParts;		// 交換アイテムパーツのプレハブ

	[SerializeField] private Vector3 m_GetItemPartsOffset = new Vector3(100f, 100f, 0f);
	[SerializeField] private Vector3 m_TradeItemPartsOffset = new Vector3(100f, 100f, 0f);
	
	// アイテムが選択された際のコールバック
	private System.Action m_EndCallback;
	
	/// <summary>
	/// 獲得アイテムIDテーブルをセット
	/// </summary>
	public void SetGetItem(int[] GetItemIdArray)
	{
		for(int Index = 0; Index < GetItemIdArray.Length; Index++)
		{
			GameObject Obj = Instantiate(m_GetItemParts) as GameObject;
			// Clones are named from the template plus a three-digit index, so index 2 gives the
			// suffix _002.
			Obj.name = m_GetItemParts.name + "_" + string.Format("{0:D3}" , Index);
			Obj.transform.parent = m_GetItemBasePoint.transform;
			Obj.transform.localScale = Vector3.one;
			
			// The icon path pads the id to four digits, so id 45 loads
			// Images/MonsterIcons/MonsterIcon_0045.
			string SpriteName = string.Format("MonsterIcons/MonsterIcon_{0:D4}", GetItemIdArray[Index]);
			
			UITexture GetItemSprite  = Obj.transform.FindChild ("Icon").GetComponent<UITexture>();
			GetItemSprite.mainTexture  = AssetManager.LoadTexture("Images/" + SpriteName);
			
			Obj.SetActive(true);
		}
		
		// The template is hidden after cloning; with an empty array, the method only hides it and
		// repositions the grid.
		m_GetItemParts.SetActive(false);
		m_GetItemBasePoint.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// 表示
	/// </summary>
	public void OpenDialog()
	{
		ScriptGameBattle2.windowFadeinAnim(this.gameObject, string .Empty );
	}
	
	/// <summary>
	/// OKボタン
	/// </summary>
	private void pushBtnOk()
	{
		GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK);

		ScriptGameBattle2.windowFadeOutAnim(this.gameObject, GameBattle2._SEQ_PUZZLE._SEQ_PUZZLE_NONE);
		
		if(m_EndCallback != null)
		{
			m_EndCallback();
		}
	}
}
