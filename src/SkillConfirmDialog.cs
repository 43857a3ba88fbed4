/*
 * Skill confirmation dialog. On Show it instantiates the SkillBasePrefab resource as an icon under
 * the child named Monster0 and fills the charge and description labels with fixed text. InitChild
 * maps fixed child names to text and sprite fields through one else-if chain, so each child fills
 * at most one field. The static SkillLearnMonster is set to null again once the dialog is
 * destroyed.
 */
using UnityEngine;

using System;

public class SkillConfirmDialog : CommonDialog
{
	public	static MonsterData SkillLearnMonster;
	
	
	private GameObject	goSkill;
	
	
	private exSpriteFont		goChargeT;
	private exSpriteFont		goDescT;
	private exSpriteFont		goSkillNameT;
	
	private exSpriteFont		goAttackT;
	private exSpriteFont		goHPT;
	private exSpriteFont		goLevelT;
	private exSpriteFont		goRecoverT;
	private exSpriteFont		goSkillPtT;
	
	private exSprite		goSkIconA0;
	private exSprite		goSkIconA1;
	private exSprite		goSkIconA2;
	private exSprite		goSkIconA3;
	private exSprite		goSkIconA4;

	override protected void Awake()
	{
		//キャッシュ
		base.Awake ();
	}
	
	/// <summary>
	/// Clears SkillLearnMonster when the dialog is destroyed.
	/// </summary>
	protected override void OnDestroy(){
		base.OnDestroy();
		SkillLearnMonster = null;
	}
	
	override protected void InitChild(Transform tran)
	{
		//キャッシュ
		base.InitChild( tran );
		
		if( tran.name == "D_CHARGEVALUE" ){
			goChargeT 		= tran.gameObject.GetComponent<exSpriteFont>();
		}else if( tran.name == "D_DESCVALUE" ){
			goDescT 		= tran.gameObject.GetComponent<exSpriteFont>();
		}else if( tran.name == "D_SKILLVALUE" ){
			goSkillNameT 	= tran.gameObject.GetComponent<exSpriteFont>();
		}else if( tran.name == "N_ATTACK" ){
			goAttackT 		= tran.gameObject.GetComponent<exSpriteFont>();
		}else if( tran.name == "N_HP" ){
			goHPT 			= tran.gameObject.GetComponent<exSpriteFont>();
		}else if( tran.name == "N_LEVEL" ){
			goLevelT 		= tran.gameObject.GetComponent<exSpriteFont>();
		}else if( tran.name == "N_RECOVER" ){
			goRecoverT 		= tran.gameObject.GetComponent<exSpriteFont>();
		}else if( tran.name == "N_SKILLPT" ){
			goSkillPtT 		= tran.gameObject.GetComponent<exSpriteFont>();
		}else if( tran.name == "SKILL_ICON0" ){
			goSkIconA0 		= tran.gameObject.GetComponent<exSprite>();
		}else if( tran.name == "SKILL_ICON1" ){
			goSkIconA1 		= tran.gameObject.GetComponent<exSprite>();
		}else if( tran.name == "SKILL_ICON2" ){
			goSkIconA2 		= tran.gameObject.GetComponent<exSprite>();
		}else if( tran.name == "SKILL_ICON3" ){
			goSkIconA3 		= tran.gameObject.GetComponent<exSprite>();
		}else if( tran.name == "SKILL_ICON4" ){
			goSkIconA4 		= tran.gameObject.GetComponent<exSprite>();
		}else if( tran.name == "Monster0"  ){
			goSkill			= tran.gameObject;
		}
	}

	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);
		
		// Each call to Show makes a new icon instance. The border sprite on Monster0 is cleared
		// before the icon is parented under it.
		GameObject monsterIcon =(GameObject)GameObject.Instantiate(Resources.Load("CommonUI/Items/SkillBasePrefab"));
		MonsterManager.SetMonsterIconTexture(monsterIcon.renderer.material,1);
		
		// Monster0 must have been found in InitChild and must carry an exSpriteBorder, otherwise
		// these calls throw.
		exSpriteBorder mbb = goSkill.GetComponent<exSpriteBorder>();
		mbb.Clear();
		monsterIcon.transform.parent = goSkill.transform;
		// The icon sits at local z -2 relative to Monster0, with its scale reset to one.
		monsterIcon.transform.localPosition = new Vector3(0, 0, -2);
		monsterIcon.transform.localScale = Vector3.one * 1;
		
		
		//----- Education -----
		
		
		goChargeT.text = "40";
		
		// The charge and description are fixed strings, and goChargeT and goDescT must both have
		// been found by InitChild.
		goDescT.text = "ニュースキルの説明。ニュースキルの説明。";
	}
}
