/*
 * Lets the player write a message to the friend placed in the static friendData before the screen
 * is shown. ShowGUI loads a list panel and its row template, builds it, finds the label inside the
 * input row and writes the friend's name. While the on-screen keyboard is open, Update copies its
 * text into that label; once it closes, the input row is resized to fit the line count and the
 * panel is rebuilt around it. Two clip objects created in Awake are configured on each show.
 */
using UnityEngine;

public class GUIScreenFriendSendMessage : GUIScreenMultiView 
{
	[SerializeField] GameStringsFont nameFont;
	GameStringsFont exsfInputFont;
    /// <summary>
    /// Must be set before ShowGUI, which reads UserName from it when nameFont is assigned;
    /// OnDestroy clears it.
    /// </summary>
    public static userFriendData friendData = null;
	
	private DrawClip csUPClip, csDownClip;

    /// <summary>
    /// True while a keyboard session still needs a resize; it starts true, so the first idle frame
    /// after ShowGUI sizes the row once.
    /// </summary>
    private bool keyboardDone = true;

    private int line = 1;

    protected override void Awake()
    {
        base.Awake();
        Start();
        //for PC Input
        InputAssist.InitKeyBoard(string.Empty);

        // Two separate clip instances come from the same prefab, one for the top edge and one for
        // the bottom; ShowGUI configures both.
        GameObject goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
        csUPClip = goDWClip.GetComponent<DrawClip>();

        goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
        csDownClip = goDWClip.GetComponent<DrawClip>();

    }
    
    private void OnDestroy()
    {
        base.OnDestroy();
        friendData = null;
    }

    protected override void Update()
    {
        base.Update();

        if (null != exsfInputFont)
        {
            // Each frame the keyboard is open, its text is mirrored into the label and a resize is
            // armed.
            if (InputAssist.IsKeyBoardActive())
            {
                exsfInputFont.text = InputAssist.UpdateKeyBoard();

                keyboardDone = true;
            }
            else 
            {
                // After the keyboard closes, resizes once with its final text; clearing
                // keyboardDone stops this from repeating every frame.
                if (keyboardDone)
                {
                    SetPartsSize(multilistViewObject[0].transform.FindChild("inputMessagePart").gameObject, InputAssist.GetKeyBoardText());
   
                    keyboardDone = false;
                }
            }
        }

    }

    private void SetCommonUI()
    {
        // Builds the panel only when this screen's GUI is loaded; otherwise multilistViewObject[0]
        // stays as it was.
        if (GUIManager.IsLoadedGUI("UIFriendSendMessage") == true)
        {
            GameObject partsObj;
            GameObject selectListPanel;

            partsObj = GUIManager.LoadCommonGUI("FriendSendMessage/Parts", this.gameObject);
            selectListPanel = GUIManager.LoadCommonGUI("FriendSendMessage/SelectListPanel", this.gameObject);
            selectListPanel.GetComponent<GUISelectPanelFriendSendMessage>().SetParentListView(this.gameObject);

            GameObject friendlist = (GameObject)Instantiate(Resources.Load("Screen/UIFriendList"));
            Destroy(friendlist);
            foreach (Transform child in partsObj.transform)
            {
                if (child.gameObject.name == "FriendSendMessageParts")
                {
                    selectListPanel.GetComponent<GUISelectPanelFriendSendMessage>().selectParts = child.gameObject;
                }
                else
                {
                    Debug.Log("outs");
                }
            }
            multilistViewObject[0] = selectListPanel;
        }

    }

    public override void ShowGUI()
	{        

		csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 150, -5, 2);
		csDownClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -29, -5, 2);
			
		// 一覧生成
        SetCommonUI();
		//-----------------
		if(multilistViewObject!=null)
		{
			foreach(GameObject go in multilistViewObject)
			{
				if(go.name.EndsWith("Panel")){
					GUISelectPanelFriendSendMessage sendMessagePanel = go.GetComponent<GUISelectPanelFriendSendMessage>();
					if(sendMessagePanel!=null){
						sendMessagePanel.initLocation=true;
						// Builds the panel without passing row data.
						sendMessagePanel.AllBuild(null);
					}
				}
			}
			//-----------------
			exsfInputFont = multilistViewObject[0].transform.FindChild("inputMessagePart").transform.FindChild("UserName").GetComponent<GameStringsFont>();
		}
		
		if(nameFont!=null){
			nameFont.text = friendData.UserName;
		}
		
        GUIFaceIndicator.ShowReturnButton();
		base.ShowGUI();
	}

    public override void HideGUI()
    {
        base.HideGUI();
    }

    public static void ListPartsSelected()
    {
        //inpufとか開く
        InputAssist.OpenKeyBoard(false, string.Empty);
    }

    #region サイズ
    private void SetPartsSize(GameObject part, string str)
    {
        // Height is 32 per line with a floor of 212; 2 newlines give 3 lines and 96, which is
        // raised to 212, while 9 newlines give 320.
        float size = (this.CountChar(str, '\n') + 1) * 32;
        //for first
        if (size < 212)
        {
            size = 212;
        }
        Debug.Log("size:" + size);

        exSpriteBorder b = part.GetComponent<exSpriteBorder>();
        b.height = size;
        // Puts the row at minus half its height and, below, UserName at plus half, with the
        // collider matched to the same height.
        Util.SetLocalY(part.transform, (size / 2) * -1f);
        BoxCollider col = part.GetComponent<BoxCollider>();
        col.size = new Vector3(col.size.x,size, col.size.z);

        Util.SetLocalY(part.transform.FindChild("UserName"), size / 2); 

        GUISelectPanelFriendSendMessage panel = part.transform.parent.GetComponent<GUISelectPanelFriendSendMessage>();
        panel.selectParts = part;
        panel.initLocation = true;
        // Rebuilds the panel around the resized row.
        panel.AllBuild(part);
    }

    public int CountChar(string s, char c)
    {
        // Counts c by comparing lengths before and after removing it; "a\nb\n" has length 4 and 2
        // afterwards, so the result is 2.
        return s.Length - s.Replace(c.ToString(), string.Empty).Length;
    } 
    #endregion
}
