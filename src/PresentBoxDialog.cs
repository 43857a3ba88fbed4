/*
 * Shows one present from a PresentListItem: its message, asset name and count, plus a monster icon
 * when the present is a monster. InitChild captures the icon holder and the labels by child name.
 * SetPresentData builds the icon under that holder, and HideGUI destroys the holder's children so
 * the next present starts with an empty holder.
 */
using UnityEngine;

public class PresentBoxDialog : GUICommonSelectPartsDialog {
	private GameObject presentIcon;
	private GameStringsFont DIAG_PRESENT_MESSAGE;
	private GameStringsFont DIAG_PRESENT_NAME;
	private GameStringsFont DIAG_PRESENT_NUM;

	/// <summary>
	/// T_INFODESC is matched but captures nothing, so only the base handling applies to it.
	/// </summary>
	protected override void InitChild (Transform tran)
	{
		base.InitChild (tran);
		if (tran.name == "T_INFODESC") {
		} else if (tran.name == "icon") {
			presentIcon = tran.gameObject;
		} else if (tran.name == "DIAG_PRESENT_MESSAGE") {
			this.DIAG_PRESENT_MESSAGE = tran.GetComponent<GameStringsFont> ();
		} else if (tran.name == "DIAG_PRESENT_NAME") {
			this.DIAG_PRESENT_NAME = tran.GetComponent<GameStringsFont> ();
		} else if (tran.name == "DIAG_PRESENT_NUM") {
			this.DIAG_PRESENT_NUM = tran.GetComponent<GameStringsFont> ();
		}
	}
	/// <summary>
	/// Unity's Destroy takes effect later in the frame, so childCount stays the same while the loop
	/// runs.
	/// </summary>
	public override void HideGUI ()
	{
		base.HideGUI ();
		if (presentIcon != null) {
			for(int i=0;i<presentIcon.transform.childCount;i++){
				GameObject go = presentIcon.transform.GetChild(i).gameObject;
				GameObject.Destroy(go);
			}
		}
	}
	/// <summary>
	/// Only MONSTER presents add an icon; every other category just fills the labels. Nothing is
	/// set at all when the icon holder was not found, and the three labels must have been captured.
	/// </summary>
	public void SetPresentData(PresentListItem item) {
		Debug.Log("presentIcon : "+presentIcon);
		if (null != presentIcon)
		{
			switch((AssetData.CATEGORY)item.AssetCategory)
			{
			case AssetData.CATEGORY.NONE:
				break;
			case AssetData.CATEGORY.MONSTER:
				MonsterData monster = new MonsterData();
				monster.monsterId = item.AssetValue;
				// The icon is created under the holder's parent and placed at the holder's local
				// position. It is then moved into the holder with its scale reset to 1, which is
				// where HideGUI finds and destroys it.
				monster = MonsterManager.CreateMonsterIcon(monster, presentIcon.transform.parent, true);
				monster.MonsterPrefab.transform.localPosition = presentIcon.transform.localPosition;
				monster.MonsterPrefab.transform.transform.parent = presentIcon.transform;
				monster.MonsterPrefab.transform.transform.localScale = new Vector3(1,1,1);
				presentIcon.SetActive(true);	
				break;
			case AssetData.CATEGORY.STAR_PIECE:
				break;
			case AssetData.CATEGORY.FRIEND_POINT:
				break;
			case AssetData.CATEGORY.GAME_MONEY:
				break;
			case AssetData.CATEGORY.USER_EXP:
				break;
			case AssetData.CATEGORY.ITEM:
				break;
			case AssetData.CATEGORY.MAX_MONSTER:
				break;
			case AssetData.CATEGORY.MAX_COST:
				break;
			case AssetData.CATEGORY.MAX_FRIEND:
				break;
			case AssetData.CATEGORY.MAX_STAMINA:
				break;
			case AssetData.CATEGORY.GACHA_TICKET:
				break;
			}
			this.DIAG_PRESENT_MESSAGE.text = item.Message;
			this.DIAG_PRESENT_NAME.text = AssetData.GetAssetName(item.AssetCategory, item.AssetValue);
			this.DIAG_PRESENT_NUM.text = item.AssetNum.ToString();
		}

	}
}
