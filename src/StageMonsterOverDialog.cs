/*
 * Dialog that shows the current monster count against MonsterManager.MonsterNumMax as count/max.
 */
using UnityEngine;
using System;

public class StageMonsterOverDialog : CommonDialog
{
	private exSpriteFont		monsternum;

	override protected void Awake()
	{
		//キャッシュ
		base.Awake ();
	}
	
	override protected void InitChild(Transform tran)
	{
		//キャッシュ
		base.InitChild( tran );
		
		if( tran.name == "monsternum" ){
			monsternum 	= tran.gameObject.GetComponent<exSpriteFont>();
			
		}
	}

	/// <summary>
	/// Needs the monsternum child from InitChild. For example, 98 monsters with a maximum of 100
	/// shows 98/100.
	/// </summary>
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT){
		base.Show (f, sizeX, sizeY, aT);
		
		// ここで現在の所持数を表示しています。
		monsternum.text = MonsterManager.GetMonsterCount().ToString() + "/" + MonsterManager.MonsterNumMax.ToString();
	}

}
