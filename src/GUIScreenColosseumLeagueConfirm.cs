/*
 * Shows the confirmation screen for a league battle against one opponent and starts that battle.
 * ShowGUI calls SetCommonUI, which reads the opponent and league header from the colosseum quest
 * data and fills the rival panel, the monster icons and the attack win/lose counts. The battle
 * button checks BP, may show a one-time party check, then sends a start or revenge request. The
 * success callback either shows a "cannot battle" dialog or destroys the screen and loads the
 * battle scene. The static IsRevenged flag is set from outside this file, chooses the request, and
 * is cleared on success or on destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GUIScreenColosseumLeagueConfirm : GUIScreenStageCommon
{
    private void _Log( string _type, object _obj ) { }

    const string _LOG_TYPE = "COL_Confirm";

    const float _POLLING_INTERVAL_TIME = 3.0f;

    [SerializeField]
    GameObject btnBattleStart;
    [SerializeField]
    List<GameObject> goRivalMonsterIconList = new List<GameObject>();
    [SerializeField]
    GUIColosseumLeagueSelectListPart rivalInfoPart;
    [SerializeField]
    bool isShielded = false;
    [SerializeField]
    GameStringsFont gsfAttackWinNum;
    [SerializeField]
    GameStringsFont gsfAttackLoseNum;
    [SerializeField]
    GUIHideObject uiHideObject;
    [SerializeField]
    GUIHideObject uiHideObject2;
    [SerializeField]
    exSprite sprVsIcon;
    ColosseumLeagueInfo leagueInfo;
    ColosseumLeagueOpponent opponent;
    float pollingInterval;
    bool bBtn;

    /// <summary>
    /// Static, so a value set before this screen is created is still seen here. It is reset in
    /// OnDestroy and after a successful start.
    /// </summary>
    public static bool IsRevenged { get { return m_isRevenged; } set { m_isRevenged = value; } }

    public static int SelectSearchId { get { return selectSearchId; } set { selectSearchId = value; } }

    static bool m_isRevenged = false;
    static int selectSearchId = -1;
    /// <summary>
    /// Set in Awake and set to null in OnDestroy, so it refers to the most recently awakened screen
    /// while that screen is alive.
    /// </summary>
    public static GUIScreenColosseumLeagueConfirm instance;
    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    /// <summary>
    /// Clearing the revenge flag here means leaving this screen without battling drops revenge
    /// mode.
    /// </summary>
    public void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
        m_isRevenged = false;
    }
    void SetCommonUI()
    {
        GUIFaceIndicator.instance.HideLocator(false);
        GUIFace.HideLocator(false);

        if (GUIManager.IsLoadedGUI("UIColosseumLeagueConfirm"))
        {
            opponent = masterDataManager.Instance.colosseumQuestData.leagueOpponent;
            // With no opponent the screen goes back, and none of the UI below is filled.
            if (opponent == null)
            {
                GUIMain.BackScreen(true);
                return;
            }
            if (goRivalMonsterIconList != null && opponent != null)
            {
                rivalInfoPart.SetListInfo(opponent.Header);

                for (int i = 0; i < goRivalMonsterIconList.Count; i++)
                {
                    // Slots beyond the opponent's deck get icon id 0. For example, five icon
                    // objects and a three-monster deck give ids for slots 0 to 2 and id 0 for
                    // slots 3 and 4.
                    if (i < opponent.Header.Deck.Monsters.Length)
                    {
                        MonsterManager.SetMonsterIconTexture(goRivalMonsterIconList[i].renderer.material, opponent.Header.Deck.Monsters[i].MonsterId);
                    }
                    else
                    {
                        MonsterManager.SetMonsterIconTexture(goRivalMonsterIconList[i].renderer.material, 0);
                    }
                }
            }
            var header = masterDataManager.Instance.colosseumQuestData.leagueHeader;
            gsfAttackWinNum.text = header.AttackWinCount.ToString();
            gsfAttackLoseNum.text = header.AttackLoseCount.ToString();

            GameObject ui = GUIManager.LoadCommonGUI("Colosseum/UIColosseumHeader", this.gameObject);
            GUIColosseumHeader h = ui.GetComponent<GUIColosseumHeader>();
            h.SetTitle("ランキング戦");
            h.SetActiveResult(true);
            h.SetActiveBG(true);
            h.HideLocator(false);
            h.ShowLocator(true, 0.5f);

            GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_LEVELUP_SECOND, false, false, 60);
            // VSアイコンをスケールアップ
            var ratioUp = Mathf.Min(0.5f, GUIMain.VerticalSpaceSize / 77.0f);
            sprVsIcon.transform.localScale = new Vector3(1+ratioUp, 1+ratioUp, 1.0f);
        }
    }

    public override void ShowGUI()
    {
        base.ShowGUI();
        SetCommonUI();
    }

    public override void HideGUI()
    {
        base.HideGUI();
    }

    protected override void Start()
    {
        base.Start();
        // Each hide object is hidden first and then shown, passing true.
        uiHideObject.Hide();
        uiHideObject.Show(true);
        uiHideObject2.Hide();
        uiHideObject2.Show(true);
    }

    float timer = 30.0f;

    protected override void Update()
    {
        base.Update();
    }

    void Btn_BattleStart()
    {
        // With no BP the recovery popup opens, but only if the indicator instance exists;
        // otherwise the press does nothing.
        if ( GUIEventFaceIndicator_Colosseum.nowBP <= 0 ) 
        {
			if (GUIEventFaceIndicator_Colosseum.instance != null)
			{
				GUIEventFaceIndicator_Colosseum.instance.Btn_RecoverBP();
			}
        }else{
            // The tutorial flag is set and saved before the check view appears. The view therefore
            // shows at most once, even if the player cancels it.
            if (!ClientDataMgr.CheckClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_COLOSSEUM_LEAGUE_ATTACK_IGNORE_SKILL))
            {
                ClientDataMgr.SetClientFlag(ClientDataMgr.DATA_ID.TUTORIAL_COLOSSEUM_LEAGUE_ATTACK_IGNORE_SKILL, true);
                ClientDataMgr.SaveAll();

                MonsterParty party = MonsterManager.GetCurrentMonsterPartyAtack();

                if (party != null)
                {
                    m_PartyCheckObj = GUIManager.LoadCommonGUI("Colosseum/UIColosseumPartyCheckView", this.gameObject);
                    ColosseumPartyCheckView partyCheckView = m_PartyCheckObj.GetComponent<ColosseumPartyCheckView>();
                    // The first action clears the stored view and starts the battle. The second
                    // action only clears the stored view.
                    partyCheckView.GetComponent<ColosseumPartyCheckView>().SetButtonAction(() =>
                    {
                        m_PartyCheckObj = null;
                        _Btn_BattleStart();
                    }, () =>
                    {
                        m_PartyCheckObj = null;
                    });
                    partyCheckView.CheckMonsterList(ColosseumPartyCheckView.TYPE.BATTLE, party.monsterData);
                }
                else
                {
                    // If there is no current attack party, the check is skipped and the request is
                    // sent at once.
                    _Btn_BattleStart();
                }
            }
            else
            {
                _Btn_BattleStart();
            }
        }
    }

    private GameObject m_PartyCheckObj;

    /// <summary>
    /// Uses the opponent set by SetCommonUI, so it must run after ShowGUI has filled it. APIAgent
    /// calls back by method name, so the callback names passed here must match the methods below.
    /// </summary>
    private void _Btn_BattleStart()
    {
        var accessParam = new APIAccessParameter();
        accessParam.m_nColosseumLeagueUserId = opponent.Header.UserId;
        accessParam.m_naColosseumMonsterDeck = opponent.Header.Deck;
        // The access parameter built above goes only with the normal start request. The revenge
        // request is sent with null.
        if (IsRevenged)
            APIAgent.Instance.Access(APIAccessId.COLOSSEUM_LEAGUE_REVENGE, this, "CB_LeagueStartSuccess", "CB_LeagueStartError", null);
        else
            APIAgent.Instance.Access(APIAccessId.COLOSSEUM_LEAGUE_START, this, "CB_LeagueStartSuccess", "CB_LeagueStartError", accessParam);

        // The sound plays as soon as the request is sent, before any response arrives.
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_DUNGEON_START, false, false, 3);
    }

    void Btn_Back()
    {
        // When the previous screen was the colosseum top, Back opens the league top instead of
        // returning to the previous screen.
        if ( GUIMain.GetBeforeUIName() == "UIColosseumTop" ) 
        {
            GUIMain.ReqScreen("UIColosseumLeagueTop",true);
        }else{
            GUIMain.BackScreen(true);
        }
    }

    /// <summary>
    /// Shows a yes/no dialog. Choice index 0 moves to world select; any other choice stays on this
    /// screen.
    /// </summary>
    void Btn_BackToWorld()
    {
        //ダイアログ
        CMDCommonDialogYNC.SetAllText( "ワールドに戻りますか?","はい","","");
        //ダイアログ表示
        GUIMain.ShowCommonDialog((i) => { if (i == 0) GUIMain.ConnectReqScreenWorldSelect(); }, "CommonDialogYN", true);
    }

    //リーグ戦 戦闘開始完了
    void CB_LeagueStartSuccess()
    {
        Debug.Log("#### CB_LeagueStartError : "+masterDataManager.Instance.colosseumQuestData.leagueBattleResult.Result);
        // A SHIELD result shows the dialog and keeps the player on this screen.
        if (masterDataManager.Instance.colosseumQuestData.leagueBattleResult.Result == ColosseumQuestData.MATCH_RESULT.SHIELD) // 相手はシールド中
        {
            FriendCommonDialog.MainColor = Color.white;
            FriendCommonDialog.CloseMessage = "OK!";
            FriendCommonDialog.MainTitle = "コロシアム：リーグ戦確認";
            FriendCommonDialog.MainMessage = "対戦相手が対戦中のため\nバトルできません";
            GUIMain.ShowCommonDialog(null, "FriendCommonDialog",true);
        }else
        if (isShielded)
        {
            FriendCommonDialog.MainColor = Color.white;
            FriendCommonDialog.CloseMessage = "OK!";
            FriendCommonDialog.MainTitle = "コロシアム：リーグ戦確認";
            FriendCommonDialog.MainMessage = "対戦相手が対戦中のため\nバトルできません";
            GUIMain.ShowCommonDialog(null, "FriendCommonDialog", true);
        }
        else
        {
            // The revenge flag is copied into GameManager before it is cleared, so the battle
            // scene can still read it.
            GameManager.instance.IsColosseumRevenge = IsRevenged;
            Debug.Log("IsRevenged OFF 1 !!!!!");
            IsRevenged = false;
            if( null != this.gameObject ) 
            {
                // The screen is destroyed before the battle scene loads, and OnDestroy then clears
                // the static instance.
                UnityEngine.GameObject.Destroy(this.gameObject);
            }
            GameManager.instance.GameMode = GameManager._GAME_MODE._GAME_MODE_BATTLE_COLOSSEUM;

            GUIMain.LoadScene("BattleColosseumMain");
        }
    }

    void CB_LeagueStartError()
    {

    }

    /// <summary>
    /// On opening, the mask is enabled at -140 and the Dungeon view's new-star effect is hidden if
    /// that view exists. On closing, the mask is disabled at -200. The effect is restored only
    /// while the state is DUNGEON_LIST.
    /// </summary>
    public override void OnLifeRecoverPopup(bool isOpening)
    {
        if (isOpening)
        {
            PMaskEnable(true, -140);
            isDialogOpen = true;
            if (commonInst.viewDic.ContainsKey("Dungeon"))
            {
                GUIViewStageDungeon2 view = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
                view.ToggleNewStarEffect(false);
            }
        }
        else
        {
            PMaskEnable(false, -200);
            isDialogOpen = false;
            if (commonInst.state == StageSelectState.DUNGEON_LIST && commonInst.viewDic.ContainsKey("Dungeon"))
            {
                GUIViewStageDungeon2 view = commonInst.viewDic["Dungeon"].GetComponent<GUIViewStageDungeon2>();
                view.ToggleNewStarEffect(true);
            }
        }
    }
}
