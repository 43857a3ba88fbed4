/*
 * Runs a friend-request dialog. The dialog loads a list part and a selection panel into itself,
 * places two DrawClip strips above and below them, and grows or shrinks itself with iTween
 * scaling. Awake creates the clips and must run first. ShowGUI then calls SetCommonUI to load the
 * parts and SetTab to set up the clips and build the panel. ShowRankGUI and HideFriendGUI scale
 * the dialog between mockDialogOffset and 1, and the iTween callbacks FinishShow and FinishHide
 * clear the transition flag or deactivate the object.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class GUIScreenFriendRequestDialogEX : GUICommonMultiView
{
    /// <summary>
    /// Assigned in Awake, so it holds the most recently awakened dialog; other screens reach it
    /// through this static field.
    /// </summary>
    public static GUIScreenFriendRequestDialogEX instance;



    private GUISelectPanelFriendRequest selectPanel;

    private GameObject goLoadListPart;
    private GameObject goLoadSelectPanel;
    private GameStringsFont V_STARNOW;
    private GameStringsFont V_STARLEFT;


    private GameObject goUPClip;
    private DrawClip csUPClip;
    private GameObject goDWClip;
    private DrawClip csDWClip;
    private GameObject goFakeWin;

    private bool m_bShowFakeWin = false;

    private int tabId = 1;

    /// <summary>
    /// Local Z given to the dialog in ShowRankGUI.
    /// </summary>
    private float offsetZ = -150.0f;

    /// <summary>
    /// Near-zero X/Y scale that is both the start of the show animation and the target of the hide
    /// animation; Z stays 1.
    /// </summary>
    private Vector3 mockDialogOffset = new Vector3(0.01f, 0.01f, 1);

    public static int startTab = 1;

    private void Awake()
    {
        instance = this;
        base.Awake();

        // Both strips come from the same prefab; SetTab later makes one clip upward and the other
        // downward.
        goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
        csUPClip = goUPClip.GetComponent<DrawClip>();
        goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
        csDWClip = goDWClip.GetComponent<DrawClip>();
    }

    /// <summary>
    /// 共通の物を読み込む.
    /// </summary>
    private void SetCommonUI()
    {
        Debug.Log("Ranking SetCommonUI");


        //------------------------------------------
        // ロードされていたら削除する
        //------------------------------------------
        if (goLoadListPart != null)
        {
            GameObject.Destroy(goLoadListPart);
        }
        if (goLoadSelectPanel != null)
        {
            GameObject.Destroy(goLoadSelectPanel);
        }
        //------------------------------------------
        // ロードされていたら削除する
        //------------------------------------------
        if (selectPanel != null)
        {
            selectPanel = null;
        }

        // リスト部分
        goLoadListPart = GUIManager.LoadCommonGUI("FriendList/FriendListParts", gameObject);
        // セレクトパネルの表示
        goLoadSelectPanel = GUIManager.LoadCommonGUI("FriendList/FriendRequestSelectListPanel", gameObject);
        selectPanel = goLoadSelectPanel.GetComponent<GUISelectPanelFriendRequest>();
        selectPanel.SetParentListView2(transform.gameObject);
        // The panel sits at local Z -10, one unit from the -9 that SetTab gives the clip strips.
        Util.SetLocalZ(selectPanel.transform, -10.0f);

        // 子供を探す
        foreach (Transform n in goLoadListPart.transform)
        {
            // 見つかる
            if (n.gameObject.name == "FriendList")
            {
                // If several children are named "FriendList", the last one wins; if none is,
                // selectParts keeps whatever the prefab set.
                goLoadSelectPanel.GetComponent<GUISelectPanelFriendRequest>().selectParts = n.gameObject;
            }
        }

        // Registers the select panel as the first view of the multi-view base.
        multilistViewObject[0] = goLoadSelectPanel;
    }

    /// <summary>
    /// タブのセットを行う.
    /// </summary>
    private void SetTab()
    {
        // 上
        csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 288.1f, 8.0f, 20f);
        // 下
        csDWClip.SetUpUDRLParam(DrawClip.STATE.CLIP_DW, -78f, 8.0f, 20f);

        // Only the upper clip is stretched, to double height on Y.
        Vector3 scale = new Vector3(1f, 2f, 1f);
        csUPClip.transform.localScale = scale;

        Util.SetLocalZ(csUPClip.transform, -9.0f);
        Util.SetLocalZ(csDWClip.transform, -9.0f);

        // 位置が初期位置（TRUE)の場合は初期向けに持って行かない
        selectPanel.initLocation = true;
        // ShowGUI, a tab press and ShowRankGUI all go through SetTab, so each of them rebuilds the
        // panel.
        selectPanel.AllBuild();
    }

    protected override void Update()
    {
        base.Update();
        if (csUPClip != null)
        {
            Vector3 pos = csUPClip.transform.localPosition;
            // Each frame the upper clip's Y is divided by 100 once its magnitude reaches 10000,
            // e.g. 28810 becomes 288.1; the lower clip uses 1000, so -7800 becomes -78.
            if (Mathf.Abs(pos.y) >= 10000.0f)
            {
                pos.y /= 100.0f;
            }
            csUPClip.transform.localPosition = pos;
        }
        if (csDWClip != null)
        {
            Vector3 pos = csDWClip.transform.localPosition;
            if (Mathf.Abs(pos.y) >= 1000.0f)
            {
                pos.y /= 100.0f;
            }
            csDWClip.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// タブ押下時の処理.
    /// </summary>
    /// <param name="go"></param>
    private void ActionTab(GameObject go)
    {
        // Tab presses are ignored until SetCommonUI has loaded the panel.
        if (null == selectPanel)
        {
            return;
        }

        SetTab();
    }

    /// <summary>
    /// 表示するGUIを表示.
    /// </summary>
    public override void ShowGUI()
    {
        Debug.Log("ranking show gui");
        base.ShowGUI();
        // Must come before SetTab, which dereferences selectPanel.
        SetCommonUI();
        // 初期設定
        SetTab();
    }

    private void DeleteiTween(GameObject go)
    {
        iTween tween;
        // Removes the iTween component found by GetComponent so that a running scale tween doesn't
        // compete with the next one.
        tween = go.GetComponent<iTween>();
        if (null != tween)
        {
            GameObject.Destroy(tween);
        }
    }


    public void ShowRankGUI()
    {
        Hashtable ht = new Hashtable();
        if (selectPanel != null)
        {
            DeleteiTween(gameObject);

            gameObject.SetActive(true);
            selectPanel.gameObject.SetActive(true);
            Debug.Log("ShowRankGUI start");
            SetTab();

            Util.SetLocalZ(gameObject.transform, offsetZ);   // SCALEが上位にあるのでOFFSETを裏にこちらにもセットする

            // Starts almost collapsed and grows to scale 1 over 0.3 seconds; FinishShow then
            // clears GUIScreenStageCommon.isInTransition.
            gameObject.transform.localScale = mockDialogOffset;
            ht.Add("x", 1);
            ht.Add("y", 1);
            ht.Add("time", 0.3f);
            ht.Add("delay", 0);
            ht.Add("oncompletetarget", gameObject);
            ht.Add("oncomplete", "FinishShow");
            ht.Add("islocal", true);

            iTween.ScaleTo(gameObject, ht);
        }
    }

    public void CloseView()
    {
        HideFriendGUI();
    }

    /// <summary>
    /// Does nothing if the panel was never loaded. It shrinks over 0.3 seconds, and FinishHide then
    /// only deactivates the object, so ShowRankGUI can reopen it.
    /// </summary>
    public void HideFriendGUI()
    {
        Hashtable ht = new Hashtable();
        if (selectPanel != null)
        {
            DeleteiTween(gameObject);

            ht.Add("x", mockDialogOffset.x);
            ht.Add("y", mockDialogOffset.y);
            ht.Add("time", 0.3f);
            ht.Add("oncompletetarget", gameObject);

            ht.Add("oncomplete", "FinishHide");
            ht.Add("islocal", true);

            iTween.ScaleTo(gameObject, ht);
        }
    }

    public void FinishShow()
    {
        GUIScreenStageCommon.isInTransition = false;
    }

    public void FinishHide()
    {
        gameObject.SetActive(false);
    }


    public void Button_Close()
    {

        Debug.Log("FRIENDREQUESTEX CLOSE!!");

        // Unity defers Destroy to the end of the frame, so the parent lookup below still works
        // within this call.
        GameObject.Destroy(this.transform.gameObject);

        if (this.transform.parent != null)
        {
            CommonDialog dialog = this.transform.parent.GetComponent<CommonDialog>();
            dialog.ClosePanel(true);
        }

    }

    public void Button_SendFriend()
    {
        // The request is sent through GUIScreenFriendSearchResult's static instance, and the
        // dialog then closes.
        GUIScreenFriendSearchResult.instance.RequestFriendEX();
        this.Button_Close();
    }
}
