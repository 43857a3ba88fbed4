/*
 * A cookbook list part that caches its transform and GUIDataHolder on first init and only
 * reactivates that object on later inits. First init and ItemUpdate both end in SetUp, which
 * ignores its arguments and clears the three static arrays on GUIScreenCookbookPage.
 */
using UnityEngine;

public class GUIListPartCookbook : GUIListPartBH {

	private Transform mainTran=null;
	private GUIDataHolder dataHolder = null;
	private int listIndex;
	private int rareCount;
	private int count;
	private GameObject Rare;
	private int clear;
	private int scrollcode;
	public override GameObject GetDataHolder()
	{
		return mainTran.gameObject;
	}

	public override void ItemUpdate()
	{
		
		SetUp(dataHolder.DataListIndex, dataHolder.DataListCount);
	}
	
	protected override void InitChild(Transform tran)
	{
		// タブを切り替えた時
		if(mainTran!=null){
			
			mainTran.gameObject.SetActive(true);
			return;
		}
		
		Rare = null;
		mainTran = tran;
		dataHolder = tran.gameObject.GetComponent<GUIDataHolder>();
		SetUp(dataHolder.DataListIndex, dataHolder.DataListCount);
	}
	
	private void SetUp(int index,int count)
	{
		GUIScreenCookbookPage.scrollcode = null;
	 	GUIScreenCookbookPage.listindex = null;
		GUIScreenCookbookPage.rareCounts=null;
	}
}
