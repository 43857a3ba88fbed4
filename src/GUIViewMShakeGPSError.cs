/*
 * Dialog view that registers itself as the static instance while alive, starts at zero scale,
 * shows its dialog when displayed, and closes the view once hiding finishes.
 */
using UnityEngine;

public class GUIViewMShakeGPSError : GUICommonMultiViewAppend
{
	public static GUIViewMShakeGPSError instance;

	public GUIViewMShakeGPSError()
	{
	}

	void Awake()
	{
		instance = this;
		base.Awake();
		transform.localScale = new Vector3(0f, 0f, 0f);
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
		ShowDialog();
	}

	public void PushCloseButton()
	{
		HideDialog(0f);
	}

	// ダイアログを消し終わる
	public void FinishHide()
	{
		CloseView();
	}

	void OnDestroy()
	{
		base.OnDestroy();
		instance = null;
	}
}
