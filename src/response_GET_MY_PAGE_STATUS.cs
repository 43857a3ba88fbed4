/*
 * Parses the my-page status response and converts its parts into the objects the my page uses. The
 * constructor reads scalar fields and hands the nested blocks for unread counts, login bonuses,
 * the information list and the continuation login bonus to their own response classes.
 * CreateMyPageStatus builds a MyPageStatus from the unread counts and then adds paths, flags and
 * news entries. Each of the three login bonus methods takes the first entry of one bonus kind and
 * combines it with master data from masterDataManager.Instance to build display items.
 */
using System.Collections.Generic;
public class response_GET_MY_PAGE_STATUS : responseBase
{
	//サーバーからの返却内容
	public response_GET_MY_PAGE_STATUS_NEWS userNews; //未読件数データ
    public response_GET_MY_PAGE_STATUS_LOGIN_BONUS loginBonus;   //ログインボーナスデータ
	public string releaseStatus; //最新版リリース有無フラグ
    public string infoDetailPathAfter;   //お知らせ詳細ページ
    public response_GET_MY_PAGE_STATUS_INFO infoList;   //お知らせリスト
    public int comebackTarget;//カムバック対象フラグ

    //使用頻度の高そうなやつ
    public string[] infoViewPath; //最新お知らせ一覧ビュー相対パス
    /// <summary>
    /// gachaControlId and gachaTimestamp come from the nested "gachaInfo" object and are 0 when
    /// that object is absent.
    /// </summary>
    public int gachaControlId;
    public int gachaTimestamp;
    public int panelMissionStatus;
    public int resumeDisabled;
    public response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS continuationLoginBonus;
    /// <summary>
    /// This value is read from the "status" key of the nested "multiPlayInfo" object.
    /// </summary>
    public int multiStatus;

	//応答データから内容に取り出して保存する
	public response_GET_MY_PAGE_STATUS(JSONObject json)
    {
        releaseStatus = json.GetString("releaseStatus");
        infoDetailPathAfter = json.GetString("infoDetailPathAfter");
        infoViewPath = json.GetStringArray("infoViewPath");
        comebackTarget = json.GetInt("comebackTarget");
        userNews = new response_GET_MY_PAGE_STATUS_NEWS(json.GetJSONObject("userNewsCountList"));
        loginBonus = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS(json.GetJSONObject("loginBonus"));
        infoList = new response_GET_MY_PAGE_STATUS_INFO(json.GetJSONObject("infoList"));
        JSONObject gachaInfo = json.GetJSONObject("gachaInfo");
        // The JSONObject is tested through its bool conversion. When that is false, both gacha
        // fields are set to 0 instead of being read.
        if(gachaInfo)
        {
            gachaControlId = gachaInfo.GetInt("gachaControlId");
            gachaTimestamp = gachaInfo.GetInt("timestamp");
        }
        else
        {
            gachaControlId = 0;
            gachaTimestamp = 0;
        }
        panelMissionStatus = json.GetInt("panelMissionStatus");
        resumeDisabled = json.GetInt("resumeDisabled");
        // The "continuationLoginBonus" value itself is passed in, and that class reads it directly
        // as the array of day entries.
        continuationLoginBonus = new response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS(json.GetJSONObject("continuationLoginBonus"));
        multiStatus = json.GetJSONObject("multiPlayInfo").GetInt("status");
    }

    /// <summary>
    /// Builds an instance without a response. userNews gets default counts and loginBonus gets
    /// three empty arrays, so the three login bonus methods return their empty results; the other
    /// fields keep their default values.
    /// </summary>
    public response_GET_MY_PAGE_STATUS()
    {
        userNews = new response_GET_MY_PAGE_STATUS_NEWS();
        loginBonus = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS();
    }

    public MyPageStatus CreateMyPageStatus()
    {
        // userNews creates the MyPageStatus object with all unread counts already set, and the
        // remaining fields are then assigned onto it.
        MyPageStatus ret = userNews.CreateMyPageStatus();

        ret.InfoDetailPath = APIAgent.Instance.FixPath(infoDetailPathAfter);
        ret.ReleaseStatus = releaseStatus;
        ret.ComebackTarget = comebackTarget;

		// The array is sized to infoViewPath and filled with each path after FixPath.
		string[] pathes = new string[infoViewPath.Length];
        for (int i = 0; i < infoViewPath.Length; i++)
        {
            pathes[i] = APIAgent.Instance.FixPath(infoViewPath[i]);
        }
        ret.InfoViewPathes = pathes;
        ret.InfoViewInfos = infoList.CreateMyPageNewsInfos();
        // The raw integer is cast to the PANEL_MISSION_STATUS enum without a range check.
        ret.PanelMissionStatus = (MyPageStatus.PANEL_MISSION_STATUS)panelMissionStatus;

        return ret;
    }

    /// <summary>
    /// Builds one item per day of the first normal login bonus, from day 1 up to the largest
    /// LoginCount in its reward master rows. Each day is marked by comparing it with the user's
    /// current login count.
    /// </summary>
    public LoginBonusItem[] CreateLoginBonusItemsForNormal()
    {
        // With no normal bonus the result is an empty array. Only normal[0] is used, even when
        // more entries are present.
        if(loginBonus.normal.Length <= 0)
        {
            return new LoginBonusItem[0];
        }

        int id = loginBonus.normal[0].loginBonusId;
        int loginCountUser = loginBonus.normal[0].loginCount;
        LoginBonusMasterData masterData = masterDataManager.Instance.getLoginBonusMasterData(id);
        List<LoginBonusRewardMasterData> loginBonusRewardList = masterDataManager.Instance.getRewardMasterDatasByLoginBonusId(id);
        LoginBonusRewardMasterData[] rewardMasterDatas = loginBonusRewardList.ToArray();

        // max is the highest LoginCount among the reward rows, and with no rows it stays 0 so an
        // empty array is returned. For example, rows for days 1, 3 and 7 give max 7, so days 2, 4,
        // 5 and 6 are also listed.
        int max = 0;
        for (int i = 0; i < rewardMasterDatas.Length; i++)
        {
            if (max < rewardMasterDatas[i].LoginCount)
            {
                max = rewardMasterDatas[i].LoginCount;
            }
        }

        LoginBonusItem[] items = new LoginBonusItem[max];
        for (int i = 0; i < max; i++)
        {
            LoginBonusItem item = new LoginBonusItem();
            item.Name = masterData.Name;
            item.LoginCount = i + 1;
            item.OpenTime = masterData.OpenTime;
            item.CloseTime = masterData.CloseTime;

            // For example, with loginCountUser 3 and max 5, days 1 and 2 are DONE, day 3 is GET,
            // and days 4 and 5 are YET.
            if (item.LoginCount == loginCountUser)
            {
                item.Status = LoginBonusItem.STATUS.GET;
            }
            else if (item.LoginCount < loginCountUser)
            {
                item.Status = LoginBonusItem.STATUS.DONE;
            }
            else
            {
                item.Status = LoginBonusItem.STATUS.YET;
            }

            // Every reward row whose LoginCount equals this day becomes one AssetData. A day
            // without rows gets an empty Assets array.
            List<AssetData> assetDataList = new List<AssetData>();
            for (int j = 0; j < rewardMasterDatas.Length; j++)
            {
                if (item.LoginCount == rewardMasterDatas[j].LoginCount)
                {
                    AssetData assetData = new AssetData((AssetData.CATEGORY)rewardMasterDatas[j].AssetCategoryId, rewardMasterDatas[j].AssetValue, rewardMasterDatas[j].AssetNum);
                    assetDataList.Add(assetData);
                }
            }
            item.Assets = assetDataList.ToArray();

            items[i] = item;
        }

        return items;
    }

    /// <summary>
    /// Builds a single item for the first special login bonus, holding only the rewards for the
    /// user's current login count.
    /// </summary>
    public LoginBonusItem CreateLoginBonusItemForSpecial()
    {
        // With no special bonus, a default LoginBonusItem is returned without any field assigned.
        if (loginBonus.special.Length <= 0)
        {
            return new LoginBonusItem();
        }

        int id = loginBonus.special[0].loginBonusId;
        int loginCountUser = loginBonus.special[0].loginCount;
        LoginBonusMasterData masterData = masterDataManager.Instance.getLoginBonusMasterData(id);
        List<LoginBonusRewardMasterData> loginBonusRewardList = masterDataManager.Instance.getRewardMasterDatasByLoginBonusId(id);
        LoginBonusRewardMasterData[] rewardMasterDatas = loginBonusRewardList.ToArray();

        LoginBonusItem item = new LoginBonusItem();

        // The item is filled only when the master data exists and has at least one reward row.
        // Otherwise the default item is returned.
        if (masterData != null && rewardMasterDatas.Length > 0)
        {
            item.Name = masterData.Name;
            item.LoginCount = loginCountUser;
            item.OpenTime = masterData.OpenTime;
            item.CloseTime = masterData.CloseTime;
            // Status is always GET for this item. Assets holds only rows whose LoginCount equals
            // loginCountUser, and with no such row it is empty.
            item.Status = LoginBonusItem.STATUS.GET;

            List<AssetData> assetDataList = new List<AssetData>();
            for (int j = 0; j < rewardMasterDatas.Length; j++)
            {
                if (loginCountUser == rewardMasterDatas[j].LoginCount)
                {
                    AssetData assetData = new AssetData((AssetData.CATEGORY)rewardMasterDatas[j].AssetCategoryId, rewardMasterDatas[j].AssetValue, rewardMasterDatas[j].AssetNum);
                    assetDataList.Add(assetData);
                }
            }
            item.Assets = assetDataList.ToArray();
        }

        return item;
    }

    /// <summary>
    /// Follows the same steps as CreateLoginBonusItemForSpecial, applied to the first campaign
    /// login bonus entry.
    /// </summary>
    public LoginBonusItem CreateLoginBonusItemForCampaign()
    {
        // With no campaign entry, a default LoginBonusItem is returned.
        if (loginBonus.campaign.Length <= 0)
        {
            return new LoginBonusItem();
        }

        int id = loginBonus.campaign[0].loginBonusId;
        int loginCountUser = loginBonus.campaign[0].loginCount;
        LoginBonusMasterData masterData = masterDataManager.Instance.getLoginBonusMasterData(id);
        List<LoginBonusRewardMasterData> loginBonusRewardList = masterDataManager.Instance.getRewardMasterDatasByLoginBonusId(id);
        LoginBonusRewardMasterData[] rewardMasterDatas = loginBonusRewardList.ToArray();

        LoginBonusItem item = new LoginBonusItem();

        if (masterData != null && rewardMasterDatas.Length > 0)
        {
            item.Name = masterData.Name;
            item.LoginCount = loginCountUser;
            item.OpenTime = masterData.OpenTime;
            item.CloseTime = masterData.CloseTime;
            item.Status = LoginBonusItem.STATUS.GET;

            List<AssetData> assetDataList = new List<AssetData>();
            for (int j = 0; j < rewardMasterDatas.Length; j++)
            {
                if (loginCountUser == rewardMasterDatas[j].LoginCount)
                {
                    AssetData assetData = new AssetData((AssetData.CATEGORY)rewardMasterDatas[j].AssetCategoryId, rewardMasterDatas[j].AssetValue, rewardMasterDatas[j].AssetNum);
                    assetDataList.Add(assetData);
                }
            }
            item.Assets = assetDataList.ToArray();
        }

        return item;
    }
}
