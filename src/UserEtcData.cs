/*
 * Bundles the user's miscellaneous data, such as the my-page status, notices, login bonuses,
 * transfer code, help categories and recent fellow history, and updates the my-page badge counts
 * from it. Some methods recount a badge from the held data, while others clear it or add to it.
 * The cost methods pass straight to MyPageStatus and must run in the order BackUpCostMax, then
 * FixCostMaxAfterFriendAdd. Queued continuation login bonuses are taken one at a time by
 * PopContinuationLoginBonusData.
 */
using UnityEngine;


public class UserEtcData
{
    //マイページ通知データ
    public MyPageStatus myPageStatus;

    //お知らせ情報
    public informationListItem[] informationListItems;

    //user_loginBonusデータ
    public LoginBonusItem[] loginBonusItems;

    //LoginBonusSpecialデータ
    public LoginBonusItem loginBonusSpecialItem;

    //LoginBonusCampaignデータ
    public LoginBonusItem loginBonusCampaignItem;

    //引き継ぎコード
    public TransferData transferData;

    //最近助けてくれたフレンド
    public WorldFellowHistory worldFellowHistory;

    //事前登録報酬データ
    public PreRegisterPresentData preRegisterPresentData;

    //ヘルプカテゴリリスト
    public HelpCategory[] helpCategorys;

    //スタピ保持情報
    public StarPieceInfo starPieceInfo;

    //ログインボーナスデータ
    public BonusData bonusData;

    //自動演出用ログボひとつ目
    public ContinuationLoginBonusData[] continuationLoginBonusDatas;

    //複数端末ログイン不正検出用の頭のステータス
    public int multiStatus;

    //--------------- Method ---------------

    public UserEtcData()
    {
        // Every object field gets a fresh instance and every array an empty one, so the loops
        // below see zero elements instead of null.
        myPageStatus = new MyPageStatus();
        informationListItems = new informationListItem[0];
        loginBonusItems = new LoginBonusItem[0];
        loginBonusSpecialItem = new LoginBonusItem();
        loginBonusCampaignItem = new LoginBonusItem();
        transferData = new TransferData();
        worldFellowHistory = new WorldFellowHistory();
        preRegisterPresentData = new PreRegisterPresentData();
        helpCategorys = new HelpCategory[0];
        starPieceInfo = new StarPieceInfo();
        bonusData = new BonusData();
        continuationLoginBonusDatas = new ContinuationLoginBonusData[0];
        multiStatus = 0;
    }

    //ヘルプ一覧返却用のJSON文字列を作って返す
    public string GetJsonStringForHelpList()
    {
        string result = string.Empty;

        result += "[";

        // Joins each category's own JSON text with commas inside brackets: no categories give
        // "[]", and three give "[a,b,c]". The text is inserted as is, so the result is valid JSON
        // only if each part is.
        for (int i = 0; i < helpCategorys.Length; i++)
        {
            result += helpCategorys[i].GetJsonString();
            if (i < helpCategorys.Length - 1)
            {
                result += ",";
            }
        }

        result += "]";

        return result;
    }

    //ユーザー毎のファイルから引き継ぎコード情報を取得
    public void LoadTransferInfo()
    {
        string transferCode;
        string expireTime;
        // When loading fails, both values are reset to empty so earlier values do not linger.
        if (ClientDataMgr.LoadTransferInfo(out transferCode, out expireTime))
        {
            transferData.TransferCode = transferCode;
            transferData.ExpireTime = expireTime;
        }
        else
        {
            transferData.TransferCode = string.Empty;
            transferData.ExpireTime = string.Empty;
        }
    }

    //遊ぶをタップして戻るとき
    public void NewFlagOffForInformation()
    {
        // とりあえずクリアしてから未読のお知らせの数だけカウントしとく
        myPageStatus.NumInfo = 0;

        // Recounts unread notices without changing any IsNew flag.
        for (int j = 0; j < informationListItems.Length; j++)
        {
            if (informationListItems[j].IsNew)
            {
                myPageStatus.NumInfo++;
            }
        }
    }

    //お知らせを表示したとき
    public void NewFlagOffForInformation(int infoId)
    {
        // とりあえずクリアしてから未読のお知らせの数だけカウントしとく
        myPageStatus.NumInfo = 0;

        // Each item with the given id is marked read before that same item is checked, so it is
        // not counted: three unread items, one of them shown, leave NumInfo at 2. An id that
        // matches nothing just recounts.
        for (int j = 0; j < informationListItems.Length; j++)
        {
            if (informationListItems[j].InformationId == infoId)
            {
                informationListItems[j].IsNew = false;
            }

            if (informationListItems[j].IsNew)
            {
                myPageStatus.NumInfo++;
            }
        }
    }

    //アルバム報酬の未受け取り数を数え直す
    public void NewFlagOffForAlbumPresent()
    {
        AlbumPresentListItem[] albumPresentListItems
            = masterDataManager.Instance.userPresent.albumPresentListItems;
        int sum = 0;
        // Counts album present items whose Status is 1 and overwrites the badge with that total.
        // The list is read from masterDataManager, not from this class.
        for (int i = 0; i < albumPresentListItems.Length; i++)
        {
            if (albumPresentListItems[i].Status == 1)
            {
                sum++;
            }
        }

        myPageStatus.NumAlbumPrize = sum;
    }

    //プロフィールコメントを表示したとき
    public void NewFlagOffForUserProfileComment()
    {
        myPageStatus.NumProfileComment = 0;
    }

    //friendListを見たらnewをおとす
    public void ClearNumNewFriend()
    {
        // Clears the new-friend badge and the added-cost flag together.
        myPageStatus.NumNewFriend = 0;
        myPageStatus.NumAddCost = 0;
    }

    //friendList表示前にコストのバックアップを取る
    public void BackUpCostMax()
    {
        myPageStatus.BackUpCostMax();
    }

    //フレンド追加したらフレンド一覧を更新しているから.
    //コストの差分も更新する
    public void FixCostMaxAfterFriendAdd()
    {
        myPageStatus.FixCostMaxAfterFriendAdd();
    }

    //プレゼントの数をプラスする
    public void AddPresentNum(int add)
    {
        // Adds without clamping, so a negative add lowers the count and can take it below zero.
        int num = myPageStatus.NumPrize + add;
        myPageStatus.NumPrize = num;
    }

    //エンドレスダンジョンメニューでもらえる報酬の数を取得
    public int GetFriendHistoryNumForEndlessDungeon()
    {
        return myPageStatus.NumFriendHistoryForEndlessDungeon;
    }

    //エンドレスダンジョンメニューを表示したら、報酬数をクリア
    public void ClearFriendHistoryNumForEndlessDungeon()
    {
        myPageStatus.NumFriendHistoryForEndlessDungeon = 0;
    }

    //バトルコロシアムの新規防衛数（全スキップからのみ使用）
    public int GetNewColosseumDefenseNum()
    {
        return myPageStatus.NumColosseumDefense;
    }

    //バトルコロシアムの新規防衛数のクリア（全スキップからのみ使用）
    public void ClearColosseumDefenseNum()
    {
        myPageStatus.NumColosseumDefense = 0;
    }

    //最初の1つを消して返す。
    public ContinuationLoginBonusData PopContinuationLoginBonusData()
    {
        // Same copy-and-shift removal as the queues in MyPageStatus: null or empty gives null, and
        // each pop rebuilds the array one element shorter.
        if (continuationLoginBonusDatas == null || continuationLoginBonusDatas.Length <= 0)
        {
            return null;
        }

        ContinuationLoginBonusData item = continuationLoginBonusDatas[0];
        ContinuationLoginBonusData[] nextInfoViewInfos
            = new ContinuationLoginBonusData[continuationLoginBonusDatas.Length - 1];
        for (int i = 0; i < nextInfoViewInfos.Length; i++)
        {
            nextInfoViewInfos[i] = continuationLoginBonusDatas[i + 1];
        }

        continuationLoginBonusDatas = nextInfoViewInfos;
        return item;
    }
}
