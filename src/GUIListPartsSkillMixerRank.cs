/*
 * Draws one row of a skill-rank list for a mix: the skill name, a rank number, a locked or
 * unlocked state and the stored success rate for reaching that skill. Awake caches widgets from
 * the _LOCK, _UNLOCK and triangle children, and setting ActionSkillId redraws the row. A row at
 * the base monster's own skill rank is always shown unlocked, with a cover instead of the get
 * button. Pressing get stores the row's skill as the mix target and opens the material dialog.
 */
using UnityEngine;

public class GUIListPartsSkillMixerRank : GUIListPart
{
	public	int ActionSkillId
	{
		get{ return _ActionSkillId; }
		set{ _ActionSkillId = value; ShowGUI(); }
	}
	
	/// <summary>
	/// Set by the caller; ShowGUI only ever clears it, for the base rank row.
	/// </summary>
	public bool bIsLock;
	public bool bIsLast;
	
	protected override void Awake()
	{
		base.Awake();
		
		// Only direct children are scanned, and widgets inside them are found by fixed names.
		foreach( Transform tr in transform )
		{
			if( tr.name=="_LOCK" )
			{
				goRootLock = tr.gameObject;
				V_NAME_L = tr.FindChild("V_NAME").GetComponent<GameStringsFont>();
				V_RANK_L = tr.FindChild("V_RANK").GetComponent<GameStringsFont>();
				btn_Seal = tr.FindChild("btn_seal").gameObject;
				btn_Insuff = tr.FindChild("btn_insuff").gameObject;
			}
			else if( tr.name=="_UNLOCK" )
			{
				goRootUnlock = tr.gameObject;
				V_NAME_U = tr.FindChild("V_NAME").GetComponent<GameStringsFont>();
				V_RANK_U = tr.FindChild("V_RANK").GetComponent<GameStringsFont>();
				btn_Get = tr.FindChild("btn_Get").gameObject;
				btn_Cover = tr.FindChild("btn_Cover").gameObject;
				goRateMax = tr.FindChild("BorderRateMax").gameObject;
				goRateNormalU = tr.FindChild("BorderRateNormal").gameObject;
				V_RATE_U = tr.FindChild("V_RATE").GetComponent<GameStringsFont>();
			}
			else if( tr.name=="triangle" )
			{
				goTriangle = tr.gameObject;
			}
		}
	}
	
	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}
	
	
	public virtual void ShowGUI()
	{
		base.ShowGUI();

		actionSkillMasterData xBASIS_SKILL = masterDataManager.Instance.getActionSkillMasterData( 
			ActionSkillId );

		if( V_NAME_L!=null ) V_NAME_L.text = xBASIS_SKILL.SkillName;
		if( V_NAME_U!=null ) V_NAME_U.text = xBASIS_SKILL.SkillName;
		// The label shows sIndex, not the skill's Rank value.
		if( V_RANK_L!=null ) V_RANK_L.text = "ランク" + sIndex.ToString();
		if( V_RANK_U!=null ) V_RANK_U.text = "ランク" + sIndex.ToString();

		actionSkillMasterData xSKILL_BASE = masterDataManager.Instance.getActionSkillMasterData( 
			GUIMonsterConfirmationBasePanel.EX_monsterBase.skillId );
		if( xSKILL_BASE.Rank == xBASIS_SKILL.Rank )
			bIsLock = false;	// for ROW 0 it should always set false
		
		if( !bIsLock )
		{
			if( goRootLock!=null ) goRootLock.SetActive(false);
			if( goRootUnlock!=null ) goRootUnlock.SetActive(true);

			if( xSKILL_BASE.Rank == xBASIS_SKILL.Rank )
			{
				btn_Get.SetActive(false);
				btn_Cover.SetActive(true);
			}
			else
			{
				btn_Get.SetActive(true);
				btn_Cover.SetActive(false);
				// Static flag set by any unlocked row above the base rank; nothing here resets it.
				GUIScreenSkillMixerRank.s_Exist = true;			// main logic for GET button show/hide
			}
			
			float xRATE = masterDataManager.Instance.getSkillMixerSelectedMaterialMonsterRate(
				GUIMonsterConfirmationBasePanel.EX_monsterBase.uniqueID, ActionSkillId );
			Debug.Log( "SkillRate SkillRate SkillRate : " + xRATE );

			Debug.Log( "SkillDataBase SkillDataBase SkillDataBase : " + xSKILL_BASE.Rank );
			Debug.Log( "SkillData SkillData SkillData : " + xBASIS_SKILL.Rank );


			// Exactly 100 shows the max border with no text. Between 0 and 100 shows the normal
			// border with the integer part, so 37.8 shows 37%, and values under 1 show a
			// less-than-1% label. 0 or below hides both.
			if( xRATE == 100 )
			{
				if( goRateMax!=null ) goRateMax.SetActive(true);
				if( goRateNormalU!=null ) goRateNormalU.SetActive(false);
				if( V_RATE_U!=null ) V_RATE_U.text = string.Empty;
			}
			else if( xRATE > 0 )
			{
				if( goRateMax!=null ) goRateMax.SetActive(false);
				if( goRateNormalU!=null ) goRateNormalU.SetActive(true);
				if( V_RATE_U!=null )
				{
					if( xRATE<1.0f )
						V_RATE_U.text = "1%未満";
					else
						V_RATE_U.text = ((int)xRATE).ToString() + "%";
				}
			}
			else
			{
				if( goRateMax!=null ) goRateMax.SetActive(false);
				if( goRateNormalU!=null ) goRateNormalU.SetActive(false);
				if( V_RATE_U!=null ) V_RATE_U.text = string.Empty;
			}

			// The base rank row hides the rate whatever the stored value.
			if( xSKILL_BASE.Rank == xBASIS_SKILL.Rank )
			{
				Debug.Log( " NO RANK");
				if( goRateMax!=null ) goRateMax.SetActive(false);
				if( goRateNormalU!=null ) goRateNormalU.SetActive(false);
				if( V_RATE_U!=null ) V_RATE_U.text = string.Empty;
			}
		}
		else
		{
			if( goRootLock!=null ) goRootLock.SetActive(true);
			if( goRootUnlock!=null ) goRootUnlock.SetActive(false);

			Debug.Log( "SkillDataBase SkillDataBase SkillDataBase : " + xSKILL_BASE.Rank );
			Debug.Log( "SkillData SkillData SkillData : " + xBASIS_SKILL.Rank );
			// A locked row shows the seal button when the base skill ranks above it, otherwise the
			// insufficient button.
			if( xSKILL_BASE.Rank > xBASIS_SKILL.Rank )
			{
				btn_Seal.SetActive(true);
				btn_Insuff.SetActive(false);
			}
			else
			{
				btn_Seal.SetActive(false);
				btn_Insuff.SetActive(true);
			}
		}

		if( goTriangle!=null )
		{
			if( bIsLast ) goTriangle.SetActive(false);
			else goTriangle.SetActive(true);
		}
	}
	
	public override void OnTouchBegan( Touch touch, Vector2 pos )
	{
		if (!activeCollider)
			return;
		nowPostion = pos;
		beganPostion = pos;
		Debug.Log("touchStart");
		
		base.OnTouchBegan( touch, pos );
		
		Debug.Log("touchEnd");
	}
	
	public override void OnTouchEnded( Touch touch, Vector2 pos, bool flag )
	{
		if (!activeCollider)
			return;
		nowPostion = pos;
		
		base.OnTouchEnded( touch, pos, flag );
		
		Vector2 dis = beganPostion - pos;
		float distance = dis.magnitude;
		if( distance < 20 )
		{
			Debug.Log("GUILIstPartsProfile::OnTouchEnded()");
		}
	}
	
	protected void Update()
	{
	}
	
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public	void ButtonSelectMonsterList()
	{
		// Stored before the dialog opens, so code reading EX_skill_id_after during its setup sees
		// this row's skill; the rank dialog is closed last.
		GUIMonsterConfirmationBasePanel.EX_skill_id_after = ActionSkillId;
		GUIMain.ShowCommonDialog(null, "UISkillMixerDLG", true);
		GameObject nGO = GUIManager.GetDialog( "UISkillMixerDLG" );
		if( nGO!=null )
		{
			CommonDialog dlgSM = nGO.GetComponent<CommonDialog>();
			dlgSM.CloseEffect = CommonDialog.EFFECT_TYPE.SLIDE_FL;
		}


		SkillMixerRankDialog.s_Instance.ClosePanel( true );
	}


	private	int	_ActionSkillId;
	private	GameObject	goRootLock;
	private	GameObject	goRootUnlock;
	private	GameObject	goTriangle;
	private	GameObject	goRateMax;
	private	GameObject	goRateNormalU;
	private	GameObject	btn_Get;
	private	GameObject	btn_Cover;
	private	GameObject	btn_Seal;
	private	GameObject	btn_Insuff;
	private	GameStringsFont	V_NAME_L;
	private	GameStringsFont	V_NAME_U;
	private	GameStringsFont	V_RANK_L;
	private	GameStringsFont	V_RANK_U;
	private	GameStringsFont	V_RATE_U;
	protected Vector2 nowPostion;
	protected Vector2 beganPostion;
	/// <summary>
	/// Shown as the rank number; defaults to 1.
	/// </summary>
	public int sIndex = 1;
}
