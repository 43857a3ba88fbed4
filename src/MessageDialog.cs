/*
 * Shows the static dialogStr in the child font named DialogFont. The text is read at each Show, so
 * it must be set before the dialog opens.
 */
using UnityEngine;
using System;

public class MessageDialog : CommonDialog
{
	public static string dialogStr;

	private GameStringsFont	dialogTextFont;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		// Only the first DialogFont child found is kept.
		if( null == dialogTextFont && tran.name == "DialogFont" ){
			dialogTextFont = tran.GetComponent<GameStringsFont>();
		}
	}
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);

		if( null != dialogTextFont ){
			dialogTextFont.text = dialogStr;
		}
	}
}
