/*
 * Numeric keypad dialog: each digit button fills the next display slot in DispArry until all are
 * used. The OK button is enabled only when no slot or every slot has been filled. OK or cancel
 * hands the result to the registered callbacks, then shrinks the window and destroys it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GUIViewMultiplayNumberInput : GUICommonMultiView
{
	[SerializeField]
	private GameObject mBarrierObj = null;
	[SerializeField]
	private GameObject mOkObj = null;

	//関数ポインタ
	private Action<string> CompleteNumber = null;
	private Action<int> ButtonOkAction = null;
	private Action ButtonCancelAction = null;

	/// <summary>
	/// Entered digits packed so that the i-th press sits at 10^i; colum counts presses.
	/// </summary>
	private int Dispnum = 0;
	private int colum = 0;

	public int RealNum { get; private set; }
	public string RealString { get; private set; }
	[SerializeField]
	public List<GameObject> DispArry;

	public void SetActionOK(Action<int> okaction)
	{
		ButtonOkAction = okaction;
	}
	public void SetActionCancel(Action cancelaction)
	{
		ButtonCancelAction = cancelaction;
	}

	//初期化
	void Awake()
	{
		base.Awake();

		// ButtonNumClear's UpdateNum enables OK again straight away, since no digits are entered
		// yet.
		SetActiveForOk(false);
		ButtonNumClear();
	}

	void Start()
	{
		UpdateNum();
	}

	void OnDestroy()
	{
		base.OnDestroy();
	}

	// 表示
	public override void ShowGUI()
	{
		base.ShowGUI();
	}
	public void CloseView()
	{
	}
	public void FinishShow()
	{
	}
	public void FinishHide()
	{
		//Viewを見えなくする
		gameObject.SetActive( false );
	}

	public bool IsEnd()
	{
		if (colum < DispArry.Count)
		{
			return false;
		}
		return true;
	}

	private void ButtonNum(int num)
	{
		if (colum < DispArry.Count)
		{
			// Pressing 1, 2, 3 gives Dispnum 1 + 20 + 300 = 321 and colum 3; presses beyond
			// DispArry.Count are ignored.
			int col = (int)System.Math.Pow(10, colum);
			Dispnum += col * num;
			colum++;
			UpdateNum();
		}
	}

	private void UpdateNum()
	{
		int num = Dispnum;
		int i = 0;
		for (i = 0; i < colum && i < DispArry.Count; ++i)
		{
			GameStringsFont font = DispArry[i].GetComponent<GameStringsFont>();
			int col = num % 10;
			num /= 10;
			font.text = col.ToString();
		}
		for (; i < DispArry.Count; ++i)
		{
			GameStringsFont font = DispArry[i].GetComponent<GameStringsFont>();
			font.text = "-";
		}
		// Reads digits back lowest first, so RealString lists them in press order and unfilled
		// slots become trailing zeros: with 4 slots and Dispnum 321, RealString is "1230" and
		// RealNum 1230 once the final division removes the extra factor of 10.
		if (colum > 0)
		{
			RealNum = 0;
			RealString = string.Empty;
			num = Dispnum;
			for (int j = 0; j < DispArry.Count; ++j)
			{
				RealNum += num % 10;
				RealNum *= 10;
				RealString += (num % 10).ToString();
				num /= 10;
			}
			RealNum /= 10;
		}

		// The barrier turns on once every slot is filled; OK is usable with no digits (RealNum -1,
		// RealString "----" from the clear) or with a full entry, never with a partial one.
		if (colum < DispArry.Count)
		{
			mBarrierObj.SetActive(false);
			if (colum <= 0)
			{
				SetActiveForOk(true);
			}
			else
			{
				SetActiveForOk(false);
			}
		}
		else
		{
			mBarrierObj.SetActive(true);
			SetActiveForOk(true);
		}
	}

	/// <summary>
	/// A disabled OK greys its border and every child font to 0.4; enabling it restores white.
	/// </summary>
	private void SetActiveForOk(bool isActive)
	{
		mOkObj.GetComponent<GUICollider>().activeCollider = isActive;
		Color[] color = new Color[] { new Color(0.4f, 0.4f, 0.4f, 1), new Color(1, 1, 1, 1) };
		int flag = isActive ? 1 : 0;
		mOkObj.GetComponent<exSpriteBorder>().color = color[flag];
		exSpriteFont[] sFonts = mOkObj.GetComponentsInChildren<exSpriteFont>();
		foreach (exSpriteFont sFont in sFonts)
		{
			sFont.topColor = sFont.botColor = color[flag];
		}
	}
	void ButtonNum0()
	{
		ButtonNum(0);
	}
	void ButtonNum1()
	{
		ButtonNum(1);
	}
	void ButtonNum2()
	{
		ButtonNum(2);
	}
	void ButtonNum3()
	{
		ButtonNum(3);
	}
	void ButtonNum4()
	{
		ButtonNum(4);
	}
	void ButtonNum5()
	{
		ButtonNum(5);
	}
	void ButtonNum6()
	{
		ButtonNum(6);
	}
	void ButtonNum7()
	{
		ButtonNum(7);
	}
	void ButtonNum8()
	{
		ButtonNum(8);
	}
	void ButtonNum9()
	{
		ButtonNum(9);
	}
	/// <summary>
	/// RealNum and RealString keep these reset values until a digit is pressed, because UpdateNum
	/// recomputes them only when colum is above zero.
	/// </summary>
	void ButtonNumClear()
	{
		Dispnum = 0;
		colum = 0;
		RealNum = -1;
		RealString = "----";
		UpdateNum();
	}


	/// <summary>
	/// The string callback runs before the int callback, then the window closes.
	/// </summary>
	void BUttonOk()
	{
		if (CompleteNumber != null)
		{
			CompleteNumber(RealString);
		}
		if (ButtonOkAction != null)
		{
			ButtonOkAction(RealNum);
		}
		WindowClose();
	}

	/// <summary>
	/// キャンセルボタンが担う作業
	/// </summary>
	void ButtonClose()
	{
		if (ButtonCancelAction != null)
		{
			ButtonCancelAction();
		}
		WindowClose();
	}

	/// <summary>
	/// 関数ポインタ以外のキャンセルボタンの行動
	/// </summary>
	private void WindowClose()
	{
		// Shrinks to 0.01 over 0.16s, after which DestroyWindow removes the whole object.
		Hashtable table = new Hashtable();
		table.Add("x", 0.01f);
		table.Add("y", 0.01f);
		table.Add("time", 0.16f);
		table.Add("delay", 0);
		table.Add("easeType", "easeInSine");
		table.Add("oncompletetarget", base.gameObject);
		table.Add("oncomplete", "DestroyWindow");
		table.Add("islocal", true);
		// 時間と等倍で縮める
		iTween.ScaleTo(base.gameObject, table);
	}

	void DestroyWindow()
	{
		Destroy( gameObject );
	}


	public void SetApplyNum(Action<string> call_num_end)
	{
		CompleteNumber = call_num_end;
	}

}
