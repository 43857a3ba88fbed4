/*
 * A Unity UI screen for multiplayer matching that publishes its live instance through a static
 * field and, once shown, refreshes monster data and opens the top multiplayer dialog. It also
 * holds host-side state that other code sets and reads through properties and accessors: the host
 * flag, the selected room, the room message, the host password and the dungeon data. Static
 * helpers map room and recruitment policy values to a label, two outline colors and a sprite name,
 * returning an empty string or white for any value they do not list. Starting a game waits
 * briefly, loads the battle scene, closes the matching dialogs and destroys this screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using JsonFx.Json;

public class UIMultiPlayScreen : UIScreen
{
    /// <summary>
    /// Assigned in Awake, so each newly awakened screen replaces the previous reference; nothing
    /// shown here clears it when the screen is destroyed.
    /// </summary>
    public static UIMultiPlayScreen instance = null;

    [SerializeField] private APISocketMatching ws;
    /// <summary>
    /// Stays null until SetDungeonData is called, so GetDungeonData returns null before that.
    /// </summary>
    private WorldDungeonMasterData m_DungeonData = null;

    // ホストか.
    private bool m_bIsHost = false;

    // ホスト時の選択ルーム情報.
    private APISocketMatchingCommonRoom selectedRoom = null;
    
    // 部屋紹介文.
    private string roomMessage = null;
    
    // ホスト時のホスト権限用のパスワード.
    private int hostPassword = -1;   

    /// <summary>
    /// インスタンス設定
    /// </summary>
    protected override void Awake()
    {
        // Assigned before base.Awake runs, so the static reference is already set while the base
        // class's Awake executes.
        instance = this;
        base.Awake();
    }

    /// <summary>
    /// 出現中.
    /// </summary>
    /// <param name="_anim"></param>
    public override void Show(bool _anim = false)
    {
        base.Show(_anim);
        RsGUIManager.ReqBarrierHide(false, UIBarrier.BARRIER_TYPE.Screen);
    }

    /// <summary>
    /// 出現完了
    /// </summary>
    protected override void OnShown()
    {
        base.OnShown();
        // Monster data is refreshed before the top dialog is requested, so it has already been
        // updated when that dialog opens.
        MonsterManager.UpdateMonsterData();

        // ダイアログ表示
		RsGUIManager.ReqDialog("UIMultiPlayTopDialog", false, (Action<int>)null);
        
        // Runs after the dialog request, so the title and face locators are handled once the top
        // dialog has been queued.
        ShowTop();
    }

    /// <summary>
    /// 近似開始まで見せとく
    /// </summary>
    public void ShowTop()
    {
        // Both the title and face locators get HideLocator(false); HideTop later changes only the
        // face locator.
        GUITitle.instance.HideLocator(false);
        GUIFace.HideLocator(false);
    }
    /// <summary>
    /// Removes every open dialog and then requests the top dialog again, so the back path ends with
    /// just that dialog.
    /// </summary>
    public void ReturnTop()
    {
        // 戻るでタイトルに飛ぶので.
        RsGUIManager.RemoveDialogAll(true);
        RsGUIManager.ReqDialog("UIMultiPlayTopDialog", false, (Action<int>)null);
    }

    /// <summary>
    /// ルームボタイプに対するテキスト
    /// </summary>
    /// <param name="roomPolicy"></param>
    /// <returns></returns>
    public static string GetRoomPolicyTextString(MatchingRoomPolicyBit roomPolicy)
    {
        // A policy value not listed in the switch, including a combined bit value, returns this
        // empty string.
        string typeText = string.Empty;
        switch (roomPolicy)
        {
            case MatchingRoomPolicyBit.ANYONE:
                typeText = "だれでも";
                break;
            case MatchingRoomPolicyBit.HARD:
                typeText = "熟練者";
                break;
        }
        return typeText;
    }

    /// <summary>
    /// ルームボタイプに対するテキスト色（アウトライン上）
    /// </summary>
    /// <param name="roomPolicy"></param>
    /// <returns></returns>
    public static Color GetRoomPolicyTextColorTop(MatchingRoomPolicyBit roomPolicy)
    {
        // White is the fallback for any unlisted policy; the listed cases use 0–255 channel values
        // divided by 255.
        Color color = Color.white;
        switch (roomPolicy)
        {
            case MatchingRoomPolicyBit.ANYONE:
                // Full red and green with blue at 120/255 (about 0.47) gives a pale yellow.
                color = new Color(1.0f, 1.0f, 120.0f / 255.0f);
                break;
            case MatchingRoomPolicyBit.HARD:
                color = new Color(1.0f, 180.0f / 255.0f, 127.0f / 255.0f);
                break;
        }
        return color;
    }

    /// <summary>
    /// ルームボタイプに対するテキスト色（アウトライン下）
    /// </summary>
    /// <param name="roomPolicy"></param>
    /// <returns></returns>
    public static Color GetRoomPolicyTextColorBottom(MatchingRoomPolicyBit roomPolicy)
    {
        Color color = Color.white;
        switch (roomPolicy)
        {
            case MatchingRoomPolicyBit.ANYONE:
                // The lower outline color shares red with the upper one, but its blue is 0 and its
                // green is darker, which gives the label a vertical gradient.
                color = new Color(1.0f, 146.0f / 255.0f, 0.0f);
                break;
            case MatchingRoomPolicyBit.HARD:
                color = new Color(1.0f, 117.0f / 255.0f, 0.0f);
                break;
        }
        return color;
    }

    /// <summary>
    /// ルームボタイプに対するスプライト
    /// </summary>
    /// <returns></returns>
    public static string GetRoomPolicySpriteString(MatchingRoomPolicyBit roomPolicy)
    {
        // An unlisted policy yields an empty sprite name, which callers receive unchanged.
        string text = string.Empty;
        switch (roomPolicy)
        {
            case MatchingRoomPolicyBit.ANYONE:
                text = "MultiPlay01_btn_color_yellow_s";
                break;
            case MatchingRoomPolicyBit.HARD:
                text = "MultiPlay01_btn_color_red_s";
                break;
        }
        return text;
    }

    /// <summary>
    /// 募集公開方法に対応するテキスト
    /// </summary>
    /// <param name="recruitmentPolicy"></param>
    /// <returns></returns>
    public static string GetRecruitmentPolicyTextString(MatchingRecruitmentPolicyBit recruitmentPolicy)
    {
        // Same pattern as the room policy helpers: an unlisted recruitment policy gives an empty
        // string.
        string typeText = string.Empty;
        switch (recruitmentPolicy)
        {
            case MatchingRecruitmentPolicyBit.AUTO:
                typeText = "自動受入";
                break;
            case MatchingRecruitmentPolicyBit.AGREEMENT:
                typeText = "承認制";
                break;
            case MatchingRecruitmentPolicyBit.HIDDEN:
                typeText = "非公開";
                break;
        }
        return typeText;
    }

    /// <summary>
    /// 募集公開方法に対応するテキストカラー（アウトライン上）
    /// </summary>
    /// <param name="recruitmentPolicy"></param>
    /// <returns></returns>
    public static Color GetRecruitmentPolicyTextColorTop(MatchingRecruitmentPolicyBit recruitmentPolicy)
    {
        Color color = Color.white;
        switch (recruitmentPolicy)
        {
            case MatchingRecruitmentPolicyBit.AUTO:
                color = new Color(1.0f, 248.0f / 255.0f, 238.0f / 255.0f);
                break;
            case MatchingRecruitmentPolicyBit.AGREEMENT:
                color = new Color(235.0f / 255.0f, 199.0f / 255.0f, 1.0f);
                break;
            case MatchingRecruitmentPolicyBit.HIDDEN:
                // HIDDEN is set to white explicitly, which matches the default, so hidden rooms
                // get no tint.
                color = Color.white;
                break;
        }
        return color;
    }

    /// <summary>
    /// 募集公開方法に対応するテキストカラー（アウトライン下）
    /// </summary>
    /// <param name="recruitmentPolicy"></param>
    /// <returns></returns>
    public static Color GetRecruitmentPolicyTextColorBottom(MatchingRecruitmentPolicyBit recruitmentPolicy)
    {
        Color color = Color.white;
        switch (recruitmentPolicy)
        {
            case MatchingRecruitmentPolicyBit.AUTO:
                color = new Color(254.0f / 255.0f, 174.0f / 255.0f, 172.0f / 255.0f);
                break;
            case MatchingRecruitmentPolicyBit.AGREEMENT:
                color = new Color(198.0f / 255.0f, 100.0f / 255.0f, 1.0f);
                break;
            case MatchingRecruitmentPolicyBit.HIDDEN:
                color = Color.white;
                break;
        }
        return color;
    }

    /// <summary>
    /// 募集公開方法に対応するスプライト
    /// </summary>
    /// <returns></returns>
    public static string GetRecruitmentPolicySpriteString(MatchingRecruitmentPolicyBit recruitmentPolicy)
    {
        // Each recruitment policy maps to its own color of the same small button sprite, and any
        // other value gives an empty name.
        string text = string.Empty;
        switch (recruitmentPolicy)
        {
            case MatchingRecruitmentPolicyBit.AUTO:
                text = "MultiPlay01_btn_color_pink_s";
                break;
            case MatchingRecruitmentPolicyBit.AGREEMENT:
                text = "MultiPlay01_btn_color_purple_s";
                break;
            case MatchingRecruitmentPolicyBit.HIDDEN:
                text = "MultiPlay01_btn_color_gray_s";
                break;
        }
        return text;
    }

    /// <summary>
    /// ダンジョンマスターから「1-1」形式のテキストを得るもの
    /// </summary>
    /// <param name="master"></param>
    /// <returns></returns>
    public static string GetDungeonStageName(global::WorldDungeonMasterData master)
    {
        // The world stage record is found from the dungeon's WorldStageID; a null master throws
        // here before any lookup.
        global::WorldStageMasterData woldStageMaster = masterDataManager.Instance.getWorldStageMasterData(
            master.WorldStageID);
        // For example, a world stage with Priority 3 and a dungeon with Priority 2 give "3-2".
        return woldStageMaster.Priority.ToString() + "-" + master.Priority.ToString();
    }

    //==========================================================================
    /// <summary>
    /// ホストであるか
    /// </summary>
    public bool IsHost
    {
        // A plain setter with no validation; the flag stays false until some caller sets it.
        set { m_bIsHost = value; }
        get { return m_bIsHost; }
    }

    /// <summary>
    /// ホスト時の選択ルーム
    /// </summary>
    public APISocketMatchingCommonRoom SelectedRoom
    {
        set { selectedRoom = value; }
        get { return selectedRoom; }
    }

    /// <summary>
    /// 部屋紹介
    /// </summary>
    public string RoomMessage
    {
        set { roomMessage = value; }
        get { return roomMessage; }
    }

    /// <summary>
    /// ホストパスワード
    /// </summary>
    public int HostPassword
    {
        // The password remains -1 until a caller stores a value, so -1 marks one that has not been
        // set.
        set { hostPassword = value; }
        get { return hostPassword; }
    }

    /// <summary>
    /// ゲーム開始
    /// Elements内にこのUIMultiPlayScreenを持ってきておきたいので、
    /// 暫定対応として、
    /// Callして閉じるまでにワンテンポ置きます。
    /// </summary>
    public void StartMulti()
    {
        // The coroutine runs on this component, and that component destroys itself near the end of
        // the coroutine.
        StartCoroutine(this.delayStart());
    }
    IEnumerator delayStart()
    {
        // WaitForSeconds counts scaled time, so the 0.3-second pause would not end while
        // Time.timeScale is 0.
        yield return new WaitForSeconds(0.3f);
        // The scene load is requested first, and the dialogs, indicator and this screen are
        // cleaned up afterwards in the same step.
        global::GUIMain.LoadScene("GameBattle2");

        // ダイアログをすべて閉じておきます。
        APISocketMatching.Instance.CloseConnectiongDialog();
        APISocketMatching.Instance.CloseConnectiongIndicator();
        // Unity defers Destroy until the end of the frame, so the RemoveDialogAll call below still
        // runs.
        Destroy(gameObject);
        RsGUIManager.RemoveDialogAll(/*switchBack*/true);
    }

    /// <summary>
    /// ダンジョンデータを渡しておこう
    /// </summary>
    /// <param name="dungeonData"></param>
    public void SetDungeonData(WorldDungeonMasterData dungeonData)
    {
        // Stores only the reference, and a later call overwrites it.
        m_DungeonData = dungeonData;
    }

    /// <summary>
    /// ダンジョン情報を拾えるゲッター
    /// </summary>
    /// <returns></returns>
    public WorldDungeonMasterData GetDungeonData()
    {
        return m_DungeonData;
    }

    /// <summary>
    /// ホストの入場
    /// </summary>
    public void HideTop()
    {
        // Unlike ShowTop, this changes only the face locator and passes true; the title locator is
        // left as it was.
        GUIFace.HideLocator(true);
    }
}
