/*
 * Bottom bar of the sell confirmation screen. When a touch ends with flag set, its SellButton
 * calls SellMonster on the parent's GUIScreenMonsterSellConfirmation.
 */
using UnityEngine;

public class GUIMonsterBottomSellConfirmation : Singleton<GUIMonsterBottomSell> 
{
	GUIScreenMonsterSellConfirmation screenMonsterSellConfirmation;
	Transform sellButton = null;
	GUICollider sellButtonCollider = null;

	Vector3 originalPos;
	void Awake() 
	{
		// The parent must hold GUIScreenMonsterSellConfirmation for the button to sell.
		screenMonsterSellConfirmation = transform.parent.GetComponent<GUIScreenMonsterSellConfirmation>();
		originalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);

		foreach(Transform child in transform)
		{
			switch(child.name)
			{
				case "SellButton":
				sellButton = child;
				sellButtonCollider = sellButton.GetComponent<GUICollider>();
				if(sellButtonCollider != null)
				{
					sellButtonCollider.onTouchEnded += (t, pos, flag) => 
					{
						if(flag){
							screenMonsterSellConfirmation.SellMonster();
						}
					};
				}
				break;
			}
		}
	}
}
