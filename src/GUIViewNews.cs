/*
 * Lists the player's notices and opens the chosen one in a web dialog. ShowGUI shows the base view
 * first and builds the list panel once from two common prefabs. It registers that panel as the
 * first multi-list view, then rebuilds every row from the user's notice data on each call.
 * ListPartsSelected passes the title and URL through CMDWebWindow's static fields before it shows
 * the dialog.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ワールドのトップから開くお知らせの一覧 ("OptionMessage/GUIViewNews")。お知らせ
/// (userEtcData.informationListItems) を一覧に並べ、選ばれたお知らせを Web の窓 (CMDWebWindow) で開く。
/// </summary>
public class GUIViewNews : GUICommonMultiViewAppend
{
	/// <summary>
	/// Set in Awake, so the most recently awakened view overwrites any earlier one.
	/// </summary>
	public static GUIViewNews instance;

	private GUISelectPanelNewsDialog newsPanel;

	protected override void Awake()
	{
		instance = this;
		base.Awake();
	}

	private void SetCommonUI()
	{
		// Returns early once the panel exists, so later ShowGUI calls reuse it and only rebuild
		// its rows.
		if (newsPanel != null) {
			return;
		}
		GameObject panel = GUIManager.LoadCommonGUI("OptionMessage/NewsDialogSelectListPanel", gameObject);
		GameObject parts = GUIManager.LoadCommonGUI("OptionMessage/GUIListPartsNewsDialog", gameObject);
		if (panel == null) {
			return;
		}
		newsPanel = panel.GetComponent<GUISelectPanelNewsDialog>();
		newsPanel.SetParentListView2(gameObject);
		if (parts != null) {
			foreach (Transform item in parts.transform) {
				// The child named NewsList becomes the row template; if several children match,
				// the last one wins.
				if (item.gameObject.name == "NewsList") {
					newsPanel.selectParts = item.gameObject;
				}
			}
		}
		if (multilistViewObject == null) {
			multilistViewObject = new List<GameObject>();
		}
		// The panel always occupies slot 0, whether the list was empty or already held an entry.
		if (multilistViewObject.Count == 0) {
			multilistViewObject.Add(panel);
		} else {
			multilistViewObject[0] = panel;
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		SetCommonUI();
		if (newsPanel != null) {
			newsPanel.AllBuild(Messages());
		}
	}

	private static List<MessageData> Messages()
	{
		List<MessageData> list = new List<MessageData>();
		foreach (informationListItem item in masterDataManager.Instance.userEtcData.informationListItems) {
			MessageData md = new MessageData();
			md.InformationId = item.InformationId;
			md.title = item.Title;
			md.message = item.Message;
			md.time = item.OpenTime;
			md.IsNew = item.IsNew;
			md.url = item.InfoViewPath;
			md.GroupType = (informationListItem.GROUP_TYPE)item.GroupType;
			list.Add(md);
		}
		return list;
	}

	/// <summary>
	/// 一覧で選ばれたお知らせを開く。
	/// </summary>
	public void ListPartsSelected(GameObject part, MessageData data)
	{
		CMDWebWindow.title = data.title;
		CMDWebWindow.url = data.url;
		GUIMain.ShowCommonDialog(null, "CMDWebWindow", true);
	}
}
