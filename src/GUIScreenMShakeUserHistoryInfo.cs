/*
 * Fills one history card. InitChild keeps the monster icon, user name text and level text when a
 * transform's name matches and the field is still empty. SetListInfo stores the entry, also in the
 * inherited ListInfo, and writes the name, level and leader monster icon. Any part that was not
 * found is skipped.
 */
using UnityEngine;


public class GUIScreenMShakeUserHistoryInfo : GUIScreenMShakeUserStatus
{
	private ShakeMonsterUserHistoryListItem myListInfo;
	
	
	protected GameStringsFont		lvNum;
	protected GameObject			monsterIcon;
	
	private string	 iconStr;
	

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
		
		if(monsterIcon == null && tran.name=="monsterIcon")
		{
			monsterIcon		= tran.gameObject;
		}

		if(userNameText == null && tran.name == "UserName") {
			userNameText	= tran.GetComponent<GameStringsFont>();
		}
		
		if(lvNum == null && tran.name == "LV_NUM") {
			lvNum	= tran.GetComponent<GameStringsFont>();
		}
		
		iconStr		= string.Empty;
	}
	
	/// <summary>
	/// Called again on each carousel refill, so the card shows whichever entry it was given last.
	/// </summary>
	public void SetListInfo(ShakeMonsterUserHistoryListItem InListInfo)
	{
		myListInfo = InListInfo;
		
		ListInfo = InListInfo ;
		
		SetView();
	}
	
	private void SetView()
	{
		if(myListInfo != null)
		{
			if(userNameText != null)
			{
				userNameText.text = myListInfo.UserName;
			}
			
			if(lvNum != null)
			{
				lvNum.text = myListInfo.UserLv.ToString();
			}
			
			if(monsterIcon != null)
			{
				MonsterManager.SetMonsterIconTexture( monsterIcon.renderer.material , myListInfo.LeaderMonsterId ) ;
			}
		}
	}
}
