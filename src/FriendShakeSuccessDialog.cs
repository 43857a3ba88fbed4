/*
 * When opened with a positive added cost, the dialog writes that amount and the party cost maximum
 * into the two labels, then clears the new friend count. The OK button closes it.
 */
using UnityEngine;
using System;

public class FriendShakeSuccessDialog : CommonDialog
{
	public GameStringsFont TXT_ADD;
	public GameStringsFont TXT_COST;
	
	public GameObject Add;
	public GameObject  Cost;
	
	
	bool bAddCost = false;
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
		
		// With zero added cost, the labels keep their old text and the count is not cleared.
		if(masterDataManager.Instance.userEtcData.myPageStatus.NumAddCost >0)
		{	
		   	TXT_ADD.text = masterDataManager.Instance.userEtcData.myPageStatus.NumAddCost.ToString();
			TXT_COST.text = masterDataManager.Instance.userDataInfo.PartyCostMax.ToString();
            masterDataManager.Instance.userEtcData.ClearNumNewFriend();
		}
		
		
	}
	
	public void PushOkButton()
	{
		ClosePanel();
	}
}
