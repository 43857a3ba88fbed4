/*
 * Shows a 3×3 grid of panel missions and handles taps on them. Show reads the current panel sheet
 * from master data, loads the title and reward textures by sheet level, and clones a hidden
 * template panel for each mission that is not yet COMPLETE. Each clone gets its text, a reward
 * badge and a touch handler. Tapping an uncleared panel opens a web window that can jump to a game
 * screen through GotoMission. Tapping a cleared panel asks the server for the reward, retrying
 * once on error. Successful claims destroy the tapped panel and raise a shared count, and reaching
 * 9 plays the final sheet-reward sequence.
 */
using UnityEngine;
using System.Collections;

public class GUIScreenPanelMission : CommonDialog
{
    /// <summary>
    /// Column count of the grid. A panel's index modulo this gives its column, and the index
    /// divided by PANEL_HEIGHT_NUM gives its row.
    /// </summary>
    const int PANEL_WIDTH_NUM = 3;
    const int PANEL_HEIGHT_NUM = 3;
    
    [SerializeField]private GameObject m_MissionTitlePicObj;
    [SerializeField]private GameObject m_MissionRewardPicObj;
    [SerializeField]private GameObject m_MissionPanelObj;
    /// <summary>
    /// Step between neighbouring cells. x is multiplied by the column and y by the row, while z is
    /// added unchanged to every clone.
    /// </summary>
    [SerializeField]private Vector3    m_PanelOffset = Vector3.zero;
    [SerializeField]private GameObject m_LastPanelGetEffectObj;
    [SerializeField]private GameObject m_LastPanelMessageObj;
    [SerializeField]private GameObject m_LastPanelMessageParentObj;
    [SerializeField]private GameObject m_LastPanelRewardPicObj;
    private GameObject m_LastPanelBarrierObj;
    /// <summary>
    /// Counts missions already COMPLETE when Show runs plus each reward claimed since then.
    /// Reaching 9 in cbSuccessForGetReward starts the last-panel effect.
    /// </summary>
    private int m_CompletePanelNum = 0;
    /// <summary>
    /// Id of the panel whose reward request is in flight, kept so cbErrorForGetReward can resend
    /// the same request.
    /// </summary>
    private int m_panel_id = 0;
    /// <summary>
    /// Cleared by each OpenRewardWindow, so every new claim gets one retry of its own.
    /// </summary>
    private bool m_GetRewardRetried = false;
    
    // 選択パネルオブジェクト(onTouchEndタイミングセット)
    private GameObject m_SelectPanelObj     = null;
    /// <summary>
    /// Kept for the final sequence, which reads the sheet's own name and first reward once every
    /// panel is done.
    /// </summary>
    private PanelSheet m_SelectPanelSheet = null;
    
    //WorldTop
    GameObject m_WorldTopObj = null;

    protected override void Awake()
    {
        base.Awake();
    }
    
    public override void Show(System.Action<int> f,float sizeX,float sizeY,float aT)
    {
        base.Show(f, sizeX, sizeY, aT);
        
        // Without a template panel nothing can be cloned, so the rest of setup is skipped,
        // including the texture loads.
        if(m_MissionPanelObj == null) return;
        
        PanelMissionData panelMissionData = masterDataManager.Instance.panelMissionData;
        PanelSheet panelSheet = panelMissionData.sheet;
	
        m_SelectPanelSheet = panelSheet;
        
        //WorldTop
        m_WorldTopObj = GameObject.Find("UIWorldTop");
        
	//仮 The temp
        m_LastPanelGetEffectObj.SetActive(false);
        PanelMission mission;
        
        // The level is formatted as two digits, so lv 3 loads "..._title_03". The reward texture
        // below uses the same scheme.
        Texture m_MissionTitleTexture = AssetManager.LoadTexture("Images/PanelMission/PanelMission_title_" + string.Format("{0:D2}", panelSheet.lv), 1, 1, TextureFormat.RGBA4444, false, false );
        m_MissionTitlePicObj.renderer.material.mainTexture = m_MissionTitleTexture;
        
        Texture m_RewardMissionTexture = AssetManager.LoadTexture("Images/PanelMission/PanelMission_reward_" + string.Format("{0:D2}", panelSheet.lv), 1, 1, TextureFormat.RGBA4444, false, false );
        m_MissionRewardPicObj.renderer.material.mainTexture = m_RewardMissionTexture;
        
        // The last panel shows the same sheet reward image as the header, when that object is
        // assigned.
        if(m_LastPanelRewardPicObj != null){
            m_LastPanelRewardPicObj.renderer.material.mainTexture = m_RewardMissionTexture;
        }
        
        // One pass per grid cell. Index i both selects the mission and fixes the cell position.
        for(int i=0; i<9 ;i++)
	{	
	    GameObject mission_panel_obj = null;
	    mission = panelSheet.missions[i];
	    
            // Completed missions get no panel, which leaves their cell empty, and are only counted
            // in the else branch.
            if(mission.status!=PanelMission.STATUS.COMPLETE) // All ready finish?
	    {
                    mission_panel_obj = Instantiate(m_MissionPanelObj) as GameObject;
                    
                    mission_panel_obj.SetActive(true);
                    mission_panel_obj.name = m_MissionPanelObj.name + "_" + i;
                    // Parenting the clone beside the template makes the local offsets relative to
                    // the template's own position.
                    mission_panel_obj.transform.parent = m_MissionPanelObj.transform.parent;
                    // For i = 5 the clone sits at column 5 % 3 = 2 and row 5 / 3 = 1, so the
                    // template position plus (2·offset.x, 1·offset.y, offset.z).
                    mission_panel_obj.transform.localPosition =  m_MissionPanelObj.transform.localPosition + new Vector3(m_PanelOffset.x * (i%PANEL_WIDTH_NUM), m_PanelOffset.y * (i / PANEL_HEIGHT_NUM) , m_PanelOffset.z);
                    mission_panel_obj.transform.localScale = Vector3.one;
                    
                    GameObject mission_text = mission_panel_obj.transform.FindChild("MissionText").gameObject;
                    mission_text.GetComponent<GameStringsFont>().text = Misc.AdjustReturnKeyWord(mission.mission_name);
                    
                    // A CLEAR mission (done but unclaimed) keeps its "Clear" marker and gets
                    // grayscale text. Any other shown status hides the marker.
                    if(mission.status == PanelMission.STATUS.CLEAR)
                    {
                            SetGrayScale(mission_text);
                    } else {
                            mission_panel_obj.transform.FindChild("Clear").gameObject.SetActive(false);
                    }
                    // Only the first reward entry of the mission decides the badge.
                    AssetData reward = mission.rewards[0];
                    GameObject panel_star   = mission_panel_obj.transform.FindChild("RewardStarPiece").gameObject;
                    GameObject panel_gold   = mission_panel_obj.transform.FindChild("RewardGold").gameObject;
                    GameObject panel_gacha  = mission_panel_obj.transform.FindChild("RewardGachaPoint").gameObject;
                    GameObject panel_eggG   = mission_panel_obj.transform.FindChild("RewardEggG").gameObject;
                    GameObject panel_eggP   = mission_panel_obj.transform.FindChild("RewardEggP").gameObject;
                    GameObject panel_apple   = mission_panel_obj.transform.FindChild("RewardApple").gameObject;
                    
                    // Every badge starts hidden so that at most one, chosen by the reward category
                    // below, is visible.
                    panel_star.SetActive(false);
                    panel_gold.SetActive(false);
                    panel_gacha.SetActive(false);
                    panel_eggG.SetActive(false);
                    panel_eggP.SetActive(false);
                    panel_apple.SetActive(false);
                    
                    switch(reward.AssetCategoryId)
                    {
                        
                        case AssetData.CATEGORY.STAR_PIECE:
                        {
                            panel_star.SetActive(true);
                            GameObject text_star = panel_star.transform.FindChild("Text").gameObject;
                            text_star.GetComponent<GameStringsFont>().text = reward.AssetNameAndNum;
                            break;
                        }
                        case AssetData.CATEGORY.GAME_MONEY:
                        {
                            panel_gold.SetActive(true);
                            GameObject text_gold = panel_gold.transform.FindChild("Text").gameObject;
                            text_gold.GetComponent<GameStringsFont>().text =  reward.AssetNum + "G";
                            break;
                        }
                        case AssetData.CATEGORY.FRIEND_POINT:
                        {
                            panel_gacha.SetActive(true);
                            GameObject text_gacha = panel_gacha.transform.FindChild("Text").gameObject;
                            text_gacha.GetComponent<GameStringsFont>().text =  reward.AssetNum + "Pt";
                            break;
                        }
                        case AssetData.CATEGORY.MONSTER:
                        {
                            // Monster rewards are told apart by asset value. Each of the three
                            // handled values enables its own badge, and any other value only logs
                            // a warning and leaves every badge hidden.
                            switch(reward.AssetValue)
                            {
                                case 253:
                                {
                                panel_eggG.SetActive(true);
                                GameObject text_eggG = panel_eggG.transform.FindChild("Text").gameObject;
                                text_eggG.GetComponent<GameStringsFont>().text =  reward.AssetNameAndNum;
                                break;
                                }
                                case 255:
                                {
                                panel_eggP.SetActive(true);
                                GameObject text_eggP = panel_eggP.transform.FindChild("Text").gameObject;
                                text_eggP.GetComponent<GameStringsFont>().text = reward.AssetNameAndNum;
                                break;
                                }
                                case 868:
                                {
                                panel_apple.SetActive(true);
                                GameObject text_apple = panel_apple.transform.FindChild("Text").gameObject;
                                text_apple.GetComponent<GameStringsFont>().text =  reward.AssetNameAndNum;
                                break;
                                }
                                default:
                                {
                                Debug.LogWarning("no support category = " + reward.AssetCategoryId + ", value = " + reward.AssetValue);
                                break;
                                }
                            
                            }
                            break;
                        }
                    }
                    
		// These values are copied into per-iteration locals because the lambda below runs later.
		// Capturing `mission`, which is declared outside the loop, would give every handler the
		// last mission's data.
		var move_screen = mission.move;
				
		var window_title = mission.mission_name;
		var mission_status = mission.status;
		var panel_id = mission.id;
		
		var gui_collider = mission_panel_obj.GetComponent<GUICollider>();
		gui_collider.pauseCollider = false;
		// A touch end with flag set records this clone as the selected panel and acts on the
		// status captured when the grid was built. Any other touch end clears the selection, so
		// RemoveSelectPanel then destroys nothing.
		gui_collider.onTouchEnded += (Touch touch, Vector2 pos, bool flag) =>
		{
				if(flag)
				{
				    //タップしたパネルの情報を記録
				    m_SelectPanelObj = mission_panel_obj;
                                   
                                    switch(mission_status)
                                    {
                                            case PanelMission.STATUS.NO_CLEAR:
                                                OpenWebWindow(window_title, move_screen, panel_id );
                                                break;
                                            case PanelMission.STATUS.CLEAR:
                                                OpenRewardWindow(window_title, reward, panel_id);
                                                break;
                                            default:
                                                Debug.LogWarning("no support status = " + mission_status);
                                                break;
                                    }
                                }else{
				    m_SelectPanelObj = null;
				}
		};
            }else{
                m_CompletePanelNum ++;
            }
        }
        
        // The barrier and message stay hidden until LastPanelGetEffect turns them on.
        m_LastPanelBarrierObj = gameObject.transform.FindChild("LastPanel/Barrier").gameObject;
        m_LastPanelBarrierObj.SetActive(false); //仮
        m_LastPanelMessageParentObj.SetActive(false);
        
        // The template is hidden only after the loop, since each clone copies its active state and
        // is activated explicitly anyway.
        m_MissionPanelObj.SetActive(false);
    }
    
    /// <summary>
    /// Closing also destroys the completion effect object and every ParticleSystem under the
    /// "Panels" object, including inactive ones because of the true argument.
    /// </summary>
    public override void ClosePanel(bool animation = true)
    {
        base.ClosePanel(animation);
        Destroy(m_LastPanelGetEffectObj);
        
        // 略 なんとかパーティクルを削除したい。
        GameObject panel_root = GameObject.Find("Panels");
        ParticleSystem[] particles = panel_root.transform.GetComponentsInChildren<ParticleSystem>(true);
        foreach(ParticleSystem particle in particles)
        {
            Destroy(particle.transform.gameObject);
        }
    }
    
    protected override void Update()
    {
        base.Update();
    }
    
    /// <summary>
    /// Each MeshRenderer under the object, inactive ones included, gets a new material copied from
    /// its current one with the grayscale shader swapped in. A null object does nothing.
    /// </summary>
    public void SetGrayScale(GameObject GameObj){
        if(GameObj == null) return;
        Material m;
        Shader gray_shader = Shader.Find("Custom/Alpha Blended Grayscale");
        MeshRenderer[] mesh_Renderers = GameObj.transform.GetComponentsInChildren<MeshRenderer>(true);
        foreach(MeshRenderer mesh_render in mesh_Renderers)
        {
            m = new Material(mesh_render.material);
            m.shader = gray_shader;
            mesh_render.material = m;
        }
    }
        
    /// <summary>
    /// The static CMDWebWindow settings are filled first, then the dialog is shown. The title has
    /// its "|" separators removed, and the URL is built from the panel id.
    /// </summary>
    private void OpenWebWindow( string WindowTitle, PanelMission.SCREEN MoveScreen, int PanelId)
    {
        CMDWebWindow.SetAlertText(string.Empty);
        CMDWebWindow.title = WindowTitle.Replace("|", string.Empty);
        CMDWebWindow.url = APIAgent.Instance.GetUrlForPanelMission(PanelId);

        // screen によってdialog を切替える。
        string file_name = "CMDWebWindowPanelMission";
        // Missions that target WORLD get the single-button web window variant. Every other target
        // uses the default one.
        if(MoveScreen == PanelMission.SCREEN.WORLD)  file_name = "CMDWebWindowPanelMissionSingle"; //単一版用Webウィンドウ。
        
        
        // Webウィンドウ
        GUIMain.ShowCommonDialog( (int x) =>
        {
            Debug.Log("push button : " + x );
            // Button 0 jumps to the mission's target screen. Other buttons only log the index.
            if( 0 == x ){ // ゲームへ
                
                GotoMission( MoveScreen );
                
            }

        },file_name, true);
    }
    
    /// <summary>
    /// Looks up the world-select and face UI objects by scene name. When either is missing, the
    /// cases that need it do nothing.
    /// </summary>
    private void GotoMission( PanelMission.SCREEN MoveScreen )
    {
        Debug.Log("GotoMission : " + MoveScreen);

        GameObject worldObj = GameObject.Find("WorldSelectMain");
        GameObject faceObj = GameObject.Find("FaceUI");

        WorldSelectMain worldSelectMain = null;
        GUIFace guiFace = null;

        if(worldObj != null)
        {
            worldSelectMain = worldObj.GetComponent<WorldSelectMain>();
        }
        if( faceObj) {
            guiFace = faceObj.GetComponent<GUIFace>();
        }
        
	// Any target other than WORLD re-enables world-select control and closes all common dialogs
	// before switching screens. WORLD leaves the web window and the current state in place.
	if( MoveScreen != PanelMission.SCREEN.WORLD ) {
		
            if(worldObj != null)
            {
                worldSelectMain.SetDisableControl (false);
            }
            GUIManager.AllCommonDialogClose();
	}
	
        switch( MoveScreen )
        {
            case PanelMission.SCREEN.NONE:
                //特に何もない
                break;
            case PanelMission.SCREEN.WORLD:
                //マップ(WORLD)
                break;
            case PanelMission.SCREEN.NOMAL_GACHA:
                //モンスター投入
                if(guiFace != null)
                {
                    guiFace.UIGacha();
                }
                break;
            case PanelMission.SCREEN.ENHANCE:
                // With no composition monster set, the first monster of the current party becomes
                // both the composition and the selection. Otherwise the selection is cleared. An
                // empty party leaves both null and leads to UIMonsterComposition.
                MonsterManager.LoadEnhanceBase();
           Debug.Log ("===========================______________LOAD ENHANCE MONSTER!!");
                if( MonsterManager.monsterDataComposition == null ){
		   MonsterParty monster_party = MonsterManager.GetCurrentMonsterParty();
                   System.Collections.Generic.List<MonsterData>  monsterDatas = monster_party.monsterData;
		   if( monsterDatas.Count > 0 ){
			   MonsterManager.monsterDataComposition = monsterDatas[0];
		   }
		   else {
			Debug.Log ("Theres is no Monster in the Party!!!");
		   }
		   MonsterManager.monsterDataSelection = MonsterManager.monsterDataComposition;
                } else { 
		   MonsterManager.monsterDataSelection = null; 
		}

                MonsterData data = MonsterManager.monsterDataComposition;

                // Only a composition monster with a positive unique ID and a loaded prefab goes
                // straight to the confirmation screen. Anything else goes to the composition
                // screen.
                if(data != null && data.uniqueID > 0 && data.MonsterPrefab != null)
                {
                    GUIMain.ReqScreen ("UIMonsterCompositionConfirmation", true);
                } else {
                    GUIMain.ReqScreen ("UIMonsterComposition", true);
                }
                break;
            case PanelMission.SCREEN.EVOLUTION:
                //スライム進化
                GUIMain.ReqScreen ("UIMonsterEvolution", true);
                break;
            case PanelMission.SCREEN.MONSTER:
                //モンスター
                if(guiFace != null)
                {
                    guiFace.UIMonster();
                }
                break;
            case PanelMission.SCREEN.WORLD_1:
                //ワールド移動１
                if(worldSelectMain != null)
                {
                    worldSelectMain.selectWorld("2");
                }
                break;
            case PanelMission.SCREEN.WORLD_2:
                //ワールド移動2
                if(worldSelectMain != null)
                {
                    worldSelectMain.selectWorld("3");
                }
                break;
            case PanelMission.SCREEN.DAILY_DUNGEON:
            case PanelMission.SCREEN.DAILY:
                //デイリー
                if(worldSelectMain != null)
                {
                    worldSelectMain.selectWorld("1");
                }
                break;
            case PanelMission.SCREEN.COLOSSEUM:
                //コロシアム
		if(worldSelectMain != null && masterDataManager.Instance.IsBattleColosseumReleased)
		{
			var league_header = masterDataManager.Instance.colosseumQuestData.leagueHeader;
			bool is_league = (league_header.OpenStatus != ColosseumLeagueHeader.OPEN_STATUS.NONE);
                	if( is_league) {worldSelectMain.selectWorld("7");}
		}
		break;
            case PanelMission.SCREEN.ENDLESS:
                //エンドレス
                if(worldSelectMain != null)
                {
                    worldSelectMain.selectWorld("5");
                }
                break;
        }
    }

    //パネルミッションについて
    private void ButtonMissionDetailes(){
        //Webウィンドウ
        CMDWebWindow.SetAlertText(string.Empty);
        // Shows the explanatory web page in the single-button window. Its callback takes no action
        // on any button.
        CMDWebWindow.title = Misc.AdjustDeleteReturnKeyWord("パネルミッションとは");
        CMDWebWindow.url = APIAgent.Instance.GetUrlForPanelMissionDetailes();

        GUIMain.ShowCommonDialog( (int x) =>
        {
            //close
        }, "CMDWebWindowPanelMissionSingle", true);
    }

    //Reward Window
    private void OpenRewardWindow(string window_title,AssetData reward, int panel_id){
        // The panel id and retry flag are set before the request so that both callbacks act on
        // this claim. The CMDPanelReward texts are filled now for the dialog shown on success.
        m_panel_id = panel_id; //記録を残す
        m_GetRewardRetried = false;
        
        string reward_text = AssetData.GetAssetNameAndNum( (int)reward.AssetCategoryId, reward.AssetValue, reward.AssetNum);
        
        CMDPanelReward.RewardText = reward_text;
        CMDPanelReward.RewardName = reward_text + "を獲得しました。\nプレゼントBOXよりお受け取り下さい。";
        CMDPanelReward.MissionName = window_title.Replace("|", string.Empty);
        
        APIAccessParameter param = new APIAccessParameter();
        param.m_nPanelMissionId = m_panel_id;
        
        // reward_data を取得
        APIAgent.Instance.Access(APIAccessId.MISSION_GET_PANEL_MISSION_REWARD,
                         this, "cbSuccessForGetReward", "cbErrorForGetReward", param, false,false);
    }
    
    /// <summary>
    /// The reward dialog is shown first. Only when it is closed are the world-top icon refreshed,
    /// the count raised, the tapped panel destroyed and the completion check run.
    /// </summary>
    private void cbSuccessForGetReward(){
        GUIMain.ShowCommonDialog( (int x) =>
        {
            CallBackCloseRewardWindow();

            if(m_WorldTopObj != null)
            {
                m_WorldTopObj.GetComponent<UIWorldTop>().UpdateIconPanelMission();
            }

            m_CompletePanelNum++;
            RemoveSelectPanel();
            
            // 仮
            if(m_CompletePanelNum >= 9){
                LastPanelGetEffect();
            }

        },"CMDPanelReward" , true);
    }
    
    /// <summary>
    /// The first failure resends the identical request once. A further failure stops, and the
    /// panel can be tapped again to claim.
    /// </summary>
    private void cbErrorForGetReward(){
        if(m_GetRewardRetried){
            Debug.LogWarning("get reward failed : panel_id = " + m_panel_id);
            return;
        }
        // The flag is set before resending, so a second error reaches the early return above.
        m_GetRewardRetried = true;
        APIAccessParameter param = new APIAccessParameter();
        param.m_nPanelMissionId = m_panel_id;
        APIAgent.Instance.Access(APIAccessId.MISSION_GET_PANEL_MISSION_REWARD,
                         this, "cbSuccessForGetReward", "cbErrorForGetReward", param, false,false);
    }
    
    private void CallBackCloseRewardWindow(){
        Debug.Log("@@@ close reward window");
    }

    //パネルを削除
    private void RemoveSelectPanel()
    {
        // m_SelectPanelObj is the panel from the last touch end with flag set. If it is null, the
        // count still rises but no panel is removed.
        if(m_SelectPanelObj != null){
            Destroy(m_SelectPanelObj);
        }
    }
    
    //所得時演出(パネルリセット時)
    private void LastPanelGetEffect()
    {
        // Turns on the barrier, effect and completion message, then the coroutine shows the sheet
        // reward after a delay.
        m_LastPanelBarrierObj.SetActive(true);
        m_LastPanelGetEffectObj.SetActive(true);
        m_LastPanelMessageObj.GetComponent<GameStringsFont>().text = "ミッション コンプリート！";
        m_LastPanelMessageParentObj.SetActive(true);
        //仮にあえて魔法陣Effが終了した時をReward finishにします
        StartCoroutine (LastPanelGetWaitAndCloseDialog());
    }
    
    //所得時演出Coroutine
    private IEnumerator LastPanelGetWaitAndCloseDialog()
    {
        // Waits 3 seconds so the effect plays before the sheet reward dialog appears. Closing that
        // dialog refreshes the icon and closes every common dialog.
        float wait_time = 3f;
        yield return new WaitForSeconds(wait_time);
        //reward
        string reward_text = GetAssetNameString();

        CMDPanelReward.RewardText = reward_text;
        CMDPanelReward.RewardName = reward_text + "を獲得しました。\nプレゼントBOXよりお受け取り下さい。";
        // The header uses the sheet's name rather than a mission title, since this reward belongs
        // to the whole sheet.
        CMDPanelReward.MissionName = (m_SelectPanelSheet.mission_name);

        GUIMain.ShowCommonDialog( (int x) =>
        {
            if(m_WorldTopObj != null)
            {
                m_WorldTopObj.GetComponent<UIWorldTop>().UpdateIconPanelMission();
            }

            GUIManager.AllCommonDialogClose();
        },"CMDPanelReward" , true);

    }
    
    // 全てのパネルミッションをクリアした時に、ラストパネルから渡される
    private string GetAssetNameString()
    {
        string assetName = "";
        // Only the sheet's first reward is used, and by name alone without its count.
        AssetData sheetReward = m_SelectPanelSheet.rewards[0];
        assetName = AssetData.GetAssetName((int)sheetReward.AssetCategoryId, sheetReward.AssetValue);
        
        return assetName;
    }
}
