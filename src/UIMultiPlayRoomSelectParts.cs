/*
 * Fills one row of the room list. It shows the quest name and difficulty styling, the host's
 * leader icon, level, name, friend marker and message, the member count and policy labels, and
 * icons for the materials the room's dungeon needs. SetQuestData stores the room and runs the
 * setters. AllBuildMaterial and OnPressQuest then read the stored room again. OnPressQuest records
 * the room as selected, asks the server for its details and opens the room dialog when they
 * arrive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMultiPlayRoomSelectParts : UIBase
{
    #region Workプレハブデータ
    /// <summary>
    /// クエスト表示パーツ
    /// </summary>
    [SerializeField]
    QuestInfo questInfo;
    /// <summary>
    /// クエスト表示パーツ
    /// </summary>
    [Serializable]
    class QuestInfo
    {
        public UILabel lv;
        public UILabel questName;
        public UISprite questBg;
    }

    /// <summary>
    /// ホスト表示パーツ
    /// </summary>
    [SerializeField]
    HostInfo hostInfo;
    /// <summary>
    /// ホスト表示パーツ
    /// </summary>
    [Serializable]
    class HostInfo
    {
        public UITexture leaderMonster;
        public UILabel lv;
        public UILabel name;
        public UILabel comment;
        public GameObject friend;
    }

    /// <summary>
    /// ルーム表示パーツ
    /// </summary>
    [SerializeField]
    RoomInfo roomInfo;
    /// <summary>
    /// ルーム情報パーツ
    /// </summary>
    [Serializable]
    class RoomInfo
    {
        public UILabel num;
        public UILabel roomPolicy;        // 部屋設定条件
        public UISprite roomPolicyBg;     // 部屋設定条件の背景
        public UILabel recruitmentPolicy; // 募集条件
        public UISprite recruitmentPolicyBg; // 募集条件の背景
    }

    /// <summary>
    /// 必要素材の生成場所
    /// </summary>
    [SerializeField]
    UIGrid GridMaterial;
    #endregion

    /// <summary>
    /// ルーム情報
    /// </summary>
    APISocketMatchingCommonRoom room;

    /// <summary>
    /// クエストの情報を受け取る
    /// </summary>
    /// <param name="Index">UIScrollView内でのクエストの配置番号</param>
    /// <param name="room">ルーム情報</param>
    public void SetQuestData(int Index, APISocketMatchingCommonRoom room)
    {
        // Must be stored first, because AllBuildMaterial and later OnPressQuest read this field
        // rather than a parameter.
        this.room = room;

        SetQuestInfo(room);
        // The setters read different parts of the room: its dungeonInfo, its host userInfo and its
        // own fields.
        SetHostInfo(room);
        SetRoomInfo(room);

        AllBuildMaterial();
    }

    /// <summary>
    /// クエスト情報
    /// </summary>
    /// <param name="room"></param>
    void SetQuestInfo(APISocketMatchingCommonRoom room)
    {
        // The stage label comes from the same UIMultiPlayScreen helper that the deck settings
        // dialog uses for its stage label.
        this.questInfo.lv.text = UIMultiPlayScreen.GetDungeonStageName(room.dungeonInfo);
        this.questInfo.questName.text = room.dungeonInfo.Name;

        SetColor(room.dungeonInfo.Level);
    }

    /// <summary>
    /// 背景色をセットする
    /// </summary>
    /// <param name="level"></param>
    void SetColor(string level)
    {
        // Only the bottom gradient and background sprite vary with difficulty; the top is always
        // white.
        this.questInfo.questName.gradientTop = Color.white;

        // The level is matched as exact text, and any value not listed, null included, takes the
        // default colour with the first background.
        switch (level)
        {
            case "初級":
                this.questInfo.questName.gradientBottom = new Color(0.208f, 0.855f, 0.208f);
                this.questInfo.questBg.spriteName = "MultiPlay01_window_egg_1";
                break;
            case "中級":
                this.questInfo.questName.gradientBottom = new Color(0.896f, 0.796f, 0.153f);
                this.questInfo.questBg.spriteName = "MultiPlay01_window_egg_2";
                break;
            case "上級":
                this.questInfo.questName.gradientBottom = new Color(0.965f, 0.408f, 0.463f);
                this.questInfo.questBg.spriteName = "MultiPlay01_window_egg_3";
                break;
            case "超上級":
                this.questInfo.questName.gradientBottom = new Color(0.22f, 0.467f, 0.843f);
                this.questInfo.questBg.spriteName = "MultiPlay01_window_egg_4";
                break;
            case "究極級":
                this.questInfo.questName.gradientBottom = new Color(0.69f, 0.204f, 0.796f);
                this.questInfo.questBg.spriteName = "MultiPlay01_window_egg_5";
                break;
            case "超究極級":
                this.questInfo.questName.gradientBottom = new Color(0.427f, 0.537f, 0.894f);
                this.questInfo.questBg.spriteName = "MultiPlay01_window_egg_6";
                break;
            default:
                this.questInfo.questName.gradientBottom = new Color(0.855f, 0.208f, 0.208f);
                this.questInfo.questBg.spriteName = "MultiPlay01_window_egg_1";
                break;
        }
    }


    /// <summary>
    /// ホスト情報
    /// </summary>
    /// <param name="room"></param>
    void SetHostInfo(APISocketMatchingCommonRoom room)
    {
        // リーダーモンスター情報テクスチャ
        String fileName = String.Format("Images/MonsterIcons/MonsterIcon_{0:D4}", room.userInfo.leaderMonster.monster_id);
        // The ID is zero-padded to four digits, so monster_id 25 loads
        // "Images/MonsterIcons/MonsterIcon_0025".
        this.hostInfo.leaderMonster.mainTexture = AssetManager.LoadTexture(fileName, 1, 1, TextureFormat.ARGB4444, false, false);
        // レベル
        this.hostInfo.lv.text = room.userInfo.level.ToString();
        // 名前
        this.hostInfo.name.text = room.userInfo.nickname;
        // The friend marker shows for any isFriend above zero.
        this.hostInfo.friend.SetActive(room.userInfo.isFriend > 0 ? true : false);
        // コメント
        this.hostInfo.comment.text = room.roomMessage;
    }

    /// <summary>
    /// ルーム情報
    /// </summary>
    /// <param name="room"></param>
    void SetRoomInfo(APISocketMatchingCommonRoom room)
    {
        // 人数
        this.roomInfo.num.text = room.roomUserCount.ToString();
        // 部屋設置条件色分け
        this.roomInfo.roomPolicy.text = UIMultiPlayScreen.GetRoomPolicyTextString(room.roomPolicy);
        // The text, gradient colours and background sprite for both policies come from
        // UIMultiPlayScreen lookups keyed by the policy value.
        this.roomInfo.roomPolicy.gradientTop = UIMultiPlayScreen.GetRoomPolicyTextColorTop(room.roomPolicy);
        this.roomInfo.roomPolicy.gradientBottom = UIMultiPlayScreen.GetRoomPolicyTextColorBottom(room.roomPolicy);
        this.roomInfo.roomPolicyBg.spriteName = UIMultiPlayScreen.GetRoomPolicySpriteString(room.roomPolicy);
        // 募集条件色分け
        this.roomInfo.recruitmentPolicy.text = UIMultiPlayScreen.GetRecruitmentPolicyTextString(room.recruitmentPolicy);
        this.roomInfo.recruitmentPolicy.gradientTop = UIMultiPlayScreen.GetRecruitmentPolicyTextColorTop(room.recruitmentPolicy);
        this.roomInfo.recruitmentPolicy.gradientBottom = UIMultiPlayScreen.GetRecruitmentPolicyTextColorBottom(room.recruitmentPolicy);
        this.roomInfo.recruitmentPolicyBg.spriteName = UIMultiPlayScreen.GetRecruitmentPolicySpriteString(room.recruitmentPolicy);
    }

    /// <summary>
    /// 必要アイテムの生成
    /// </summary>
    void AllBuildMaterial()
    {
        // Same lookup as in the deck settings dialog, but keyed by this row's room dungeon; a
        // missing table, entry or asset array leaves the row without icons.
        Dictionary<int, MultiMonsterMaterial> monsterMaterials = masterDataManager.Instance.worldQuestData.multiInfo.monsterMaterials;

        if (monsterMaterials == null)
        {
            return;
        }

        int worldDungeonID = room.dungeonInfo.WorldDungeonID;

        if (!monsterMaterials.ContainsKey(worldDungeonID))
        {
            return;
        }

        AssetData[] assets = monsterMaterials[worldDungeonID].assets;

        if (assets == null)
        {
            return;
        }

        for (int i = 0; i < assets.Length; i++)
        {
            UIMonsterMaterial Parts = RsGUIManager.CreateUI<UIMonsterMaterial>("UIMonsterMaterial", GridMaterial.gameObject);
            Parts.name = i.ToString();
            // Passed 32 and false here, where the deck settings dialog passes 72 and true.
            Parts.SetParam(assets[i].AssetValue, 32, false);
        }

        // The grid lays out the new icons on its next update.
        GridMaterial.repositionNow = true;
    }

    /// <summary>
    /// クエストを押したときの処理
    /// </summary>
    void OnPressQuest()
    {
        Debug.Log("UIMultiPlayRoomSelectParts.OnPressQuest roomId=" + room.roomId);

        // The selected room and its dungeon are stored on the shared UIMultiPlayScreen instance
        // before the detail request, so both are in place when the room dialog opens.
        UIMultiPlayScreen.instance.SelectedRoom = room;
        UIMultiPlayScreen.instance.SetDungeonData(room.dungeonInfo);

        APISocketMatching.Instance.GetRoomDetail(room.roomId, 0, this.OnSuccessGetDetail, this.OnErrorGetDetail);
    }

    void OnSuccessGetDetail(object obj)
    {
        // The reply arrives as object and is cast with as, so a reply of another type reaches
        // SetupRoomDetail as null.
        APISocketCallbackMatchingGetRoomDetail res = obj as APISocketCallbackMatchingGetRoomDetail;

        // マルチプレイ部屋画面へ
        UIDialog dialogobj = RsGUIManager.ReqDialog("UIMultiPlayRoomDialog");
        dialogobj.GetComponent<UIMultiRoomDialog>().SetupRoomDetail(res, 0);
    }

    void OnErrorGetDetail(APISocketError error)
    {
    }
}
