/*
 * Lets the player change the members of one party, either by replacing a single slot or by ranking
 * several monsters and writing them into the whole party. The party comes from the normal,
 * colosseum attack or colosseum defence list, depending on GUIScreenPartyBase.PartyType. Show
 * rebuilds the per-monster state flags through InitMonsterDataState and picks the monster list. It
 * then builds the selection panel and installs the icon touch handler on
 * MonsterManager.monsterIconTouchEnded. In single mode a touch writes into
 * tmp[partyNum].monsterData[partyLocation]; in multiple mode touches assign ranks and DoOnClicked
 * copies the ranked list into the party. Colosseum changes pass through a check view before they
 * commit. Show reads the static fields partyNum, RemainCost, ExchangeCost, beforeChangeMonster and
 * IsMultipleSelect, so they need their values before it runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIScreenMonsterPartyMonsterListDLG : GUIScreenMonsterSelectViewDLG
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so it is non-null only while this dialog exists.
    /// </summary>
    public static GUIScreenMonsterPartyMonsterListDLG instance;

    /// <summary>
    /// Index of the party being edited, within whichever list PartyType selects; every write to a
    /// party slot goes through this index.
    /// </summary>
    public static int partyNum;
    /// <summary>
    /// Single mode passes RemainCost + ExchangeCost as the cost ceiling, so 100 remaining plus 20
    /// exchanged allows monsters up to cost 120.
    /// </summary>
    public static int RemainCost = 100;
    public static int ExchangeCost;

    /// <summary>
    /// When non-null in single mode, a touched icon replaces the slot at once, even for colosseum
    /// parties, without the check view.
    /// </summary>
    public static MonsterData beforeChangeMonster = null;

    static bool bIsMonsterListInit = false;
    /// <summary>
    /// Found under MonsterBottom in Awake and hidden there; UpdateSelect shows them only while at
    /// least one monster has a rank.
    /// </summary>
    GameObject goSelectButton;
    GameObject goClearButton;

    bool IsBtnInit = false;

    /// <summary>
    /// Panel limits captured on the first UpdateSelect, so the +100 extension is always applied to
    /// the original value and never piles up from frame to frame.
    /// </summary>
    float orgMaxLocate;
    float orgMinLocate;

    // ----------
    private GameObject m_PartyCheckObj;
    // ----------

    public GameObject OneChangeButton;
    public GameObject AllChangeButton;
    
    /// <summary>
    /// Sorting order is reapplied through this reference at the end of Show.
    /// </summary>
    [SerializeField] private SetSortingOrder sso;

    /// <summary>
    /// Chooses between ranking many monsters for the whole party (true) and replacing the single
    /// slot at partyLocation (false).
    /// </summary>
    public static bool IsMultipleSelect = false;
    /// <summary>
    /// Set by Show, so UpdateSelect does not run before Show has built selectPanelMonster.
    /// </summary>
    bool IsShowed = false;

    private static Action<Touch, Vector2, bool> aot;

    protected override void Awake()
    {
        //クラス毎ソートのアイコン更新can_evolveを避けるための対策
        MonsterManager.sortBehaviour = SORT_BEHAVIOUR.CLASS;

        // The flag is set only once per run because it is static.
        if (!bIsMonsterListInit)
        {
            bIsMonsterListInit = true;
        }
        // The instance is published before base.Awake runs.
        instance = this;
        base.Awake();

        // Only two levels are searched: direct children for MonsterBottom, then its direct
        // children for the two buttons, matched by exact name.
        foreach(Transform t in transform)
        {
            if(t.name == "MonsterBottom")
            {
                foreach(Transform t2 in t)
                {
                    if(t2.name == "SelectButton")
                    {
                        goSelectButton = t2.gameObject;
                        goSelectButton.SetActive(false);
                    }
                    if (t2.name == "ClearButton")
                    {
                        goClearButton = t2.gameObject;
                        goClearButton.SetActive(false);
                    }
                }
            }
        }

        // Turned on after base.Awake, so the base setup runs before this value is set.
        TotalParamEnable = true;
    }

    protected override void Update()
    {
        base.Update();

        // In single mode both buttons are forced off every frame; in multiple mode UpdateSelect
        // drives them once Show has run.
        if(IsMultipleSelect)
        {
            if (IsShowed)
            {
                UpdateSelect();
            }
        }
        else
        {
            goSelectButton.SetActive(false);
            goClearButton.SetActive(false);
        }
    }

    void UpdateSelect()
    {
        // Nothing happens until the base class has a select panel, so the limits are captured from
        // a real panel.
        if(selectPanelMonster!= null)
        {
            if (!IsBtnInit)
            {
                orgMaxLocate = selectPanelMonster.maxLocate;
                orgMinLocate = selectPanelMonster.minLocate;
                IsBtnInit = true;
            }

            // Example: with orgMaxLocate 500, the limit becomes 600 while any rank exists and
            // returns to 500 when the ranks are cleared.
            if (MonsterManager.numNumberSelect > 0)
            {
                goSelectButton.SetActive(true);
                goClearButton.SetActive(true);
                
                selectPanelMonster.maxLocate = orgMaxLocate + 100f;
            }
            else
            {
                goSelectButton.SetActive(false);
                goClearButton.SetActive(false);

                selectPanelMonster.maxLocate = orgMaxLocate;
            }
        }
    }


    /// <summary>
    /// Writes the ranked selection into the current party. Slots past the number of selected
    /// monsters become null, and extra selected monsters beyond the slot count are dropped.
    /// </summary>
    void DoOnClicked()
    {
        List<MonsterParty> tmp = null;
        switch(GUIScreenPartyBase.PartyType)
        {
            case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
                tmp = MonsterManager.GetMonsterParty();
                break;
            case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
                tmp = MonsterManager.GetMonsterPartyAtack();
                break;
            case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
                tmp = MonsterManager.GetMonsterPartyDefence();
                break;
        }

        List<MonsterData> monsters = tmp[partyNum].monsterData;
        List<MonsterData> selectMonsters = MonsterManager.GetSelectMonsterList();
        // A shallow copy of the slots taken before they are overwritten, so the colosseum cancel
        // path can put the old members back.
        List<MonsterData> prevMonsters = new List<MonsterData>(monsters);
        // Example: with 5 slots and 3 ranked monsters, slots 0 to 2 get the ranked monsters and
        // slots 3 and 4 become null.
        for (int i = 0; i < monsters.Count; i++)
        {
            if (i < selectMonsters.Count)
            {
                monsters[i] = selectMonsters[i];
            }
            else
            {
                monsters[i] = null;
            }
        }

        // Colosseum parties are already changed in place at this point; the check view decides
        // whether the change stays (positive) or is reverted (cancel).
        if(GUIScreenPartyBase.PartyType != GUIScreenPartyBase.PARTY_TYPE.NORMAL)
        {
            m_PartyCheckObj = GUIManager.LoadCommonGUI("Colosseum/UIColosseumPartyCheckView", gameObject);

            ColosseumPartyCheckView _view = m_PartyCheckObj.GetComponent<ColosseumPartyCheckView>();
            _view.GetComponent<ColosseumPartyCheckView>().SetButtonAction(onPositive: () =>
                {
                    m_PartyCheckObj = null;
                    GUIScreenPartyBase.partyChanged = true;
                    ClosePanel();
                },
                onCancel: () =>
                {
                    m_PartyCheckObj = null;
                    // Restores the overwritten slots one by one from the copy, bounded by both
                    // lengths.
                    for (int i = 0; i < monsters.Count && i < prevMonsters.Count; i++)
                    {
                        monsters[i] = prevMonsters[i];
                    }
                }
            );
            _view.CheckMonsterList(ColosseumPartyCheckView.TYPE.CHANGE, monsters);
        }
        else
        {
            // In multiplayer the party is saved through UpdatePartyAccess, which reports back by
            // the method names passed in; otherwise the change is only flagged and the panel
            // closes.
            if (UIMultiPlayScreen.instance != null)
            {
                GUIScreenPartyBase.UpdatePartyAccess(partyNum, this, "OnSuccessUpdatePartyAccesss", "OnFailedUpdatePartyAccesss");
            }
            else
            {
                Debug.Log("Changed Normal Party Member!");
                GUIScreenPartyBase.partyChanged = true;
                ClosePanel();
            }
        }


    }

    void OnSuccessUpdatePartyAccesss()
    {
        // Sets partyChangedMulti rather than partyChanged, marking a change made from the
        // multiplayer screen.
        GUIScreenPartyBase.partyChangedMulti = true;
        ClosePanel();
    }
    /// <summary>
    /// A failure sends the same request again with the same callbacks, so this repeats until the
    /// success callback runs.
    /// </summary>
    void OnFailedUpdatePartyAccesss()
    {
        GUIScreenPartyBase.UpdatePartyAccess(partyNum, this, "OnSuccessUpdatePartyAccesss", "OnFailedUpdatePartyAccesss");
    }

    /// <summary>
    /// Resets every rank to -1 and the counter to 0, then rebuilds flags with keepNumber true (all
    /// ranks are now cleared) and refreshes icons and totals.
    /// </summary>
    void OnClickedClear()
    {
        MonsterManager.numNumberSelect = 0;
        foreach (MonsterData md in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
            md.numberSelect = -1;
        InitMonsterDataState(true);
        monsters = MonsterManager.GetSelectMonsterList();
        ShowIcons();
        UpdateParams();
    }


    /// <summary>
    /// Leaves without committing, so both change flags are cleared before closing.
    /// </summary>
    void OnClickedClose()
    {
        GUIScreenPartyBase.partyChanging = false;
        GUIScreenPartyBase.partyChanged = false;

        ClosePanel();
    }

    void OnClickedAuto()
    {
        // The dialog calls ClickedAutoEnd with an int result when it finishes.
        GUIMain.ShowCommonDialog(new System.Action<int>(ClickedAutoEnd), "MonsterListAutoSortDialog");
    }

    /// <summary>
    /// Refreshes the view from the ranks the auto dialog produced; a result of 1 also commits them
    /// at once through DoOnClicked.
    /// </summary>
    void ClickedAutoEnd(int x)
    {
        monsters = MonsterManager.GetSelectMonsterList();

        ShowIcons();
        UpdateParams();

        // When the selection count equals MonsterSellMaxParty, every unselected monster is dimmed;
        // otherwise the usual flags are rebuilt with the ranks kept.
        if (MonsterManager.numNumberSelect == MonsterManager.MonsterSellMaxParty)
        {
            MonsterManager.SetAllMonsterDataStateFlagDimmNotSelected();
        }
        else
        {
            InitMonsterDataState(true);
        }

        if (x == 1)
        {
            DoOnClicked();
        }


    }

    void SetCommonUI()
    {
        LoadAndShow();
    }

    /// <summary>
    /// Rebuilds every monster's state flags: it clears them (optionally keeping ranks), applies the
    /// general flags, then the party-specific and cost-lock flags, and only at the end pushes the
    /// result to the icons.
    /// </summary>
    public void InitMonsterDataState(bool keepNumber = false)
    {
        // keepNumber true is used after the player has changed ranks, so those ranks survive the
        // rebuild.
        if (keepNumber)
        {
            MonsterManager.ClearMonsterDataStateFlagWithoutNumberSelect();
        }
        else
        {
            MonsterManager.ClearMonsterDataStateFlag();
        }
        MonsterManager.SetAllMonsterDataStateFlagConfirmationAndEvolutionMaterial();
        MonsterManager.SetAllMonsterDataStateFlagSell();
        MonsterManager.SetAllMonsterDataStateFlagMAT_PLUS();
        MonsterManager.SetAllMonsterDataStateFlagCanEvolve();

        if (IsMultipleSelect)
        {
            // On a fresh open in multiple mode, the current party's members get ranks from the
            // party, and colosseum parties also mark the opposite colosseum party.
            if (!keepNumber)
            {
                switch (GUIScreenPartyBase.PartyType)
                {
                    case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
                        MonsterManager.SetAllMonsterDataStateFlagMyPartyNumSelect(partyNum);
                        break;
                    case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
                        MonsterManager.SetAllMonsterDataStateFlagMyPartyAtackNumSelect(partyNum);
                        MonsterManager.SetAllMonsterDataStateFlagMyPartyDefence(partyNum);
                        break;
                    case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
                        MonsterManager.SetAllMonsterDataStateFlagMyPartyDefenceNumSelect(partyNum);
                        MonsterManager.SetAllMonsterDataStateFlagMyPartyAtack(partyNum);
                        break;
                }
            }
            else
            {
                // With ranks kept, only the opposite colosseum party is marked again; the normal
                // party needs nothing more.
                switch (GUIScreenPartyBase.PartyType)
                {
                    case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
                        break;
                    case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
                        MonsterManager.SetAllMonsterDataStateFlagMyPartyDefence(partyNum);
                        break;
                    case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
                        MonsterManager.SetAllMonsterDataStateFlagMyPartyAtack(partyNum);
                        break;
                }

            }

            //複数づれ
            MonsterManager.SetAllMonsterDataStateMaxCostInLockWithOutSelect(MonsterManager.GetAllMonsterDataStateRemainCost());
            
        }
        else
        {
            // In single mode both colosseum types mark both the attack and defence parties, while
            // the normal type marks only the normal party.
            switch(GUIScreenPartyBase.PartyType)
            {
                case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
                    MonsterManager.SetAllMonsterDataStateFlagMyParty(partyNum);
                    break;
                case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
                    MonsterManager.SetAllMonsterDataStateFlagMyPartyAtack(partyNum);
                    MonsterManager.SetAllMonsterDataStateFlagMyPartyDefence(partyNum);
                    break;
                case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
                    MonsterManager.SetAllMonsterDataStateFlagMyPartyAtack(partyNum);
                    MonsterManager.SetAllMonsterDataStateFlagMyPartyDefence(partyNum);
                    break;
            }
            
            // Single mode locks monsters whose cost would exceed RemainCost + ExchangeCost;
            // multiple mode uses the remaining cost MonsterManager computes from the ranks.
            MonsterManager.SetAllMonsterDataStateMaxCostInLock(RemainCost + ExchangeCost);
        }
        // Applied after the party and cost flags, so these two see the flags set above.
        MonsterManager.SetAllMonsterDataStateFlagInLockWithoutDimm();
        MonsterManager.SetAllMonsterDataStateFlagFavorite();
        // Icons are refreshed last, using the sort behaviour set in Awake.
        MonsterManager.IconSetMonsterData(MonsterManager.GetMonsterDataS(), MonsterManager.sortBehaviour);
    }


    public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
    {
        // Marks the dialog as shown so Update starts managing the select and clear buttons.
        IsShowed = true;

        // A fresh open uses keepNumber false, so multiple mode ranks start from the party's
        // current members.
        InitMonsterDataState(false);
        //フルパ見るとき数が違うと表示がバグる対応
        if (MonsterManager.numNumberSelect == MonsterManager.MonsterSellMaxParty)
        {
            MonsterManager.SetAllMonsterDataStateFlagDimmNotSelected();
        }


        List<MonsterParty> list = null;
        switch (GUIScreenPartyBase.PartyType)
        {
            case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
                list = MonsterManager.GetMonsterParty();
                break;
            case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
                list = MonsterManager.GetMonsterPartyAtack();
                break;
            case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
                list = MonsterManager.GetMonsterPartyDefence();
                break;
        }

        // Multiple mode shows the ranked selection; single mode shows the party's slots, but only
        // when partyNum is in range, otherwise monsters keeps its earlier value.
        if (IsMultipleSelect)
        {
            monsters = MonsterManager.GetSelectMonsterList();
        }
        else
        {
            if (partyNum >= 0 && partyNum < list.Count)
                monsters = list[partyNum].monsterData;
        }

		SetCommonUI();

        if (selectPanelMonster != null)
        {
            if(!IsMultipleSelect)
            {
                // When a defence party member is being replaced and the party total is 1 or less,
                // the remove panel is not offered.
                if (GUIScreenPartyBase.PartyType == GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE)
                {
                    var p = MonsterManager.GetMonsterPartyDefence()[partyNum];
                    if (beforeChangeMonster != null && p.total <= 1)
                    {
                        selectPanelMonster.haveRemovePanel = false;
                    }
                    else
                    {
                        selectPanelMonster.haveRemovePanel = true;
                    }
                }
                else
                {
                    selectPanelMonster.haveRemovePanel = true;
                }
            }
            else
            {
                // Multiple mode never offers the remove panel.
                selectPanelMonster.haveRemovePanel = false;
            }

            if(IsMultipleSelect)
            {
                OneChangeButton.SetActive(false);
                AllChangeButton.SetActive(true);
            }
            else
            {
                OneChangeButton.SetActive(true);
                AllChangeButton.SetActive(false);
            }

            selectPanelMonster.initLocation = true;

            // Every monster is built into the panel and also kept in lastPanel.
            List<MonsterData> md = MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, true);

            lastPanel = md;

                // Only the cancel case does anything: it empties the slot at partyLocation, flags
                // the change and closes.
                var ot = new Action<Touch, Vector2, bool>((touch, pos, isCancel) =>
                    {
                        if (isCancel)
                        {
                            List<MonsterParty> tmp = null;
                            switch (GUIScreenPartyBase.PartyType)
                            {
                                case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
                                    tmp = MonsterManager.GetMonsterParty();
                                    break;
                                case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
                                    tmp = MonsterManager.GetMonsterPartyAtack();
                                    break;
                                case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
                                    tmp = MonsterManager.GetMonsterPartyDefence();
                                    break;
                            }
                            tmp[partyNum].monsterData[partyLocation] = null;
                            GUIScreenPartyBase.partyChanged = true;

                            ClosePanel();
                        }
                    }); 

            selectPanelMonster.AllBuild(md, ot);
        }

        if(IsMultipleSelect)
        {
            GUIListPartMonster.SetIconFlashType_MONSETR_LIST_PARTY_MUL();
        }
        else
        {
            GUIListPartMonster.SetIconFlashType_MONSETR_LIST_PARTY_SINGLE();
        }


        // Replaces any earlier handler on MonsterManager; touches on dimmed monsters are ignored.
        MonsterManager.monsterIconTouchEnded = (MonsterData monster) =>
            {
                if (monster.dimmedMonster)
                    return;

                if (IsMultipleSelect)
                {
                    // A monster with rank 0 or less gets the next rank. Example: if existing ranks
                    // are 1 and 2, max is 2, so the monster gets rank 3 and the counter becomes 3,
                    // as long as 2 is below MonsterSellMax.
                    if (monster.numberSelect <= 0)
                    {
                        int max = 0;

                        foreach (MonsterData md in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
                        {
                            if (md.numberSelect > max)
                                max = md.numberSelect;
                        }

                        if (max < MonsterManager.MonsterSellMax)
                        {
                            monster.numberSelect = max + 1;
                            MonsterManager.numNumberSelect = max + 1;
                            
                            if(MonsterManager.numNumberSelect == MonsterManager.MonsterSellMaxParty)
                            {
                                MonsterManager.SetAllMonsterDataStateFlagDimmNotSelected();
                            }
                            else
                            {
                                InitMonsterDataState(true);
                            }
                            
                            monsters = MonsterManager.GetSelectMonsterList();
                            ShowIcons();
                            UpdateParams();
                            
                        }
                    }
                    else
                    {
                        // Removing a rank recounts the selection from scratch and closes the gap
                        // above it. Example: with ranks 1, 2, 3, removing 2 sets it to -1 and
                        // turns 3 into 2, leaving a count of 2.
                        MonsterManager.numNumberSelect = 0;

                        int num = monster.numberSelect;
                        monster.numberSelect = -1;

                        foreach (MonsterData md in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
                        {
                            if (md.numberSelect >= 0)
                                MonsterManager.numNumberSelect++;

                            if (md.numberSelect > num)
                                md.numberSelect -= 1;
                        }

                        InitMonsterDataState(true);

                        monsters = MonsterManager.GetSelectMonsterList();
                        ShowIcons();
                        UpdateParams();
                    }

                }
                else
                {
                    // Replacing an existing member writes the slot directly for every party type.
                    if (beforeChangeMonster != null)
                    {
                        List<MonsterParty> tmp = null;
                        switch (GUIScreenPartyBase.PartyType)
                        {
                            case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
                                tmp = MonsterManager.GetMonsterParty();
                                break;
                            case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
                                tmp = MonsterManager.GetMonsterPartyAtack();
                                break;
                            case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
                                tmp = MonsterManager.GetMonsterPartyDefence();
                                break;
                        }
                        tmp[partyNum].monsterData[partyLocation] = monster;
                        GUIScreenPartyBase.partyChanged = true;

                        ClosePanel();
                    }
                    else
                    {
                        // Filling an empty colosseum slot waits for the check view; the slot is
                        // written only when the callback receives true.
                        if (GUIScreenPartyBase.PartyType != GUIScreenPartyBase.PARTY_TYPE.NORMAL)
                        {
                            CheckMonsterList(monster, ret =>
                                {
                                    if (ret)
                                    {
                                        List<MonsterParty> tmp = null;
                                        switch (GUIScreenPartyBase.PartyType)
                                        {
                                            case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
                                                tmp = MonsterManager.GetMonsterParty();
                                                break;
                                            case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
                                                tmp = MonsterManager.GetMonsterPartyAtack();
                                                break;
                                            case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
                                                tmp = MonsterManager.GetMonsterPartyDefence();
                                                break;
                                        }
                                        tmp[partyNum].monsterData[partyLocation] = monster;
                                        GUIScreenPartyBase.partyChanged = true;

                                        ClosePanel();
                                    }
                                });
                            
                        }
                        else
                        {
                            Debug.Log("Changed Normal Party Member!");
                            List<MonsterParty> tmp = null;
                            switch (GUIScreenPartyBase.PartyType)
                            {
                                case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
                                    tmp = MonsterManager.GetMonsterParty();
                                    break;
                                case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
                                    tmp = MonsterManager.GetMonsterPartyAtack();
                                    break;
                                case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
                                    tmp = MonsterManager.GetMonsterPartyDefence();
                                    break;
                            }
                            tmp[partyNum].monsterData[partyLocation] = monster;
                            GUIScreenPartyBase.partyChanged = true;

                            ClosePanel();
                        }

                    }
                }
            };

        // The base Show runs after the touch handler and panel are ready, and the sorting order is
        // applied afterwards.
        base.Show(f, sizeX, sizeY, aT);

        sso.SettingSortingOrder();
    }

    /// <summary>
    /// Builds a candidate copy of the party with the monster placed at partyLocation and shows it
    /// in the check view. The real party is untouched, and the caller decides what to do from the
    /// bool passed to callback.
    /// </summary>
    private void CheckMonsterList(MonsterData monster, System.Action<bool> callback)
    {
        List<MonsterParty> list = null;
        switch (GUIScreenPartyBase.PartyType)
        {
            case GUIScreenPartyBase.PARTY_TYPE.NORMAL:
                list = MonsterManager.GetMonsterParty();
                break;
            case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_ATTACK:
                list = MonsterManager.GetMonsterPartyAtack();
                break;
            case GUIScreenPartyBase.PARTY_TYPE.COLOSSEUM_DEFENCE:
                list = MonsterManager.GetMonsterPartyDefence();
                break;
        }

        List<MonsterData> monsterList = new List<MonsterData>();
        // Example: with slots [A, B, null] and partyLocation 2, the candidate list is [A, B,
        // monster].
        for(int i = 0; i < list[partyNum].monsterData.Count; ++i)
        {
            if(i == partyLocation)
            {
                monsterList.Add(monster);
            }
            else
            {
                monsterList.Add(list[partyNum].monsterData[i]);
            }
        }


        if (monsterList != null)
        {
            m_PartyCheckObj = GUIManager.LoadCommonGUI("Colosseum/UIColosseumPartyCheckView", gameObject);
            // The view is moved 500 units toward the camera on z.
            m_PartyCheckObj.transform.localPosition += new Vector3(0f, 0f, -500f);

            ColosseumPartyCheckView _view = m_PartyCheckObj.GetComponent<ColosseumPartyCheckView>();
            _view.GetComponent<ColosseumPartyCheckView>().SetButtonAction(onPositive: () =>
                {
                    m_PartyCheckObj = null;
                    // A null callback is allowed; the view then just closes without reporting.
                    if (callback != null)
                    {
                        callback(true);
                    }
                },
                onCancel: () =>
                {
                    m_PartyCheckObj = null;
                    if (callback != null)
                    {
                        callback(false);
                    }
                }
            );
            _view.CheckMonsterList(ColosseumPartyCheckView.TYPE.CHANGE, monsterList);
        }
        else
        {
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    /// <summary>
    /// Clears the static instance and the shared party flags so the next party screen starts from a
    /// reset state.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        instance = null;
        GUIScreenPartyBase.partyChanging = false;

        GUIScreenPartyBase.listSEPlayed = false;
    }

    protected override void WindowOpened()
    {
        base.WindowOpened();
    }

    /// <summary>
    /// The selection panel is updated and closed before the base close, and the sorting order is
    /// set back to 0 afterwards.
    /// </summary>
    public override void ClosePanel(bool animation = true)
    {
        if (selectPanelMonster != null)
        {
            selectPanelMonster.UpdateActive();
            selectPanelMonster.ClosePanel();
        }

        base.ClosePanel(animation);
        this.GetComponent<SetSortingOrder>().sortingOrder = 0;
        this.GetComponent<SetSortingOrder>().SettingSortingOrder();
    }


    /// <summary>
    /// Each collider gets a handler that does nothing; it is also added to eventList.
    /// </summary>
    public override void AddButtonAction(int index, GUICollider col)
    {
        Action<Touch, Vector2, bool> b = (Touch touch, Vector2 pos, bool isCancel) =>
        {
        };
        eventList.Add(b);
        col.onTouchEnded += b;
    }


    /// <summary>
    /// Unlike OnClickedClose, this clears only partyChanging and leaves partyChanged as it was.
    /// </summary>
    private void ButtonBack()
    {
        GUIScreenPartyBase.partyChanging = false;
        ClosePanel();
    }
}
