/*
 * Runs an OAuth access as a state machine that is polled through Update. SetAccess moves it to
 * WAIT_LAUNCH_START, or straight to CHECK_OAUTH_STATUS when the agent asks for a dummy error. Only
 * LaunchProcessStarted leaves the wait step. The check step then polls NpOAuthController until it
 * reports an error or initialization. Success stores the user id and ends at once, an error shows
 * a dialog that ends the access when closed, and ending calls the client and resets.
 */
using System.Collections;
using UnityEngine;

public class APIAccessOAuth : APIAccessBase
{
    private enum STEP
    {
        INVALID = 0,
        WAIT_LAUNCH_START,
        CHECK_OAUTH_STATUS,
        SUCCESS,
        ERROR,
        WAIT_FOR_ERROR
    }

    /// <summary>
    /// INVALID means idle, and IsValid and IsBlockUI both read this step.
    /// </summary>
    private STEP m_eStep;
    private bool m_bDummyError;
    private int m_errorCode;

    public APIAccessOAuth()
    {
        Reset();
    }

    public override void Reset()
    {
        base.Reset();
        m_eStep = STEP.INVALID;
        m_bDummyError = false;
        m_errorCode = 0;
    }

    public override void SetAccess(Component client, string strSuccessCB, string strErrorCB)
    {
        Reset();
        base.SetAccess(client, strSuccessCB, strErrorCB);

        if (APIAgent.Instance.IsDummyOAuthError)
        {
            m_bDummyError = true;
            m_eStep = STEP.CHECK_OAUTH_STATUS;
        }
        else
        {
            m_eStep = STEP.WAIT_LAUNCH_START;
        }
    }

    public override bool IsValid()
    {
        return (m_eStep != STEP.INVALID);
    }

    public bool IsWaitLaunchStart()
    {
        return (m_eStep == STEP.WAIT_LAUNCH_START);
    }

    public override bool IsBlockUI()
    {
        // The UI is blocked only while waiting for launch or polling, not during SUCCESS or the
        // error steps.
        return (m_eStep == STEP.WAIT_LAUNCH_START || m_eStep == STEP.CHECK_OAUTH_STATUS);
    }

    public void LaunchProcessStarted()
    {
        if (m_eStep == STEP.WAIT_LAUNCH_START)
        {
            // ネイティブの起動開始イベントが上がる前に通信サクセスを通知されることを防止
            m_eStep = STEP.CHECK_OAUTH_STATUS;
        }
    }

    public override IEnumerator Update()
    {
        switch (m_eStep)
        {
            case STEP.WAIT_LAUNCH_START:
                break;

            case STEP.CHECK_OAUTH_STATUS:
                // While online with neither flag set, the step stays unchanged, so the check
                // repeats on the next Update.
                if (APIAgent.Instance.IsOnline)
                {
                    if (m_bDummyError || NpOAuthController.isInitializedErr())
                    {
                        m_errorCode = NpOAuthController.getInitializedErrCode();
                        SetOAuthError();
                    }
                    else if (NpOAuthController.isInitialized())
                    {
                        SetOAuthSuccess(NpOAuthController.getUserId());
                    }
                }
                else
                {
                    if (APIAgent.Instance.IsDummyOAuthError)
                    {
                        SetOAuthError();
                    }
                    else
                    {
                        // OAuth専用のオフライン処理はテスト向けのみ
                        SetOAuthSuccess(99999);
                    }
                }
                break;

            case STEP.SUCCESS:
                SetCallbackForSuccess();
                // 成功時のため自動でUI閉じる
                ActionForEnd(0);
                break;

            case STEP.ERROR:
                // Code 1 selects the first dialog, and any other code, including the 0 left by
                // Reset, gets the E-CL110 dialog.
                if (m_errorCode == 1)
                {
                    SetDialog("通信エラー", "通信エラーが発生しました。｜通信環境の良いところで｜再度アクセスしなおしてください。｜※Wi-Fi環境で繋がりにくい場合は通信設定を｜接続し直すかLTEか3Gで接続してください。",
                        "E-CL199", ActionForEnd, true, false);
                }
                else
                {
                    SetDialog("認証エラー", "サーバーの認証に失敗しました。｜申し訳ございませんが、エラーコードを｜記載の上お問い合わせください",
                        "E-CL110", ActionForEnd, true, false);
                }
                // Advancing keeps the dialog from being raised again on later ticks, and
                // ActionForEnd runs when the dialog closes.
                m_eStep = STEP.WAIT_FOR_ERROR;
                break;

            case STEP.WAIT_FOR_ERROR:
                break;
        }
        // No coroutine is returned, and all progress comes from repeated calls.
        return null;
    }

    private void SetOAuthSuccess(int userId)
    {
        APIAgent.Instance.SetUserId(userId);
        m_eStep = STEP.SUCCESS;
    }

    private void SetOAuthError()
    {
        m_eStep = STEP.ERROR;
    }

    private void ActionForEnd(int select)
    {
        CallbackForClient();
        // Reset runs after the callback and returns the step to INVALID, so IsValid turns false.
        Reset();
    }
}
