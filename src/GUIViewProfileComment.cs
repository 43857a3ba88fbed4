/*
 * Shows the comments for a profile. ShowGUI shows the base view and creates the comment panel once
 * from two common prefabs. It registers that panel as the first multi-list view, then rebuilds it
 * from the global profile data. SetFlag_IsProfileOther must be called before ShowGUI for it to
 * change which comments are built.
 */
using UnityEngine;

/// <summary>
/// プロフィールのコメント一覧のビュー ("Profile/ViewComment")。表示する時にコメントの一覧パネルを作り、
/// 自分のプロフィールか他人のプロフィールかで、出すコメントを切り替える。
/// </summary>
public class GUIViewProfileComment : GUICommonMultiView
{
	/// <summary>
	/// False by default, so without SetFlag_IsProfileOther the comments for the user's own profile
	/// are built.
	/// </summary>
	private bool isProfileOther = false;

	private GUISelectPanelProfile commentPanel;

	private void SetCommonUI()
	{
		if (commentPanel != null) {
			return;
		}
		GameObject partsPrefab = GUIManager.LoadCommonGUI("Profile/CommentListParts", this.gameObject);
		GameObject panelGO = GUIManager.LoadCommonGUI("Profile/CommentSelectListPanel", this.gameObject);
		if (panelGO == null) {
			return;
		}
		commentPanel = panelGO.GetComponent<GUISelectPanelProfile>();
		commentPanel.SetParentListView2(this.gameObject);
		Util.SetLocalZ(panelGO.transform, 10);
		if (partsPrefab != null) {
			foreach (Transform child in partsPrefab.transform) {
				// Only the child named CommentList becomes the row template; if none matches,
				// selectParts keeps its earlier value.
				if (child.gameObject.name == "CommentList") {
					commentPanel.selectParts = child.gameObject;
				}
			}
		}
		if (multilistViewObject == null) {
			multilistViewObject = new System.Collections.Generic.List<GameObject>();
		}
		if (multilistViewObject.Count == 0) {
			multilistViewObject.Add(panelGO);
		} else {
			multilistViewObject[0] = panelGO;
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		SetCommonUI();
		if (commentPanel != null) {
			// Set on every show, before AllBuild reads the profile data and the flag.
			commentPanel.initLocation = true;
			commentPanel.AllBuild(masterDataManager.Instance.profileData, isProfileOther);
		}
	}

	/// <summary>
	/// true なら他人のプロフィールに向けたコメントを出す。
	/// </summary>
	public void SetFlag_IsProfileOther(bool flg)
	{
		isProfileOther = flg;
	}

	/// <summary>
	/// ShowGUI の前は null。
	/// </summary>
	public GUISelectPanelProfile GetSelectPanel()
	{
		return commentPanel;
	}
}
