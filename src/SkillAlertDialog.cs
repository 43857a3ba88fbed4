/*
 * Alert dialog that fills its after and before labels from MonsterManager's static
 * monsterSkillAfter and monsterSkillBefore each time Show runs.
 */
using UnityEngine;
using System;

public class SkillAlertDialog : CommonDialog
{
	public static string skillNameBefore = "BEFORE";
	public static string skillNameAfter = "AFTER";

	private GameStringsFont			V_AFTER;
	private GameStringsFont			V_BEFORE;

	override protected void Awake()
	{
		//キャッシュ
		base.Awake ();
	}
	
	override protected void InitChild(Transform tran)
	{
		//キャッシュ
		base.InitChild( tran );
		
		if( tran.name == "V_AFTER" ){
			V_AFTER	= tran.GetComponent<GameStringsFont>();
		}
		
		if( tran.name == "V_BEFORE" ){
			V_BEFORE	= tran.GetComponent<GameStringsFont>();
		}
	}

	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);
		
		// A label whose child was not found in InitChild is skipped and keeps its prefab text.
		if( V_AFTER != null ){			
			V_AFTER.text = MonsterManager.monsterSkillAfter;		//education
		}

		if( V_BEFORE != null ){
			V_BEFORE.text = MonsterManager.monsterSkillBefore;			//education
		}
	}

	// Update is called once per frame
	protected override void Update () {
		//キャッシュ
		base.Update();
	}
}
