/*
 * Shows a settings view built from two loaded prefabs: a list part and a select panel. The panel
 * is placed in multi-view slot 0 and framed by top and bottom DrawClip objects. ShowGUI loads the
 * prefabs and then lays them out. ShowRankGUI and HideFriendGUI animate the view in and out with
 * iTween scale tweens whose callbacks finish the transition. Closing sends a SYSTEM_SET_OPTION
 * request. Success destroys the view and closes the parent CommonDialog, while an error triggers
 * the retry described below.
 */
using UnityEngine;
using System.Collections;

// <summary>
// バーション3の設定UI
// </summary>
public class GUIScreenSettingNewEX : GUICommonMultiView
{
	/// <summary>
	/// Points at the most recently awakened instance. It is assigned before base.Awake runs.
	/// </summary>
	public static GUIScreenSettingNewEX instance;
	GUISelectPanelSetting selectPanel;
	GameObject goLoadListPart;
	GameObject goLoadSelectPanel;
	// クリア星
	GameStringsFont V_STARNOW;
	GameStringsFont V_STARLEFT;

	/// <summary>
	/// Top and bottom clip objects, both loaded from the same DrawClip prefab in Awake and
	/// configured in SetTab.
	/// </summary>
	GameObject goUPClip;
	DrawClip csUPClip;
	GameObject goDWClip;
	DrawClip csDWClip;

	GameObject goFakeWin;
	private bool m_bShowFakeWin = false;
	/// <summary>
	/// Whether the current close request has already been resent once; Button_Close clears it.
	/// </summary>
	private bool m_bSetOptionRetried = false;
	public static int startTab = 1;
	private int tabId = 1;
	/// <summary>
	/// Local z applied when ShowRankGUI shows the view.
	/// </summary>
	private float offsetZ = -150.0f;

	/// <summary>
	/// Collapsed scale the view starts from when shown and returns to when hidden. Its z of 1 is
	/// never tweened.
	/// </summary>
	private Vector3 mockDialogOffset = new Vector3(0.01f, 0.01f, 1.0f);

	void Awake()
	{
		instance = this;

		base.Awake();

		goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip>();
		goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
		csDWClip = goDWClip.GetComponent<DrawClip>();
	}

	/// <summary>
	/// Destroys any list part and panel loaded by an earlier call before loading fresh copies, so
	/// repeated ShowGUI calls do not stack panels. The new panel then becomes slot 0 of the
	/// multi-view list.
	/// </summary>
	void SetCommonUI()
	{
		Debug.Log("Ranking SetCommonUI");

		if (goLoadListPart != null)
		{
			Destroy(goLoadListPart);
		}

		if (goLoadSelectPanel != null)
		{
			Destroy(goLoadSelectPanel);
		}

		if(selectPanel != null)
		{
			selectPanel = null;
		}

		goLoadListPart = GUIManager.LoadCommonGUI("Setting/SettingNewListParts", this.gameObject);
		goLoadSelectPanel = GUIManager.LoadCommonGUI("Setting/SelectListPanel", this.gameObject);
		selectPanel = goLoadSelectPanel.GetComponent<GUISelectPanelSetting>();
		selectPanel.SetParentListView2(this.transform.gameObject);
		selectPanel.transform.SetLocalZ(-10.0f);
 
		// The panel's selectParts is the child named ListPart. If several children match, the last
		// one in child order wins.
		foreach( Transform tr in goLoadListPart.transform )
		{
			if(tr.gameObject.name == "ListPart")
			{
				goLoadSelectPanel.GetComponent<GUISelectPanelSetting>().selectParts = tr.gameObject;
			}
		}

		multilistViewObject[0] = goLoadSelectPanel;
	}

	/// <summary>
	/// Sets the clip bounds for the current vertical space, stretches the top clip to twice its
	/// height, and rebuilds the panel from its initial location. Example: with VerticalSpaceSize
	/// 40, the top bound is 419 and the bottom bound is -390.
	/// </summary>
	void SetTab()
	{
		//上と下のクリッピング
		csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 379.0f + GUIMain.VerticalSpaceSize, 8.0f, 20.0f);
		csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -350.0f - GUIMain.VerticalSpaceSize, 8.0f, 20.0f);

		//形状設定
		Vector3 vScale = new Vector3(1.0f, 2f, 1.0f);
		csUPClip.transform.localScale = vScale;

		csUPClip.transform.SetLocalZ(-9.0f);
		csDWClip.transform.SetLocalZ(-9.0f);

		selectPanel.initLocation = true;
		selectPanel.AllBuild();
	}


	protected override void Update()
	{
		base.Update();

		//一旦UVバグ対策２					
		if (csUPClip != null)
		{
			// A clip whose local y reaches 10000 in magnitude is divided by 100, so 25000 becomes
			// 250. Smaller values are written back unchanged.
			Vector3 vPos = csUPClip.transform.localPosition;
			if (Mathf.Abs(vPos.y) >= 10000.0f)
			{
				vPos.y /= 100.0f;
			}
			csUPClip.transform.localPosition = vPos;
		}
		if (csDWClip != null)
		{
			Vector3 vPos = csDWClip.transform.localPosition;
			if (Mathf.Abs(vPos.y) >= 10000.0f)
			{
				vPos.y /= 100.0f;
			}
			csDWClip.transform.localPosition = vPos;
		}
	}

	/// <summary>
	/// Ignores the call until SetCommonUI has created the panel.
	/// </summary>
	void ActionTab(GameObject go)
	{
		if(null == selectPanel)
		{
			return;
		}
		SetTab();
	}

	/// <summary>
	/// SetCommonUI must run before SetTab because SetTab uses the panel it creates.
	/// </summary>
	public override void ShowGUI()
	{
		Debug.Log("ranking show gui");
		base.ShowGUI();
		SetCommonUI();
		SetTab();
	}

	/// <summary>
	/// Removes the object's first iTween component so that a new tween does not run alongside an
	/// unfinished one.
	/// </summary>
	void DeleteiTween(GameObject go )
	{
		iTween itw = go.GetComponent<iTween>();
		if( null != itw )
		{
			Destroy(itw);
		}
	}

	/// <summary>
	/// Does nothing until the panel exists. Otherwise it activates the view, shrinks it to
	/// mockDialogOffset, and scales x and y back to 1 over 0.3 seconds. FinishShow then clears the
	/// stage transition flag.
	/// </summary>
	public void ShowRankGUI()
	{
		Hashtable hash = new Hashtable();
		if( selectPanel != null )
		{
			DeleteiTween( this.gameObject );
			gameObject.SetActive(true);
			selectPanel.gameObject.SetActive(true);
			Debug.Log("ShowRankGUI start");
			SetTab();

			Util.SetLocalZ(gameObject.transform, offsetZ);
			gameObject.transform.localScale = mockDialogOffset;

			hash.Add("x", 1);
			hash.Add("y", 1);
			hash.Add("time", 0.3f);
			hash.Add("delay", 0);
			hash.Add("oncompletetarget", this.gameObject);
			hash.Add("oncomplete", "FinishShow");
			hash.Add("islocal", true);

			iTween.ScaleTo(this.gameObject, hash);
		}
	}

    public void CloseView()
	{
		HideFriendGUI();
	}

	/// <summary>
	/// Reverse of ShowRankGUI: scales x and y down to 0.01 over 0.3 seconds, after which FinishHide
	/// deactivates the object.
	/// </summary>
	public void HideFriendGUI()
	{
		Hashtable hash = new Hashtable();

		if( selectPanel != null )
		{			
			DeleteiTween( this.gameObject );
			hash.Add("x", mockDialogOffset.x);
			hash.Add("y", mockDialogOffset.y);
			hash.Add("time", 0.3f);
			hash.Add("oncompletetarget", this.gameObject);
			hash.Add("oncomplete", "FinishHide");
			hash.Add("islocal", true);

			iTween.ScaleTo(this.gameObject, hash);
		}
	}

	public void FinishShow()
	{
		GUIScreenStageCommon.isInTransition = false;
	}

	public void FinishHide()
	{
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Each close press resets the retry flag, so every press gets one automatic resend on error.
	/// Results arrive through the callbacks named by string.
	/// </summary>
	public void Button_Close()
	{
		Debug.Log("SETTINGNEW CLOSE!!");
		m_bSetOptionRetried = false;
		APIAgent.Instance.Access(APIAccessId.SYSTEM_SET_OPTION, this, "cdSuccessSystemSetOption", "cdErrorSystemSetOption", null, false, false);

	}

	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, so the parent lookup after it still
	/// works. The parent is expected to carry a CommonDialog.
	/// </summary>
	private void cdSuccessSystemSetOption()
	{
		Debug.Log("Success SystemSetOptiion!!");

		Destroy( transform.gameObject );
		if( this.transform.parent != null )
		{
			CommonDialog cd = this.transform.parent.GetComponent<CommonDialog>();
			cd.ClosePanel (true);
		}
	}
	
	private void cdErrorSystemSetOption()
	{
		Debug.Log("Error SystemSetOption!!");
		// An error resends the same request once; if that also fails the view stays open so the
		// close button can send it again.
		if( !m_bSetOptionRetried )
		{
			m_bSetOptionRetried = true;
			APIAgent.Instance.Access(APIAccessId.SYSTEM_SET_OPTION, this, "cdSuccessSystemSetOption", "cdErrorSystemSetOption", null, false, false);
		}

	}
}
