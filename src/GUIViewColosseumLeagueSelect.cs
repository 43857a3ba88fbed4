/*
 * Lets the player pick a league opponent from a searched list. ShowGUI adds border clips, loads a
 * list panel and its part template, and at once requests an automatic opponent search. While the
 * request runs, the reload button is disabled and a loading object is shown. On success the result
 * items are copied into searchedList and each row is bound to one entry, with its battle button
 * holding a zero-based index. Pressing that button matches the entry back to the search result,
 * stores it as the opponent and opens the confirm screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GUIViewColosseumLeagueSelect : GUICommonMultiView
{

    [SerializeField]
    private GameObject[] userInfoLayoutList = new GameObject[6];
    private GameObject userInfoLayout;
    /// <summary>
    /// userInfoList keeps rows so ClearLeagueList can destroy them; searchedList keeps the search
    /// items in order and is indexed by each button's pullDownVal.
    /// </summary>
    List<GameObject> userInfoList = new List<GameObject>();
    List<ColosseumLeagueUserHeader> searchedList = new List<ColosseumLeagueUserHeader>();

    [SerializeField]
    private GUIColosseumLeagueSelectListPanel selectPanel = null;
    private GameObject goSelect;
    private GameObject goParts;


    [SerializeField]
    private GameObject _TopBorder = null;
    [SerializeField]
    private GameObject _BottomBorder = null;

    [SerializeField]
    private GUICollider gcButtonReload;

    [SerializeField]
    private GameObject goLoading;

    /// <summary>
    /// Uses the same edge calculation as the history view's clip helper, but returns nothing, and
    /// afterwards resets the clip's local x instead of its z.
    /// </summary>
    private void SetDrawClip(GameObject BorderObject, DrawClip.STATE state, float zoffset, float zsize)
    {
        GameObject goClip = null;
        BoxCollider BorderCollider = BorderObject.collider as BoxCollider;
        if (BorderCollider == null)
        {
            return;
        }
        goClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", this.gameObject);
        if (goClip == null)
        {
            return;
        }
        DrawClip drawClip = goClip.GetComponent<DrawClip>();
        if (drawClip == null)
        {
            return;
        }
        float UpDown = (state == DrawClip.STATE.CLIP_UP) ? -1f : 1f;
        float baseSize = BorderCollider.transform.position.y + BorderCollider.extents.y * UpDown;
        drawClip.SetUpUDRLParam(state, baseSize, zoffset, zsize);
        Util.SetLocalX(goClip.transform, 0f);
    }

    protected override void Awake()
    {
        base.Awake();

        //リトライのために再値に飛ばす
        GUIScreenColosseumLeagueConfirm.SelectSearchId = -1;
    }

    protected void OnDestroy()
    {
    }

    private void SetCommonUI()
    {
        SetDrawClip(_TopBorder, DrawClip.STATE.CLIP_UP, -5f, 20f);
        SetDrawClip(_BottomBorder, DrawClip.STATE.CLIP_DW, -5f, 20f);

        if (goSelect != null)
        {
            Destroy(goSelect);
        }
        if (goParts != null)
        {
            Destroy(goParts);
        }
        if (selectPanel != null)
        {
            selectPanel = null;
        }
        goSelect = GUIManager.LoadCommonGUI("Colosseum/UIColosseumLeagueSelectListPanel", this.gameObject);
        goParts = GUIManager.LoadCommonGUI("Colosseum/UIColosseumLeagueSelectListParts", this.gameObject);
        Util.SetLocalZ(goParts.transform, 10000);
        selectPanel = goSelect.GetComponent<GUIColosseumLeagueSelectListPanel>();
        selectPanel.SetParentListView2(this.gameObject);

        // 枠
        selectPanel.TopBorder = this._TopBorder;
        selectPanel.BottomBorder = this._BottomBorder;

        Util.SetLocalZ(selectPanel.transform, -1f);

        foreach (Transform _item in goParts.transform)
        {
            if (_item.gameObject.name == "ListPart")
            {
                selectPanel.selectParts = _item.gameObject;
            }
        }

        multilistViewObject[0] = goSelect;
        // The search starts as soon as the UI is built, so the list begins empty until the
        // callback arrives.
        ButtonReload();
    }


    public override void ShowGUI()
    {
        Debug.Log("## View ShowGui!!!!");
        base.ShowGUI();
        SetCommonUI();
    }

    public override void HideGUI()
    {
        base.HideGUI();
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Clearing both lists together keeps row indices and searchedList positions aligned for the
    /// next build.
    /// </summary>
    private void ClearLeagueList()
    {
        foreach (var item in userInfoList)
        {
            UnityEngine.Object.Destroy(item);
        }
        userInfoList.Clear();
        searchedList.Clear();
    }

    private void UpdateLeagueList()
    {
        ClearLeagueList();
        foreach (ColosseumLeagueUserHeader p in masterDataManager.Instance.colosseumQuestData.leagueSearchResult.Items)
        {
            searchedList.Add(p);
        }
        BuildList();
    }

    /// <summary>
    /// The panel passes each row object with a 1-based id. Example: id 1 shows searchedList[0] and
    /// gives its BtnBattle a pullDownVal of 0. A row is added to userInfoList once for each
    /// BtnBattle child it has.
    /// </summary>
    private void BuildList()
    {
        selectPanel.AllBuild(
            (GameObject x, int id) =>
            {
                GUIColosseumLeagueSelectListPart part = x.GetComponent<GUIColosseumLeagueSelectListPart>();
                if (part != null)
                {
                    part.SetListInfo(searchedList[id - 1]);
                    part.ShowGUI();
                }
                GUICollider[] items = x.GetComponentsInChildren<GUICollider>();
                foreach (GUICollider item in items)
                {
                    if (item.gameObject.name == "BtnBattle")
                    {
                        item.pullDownVal = id - 1;
                        item.CallBackClass = this.gameObject;
                        item.MethodToInvoke = "btnSelectUser";
                        userInfoList.Add(x);
                    }
                }
            },
            searchedList);
    }

    private void SetActiveCollider(GUICollider _gc, bool _flag = true)
    {
        if (_gc != null)
        {
            _gc.activeCollider = _flag;
        }
    }

    // UI戻る
    public void UIReturn()
    {
        GUIMain.BackScreen();
    }

    // ワールド戻る
    private void Btn_BackToWorld()
    {
        // Only the first button gets a label; the callback goes to world select only for result 0,
        // and any other result does nothing.
        CMDCommonDialogYNC.SetAllText("ワールドに戻りますか?", "はい", string.Empty, string.Empty);
        GUIMain.ShowCommonDialog(
            (int x) =>
            {
                if (x == 0)
                {
                    GUIMain.ConnectReqScreenWorldSelect();
                }
            },
            "CommonDialogYN",
            true
        );
    }

    private void ButtonReload()
    {
        APIAccess_LeagueSearch();
    }

    /// <summary>
    /// Looks up the pressed row's entry in the current search result by == comparison; if no item
    /// matches, nothing happens.
    /// </summary>
    private void btnSelectUser(GUICollider _push)
    {
        ColosseumLeagueUserHeader[] items = masterDataManager.Instance.colosseumQuestData.leagueSearchResult.Items;
        for (int i = 0; i<items.Length; i++)
        {
            if (searchedList[_push.pullDownVal] == items[i])
            {
                APIAccess_LeagueSelectUser(masterDataManager.Instance.colosseumQuestData.leagueSearchResult.Items[i]);
                break;
            }
        }
    }

    private void APIAccess_LeagueSearch()
    {
        // The old rows are cleared before the request, so on error the list stays empty.
        ClearLeagueList();
        Debug.Log("### APIAccess_LeagueSearch");
        SetActiveCollider(gcButtonReload, false);
        goLoading.SetActive(true);

        // Success and error are reported through callbacks named by string, which must match the
        // method names below.
        APIAgent.Instance.Access(APIAccessId.COLOSSEUM_LEAGUE_SEARCH_BY_AUTO, this, "CB_LeagueSearchSuccess", "CB_LeagueSearchError", null, false);
    }

    /// <summary>
    /// No request is sent here: the header is stored as the opponent and the success path runs at
    /// once.
    /// </summary>
    private void APIAccess_LeagueSelectUser(ColosseumLeagueUserHeader _header)
    {
        masterDataManager.Instance.colosseumQuestData.leagueOpponent.ColosseumUserSelectSet(_header);
        CB_LeagueSelectSuccess();
    }


    private void CB_LeagueSearchSuccess()
    {
        Debug.Log("### CB_LeagueSearchSuccess");
        UpdateLeagueList();
        SetActiveCollider(gcButtonReload, true);
        goLoading.SetActive(false);
    }
    /// <summary>
    /// Only restores the reload button and hides the loading object, so the player can retry.
    /// </summary>
    private void CB_LeagueSearchError()
    {
        Debug.Log("### CB_LeagueSearchError");
        SetActiveCollider(gcButtonReload, true);
        goLoading.SetActive(false);
    }
    private void CB_LeagueSelectSuccess()
    {
        Debug.Log("### CB_LeagueSelectSuccess");
        // Clearing the flag makes a later GUIViewColosseumLeagueHistorySelect open on its attack
        // tab, since its Awake picks defense only when this flag is true.
        GUIScreenColosseumLeagueConfirm.IsRevenged = false;
        GUIMain.ReqScreen("UIColosseumLeagueConfirm");
    }
    private void CB_LeagueSelectError()
    {
        Debug.Log("### CB_LeagueSelectError");
    }





}
