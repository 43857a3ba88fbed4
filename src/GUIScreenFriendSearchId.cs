/*
 * Shows the player's own user code and a keyboard-driven text field, and sends the typed text as a
 * friend search by ID. Start resets the keyboard buffer, and Update copies the keyboard text into
 * the input label every frame. SearchButton asks APIAgent for FRIEND_SEARCH_BY_ID and names the
 * callbacks as strings. SearchConnectSuccess reads the result list from masterDataManager and
 * either shows a not-found dialog or a confirmation dialog whose OK sends a friend request for the
 * first result.
 */
using System.Security.Cryptography;
using UnityEngine;

public class GUIScreenFriendSearchId : GUIScreen
{
	/// <summary>
	/// Set in Awake and reset to null in OnDestroy.
	/// </summary>
	public static GUIScreenFriendSearchId instance = null;

	[SerializeField] private GameStringsFont exsfPlayerIdFont = null;
	[SerializeField] private GameStringsFont exsfInputFont = null;
	
	// =========================================================================================
	// Uniyt Frame Method
	// =========================================================================================
	protected override void Awake()
	{
		base.Awake();
		instance = this;
	}

	protected override void Start()
	{
		base.Start();

		// Starting the keyboard with an empty string makes the search field begin blank each time
		// the screen starts.
		InputAssist.InitKeyBoard(string.Empty);
		
		if (null != exsfPlayerIdFont) 
		{
			exsfPlayerIdFont.text = masterDataManager.Instance.userDataInfo.UserCode;
		}
	}

	protected override void Update()
	{
		base.Update();
		
		// Polled every frame, so the label follows the keyboard text while it is typed.
		exsfInputFont.text = InputAssist.UpdateKeyBoard();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}

	// =========================================================================================
	// パブリックメソッド
	// =========================================================================================
	/// <summary>
	/// GUIを表示する
	/// </summary>
	public override void ShowGUI()
	{
		base.ShowGUI();
		GUIFaceIndicator.instance.HideLocator(false);
	}

	/// <summary>
	/// GUIを非表示にする
	/// </summary>
	public override void HideGUI()
	{
		base.HideGUI();
	}

	// =========================================================================================
	// プライベートメソッド
	// =========================================================================================
	private void SearchButton()
	{
		// An empty entry sends no request; the text is not trimmed, so any non-empty string is
		// sent as typed.
		if (0 < InputAssist.GetKeyBoardText().Length) {
			APIAccessParameter param = new APIAccessParameter();
			param.m_oStrFriendCodeForSearch = InputAssist.GetKeyBoardText();
			// The callbacks are given by name, so renaming SearchConnectSuccess or
			// SearchConnectError means changing these strings too.
			APIAgent.Instance.Access(APIAccessId.FRIEND_SEARCH_BY_ID, this, "SearchConnectSuccess", "SearchConnectError", param, false, false);
		}
	}

	private void SearchConnectSuccess()
	{
		// Zero results open the error dialog; otherwise only the first entry of the list is used.
		if (masterDataManager.Instance.userFriend.searchResultList.Count == 0) {

			// The dialog's colour and texts are static fields, set here before the dialog is
			// opened.
			FriendCommonDialog.MainColor = new Color32(250, 108, 02, 255);
			FriendCommonDialog.MainTitle = "ID検索エラー";
			FriendCommonDialog.MainMessage = "そのIDのユーザーは見つかりませんでした\n再度IDを確認して入力しなおして下さい";
			FriendCommonDialog.CloseMessage = "OK!";

			GUIMain.ShowCommonDialog(null, "FriendCommonDialog", true);

		} else {
			
			FriendRequestConfirmationDialog.friendData = masterDataManager.Instance.userFriend.searchResultList[0];
			
			GUIMain.ShowCommonDialog(
					(result) => {
						// Only result 1 sends the request; any other result closes the dialog with
						// no call.
						if (result == 1)	//　OK
						{
							APIAccessParameter param = new APIAccessParameter();
							param.m_naFriendTargetUserIds = new int[1];
							// searchResultList[0] is read when OK is pressed, not when the dialog
							// opened.
							param.m_naFriendTargetUserIds[0] = masterDataManager.Instance.userFriend.searchResultList[0].UserId;
							// 配列 (m_naFriendTargetUserIds) を送るのは一括申請 (FRIEND_REQUEST は m_nFriendTargetUserId を送る)
							APIAgent.Instance.Access(APIAccessId.FRIEND_REQUEST_AT_ONCE, this, "RequestConnectSuccess", "RequestConnectError", param, false, false);
						}
					},
			"FriendFoundDialog", true);
		}
	}

	private void SearchConnectError()
	{
	}

	private void RequestConnectSuccess()
	{
		// MainTitle is not assigned here, so the dialog keeps whatever title was last set on
		// FriendCommonDialog.
		FriendCommonDialog.MainColor = new Color32(255, 255, 255, 255);
		FriendCommonDialog.MainMessage = "フレンド申請しました。";
		FriendCommonDialog.CloseMessage = "とじる";

		GUIMain.ShowCommonDialog(null, "FriendCommonDialog", true);
	}

	private void RequestConnectError()
	{
	}

	private void OpenKeyBoard()
	{
		InputAssist.OpenKeyBoard(false, "");
	}

	// --------------------------------------------
	// ボタンイベント関係

	// Backボタン( + IOSのハードボタン)
	public void ButtonBack()
	{
		GUIMain.BackScreen(true);
	}

	// ヘルプボタン
	public void ButtonHelp()
	{
		// Help opens only when GUITitle.checkTitleHelp returns true; otherwise the button only
		// writes a log line.
		if(GUITitle.instance.checkTitleHelp()){
			Debug.Log("SHOW HELP!!");
			GUITitle.instance.ButtonHelp();
		} else {
			Debug.Log("HELP URL INVALID!!");
		}
	}

}
