/*
 * Bottom bar of the monster sell screen. It enables the clear and sell buttons while any monster
 * is selected, and keeps owned count, sale total and cost total current every frame. The select
 * button opens a sell dialog for the selected monsters and calls GUIScreenMonsterSell.SellMonster
 * on OK. UpdateSell toggles stayUp and shifts the parent list view. Start applies the initial
 * stayUp so the buttons match it before the first Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIMonsterBottomSell : Singleton<GUIMonsterBottomSell> 
{
	GUIScreenMonsterSell screenMonsterSell;
	Transform clearButton = null;
	Transform selectButton = null;
	GUICollider clearButtonCollider = null;
	GUICollider selectButtonCollider = null;

	public bool stayUp = false;

	GameStringsFont OWN_NUM = null;
	GameStringsFont SELL_NUM = null;
	GameStringsFont COST_NUM = null;
	Vector3 originalPos;
	void SearchString(Transform tran) { foreach(Transform child in tran) { SearchString(child); } if(tran.name == "OWN_NUM"){ OWN_NUM = tran.GetComponent<GameStringsFont>(); }else if(tran.name == "SELL_NUM"){ SELL_NUM = tran.GetComponent<GameStringsFont>(); }else if(tran.name == "COST_NUM"){ COST_NUM = tran.GetComponent<GameStringsFont>(); } }
	void Awake() 
	{
		// Both the sell callback and UpdateSell call this reference, so the parent must carry
		// GUIScreenMonsterSell.
		screenMonsterSell = transform.parent.GetComponent<GUIScreenMonsterSell>();
		originalPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		SearchString(transform);

		foreach(Transform child in transform)
		{
			switch(child.name)
			{
				case "ClearButton":
				clearButton = child;
				clearButtonCollider = clearButton.GetComponent<GUICollider>();
				if(clearButtonCollider != null)
				{
					clearButtonCollider.onTouchEnded += (t, pos, flag) => 
					{
						if(flag){
							GUIScreenMonsterSell.instance.InitMonsterDataState();
						}
					};
				}
				break;
				
				case "SelectButton":
				selectButton = child;
				selectButtonCollider = selectButton.GetComponent<GUICollider>();
				if(selectButtonCollider != null)
				{
					selectButtonCollider.onTouchEnded += (t, pos, flag) => 
					{
						if(flag){
							// The selection is read at touch time and handed to the dialog.
							List<MonsterData> sellMonsterList = MonsterManager.GetSelectMonsterList();
							GUIMain.ShowMonsterSellDialog(
								delegate(int x) { 
									// Only the OK result sells; any other index leaves the
									// selection as it is.
									if(x == (int)MonsterSellAlertDialog.EnumSelBtn.SelBtn_OK)
									{
										screenMonsterSell.SellMonster();
									}
							},
								sellMonsterList,
								false);
						}
					};
				}
				break;

			}
		}
	}

	public void Sleep()
	{
		if(clearButton != null)
		{
			Util.SetColor(clearButton.gameObject, new Color(0.5f, 0.5f, 0.5f));
			Util.SetSpriteColor(clearButton.gameObject, new Color(0.5f, 0.5f, 0.5f, 1));
		}
		if(selectButton != null)
		{
			selectButton.gameObject.SetActive(false);
		}
		if(clearButtonCollider != null)
		{
			clearButtonCollider.activeCollider = false;
		}
		if(selectButtonCollider != null)
		{
			selectButtonCollider.activeCollider = false;
		}
	}

	public void StayUp()
	{
		if(clearButton != null)
		{
			Util.SetColor (clearButton.gameObject, new Color(1, 1, 1));
			Util.SetSpriteColor(clearButton.gameObject, new Color(1, 1, 1, 1));
		}
		if(selectButton != null)
		{
			selectButton.gameObject.SetActive(true);
		}
		if(clearButtonCollider != null)
		{
			clearButtonCollider.activeCollider = true;
		}
		if(selectButtonCollider != null)
		{
			selectButtonCollider.activeCollider = true;
		}
	}

	private void Start () 
	{
		// Applies stayUp once at start, so a bar with stayUp false begins greyed, with its select
		// button hidden.
		if(stayUp)
		{
			StayUp();
		}
		else
		{
			Sleep();
		}
	}

	public void UpdateSell()
	{
		if(MonsterManager.numNumberSelect <= 0 && stayUp)
		{
			stayUp = false;
			screenMonsterSell.ModifyListView(-100f, 0f, 0f);
			Sleep();
		}
		else if(MonsterManager.numNumberSelect > 0 && !stayUp && !GUIScreenMonsterSell.nikotamaFlag)
		{
			// Raising is also blocked while GUIScreenMonsterSell.nikotamaFlag is set, but lowering
			// is not.
			stayUp = true;
			// The third argument is 100 when raising but 0 when lowering, unlike the symmetric
			// first argument.
			screenMonsterSell.ModifyListView(100f, 0f, 100f);
			StayUp();
		}
	}

	private void Update () 
	{
		UpdateSell();
		
		if(OWN_NUM != null)
		{
			OWN_NUM.text = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All).Count + "/" + MonsterManager.MonsterNumMax;
		}

		if(SELL_NUM != null)
		{
			int sellNum = 0;
			foreach(MonsterData md in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All))
			{
				// The sale total counts only monsters whose numberSelect is above 0. For example,
				// selected prices of 300 and 500 give 800G.
				if(md.numberSelect > 0)
				{
					sellNum += md.price;
				}
			}
			SELL_NUM.text = sellNum.ToString() + "G";
		}

		if(COST_NUM != null)
		{
			int costNum = 0;
			foreach(MonsterData md in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All))
			{
				costNum += MonsterManager.GetMonsterParamByMID(md.monsterId).cost;
			}
			COST_NUM.text = costNum + "/" + MonsterManager.MonsterCostMax;
		}
	}
}
