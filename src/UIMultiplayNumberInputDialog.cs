/*
 * Runs a room-number keypad that builds ten number keys and five digit slots from hidden
 * templates, then fills the slots left to right as keys are pressed. m_InputNumberTarget is the
 * index of the next empty slot, and it drives both the underscore marker and the OK button state.
 * The OK button is enabled only when all five digits are entered and their value is above zero.
 * Pressing OK sends the number to APISocketMatching, and on success the room dialog opens with the
 * same number, which is read back from the slots.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class UIMultiplayNumberInputDialog : UIDialog
{
	/// <summary>
	/// Five digits give at most 99999, which fits easily in the int that GetInputNumber builds.
	/// </summary>
	private const int	MAX_INPUT_NUMBER_DIGIT	= 5;

	// ゲームオブジェクト

	[SerializeField]
	private GameObject	m_NumKeyObj;		// NumKey

	[SerializeField]
	private GameObject	m_InputNumberObj;	// 入力数字

	[SerializeField]
	private GameObject	m_OkButtonObj;		// OKところ

	// 入力する数字表示
	private List<GameObject>	m_NumKeyObjList			= new List<GameObject>();
	// 入力した数字表示
	private List<GameObject>	m_InputNumberObjList	= new List<GameObject>();
	// 数字の下にある_
	private List<GameObject>	m_InputNumberUnderObjList	= new List<GameObject>();
	// ルームの数字を入力している数
	private int					m_InputNumberTarget	= 0;

	private void		Start()
	{
		Initialize();
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	// 初期化.
	private void		Initialize()
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject obj = Instantiate(m_NumKeyObj) as GameObject;
			// Keys are labelled 1 to 9 and then 0, so the last key (i=9) carries 0.
			int Number = (i + 1) % 10;
			
			obj.transform.parent = m_NumKeyObj.transform.parent;
			obj.transform.localPosition = m_NumKeyObj.transform.localPosition;
			obj.transform.localScale = m_NumKeyObj.transform.localScale;
			// Lays the keys out three to a row, 100 units apart, with each row 100 units lower;
			// i=9 lands at (0,-300), alone under the 1 key.
			obj.transform.localPosition += new Vector3((i % 3) * 100, (i / 3) * -100, 0);
			obj.transform.FindChild("NumText").GetComponent<GameStringsFont>().text = Number.ToString();
			// The callback names the method as a string and passes Number to it, so renaming
			// ButtonInputNumber silently breaks the keys.
			obj.GetComponent<UIButtonTween>().CallbackOnClick.Add(new EventDelegate(this, "ButtonInputNumber", Number));

			m_NumKeyObjList.Add(obj);
		}
		// The template is hidden once cloned, so only the clones are shown.
		m_NumKeyObj.SetActive(false);

		for (int i = 0; i < MAX_INPUT_NUMBER_DIGIT; i++)
		{
			GameObject obj = Instantiate(m_InputNumberObj) as GameObject;
			
			obj.transform.parent = m_InputNumberObj.transform.parent;
			obj.transform.localPosition = m_InputNumberObj.transform.localPosition;
			obj.transform.localScale = m_InputNumberObj.transform.localScale;
			obj.transform.localPosition += new Vector3(i * 40, 0, 0);
			obj.GetComponent<GameStringsFont>().text = "-";
			m_InputNumberObjList.Add(obj);

			// Each digit clone must have an "UnderBar" child; its index in this list matches the
			// digit's index in m_InputNumberObjList.
			GameObject objUnder = obj.transform.FindChild("UnderBar").gameObject;
			m_InputNumberUnderObjList.Add(objUnder);
		}
		m_InputNumberObj.SetActive(false);

		// This must run after both lists are filled, because ButtonInputClear indexes the first
		// underbar.
		ButtonInputClear();
	}
	
	// 入力された数字を返す.
	private int			GetInputNumber()
	{
		int Number = 0;

		// 全て入力されていたら
		if (m_InputNumberTarget >= MAX_INPUT_NUMBER_DIGIT)
		{
			// 入力された数字を計算
			for (int i = 0; i < m_InputNumberObjList.Count; i++)
			{
				// This only runs when every slot holds a digit rather than the "-" placeholder.
				string OneNumber = m_InputNumberObjList[i].GetComponent<GameStringsFont>().text;
				// Digits accumulate left to right; slots 0,1,2,3,4 give 1234.
				Number *= 10;
				Number += System.Convert.ToInt32(OneNumber);
			}
		}

		return Number;
	}

	// 数字を入力
	private void		ButtonInputNumber(int Number)
	{
		Debug.Log("ButtonInputNumber : " + Number);

		// Presses after the fifth digit are ignored, so a full entry stays unchanged until it is
		// cleared.
		if (m_InputNumberTarget < MAX_INPUT_NUMBER_DIGIT)
		{
			m_InputNumberObjList[m_InputNumberTarget].GetComponent<GameStringsFont>().text = Number.ToString();
			m_InputNumberUnderObjList[m_InputNumberTarget].SetActive(false);
			m_InputNumberTarget++;
			
			// 次の数字に_を表示させる
			if (m_InputNumberTarget < m_InputNumberUnderObjList.Count)
			{
				m_InputNumberUnderObjList[m_InputNumberTarget].SetActive(true);
			}
		}

		// 全て入力済みで、０ではない.
		if (m_InputNumberTarget >= MAX_INPUT_NUMBER_DIGIT && GetInputNumber() > 0)
		{
			// OKボタンを有効に.
			EnableOkButton(true);
		}
	}

	// 入力された数字をクリア
	private void		ButtonInputClear()
	{
		// 入力した数字をクリア 
		foreach (GameObject obj in m_InputNumberObjList)
		{
			obj.GetComponent<GameStringsFont>().text = "-";
		}
		// 下棒非表示
		foreach (GameObject obj in m_InputNumberUnderObjList)
		{
			obj.SetActive(false);
		}
		m_InputNumberTarget = 0;
		// 先頭に_を表示
		m_InputNumberUnderObjList[m_InputNumberTarget].SetActive(true);

		// ＯＫボタンを無効.
		EnableOkButton(false);
	}

	// ＯＫボタンを押したら、APIに数字を送る
	private void		ButtonOk()
	{
		int roomNumber = GetInputNumber();

		Debug.Log("roomNumber : " + roomNumber);

		// The callbacks run later, and OnSuccessGetDetail reads the number again from the slots,
		// so the slots must not be cleared in between.
		APISocketMatching.Instance.GetRoomDetail(0, roomNumber, OnSuccessGetDetail, OnErrorGetDetail);
	}

	private void		OnSuccessGetDetail(object obj)
	{
		APISocketCallbackMatchingGetRoomDetail matchingGetRoomDetail = obj as APISocketCallbackMatchingGetRoomDetail;

		UIDialog dialog = RsGUIManager.ReqDialog("UIMultiPlayRoomDialog");
		dialog.GetComponent<UIMultiRoomDialog>().SetupRoomDetail(matchingGetRoomDetail, GetInputNumber());
	}

	private void		OnErrorGetDetail(APISocketError error)
	{
	}

	// OKボタンを有効に
	private void EnableOkButton(bool Enable)
	{
		// Disabling the collider is what blocks clicks; the grey tint only shows the state.
		m_OkButtonObj.GetComponent<BoxCollider2D>().enabled = Enable;

		Color col;
		if (Enable)
		{
			col = new Color(1, 1, 1, 1);
		}
		else
		{
			col = new Color(0.5f, 0.5f, 0.5f, 1);
		}

		m_OkButtonObj.GetComponent<UISprite>().color = col;
		m_OkButtonObj.transform.FindChild("Label").GetComponent<UILabel>().color = col;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();

		// After the base back handling, the top multiplayer dialog is requested.
		RsGUIManager.ReqDialog("UIMultiPlayTopDialog");
	}
}
