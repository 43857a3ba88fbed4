/*
 * Runs the monster menu screen. Each time it is shown it lays out the menu buttons, loads a party
 * selection scroll panel and a page indicator, and slides both in through GUIEffectMenuAnimate.
 * Every frame it reads the party the panel has settled on and applies it through
 * GUIScreenPartyBase.UpdateParty. btnPushMenu routes each button press by its pullDownVal to
 * another screen or dialog, and most routes call DisableColliders first so the blocking collider
 * stops further taps. The static instance, the static partyCursor and the shared
 * GUIScreenPartyBase.partyChanged flag carry state between this screen and the others.
 */
using System.Collections.Generic;
using UnityEngine;

// モンスター画面メニュー
public class GUIScreenMonsterTop : GUIScreenPartyBase
{
	/// <summary>
	/// btnPushMenu compares these values with each button's integer pullDownVal, so SHAKE is 0 and
	/// ALBUM is 8. Reordering or inserting an entry changes which screen a button opens.
	/// </summary>
	private enum MONSTER_MENU
	{
		MONSTER_MENU_SHAKE,
		MONSTER_MENU_PARTYEDIT,
		MONSTER_MENU_MONSTERLIST,
		MONSTER_MENU_EXTENSION,
		MONSTER_MENU_ENHANCE,
		MONSTER_MENU_SKILL,
		MONSTER_MENU_BUY,
		MONSTER_MENU_EVOLVE,
		MONSTER_MENU_ALBUM,
	}

	//-----------------
	//GUIEffectMenuAnimate
	private GUIEffectMenuAnimate menuAnimate;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no menu object is alive.
	/// </summary>
	public static GUIScreenMonsterTop instance = null;

    private GameObject evolveButton;

    /// <summary>
    /// The 1-based number of the party last applied. Update compares it with partyCursor + 1 to
    /// spot a new selection.
    /// </summary>
    private int defaultParty = 1;
    /// <summary>
    /// The 0-based party index. For example, a CurrentMonsterPartyIDX of 3 gives a partyCursor of
    /// 2.
    /// </summary>
    public static int partyCursor = 0;

    //GUISelectPanelBase
    private GUISelectPanelMonsterParty SelectPanelMonsterParty;

    //---PanelIndicator
    private GameObject goIndicator = null;
    /// <summary>
    /// Stays null if the indicator prefab or its component fails to load, and Update checks for
    /// that before refreshing it.
    /// </summary>
    private GUIPageIndicator csIndicator = null;

    //--player crash fixed
    [SerializeField]
    private GUICollider block;

	protected override void Awake()
	{
		// Assigned before base.Awake so anything that base setup triggers can already reach this
		// screen through instance.
		instance = this;

        base.Awake();

        // Clears any party change left pending by an earlier screen and returns the shared party
        // mode to NORMAL.
        GUIScreenPartyBase.partyChanged = false;
        GUIScreenPartyBase.PartyType = PARTY_TYPE.NORMAL;
    }

	/// <summary>
	/// Hides the return button and releases the input block. It then moves each child down by a
	/// fraction of VerticalSpaceSize, shows the locked or unlocked evolve icon, and loads the party
	/// panel.
	/// </summary>
	private void SetCommonUI()
	{
        GUIFaceIndicator.HideReturnButton();

        //HACK: crash fixed
        block.activeCollider = false;

		foreach (Transform _child in this.gameObject.transform)
		{
			if (_child.name == "Extension" ||
				_child.name == "Buy")
			{
				// Extension and Buy drop by a tenth of the spare vertical space and MonsterList by
				// 0.8 of it, while every other child gets a factor of 0. For example, with a space
				// of 100, Buy moves down 10 and MonsterList moves down 80.
				Util.SetLocalY(_child, _child.transform.localPosition.y - GUIMain.VerticalSpaceSize * 0.1f);
			}
            else if (_child.name == "MonsterList"){
                Util.SetLocalY(_child, _child.transform.localPosition.y - GUIMain.VerticalSpaceSize * 0.8f);
            }
			else
			{
                Util.SetLocalY(_child, _child.transform.localPosition.y - GUIMain.VerticalSpaceSize * 0.0f);
			}

            // Show the unlocked or locked evolve icon depending on whether evolution is released
            if(_child.name == "Evolve"){
                GameObject unLockedEvolveButtonIcon = _child.Find("ButtonIcon").gameObject;
                GameObject lockedEvolveButtonIcon = _child.Find("ButtonIconLock").gameObject;

                // Exactly one of the two icon objects ends up active, chosen by
                // IsEvolutionReleased.
                if(masterDataManager.Instance.IsEvolutionReleased){
                    lockedEvolveButtonIcon.SetActive(false);
                    unLockedEvolveButtonIcon.SetActive(true);
                }else{
                    lockedEvolveButtonIcon.SetActive(true);
                    unLockedEvolveButtonIcon.SetActive(false);
                }
            }
		}

		// パーティセレクトパネル
		if (GUIManager.IsLoadedGUI("UIMonsterTop") == true)
		{
			// The panel is only created while the UIMonsterTop GUI is loaded. Otherwise
			// SelectPanelMonsterParty stays as it was.
			GameObject SelectParty = GUIManager.LoadCommonGUI("Party/MonsterPartySelectListPanel", this.gameObject);
			if (SelectParty == null)
			{ 
				Debug.LogError("CommonUI Parts Load Failed!!"); 
			}
			else{
                Vector3 temPos = SelectParty.transform.localPosition;
                // An x of 5000 places the panel far to the side, and ShowGUI later sets its real
                // X. The y is 210 plus 0.3 of the vertical space, so a space of 100 gives 240.
                temPos.x = 5000;
                temPos.y = 210 + GUIMain.VerticalSpaceSize * 0.3f;
                SelectParty.transform.localPosition = temPos;

                GUICollider ScrollCollider = SelectParty.GetComponent<GUICollider>();
                // Stores the same position as the collider's original position, which keeps the
                // scroll collider's reference point in line with where the panel was placed.
                ScrollCollider.SetOriginalPos(temPos);

                SelectPanelMonsterParty = SelectParty.GetComponent<GUISelectPanelMonsterParty>();

                GameObject swipeLR = GUIManager.LoadCommonGUI("Party/MonsterSelectLRPartyPanel", this.gameObject);
                if (swipeLR == null)
                {
                    Debug.LogError("CommonUI Parts Load Failed!!");
                }
                else
                {
                    // Hands the left/right swipe panel to the select panel as its selectParts.
                    SelectPanelMonsterParty.selectParts = swipeLR;
                }
				Util.SetLocalZ(swipeLR.transform, -100000f);
			}
		}
	}
	#region implement GUIElement
	public override void BeforeHideGUI()
	{
		// Marks the screen not ready for fade-out until the menu animation's fade-out callback
		// sets it back to true.
		isFadeOutReady = false;
		menuAnimate.FadeOut();

        GUIFaceIndicator.instance.guiTitle.HideLocatorFast(true);

        menuAnimate.onFadeOutComplete = () =>
        {
            isFadeOutReady = true;
            SelectPanelMonsterParty.isLREnabled = true;
        };

        // Swiping between parties is off while the fade runs, and the fade-out callback above
        // turns it back on.
        SelectPanelMonsterParty.isLREnabled = false;
	}

	public override void ShowGUI()
	{
		MonsterManager.iCONInformation = MonsterICONInformation.None;

        MonsterManager.ClearMonsterDataStateFlag();

        SetCommonUI();

        // CurrentMonsterPartyIDX is treated as 1-based, so it is stored directly in defaultParty
        // and reduced by one for partyCursor.
        defaultParty = MonsterManager.CurrentMonsterPartyIDX;
        Debug.Log("defaultParty " + defaultParty);

        partyCursor = defaultParty - 1;

        if (SelectPanelMonsterParty != null)
        {
            SelectPanelMonsterParty.initLocation = true;
            SelectPanelMonsterParty.AllBuild();
            // The panel's selection index is 1-based, which is why one is added back to
            // partyCursor.
            SelectPanelMonsterParty.SetSelectedIndexRev(partyCursor + 1);
        }



        goIndicator = GUIManager.LoadCommonGUI("Util/PageIndicatorL", this.gameObject);
        if(goIndicator != null)
        {
            csIndicator = goIndicator.GetComponent<GUIPageIndicator>();
            if(csIndicator != null)
            {
                // One indicator page per party, up to MonsterPartyMax, with partyCursor as the
                // current page.
                csIndicator.SetUp(MonsterManager.MonsterPartyMax, partyCursor , true, 40);
            }

            goIndicator.transform.localPosition = new Vector3(0, 37 + GUIMain.VerticalSpaceSize * 0.2f, -2.5f);
        }

		//--------------
		// add 2013/12/24
		menuAnimate = this.GetComponent<GUIEffectMenuAnimate>();
        Debug.Log("partyCursor " + partyCursor);
        // Scrolls the panel so the current party is in view: X = maxLocate - (partyCursor + 1) *
        // partW - 4. For example, a maxLocate of 600, a partW of 200 and a partyCursor of 1 give
        // 196.
        Util.SetLocalX(SelectPanelMonsterParty.transform, SelectPanelMonsterParty.maxLocate - ((partyCursor+1) * (SelectPanelMonsterParty.partW)) - 4f);

        // The panel slides in from 1200 units past maxLocate, while the indicator fills the second
        // slide slot.
        menuAnimate.SlideFromX[0] = SelectPanelMonsterParty.maxLocate + 1200;

		menuAnimate.SlideObjects[0] = SelectPanelMonsterParty.gameObject;
		menuAnimate.SlideObjects[1] = goIndicator;

        menuAnimate.Delay = 0.3f;
		menuAnimate.Begin();
        // Swiping stays off during the slide-in until OnMenuAnimationComplete turns it on again.
        SelectPanelMonsterParty.isLREnabled = false;
        //--------------
		base.ShowGUI();



        // Applies a party change that another screen flagged, and clears the flag so Update does
        // not apply it a second time.
        if(GUIScreenPartyBase.partyChanged)
        {
            GUIScreenPartyBase.UpdateParty(partyCursor);
            GUIScreenPartyBase.partyChanged = false;
        }
    }
    #endregion

    #region for animate effect
    public void OnMenuAnimationComplete()
    {
        // Re-enables the party swipe that ShowGUI and BeforeHideGUI switch off while the menu
        // animates.
        SelectPanelMonsterParty.isLREnabled = true;
    }
    #endregion for animate effect

    private void Update()
    {
        // Reads the panel's 1-based selection every frame and converts it to the 0-based cursor.
        partyCursor = SelectPanelMonsterParty.GetSelectedIdxRev() - 1;

        // A new party is only applied once the scroll has stopped and no touch is down, so swiping
        // past several parties does not apply each one in turn.
        if (defaultParty != partyCursor+1 && SelectPanelMonsterParty.GetScrollSpeed()==0 && !SelectPanelMonsterParty.IsTouchingDown())
        {
            GUIScreenPartyBase.UpdateParty(partyCursor);
            defaultParty = partyCursor + 1;
        }

        if (csIndicator != null)
        {
            csIndicator.Refresh(partyCursor);
        }

        // A change flagged elsewhere is applied and the panel is rebuilt so its entries show the
        // edited party.
        if(GUIScreenPartyBase.partyChanged)
        {
            GUIScreenPartyBase.UpdateParty(partyCursor);
            if (SelectPanelMonsterParty != null)
            {
                SelectPanelMonsterParty.AllBuild();
            }
            GUIScreenPartyBase.partyChanged = false;
        } 
    }

    public static void ReturnToShopItems()
    {
        // Requests the UIMenu screen, despite the method's name.
        GUIMain.ReqScreen("UIMenu", true);
    }

    //23.10.2014 crash fix
    public void DisableColliders()
    {
        // Setting activeCollider to true turns on the blocking collider so no further taps reach
        // the menu during a screen change. SetCommonUI turns it off again the next time the screen
        // is shown.
        block.activeCollider = true;
    }

    public void btnPushMenu(GUICollider _push)
    {
        // クレーンアニメーション
        if (_push.pullDownVal == (int)MONSTER_MENU.MONSTER_MENU_SHAKE)
        {
            DisableColliders();
            GUIMain.ReqScreen("UIMShakeTop", true);
        }
        // パーティ編成
        else if (_push.pullDownVal == (int)MONSTER_MENU.MONSTER_MENU_PARTYEDIT)
        {
            DisableColliders();
            GUIMain.ReqScreen("UIMonsterParty", true);
        }
        // モンスター一覧
        else if (_push.pullDownVal == (int)MONSTER_MENU.MONSTER_MENU_MONSTERLIST)
        {
            DisableColliders();
            GUIMain.ReqScreen("UIMonsterList", true);
        }
        // モンスター枠拡張
        else if (_push.pullDownVal == (int)MONSTER_MENU.MONSTER_MENU_EXTENSION)
        {
            // A unit limit of 500 or more only shows the MonsterMaxAlert dialog and sends no
            // request.
            if (masterDataManager.Instance.userDataInfo.UnitLimitMax >= 500)
            {
                GUIMain.ShowCommonDialog(null, "MonsterMaxAlert", true);
            }
            else if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTER_EXTENSION))
            {
                GUIMain.ShowCommonDialog((tapNum) =>
                {
                    // A tap value of 1 confirms. If HasStarPiece(1) returns null the extension
                    // request is sent; otherwise a rare gacha prompt opens, and a tap value of 0
                    // there goes to the shop.
                    if (tapNum == 1)
                    {
                        if (CheckData.HasStarPiece(1) == null)
                        {
                            // The success and error handlers are passed by method name as strings
                            // on this object, so renaming SuccessMonsterExtension or
                            // ErrorMonsterExtension breaks the callback.
                            APIAgent.Instance.Access(APIAccessId.SYSTEM_ADD_MONSTER_MAX, this, "SuccessMonsterExtension", "ErrorMonsterExtension", null, false, false);
                        }
                        else
                        {
                            CMDConfirmRareGacha.SetAlertText(string.Empty);
                            CMDConfirmRareGacha.SetAllFonts(1, masterDataManager.Instance.userDataInfo.Magicstone, "レアガチャ");

                            GUIMain.ShowCommonDialog((tapNum2) =>
                            {
                                if (tapNum2 == 0)
                                {
                                    DisableColliders();
                                    GUIMain.ConnectReqScreen("UIShop", 1700 , null, false);
                                }
                            }, "CMDShopGoRareGacha2", true);
                        }
                    }
                }, "ExtensionTutorialDialog", true);

                ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_MONSTER_EXTENSION, true);
                ClientDataMgr.SaveAll();
            }
            else
            {
                GUIMain.ShowCommonDialog((tapNum) =>
               {
                   if (tapNum == 1)
                   {
                       if (CheckData.HasStarPiece(1) == null)
                       {
                           APIAgent.Instance.Access(APIAccessId.SYSTEM_ADD_MONSTER_MAX, this, "SuccessMonsterExtension", "ErrorMonsterExtension", null, false, false);
                       }
                       else
                       {
                           CMDConfirmRareGacha.SetAlertText(string.Empty);
                           CMDConfirmRareGacha.SetAllFonts(1, masterDataManager.Instance.userDataInfo.Magicstone, "レアガチャ");

                           GUIMain.ShowCommonDialog((tapNum2) =>
                           {
                               if (tapNum2 == 0)
                               {
                                   DisableColliders();
                                   GUIMain.ConnectReqScreen("UIShop", 1700, null, false);
                               }
                           }, "CMDShopGoRareGacha2", true);
                       }
                   }
               }, "ExtensionDialog", true);
            }
        }
        // 合成のベースモンスター
        else if (_push.pullDownVal == (int)MONSTER_MENU.MONSTER_MENU_ENHANCE)
        {
            // ★ベースモンスター決定の開始
            MonsterManager.LoadEnhanceBase();
            Debug.Log("===========================______________LOAD ENHANCE MONSTER!!");
            // After LoadEnhanceBase, if there is no base, the first monster of the current party
            // becomes both the base and the selection. If a base exists, the selection is cleared
            // instead.
            if (MonsterManager.monsterDataComposition == null)
            {
                MonsterParty party = MonsterManager.GetCurrentMonsterParty();
                List<MonsterData> list = party.monsterData;

                if (list.Count > 0)
                {
                    MonsterManager.monsterDataComposition = list[0];
                }
                else
                {
                    Debug.Log("Theres is no Monster in the Party!!!");
                }

                MonsterManager.monsterDataSelection = MonsterManager.monsterDataComposition;
            }
            else
            {
                MonsterManager.monsterDataSelection = null;
            }

            MonsterData _md = MonsterManager.monsterDataComposition;

            // A base with a positive uniqueID and a prefab opens the confirmation screen. Anything
            // else, including an empty party, opens base selection.
            if (_md != null && _md.uniqueID > 0 && _md.MonsterPrefab != null)
            {
                //確認画面起動
                DisableColliders();
                GUIMain.ReqScreen("UIMonsterCompositionConfirmation", true);
            }
            else
            {
                //ベースモンスター選択画面起動
                DisableColliders();
                GUIMain.ReqScreen("UIMonsterComposition", true);
            }
        }
        // スキル開放
        else if (_push.pullDownVal == (int)MONSTER_MENU.MONSTER_MENU_SKILL)
        {
            //modified 2013/09/17
            DisableColliders();
            GUIMain.ReqScreen("UISkillLearn", true);
        }
        // モンスターを売る
        else if (_push.pullDownVal == (int)MONSTER_MENU.MONSTER_MENU_BUY)
        {
            DisableColliders();
            GUIMain.ReqScreen("UIMonsterSell", true);
        }
            //進化
        else if (_push.pullDownVal == (int)MONSTER_MENU.MONSTER_MENU_EVOLVE)
        {
            // While evolution is locked, confirming the dialog looks for the first world that is
            // neither locked nor a daily dungeon and requests its dungeon info. If no world
            // matches, nothing further happens.
            if(!masterDataManager.Instance.IsEvolutionReleased){
                GUIMain.ShowCommonDialog((tapNum) =>
                {
                    if (tapNum == 1)
                    {
                        for (int i = 0; i < masterDataManager.Instance.worldQuestData.getUserWorldDataNum(); i++){
							if (!masterDataManager.Instance.worldQuestData.userWorldDataList[i].IsLocked && !masterDataManager.Instance.worldQuestData.userWorldDataList[i].IsDailyDungeon){
								requestWorldGetDunGeonInfo(masterDataManager.Instance.worldQuestData.userWorldDataList[i].WorldId);
								break;
							}
                        }
                    }
                 }, "UnlockEvolveDialog", true);
            }
            else{
                GUIMain.ReqScreen("UIMonsterEvolution", true);
                DisableColliders();
            }
        }
        //図鑑
        else if (_push.pullDownVal == (int)MONSTER_MENU.MONSTER_MENU_ALBUM)
        {
            DisableColliders();
            GUIMain.ReqScreen("UIMonsterAlbum2", true);
        }
    }

    /// <summary>
    /// The static stage fields are set before the request so that stage select opens at the latest
    /// stage of this world once the request succeeds.
    /// </summary>
    private void requestWorldGetDunGeonInfo(int worldId)
    {
		GUIScreenStageCommon.worldId = worldId;
		GUIScreenStageCommon.isFromWorld = false;
		GUIScreenStageCommon.goToLatestStage = true;
        APIAccessParameter _userd = new APIAccessParameter();
        _userd.m_nWorldId = worldId;      	
      	APIAgent.Instance.Access(APIAccessId.WORLD_GET_DUNGEON_INFO, this, "worldGetDunGeonInfoSuccess", "worldGetDunGeonInfoError", _userd, false, false);
    }

	void worldGetDunGeonInfoSuccess()
	{
		// Opens the stage load dialog and blocks input before switching to UIStageSelect.
		StageLoadDialog.Open (false, -1000f);
		DisableColliders();
	    GUIMain.ReqScreen("UIStageSelect", false);           	
    }
    
  	/// <summary>
  	/// An error is ignored, and the menu stays as it was.
  	/// </summary>
  	void worldGetDunGeonInfoError()
	{
    }
    
    #region APIAgent delegate
    private void SuccessMonsterExtension()
    {
        // Plays the monster box sound effect, then shows the result dialog, whose callback does
        // nothing.
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_MONSTER_BOX, false, false, (int)GameSoundManager.PRIORITY.PRIORITY_SOUND_SE_MONSTER_BOX);

        GUIMain.ShowCommonDialog((tapNum) =>
        {
        }, "ExtensionDialogResult", true);
    }

    private void ErrorMonsterExtension()
    {
    }
    #endregion

    // シーン破棄
	private new void OnDestroy()
	{
        // The "new" modifier hides the base method, so this calls it explicitly before clearing
        // the static instance.
        base.OnDestroy();

        // インスタンス解除
		instance = null;
	}
}
