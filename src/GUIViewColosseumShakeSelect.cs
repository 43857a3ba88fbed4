/*
 * Shows up to CONST_SHAKE_MAX colosseum search results as a list and opens the confirm screen for
 * the one tapped. Awake copies the search results. ShowGUI then sets clip regions at the border
 * objects, may redraw a random subset through updateShakeLists, replaces any previous list panel
 * and parts, and builds one row per entry in searchedList. Each row's battle button carries its
 * index in searchedList, which btnSelectUser maps back to the position in the master result list
 * before switching screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIViewColosseumShakeSelect : GUICommonMultiView
{
    private const float POLLING_TIME = 10.0f;

    private GameObject userInfoLayout = null;
    [SerializeField]
    private GUIColosseumShakeSelectPanel selectPanel;
    private GameObject goSelect;
    private GameObject goParts;

    private DrawClip csUPClip = null;
    private DrawClip csDownClip = null;

    [SerializeField]
    private GameObject _TopBorder;
    [SerializeField]
    private GameObject _BottomBorder;

    [SerializeField]
    private GameObject[] userInfoLayoutList = new GameObject[((int)GlobalDefine.colosseumData.CONST_SHAKE_MAX)];
    /// <summary>
    /// Rows that got a battle button, kept so that updateShakeLists can destroy them.
    /// </summary>
    private List<GameObject> userInfoList = new List<GameObject>();

    private List<userFriendData> searchedList = new List<userFriendData>();
    /// <summary>
    /// Scratch pool that random picks are removed from.
    /// </summary>
    private List<userFriendData> tmpSearchedLists = new List<userFriendData>();

    private void SetDrawClip(GameObject BorderObject, DrawClip.STATE state, float zoffset, float zsize)
    {
        GameObject drawclip = null;

        //位置指定
        BoxCollider boxParts = BorderObject.collider as BoxCollider;
        // The border needs a BoxCollider. Without one, or if the clip prefab or its component
        // fails to load, no clip is set.
        if (boxParts == null)
        {
            return;
        }

        //DrawClip取得
        drawclip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
        if (drawclip == null)
        {
            return;
        }
        DrawClip csClip = drawclip.GetComponent<DrawClip>();
        if (csClip == null)
        {
            return;
        }

        float offset = (state == DrawClip.STATE.CLIP_UP) ? -1f : 1f;
        // The clip edge sits half the collider height from the border's position: below it for
        // CLIP_UP and above it otherwise. For example, y 2 with extents 0.5 gives 1.5 or 2.5.
        float posY = boxParts.transform.position.y + boxParts.extents.y * offset;

        //表示Y位置とoffset調節
        csClip.SetUpUDRLParam(state, posY, zoffset, zsize);
    }

    protected override void Awake()
    {
        base.Awake();

        // Setting -1 clears any earlier choice before a new one is made.
        GUIScreenColosseumShakeConfirm.SelectSearchId = -1;

        searchedList = new List<userFriendData>(masterDataManager.Instance.colosseumQuestData.searchResultList);
    }

    protected void OnDestroy()
    {

    }
    
    private void SetCommonUI()
    {
        SetDrawClip(_TopBorder, DrawClip.STATE.CLIP_UP, -5f, 20f);
        SetDrawClip(_BottomBorder, DrawClip.STATE.CLIP_DW, -5f, 20f);

        // Without this call, searchedList keeps Awake's full copy, which may hold more than
        // CONST_SHAKE_MAX entries.
        if (GUIManager.IsLoadedGUI("UIColosseumShakeSelect"))
        {
            updateShakeLists();
        }

        StartCoroutine("UpdateSendRequest");

        // The earlier panel and parts are removed so that repeated ShowGUI calls do not stack
        // copies.
        if (goParts != null)
        {
            Destroy(goParts);
        }

        if (goSelect != null)
        {
            Destroy(goSelect);
        }

        if (selectPanel != null)
        {
            selectPanel = null;
        }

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


        goSelect = GUIManager.LoadCommonGUI("Colosseum/UIColosseumShakeSelectListPanel", gameObject);
        goParts = GUIManager.LoadCommonGUI("Colosseum/UIColosseumShakeSelectListParts", gameObject);

        selectPanel = goSelect.GetComponent<GUIColosseumShakeSelectPanel>();

        selectPanel.SetParentListView2(this.gameObject);
        selectPanel.TopBorder = _TopBorder;
        selectPanel.BottomBorder = _BottomBorder;

        Util.SetLocalZ(selectPanel.transform, -1.0f);

        // The child named ListPart is handed to the panel as selectParts; if several children
        // match, the last one wins.
        foreach (Transform inP in goParts.transform)
        {
            if (inP.gameObject.name == "ListPart")
            {
                selectPanel.selectParts = inP.gameObject;
            }
        }

        // Registered as the first view for the multi-view base.
        multilistViewObject[0] = goSelect;

        return;
    }

    private IEnumerator UpdateSendRequest()
    {
		while (true)
		{
			yield return new WaitForSeconds(POLLING_TIME);
		}
	}

	public override void ShowGUI()
	{
		base.ShowGUI();
        SetCommonUI();
        BuildList();
	}

	public override void HideGUI()
	{
        base.HideGUI();
	}

    protected override void Update()
    {
        base.Update();
    }

    private void BuildList()
    {
        // Ids from AllBuild are 1-based, so id 1 shows searchedList[0] and its button carries
        // index 0.
        selectPanel.AllBuild((GameObject x, int id) =>
        {
            GUIColosseumShakeUserInfo gc = x.GetComponent<GUIColosseumShakeUserInfo>();
            
            if (gc != null)
            {
                gc.SetListInfo(searchedList[id - 1]);
                gc.ShowGUI();
            }

            GUICollider[] aGC = x.GetComponentsInChildren<GUICollider>();
            foreach (GUICollider guic in aGC)
            {
                if (guic.gameObject.name == "BtnBattle")
                {
                    guic.pullDownVal = id - 1;
                    guic.CallBackClass = this.gameObject;
                    guic.MethodToInvoke = "btnSelectUser";
                    userInfoList.Add(x);
                }
            }


        }, searchedList);
    }

    //フレンド数が６人を超えるときはランダムで選外する
    private void updateShakeLists()
    {
        int searchResultNum = masterDataManager.Instance.colosseumQuestData.getSearchResultNum();
       

        foreach (GameObject	gt in userInfoList)
        {
            Destroy(gt);
        }

        userInfoList.Clear();
        tmpSearchedLists.Clear();
        searchedList.Clear();

        // With more results than the limit, each pick takes a random index among those left and
        // removes it, so picks never repeat. For example, 9 results and a limit of 6 leave 3
        // unpicked.
        if (searchResultNum <= (int)GlobalDefine.colosseumData.CONST_SHAKE_MAX)
        {
            foreach (userFriendData s in masterDataManager.Instance.colosseumQuestData.searchResultList)
            {
                searchedList.Add(s);
            }
        }
        else
        {
            tmpSearchedLists.Clear();
            foreach(userFriendData user in masterDataManager.Instance.colosseumQuestData.searchResultList)
            {
                tmpSearchedLists.Add(user);
            }

            for (int i = 0; i < (int)GlobalDefine.colosseumData.CONST_SHAKE_MAX; i++)
            {
                int rnd = Random.Range(0, tmpSearchedLists.Count);
                searchedList.Add(tmpSearchedLists[rnd]);
                tmpSearchedLists.Remove(tmpSearchedLists[rnd]);
            }

            tmpSearchedLists.Clear();
            searchResultNum = (int)GlobalDefine.colosseumData.CONST_SHAKE_MAX;
        }
    }

    public void UIReturn()
    {
        GUIMain.xSize = (float)-GlobalDefine.SCREEN_WIDTH;
        GUIMain.BackScreen(true);
        return;
    }

    /// <summary>
    /// Refreshes the data lists and removes the built rows, but does not call BuildList.
    /// </summary>
    private void SuccessShakeSendRequest()
    {
        updateShakeLists();
    }

    private void ErrorShakeSendRequest()
    {
    }

    private void btnSelectUser(GUICollider _push)
    {
        for (int i = 0, Num = masterDataManager.Instance.colosseumQuestData.getSearchResultNum(); i < Num; ++i)
        {
            // Matches the tapped entry against the master list with == and stores the first
            // matching position. That position can differ from the row index when a random subset
            // is shown.
            if (searchedList[_push.pullDownVal] == masterDataManager.Instance.colosseumQuestData.searchResultList[i])
            {
                GUIScreenColosseumShakeConfirm.SelectSearchId = i;

                GUIMain.xSize = (float)-GlobalDefine.SCREEN_WIDTH;
                GUIMain.ReqScreen("UIColosseumShakeConfirm", true);
                break;
            }
        }
    }
}
