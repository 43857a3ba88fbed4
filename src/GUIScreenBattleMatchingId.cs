/*
 * Screen for entering a numeric ID to search PvP matching. The on-screen keyboard is opened by
 * ToInput and read into the displayed text every Update. ToSearch passes the parsed ID on. On
 * success the matching list is refreshed and the result screen opens.
 */
using UnityEngine;

public class GUIScreenBattleMatchingId : GUIScreenMultiView
{
	public static GUIScreenBattleMatchingId instance = null;
	
	[SerializeField] GameStringsFont exsfInputFont;
	 
	private	string	inputData;
	
	//=========================================================================================
	protected override void Awake()
	{
		instance = this;
		base.Awake();
		// The keyboard starts with empty text when the screen is created.
		InputAssist.InitKeyBoard(string.Empty);
	}
	
	//=========================================================================================
	public override void ShowGUI()
	{
		GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();
	}

	//=========================================================================================
	protected override void Update ()
	{
		base.Update();
		
		// Polled every frame, so inputData always holds the latest keyboard text.
		inputData = InputAssist.UpdateKeyBoard();
		exsfInputFont.text = inputData;
	}
	
	//=========================================================================================
	public override void HideGUI()
	{
		base.HideGUI();
	}
	
	//=========================================================================================
	// 検索開始ボタン 
	public void ToSearch(GUICollider col)
	{
		int searchId = 0;
		// Empty or non-numeric input, or a number outside the int range, makes TryParse fail, and
		// nothing happens.
		if(int.TryParse(inputData, out searchId))
		{
			riquestIdsearchMatchingData(searchId);
		}
	}
	
	//=========================================================================================
	// 入力する場所を選択
	public void ToInput(GUICollider col)
	{
		InputAssist.OpenKeyBoard(false, string.Empty);
	}

	private void riquestIdsearchMatchingData (int searchId){
	}

	/// <summary>
	/// Updates the PVPManager matching list before opening the result screen, so the screen has the
	/// new data.
	/// </summary>
	private void pvpGetIdsearchMatchingSuccess(){
		print ("call pvpGetIdsearchMatchingSuccess");
		PVPManager.pvpMatchingListUpData ();
		 
		GUIMain.ReqScreen ("UIBattleMatchingResult", true);
	}

	
	private void pvpGetIdsearchMatchingError(){
		print ("call pvpGetIdsearchMatchingError");
	}
}
