/*
 * Shows the text from the static strText each time the dialog opens, and closes on the back
 * button.
 */
using UnityEngine;
using System;

public class FriendShakeErrorDialog : CommonDialog
{
	public static string strText = string.Empty;
	
	[SerializeField]
	private GameStringsFont TEXT;
	
	public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
		
		TEXT.text = strText;
		
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	public void ButtonBack()
	{
		ClosePanel();
	}
}
