/*
 * Runs the top status bar as one Unity component. Awake makes the first instance the static
 * singleton, shifts it down by GUIMain.VerticalSpaceSize, and caches the BorderTop collider and
 * the named widgets under PartsTop. Every frame, Update redraws level, stamina, experience, name,
 * stone count and recovery text from masterDataManager's user data, and iTween animates stamina
 * changes. Static helpers work through the singleton to resize the border collider, set the title,
 * footer marquee and BGM for whichever screen GUIManager reports, and move a shared DrawClip.
 * ShowGUI loads that DrawClip once and then places the bar according to faceindicatorType; the
 * static helpers assume Awake has already run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUIFaceIndicator : GUIBase
{
    /// <summary>
    /// Set only by the first Awake; a later instance leaves it unchanged. Every static member
    /// except GetBorderTop dereferences it without a null check, so calling them before any Awake
    /// throws.
    /// </summary>
    public static GUIFaceIndicator instance;

    #region Private
    /// <summary>
    /// 現在位置の保持
    /// </summary>
	private Vector3 originalPos;
    /// <summary>
    /// The direct child named "BorderTop" and its BoxCollider, both found in Awake. If that child
    /// has no BoxCollider, borderCollider stays null and AdjustBorderTopY does nothing.
    /// </summary>
    private GameObject borderTop;
    private BoxCollider borderCollider;
    #endregion


    #region SerializeField
    [SerializeField]
    public GUITitle guiTitle;
    [SerializeField]
    public GameObject goPartsTop;
    [SerializeField]
    private GUIExpWindow expWindow;
    #endregion

    /// <summary>
    /// Read by ShowGUI to choose how the bar and title are placed each time the GUI is shown.
    /// </summary>
    public FaceIndicatorType faceindicatorType = FaceIndicatorType.Default;

    /// <summary>
    /// useFont holds the state computed by the latest LifeUpdate, and _useFont the state before it.
    /// The label color is written only when they differ, so it is not rewritten every frame. Both
    /// start at DEFAULT, so the label keeps its scene color until stamina first exceeds the
    /// maximum.
    /// </summary>
    private GUIFaceIndicator.USE_FONT useFont = GUIFaceIndicator.USE_FONT.DEFAULT;
    private GUIFaceIndicator.USE_FONT _useFont = GUIFaceIndicator.USE_FONT.DEFAULT;

    /// <summary>
    /// Created once by the first ShowGUI that loads it. Until then both stay null, and the DrawClip
    /// helpers do nothing or return null.
    /// </summary>
    GameObject goUPClip = null;
    DrawClip csUPClip = null;
    /// <summary>
    /// Labels found by name under PartsTop; UpdatePlayerStatus skips any that were not found.
    /// gsfLifeNumNow and gsfLifeNumMax are the exception: LifeUpdate uses them unchecked, so they
    /// must exist whenever LifeGauge does.
    /// </summary>
    GameStringsFont gsfLevelNum = null;
    GameStringsFont gsfStoneNum = null;
    GameStringsFont gsfLifeNumNow = null;
    GameStringsFont gsfLifeNumMax = null;
    GameStringsFont gsfUserName = null;
    GameStringsFont gsfTimeLeft = null;

    /// <summary>
    /// Gauges driven through barValue; the life bar is clamped at 1 in LifeUpdate, and the exp bar
    /// is written as computed.
    /// </summary>
    exSpriteBorderGaugeBar exsbgbLife = null;
    exSpriteBorderGaugeBar exsbgbExp = null;

    static Dictionary<string, int> acn;

    Color32 lowLifeColor = new Color32 (255, 142, 0, 255);
    Color32 maxLifeColor = new Color32 (92, 230, 255, 255);

    int favoriteIcon = -1;
    /// <summary>
    /// The stamina the gauge last animated toward. -1 means nothing has been shown yet, and the
    /// next update then snaps the gauge instead of animating it.
    /// </summary>
    int oldStamina = -1;

    /// <summary>
    /// Write-only pass-through to the shared GUITitle instance.
    /// </summary>
    public string TitleText
    {
        set
        {
            GUITitle.instance.TitleText = value;
        }
    }

    //==============================================
    public static void HideDrawClip()
    {
        // Restores the same parameters ShowGUI gives the clip on load: y 4000, z 1, size 20.
        if (instance.csUPClip != null) {
            instance.csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 4000, 1, 20);
        }
    }

    public static void SetDrawClip(float ypos , float zpos , float zsize = 20)
    {
        if (instance.csUPClip != null) {
            // The z passed in is raised by 1 before use: zpos 5 becomes 6. HideDrawClip passes its
            // z of 1 unchanged.
            instance.csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, ypos, zpos+1, zsize);
        }
    }

    public static DrawClip GetDrawClip()
    {
        // Null until ShowGUI has loaded the clip successfully.
        return instance.csUPClip;
    }
    //==============================================

    //==============================================
    public static GameObject GetBorderTop
    {
        get
        {
            // The only static accessor that tolerates a missing singleton; it returns null rather
            // than throwing.
            if (instance == null) { return null; }

            return instance.borderTop;
        }
    }

    /// <summary>
    /// Sets only the y size of the BorderTop collider, chosen by screen name; x is kept from the
    /// current size. A name not listed falls through to 142, and the method does nothing when the
    /// collider is missing.
    /// </summary>
    public static void AdjustBorderTopY(string uiName)
    {
        if (instance.borderCollider != null)
        {
            Vector2 v2size = new Vector2(0,0);
            // The collider size is copied out because the property returns a value, so it must be
            // edited and assigned back in full.
            v2size = instance.borderCollider.size;
            if (uiName == "UIMenu")
            {
                v2size.y = 216;
            }
            else if (uiName == "UIMonsterList")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMonsterPartyMonsterList")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMonsterPartyMonsterList_Colosseum")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMonsterComposition")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMonsterSell")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMonsterCompositionList")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMyColosseumSelect")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMonsterEvolution")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMonsterEvolutionSelectList")
            {
                v2size.y = 350;
            }
            else if (uiName == "UISkillLearn")
            {
                v2size.y = 142;
            }
            else if (uiName == "UIMShakeSelect")
            {
                v2size.y = 124;
            }
            else if (uiName == "UIMShakeHistory")
            {
                v2size.y = 124;
            }
            else if (uiName == "UIMonsterAlbum")
            {
                v2size.y = 320;
            }
			else if(uiName == "UIMonsterAlbum4")
			{
                // Unlike the other entries, this height grows with the vertical margin: with
                // VerticalSpaceSize 40 it is 346 + 80 = 426.
                v2size.y = 346 + GUIMain.VerticalSpaceSize*2;
			}
		    else if(uiName == "UIMonsterAlbumReward")
		    {
                v2size.y = 308;
            }
            else if (uiName == "UIMonsterMixture")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMonsterPartyMonsterList")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMonsterPartyMonsterList_Colosseum")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIFriendList")
            {
                v2size.y = 515;
            }
            else if (uiName == "UIFriendShakeResult")
            {
                v2size.y = 180;
            }
            else if (uiName == "UIPresentBoxList")
            {
                v2size.y = 338;
            }
            else if (uiName == "UIFriendSendMessage")
            {
                v2size.y = 500;
            }
            else if (uiName == "UIBattleMatchingResult")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIBattleRanking")
            {
                v2size.y = 10;
            }
            else if (uiName == "UIBattleHistory")
            {
                v2size.y = 300;
            }
            else if (uiName == "UIBattleRevengeCall")
            {
                v2size.y = 350;
            }
            else if (uiName == "UIMyColosseum")
            {
                v2size.y = 400;
            }
            else if (uiName == "UIInformation")
            {
                v2size.y = 400;
            }
            else if (uiName == "UIProfile" || uiName == "UIProfileOther")
            {
                // Both profile screens share this height.
                v2size.y = 870;
            }
            else if (uiName == "UIProfileMonster")
            {
                v2size.y = 340;
            }
            else if (uiName == "UIComment")
            {
                v2size.y = 20;
            }
            else if (uiName == "UICommentOther")
            {
                v2size.y = 40;
            }
            else if (uiName == "UIUserFave")
            {
                v2size.y = 190;
            }
            else if (uiName == "UIStageSelect")
            {
                v2size.y = 110;
            }
            else if (uiName == "UIStageSelectWeek")
            {
                v2size.y = 110;
            }
            else if (uiName == "UIStageSelectEvent")
            {
                v2size.y = 110;
            }
            else if (uiName == "UIStageSelectEndless")
            {
                v2size.y = 355;
            }
            else if (uiName == "UIFriendSearchResult")
            {
                v2size.y = 540;
            }
            else if (uiName == "UISkillMixer")
            {
                v2size.y = 700;
            }
            else if (uiName == "UIColosseumTop")
            {
                v2size.y = 100;
            }
            else
            {
                // The fallback for any name not matched above, including null.
                v2size.y = 142;
            }
            // Writing the copy back is what actually resizes the collider; editing v2size alone
            // changes nothing.
            instance.borderCollider.size = v2size;         
        }
    }
    //==============================================

    public virtual void Awake()
    {
        // A second instance returns here before caching anything. Its widget fields stay null, so
        // its own Update draws nothing.
        if (null != instance)
        {
            return;
        }

        useFont = USE_FONT.DEFAULT;
        _useFont = USE_FONT.DEFAULT;

        instance = this;
        // Holds the position before the vertical shift. Every locator method adds
        // VerticalSpaceSize to this again, so it must stay unshifted. Example: scene y 480 with
        // VerticalSpaceSize 40 puts the bar at 520.
        originalPos = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, base.transform.localPosition.z);
        Util.SetLocalY(this.transform, originalPos.y + (GUIMain.VerticalSpaceSize));

        // Only direct children are scanned here; the PartsTop subtree is searched in full by
        // InitPlayerStatus.
        foreach (Transform child in this.transform)
        {
            if (child.name == "BorderTop")
            {
                borderTop = child.gameObject;
                borderCollider = borderTop.GetComponent<BoxCollider>();
            }

            if (child.name == "PartsTop")
            {
                InitPlayerStatus(child);
            }

        }
    }


    /// <summary>
    /// Depth-first walk that recurses into each child before testing the child's own name. With
    /// duplicate names, the last node visited wins: a node overwrites matches found among its
    /// descendants, and later siblings overwrite earlier ones.
    /// </summary>
    void InitPlayerStatus(Transform tmParent)
    {
        foreach (Transform tm in tmParent) {
            InitPlayerStatus(tm);

            if (tm.name == "LEVEL_NUM") {
                gsfLevelNum = tm.gameObject.GetComponent<GameStringsFont>();
            }

            if (tm.name == "STONE_NUM") {
                gsfStoneNum = tm.gameObject.GetComponent<GameStringsFont>();
            }


            if (tm.name == "LifeNumNow") {
                gsfLifeNumNow = tm.gameObject.GetComponent<GameStringsFont>();
            }

            if (tm.name == "LifeNumMax") {
                gsfLifeNumMax = tm.gameObject.GetComponent<GameStringsFont>();
            }

            if (tm.name == "LifeGauge") {
                exsbgbLife = tm.gameObject.GetComponent<exSpriteBorderGaugeBar>();
            }

            if (tm.name == "ExpGauge") {
                exsbgbExp = tm.gameObject.GetComponent<exSpriteBorderGaugeBar>();
            }

            if (tm.name == "UserName") {
                gsfUserName = tm.gameObject.GetComponent<GameStringsFont>();
            }

            if (tm.name == "TimeLeft") {
                gsfTimeLeft = tm.gameObject.GetComponent<GameStringsFont>();
            }
        }
    }

    /// <summary>
    /// Lets other screens force an immediate redraw instead of waiting for the next Update.
    /// </summary>
    public static void S_UpdatePlayerStatus()
    {
        instance.UpdatePlayerStatus();
    }

    private void Update()
    {
        // Redraws every frame, so each value reflects the user data within one frame of it
        // changing.
        UpdatePlayerStatus();
    }

    private void UpdatePlayerStatus()
    {
        // Assumes masterDataManager and its user data are already loaded; each field below is read
        // from this snapshot reference.
        userData ud = masterDataManager.Instance.userDataInfo;

        if (null != gsfLevelNum) {
            gsfLevelNum.text = ud.Lv.ToString();
        }

        // The stamina gauge is touched only while the top parts are active. While they are hidden,
        // oldStamina stays at the last shown value, and a change made meanwhile animates once they
        // reappear.
        if (null != exsbgbLife && goPartsTop.activeSelf) {
            if (oldStamina == -1)
            {
                // The first draw, or a draw after StaminaAnimeSkip, cancels any running tween and
                // snaps straight to the current value.
                Util.DeleteITween(exsbgbLife.gameObject);
                oldStamina = ud.Stamina;

                LifeUpdate(ud.Stamina, ud.StaminaMax);
            }
            else if (oldStamina != ud.Stamina)
            {
                // Cancels the previous tween so two tweens never drive the same bar. The new one
                // starts from the previous target, not the interpolated value on screen: a 10→20
                // tween showing 15 when stamina becomes 25 restarts as 20→25.
                Util.DeleteITween(exsbgbLife.gameObject);
                iTween.ValueTo(exsbgbLife.gameObject, iTween.Hash(
                    "from", (float)oldStamina,
                    "to", (float)ud.Stamina,
                    "time", 2.0,
                    "onupdate", (Action<float>)((a) => {
                        // Called each tween step with the interpolated value, so the label counts
                        // through fractional stamina, truncated to whole numbers.
                        LifeUpdate(a, ud.StaminaMax);
                    }),
                    "oncomplete", (Action<object>)((a) => {
                        // Ends on the exact current stamina, so the bar does not stay on the last
                        // interpolated value.
                        LifeUpdate(ud.Stamina, ud.StaminaMax);
                    })
                ));
                // Stored at once so the next frame sees no change and does not restart the tween.
                oldStamina = ud.Stamina;
            }
        }


        if (null != exsbgbExp)
        {
            // Progress within the current level: Exp 150, LevelExp 100, NextExp 200 gives 0.5. If
            // NextExp equals LevelExp, the float division yields NaN or Infinity rather than
            // throwing.
            exsbgbExp.barValue = ((float)(ud.Exp - ud.LevelExp) / (float)(ud.NextExp - ud.LevelExp));
        }

        if (null != gsfUserName)
        {
            gsfUserName.text = ud.Name;
        }

        if (null != gsfStoneNum)
        {
            // The limited value is shown, but the raw count decides the overflow text: 1200 stones
            // shows "999+".
            string stoneText = CalcUser.LimitMagicStone(ud.Magicstone).ToString();
            if (ud.Magicstone > 999)
            {
                stoneText = "999+";
            }
            gsfStoneNum.text = stoneText;
        }

        if (null != gsfTimeLeft)
        {
            // Shown as given, with no formatting applied here.
            gsfTimeLeft.text = ud.StaminaRecovery;
        }
    }

	/// <summary>
	/// スタミナの表示を遷移状態へ変更
	/// </summary>
	public static void StaminaAnimeSkip()
	{
		// Makes the next UpdatePlayerStatus snap the gauge without a tween, because -1 is the
		// "nothing shown yet" marker.
		instance.oldStamina = -1;
	}

    private void LifeUpdate(float stamina, float staminaMax)
    {
        // Clamped above at 1 but not below 0: stamina 120 of 100 gives 1.2, stored as 1, while the
        // label still reads 120.
        exsbgbLife.barValue = stamina /staminaMax;
        if (exsbgbLife.barValue > 1) {
            exsbgbLife.barValue = 1;
        }

        // Both numbers are truncated by the int cast, so 57.8 during a tween displays as 57 and a
        // maximum of 100 as "/100".
        gsfLifeNumMax.text = "/" + (int)staminaMax;
        gsfLifeNumNow.text = ((int)stamina).ToString();

        // Stamina above the maximum selects LIMIT (green label); anything else selects DEFAULT.
        // The color is applied only on the frame the state flips.
        if (stamina > staminaMax) {
            useFont = USE_FONT.LIMIT;
            if (useFont != _useFont) {
                gsfLifeNumNow.color = Color.green;
            }
        } else {
            useFont = USE_FONT.DEFAULT;
            if (useFont != _useFont) {
                gsfLifeNumNow.color = new Color (255, 144, 0);
            }
        }
        // Recorded so the next call can detect a change of state.
        _useFont = useFont;
    }

    /// <summary>
    /// 画面タイトルに配置された、戻るボタンで呼ばれる
    /// </summary>
    public void UIReturn()
    {
        // Tests loaded screens in a fixed order, and the first match handles the return and exits.
        // If several are loaded at once, the earlier check wins, so the order here decides which
        // screen's own back logic runs.
        if (GUIManager.IsLoadedGUI("UIGachaResult"))
        {
            GUIGachaResult.ReturnFromGachaResult();
            return;
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterEvolution"))
        {
            GUIScreenMonsterEvolution.ReturnToBack();
            return;
        }
        else if (GUIManager.IsLoadedGUI("UISkillLearn"))
        {
            GUIScreenSkillLearn.ReturnToBack();
            return;
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterParty"))
        {
            GUIScreenMonsterParty.instance.UpdateParty();
            return;
        }
        else if (GUIManager.IsLoadedGUI("UIStageSelect"))
        {
            GUIScreenStageSelect.instance.ReturnButton();
            return;
        }
        else if (GUIManager.IsLoadedGUI("UIStageSelectEvent"))
        {
            GUIScreenStageSelectEvent.instance.ReturnButton();
            return;
        }
        else if (GUIManager.IsLoadedGUI("UIStageSelectWeek"))
        {
            GUIScreenStageSelectWeek.instance.ReturnButton();
            return;
        }
        else if (GUIManager.IsLoadedGUI("UIStageSelectEndless"))
        {
            GUIScreenStageSelectEndless.instance.ReturnButton();
            return;
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterInformation"))
        {
            // Each of the three special origins returns through the page's own Return; any other
            // origin falls back to the generic back navigation.
            if (GUIScreenMonsterInfoPage.instance.IsBackFromKyouka())
            {
            	GUIScreenMonsterInfoPage.instance.Return();
            }
            else if (GUIScreenMonsterInfoPage.instance.IsBackFromShinka())
            {
                GUIScreenMonsterInfoPage.instance.Return();
            }
            else if (GUIScreenMonsterInfoPage.instance.IsBackFromGacha())
            {
                GUIScreenMonsterInfoPage.instance.Return();
            }
            else
            {
                // The same generic back call used below for every screen without its own handler.
                GUIMain.BackScreen(true);
            }
            return;
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterCompositionList"))
        {
            GUIScreenMonsterCompositionList.Return();
            return;
        }

        //戻れる画面はここに追加
        GUIMain.BackScreen(true);
    }

    public static void ShowReturnButton()
    {
        // These four helpers forward to this singleton's guiTitle and throw if Awake has not run.
        instance.guiTitle.ShowReturnButton();
    }
    public static void HideReturnButton()
    {
        instance.guiTitle.HideReturnButton();
    }
    public static void ShowMenuIcon(string fname)
    {
        instance.guiTitle.ShowMenuIcon(fname);
    }
    public static void HideMenuIcon()
    {
        instance.guiTitle.HideMenuIcon();
    }

    /// <summary>
    /// Picks the title and optional menu icon from the first matching loaded screen. Some branches
    /// only hide the return button and leave barName empty, which keeps the current title.
    /// Unmatched screens get "DEFAULT_TITLE". The help URL and footer are refreshed in every case.
    /// </summary>
    public static void RefreshTitleBar()
    {
        String barName = String.Empty;
        String menuName = String.Empty;

        if (GUIManager.IsLoadedGUI("UIStart"))
        {
            barName = "最初の入り口";
        }
        else if (GUIManager.IsLoadedGUI("UIWorldSelect"))
        {
            // No title is assigned here, so the previous title and menu icon stay as they are.
            HideReturnButton();
        }
        else if (GUIManager.IsLoadedGUI("UIStageSelect"))
        {
            barName = String.Empty;
            HideReturnButton();
        }
        else if (GUIManager.IsLoadedGUI("UIStageSelectWeek"))
        {
            barName = String.Empty;
            HideReturnButton();
        }
        else if (GUIManager.IsLoadedGUI("UIStageSelectEvent"))
        {
            barName = String.Empty;
            HideReturnButton();
        }
        else if (GUIManager.IsLoadedGUI("UIStageSelectEndless"))
        {
            barName = String.Empty;
            HideReturnButton();
        }
        else if (GUIManager.IsLoadedGUI("UIPrologue"))
        {
            barName = String.Empty;
        }
        else if (GUIManager.IsLoadedGUI("UIMShakeTop"))
        {
            barName = "モンスターシェイク";
        }
        else if (GUIManager.IsLoadedGUI("UIMShakeSelect"))
        {
            barName = "シェイク相手選択";
        }
        else if (GUIManager.IsLoadedGUI("UIMShakeHistory"))
        {
            barName = "シェイク「りれき」";
        }
        else if (GUIManager.IsLoadedGUI("UIMyLeagueInfo"))
        {
            barName = "リーグ";
        }
        else if (GUIManager.IsLoadedGUI("UIMyColosseumSelect"))
        {
            barName = "素材モンスター選択";
        }
        else if (GUIManager.IsLoadedGUI("UIMyColosseum"))
        {
            barName = "マイコロシアム";
        }
        else if (GUIManager.IsLoadedGUI("UIMyColosseumEdit"))
        {
            barName = "マイコロシアム編集";
        }
        else if (GUIManager.IsLoadedGUI("UIGachaMain"))
        {
            barName = "ガチャ";
            // Only a few top-level screens set a menuName; every other title branch ends with the
            // menu icon hidden.
            menuName = "HeadFoot01_title_Icon3";
        } 
        else if (GUIManager.IsLoadedGUI("UIGachaWeb_New")) 
        {
		    barName = "ガチャ";
		    menuName = "HeadFoot01_title_Icon3";
        }
        else if (GUIManager.IsLoadedGUI("UIGachaWorld"))
        {
            barName = "ワールドガチャ";
        }
        else if (GUIManager.IsLoadedGUI("UIGachaResult"))
        {
            // The result screen's title depends on whether the result was rare, which
            // GUIGachaResult reports.
            if (GUIGachaResult.IsRare())
            { barName = "レアガチャ"; }
            else
            { barName = "ノーマルガチャ"; }
        }
        else if (GUIManager.IsLoadedGUI("UIFriendList"))
        {
            barName = "フレンドリスト";
        }
        else if (GUIManager.IsLoadedGUI("UIFriendSearch"))
        {
            barName = "フレンド検索";
        }
        else if (GUIManager.IsLoadedGUI("UIFriendSearchShake"))
        {
            barName = "シェイク検索";
        }
        else if (GUIManager.IsLoadedGUI("UIFriendSearchId"))
        {
            barName = "ID検索";
        }
        else if (GUIManager.IsLoadedGUI("UIFriendShake"))
        {
            barName = "フルフル実行中";
        }
        else if (GUIManager.IsLoadedGUI("UIFriendSearchResult"))
        {
            barName = "オススメ検索";
        }
        else if (GUIManager.IsLoadedGUI("UIFriendSendMessage"))
        {
            barName = "メッセージ作成";
        }
        else if (GUIManager.IsLoadedGUI("UIPresentBoxList"))
        {
            barName = "プレゼントボックス";
        }
        else if (GUIManager.IsLoadedGUI("UIFriendPresent"))
        {
            barName = "モンスターを選択";
        }
        else if (GUIManager.IsLoadedGUI("UIPresentBoxResult"))
        {
            barName = "受け取り完了";
        }
        else if (GUIManager.IsLoadedGUI("UIFriendMessage"))
        {
            barName = "メッセージ";
        }
        else if (GUIManager.IsLoadedGUI("UIGMNews"))
        {
            barName = "お知らせ";
        }
        else if (GUIManager.IsLoadedGUI("UIGMPresent"))
        {
            barName = "プレゼント一覧";
        }
        else if (GUIManager.IsLoadedGUI("UISettings"))
        {
            barName = "各種設定";
        }
        else if (GUIManager.IsLoadedGUI("UIPushSettings"))
        {
            barName = "プッシュ通知";
        }
        else if (GUIManager.IsLoadedGUI("UIHelpTop"))
        {
            barName = "ヘルプ";
        }
        else if (GUIManager.IsLoadedGUI("UIUserInfo"))
        {
            barName = "ユーザー情報";
        }
        else if (GUIManager.IsLoadedGUI("UISupport"))
        {
            barName = "サポート";
        }
        else if (GUIManager.IsLoadedGUI("UIRegulation"))
        {
            barName = "利用規約";
        }
        else if (GUIManager.IsLoadedGUI("UIOther"))
        {
            barName = "その他";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterAlbum"))
        {
            barName = "モンスターアルバム";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterAlbum2"))
		{
			barName = "モンスターアルバム";
		}
		else if (GUIManager.IsLoadedGUI("UIMonsterAlbum3D"))
		{
			barName = "モンスターアルバム";
		}
		else if (GUIManager.IsLoadedGUI("UIMonsterAlbum4"))
		{
			barName = "モンスターアルバム";
		}
		else if (GUIManager.IsLoadedGUI("UIBattleTop"))
		{
			barName = "バトルアリーナ";
		}
		else if (GUIManager.IsLoadedGUI("UIBattleMatching"))
		{
			barName = "マッチング";
		}
		else if (GUIManager.IsLoadedGUI("UIBattleMatchingID"))
		{
			barName = "IDで検索";
		}
		else if (GUIManager.IsLoadedGUI("UIBattleMatchingResult"))
		{
			barName = "対戦相手選択";
		}
		else if (GUIManager.IsLoadedGUI("UIBattleMatchingParty"))
		{
			barName = "パーティ選択";
		}
		else if (GUIManager.IsLoadedGUI("UIBattleRanking"))
		{
			barName = "ランキング";
		}
		else if (GUIManager.IsLoadedGUI("UIBattleHistory"))
		{
			barName = "戦績";
		}
		else if (GUIManager.IsLoadedGUI("UIBattleRevengeCall"))
		{
			barName = "リベンジャー選択";
		}
		else if (GUIManager.IsLoadedGUI("UIPvPInformation"))
		{
			barName = "戦績詳細";
		}
		else if (GUIManager.IsLoadedGUI("UIPvPRevenge"))
		{
			barName = "リベンジャー選択";
		}
		else if (GUIManager.IsLoadedGUI("UIPvPReward"))
		{
			barName = "報酬獲得";
		}
		else if (GUIManager.IsLoadedGUI("UIPvPResult"))
		{
			barName = "戦闘結果";
		}
		else if (GUIManager.IsLoadedGUI("UIPvPSallyConfirmation"))
		{
			barName = "出撃確認";
		}
		else if (GUIManager.IsLoadedGUI("UIMonsterTop"))
        {
            barName = "モンスター";
            menuName = "HeadFoot01_title_Icon1";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterList"))
        {
            barName = "モンスター一覧";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterInformation"))
        {
            barName = "モンスター詳細";
        }
        else if (GUIManager.IsLoadedGUI("UIShop"))
        {
            barName = "ショップ";
            menuName = "HeadFoot01_title_Icon2";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterParty"))
        {
            barName = "パーティ編成";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterPartyMonsterList"))
        {
            barName = "パーティ編成";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterPartyMonsterList_Colosseum"))
        {
            barName = "デッキ編成";
        }
        else if(GUIManager.IsLoadedGUI("UIMonsterPartyInformation"))
        {
            barName = "パーティ詳細";
        }
        else if(GUIManager.IsLoadedGUI("UIMonsterComposition"))
        {
            barName = "強化モンスター選択";
        }
        else if(GUIManager.IsLoadedGUI("UIMonsterCompositionConfirmation"))
        {
            barName = "強化合成";
        }
        else if(GUIManager.IsLoadedGUI("UIMonsterCompositionList"))
        {
            barName = "素材モンスター選択";
        }
        else if(GUIManager.IsLoadedGUI("UIMonsterEvolution"))
        {
            barName = "進化モンスター選択";
        }
        else if (GUIManager.IsLoadedGUI("UISkillLearn"))
        {
            barName = "モンスター選択";
        }
        else if (GUIManager.IsLoadedGUI("UISkillLearnConfirmation"))
        {
            barName = "スキル習得";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterEvolutionConfirmation"))
        {
            barName = "進化合成";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterEvolutionSelectList"))
        {
            barName = "進化モンスター選択";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterMixture"))
        {
            barName = "配合";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterTrade"))
        {
            barName = "トレード";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterSell"))
        {
            barName = "モンスター売却";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterSellConfirmation"))
        {
            barName = "モンスター売却";
        }
        else if (GUIManager.IsLoadedGUI("GUIGameResult"))
        {
            barName = "ステージクリア";
        }
        else if (GUIManager.IsLoadedGUI("UIBattlePlayerSelect"))
        {
            barName = "対戦相手選択";
        }
        else if (GUIManager.IsLoadedGUI("UIBattleRanking"))
        {
            barName = "ランキング";
        }
        else if (GUIManager.IsLoadedGUI("UIBattleRecord"))
        {
            barName = "戦績詳細";
        }
        else if (GUIManager.IsLoadedGUI("UIBattleRankDetail"))
        {
            barName = "ランク詳細";
        }
        else if (GUIManager.IsLoadedGUI("UIBattlePlayerSelectCheck"))
        {
            barName = "対戦相手確認";
        }
        else if(GUIManager.IsLoadedGUI("UIBattleResult")) 
        {
            barName = "バトル結果";
        }
        else if (GUIManager.IsLoadedGUI("UICoopTopMain"))
        {
            barName = "共闘トップ";
        } 
        else if (GUIManager.IsLoadedGUI("UICoopTeamTopMain"))
        {
            barName = "チームTOP";
        }
        else if (GUIManager.IsLoadedGUI("UICoopQuestSelect"))
        {
            barName = "クエスト選択";
        }
        else if (GUIManager.IsLoadedGUI("UICoopStageDetailMain"))
        {
            barName = "ステージ詳細";
        }
        else if (GUIManager.IsLoadedGUI("UICoopTeamSelect"))
        {
            barName = "チーム選択";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterShakeUserSelect"))
        {
            barName = "モンスターシェイク";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterShakeWait"))
        {
            barName = "モンスターシェイク";
        }
        else if (GUIManager.IsLoadedGUI("UIMonsterShakeGetMonster"))
        {
            barName = "モンスターシェイク";
        }
        else if (GUIManager.IsLoadedGUI("UIOptionTop"))
        {
            barName = "その他";
            menuName = "HeadFoot01_title_Icon4";
        }
        else if (GUIManager.IsLoadedGUI("UIProfile"))
        {
            barName = "マイプロフィール";
        }
        else if (GUIManager.IsLoadedGUI("UIProfileOther"))
        {
            barName = "プロフィール";
        }
        else if (GUIManager.IsLoadedGUI("UIProfileMonster"))
        {
            barName = "リーダー設定";
        }
        else if (GUIManager.IsLoadedGUI("UIComment"))
        {
            barName = "コメント一覧";
        }
        else if (GUIManager.IsLoadedGUI("UICommentOther"))
        {
            barName = "コメント一覧";
        }
        else if (GUIManager.IsLoadedGUI("UIUserFave"))
        {
            barName = "お気に入りユーザー";
        }
        else if (GUIManager.IsLoadedGUI("UIDownload"))
        {
            barName = String.Empty;
        }
        else if (GUIManager.IsLoadedGUI("UIBuyHistory"))
        {
            barName = "購入履歴";
        }
        else if (GUIManager.IsLoadedGUI("UICode"))
        {
            barName = "コード入力";
        }
        else
        {
            // Makes a screen missing from this chain visible through its placeholder title.
            barName = "DEFAULT_TITLE";
        }

        // Runs before the title is set, whatever branch matched, including those that leave the
        // title unchanged.
        instance.guiTitle.setHelpUrl();

        SetFooterText();

        // Title and menu icon are updated together, and only when a title was chosen, so an empty
        // barName leaves both untouched.
        if (barName.Length != 0 && null != instance.guiTitle) {
            instance.TitleText = barName;

            if (menuName.Length != 0) {
                ShowMenuIcon(menuName);
            } else {
                HideMenuIcon();
            }
        }
    }

    public static void SetFooterStageSelectWeek(bool isInShinden, bool selectStage)
    {
        // Always uses marquee entry 25, then calls footerInfoReset as SetFooterText does after a
        // change.
        GUIFace.instance.InfoText = masterDataManager.Instance.GetMarquee(25);
        GUIFace.instance.footerInfoReset();
    }

    /// <summary>
    /// Chooses the footer marquee from the name of GUIManager.IsShowGUI, not by asking IsLoadedGUI
    /// as RefreshTitleBar does. Cases that only break leave footerText empty, and an empty text
    /// keeps the current footer, so those screens inherit the previous screen's footer.
    /// </summary>
    private static void SetFooterText()
    {
        String footerText = String.Empty;
        // With no shown GUI there is no name to switch on, so the footer is left alone.
        if (GUIManager.IsShowGUI == null) { return; }

        switch (GUIManager.IsShowGUI.name) {
        case "UIStart":
            break;
        case "UIGachaEfc":
            break;
        case "UIWorldSelect":
            // The world screen takes its text from the my-page status data instead of the
            // GetMarquee table.
            footerText = masterDataManager.Instance.userEtcData.myPageStatus.MarqueeMessage;
            break;
        case "UIStageSelect":
            footerText = masterDataManager.Instance.GetMarquee(21);
            break;
        case "UIPrologue":
            break;
        case "UIStageSelectWeek":
        // These three stacked cases share the empty body, like the other break-only cases.
        case "UIStageSelectEvent":
        case "UIStageSelectEndless":
            break;
        case "UIMShakeTop":
            break;
        case "UIMShakeSelect":
            break;
        case "UIMShakeHistory":
            break;
        case "UIMyLeagueInfo":
            break;
        case "UIMyColosseumSelect":
            break;
        case "UIMyColosseum":
            break;
        case "UIMyColosseumEdit":
            break;
        case "UIGachaMain":
        case "UIGachaWeb_New":
            footerText = masterDataManager.Instance.GetMarquee(41);
            break;
        case "UIGachaWorld":
            break;
        case "UIGachaResult":
            footerText = masterDataManager.Instance.GetMarquee(42);
            break;
        case "UIFriendList":
            footerText = masterDataManager.Instance.GetMarquee(46);
            break;
        case "UIFriendSearch":
            break;
        case "UIFriendSearchShake":
            footerText = masterDataManager.Instance.GetMarquee(49);
            break;
        case "UIFriendSearchId":
            footerText = masterDataManager.Instance.GetMarquee(47);
            break;
        case "UIFriendShake":
            footerText = masterDataManager.Instance.GetMarquee(49);
            break;
        case "UIFriendSearchResult":
            footerText = masterDataManager.Instance.GetMarquee(48);
            break;
        case "UIPresentBoxList":
            footerText = masterDataManager.Instance.GetMarquee(44);
            break;
        case "UIPresentBoxResult":
            break;
        case "UIFriendMessage":
            break;
        case "UIGMNews":
            break;
        case "UIGMPresent":
            footerText = masterDataManager.Instance.GetMarquee(44);
            break;
        case "UISettings":
            break;
        case "UIPushSettings":
            break;
        case "UIHelpTop":
            footerText = masterDataManager.Instance.GetMarquee(52);
            break;
        case "UIUserInfo":
            break;
        case "UISupport":
            break;
        case "UIRegulation":
            break;
        case "UIOther":
            break;
        case "UIMonsterAlbum":
            break;
        case "UIMonsterAlbum2":
            break;
        case "UIMonsterAlbum3D":
            break;
        case "UIMonsterAlbum4":
            break;
        case "UIBattleTop":
            break;
        case "UIBattleMatching":
            break;
        case "UIBattleMatchingID":
            break;
        case "UIBattleMatchingResult":
            break;
        case "UIBattleMatchingParty":
            break;
        case "UIBattleHistory":
            break;
        case "UIBattleRevengeCall":
            break;
        case "UIPvPInformation":
            break;
        case "UIPvPRevenge":
            break;
        case "UIPvPReward":
            break;
        case "UIPvPResult":
            break;
        case "UIPvPSallyConfirmation":
            break;
        case "UIMonsterTop":
            footerText = masterDataManager.Instance.GetMarquee(28);
            break;
        case "UIMonsterList":
            footerText = masterDataManager.Instance.GetMarquee(39);
            break;
        case "UIMonsterInformation":
            break;
        case "UIShop":
            footerText = masterDataManager.Instance.GetMarquee(40);
            break;
        case "UIMonsterParty":
            footerText = masterDataManager.Instance.GetMarquee(29);
            break;
        case "UIMonsterPartyMonsterList":
        // Both party list variants share the party screen's marquee.
        case "UIMonsterPartyMonsterList_Colosseum":
            footerText = masterDataManager.Instance.GetMarquee(29);
            break;
        case "UIMonsterPartyInformation":
            break;
        case "UIMonsterComposition":
            footerText = masterDataManager.Instance.GetMarquee(30);
            break;
        case "UIMonsterCompositionConfirmation":
            footerText = masterDataManager.Instance.GetMarquee(31);
            break;
        case "UIMonsterCompositionList":
            footerText = masterDataManager.Instance.GetMarquee(34);
            break;
        case "UIMonsterEvolution":
            footerText = masterDataManager.Instance.GetMarquee(35);
            break;
        case "UISkillLearn":
            break;
        case "UISkillLearnConfirmation":
            break;
        case "UIMonsterEvolutionConfirmation":
            footerText = masterDataManager.Instance.GetMarquee(36);
            break;
        case "UIMonsterEvolutionSelectList":
            break;
        case "UIMonsterMixture":
            break;
        case "UIMonsterTrade":
            break;
        case "UIMonsterSell":
            footerText = masterDataManager.Instance.GetMarquee(38);
            break;
        case "UIMonsterSellConfirmation":
            // Shares its marquee with UIMonsterEvolutionConfirmation.
            footerText = masterDataManager.Instance.GetMarquee(36);
            break;
        case "GUIGameResult":
            break;
        case "UIBattlePlayerSelect":
            break;
        case "UIBattleRanking":
            break;
        case "UIBattleRecord":
            break;
        case "UIBattleRankDetail":
            break;
        case "UIBattlePlayerSelectCheck":
            break;
        case "UIBattleResult":
            break;
        case "UICoopTopMain":
            break;
        case "UICoopTeamTopMain":
            break;
        case "UICoopQuestSelect":
            break;
        case "UICoopStageDetailMain":
            break;
        case "UICoopTeamSelect":
            break;
        case "UIMonsterShakeUserSelect":
            break;
        case "UIMonsterShakeWait":
            break;
        case "UIMonsterShakeGetMonster":
            break;
        case "UIOptionTop":
            footerText = masterDataManager.Instance.GetMarquee(43);
            break;
        case "UIProfile":
            footerText = masterDataManager.Instance.GetMarquee(53);
            break;
        case "UIProfileOther":
            // Empty on purpose in effect: with the check below, this keeps whatever footer was
            // showing.
            footerText = String.Empty;
            break;
        case "UIProfileMonster":
            footerText = masterDataManager.Instance.GetMarquee(55);
            break;
        case "UIComment":
            break;
        case "UICommentOther":
            break;
        case "UIUserFave":
            footerText = masterDataManager.Instance.GetMarquee(51);
            break;
        }

        // Writes only when the text is new and non-empty, so a refresh with unchanged text does
        // not call footerInfoReset again.
        if (!(GUIFace.instance.InfoText.Equals(footerText)) &&
            null != GUIFace.instance && footerText.Length != 0){
            GUIFace.instance.InfoText = footerText;
            GUIFace.instance.footerInfoReset();
        }
    }

    public static void SetScreenBGM()
    {
        if (GUIManager.IsLoadedGUI("UIWorldSelect") == true)
        {
            // On the world screen the my-page BGM starts only while m_nWorldTopClearPhase is 0 or
            // below; otherwise the current BGM keeps playing.
            if (masterDataManager.Instance.userTemporary.m_nWorldTopClearPhase <= 0) {
                GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_MYPAGE);
            }
        } 
        else if (GUIManager.IsLoadedGUI("UIMonsterTop") ||
                 GUIManager.IsLoadedGUI("UIShop") ||
                 GUIManager.IsLoadedGUI("UIOptionTop") ||
                 GUIManager.IsLoadedGUI("UIMonsterInformation") ||
                 GUIManager.IsLoadedGUI("UITopTitle")) {
            // Screens not named in any branch leave the current BGM unchanged.
            GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_MYPAGE);
        }
        else if (GUIManager.IsLoadedGUI("UIGachaMain") || 
                 GUIManager.IsLoadedGUI("UIGachaWeb_New") || 
                 GUIManager.IsLoadedGUI("UIGatchaAnimation") || 
                 GUIManager.IsLoadedGUI("UIGachaResult")) {
            GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_GACHA);
        }
        else if (GUIManager.IsLoadedGUI("UIMShakeTop")) {
            GameSoundManager.Instance.playBGM(GameSoundManager._SOUND_BGM._SOUND_BGM_SHAKE);
        }
    }

    /// <summary>
    /// コライダーはすべて非アクティブにすること
    /// </summary>
    public override void HideGUI()
    {
        // After the base hide, each GUICollider directly under PartsTop is hidden as well; deeper
        // descendants are not visited.
        base.HideGUI();

        foreach (Transform parts in this.transform) {
            if (parts.name == "PartsTop") {
                foreach (Transform child in parts) {
                    GUICollider button = child.gameObject.GetComponent<GUICollider>();
                    if (button != null) {
                        button.HideGUI();
                    }
                }
            }
        }
        // The title is hidden at once, without animation.
        guiTitle.HideLocator(false);
    }
    //==============================================
    public void ShowLocator(bool anime = false, bool title = true)
    {
		// Reactivates the top parts, which HideLocator or HideLocatorTop may have turned off.
		goPartsTop.SetActive(true);

        // Stops and removes any running tween so its position updates cannot fight the placement
        // below.
        iTween it = base.gameObject.GetComponent<iTween>();
		if(null != it)
		{
			iTween.Stop(base.gameObject);
			GameObject.DestroyObject(it);
		}

        Vector3 v3Margin = new Vector3(0, GUIMain.VerticalSpaceSize, 0);
        if (anime)
        {
            // Starts 200 above the target and slides down over 0.5 s. With originalPos.y 480 and
            // VerticalSpaceSize 40, it moves from 720 to 520.
            base.transform.localPosition = new Vector3(originalPos.x, (originalPos + v3Margin).y + 200, originalPos.z);

            iTween.MoveTo(base.gameObject, iTween.Hash
                (
                    "y", (originalPos + v3Margin).y,
                    "time", 0.5f,
                    "islocal", true,
                    "easetype", iTween.EaseType.linear
                )
            );
        }
        else
        {
            // Without animation the bar lands on the same target y at once.
            base.transform.localPosition = new Vector3(originalPos.x, originalPos.y + v3Margin.y, originalPos.z);
        }

        // The title locator follows the same animation flag; title false hides it.
        if (title == true)
        {
            guiTitle.ShowLocator(anime);
        }
        else
        {
            guiTitle.HideLocator(anime);
        }
    }

    //==============================================
    public void OutsideLocator()
    {
        // Keeps the parts active but parks the bar at x -10000, off screen, at its normal y.
        goPartsTop.SetActive(true);

        // Cancels any running tween so it cannot pull the bar back from x -10000.
        iTween it = base.gameObject.GetComponent<iTween>();
        if(null != it)
        {
            iTween.Stop(base.gameObject);
            GameObject.DestroyObject(it);
        }

        Vector3 v3Margin = new Vector3(0, GUIMain.VerticalSpaceSize, 0);

        base.transform.localPosition = new Vector3(-10000, originalPos.y + v3Margin.y, originalPos.z);

        // Sends the title off screen together with the bar.
        guiTitle.OutsideLocator();
    }

    //==============================================
    public void HideLocator(bool anime = false)
    {
        // Stops any slide already in progress before starting the new hide.
        iTween it = base.gameObject.GetComponent<iTween>();
        if(null != it)
        {
            iTween.Stop(base.gameObject);
            GameObject.DestroyObject(it);
        }

        if (anime)
        {
            Vector3 v3Margin = new Vector3(0, GUIMain.VerticalSpaceSize, 0);
            // The animated hide slides up 200 over 0.5 s but leaves the top parts active and the
            // exp window open; the next ShowLocator resets the position.
            iTween.MoveTo(base.gameObject, iTween.Hash
                (
                    "y",(originalPos + v3Margin).y + 200,
                    "time", 0.5f,
                    "islocal", true,
                    "easetype", iTween.EaseType.linear
                )
            );
        }
        else
        {
            // The immediate hide closes the exp window and deactivates the parts instead of moving
            // anything.
            expWindow.Hide();
            goPartsTop.SetActive(false);
        }

        guiTitle.HideLocator(anime);
    }

    public void HideLocatorTop(bool anime = false)
    {
        // Hides the top parts and exp window and cancels any tween without moving the bar, so only
        // the title-style locator remains.
        expWindow.Hide();
        goPartsTop.SetActive(false);

        iTween it = base.gameObject.GetComponent<iTween>();
        if(null != it)
        {
            iTween.Stop(base.gameObject);
            GameObject.DestroyObject(it);
        }

        guiTitle.ShowLocatorTitle(anime);
    }

    public override void ShowGUI()
    {
        // Shows each GUICollider directly under PartsTop, mirroring HideGUI.
        base.ShowGUI();

        foreach (Transform parts in this.transform) {
            if (parts.name == "PartsTop") {
                foreach (Transform child in parts) {
                    GUICollider button = child.gameObject.GetComponent<GUICollider>();
                    if (button != null) {
                        button.ShowGUI();
                    }
                }
            }
        }

        // The DrawClip is loaded only while goUPClip is null. If loading fails, the field stays
        // null and the next ShowGUI tries again.
        if (null == goUPClip) {
            goUPClip = GUIManager.LoadCommonGUI ("ClipParts/DrawClip", this.gameObject);
            if (goUPClip != null) {
                csUPClip = goUPClip.GetComponent<DrawClip> ();
                if (csUPClip != null) {
                    // Same initial parameters as HideDrawClip.
                    csUPClip.SetUpUDRLParam(DrawClip.STATE.CLIP_UP, 4000, 1, 20);
                }
            }
        }

        switch (faceindicatorType) {
            case FaceIndicatorType.Default:
                    // Default: bar and title appear at once.
                    ShowLocator(false, true);
                break;
            case FaceIndicatorType.Insert:
                    // Insert: bar slides in, title hidden.
                    ShowLocator(true, false);
                break;
            case FaceIndicatorType.Outside:
                    // Outside: bar and title parked off screen.
                    OutsideLocator();
                break;
            case FaceIndicatorType.Title:
                    // Title: top parts hidden, title-only locator shown.
                    HideLocatorTop(false);
                break;
            case FaceIndicatorType.HideTitle:
                    // HideTitle: bar appears at once, title hidden. A value with no case here
                    // leaves the bar where it was.
                    ShowLocator(false, false);
                break;
        }
    }

    private void ExpButton()
    {
        // Opens the experience window except while UIGachaWeb_New is loaded.
        if(GUIManager.IsLoadedGUI("UIGachaWeb_New") == false)
        {
            expWindow.Open();
        }
    }

    /// <summary>
    /// The life label's color state: DEFAULT at or below the maximum, LIMIT above it.
    /// </summary>
    enum USE_FONT
    {
        DEFAULT,
        LIMIT,
    }
}
