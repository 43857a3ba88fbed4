/*
 * Shows a confirmation window that lists party monsters whose action or auto skill is on the
 * colosseum's invalid skill lists. CheckMonsterList collects those monsters, action skills first
 * and auto skills second. If it finds any, it opens the window with the matching message; if not,
 * it runs the OK callback at once. SetButtonAction must be called before CheckMonsterList for that
 * immediate call to reach anyone. Each button starts a shrink tween that destroys the window when
 * it finishes, and then fires its own callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ColosseumPartyCheckView : GUICommonMultiView
{
	/// <summary>
	/// BATTLE keeps the battle confirmation message by hiding the change message, and CHANGE does
	/// the reverse.
	/// </summary>
	public enum TYPE
	{
		BATTLE,
		CHANGE
	}
	
	private GameObject		m_SelectListObj			    = null;
	private GameObject		m_SelectPartsObj			= null;
	private ColosseumPartyCheckSelectListPanel m_SelectListPanel = null;

	private System.Action m_OkCallback = null;
	private System.Action m_CancelCallback = null;
	
	protected override void Awake()
	{
		base.Awake();

		SetCommonUI();
	}
	
	//---------------------------------------------------------------
	// 設定 表示
	//---------------------------------------------------------------
	// 共通GUI
	public override void ShowGUI()
	{
		base.ShowGUI();
	}

	/// <summary>
	/// Loads the list panel and the row template from the common GUI and links the panel to this
	/// view. Both the template and this window start hidden, so nothing shows until
	/// CheckMonsterList finds a monster.
	/// </summary>
	private void SetCommonUI()
	{
		//----------List----------//
		m_SelectListObj = GUIManager.LoadCommonGUI("Colosseum/UIColosseumPartyCheckSelectListPanel", gameObject);
		m_SelectPartsObj = GUIManager.LoadCommonGUI("Colosseum/UIColosseumPartyCheckParts", gameObject);
		m_SelectListPanel = m_SelectListObj.GetComponent<ColosseumPartyCheckSelectListPanel>();

		m_SelectListPanel.SetParentListView2(gameObject);
		
		foreach (Transform tran in m_SelectPartsObj.transform)
		{
			if(tran.gameObject.name == "PanelParts" )
			{
				m_SelectListPanel.selectParts = tran.gameObject;
			}
		}

		Util.SetLocalZ(gameObject.transform, -400f);
		multilistViewObject[0] = m_SelectListObj;
		
		m_SelectPartsObj.SetActive(false);
		gameObject.SetActive(false);

		// Because this runs after the loop, the panel keeps the whole template object as
		// selectParts, replacing any PanelParts child set above.
		m_SelectListPanel.selectParts = m_SelectPartsObj;
	}

	public void CheckMonsterList(TYPE Type, List< MonsterData > MonsList )
	{
		// The two lists stay parallel: each monster entry is paired with the skill kind found
		// invalid, 0 for action and 1 for auto. The action pass covers the whole list before the
		// auto pass, so a monster with both skills invalid appears twice, once in each half.
		List<MonsterData> DallList = new List<MonsterData>();
		List<int> DallListSkill = new List<int>();
		// アクティブモンスター = 0 オート = 1
		
		for( int SkillType = 0 ; SkillType < 2 ; ++SkillType )
		{
			foreach( MonsterData data in MonsList)
			{
				MonsterData Mondata = data;
				userMonsterData UMonData;
				int[] CheckSkillID = null ;
				bool CheckStatus = false;
				
				int CheckSkill = 0;
				
				if( Mondata == null )
				{
					continue;
				}
				
				// A missing user monster is skipped here, before its skill id is read.
				UMonData = MonsterManager.GetUserMonsterDataByUnique(Mondata.uniqueID);
				if( UMonData == null )
				{
					continue;
				}
				
				switch( SkillType )
				{
				case 0:
					CheckSkillID = masterDataManager.Instance.colosseumQuestData.info.InvalidActionSkillIds;
					CheckSkill = UMonData.ActionSkillId;
					break;
				case 1:
					CheckSkillID = masterDataManager.Instance.colosseumQuestData.info.InvalidAutoSkillIds;
					CheckSkill = UMonData.AutoSkillId;
					break;
				}
				
				// If the master data has no invalid id list for this skill kind, the check for
				// that kind is skipped.
				if( UMonData == null || CheckSkillID == null )
				{
					continue;
				}
				
				// A linear search of the invalid id list. With ids {5, 9}, a skill id of 9 matches
				// and adds the monster, while an empty list adds nothing.
				for( int i = 0 ; i < CheckSkillID.Length ; ++i )
				{
					if( CheckSkill == CheckSkillID[i] )
					{
						CheckStatus = true;
						break;
					}
				}
				
				if( CheckStatus == true )
				{
					DallList.Add( Mondata );
					DallListSkill.Add( (int)SkillType );
				}
			}
		}
		
		if( DallList.Count > 0 )
		{
			gameObject.SetActive( true );
			
			// The cast compares the enum values as ints. BATTLE hides the change message and
			// CHANGE hides the battle message, leaving the other one shown.
			if( (int)Type == (int)TYPE.BATTLE )
			{
				gameObject.transform.FindChild ("Message/ConfirmChange" ).gameObject.SetActive( false );
			}
			else if( Type == TYPE.CHANGE )
			{
				gameObject.transform.FindChild ("Message/ConfirmBattle" ).gameObject.SetActive( false );
			}
			
			m_SelectListPanel.AllBuild(DallList , DallListSkill , 0 );
		}
		else
		{
			// With no flagged monsters, the window stays hidden and the OK callback runs directly,
			// as if the player had confirmed.
			if( m_OkCallback != null )
			{
				m_OkCallback();
			}
		}
	}

	private void PushOkButton()
	{
		// Scales the window to 0.01 over 0.16 seconds and destroys it through DestroyWindow when
		// the tween completes. The callback fires right away, before the tween ends. If the list
		// panel is null, there is no tween and the window is not destroyed here.
		Hashtable arg = new Hashtable ();
		float time = 0;
		Vector3 scale = new Vector3 (0.01f, 0.01f, 1.0f);
		if (m_SelectListPanel != null) {
			m_SelectListPanel.gameObject.SetActive (false);
			// Removes any iTween already on the window so that only the new scale tween drives it.
			DeleteiTween (base.gameObject);
			arg.Add ("x", scale.x);
			arg.Add ("y", scale.y);
			arg.Add ("time", 0.16f);
			arg.Add ("delay", time);
			arg.Add ("easeType", "easeInSine");
			arg.Add ("oncompletetarget", base.gameObject);
			arg.Add ("oncomplete", "DestroyWindow");
			arg.Add ("islocal", true);
			iTween.ScaleTo (base.gameObject, arg);
		}

		if( m_OkCallback != null )
		{
			m_OkCallback();
		}
	}
	
	private void PushCancelButton()
	{
		Hashtable arg = new Hashtable ();
		float time = 0;
		Vector3 scale = new Vector3 (0.01f, 0.01f, 1.0f);
		if (m_SelectListPanel != null) {
			m_SelectListPanel.gameObject.SetActive (false);
			DeleteiTween (base.gameObject);
			arg.Add ("x", scale.x);
			arg.Add ("y", scale.y);
			arg.Add ("time", 0.16f);
			arg.Add ("delay", time);
			arg.Add ("easeType", "easeInSine");
			arg.Add ("oncompletetarget", base.gameObject);
			arg.Add ("oncomplete", "DestroyWindow");
			arg.Add ("islocal", true);
			iTween.ScaleTo (base.gameObject, arg);
		}
		
		if( m_CancelCallback != null )
		{
			m_CancelCallback();
		}
	}

	/// <summary>
	/// Replaces any earlier pair of callbacks. Either may be null, and a null callback means that
	/// button only closes the window.
	/// </summary>
	public void SetButtonAction( System.Action onPositive , System.Action onCancel )
	{
		m_OkCallback = onPositive;
		m_CancelCallback = onCancel;
	}

	/// <summary>
	/// iTween calls this by the name set in the oncomplete argument, so it must keep this exact
	/// name even though it is private.
	/// </summary>
	private void DestroyWindow() {
		Destroy(this.gameObject);
	}
	private void DeleteiTween(GameObject go) {
		iTween sizeTween = go.GetComponent<iTween>();
		if (null != sizeTween) {
			Destroy(sizeTween);
		}
	}
}
