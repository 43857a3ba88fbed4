// The present box's dialogs, on the GUI scene of GuiTests.cs: a dialog that the present box opens
// (GUIViewPresentBox.SuccessGetPresentAll's PresentBoxListAllDialog) takes a touch on its button
// through the engine's Input, as the Player's typed tap does.
using UnityEngine;
using Xunit;

public class PresentBoxTests
{
	// The box stands in front (z -200) and its list panels' template parts are scaled to nothing;
	// those parts take no touch, so the dialog's button answers.
	[Fact]
	public void TheDialogOverThePresentBoxAnswersATouchOnItsButton()
	{
		GameObject gui = GuiTests.Scene();
		GameObject box = GUIManager.LoadCommonGUI("PresentBox/GUIViewPresentBox", gui);
		for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);
		Assert.Equal(-200f, box.transform.position.z);
		int answer = -1;
		GameObject dialog = GUIMain.ShowCommonDialog(x => answer = x, "PresentBoxListAllDialog", true);
		for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);

		Transform button = dialog.transform.Find("Button0");
		Vector3 at = gui.GetComponent<Camera>().WorldToScreenPoint(button.position);
		Input.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
		EngineHost.Step();
		Input.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
		EngineHost.Step();
		Input.SetTouches();
		for (int i = 0; i < 10; i++) EngineHost.Step(0.1f);
		Assert.Equal(0, answer);
	}
}
