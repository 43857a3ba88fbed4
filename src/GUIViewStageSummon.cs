/*
 * Shows the summon-stage dungeon list and animates it in and out with iTween scale tweens. ShowGUI
 * loads the list panel and its item template, which sets the panel field that ShowDungeon and
 * HideDungeon read, so ShowGUI has to run first. ShowDungeon builds the entries from the summon
 * dungeon data and grows them and the view from zero scale. HideDungeon shrinks them back. When
 * the view's own tween ends, iTween calls FinishShow or FinishHide, which report back to the
 * shared stage screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIViewStageSummon : GUICommonMultiView {
	public static GUIViewStageSummon instance;

	private GUISelectPanelStageSummon panel;

	protected override void Awake ()
	{
		instance = this;
		// Start collapsed on x and y while keeping z, so that the later ScaleTo to 1 has something
		// to grow from.
		transform.localScale = new Vector3(0, 0, transform.localScale.z);
		base.Awake();
		
	}
	
	private void SetCommonUI()
	{
		GameObject prefab = GUIManager.LoadCommonGUI("Stage/Summon/SummonParts", gameObject);
		prefab.transform.localScale = Vector3.one;
		var panelGO = GUIManager.LoadCommonGUI("Stage/Summon/SummonPanel", gameObject);
		panelGO.transform.localScale = Vector3.one;

		panel = panelGO.GetComponent<GUISelectPanelStageSummon>();
		foreach (Transform child in prefab.transform)
		{
			// The child named "Parts" becomes the template the panel copies for each entry.
			if (child.gameObject.name == "Parts")panel.selectParts = child.gameObject;
		}
		
		// The loaded parts object only serves as a template source, so it stays hidden.
		prefab.SetActive(false);
		transform.localScale = new Vector3(0, 0, transform.localScale.z);
	}
	public override void ShowGUI()
	{
		base.ShowGUI();
		
		SetCommonUI();
		
	}
	
	
	private void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}
	
	private void Close()
	{
		GUIScreenStageSelectWeek.instance.ReturnButton();
	}
	//クエストエリアをタッチした時の処理ここから
	public void ShowDungeon()
	{
		//ダンジョンアイテムを一個ずつ表示させる
		if (panel != null)
		{
			// Builds one list part per summon dungeon info, which fills panel.stageParts.
			panel.AllBuild(masterDataManager.Instance.worldQuestData.summonDungeonInfos);
			List<GUIListPartsStageSummon> parts = panel.stageParts;
		
			
			Hashtable aArgs = new Hashtable();
			aArgs.Add("x", 1f);
			aArgs.Add("y", 1f);
			aArgs.Add("time", 0.2f);
			aArgs.Add("islocal", true);
			aArgs.Add("easeType", "spring");

			foreach (GUIListPartsStageSummon itemData in parts)
			{
				// Each part is set to zero first so that the spring tween always grows it from
				// nothing to full size.
				itemData.gameObject.transform.localScale = new Vector3(0, 0, 1);
				iTween.ScaleTo(itemData.gameObject, aArgs);
			}

			//大きさを元に戻す
			transform.localScale = new Vector3(0, 0, transform.localScale.z);
			// The callback keys are added only after the parts' tweens have started, so the same
			// table fires FinishShow once, from the view's own tween.
			aArgs.Add("oncomplete", "FinishShow");
			aArgs.Add("onCompleteTarget", gameObject);
	
			iTween.ScaleTo(gameObject, aArgs);
		}

	}
	//クエストエリアを戻った時の処理ここから
	public void HideDungeon()
	{
		List<GUIListPartsStageSummon> parts = panel.stageParts;


		Hashtable aArgs = new Hashtable();
		aArgs.Add("x", 0f);
		aArgs.Add("y", 0f);
		aArgs.Add("time", 0.2f);
		aArgs.Add("easeType", "linear");
		aArgs.Add("islocal", true);
		
		foreach (GUIListPartsStageSummon itemData in parts)
		{
			iTween.ScaleTo(itemData.gameObject, aArgs);
		}	
	    // As in ShowDungeon, only the view's own tween carries the FinishHide callback.
	    aArgs.Add("oncomplete", "FinishHide");
		aArgs.Add("onCompleteTarget", gameObject);
		
		iTween.ScaleTo(gameObject, aArgs);
	}
	//表示終了時の処理
	public void FinishShow()
	{
		GUIScreenStageCommon.commonInst.ShowDungeonComplete();
	}
	//非表示完了時の処理
	public void FinishHide()
	{
		GUIScreenStageCommon.MoveBackAfterSelection();
		GUIScreenStageCommon.HideDungeonComplete();
	}
}
