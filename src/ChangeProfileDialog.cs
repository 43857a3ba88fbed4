/*
 * Confirmation dialog that shows the cached profile name and comment from
 * EditProfileDialog.instance, with the comment wrapped by AutoLineFeed. InitChild picks up the two
 * text components by child name, and Show fills them after the base setup.
 */
using UnityEngine;
using System;

public class ChangeProfileDialog : CommonDialog
{
    bool isClose = false;

    GameStringsFont m_pUserName;
    GameStringsFont m_pCommentMessage;
    
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void InitChild(Transform tran)
    {
        base.InitChild(tran);
        if (tran.name == "TextName")
        {
            m_pUserName = tran.GetComponent<GameStringsFont>();        
        }
        else if(tran.name == "CommentMsg") 
        {
            m_pCommentMessage = tran.GetComponent<GameStringsFont>();
        }
    }
    public override void Show(Action< int > f, float sizeX, float sizeY, float aT)
    {
        base.Show(f, sizeX, sizeY, aT);

        isClose = false;
        string tempComment = string.Empty;

        if (m_pUserName != null)
        {
            // EditProfileDialog.instance is not null-checked here, so it must exist when Show
            // runs.
            m_pUserName.text = EditProfileDialog.instance.GetProfileNameCache();
        }
        if (m_pCommentMessage != null)
        {   
            // A width of 20 gives a wrap threshold of 40 width units.
            AutoLineFeed(EditProfileDialog.instance.GetProfileCommentCache(), out tempComment, 20);
            m_pCommentMessage.text = tempComment;
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Copies at most the first 50 characters of pIn, line breaks included in that count, into
    /// pOut. It inserts a line break once the width counted since the last break reaches sCHECKLINE
    /// * 2; characters of two or more UTF-8 bytes count 2, others 1.5. Example with sCHECKLINE 20
    /// (threshold 40): 27 ASCII characters total 40.5, so the break comes before the 28th; 20
    /// multi-byte characters total 40, so it comes before the 21st.
    /// </summary>
    public void AutoLineFeed(string pIn , out string pOut,int sCHECKLINE)
    {
        float totalLine = 0.0f;
        string tempText = String.Empty;

        for (int i = 0; i < pIn.Length; i++)
        {
            if (i >= 50)
            {
                Debug.Log("--[TORTADOR] Max Character 50 is reached!!!");
                break;
            }
            char tempChar = pIn[i];
            // A line break in the input restarts the width count.
            if (tempChar == '\n')
            {
                totalLine = 0.0f;
            }
            else
            {
                // Checked before the character is added, so a line can end slightly past the
                // threshold.
                if (totalLine >= sCHECKLINE * 2)
                {
                    totalLine = 0.0f;
                    tempText += "\n";                        
                }

                System.Text.Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
                if (enc.GetByteCount((string.Empty+tempChar).ToString()) >= 2)
                {
                    totalLine += 2;            
                }
                else
                {
                    totalLine += 1.5f;
                }

                tempText += tempChar;
            }
        }
        pOut = tempText;
    }
}
