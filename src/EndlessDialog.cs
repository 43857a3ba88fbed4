/*
 * Shows a common dialog and loads the GUI named by the static viewName as its child, so viewName
 * must be set before Show is called.
 */
using System;
using UnityEngine;

public class EndlessDialog : CommonDialog {


	public static string viewName = String.Empty;


	//==================================================
	//  OverRide
	//==================================================
	private void OnDestroy()
	{
		base.OnDestroy() ;
	}


	protected override void Update()
	{
		base.Update() ;
	}



	protected override void Awake()
	{
		base.Awake();
	}


	protected override void InitChild( Transform tran )
	{
		base.InitChild( tran );
	}

	public override void Show( Action<int> f, float sizeX, float sizeY, float aT )
	{
		base.Show(f, sizeX, sizeY, aT);

		GameObject effectObj = GUIManager.LoadCommonGUI( viewName,  gameObject );
	}

}
