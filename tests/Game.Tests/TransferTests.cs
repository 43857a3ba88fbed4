// The transfer code (GUITransfer, on the scene's GUI as the Player makes it), on the fixture of ApiJobTests.cs:
// issued in the support's TransferPrintDialog, typed on another device into the title's TransferInputDialog.
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	// the code issued is shown with the player's id; on another device a wrong code gets the game's alert and the
	// device stays its own player; the right one is taken (TransferCloseDialog) and the device's next sign-in is that player
	[Fact]
	public void ATransferCodeTypedOnAnotherDeviceHandsThePlayerOver()
	{
		new GameObject("GUI").AddComponent<GUITransfer>();
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_INFO));
		GameObject print = GUIMain.ShowCommonDialog(x => { }, "TransferPrintDialog", true);
		EngineHost.Step();
		print.GetComponent<TransferPrintDialog>().But_PrintCode();
		Frames(() => Shown(print, "V_CODE") == player.TransferCode);
		Assert.Equal(player.TransferCode, Shown(print, "V_CODE"));
		Assert.Equal(player.UserCode, Shown(print, "V_ID"));

		NpOAuthController.clearInitialized();
		Assert.True(NpOAuthController.oauthInitialize("other-device"));
		int own = NpOAuthController.getUserId();
		Assert.NotNull(Enter(player.UserCode, "00000000", "CMDConnectAlert"));
		CMDConnectAlert.instance.SendMessage("CommonBtnCallBack");
		Assert.Equal(own, server.State.AccountsByUuid["other-device"].UserId);

		Assert.NotNull(Enter(player.UserCode, player.TransferCode, "TransferCloseDialog"));
		NpOAuthController.clearInitialized();
		Assert.True(NpOAuthController.oauthInitialize("other-device"));
		Assert.Equal(player.UserId, NpOAuthController.getUserId());
	}

	// the title's transfer dialog: the id and the code typed on the keyboard, the check, the warning's OK; the dialog then shown
	GameObject Enter(string id, string code, string then)
	{
		var input = GUIMain.ShowCommonDialog(x => { }, "TransferInputDialog", true).GetComponent<TransferInputDialog>();
		EngineHost.Step();
		input.But_ModeID();
		Type(id);
		input.But_ModeCode();
		Type(code);
		input.But_CheckInput();
		GameObject warning = null;
		Frames(() => (warning = GameObject.Find("TransferWarningDialog")) != null);
		warning.transform.Find("Button0").GetComponent<GUICollider>().onTouchEnded(new Touch(), Vector2.zero, true);
		GameObject shown = null;
		Frames(() => (shown = GameObject.Find(then)) != null);
		return shown;
	}

	static void Type(string text)
	{
		TouchScreenKeyboard.current.Type(text);
		EngineHost.Step();
		EngineHost.Step();
	}

	static string Shown(GameObject dialog, string part)
	{
		return dialog.transform.Find(part).GetComponent<GameStringsFont>().text;
	}

	static void Frames(System.Func<bool> until)
	{
		for (int i = 0; i < 500 && !until(); i++) { EngineHost.Step(); System.Threading.Thread.Sleep(2); }
	}
}
