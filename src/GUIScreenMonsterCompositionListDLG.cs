/*
 * Runs a monster picker dialog that chooses the material monsters for enhancing a base monster,
 * MonsterManager.monsterDataComposition. Show loads the list panel and clip parts, resets and then
 * re-derives every monster's selection and dim flags, builds the list, and installs the icon touch
 * handler. Selection state is kept on the MonsterData objects and in MonsterManager statics.
 * Selected monsters carry a running order number in numberSelect, and numNumberSelect tracks the
 * count. InitMonsterDataState rebuilds the dim flags and CheckNeedsAllDimmed applies the limits;
 * the touch handler calls both after each change. Closing goes through OnClose (cancel) or
 * DoOnClose (confirm), which set closeIDX and bring back the confirmation screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIScreenMonsterCompositionListDLG : CommonDialog
{
    /// <summary>
    /// Points at the live dialog. It is set in Awake and cleared in OnDestroy, so it is null while
    /// no dialog exists.
    /// </summary>
    public static GUIScreenMonsterCompositionListDLG instance;
    
    /// <summary>
    /// Static, so the chosen behaviour is shared by all instances and survives closing.
    /// BuildMonsterList, InitMonsterDataState and Show all branch on it through SelectBehavior.
    /// </summary>
    static MonsterSelectBehaviour selectBehavior = MonsterSelectBehaviour.EnhanceAll;
    /// <summary>
    /// When true, Show sets the selection cap to 100000 and clears the number selections. When
    /// false, the cap is 5 and a confirmed skill or partner pick closes the dialog at once through
    /// DoOnClose.
    /// </summary>
    public static bool extendMode = true;
    /// <summary>
    /// Used only in extend mode. When true, the list comes from EnhanceAll and is filtered by
    /// SelectBehavior. When false, it comes straight from the behaviour passed in, and Show
    /// pre-numbers the material lists.
    /// </summary>
    public static bool allMode = true;
    /// <summary>
    /// Adds max and min to the panel's current locate limits, so repeated calls add up. The scroll
    /// button offset is replaced by max rather than added to. The button is cached only in Show, so
    /// before the first Show only the panel limits can change.
    /// </summary>
    public void ModifyListView(float max, float min){
        if(selectPanelMonster != null){
            selectPanelMonster.maxLocate = selectPanelMonster.maxLocate + max;
            selectPanelMonster.minLocate = selectPanelMonster.minLocate + min;
        }
        if(gUIScrollPopDwBtn != null){
            gUIScrollPopDwBtn.y_offset = max;
        }
        
    }
    
	protected override void Awake()
	{
        // Sets the list sort mode before base.Awake runs. InitMonsterDataState later passes this
        // value to IconSetMonsterData.
        MonsterManager.sortBehaviour = 11;
        if (!GUIScreenMonsterCompositionListDLG.bIsMonsterListInit)
        {

            GUIScreenMonsterCompositionListDLG.bIsMonsterListInit = true;

        }
		// Assigned before base.Awake, so code reached from the base class can already find this
		// dialog.
		GUIScreenMonsterCompositionListDLG.instance = this;
		
		
        base.Awake();


		
		
	
		
		// Only direct children are searched. If several are named MonsterBottom, the last one
		// found is kept.
		foreach(Transform child in this.transform){
		
			if(child.name == "MonsterBottom"){
			
				bottomComposition = child.gameObject.GetComponent<GUIMonsterBottomComposition>();
			
			}
		
		}
	}
	protected override void WindowOpened(){
	
		base.WindowOpened();
        // Hides the confirmation screen while this list is open, and ClosePanel shows it again.
        // This reads instance, so the confirmation screen must already exist.
        if (GUIScreenMonsterCompositionConfirmation.instance.gameObject != null)
        {

            GUIScreenMonsterCompositionConfirmation.instance.gameObject.SetActive(false);

        }
		
		
    }
    protected override void OnDestroy()
    {

        base.OnDestroy();

        GUIScreenMonsterCompositionListDLG.instance = null;

    }

    /// <summary>
    /// Rebuilds the panel contents and stores the shown list in lastPanel. It needs
    /// selectPanelMonster, which SetCommonUI assigns, so Show calls SetCommonUI first. If the panel
    /// is null, no list is stored or built.
    /// </summary>
    public void BuildMonsterList(MonsterSelectBehaviour bh = MonsterSelectBehaviour.All)
    {
        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        stopwatch.Start();


       

        // Puts the bottom composition bar to sleep with stayUp cleared before the list is rebuilt.
        if(bottomComposition != null){
            bottomComposition.stayUp = false;
            bottomComposition.Sleep();
            
        }

        // The scroll reset is chosen by the static SelectBehavior, not by bh. Unlike the build
        // steps below, it calls selectPanelMonster without a null check.
        if(extendMode){
            switch (GUIScreenMonsterCompositionListDLG.SelectBehavior)
            {
                case MonsterSelectBehaviour.EnhanceMaterial:
                  
                    selectPanelMonster.GetComponent<GUISelectPanelMonsterDLG>().ResetScrollPos();
                    break;
                case MonsterSelectBehaviour.EnhanceRare1to2:
                    selectPanelMonster.GetComponent<GUISelectPanelMonsterDLG>().ResetScrollPos();
                    break;
                case MonsterSelectBehaviour.EnhanceAll:
                  
                    selectPanelMonster.GetComponent<GUISelectPanelMonsterDLG>().ResetScrollPos();
                    break;
                default:
                    break;
            }

            // Here bh decides the list, so the caller's behaviour wins over SelectBehavior.
            if(!allMode){
                //強化合成モードかつ、以外のallmodeのとき

                List<MonsterData> monsters = MonsterManager.GetMonsterList(bh, true);

                if (selectPanelMonster != null)
                {
                    this.lastPanel = monsters;
                    selectPanelMonster.AllBuild(monsters);
                }
            }else{

                // In all mode, the full EnhanceAll list is fetched first and then narrowed by
                // SelectBehavior. EnhanceAll and any other value leave it unfiltered, and bh is
                // ignored.
                List<MonsterData> monsters = MonsterManager.GetMonsterList(MonsterSelectBehaviour.EnhanceAll, true);
                //allmodeで、同ライン強化時

                switch (GUIScreenMonsterCompositionListDLG.SelectBehavior)
                {
                    case MonsterSelectBehaviour.EnhanceMaterial:
                        monsters = MonsterManager.ArrangeEnhanceMaterial(monsters);
                        break;
                    case MonsterSelectBehaviour.EnhanceRare1to2:
                        monsters = MonsterManager.ArrangeEnhanceRare1to2(monsters);
                        break;
                    case MonsterSelectBehaviour.EnhanceAll:
                        //allmode
                        break;
                    default:
                        break;
                }

                if (selectPanelMonster != null)
                {
                    this.lastPanel = monsters;
                    selectPanelMonster.AllBuild(monsters);
                }
            }
            
        }else{

            // Outside extend mode, the list is taken straight from bh, the same way as in the
            // non-all branch.
            List<MonsterData> monsters = MonsterManager.GetMonsterList(bh, true);

            if (selectPanelMonster != null)
            {
                this.lastPanel = monsters;
                selectPanelMonster.AllBuild(monsters);
            }
        }
    }
    /// <summary>
    /// Set to true in the first Awake and never reset, because it is static.
    /// </summary>
    private static bool bIsMonsterListInit = false;
    /// <summary>
    /// Cached from the panel in Show and moved by ModifyListView.
    /// </summary>
    private GUIScrollPopDwBtn gUIScrollPopDwBtn;

    /// <summary>
    /// Found by child name in Awake. BuildMonsterList puts it to sleep when it was found.
    /// </summary>
    private GUIMonsterBottomComposition bottomComposition;

	
	private GameObject goSelectPanelMonster;
	
	/// <summary>
	/// Assigned by SetCommonUI on every Show. Most methods null-check it because loading can fail.
	/// </summary>
	public GUISelectPanelMonsterDLG selectPanelMonster;
	/// <summary>
	/// The list most recently passed to AllBuild.
	/// </summary>
	public List<MonsterData> lastPanel;
	
	#region  PREPARE


	
	

	private GameObject goUPClip;
	/// <summary>
	/// Upper clip part. SetCommonUI places it 4 units above the top of the list view.
	/// </summary>
	private DrawClip csUPClip;
	
	private GameObject goDWClip;
	/// <summary>
	/// Lower clip part, placed 4 units below the bottom of the list view.
	/// </summary>
	private DrawClip csDWClip;

    #endregion 
    

    /// <summary>
    /// 相棒モンスター送りで使う
    /// </summary>
    private int nikotamaPartneIdForBase;
	
	#region COMMON

    /// <summary>
    /// Holds the outcome of the last close: -1 from OnClose along with the cancel sound, 1 from
    /// DoOnClose along with the OK sound.
    /// </summary>
    public static int closeIDX = -1;



	protected GameObject borderBottom;

	protected GameObject borderTop;

	protected GameObject borderBorder;

	private GameObject selectPanel;
	
	private GameObject faceTop;

	private GameObject faceBottom;

    public Rect listViewRect;
	public GameObject listViewObject;

	#endregion
	#region COMMON MONSTER


	#endregion
	

	

	//	選択状態を整える

    public void InitMonsterDataState(bool keepNumber = false)
    {

     
        

        // With keepNumber, the order numbers of selected monsters are kept, so the selection
        // survives while the dim flags are rebuilt. The deselect path uses this.
        if (keepNumber)
        {

            MonsterManager.ClearMonsterDataStateFlagWithoutNumberSelect();
        }
        else
        {

            // With no keepNumber, extend mode wipes the numbers too. Outside extend mode the
            // numbers are still kept.
            if(GUIScreenMonsterCompositionListDLG.extendMode){
                MonsterManager.ClearMonsterDataStateFlag();
            }else{
                MonsterManager.ClearMonsterDataStateFlagWithoutNumberSelect();
            }
        }

        //composition指定モンスター関連

        
        int userLeaderId = masterDataManager.Instance.userDataInfo.LeaderUserMonsterId;
        // After the flags are cleared, the per-monster settings are rebuilt against the leader and
        // the base monster. The steps below then add the party highlights, dim the base itself,
        // and handle its partner.
        MonsterManager.SetAllMonsterDataStateFlagSetting(userLeaderId, MonsterManager.monsterDataComposition.skillId, MonsterManager.monsterDataComposition);

        //現在リーダーのハイライト
        GUIListPartMonster.iconFlashMode = GUIListPartMonster.IconFlashMode.Party;
        MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeader();
        MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeaderEndless();

        MonsterManager.SetAllMonsterDataStateFlagInPartyAtack__Coloss();
        MonsterManager.SetAllMonsterDataStateFlagInPartyDefence__Coloss();
        MonsterManager.monsterDataComposition.dimmedMonster = true;

        // Stores the base monster's partner id for the touch handler. A value above 0 means a
        // partner exists, and that partner is dimmed so it cannot be used as material.
        this.nikotamaPartneIdForBase = CheckData.CheckNikotamaPartnerMonsterForEnhance(MonsterManager.monsterDataComposition.uniqueID, false);
        if (this.nikotamaPartneIdForBase > 0)
        {

            MonsterManager.GetMonsterData(this.nikotamaPartneIdForBase).dimmedMonster = true;


        }
        
        

       


        // For the material and rare 1 to 2 lists, same-skill and partner monsters are dimmed from
        // the start. EnhanceAll leaves them selectable.
        switch (GUIScreenMonsterCompositionListDLG.SelectBehavior)
        {
            case MonsterSelectBehaviour.EnhanceMaterial:
            case MonsterSelectBehaviour.EnhanceRare1to2:

                MonsterManager.SetAllMonsterDataStateFlagDimmSameSkill_DimmNikotama(MonsterManager.monsterDataComposition.skillId);
                break;
            case MonsterSelectBehaviour.EnhanceAll:

                break;
            default:
                break;
        }

        // Applies limits based on what is already selected. A full partner pair, or a first pick
        // that shares the base's skill, dims everything not selected. Any other first pick dims
        // same-skill monsters and marks partner monsters.
        List<MonsterData> listData = MonsterManager.GetSelectMonsterList();
        if (listData.Count > 0)
        {
            //相棒モンスターが選択されているとき

            if (listData[0].isNikotama && listData.Count == 2)
            {

                MonsterManager.SetAllMonsterDataStateFlagDimmNoSelectedWithDisIcon();

            }//スキルが同じモンスターが選択されてるとき
            else if (listData[0].skillId == MonsterManager.monsterDataComposition.skillId)
            {

                MonsterManager.SetAllMonsterDataStateFlagDimmNoSelectedWithDisIcon();
            }
            else
            {

                MonsterManager.SetAllMonsterDataStateFlagDimmSameSkill(MonsterManager.monsterDataComposition.skillId);

                //相棒モンスターを選択しているとき
                MonsterManager.SetAllMonsterDataStateFlagInNikotama();

            }

        }

        //お気に入りのハイライト
        MonsterManager.SetAllMonsterDataStateFlagInFavorite();

        // The refresh runs last so the icons show every flag set above, using the current
        // sortBehaviour.
        MonsterManager.IconSetMonsterData(MonsterManager.GetMonsterDataS(), MonsterManager.sortBehaviour, true);
        
    }

    /**
     * すべて選択されない様にディム化して選択できないようにする
     * つまりすべて不可の状態にする
     */
    public bool CheckNeedsAllDimmed()
    {

        bool ret = false;
        // The count cap is checked first, so a full selection dims every monster not selected and
        // nothing is re-enabled.
        if (MonsterManager.IsSelectMax())
        {

            MonsterManager.SetAllMonsterDataStateFlagDimmNotSelected();

            ret = true;
        }
        else if (MonsterManager.IsSelectLevelMax())
        {

            MonsterManager.SetAllMonsterDataStateFlagDimmNotSelected();

            //なーんも選んでないとき

            if (MonsterManager.GetSelectMonsterList().Count == 0)
            {
                // At level max with nothing selected, same-skill monsters stay usable even though
                // everything else was dimmed.
                MonsterManager.SetAllMonsterDataStateFlagActiveSameSkill(MonsterManager.monsterDataComposition);
            }

            //nikotamaでも、同じスキルでもないときは、プラスも表示しない
            //プラスの情報をコンポジションに設定
            if (!MonsterManager.IsSelectIncludeNikotama() &&!MonsterManager.IsSelectIncludeSameSkill())
            {

                // Monsters marked PLUS stay usable only when the selection has neither a partner
                // monster nor a same-skill monster.
                MonsterManager.SetAllMonsterDataStateFlagActivePLUS(MonsterManager.monsterDataComposition);

            }


            ret = true;



            // The broad dim above can cover the party markers, so the party highlights are applied
            // again.
            MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeader();
            MonsterManager.SetAllMonsterDataStateFlagInPartyIncludeLeaderEndless();
            
            MonsterManager.SetAllMonsterDataStateFlagInPartyAtack__Coloss();
            MonsterManager.SetAllMonsterDataStateFlagInPartyDefence__Coloss();


        }
        else
        {
            ret = false;
        }
        return ret;
    }

    /// <summary>
    /// Static wrapper over selectBehavior, so other screens can set the mode before Show.
    /// </summary>
    public static MonsterSelectBehaviour SelectBehavior
    {

        get { return GUIScreenMonsterCompositionListDLG.selectBehavior; }
        set { GUIScreenMonsterCompositionListDLG.selectBehavior = value; }

    }

    public override void Show(System.Action<int> f, float sizeX, float sizeY, float aT)
    {//共通ボタン作成




        MonsterManager.iCONInformation = MonsterICONInformation.HP;

        // Runs before the cap is set and before the panel exists. In extend mode it has already
        // cleared the numbers, and ClearMonsterDataNumberSelect below clears them again.
        this.InitMonsterDataState();

        if(GUIScreenMonsterCompositionListDLG.extendMode){

            MonsterManager.MonsterSellMax = 100000;
            MonsterManager.ClearMonsterDataNumberSelect();

            
        }else{
            MonsterManager.MonsterSellMax = 5;
        }
        
            

      

        // Loads the list panel, which assigns selectPanelMonster, so it must come before
        // BuildMonsterList.
        this.SetCommonUI();


        
        
        GUISortBehaviourButton.monsterSelectBehaviour = GUIScreenMonsterCompositionListDLG.SelectBehavior;
        this.BuildMonsterList(GUISortBehaviourButton.monsterSelectBehaviour);


      

        // In extend mode without all mode, the material and rare 1 to 2 lists start fully
        // selected. Every listed monster is numbered, and the count is stored in numNumberSelect.
        List<MonsterData> sortedList;
        if(GUIScreenMonsterCompositionListDLG.extendMode){
            if (!GUIScreenMonsterCompositionListDLG.allMode)
            {

           
                
                switch (GUIScreenMonsterCompositionListDLG.SelectBehavior)
                {
                    case MonsterSelectBehaviour.EnhanceMaterial:

                        sortedList = MonsterManager.GetMonsterList(GUIScreenMonsterCompositionListDLG.SelectBehavior, true);

                        MonsterManager.numNumberSelect = MonsterManager.SetAllMonsterDataNumberSelect(sortedList);
                        
                        break;
                    case MonsterSelectBehaviour.EnhanceRare1to2:

                        sortedList = MonsterManager.GetMonsterList(GUIScreenMonsterCompositionListDLG.SelectBehavior, true);

                        MonsterManager.numNumberSelect = MonsterManager.SetAllMonsterDataNumberSelect(sortedList);
                      
                        break;
                    case MonsterSelectBehaviour.EnhanceAll:
                  
                        break;
                    default:
                        break;
                }

            }
        }
        // Called after any pre-numbering, so a selection already at its limit starts dimmed.
        this.CheckNeedsAllDimmed();
        
        GUIListPartMonster.SetIconFlashType_ALL();

		GUIFaceIndicator.ShowReturnButton();
		
		base.ShowGUI();
		
		// Replaces MonsterManager's shared touch callback on every Show. Dimmed icons are ignored.
		// An unselected partner monster with an empty selection opens the pair flow, an unselected
		// monster is appended, and a selected one is removed.
		MonsterManager.monsterIconTouchEnded = delegate (MonsterData monster)
		{//強化対象モンスタをここで選択、あるいは未選択にする
		
            if(monster.dimmedMonster){
                return;
            }
			List<MonsterData> mds = MonsterManager.GetSelectMonsterList();

            // The pair flow is offered only while nothing is selected, because a partner must be
            // picked together with its match.
            if (monster.isNikotama &&mds.Count <= 0)
            {

                int mnum;
                // If the base monster has its own partner, the base and that partner are excluded
                // from the partner search so neither can be offered as the match.
                if (this.nikotamaPartneIdForBase <= 0)
                {


                    mnum = CheckData.CheckNikotamaPartnerMonster(monster.uniqueID, null);
                }
                else
                {
                    int[] excludeID = new int[] { MonsterManager.monsterDataComposition.uniqueID , this.nikotamaPartneIdForBase };


                    mnum = CheckData.CheckNikotamaPartnerMonster(monster.uniqueID, excludeID);

                    
                }


                // The result is read as follows. The base's own id or 0 means no usable match, -2
                // means the match is a favourite, and -1 means it is in a party. Any other value
                // is the id of the partner to pair with.
                if (mnum == MonsterManager.monsterDataComposition.uniqueID)
                {
                    GUIMain.ShowCommonDialog(null, "NikotamaEnhanceNoMatchDialog");
                }
                else if (mnum == -2)
                {
                    //お気に入りに入っているニコ箱モンスター
                    GUIMain.ShowCommonDialog(null, "NikotamaEnhanceInFavoriteDialog");
                }
                else if (mnum == -1)
                {
                    //パーティに入っているニコ箱モンスター
                    GUIMain.ShowCommonDialog(null, "NikotamaEnhanceInPartyDialog");
                }
                else if (mnum == 0)
                {
                    GUIMain.ShowCommonDialog(null, "NikotamaEnhanceNoMatchDialog");
                }
                else
                {
                    List<MonsterData> datalist = new List<MonsterData>();



                    datalist.Add(monster);
                    datalist.Add(MonsterManager.GetMonsterData(mnum));

                    GUIMain.ShowMonsterEnhanceNikotamaDialog(delegate (int x)
                         {

                             // 0 confirms the pair. Both are added, everything else is dimmed, and
                             // the count becomes 2. Any other answer rebuilds the flags from
                             // scratch.
                             if (x == 0)
                             {

                                 mds.Add(monster);
                                 mds.Add(MonsterManager.GetMonsterData(mnum));
                                 MonsterManager.SetSelectMonsterList(mds);
                                 MonsterManager.SetAllMonsterDataStateFlagDimmNoSelectedWithDisIcon();
                                 MonsterManager.numNumberSelect = 2;

                                 if(!GUIScreenMonsterCompositionListDLG.extendMode){
                                     DoOnClose();
                                 }
                             }
                             else
                             {
                                 this.InitMonsterDataState();
                                 this.CheckNeedsAllDimmed();
                             }


                         }, datalist);

                }


            }
             else if (monster.numberSelect <= 0)
            { //強化対象モンスタの0のリスト

               
               
                
                    // Finds the highest order number now in use. The new pick gets that number
                    // plus one, so numbers stay 1..n without gaps. For example, with 1, 2 and 3 in
                    // use the new pick gets 4.
                    int onMaxNumber = 0;

                    //上限超えてないかどうかだけ確認しておく（まだ追加じゃないから）+1じゃないよ!
					foreach (MonsterData d in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
					{
						if (d.numberSelect > onMaxNumber)
						{
							onMaxNumber = d.numberSelect;
						}
					}
					// Below the cap the pick is allowed. With the cap of 5 outside extend mode, a
					// fifth pick still passes at 4 < 5, and a sixth is refused at 5.
					if (onMaxNumber < MonsterManager.MonsterSellMax)
					{
					 

                        int nextRank;
                        int[] targetIDs = new int[1]; targetIDs[0] = monster.uniqueID;
                        // Asks whether using this single monster as material would raise the
                        // base's skill rank. nextRank is returned but not used here.
                        bool hasSkillRank = CheckData.CheckActionSkillRankUp(MonsterManager.monsterDataComposition.uniqueID, targetIDs, out nextRank);




                        // A same-skill monster that raises the skill rank needs confirmation
                        // first. Its number is assigned only when the dialog returns 0, and the
                        // earlier count of 1 is overwritten by the max plus one.
                        if (monster.skillId == MonsterManager.monsterDataComposition.skillId && hasSkillRank)
						{//同スキルの確認
                            List<MonsterData> monsters = new List<MonsterData>();

                            monsters.Add(monster);
						    GUIMain.ShowMonsterEnhanceSkillDialog(delegate (int x)
						    {

							    if (x == 0)
							    {

								    MonsterManager.numNumberSelect = 1;

								    monster.numberSelect = onMaxNumber + 1;

								    MonsterManager.numNumberSelect = onMaxNumber + 1;
								    MonsterManager.SetAllMonsterDataStateFlagDimmNoSelectedWithDisIcon();
							
                                    if(! GUIScreenMonsterCompositionListDLG.extendMode){
                                        DoOnClose();
                                    }
							    }else{
								    this.InitMonsterDataState();

								    this.CheckNeedsAllDimmed();
							    }


						    } ,monsters);
					    }

					    else
					    {
						    // A plain pick is numbered right away and the count follows it. Limits
						    // are then re-checked, and same-skill and partner monsters are dimmed,
						    // since those are valid only as a first pick.
						    monster.numberSelect = onMaxNumber + 1;
						    MonsterManager.numNumberSelect = onMaxNumber + 1;




						    this.CheckNeedsAllDimmed();
						    MonsterManager.SetAllMonsterDataStateFlagDimmSameSkill(MonsterManager.monsterDataComposition.skillId);

						    //相棒モンスターを選択しているとき
						    MonsterManager.SetAllMonsterDataStateFlagInNikotama();
					    }

                    }


            }else{ // 強化対象モンスタで選択されている最大数にふくまれているとき
               

                // Tapping a monster from a selected partner pair clears the whole selection at
                // once, because the pair cannot be split.
                if (monster.isNikotama && mds.Count == 2)
                {//相棒モンスターを選択しているなら選択解除

                    monster.numberSelect = -1;

                    foreach (MonsterData d in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
                    {
                        d.numberSelect = -1;
                    }
                    MonsterManager.numNumberSelect = 0;
                    this.InitMonsterDataState();
                    this.CheckNeedsAllDimmed();
                }else
                {
               
                

                    //単体解除

                    MonsterManager.numNumberSelect = 0;
                    // Removing a single pick closes the gap in the numbering. For example,
                    // removing 2 from 1, 2, 3, 4 turns 3 into 2 and 4 into 3, and the count
                    // becomes 3. The removed monster is set to -1 first, so the loop does not
                    // count it.
                    int currentSelect = monster.numberSelect;

                    monster.numberSelect = -1;
                    foreach (MonsterData d in MonsterManager.GetMonsterList(MonsterSelectBehaviour.All, false))
                    {

                        if (d.numberSelect >= 0)
                        {
                            MonsterManager.numNumberSelect++;
                        }

                        if (d.numberSelect > currentSelect)
                        {

                            d.numberSelect = d.numberSelect - 1;
                        }



                    }
                    if (MonsterManager.GetSelectMonsterList().Count == 0)
                    {
                        this.InitMonsterDataState();
                        this.CheckNeedsAllDimmed();
                    }
                    else
                    {
                        //Allで通常の処理を行いこれがTUREになったらだめ（だめとはappearをしないこと）
                        bool result = this.CheckNeedsAllDimmed();
                        if (result == false)
                        {
                            this.InitMonsterDataState(true);
                        }
                        MonsterManager.SetAllMonsterDataStateFlagDimmSameSkill(MonsterManager.monsterDataComposition.skillId);
                        MonsterManager.SetAllMonsterDataStateFlagInNikotama();

                        

                    }

                }
               
                

                
                
                // Safety reset: once the count reaches zero by either path, the flags are rebuilt
                // from scratch.
                if(MonsterManager.numNumberSelect == 0){
                    this.InitMonsterDataState();
                    this.CheckNeedsAllDimmed();
                }
			
				
			}
		
			
		};
        if (selectPanelMonster != null)
        {
            // Caches the scroll button from the newly loaded panel for ModifyListView.
            gUIScrollPopDwBtn = selectPanelMonster.scrollPopDwBtn;
        }




        base.Show(f, sizeX, sizeY, aT);
	}

    protected override void Update()
    {

        base.Update();
        
    }
	public override void ClosePanel(bool animation=true)
	{


		// The inner panel is closed before the dialog. OnClose and DoOnClose close it too, so
		// through them it is closed twice.
		if(selectPanelMonster != null){
			
			selectPanelMonster.ClosePanel();
		}
        

        base.ClosePanel(animation);
        // Shows the confirmation screen again, undoing what WindowOpened did.
        if (GUIScreenMonsterCompositionConfirmation.instance.gameObject != null)
        {

            GUIScreenMonsterCompositionConfirmation.instance.gameObject.SetActive(true);

        }
	}

	/// <summary>
	/// Cancel path. It marks closeIDX as -1, plays the cancel sound, and resets the shared sort
	/// button to All.
	/// </summary>
	public void OnClose()
	{
		if (selectPanelMonster != null)
		{
            // The panel state is updated before the panel is closed.
            selectPanelMonster.UpdateActive();
            selectPanelMonster.ClosePanel();
		}

        closeIDX = -1;
		
		ClosePanel();

		GameSoundManager.Instance.playSE (GameSoundManager._SOUND_SE._SOUND_SE_CANCEL, false, false, 3); 
	  
	  
	   GUISortBehaviourButton.monsterSelectBehaviour = MonsterSelectBehaviour.All;
	}

    /// <summary>
    /// Confirm path, also used when a skill or partner pick is confirmed outside extend mode. It
    /// marks closeIDX as 1 and plays the OK sound.
    /// </summary>
    public void DoOnClose()
    {
        if (selectPanelMonster != null)
        {
            selectPanelMonster.UpdateActive();
            selectPanelMonster.ClosePanel();
        }

        closeIDX = 1;

        ClosePanel();

        

        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_OK, false, false, 3);


        GUISortBehaviourButton.monsterSelectBehaviour = MonsterSelectBehaviour.All;
    }

	
	
	public override void AddButtonAction(int index, GUICollider col)
	{
        // Each button gets a handler that does nothing. It is still added to eventList and to the
        // collider's touch event.
        System.Action<Touch, Vector2, bool> action = delegate (Touch touch, Vector2 pos, bool flag)
        {
            
        };
        
		eventList.Add(action);
		col.onTouchEnded += action;
	}

	#region COMMON MONSTER

	private void AdjustFrame()
	{
		Vector3 vec;

		// Matches by name suffix, so the child MonsterBottom also counts as a Bottom border. When
		// several names match, the last one wins.
		foreach (Transform child in this.transform)
		{
			if (child.name.EndsWith("Bottom"))
			{
				borderBottom = child.gameObject;
			}
			else if (child.name.EndsWith("Top"))
			{
				borderTop = child.gameObject;
			}
			else if (child.name.EndsWith("Border"))
			{
				borderBorder = child.gameObject;
			}
		}


        if (selectPanelMonster != null)
        {

            Rect rect = selectPanelMonster.ListWindowViewRect;



            // Shifts are made from the current position, so each call moves the top border up by
            // another VerticalSpaceSize.
            if (borderTop != null)
            {

                vec = borderTop.transform.localPosition;
                vec.y += GUIMain.VerticalSpaceSize;
                borderTop.transform.localPosition = vec;
            }
            if (borderBottom != null)
            {



                vec = borderBottom.transform.localPosition;
                vec.y -= GUIMain.VerticalSpaceSize;
                borderBottom.transform.localPosition = vec;
            }

            if (borderBorder != null)
            {

                exSpriteBorder exBorder = borderBorder.GetComponent<exSpriteBorder>();

                // The frame grows by twice the vertical space, matching the top and bottom borders
                // moving apart. The border must have an exSpriteBorder component.
                exBorder.height += GUIMain.VerticalSpaceSize * 2;




            }

        }
		
	}

	private void SetCommonUI()
	{
		// Loads a new panel instance under this dialog on each call.
		GameObject go = GUIManager.LoadCommonGUI("Menu/MonsterSelectListPanelDLG", gameObject);
        
		// If the load fails, the frame is still adjusted and the method returns.
		// selectPanelMonster keeps whatever it held before.
		if (go == null)
		{
			Debug.LogError("CommonUI Parts Load Failed!!");
			AdjustFrame();
			return;
		}
        Vector3 basePos = go.transform.localPosition;
        basePos.x = -16f;
        basePos.z -= 20f;
				
        go.transform.localPosition = basePos;


        GUICollider col = go.GetComponent<GUICollider>();
        // The collider's original position is set to match the moved panel so it lines up with the
        // new location.
        col.SetOriginalPos(basePos);
	    goSelectPanelMonster = go;

		

		this.selectPanelMonster = go.GetComponent<GUISelectPanelMonsterDLG>();
		
		// The list view spans 640 wide. Its height is 536 plus twice VerticalSpaceSize. For
		// example, with a vertical space of 40, yMin is -184, yMax is 432, and the height is 616.
		Rect rect = new Rect();
		
		rect.xMin = -320f;//画面からはみ出しに注意
		rect.xMax = 320f;
		rect.yMin = -144f - GUIMain.VerticalSpaceSize;
		rect.yMax = 392f + GUIMain.VerticalSpaceSize;
		
		selectPanelMonster.ListWindowViewRect = rect;
		


		#region PREPARE	

		goUPClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
		this.csUPClip = goUPClip.GetComponent<DrawClip>();
		
		goDWClip = GUIManager.LoadCommonGUI("ClipParts/DrawClip", gameObject);
		this.csDWClip = goDWClip.GetComponent<DrawClip>();

		// The clips sit 4 units outside the view edges, so each clip starts just past the visible
		// list area.
		csUPClip.SetUpUDRLParam(global::DrawClip.STATE.CLIP_UP, selectPanelMonster.ListWindowViewRect.yMax + 4, 0, 36);
        csUPClip.ActiveCollider = true;
		csDWClip.SetUpUDRLParam(global::DrawClip.STATE.CLIP_DW, selectPanelMonster.ListWindowViewRect.yMin - 4, 0, 36);
        csDWClip.ActiveCollider = true;
		basePos = goUPClip.transform.localPosition;
        // Both clips are set to z = -20.
        basePos.z =- 20f;
		goUPClip.transform.localPosition = basePos;


		basePos = goDWClip.transform.localPosition;
        basePos.z = -20f;
        

		goDWClip.transform.localPosition = basePos;

		#endregion

		// Runs last, after selectPanelMonster is assigned, because it only moves the borders when
		// the panel exists.
		AdjustFrame();

		
	}



	#endregion
}
