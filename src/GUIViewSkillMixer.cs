/*
 * Sets up the skill mixer screen. ShowGUI loads the list parts and the skill mixer selection panel
 * as children, wires the panel to the "ListPart" child, and stores the panel as the first
 * multi-list view object. It then rebuilds every multi-list object that carries a
 * GUISelectPanelSkillMixer. GetSelectPanel exposes that panel.
 */
using UnityEngine;

public class GUIViewSkillMixer : GUICommonMultiView
{
	public static GUIViewSkillMixer instance;

	private GameObject panelbg;

	private GUISelectPanelSkillMixer m_pSelectPanel;

	private GameObject goUPClip;
	private DrawClip csUPClip;

	private GameObject goDWClip;
	private DrawClip csDWClip;

	int tabId = 1;
	float offsetZ = -150.0f;
	Vector3 mockDialogOffset = new Vector3(0.01f, 0.01f, 1.0f);


	void Awake()
	{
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
		Debug.Log ("SkillMixer SetCommonUI");
		GameObject partsObj = GUIManager.LoadCommonGUI("SkillMixer/SkillMixerListParts", this.gameObject);

		GameObject m_pObj = GUIManager.LoadCommonGUI("SkillMixer/SelectListPanel_SkillMixer", this.gameObject);
		m_pSelectPanel = m_pObj.GetComponent<GUISelectPanelSkillMixer>();
		m_pSelectPanel.SetParentListView2(this.gameObject);
		// If more than one child is named "ListPart", the last one found becomes selectParts.
		foreach( Transform child in partsObj.transform )
		{
			if( child.gameObject.name == "ListPart" )
			{
				m_pObj.GetComponent<GUISelectPanelSkillMixer>().selectParts = child.gameObject;
			}
		}

		// Putting the panel in slot 0 is what lets the loop in ShowGUI find and build it.
		multilistViewObject[0] = m_pObj;
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		SetCommonUI();

		// Objects without a GUISelectPanelSkillMixer are skipped rather than built.
		foreach( GameObject obj in multilistViewObject )
		{
			GUISelectPanelSkillMixer selpanel = obj.GetComponent<GUISelectPanelSkillMixer>();
			if( selpanel != null )
			{
				selpanel.initLocation = true;
				selpanel.AllBuild();
			}
		}
	}

	/// <summary>
	/// Returns null until ShowGUI has run SetCommonUI.
	/// </summary>
	public GUISelectPanelSkillMixer GetSelectPanel()
	{
		return m_pSelectPanel;
	}


}
