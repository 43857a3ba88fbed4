/*
 * Confirmation screen for a monster sale. Awake snapshots MonsterManager's selected monsters,
 * ShowGUI loads a base panel listing them, and SellMonster sends their unique IDs to the server.
 * Either callback sets sellWait, after which Update disposes and re-requests the menu screen once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIScreenMonsterSellConfirmation : GUIScreen
{
	//売却したモンスターを記録
	List<MonsterData> sellMonsters = null;
	bool sellReq = false;
	//売却に成功したかどうか
	bool sellWait = false;
	

	protected override void Awake()
	{		
		// The list is snapshotted in Awake, so selection changes after that do not alter what
		// SellMonster sends.
		sellMonsters = MonsterManager.GetSelectMonsterList();
        base.Awake();
	}
	
	private void SetCommonUI()
	{
		if(GUIManager.IsLoadedGUI("UIMonsterSellConfirmation"))
		{
			GameObject obj = GUIManager.LoadCommonGUI("Menu/MonsterSellBasePanel", gameObject);
			
			GUIMonsterSellBasePanel basePanel = obj.GetComponent<GUIMonsterSellBasePanel>();
			if(basePanel != null)
			{
				basePanel.SetMonsterParts(sellMonsters);
			}
		}
	}
	
	public override void ShowGUI()
	{
		SetCommonUI();
		base.ShowGUI();
	}
	
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	public void SellMonster()
	{
		APIAccessParameter request = new APIAccessParameter();
		request.m_naMonsterIdsForConsume = new int[sellMonsters.Count];
		for(int i = 0; i < sellMonsters.Count; i++)
		{
			request.m_naMonsterIdsForConsume[i] = sellMonsters[i].uniqueID;
		}
		
		APIAgent.Instance.Access( APIAccessId.MONSTER_SELL, this, "SellMonsterSuccess", "SellMonsterError",request, false, false);
		
		sellWait = false;
		sellReq = true;
	} 
	
	void SellMonsterSuccess()
	{
		sellWait = true;
	}
	
	void SellMonsterError()
	{
		//通信失敗したら、元の画面にとりあえずもどす
		sellWait = true;
	}
	
	void Update()
	{
		if(sellReq && sellWait)
		{
			// Success and failure end the same way: UIMenu is disposed, requested again, and both
			// flags are cleared.
			GUIMain.DisposeScreen("UIMenu");
			GUIMain.ReqScreen("UIMenu" , true);
			sellReq = false;
			sellWait = false;
		}
	}
	
	public static void ReturnToBack()
	{
		GUIMain.BackScreen(true);
	}
}
