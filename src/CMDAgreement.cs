/*
 * Adds no behaviour of its own; every override only forwards to CommonDialog.
 */
using UnityEngine;
using System;

public class CMDAgreement : CommonDialog 
{
	protected override void Awake(){
		base.Awake();
	}
	
	protected override void InitChild (UnityEngine.Transform tran){
		base.InitChild(tran);
	}
	
	public override void Show (Action<int> f, float sizeX, float sizeY, float aT){
		base.Show(f,sizeX,sizeY,aT);
	}
	
	protected override void Update ()
	{
		base.Update ();
	}

	
}
