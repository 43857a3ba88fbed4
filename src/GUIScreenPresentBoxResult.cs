/*
 * Shows the presents that were just received. ShowGUI may load a common result panel and sets the
 * title from the static allGet flag. It then builds each view whose name ends in "Panel" from
 * presentBoxResultList. That list is public and never filled here, so callers set it and allGet
 * before showing the screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIScreenPresentBoxResult : GUIScreenMultiView {

	/// <summary>
	/// インスタンス
	/// </summary>
	public static GUIScreenPresentBoxResult instance;

	/// <summary>
	/// プレゼントボックス管理リスト
	/// </summary>
	[SerializeField]
	GUISelectPanelPresentBoxResult presentBoxResultPanel;

	//プレゼントのリスト
	public List<PresentListItem> presentBoxResultList = new List<PresentListItem>();

	/// <summary>
	/// Read only to choose between the all-received and single-received titles. It is not reset
	/// here.
	/// </summary>
	public static bool allGet;

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}

	void SetCommonUI()
	{
		//スクロールサンプルを複製
		if(GUIManager.IsLoadedGUI("UIPresentBoxResult"))
		{
			//パーツ
			GameObject parts = GUIManager.LoadCommonGUI("PresentBoxResult/Parts", gameObject);
			//パネル
			GameObject panel = GUIManager.LoadCommonGUI("PresentBoxResult/SelectListPanel", gameObject);
			//選択した時の親を指定
			panel.GetComponent<GUISelectPanelPresentBoxResult>().SetParentListView(this.gameObject);
			//パーツ設定
			foreach(Transform t in parts.transform)
			{
				//パーツアイテムリスト
				if(t.gameObject.name == "PresentBoxParts")
				{
					// If several children are named "PresentBoxParts", the last one becomes the
					// panel's parts.
					panel.GetComponent<GUISelectPanelPresentBoxResult>().selectParts = t.gameObject;
				}
			}
			multilistViewObject[0] = panel;
		}

	}

	/// <summary>
	/// 表示
	/// </summary>
	public override void ShowGUI()
	{
		GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();

		// Runs after base.ShowGUI and replaces view slot 0 before the views are scanned.
		SetCommonUI();

		if(allGet == true)
        {
			GUIFaceIndicator.instance.TitleText = "一括受け取り完了";
			Debug.Log("allGet:" + allGet);
		}
		else
		{
			GUIFaceIndicator.instance.TitleText = "受け取り完了";
		}

		//リスト管理に追加
		if(multilistViewObject != null)
		{
			foreach(GameObject obj in multilistViewObject)
			{
				if(obj.name.EndsWith("Panel")) {
					presentBoxResultPanel = obj.GetComponent<GUISelectPanelPresentBoxResult>();
					// Views without this component are skipped. Every matching panel is built, and
					// the field keeps the last one.
					if(presentBoxResultPanel != null)
                    {
						// Set before AllBuild on every show.
						presentBoxResultPanel.initLocation = true;
						presentBoxResultPanel.AllBuild(presentBoxResultList);
					}
				}
			}
		}
	}

	/// <summary>
	/// 非表示
	/// </summary>
	public override void HideGUI()
	{
		base.HideGUI();
	}
}
