/*
 * Asks whether to start the quest now, and when restNum is positive it also says how many more
 * players could still join. On "yes" it closes itself and then runs the callback given to
 * Initialize; on "no" it only closes.
 */
using System;
using UnityEngine;


public class UIMultiPlayRoomConfirmStartDialog : UIDialog
{
    [SerializeField]
    private UILabel textField;

    private const String TEXT_START = "このままクエストを開始しますか?";
    private const String TEXT_START_NUM_PRE = "あと[00FF00]";
    private const String TEXT_START_NUM_POST = "人[FFFFFF]参加することができます\nこのままクエストを開始しますか?";

    private Action m_callbackOk;

    public void Initialize(Action callbackOk, int restNum)
    {
        m_callbackOk = callbackOk;

        if (restNum <= 0)
        {
            textField.text = TEXT_START;
            return;
        }
        textField.text = TEXT_START_NUM_PRE + restNum.ToString() + TEXT_START_NUM_POST;
    }

    // 「はい」が押された
    void OnPressOk()
    {
        this.OnClick_BackButton();
        if (m_callbackOk != null)
        {
            m_callbackOk();
        }
    }

    // 「いいえ」が押された
    void OnPressNo()
    {
        this.OnClick_BackButton();
    }
}
