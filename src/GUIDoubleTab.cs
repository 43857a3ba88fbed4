/*
 * Runs a two-tab switch. During child initialization it finds the "LeftTab" and "RightTab" objects
 * and their text children. SetTabParam stores each tab's label and touch callback. SelectTab
 * moves, re-skins, enables and recolors the tabs so that the chosen one sits in front and cannot
 * be pressed again. Labels reach the fonts only in ShowGUI.
 */
using UnityEngine;

public class GUIDoubleTab : GUICollider
{
	private GameObject goLeftTag;
	private GameObject goRightTag;

	private GUICollider csLeftTag;
	private GUICollider csRightTag;

	private exSpriteBorder sprLeftTag;
	private exSpriteBorder sprRightTag;

	private exSpriteFont LeftTagText;
	private GameStringsFont LeftTagTextFont;
	private exSpriteFont RightTagText;
	private GameStringsFont RightTagTextFont;

	private string _leftText;
	private string _rightText;

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);

		// 子以下探さなくても、tranの名前で判定できっぞ
		if(goLeftTag == null && tran.name == "LeftTab")
		{
			goLeftTag = tran.gameObject;
			csLeftTag = goLeftTag.GetComponent<GUICollider>();
			sprLeftTag = goLeftTag.GetComponent<exSpriteBorder>();
		}
		else
		if(goRightTag == null && tran.name == "RightTab")
		{
			goRightTag = tran.gameObject;
			csRightTag = goRightTag.GetComponent<GUICollider>();
			sprRightTag = goRightTag.GetComponent<exSpriteBorder>();
		}

		// Labels are searched only among the direct children of the transform passed in, so they
		// must sit one level below such a transform.
		foreach(Transform child in tran)
		{
			if(LeftTagText == null && child.name == "LEFT_TEXT")
			{
				LeftTagText = child.GetComponent<exSpriteFont>();
				LeftTagTextFont = child.GetComponent<GameStringsFont>();
			}
			else
			if(RightTagText == null && child.name == "RIGHT_TEXT")
			{
				RightTagText = child.GetComponent<exSpriteFont>();
				RightTagTextFont = child.GetComponent<GameStringsFont>();
			}
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();

		// とりあえず表示のタイミングで文字列をセット。
		if(LeftTagText != null && LeftTagTextFont != null)
		{
			LeftTagTextFont.text = _leftText;
		}

		if(RightTagText != null && RightTagTextFont != null)
		{
			RightTagTextFont.text = _rightText;
		}
	}


	// 左か右を選択する
	public void SelectTab(int num)
	{
		// Values other than 0 and 1 change nothing. The chosen tab moves to z -10, in front of the
		// other at -5. Its collider is turned off so only the other tab responds, and its label
		// takes the highlight colour while the other label turns white.
		switch(num)
		{
			case 0: 	// 左を選択
				// 左は手前、右は奥に
				Vector3 vec = goLeftTag.transform.localPosition;
				vec.z = -10;
				goLeftTag.transform.localPosition = vec;

				vec = goRightTag.transform.localPosition;
				vec.z = -5;
				goRightTag.transform.localPosition = vec;

				// 画像差し替え
				Ex2DUtil.ChangeSpriteExSpriteBorder(sprLeftTag, "CommonUI01_btn_sw_off_left");
				Ex2DUtil.ChangeSpriteExSpriteBorder(sprRightTag, "CommonUI01_btn_sw_on_right");

				// 有効・無効を切り替える
				csLeftTag.activeCollider = false;
				csRightTag.activeCollider = true;

				//文字色差し替え
				LeftTagText.topColor = new Color(1,0.9254902f,0.26666668f,1);
				LeftTagText.botColor = new Color(1,0.9254902f,0.26666668f,1);
				RightTagText.topColor = new Color(1,1,1,1);
				RightTagText.botColor = new Color(1,1,1,1);

				break;

			case 1:		// 右を選択
				vec = goLeftTag.transform.localPosition;
				vec.z = -5;
				goLeftTag.transform.localPosition = vec;

				vec = goRightTag.transform.localPosition;
				vec.z = -10;
				goRightTag.transform.localPosition = vec;

				Ex2DUtil.ChangeSpriteExSpriteBorder(sprLeftTag, "CommonUI01_btn_sw_on_left");
				Ex2DUtil.ChangeSpriteExSpriteBorder(sprRightTag, "CommonUI01_btn_sw_off_right");

				csLeftTag.activeCollider = true;
				csRightTag.activeCollider = false;

				//文字色差し替え
				LeftTagText.topColor = new Color(1,1,1,1);
				LeftTagText.botColor = new Color(1,1,1,1);
				RightTagText.topColor = new Color(1,0.9254902f,0.26666668f,1);
				RightTagText.botColor = new Color(1,0.9254902f,0.26666668f,1);

				break;
		}
	}

	// タブのテキストを変更する
	public void SetTabParam(string leftText, string rightText, GameObject leftSendObject, string leftFuncInvoke, GameObject rightSendObject, string rightFuncInvoke)
	{
		_leftText = leftText;
		_rightText = rightText;

		// InitChild must already have bound both tabs, because csLeftTag and csRightTag are used
		// without a check.
		csLeftTag.CallBackClass = leftSendObject;
		csLeftTag.MethodToInvoke = leftFuncInvoke;
		csRightTag.CallBackClass = rightSendObject;
		csRightTag.MethodToInvoke = rightFuncInvoke;

		// ShowGUI then HideGUI pushes the new labels into the fonts and leaves the tabs hidden;
		// Show() afterwards displays them.
		ShowGUI();
		HideGUI();
	}

	public void Show ()
	{
		base.ShowGUI ();
	}

	public void Hide ()
	{
		HideGUI ();
	}
}
