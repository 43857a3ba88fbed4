/*
 * Displays the colosseum league top screen as a singleton view. Each ShowGUI loads the list-parts
 * and select-panel prefabs, gives the panel its row template, registers it as this view's first
 * list view, then builds it from the profile data.
 */
using UnityEngine;

public class GUIViewColosseumLeagueTop : GUICommonMultiView
{
	public static GUIViewColosseumLeagueTop instance;

	int tabId = 1;
	private bool showFriend = false;

	private GameObject panelbg;
	
	private GUIColosseumLeagueTopSelectPanel commentPanel;
	
	float offsetZ = -150;
	Vector3 mockDialogOffset = new Vector3(0.01f, 0.01f, 1f);
	
	GameObject goUPClip = null;
	DrawClip csUPClip = null;
	GameObject goDWClip = null;
	DrawClip csDWClip = null;
	
	void Awake()
	{
		// Set before base.Awake so other code can reach the view through the static field.
		instance = this;
		base.Awake();
	}
	
	void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}
	
	void Start()
	{
	}

    private bool bIsOther = false;

	void SetCommonUI()
	{
		Debug.Log("Friend SetCommonUI");

		GameObject partsObj = GUIManager.LoadCommonGUI("Colosseum/UIColosseumLeagueTopListParts", gameObject);

		GameObject panel       = GUIManager.LoadCommonGUI("Colosseum/UIColosseumLeagueTopSelectListPanel", gameObject);
		commentPanel    = panel.GetComponent<GUIColosseumLeagueTopSelectPanel>();
        commentPanel.SetParentListView2(gameObject);

		// Only direct children are scanned; if several are named "ListPart", the last one is used.
		foreach (Transform item in partsObj.transform)
		{
			if (item.gameObject.name == "ListPart")
			{
				panel.GetComponent<GUIColosseumLeagueTopSelectPanel>().selectParts = item.gameObject;
			}
		}

        multilistViewObject[0] = panel;
	}

    public override void ShowGUI()
    {
        base.ShowGUI();
        // Runs on every ShowGUI, so each show loads new prefab instances.
        SetCommonUI();
        if (this.commentPanel != null)
        {
            this.commentPanel.initLocation = true;
            this.commentPanel.AllBuild(masterDataManager.Instance.profileData);
        }
    }

	public GUIColosseumLeagueTopSelectPanel GetSelectPanel()
	{
		// Null until ShowGUI has run once.
		return commentPanel;
	}
}
