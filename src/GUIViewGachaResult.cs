/*
 * Builds a gacha-result list view. ShowGUI runs the base setup and then SetCommonUI, which loads a
 * row-part prefab and a selection-panel prefab under this object and wires the panel to its row
 * template. The panel is then built from masterDataManager's profile data. The static instance
 * refers to this object from Awake until OnDestroy.
 */
using UnityEngine;

public class GUIViewGachaResult : GUICommonMultiView
{
	public static GUIViewGachaResult instance;

	GameObject panelbg;
	GUISelectPanelGachaResult commentPanel;
	GameObject goUPClip;
	DrawClip csUPClip;
	GameObject goDWClip;
	DrawClip csDWClip;
	bool bIsOther;

	int tabId = 1;
	float offsetZ = -150f;
	Vector3 mockDialogOffset = new Vector3(0.01f,0.01f,1f);



	// Use this for initialization
	void Awake(){
		// The static instance is set before base.Awake runs, and OnDestroy clears it again after
		// base.OnDestroy.
		instance = this;
		base.Awake();
	}

	void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}
	void Start () {
	}
	void SetCommonUI()
	{
		Debug.Log("Friend SetCommonUI");

		GameObject commentListObject = GUIManager.LoadCommonGUI("GachaResult/GachaResultListParts_New",this.gameObject);
		GameObject commentListSelect = GUIManager.LoadCommonGUI("GachaResult/SelectPanelGachaResult_New",this.gameObject);
        commentPanel = commentListSelect.GetComponent<GUISelectPanelGachaResult>();

		commentPanel.SetParentListView2(this.gameObject);

		// Only a direct child named exactly "ListPart" becomes the row template. If several
		// children share that name the last one wins, and if none does, selectParts is left unset.
		foreach(Transform child in commentListObject.transform){
			if(child.gameObject.name == "ListPart"){
				commentListSelect.GetComponent<GUISelectPanelGachaResult>().selectParts = child.gameObject;
			}
		}
		// Registers the panel as the first entry of the base class's view list.
		multilistViewObject[0] = commentListSelect;

	}
	public override void ShowGUI()
	{

		base.ShowGUI();
		// SetCommonUI runs on every ShowGUI call, so each call loads fresh copies of both prefabs
		// and replaces commentPanel.
		SetCommonUI();

		if(commentPanel != null)
		{
			commentPanel.initLocation = true;
			// bIsOther keeps its default false, because nothing in this class assigns it.
			commentPanel.AllBuild(masterDataManager.Instance.profileData, bIsOther);
		}

	}
	public GUISelectPanelGachaResult GetSelectPanel(){
			return commentPanel;
	}
}
