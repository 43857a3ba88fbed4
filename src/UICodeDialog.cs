/*
 * Lets the player type a serial code and send it. Awake finds the barrier and the serial label,
 * clears the label and initialises the keyboard. Every frame, Update polls the keyboard, caches
 * its text and copies it to the label when the keyboard closes. It also keeps the barrier active
 * only while the keyboard is open. Sending posts the cached text; on success it reloads monster
 * data, shows a confirmation dialog and closes.
 */
using UnityEngine;
using System;

/// <summary>
/// //! PreRegister: Message: シリアル入力用のUI
/// </summary>
public class UICodeDialog : CommonDialog
{
	// スペルを取得するため
	GameStringsFont V_SERIAL = null;

	// 入力をブロックするバリア
	GameObject goBarrier = null;


	// キーボード状態取得用
	bool m_bKeyboardOpenPrev = false;
	/// <summary>
	/// This cached text, spaces included, is what But_SendSerial sends, even when the label was
	/// cleared.
	/// </summary>
	string m_pTextCache = string.Empty;
	bool m_bIsEmptyText = false;

	protected override void Awake()
	{
		base.Awake();
		foreach(Transform child in transform)
		{
			if(child.name == "_BARRIER")
			{
				goBarrier = child.gameObject;
			}
			else if(child.name == "Header")
			{
				//TEXTを取得
				V_SERIAL = child.FindChild("V_SERIAL").GetComponent<GameStringsFont>();

				if(V_SERIAL!=null)
					V_SERIAL.text = string.Empty;
		
			}
		}

		// キーボード初期化
		InputAssist.InitKeyBoard(string.Empty);
	}

	protected override void InitChild(Transform tran)
	{
		base.InitChild(tran);
	}

	// ダイアログを表示するとき
	public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
	{
		base.Show(f, sizeX, sizeY, aT);
	}

	protected override void Update()
	{
		base.Update();

		ProcessKeyboard();
	}

	private void ProcessKeyboard()
	{
		InputAssist.UpdateKeyBoard();

		m_pTextCache = InputAssist.GetKeyBoardText();
		m_bIsEmptyText = false;

		// スペース文字を除いて無ければ、Emptyとする
		m_bIsEmptyText = true;
		// Text counts as empty when it holds only spaces: "  " stays empty, while " a" stops at
		// index 1 as non-empty. Other whitespace, such as tabs, counts as content.
		for (int i=0; i < m_pTextCache.Length; ++i)
		{
			// 空白の場合は、次の文字列
			if (m_pTextCache[i] == ' ')
			{
				continue;
			}

			m_bIsEmptyText = false;
			break;
		}
		if (m_pTextCache == string.Empty)
		{
			m_bIsEmptyText = true;
		}

		// キーボードを閉じて、何も入力されていない場合
		if (!InputAssist.IsKeyBoardActive() && m_bKeyboardOpenPrev)
		{
			if (m_bIsEmptyText)
			{
				// キーボードを閉じた時に、入力が何も無かった場合
				if (V_SERIAL != null)
					V_SERIAL.text = string.Empty;
			}
			else
			{
				// キーボードを閉じた時に、文字列が書いてある場合
				if (V_SERIAL != null)
					V_SERIAL.text = m_pTextCache;
			}
		}


		// キーボード状況を更新
		if (InputAssist.IsKeyBoardActive())
		{
			m_bKeyboardOpenPrev = true;
		}
		else
		{
			m_bKeyboardOpenPrev = false;
		}


		// バリア制御
		if (goBarrier!=null)
		{
			if (InputAssist.IsKeyBoardActive())
			{
				goBarrier.SetActive(true);
			}
			else
			{
				goBarrier.SetActive(false);
			}
		}
	}


	// イベント
	public void But_OpenKeyboard()
	{
		Debug.Log("OpenKeyboard!!");
		InputAssist.OpenKeyBoard(false, string.Empty);
	}

	public void But_SendSerial()
	{
		// 通信になるので画面を遮蔽する
		Util.SetLocalZ(transform, -200);

		//! 送信
		APIAccessParameter pParam = new APIAccessParameter();
		pParam.m_oStrPreRegisterCode = m_pTextCache;

		// The success and failure handlers are given by name, so these strings must match the
		// names of the methods below.
		APIAgent.Instance.Access(APIAccessId.SYSTEM_SEND_PRE_REGISTER_CODE, this, "serialOK", "serialFAIL", pParam, false, false);
	}

	public void serialOK()
	{
		// シリアル送信後
		Singleton<MonsterManager>.Instance.setMonsterManagerData();

		//! 勝手に表示＆自閉
		GUIMain.ShowCommonDialog(null, "CodeDialogOK", true);
		ClosePanel();
	}
	public void serialFAIL()
	{
		// 失敗
		Debug.Log("Code FAILED!!");
	}
}
