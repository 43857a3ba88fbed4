/*
 * Confirmation dialog that shows the comment about to be sent, wrapped by AutoLineFeed. Show takes
 * the comment from the profile screen when that screen exists and is active, and otherwise from
 * the comment screen. InitChild finds the text component by child name.
 */
using UnityEngine;
using System;

public class CommentSendDialog : CommonDialog
{
    bool isClose = false;

    GameStringsFont m_pCommentMessage;
    
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);
        if (tran.name == "CommentMsg") 
        {
            m_pCommentMessage = tran.GetComponent<GameStringsFont>();
        }
    }

    /// <summary>
    /// Wraps the same way as ChangeProfileDialog.AutoLineFeed, but the character cap comes from
    /// sLIMIT instead of being fixed at 50. Example: with sLIMIT 60, input indices 0 to 59 are
    /// kept; at a sixty-first character the loop logs a message and stops.
    /// </summary>
    public void AutoLineFeed(string pIn , out string pOut,int sCHECKLINE,int sLIMIT =50)
    {
        float totalLine = 0.0f;
        string tempText = String.Empty;

        for (int i = 0; i < pIn.Length; i++)
        {
            // Line breaks in the input count toward the cap.
            if (i >= sLIMIT)
            {
                Debug.Log("--[TORTADOR] Max Character 50 is reached!!!");
                break;
            }
            char tempChar = pIn[i];
            if (tempChar == '\n')
            {
                totalLine = 0.0f;
            }
            else
            {
                if (totalLine >= sCHECKLINE * 2)
                {
                    totalLine = 0.0f;
                    tempText += "\n";                        
                }

                System.Text.Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
                // Each character is measured on its own: two or more UTF-8 bytes count 2 width
                // units, a single byte counts 1.5.
                if (enc.GetByteCount((string.Empty+tempChar).ToString()) >= 2)
                {
                    totalLine += 2;            
                }
                else
                {
                    totalLine += 1.5f;
                }

                tempText +=  tempChar;
            }
        }
        pOut = tempText;
    }

    public override void Show(Action<int> f, float sizeX, float sizeY, float aT)
    {
        base.Show(f, sizeX, sizeY, aT);
        isClose         = false;

        // Set Comment
		if(m_pCommentMessage != null )
		{
            // If the profile screen exists but is inactive and there is no comment screen, the
            // text is left unchanged.
            if(GUIScreenProfile.instance != null)
            { 
                if(GUIScreenProfile.instance.m_bActive)
                {
                    string tempComment = string.Empty;                    
                    // Width 20 gives a 40-unit wrap threshold, and the cap of 60 replaces the
                    // default 50.
                    AutoLineFeed(GUIScreenProfile.instance.GetCommentToSend(),out tempComment,20,60);
				    m_pCommentMessage.text = tempComment;
                }
                else if(GUIScreenComment.instance != null)
                {
                    string tempComment = string.Empty;
                    AutoLineFeed(GUIScreenComment.instance.GetCommentToSend(),out tempComment,20,60);
				    m_pCommentMessage.text = tempComment;
                }
            }
            else if(GUIScreenComment.instance != null)
            { 
                // Used when no profile screen instance exists.
                string tempComment = string.Empty;
                AutoLineFeed(GUIScreenComment.instance.GetCommentToSend(),out tempComment,20,60);
				m_pCommentMessage.text = tempComment;
            }    
		}
    }

    protected override void Update()
    {
        base.Update();
    }
}
