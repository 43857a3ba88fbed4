/*
 * Shows the quest summary and a swipeable carousel of the player's saved monster parties before a
 * multiplayer quest, and records which party is chosen. OnShown fills the labels, builds the
 * required-material icons and the party parts, and hooks OnCenter to the carousel. OnCenter then
 * keeps m_CenterParts and the one-based m_iCurrentPartyId in step with the centred party, and
 * Update, the arrow handlers and PushOkButton read them. SetModeHost or SetModeGuest decides what
 * OK does next, and HOST is used if neither is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMultiPlayDeckSettingsDialog : UIDialog
{
    private enum MODE
    {
        HOST,
        GUEST,
    }

    private MODE mode;
    private Action onCompleteCallback;

    [SerializeField]
    GameObject Loop;                    //任意で配置するパーティの回転オブジェクト

    [SerializeField]
    GameObject LifePanel;               //体力ゲージの親オブジェクト

    /// <summary>
    /// Filled by AllBuildMonster and then sorted by PartyNo, so PartyList[n] holds party n
    /// (zero-based) whatever order the carousel shows them in.
    /// </summary>
    List<UIPartyParts> PartyList = new List<UIPartyParts>();

    [SerializeField]
    UILabel LabelDungeonTitle;          //クエストタイトル
    [SerializeField]
    UILabel LabelDungeonNo;             //クエスト段階
    [SerializeField]
    UILabel LabelUseLife;               //使用スタミナ数
    [SerializeField]
    UILabel LabelBattle;                //バトル数

    [SerializeField]
    UISprite BtnOk;                     //挑戦ボタン

    [SerializeField]
    UIPageIndicator Page;               //現在のパーティの位置を表示するインジケータ
    [SerializeField]
    UIGrid GridMaterial;

    [SerializeField]
    UICenterOnChild Center;               //中央にあるパーティ
    UIPartyParts m_CenterParts;           //中央にあるパーティのデータ
    /// <summary>
    /// One-based, while UIPartyParts.PartyNo is zero-based: party number 0 is ID 1.
    /// </summary>
    int m_iCurrentPartyId = 1;            //現在選択しているパーティID

    public void SetModeHost()
    {
        mode = MODE.HOST;
    }

    public void SetModeGuest(Action callback)
    {
        mode = MODE.GUEST;
        onCompleteCallback = callback;
    }

    /// <summary>
    /// MonoBehaviour methods
    /// </summary>
    void Update()
    {
        // m_CenterParts stays null until OnCenter first reports a centred party, so the button
        // keeps its prefab state until then.
        if (null == m_CenterParts)
        {
            return;
        }

        // A party whose Cost is zero or less cannot be taken: the button and its label are greyed
        // and its 2D collider is turned off so taps do nothing. The check runs every frame, so it
        // follows the carousel as the centred party changes.
        if (0 >= m_CenterParts.Cost)
        {
            BtnOk.color = Color.gray;
            BtnOk.GetComponentInChildren<UILabel>().color = Color.gray;
            BtnOk.collider2D.enabled = false;
        }
        else
        {
            BtnOk.color = Color.white;
            BtnOk.GetComponentInChildren<UILabel>().color = Color.white;
            BtnOk.collider2D.enabled = true;
        }
    }

    /// <summary>
    /// 表示された時に必ず1度呼ばれる
    /// </summary>
    protected override void OnShown()
    {
        base.OnShown();

        WorldDungeonMasterData dungeonData = UIMultiPlayScreen.instance.GetDungeonData();

        // Without dungeon data the labels, materials, carousel and OnCenter hook are all left
        // unset.
        if (dungeonData == null)
        {
            return;
        }

        LabelDungeonTitle.text = dungeonData.Name;
        LabelDungeonNo.text = UIMultiPlayScreen.GetDungeonStageName(dungeonData);

        //ホストかゲストでスタミナを分ける
        if (UIMultiPlayScreen.instance.IsHost)
        {
            LabelUseLife.text = dungeonData.NeedStamina.ToString();
        }
        else
        {
            LabelUseLife.text = "0";
        }
        LabelBattle.text = dungeonData.BattleNum.ToString();

        //体力ゲージのプレハブを生成する
        GameObject LifeGaugeObj = RsGUIManager.CreateUI("UILifeGauge", LifePanel);
        LifeGaugeObj.transform.localPosition = new Vector3(0f, 298f, 0f);

        AllBuildMaterial();
        // After setup, OnCenter is the only place that updates m_CenterParts and
        // m_iCurrentPartyId, so this hook is what lets the OK button state and the arrows follow
        // the carousel.
        Loop.GetComponent<UICenterOnChild>().onCenter += this.OnCenter;

        //パーティの生成
        AllBuildMonster();
    }

    /// <summary>
    /// 挑むボタンを押したときの処理
    /// </summary>
    public void PushOkButton()
    {
        this.OnClick_BackButton();

        //選択したパーティを保存
        MonsterManager.CurrentMonsterPartyIDX = m_iCurrentPartyId;
        // partyNum takes the zero-based form of the same choice: ID 3 is stored as 2.
        GUIScreenMonsterPartyInformation.partyNum = m_iCurrentPartyId - 1;

        switch (mode)
        {
            case MODE.HOST:
                // マルチプレイ部屋画面へ
                UIDialog createRoomDialog = RsGUIManager.ReqDialog("UIMultiPlayCreateRoomDialog");
                UIMultiPlayCreateRoomDialog createRoomDialogHook =
                    createRoomDialog.gameObject.GetComponent<UIMultiPlayCreateRoomDialog>();
                createRoomDialogHook.SetMode(UIMultiPlayCreateRoomDialog.MODE.CREATE);
                break;
            case MODE.GUEST:
                if (onCompleteCallback != null)
                {
                    onCompleteCallback();
                }
                break;
            default:
                Debug.LogError("illigal mode : " + mode);
                break;
        }
    }

    /// <summary>
    /// 戻るボタンが押された
    /// </summary>
    public void PushCancelButton()
    {
        this.OnClick_BackButton();
    }

    /// <summary>
    /// 必要アイテムの生成
    /// </summary>
    void AllBuildMaterial()
    {
        // A missing material table, dungeon entry or asset array leaves the grid empty rather than
        // failing.
        Dictionary<int, MultiMonsterMaterial> monsterMaterials = masterDataManager.Instance.worldQuestData.multiInfo.monsterMaterials;

        if (monsterMaterials == null)
        {
            return;
        }

        int worldDungeonID = UIMultiPlayScreen.instance.GetDungeonData().WorldDungeonID;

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
            Parts.SetParam(assets[i].AssetValue, 72, true);
        }

        GridMaterial.repositionNow = true;
    }

    /// <summary>
    /// 所持しているデッキの生成
    /// </summary>
    void AllBuildMonster()
    {
        // 構成を取得
        List<MonsterParty> MonsterPartyList = MonsterManager.GetMonsterParty();

        if (MonsterPartyList == null) { return; }

        int count = 0;

        int partyIdx = MonsterManager.CurrentMonsterPartyIDX;
        // Zero or a negative index falls back to the first party. Example with five parties and
        // partyIdx 3: the first loop creates PartyNo 2, 3, 4 named "0", "1", "2", and the second
        // creates PartyNo 0, 1 named "3", "4". Sorting by name then puts the selected party first,
        // with the rest following in wrap-around order.
        if (partyIdx <= 0) partyIdx = 1;

        // partyIdxを起点に現在登録されているパーティ分を表示
        for (int i = partyIdx - 1; i < MonsterPartyList.Count; i++, count++)
        {
            if (i < 0)
            {
                continue;
            }

            // パーツオブジェクトの生成
            UIPartyParts Parts = RsGUIManager.CreateUI<UIPartyParts>("UIPartyParts", Loop);
            Parts.name = count.ToString();

            // The zero-based index into MonsterPartyList, which OnCenter turns back into a
            // one-based ID.
            Parts.PartyNo = i;
            Parts.SetCommnUI();

            //リストに保存
            this.PartyList.Add(Parts);
        }

        //最初から選択しているパーティより前のパーティの生成
        for (int i = 0; i < partyIdx - 1; i++, count++)
        {
            //パーツオブジェクトの生成
            UIPartyParts Parts = RsGUIManager.CreateUI<UIPartyParts>("UIPartyParts", Loop);
            Parts.name = count.ToString();

            Parts.PartyNo = i;
            Parts.SetCommnUI();

            //リストに保存
            this.PartyList.Add(Parts);
        }

        //名前を基にパーティの並びを調整
        Loop.GetComponent<UIWrapContent>().SortAlphabetically();

        //リストを並び替えておく
        this.PartyList.Sort((x, y) =>
            x.PartyNo.CompareTo(y.PartyNo)
        );

        //ページインジケータの設定
        Page.SetParts(MonsterPartyList.Count, partyIdx - 1);

        //現在選択しているパーティIDを確定
        m_iCurrentPartyId = partyIdx;
    }

    /// <summary>
    /// 中央にあるオブジェクトの更新
    /// UICenterOnChildのcallback
    /// </summary>
    /// <param name="centerObj"> new CenterObject </param>
    void OnCenter(GameObject centerObj)
    {
        // A null child, or one without UIPartyParts, is ignored, and the previous selection stays
        // in place.
        if (null == centerObj)
        {
            return;
        }

        //中央にあるオブジェクトからパーティクラスを取得
        UIPartyParts partyInfo = centerObj.GetComponent<UIPartyParts>();
        if (null == partyInfo)
        {
            return;
        }

        m_CenterParts = partyInfo;

        //中央にあるオブジェクトをパーティ番号を更新する
        m_iCurrentPartyId = partyInfo.PartyNo + 1;
        // PartyNo 2 gives ID 3, and the indicator is refreshed with page 2.
        Page.Refresh(m_iCurrentPartyId - 1);

        // 効果音
        GameSoundManager.Instance.playSE(GameSoundManager._SOUND_SE._SOUND_SE_SCROLL);
    }

    /// <summary>
    /// 左向きボタンを押したときの処理
    /// </summary>
    void OnArrowLeft()
    {
        //スクロール先の位置を取得
        Transform MovePos = GetPartyTransform(m_iCurrentPartyId - 1 - 1);

        //リストの範囲内ならスクロール
        if (null != MovePos)
        {
            // The target index is ID minus 2, so from ID 1 it is -1, and GetPartyTransform wraps
            // that to the last party.
            Center.CenterOn(MovePos);
        }
    }

    /// <summary>
    /// 右向きボタンを押したときの処理
    /// </summary>
    void OnArrowRight()
    {
        //スクロール先の位置を取得
        Transform MovePos = GetPartyTransform(m_iCurrentPartyId - 1 + 1);

        //リストの範囲内ならスクロール
        if (null != MovePos)
        {
            // The target index equals the current ID, so from the last party it is one past the
            // end and wraps to the first.
            Center.CenterOn(MovePos);
        }
    }

    /// <summary>
    /// 指定のパーティの中心座標を取得する
    /// </summary>
    /// <param name="index"> partyindex </param>
    /// <returns> null or transform </returns>
    Transform GetPartyTransform(int index)
    {
        // Indexes below zero map to the last party, and indexes at or past the end map to the
        // first, which gives the arrows their wrap-around. PartyList must already be sorted by
        // PartyNo for an index to match its party.
        if (0 > index)
        {
            return PartyList[PartyList.Count - 1].transform;
        }

        if (index >= PartyList.Count)
        {
            return PartyList[0].transform;
        }

        return PartyList[index].transform;
    }
}
