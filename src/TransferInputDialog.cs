/*
 * Lets the player type a user code and a transfer code through the on-screen keyboard helper
 * InputAssist, then passes both to GUITransfer after a warning dialog. Pressing a field's button
 * moves m_eMode from INPUT_NONE to that field and opens the keyboard seeded with that field's
 * stored text. Each Update then copies the keyboard text, cut to 20 characters, into the matching
 * string and label, until the keyboard closes and the mode returns to INPUT_NONE. Only one field
 * can be edited at a time, because both buttons require INPUT_NONE first.
 */
using UnityEngine;
using System;

public class TransferInputDialog : CommonDialog
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to the live dialog or is null.
    /// </summary>
    public static TransferInputDialog instance;

    private GameStringsFont V_ID;
    private GameStringsFont V_CODE;
    /// <summary>
    /// Records which field the keyboard is feeding; Update and both buttons read it, and only the
    /// buttons move it away from INPUT_NONE.
    /// </summary>
    public eMODE m_eMode = eMODE.INPUT_NONE;

    private int m_sStringID = -1;
    private string m_pStringCode = string.Empty;
	/// <summary>
	/// Shown in V_ID and sent as the first argument of SendTransferCode; m_pStringCode goes with
	/// V_CODE as the second.
	/// </summary>
	private string m_pStringUserCode = string.Empty;
	public enum eMODE : int{
		INPUT_ID = 0,
		INPUT_CODE,
		INPUT_NONE,
	};


    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    public void Start()
    {
        // Children named V_ID and V_CODE are expected under this transform; the null checks below
        // only cover a missing GameStringsFont component.
        V_ID = transform.FindChild("V_ID").GetComponent<GameStringsFont>();
        V_CODE = transform.FindChild("V_CODE").GetComponent<GameStringsFont>();
        // Resets the keyboard helper to empty text, and both labels start on the grey placeholder
        // until input arrives.
        InputAssist.InitKeyBoard(string.Empty);
        if (V_ID != null)
        {
            V_ID.text = "入力してください";
            V_ID.GetComponent<TextMesh>().color = Color.grey;
        }
        if (V_CODE != null)
        {
            V_CODE.text = "入力してください";
            V_CODE.GetComponent<TextMesh>().color = Color.grey;
        }
    }

    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);
    }

    public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
    {
        base.Show(f, sizeX, sizeY, aT);
    }

    protected override void Update()
    {
        base.Update();
        // The helper is polled every frame, before its state is read below.
        InputAssist.UpdateKeyBoard();
        if (m_eMode == eMODE.INPUT_ID)
        {
            if (InputAssist.IsKeyBoardActive())
            {
                string pIn = InputAssist.GetKeyBoardText();
                LimitText(out m_pStringUserCode, pIn, 20);
                if (V_ID != null)
                {
                    // Empty input falls back to the grey placeholder; non-empty text is shown in
                    // black.
                    if (m_pStringUserCode == string.Empty)
                    {
                        V_ID.text = "入力してください";
                        V_ID.GetComponent<TextMesh>().color = Color.grey;
                    }
                    else
                    {
                        V_ID.text = m_pStringUserCode;
                        V_ID.GetComponent<TextMesh>().color = Color.black;
                    }
                }
            }
            else
            {
                // Closing the keyboard ends editing, and the stored text is kept for the next edit
                // or for sending.
                m_eMode = eMODE.INPUT_NONE;
            }
        }
        else if (m_eMode == eMODE.INPUT_CODE)
        {
            if (InputAssist.IsKeyBoardActive())
            {
                string pIn = InputAssist.GetKeyBoardText();
                LimitText(out m_pStringCode, pIn, 20);
                if (V_CODE != null)
                {
                    if (m_pStringCode == string.Empty)
                    {
                        V_CODE.text = "入力してください";
                        V_CODE.GetComponent<TextMesh>().color = Color.grey;
                    }
                    else
                    {
                        V_CODE.text = m_pStringCode;
                        V_CODE.GetComponent<TextMesh>().color = Color.black;
                    }
                }
            }
            else
            {
                m_eMode = eMODE.INPUT_NONE;
            }
        }
        else if (m_eMode == eMODE.INPUT_NONE)
        {
        }
    }

    /// <summary>
    /// Copies at most sLimit leading characters of pIn. For a 25-character input and a limit of 20,
    /// the loop runs 20 times and pOut gets characters 0 to 19. Shorter input is copied whole, and
    /// empty input gives an empty string.
    /// </summary>
    private void LimitText(out string pOut, string pIn, int sLimit)
    {
        pOut = string.Empty;
        int len = pIn.Length;
        len = Math.Min(len, sLimit);
        len = Math.Max(len, 0);
        for (int i = 0; i < len; i++)
        {
            pOut += pIn[i];
        }
    }

    public void But_ModeID()
    {
        if (m_eMode == eMODE.INPUT_NONE)
        {
            m_eMode = eMODE.INPUT_ID;
            // Seeding with the stored user code lets the player continue editing rather than start
            // over.
            InputAssist.InitKeyBoard(m_pStringUserCode);
            InputAssist.OpenKeyBoard(false, string.Empty);
        }
        else
        {
            Debug.Log("Close Keyboard first!!");
        }
    }

    public void But_ModeCode()
    {
        if (m_eMode == eMODE.INPUT_NONE)
        {
            m_eMode = eMODE.INPUT_CODE;
            InputAssist.InitKeyBoard(m_pStringCode);
            InputAssist.OpenKeyBoard(false, string.Empty);
        }
        else
        {
            Debug.Log("Close Keyboard first!!");
        }
    }

    new private void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
    }

    public void But_CheckInput()
    {
        bool bError = false;
        if (bError == true)
        {
            Debug.Log("TransferInput ERROR!!");
        }
        else
        {
            // Closes this dialog and then shows the warning dialog. A callback result of 0 sends
            // both codes via GUITransfer, 1 opens TransferInputDialog again by name, and other
            // values do nothing.
            ClosePanel(true);
            GUIMain.ShowCommonDialog((int x) =>
            {
                if (x == 0)
                {
                    GUITransfer.SendTransferCode(m_pStringUserCode, m_pStringCode);
                }
                if (x == 1)
                {
                    GUIMain.ShowCommonDialog((int y) =>
                    {
                        return;
                    }, "TransferInputDialog", true);
                }
                return;
            }, "TransferWarningDialog", true);
        }
    }


}
