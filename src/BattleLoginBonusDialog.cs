/*
 * Shows a dialog whose label is filled from the static dialogStr, which must be set before Show;
 * InitChild takes the child named "DialogFont" as that label.
 */
using UnityEngine;
using System;

public class BattleLoginBonusDialog : CommonDialog
{
	public static string dialogStr;
	private GameStringsFont dialogTextFont;
	
	protected override void Awake(){
		base.Awake();
	}
	
	protected override void InitChild( Transform tran ) {
		base.InitChild(tran);
		// Only the first child with this name is kept.
		if (dialogTextFont == null && tran.name == "DialogFont"){
			dialogTextFont = tran.GetComponent<GameStringsFont>();
		}
	}
	public override void Show (Action<int> f, float sizeX, float sizeY, float aT){
		base.Show(f,sizeX,sizeY,aT);
		if( null != dialogTextFont ){
			dialogTextFont.text = dialogStr;	
		}
	}
}
