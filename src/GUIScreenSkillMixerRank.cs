/*
 * Shows a pop-up ranking list for the skill mixer. ShowGUI loads the list parts and the select
 * panel, links them and stores the panel as the first multi-view list, then SetTab places the top
 * and bottom clip masks and rebuilds the panel. ShowRankGUI scales the view up from a tiny size
 * with iTween and clears the shared transition flag when done, while HideFriendGUI scales it back
 * down and deactivates it. Each frame Update picks one of four header texts, and LateUpdate snaps
 * the selection to the monster's current skill rank once.
 */
using UnityEngine;
using System.Collections;

// GUIScreenSkillMixer の Ranking用
public class GUIScreenSkillMixerRank : GUICommonMultiView {

	/// <summary>
	/// Set in Awake, so it points to the most recently woken instance.
	/// </summary>
	public static GUIScreenSkillMixerRank instance;

	//=========================member SkillMixer=========================
	private GUISelectPanelSkillMixerRank selectPanelSkill;
	private GameObject				goLoadListPart;
	private GameObject				goLoadSelectPanel;

	/// <summary>
	/// Update reads this to choose which header text is shown; Awake resets it to false.
	/// </summary>
	public static bool s_Exist = false;

	private GameObject goTextExist;
	private GameObject goTextNoExist;
	private GameObject goTextNoEvo;
	private GameObject goTextSkillMax;

	private GameObject goUPClip;
	private DrawClip csUPClip;
	private GameObject goDWClip;
	private DrawClip csDWClip;

	private int tabId = 1;
	private float offsetZ = -150f;

	private bool m_bSetSelectPanelDefaultPos = false;
	private int m_sSetSelectPanelCounter = 0;
	public static int startTab = 1;

	/// <summary>
	/// Used as the start scale for showing and the end scale for hiding, so the view grows from 1%
	/// to full size and shrinks back.
	/// </summary>
	private Vector3 mockDialogOffset = new Vector3 (0.01f, 0.01f, 1f);

	//=========================member SkillMixer=========================
	private void Awake(){
		instance = this;

		base.Awake();

		// Two separate clip objects are loaded from the same prefab; SetTab later sets one up as
		// the top mask and the other as the bottom mask.
		goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
		csUPClip = goUPClip.GetComponent<DrawClip> ();
		goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
		csDWClip = goDWClip.GetComponent<DrawClip> ();

		// The header must have children named T_01 to T_04, or FindChild returns null and reading
		// gameObject throws.
		Transform trans = this.transform.FindChild ("_Header");
		goTextExist = trans.FindChild ("T_01").gameObject;
		goTextNoExist = trans.FindChild ("T_02").gameObject;
		goTextNoEvo = trans.FindChild ("T_03").gameObject;
		goTextSkillMax = trans.FindChild ("T_04").gameObject;

		s_Exist = false;
	}

	private void SetCommonUI(){
		Debug.Log ("Ranking SetCommonUI");
		// Earlier copies are destroyed first, so calling ShowGUI again replaces the list instead
		// of stacking another one.
		if(goLoadListPart != null){
			GameObject.Destroy(goLoadListPart);
		}
		if(goLoadSelectPanel != null){
			GameObject.Destroy(goLoadSelectPanel);
		}
		
		if(selectPanelSkill != null) {
			selectPanelSkill = null;
		}
		goLoadListPart = GUIManager.LoadCommonGUI("SkillMixer/SkillMixerRankListParts", this.gameObject);
		goLoadSelectPanel = GUIManager.LoadCommonGUI("SkillMixer/SelectListPanel_Rank", this.gameObject);
		selectPanelSkill = goLoadSelectPanel.GetComponent<GUISelectPanelSkillMixerRank>();
		selectPanelSkill.SetParentListView2(this.gameObject);

		Util.SetLocalZ (selectPanelSkill.transform, -10);
		
		// If several children are named ListPart, the last one found is the one the panel keeps.
		foreach(Transform child in goLoadListPart.transform) {
			if(child.gameObject.name == "ListPart") {
				goLoadSelectPanel.GetComponent<GUISelectPanelSkillMixerRank>().selectParts = child.gameObject;
			}
		}
		
		// Slot 0 of the base class's list array now points at the newly loaded panel.
		multilistViewObject[0] = goLoadSelectPanel;
	}

	private void SetTab() {

		// Both clip heights shift by VerticalSpaceSize, so the masks follow the screen's extra
		// vertical space.
		csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 331 + GUIMain.VerticalSpaceSize, -452, 40);
		csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -336 + GUIMain.VerticalSpaceSize, -452, 40);

		Vector3 clipVec = new Vector3 (1, 2, 1);
		csUPClip.transform.localScale = clipVec;

		Util.SetLocalZ(csUPClip.transform, -9);
		Util.SetLocalZ(csDWClip.transform, -9);

		selectPanelSkill.initLocation = true;
		selectPanelSkill.AllBuild();

	}

	protected override void Update () {
		base.Update();

		// OSy公開版 クリップ表示バグ
		if (csUPClip != null) {
			Vector3 pos = csUPClip.transform.localPosition;
			if( Mathf.Abs(pos.y) >= 10000 )
			{
				pos.y /= 100.0f;
			}
			csUPClip.transform.localPosition = pos;
		}
		if (csDWClip != null) {
			Vector3 pos = csDWClip.transform.localPosition;
			if( Mathf.Abs(pos.y) >= 10000 )
			{
				pos.y /= 100.0f;
				// The bottom clip is also moved down by twice VerticalSpaceSize; for example
				// -33600 becomes -336 minus that amount.
				pos = new Vector3(pos.x, pos.y - ((GUIMain.VerticalSpaceSize)*2) , pos.z);
			}
			csDWClip.transform.localPosition = pos;
		}

		// Exactly one of the four header texts ends up active; each null check only skips a
		// missing object.
		if (s_Exist) {
			if (goTextExist != null) {
				goTextExist.SetActive (true);
			}
			if (goTextNoExist != null) {
				goTextNoExist.SetActive (false);
			}
			if (goTextNoEvo != null) {
				goTextNoEvo.SetActive (false);
			}
			if(goTextSkillMax != null) {
				goTextSkillMax.SetActive (false);
			}
		} else {
			if (goTextExist != null) {
				goTextExist.SetActive (false);
			}
			// A rank list with one entry or fewer counts as the pre-evolution case.
			if (GUIMonsterConfirmationBasePanel.EX_listSkillRank.Length > 1) {
				if (GUIMonsterConfirmationBasePanel.s_Instance.IsSkillMAX ()) {
					// マックス到達

					if (goTextNoExist != null) {
						goTextNoExist.SetActive (false);
					}
					if (goTextNoEvo != null) {
						goTextNoEvo.SetActive (false);
					}
					if (goTextSkillMax != null) {
						goTextSkillMax.SetActive (true);
					}
				} else {
					// MAXに到達していない
					if (goTextNoExist != null) {
						goTextNoExist.SetActive (true);
					}
					if (goTextNoEvo != null) {
						goTextNoEvo.SetActive (false);
					}
					if (goTextSkillMax != null) {
						goTextSkillMax.SetActive (false);
					}
				}
			} else {
				// 進化前
				if (goTextNoEvo != null) {
					goTextNoEvo.SetActive (true);
				}
				if (goTextNoExist != null) {
					goTextNoExist.SetActive (false);
				}
				if (goTextSkillMax != null) {
					goTextSkillMax.SetActive (false);
				}
			}
		}

	}

	public void LateUpdate() {
		if (selectPanelSkill != null) {
			m_sSetSelectPanelCounter++;
			// The snap runs on the second LateUpdate after the panel exists. The counter is then
			// capped at 10, so it cannot grow without limit.
			if (!m_bSetSelectPanelDefaultPos && m_sSetSelectPanelCounter == 2) {
				// 初回のみモンスターの位置に吸い付く
				m_bSetSelectPanelDefaultPos = true;
				actionSkillMasterData actionSkill = masterDataManager.Instance.getActionSkillMasterData( GUIMonsterConfirmationBasePanel.EX_monsterBase.skillId );
				// Master ranks start at 1 and panel indices at 0, so rank 3 selects index 2.
				selectPanelSkill.SetSelectedIndex (actionSkill.Rank - 1, 33.0f);
			}
			m_sSetSelectPanelCounter = Mathf.Min( m_sSetSelectPanelCounter, 10 );
		}
	}

	private void ActionTab(GameObject go) {

		if (null == selectPanelSkill) {
			return;			
		}

		SetTab ();
	}

	public override void ShowGUI() {
		Debug.Log ("ranking show gui");

		base.ShowGUI();

		SetCommonUI();
		SetTab ();
	}

	private void DeleteiTween(GameObject go) {
		iTween iTweenComponent = go.GetComponent<iTween> ();
		if (null != iTweenComponent) {
			GameObject.Destroy (iTweenComponent);
		}
	}

	public void ShowRankGUI() {
		Hashtable ht = new Hashtable();

		if (null != selectPanelSkill) {

			// Any running tween is removed first, so the FinishHide of a hide still in progress
			// cannot deactivate the view after it is shown.
			DeleteiTween(this.gameObject);
			this.gameObject.SetActive( true );
			selectPanelSkill.gameObject.SetActive( true );

			Debug.Log ("ShowRankGUI start");

			SetTab ();

			// The Z offset and tiny start scale are set before scaling to 1,1 over 0.3 seconds,
			// which ends in FinishShow.
			Util.SetLocalZ(this.gameObject.transform, offsetZ);
			this.gameObject.transform.localScale = mockDialogOffset;
			ht.Add("x", 1);
			ht.Add("y", 1);
			ht.Add("time", 0.3f);
			ht.Add("delay", 0);
			ht.Add("oncompletetarget", this.gameObject);
			ht.Add("oncomplete", "FinishShow");
			ht.Add ("islocal", true);
			iTween.ScaleTo(this.gameObject, ht);
		}
	}

	public void CloseView() {
		HideFriendGUI();
	}

	
	public void HideFriendGUI() {
		Hashtable ht = new Hashtable();

		if (null != selectPanelSkill) {
			DeleteiTween(this.gameObject);

			// Shrinks back to the tiny scale in 0.3 seconds, and FinishHide then deactivates the
			// object.
			ht.Add("x", mockDialogOffset.x);
			ht.Add("y", mockDialogOffset.y);
			ht.Add("time", 0.3f);
			ht.Add("oncompletetarget", this.gameObject);
			ht.Add("oncomplete", "FinishHide");
			ht.Add ("islocal", true);
			iTween.ScaleTo(this.gameObject, ht);
		}
	}

	public void FinishShow()
	{
		// Reopens input that the shared transition flag was holding back, once the show animation
		// ends.
		GUIScreenStageCommon.isInTransition = false;
	}
	
	public void FinishHide()
	{
		this.gameObject.SetActive(false);
	}

	/**
	 * 閉じるボタンが押されたときのコールバック
	 */
	public void Button_Close()
	{
		Debug.Log ("SETTINGNEW CLOSE!!");

		// The close is handed to the CommonDialog on the parent, which owns the panel.
		if (transform.parent != null) {
			CommonDialog cd = transform.parent.GetComponent<CommonDialog>();
			cd.ClosePanel (true);
		}
	}

}
