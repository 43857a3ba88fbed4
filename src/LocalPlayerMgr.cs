/*
 * Stands in for server-side player handling: it keeps one local player record plus a few flags and
 * counters, and answers requests with data built in memory. Most resource methods change the local
 * player and then copy it into masterDataManager's userDataInfo through UpdateUserData.
 * SetUserDataForUserMaster replaces that master object with a fresh copy of the player. The Create
 * methods build response objects from fixed values, random numbers and the local user list held by
 * APIAgent. Several of them read done flags, so a count shows once and then drops to zero, and
 * successful shake results feed the two counters reported by CreateShakeMonsterTopInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

//-----------------------------------
//プレイヤー管理クラス(スタブ用)
//-----------------------------------
public class LocalPlayerMgr
{
	/// <summary>
	/// The single player record that every resource method edits; Construct and SetPlayer replace
	/// it wholesale.
	/// </summary>
	private LocalUserData m_oPlayer;					// ローカルプレイヤーデータ

	/// <summary>
	/// Reused across calls: AddExpForUserMaster resets it at the start of each call, so it only
	/// describes the most recent exp gain.
	/// </summary>
	private LocalPlayerExpUpLog m_oExpUpLog;			// 経験値によるレベルアップログ

	/// <summary>
	/// Besides its own getter, this flag decides in CreateMyPageStatus whether the information
	/// paths and news items are filled in or left empty.
	/// </summary>
	private bool m_bLoginBonusDone;						// ログインボーナス受取済みフラグ
	/// <summary>
	/// Once set, CreateMyPageStatus reports 0 for NumInfo instead of 5.
	/// </summary>
	private bool m_bInformationDone;					// プレハブ置き換え済みフラグ
	/// <summary>
	/// Once set, NumProfileComment drops from 8 to 0.
	/// </summary>
	private bool m_bCommentDone;						// プロフィールコメント済みフラグ
	/// <summary>
	/// Controls both NumNewFriend and NumAddCost, which read 2 until it is set.
	/// </summary>
	private bool m_bMyPageStatusDone;					// 前回タイトルからのフレンド数継続フラグ
	/// <summary>
	/// Both shake counters start at fixed values in the constructor and grow by one each per shake
	/// result call; CreateShakeMonsterTopInfo reports them.
	/// </summary>
	private int m_nShakeMonsterNumUser;					// プレイヤーをシェイクモンスターしたユーザ数
	private int m_nShakeMonsterNumTotal;				// 世界でシェイクしたモンスター総数
	/// <summary>
	/// Once set, NumFriendHistoryForEndlessDungeon drops from 3 to 0.
	/// </summary>
	private bool m_bFriendHistoryForEndlessDungeonDone;	// エンドレスダンジョン内容履歴取得済みフラグ

	public LocalPlayerMgr()
	{
		// A placeholder player, so the field already holds a record before Construct or SetPlayer
		// runs.
		m_oPlayer = new LocalUserData("UNDEF", 1);
		m_oExpUpLog = new LocalPlayerExpUpLog();

		// With local notices switched off, these two flags start as done, so the my-page status
		// opens with no login-bonus information and zero new-friend and cost counts.
		m_bLoginBonusDone = APIAgent.Instance.IsLocalNoticeOff;
		m_bInformationDone = false;
		m_bCommentDone = false;
		m_bMyPageStatusDone = APIAgent.Instance.IsLocalNoticeOff;
		m_nShakeMonsterNumUser = 4;
		m_nShakeMonsterNumTotal = 11;
		m_bFriendHistoryForEndlessDungeonDone = false;
	}

	// StreamingAssetsからローカルファイルへ保存
	public bool SaveData()
	{
		// Reports success without reading or writing any file.
		return (true);
	}

	// ローカルファイルの読み込み
	public bool LoadData()
	{
		// Reports success; no file is read and the current state is kept.
		return (true);
	}

	// フレーム更新
	public void Update(float deltaTime)
	{
		// Frame time is forwarded to the player record unchanged; any time-based change happens
		// there.
		m_oPlayer.Update(deltaTime);
	}

	// 毎回セーブデータに情報を書き込む場合は以下のメソッドは使わない.
	#region write whenever

	// 初回起動
	public void Construct()
	{
		// Discards any existing player and starts a new one, taking its id from APIAgent's userId.
		m_oPlayer = new LocalUserData("プレイヤー", 1);
		m_oPlayer.m_nId = APIAgent.Instance.userId;
	}

	// プレイヤー情報設定
	public void SetPlayer(LocalUserData player)
	{
		// Stores the given reference itself, so later edits made through this manager also change
		// the caller's object.
		m_oPlayer = player;
	}

	// プレイヤー情報取得
	public LocalUserData GetPlayer()
	{
		return (m_oPlayer);
	}

	// プレイヤーをマスターに初期設定
	public void SetUserDataForUserMaster()
	{
		// Installs a new master object built from the player; the ForUserMaster methods afterward
		// write into whichever object is there at the time.
		masterDataManager.Instance.userDataInfo = m_oPlayer.CreateUserData();
		return;
	}

	// プレイヤーのコストMaxをマスターに反映
	public void UpdatePartyCostMaxForUserMaster()
	{
		// The friend-count bonus is refreshed first; the cost max is then recomputed from the
		// current level and written into the master record.
		LocalFriendMgr oLocalFriendMgr = APIAgent.Instance.GetLocalFriendMgr();
		CalcUser.UpdateCostMaxBonus(oLocalFriendMgr.GetFriendNum());
		m_oPlayer.m_nCostMax = CalcUser.CalcCostMax(m_oPlayer.m_nLevel);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
		return;
	}

	// プレイヤーのスタミナを増加させる(マスター)
	public void AddStaminaMoneyForUserMaster(int addVal)
	{
		// The pattern shared by the resource methods below: change the local player first, then
		// copy it into the master record so that both agree.
		m_oPlayer.AddStamina(addVal);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
		return;
	}

	// プレイヤーのスタミナを減少させる(マスター)
	public void UseStaminaForUserMaster(int useVal)
	{
		m_oPlayer.UseStamina(useVal);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
		return;
	}

	// プレイヤーのスタミナを全快させる(マスター)
	public void RecoverStaminaFull()
	{
		m_oPlayer.RecoverStaminaFull();
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
		return;
	}

	// プレイヤーのBPを設定させる(マスター)
	public void SetBpForUserMaster(int setVal)
	{
		// The BP methods do not write the master record through UpdateUserData; after changing BP
		// they call UpdateColosseumBp instead.
		m_oPlayer.SetBp(setVal);
		m_oPlayer.UpdateColosseumBp();
		return;
	}

	// プレイヤーのBPを増加させる(マスター)
	public void AddBpMoneyForUserMaster(int addVal)
	{
		m_oPlayer.AddBp(addVal);
		m_oPlayer.UpdateColosseumBp();
		return;
	}

	// プレイヤーのBPを減少させる(マスター)
	public void UseBpForUserMaster(int useVal)
	{
		m_oPlayer.UseBp(useVal);
		m_oPlayer.UpdateColosseumBp();
		return;
	}

	// プレイヤーのBPを全快させる(マスター)
	public void RecoverBpFull()
	{
		m_oPlayer.RecoverBpFull();
		m_oPlayer.UpdateColosseumBp();
		return;
	}

	// プレイヤーの昇格までの期限を取得し直す(マスター)
	public void SetupPromotionDeadline()
	{
		// Only the colosseum deadline is refreshed; the master record is not written here.
		m_oPlayer.UpdateColosseumPromotionDeadline(true);
		return;
	}

	// プレイヤーの所持金を増加させる(マスター)
	public void AddGameMoneyForUserMaster(int addVal)
	{
		m_oPlayer.AddGameMoney(addVal);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
		return;
	}

	// プレイヤーの所持金を減少させる(マスター)
	public void UseGameMoneyForUserMaster(int useVal)
	{
		m_oPlayer.UseGameMoney(useVal);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
		return;
	}

	// プレイヤーのフレンドポイントを増加させる(マスター)
	public void AddFriendPointForUserMaster(int addVal)
	{
		m_oPlayer.AddFriendPoint(addVal);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
		return;
	}

	// プレイヤーのフレンドポイントを減少させる(マスター)
	public void UseFriendPointForUserMaster(int useVal)
	{
		m_oPlayer.UseFriendPoint(useVal);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
		return;
	}

	// プレイヤーのルビーを増加させる(マスター)
	public void AddMagicStoneForUserMaster(int addVal)
	{
		m_oPlayer.AddMagicStone(addVal);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
		return;
	}

	// プレイヤーのルビーを減少させる(マスター)
	public void UseMagicStoneForUserMaster(int useVal)
	{
		m_oPlayer.UseMagicStone(useVal);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
		return;
	}

	// プレイヤーの経験値を増加させる(マスター)
	// 経験値の増加によりレベルアップしたらtrueを返す.
	public bool AddExpForUserMaster(int addExp)
	{
		// The same master object is updated on each loop pass and is handed to the log at the
		// start, at each level-up and at the end.
		userData pMasterData = masterDataManager.Instance.userDataInfo;

		// Clears the entries of the previous call, so IsLevelUp reflects only this gain.
		m_oExpUpLog.Reset();		// ログリセット

		m_oExpUpLog.SetStart(pMasterData);	// レベルアップ経験値ログ, 開始値

		// The return of AddExpForLevelUp is fed back in as the new amount. A positive value is
		// treated as a level reached with exp left over, and zero or less ends the loop. With
		// addExp of zero or below, the loop never runs and the log gets only its start and end
		// entries.
		while (addExp > 0)
		{
			addExp = m_oPlayer.AddExpForLevelUp(addExp);
			// Syncs the master record after each step, so the log entry that follows reads the
			// updated record.
			m_oPlayer.UpdateUserData(pMasterData);

			if (addExp > 0)
			{// レベルアップ
				m_oExpUpLog.SetAtLevelUp(pMasterData);	// レベルアップ経験値ログ, 1レベル毎で設定
			}
		}

		m_oExpUpLog.SetEnd(pMasterData);	// レベルアップ経験値ログ, 終了値

		m_oExpUpLog.DumpLog();

		return (m_oExpUpLog.IsLevelUp());
	}

	// プレイヤーの名前設定(マスター)
	public void SetNameForUserMaster(string newName)
	{
		// Assigned directly, then synced to the master record like the resource values.
		m_oPlayer.m_oStrName = newName;
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
	}

	// プレイヤーのメッセージ設定(マスター)
	public void SetMessageForUserMaster(string newMessage)
	{
		m_oPlayer.m_oStrMessage = newMessage;
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
	}

	// モンスター上限拡張(マスター)
	public void ExpandMonsterMaxForUserMaster()
	{
		// The 5-slot expansion and its one-stone charge go together. The stone is taken only when
		// AddMonsterMaxAdditional reports success, and the charge goes through
		// UseMagicStoneForUserMaster so the master record is synced too.
		if (m_oPlayer.AddMonsterMaxAdditional(5))
		{
			UseMagicStoneForUserMaster(1);
		}
	}

	// プレイヤーのお気に入りモンスター設定(デフォルトの先頭とする)
	public void SetDefaltFavoriteMonsterForUserMaster()
	{
		LocalMonsterMgr oLocalMonsterMgr = APIAgent.Instance.GetLocalMonsterMgr();
		// Takes the monster at index 0, so the local monster list must hold at least one monster.
		LocalMonsterData pFirstMonster = oLocalMonsterMgr.GetMonsterAt (0);

		m_oPlayer.SetFavoriteMonster(pFirstMonster.m_nId);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
	}

	// プレイヤーのお気に入りモンスター設定
	public void SetFavoriteMonsterForUserMaster(int monsterId)
	{
		m_oPlayer.SetFavoriteMonster(monsterId);
		m_oPlayer.UpdateUserData(masterDataManager.Instance.userDataInfo);
	}

	// プレイヤーの事前登録報酬受取設定(マスター)
	public PreRegisterPresentData RecievePreRegisterPresentForUserMaster()
	{
		//-----------------------------
		// WebAPIのRemote版の代替処理
		// プレイヤーの所持ルビーを付与
		this.AddMagicStoneForUserMaster(5);
		//-----------------------------

		// PreRegisterPresentData生成
		AssetData[] asset = new AssetData[] { new AssetData(AssetData.CATEGORY.STAR_PIECE, 1, 5) };
		// The 5 stones were already granted and synced above; this return only describes the
		// present to the caller.
		return new PreRegisterPresentData() { EventName = "事前登録報", Assets = asset };
	}
	#endregion

	// マイページ状態取得
	public MyPageStatus CreateMyPageStatus()
	{
		// メソッド内で使用するマネージャクラスを取得
		LocalFriendMgr oLocalFriendMgr = APIAgent.Instance.GetLocalFriendMgr();
		// Friend and present counts come live from these managers; the other counts are fixed, or
		// switch to 0 once their done flag is set.
		LocalPresentMgr oLocalPresentMgr = APIAgent.Instance.GetLocalPresentMgr();

		MyPageStatus status = new MyPageStatus();

		// For example, 8 is shown until SetCommentDone runs, and 0 on every call after it.
		status.NumProfileComment = (m_bCommentDone) ? 0 : 8;

		status.NumPrize = oLocalPresentMgr.GetPresentNum();
		status.NumInfo = (m_bInformationDone) ? 0 : 5;
		status.NumFriendApplication = oLocalFriendMgr.GetFriendRequestedNum();
		// NumShakePrize, NumAlbumPrize and NumPanelMission are constants that no flag changes.
		status.NumShakePrize = 0;
		status.NumAlbumPrize = 3;
		status.MarqueeMessage = "【ひみつ】惑星ネメシス・・・スピカが住んでいた平和で豊かな惑星。この星では、不思議な力を持つ首かざりを代々プリンセスが受け継ぐ習わしがある";
		status.NumNewFriend = (m_bMyPageStatusDone) ? 0 : 2;
		status.NumAddCost = (m_bMyPageStatusDone) ? 0 : 2;
		status.NumPanelMission = 3;
		status.NumFriendHistoryForEndlessDungeon = (m_bFriendHistoryForEndlessDungeonDone) ? 0 : 3;

		// 情報の部分
		if (m_bLoginBonusDone)
		{
			// ダミー
			status.InfoDetailPath = string.Empty;
			// Empty values rather than null are used here; InfoViewInfos is not assigned on this
			// branch.
			status.InfoViewPathes = new string[0];
		}
		else
		{
			// 情報の指定パス
			status.InfoDetailPath = APIAgent.Instance.FixPath("/information/InformationView?informationIds=1");
			// Three view paths, each passed through FixPath like the detail path.
			status.InfoViewPathes = new string[3];
			status.InfoViewPathes[0] = APIAgent.Instance.FixPath("information/InformationView?infoId=11&view_only=1");
			status.InfoViewPathes[1] = APIAgent.Instance.FixPath("information/InformationView?infoId=15&view_only=1");
			status.InfoViewPathes[2] = APIAgent.Instance.FixPath("information/InformationView?infoId=13&view_only=1");

			// マイページ情報
			MyPageNewsInfo[] vInfos = new MyPageNewsInfo[3];

			for (int i = 0; i < vInfos.Length; ++i)
			{
				vInfos[i] = new MyPageNewsInfo(MyPageNewsInfo.CATEGORY_TYPE.NORMAL, string.Empty, string.Empty, string.Empty);
				vInfos[i].InfoViewPath = APIAgent.Instance.FixPath("information/InformationView?infoId=11&view_only=1");
				// Only the last of the three news items links as GACHA: for i = 0 and 1 the test i
				// < 2 holds and gives NORMAL, and for i = 2 it fails.
				vInfos[i].LinkCategoryType = (i < vInfos.Length - 1) ? MyPageNewsInfo.CATEGORY_TYPE.NORMAL : MyPageNewsInfo.CATEGORY_TYPE.GACHA;
				vInfos[i].Title = "hogehoge";
				vInfos[i].Date = "5月15日(木) 17:00";
			}

			// マイページ情報を登録
			status.InfoViewInfos = vInfos;
		}

		return (status);
	}

	// ログインボーナス設定(ノーマル)
	public response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[] CreateRresponse_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEMForNormal()
	{
		// A one-element array with bonus id 1 and count 3; the special and campaign variants
		// differ only in these two numbers.
		response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[] info = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[1];
		info[0] = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM();
		info[0].loginBonusId = 1;		// ボーナス種別
		info[0].loginCount = 3;
		return (info);
	}

	// ログインボーナス設定(スペシャル)
	public response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[] CreateRresponse_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEMForSpecial()
	{
		response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[] info = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[1];
		info[0] = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM();
		info[0].loginBonusId = 2;		// ボーナス種別
		info[0].loginCount = 2;
		return (info);
	}

	// ログインボーナス設定(キャンペーン)
	public response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[] CreateRresponse_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEMForCampaign()
	{
		// Shares bonus id 1 with the normal variant, but with count 4.
		response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[] info = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM[1];
		info[0] = new response_GET_MY_PAGE_STATUS_LOGIN_BONUS_ITEM();
		info[0].loginBonusId = 1;		// ボーナス種別
		info[0].loginCount = 4;
		return (info);
	}

	// お知らせ情報生成
	public informationListItem[] CreateInformationListItems()
	{
		// Read only to carry over each item's IsNew flag, and when it is empty every item is new.
		// When it is non-empty, indices 0 to 4 are read, so it must then hold at least five items.
		informationListItem[] oldInformationList = masterDataManager.Instance.userEtcData.informationListItems;

		// サーバ側がお知らせ情報がない場合は、ローカルが持つお知らせ情報を使用する。
		informationListItem[] infoMy = new informationListItem[5];

		informationListItem pListItem;

		// Items go in descending InformationId order, 5 down to 1, and each gets a FixPath view
		// path that names its own id.
		pListItem = new informationListItem();
		pListItem.InformationId = 5;
		pListItem.Title = "ログボ情報";
		pListItem.CategoryType = 4;
		pListItem.OpenTime = "2013-11-16 16:16:16";
		// Item k of the new list takes IsNew from item k of the old one, which keeps the read
		// state across rebuilds.
		pListItem.IsNew = (oldInformationList.Length > 0) ? oldInformationList[0].IsNew : true;
		pListItem.InfoViewPath = APIAgent.Instance.FixPath("information/InformationView?infoId=5&view_only=1");
		pListItem.LinkCategoryType = 0;
		infoMy[0] = pListItem;

		pListItem = new informationListItem();
		pListItem.InformationId = 4;
		pListItem.Title = "ガチャ情報";
		pListItem.CategoryType = 3;
		pListItem.OpenTime = "2013-11-15 15:15:15";
		pListItem.IsNew = (oldInformationList.Length > 0) ? oldInformationList[1].IsNew : true;
		pListItem.InfoViewPath = APIAgent.Instance.FixPath("information/InformationView?infoId=4&view_only=1");
		pListItem.LinkCategoryType = 3;
		infoMy[1] = pListItem;

		pListItem = new informationListItem();
		pListItem.InformationId = 3;
		pListItem.Title = "イベント情報";
		pListItem.CategoryType = 2;
		pListItem.OpenTime = "2013-11-14 14:14:14";
		pListItem.IsNew = (oldInformationList.Length > 0) ? oldInformationList[2].IsNew : true;
		pListItem.InfoViewPath = APIAgent.Instance.FixPath("information/InformationView?infoId=3&view_only=1");
		pListItem.LinkCategoryType = 0;
		infoMy[2] = pListItem;

		pListItem = new informationListItem();
		pListItem.InformationId = 2;
		pListItem.Title = "テスト2";
		pListItem.CategoryType = 1;
		pListItem.OpenTime = "2013-11-13 13:13:13";
		pListItem.IsNew = (oldInformationList.Length > 0) ? oldInformationList[3].IsNew : true;
		pListItem.InfoViewPath = APIAgent.Instance.FixPath("information/InformationView?infoId=2&view_only=1");
		pListItem.LinkCategoryType = 2;
		infoMy[3] = pListItem;

		pListItem = new informationListItem();
		pListItem.InformationId = 1;
		pListItem.Title = "テスト1";
		pListItem.CategoryType = 1;
		pListItem.OpenTime = "2013-11-12 12:12:12";
		pListItem.IsNew = (oldInformationList.Length > 0) ? oldInformationList[4].IsNew : true;
		pListItem.InfoViewPath = APIAgent.Instance.FixPath("information/InformationView?infoId=1&view_only=1");
		pListItem.LinkCategoryType = 1;
		infoMy[4] = pListItem;

		return (infoMy);
	}

	// 継続ログインボーナス情報生成
	public response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS CreateResponse_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS()
	{
		// The argument 2 matches the two item slots filled below, the day 5 and day 10 entries.
		response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS contiLoginBonus = new response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS(2);
		response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM pItem;

		pItem = new response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM();
		pItem.day = 5;
		pItem.assetCategoryId = 2;
		pItem.assetValue = 0;
		pItem.assetNum = 3;
		contiLoginBonus.items[0] = pItem;

		pItem = new response_GET_MY_PAGE_STATUS_CONTINUATION_LOGIN_BONUS_ITEM();
		pItem.day = 10;
		pItem.assetCategoryId = 1;
		pItem.assetValue = 6;
		pItem.assetNum = 2;
		contiLoginBonus.items[1] = pItem;

		return (contiLoginBonus);
	}


	// 情報
	public StarPieceInfo CreateStarPieceInfo()
	{
		int numTime = m_oPlayer.m_nMagicStone;
		// Splits the player's stone count 70/30 with integer division, rounding the paid part
		// down. For example, 15 stones gives 105 / 10 = 10 paid and 5 free, and the two parts
		// always sum to the total.
		int numPaym = numTime * 7 / 10;
		int numFree = numTime - numPaym;

		return (new StarPieceInfo() { PaymentNum = numPaym, FreeNum=numFree});
	}

	// ログインボーナス受取済みフラグ確認
	public bool CheckLoginBonusDone()
	{
		// The Check and Set pairs below only ever move a flag from false to true; nothing here
		// clears a flag again.
		return (m_bLoginBonusDone);
	}

	// ログインボーナス受取済みフラグ設定
	public void SetLoginBonusDone()
	{
		m_bLoginBonusDone = true;
	}

	// プレハブ取り換え済みフラグ確認
	public bool CheckInformationDone()
	{
		return (m_bInformationDone);
	}

	// プレハブ取り換え済みフラグ設定
	public void SetInformationDone()
	{
		m_bInformationDone = true;
	}

	// プロフィールコメント済みフラグ確認
	public bool CheckCommentDone()
	{
		return (m_bCommentDone);
	}

	// プロフィールコメント済みフラグ設定
	public void SetCommentDone()
	{
		m_bCommentDone = true;
	}

	// 前回タイトルからのフレンド数継続フラグ確認
	public bool CheckMyPageStatusDone()
	{
		return (m_bMyPageStatusDone);
	}

	// 前回タイトルからのフレンド数継続フラグ設定
	public void SetMyPageStatusDone()
	{
		m_bMyPageStatusDone = true;
	}

	// エンドレスダンジョン内容履歴取得済みフラグ確認
	public bool CheckFriendHistoryForEndlessDungeonDone()
	{
		return (m_bFriendHistoryForEndlessDungeonDone);
	}

	// エンドレスダンジョン内容履歴取得済みフラグ設定
	public void SetFriendHistoryForEndlessDungeonDone()
	{
		m_bFriendHistoryForEndlessDungeonDone = true;
	}

	//---- ヘルプ ----
	public HelpCategory[] CreateHelpCategorys()
	{
		// Six categories, where category i holds 3 + i items, so sizes run from 3 to 8 for 33
		// items in all.
		HelpCategory[] categorys = new HelpCategory[6];
		// Shared across categories, so ids are consecutive and unique: category 1 gets ids 1 to 3,
		// category 2 gets 4 to 7, and the last item is 33.
		int helpId = 1;

		for (int i = 0; i < categorys.Length; ++i)
		{
			HelpListItem[] items = new HelpListItem[3 + i];
			for (int j = 0; j < items.Length; ++j)
			{
				items[j] = new HelpListItem();
				items[j].HelpId = helpId;
				items[j].Title = "ヘルプ:" + helpId;
				items[j].AfterPath = "/help/HelpView?helpId=" + helpId;
				++helpId;
			}
			categorys[i] = new HelpCategory();
			categorys[i].CategoryId = (i + 1);
			categorys[i].Title = "カテゴリ:" + (i + 1);
			categorys[i].Items = items;
		}

		return (categorys);
	}

	//---- シェイクモンスター ----
	public ShakeMonsterUserListItem[] CreateShakeMonsterUserListItems(int num)
	{
		// num sets both the array size and the remaining count; slots are filled from the last
		// index toward the first.
		ShakeMonsterUserListItem[] dataArray = new ShakeMonsterUserListItem[num];

		// ローカルプレイヤー一覧から数分取得する
		List<LocalUserData> vLocalUserList = APIAgent.Instance.GetLocalUserList();

		foreach (LocalUserData oUserData in vLocalUserList)
		{
			if (num <= 0)
				break;

			// The local player is skipped, so it never appears among its own shake partners.
			if (oUserData.IsPlayer() == true)
				continue;

			// The parity of the current num picks the remaining time. An even num gives 0 (ready
			// at once), and an odd one gives a random value from 0 up to 64799. With num = 4, the
			// first non-player user goes to index 3 with 0.
			ShakeMonsterUserListItem pUserListItem = new ShakeMonsterUserListItem();

			pUserListItem.UserId = oUserData.m_nId;
			pUserListItem.LeaderMonsterId = oUserData.GetLeaderMonsterMasterId();
			pUserListItem.UserName = oUserData.m_oStrName;

			// 経過時間から、自動算出される送信可能時間のダミー
			if (num % 2 == 0)
				 pUserListItem.RemainingApplication = 0;
			else pUserListItem.RemainingApplication = UnityEngine.Random.Range(0, 64800);

			// 常に1日後を上限とする
			pUserListItem.MaxRemainingApplication = 86400;

			// クライアント側で送信可能時間から「（xx時間）」「（xx分）」「送信可能」を設定
			pUserListItem.FixRestTime();

			// The pre-decrement turns the remaining count into the slot index, and the loop stops
			// once num entries are placed.
			dataArray[(--num)] = pUserListItem;
		}
		return (dataArray);
	}

	// シェイク・モンスター履歴
	public ShakeMonsterHistoryDetail[] CreateShakeMonsterResultDetails(int targetUserId, bool isResult)
	{
		LocalMonsterMgr oLocalMonsterMgr = APIAgent.Instance.GetLocalMonsterMgr();

		// モンスターの取得
		int monsterId = oLocalMonsterMgr.GetRandomMonsterMasterId();

		// ローカル用ガチャモンスターが設定されていればそのIDを使う
		if (APIAgent.Instance.GachaMonsterForLocal > 0)
			monsterId = APIAgent.Instance.GachaMonsterForLocal;

		// The chosen id, either random or the positive GachaMonsterForLocal override, is passed to
		// GetMonsterForUserMaster before the detail that names it is built.
		oLocalMonsterMgr.GetMonsterForUserMaster(monsterId, 1, 1);

		ShakeMonsterHistoryDetail[] dataArray = new ShakeMonsterHistoryDetail[1];

		// 下のメソッドはあまりに他の箇所でも使われるようになったので
		// ので独立させるように分割
		dataArray[0] = CreateShakeMonsterResultDetail(targetUserId, monsterId, isResult);

		return (dataArray);
	}

	// シェイク・ユーザ履歴
	public ShakeMonsterUserHistoryListItem[] CreateShakeMonsterUserHistoryListItems(int num)
	{
		// Same fill order as the shake user list; here a num divisible by 3, such as 3 or 6, gives
		// a remaining time of 0.
		ShakeMonsterUserHistoryListItem[] dataArray = new ShakeMonsterUserHistoryListItem[num];

		// ローカルプレイヤー一覧から数分取得する
		List<LocalUserData> vLocalUserList = APIAgent.Instance.GetLocalUserList();

		foreach (LocalUserData oUserData in vLocalUserList)
		{
			if (num <= 0)
				break;

			if (oUserData.IsPlayer() == true)
				continue;

			ShakeMonsterUserHistoryListItem pUserHistoryListItem = new ShakeMonsterUserHistoryListItem();

			pUserHistoryListItem.UserId = oUserData.m_nId;
			pUserHistoryListItem.LeaderMonsterId = oUserData.GetLeaderMonsterMasterId();
			pUserHistoryListItem.UserName = oUserData.m_oStrName;
			pUserHistoryListItem.UserLv = oUserData.m_nLevel;

			// 経過時間から、自動算出される送信可能時間のダミー
			if (num % 3 == 0)
				pUserHistoryListItem.RemainingApplication = 0;
			else pUserHistoryListItem.RemainingApplication = UnityEngine.Random.Range(0, 64800);

			// 常に1日後を上限とする
			pUserHistoryListItem.MaxRemainingApplication = 86400;

			// クライアント側で送信可能時間から「（xx時間）」「（xx分）」「送信可能」を設定
			pUserHistoryListItem.FixRestTime();

			dataArray[(--num)] = pUserHistoryListItem;
		}
		return (dataArray);
	}

	// シェイク・モンスター履歴
	public ShakeMonsterHistoryListItem[] CreateShakeMonsterHistoryListItems(int num)
	{
		ShakeMonsterHistoryListItem[] dataArray = new ShakeMonsterHistoryListItem[num];

		// ローカルプレイヤー一覧から数分取得する
		List<LocalUserData> vLocalUserList = APIAgent.Instance.GetLocalUserList();

		foreach (LocalUserData oUserData in vLocalUserList)
		{
			if (num <= 0)
				break;

			if (oUserData.IsPlayer() == true)
				continue;

			ShakeMonsterHistoryListItem pHistoryListItem = new ShakeMonsterHistoryListItem();

			// HistoryId is the user's id, which lets CreateShakeMonsterHistoryDetail later pass it
			// on as the partner user id.
			pHistoryListItem.HistoryId = oUserData.m_nId;
			// For non-negative ids this maps onto 1 to 32; for example, id 45 gives 1 + 13 = 14.
			// It is the same formula that CreateShakeMonsterHistoryDetail uses, so the list and
			// the detail agree.
			pHistoryListItem.MonsterId = 1 + oUserData.m_nId % 32;
			pHistoryListItem.ShakeDate = "2013-11-15 12:00:00";

			dataArray[(--num)] = pHistoryListItem;
		}
		return (dataArray);
	}

	// シェイク・モンスター履歴の見本データ生成
	public ShakeMonsterHistoryDetail CreateShakeMonsterHistoryDetail(int historyId)
	{
		// シェイク先のモンスターとユーザは、 historyIdを元に決定する。
		int monsterId = 1 + historyId % 32;

		// historyId is passed as the target user id, which works because the list uses user ids as
		// history ids; isResult false means no reward and no counter change.
		return (CreateShakeMonsterResultDetail(historyId, monsterId, false));
	}

	// シェイク・リザルト用情報取得
	public ShakeMonsterHistoryDetail CreateShakeMonsterResultDetail(int targetUserId,int monsterId, bool isResult)
	{
		LocalUserData playerUser = APIAgent.Instance.GetLocalPlayer();
		// targetUserId is looked up in the local user list, and the partner's id, name and leader
		// monster are copied from that record.
		LocalUserData partnerUser = APIAgent.Instance.GetLocalUser(targetUserId);

		// currentUser
		ShakeMonsterHistoryDetail detail = new ShakeMonsterHistoryDetail();
		detail.PlayerUserId = playerUser.m_nId;
		detail.PlayerName = playerUser.m_oStrName;
		detail.PlayerLeaderMonsterId = playerUser.GetLeaderMonsterMasterId();

		// TargetUser
		detail.PartnerUserId = partnerUser.m_nId;
		detail.PartnerName = partnerUser.m_oStrName;
		detail.PartnerLeaderMonsterId = partnerUser.GetLeaderMonsterMasterId();

		detail.ShakeDate = "2013-11-19 17:00:00";

		detail.TotalShakeCount = 1;
		detail.ShakeMonsterId = monsterId;
		detail.ShakeMonsterLv = 1;
		
		// 送信可能時間はランダムに設定する
		detail.RemainingApplication = UnityEngine.Random.Range(0, 64800);
		// The random remaining time, at most 64799, always stays below this one-day ceiling.
		detail.MaxRemainingApplication = 86400;

		// クライアント側で送信可能時間から「（xx時間）」「（xx分）」「送信可能」を設定
		detail.FixRestTime();

		// クリア状態
		if (isResult)
		{
			// ダミークエストID
			detail.ClearQuestId = 1;

			// ローカルPresentにデータ追加
			LocalPresentMgr pLocalPresentMgr = APIAgent.Instance.GetLocalPresentMgr();

			// 残高分を加算する.
			pLocalPresentMgr.AddPresent(PresentListItem.RECIEVE_STATUS.ENABLE,AssetData.CATEGORY.STAR_PIECE,0,5,"シェイク報酬");

			// シェイクしたモンスターの総数と
			// プレイヤーからシェイクしたユーザ数を加算する
			m_nShakeMonsterNumTotal++;
			// Both counters move together, one step per result call. For example, from the
			// starting 11 and 4, one result makes the top info report 12 and 5.
			m_nShakeMonsterNumUser++;
		}
		else
		{
			// ダミークエストID
			detail.ClearQuestId = 0;
		}

		return (detail);
	}

	// シェイク・取得個数
	public ShakeMonsterTopInfo CreateShakeMonsterTopInfo()
	{
		// モンスターをシェイクしたユーザ数
		// ユーザがモンスターをシェイクした回数
		return new ShakeMonsterTopInfo()
		{
			ShakeCount = m_nShakeMonsterNumTotal,
			ShakePartnerCount = m_nShakeMonsterNumUser,
		};
	}

	// シェイク図鑑
	public ShakeMonsterAlbumData CreateShakeMonsterAlbumData()
	{
		// Starts from the base array and marks only monsters whose album status is GET; other
		// statuses leave their entries as built.
		ShakeMonsterAlbumData data = new ShakeMonsterAlbumData();
		
		// 初期モンスター数に合わせた配列を確保
		data.ConstructBaseMonsterss();

		// 取得済みモンスターを図鑑データに反映する
		foreach (monsterAlbumData monster in masterDataManager.Instance.userMonster.monsterAlbumDataList)
		{
			if (monster.Status == monsterAlbumData.STATUS.GET)
			{
				data.UpdateMonster(monster.MonsterId);
			}
		}

		return (data);
	}


	// シェイク・モンスター報酬
	public ShakeMonsterRewardListItem[] CreateShakeMonsterRewardListItems()
	{
		LocalMonsterMgr oLocalMonsterMgr = APIAgent.Instance.GetLocalMonsterMgr();

		// A fixed ladder of ten rewards: steps 1 and 2 are CLEAR with a random monster each, 3 to
		// 6 are OPEN, and 7 to 10 are LOCK, all of the last eight with monster 0.
		ShakeMonsterRewardListItem[] dataArray = new ShakeMonsterRewardListItem[]
		{
			new ShakeMonsterRewardListItem(1, ShakeMonsterRewardListItem.STATUS.CLEAR,oLocalMonsterMgr.GetRandomMonsterMasterId()),
			new ShakeMonsterRewardListItem(2, ShakeMonsterRewardListItem.STATUS.CLEAR,oLocalMonsterMgr.GetRandomMonsterMasterId()),
			
			new ShakeMonsterRewardListItem(3, ShakeMonsterRewardListItem.STATUS.OPEN, 0),
			new ShakeMonsterRewardListItem(4, ShakeMonsterRewardListItem.STATUS.OPEN, 0),
			new ShakeMonsterRewardListItem(5, ShakeMonsterRewardListItem.STATUS.OPEN, 0),
			new ShakeMonsterRewardListItem(6, ShakeMonsterRewardListItem.STATUS.OPEN, 0),

			new ShakeMonsterRewardListItem(7, ShakeMonsterRewardListItem.STATUS.LOCK, 0),
			new ShakeMonsterRewardListItem(8, ShakeMonsterRewardListItem.STATUS.LOCK, 0),
			new ShakeMonsterRewardListItem(9, ShakeMonsterRewardListItem.STATUS.LOCK, 0),
			new ShakeMonsterRewardListItem(10, ShakeMonsterRewardListItem.STATUS.LOCK, 0),
		};
		return (dataArray);
	}

	// 世界交友履歴取得
	public WorldFellowHistory CreateWorldFellowHistory()
	{
		// With local notices off, an empty history is returned before the user list is touched.
		if (APIAgent.Instance.IsLocalNoticeOff)
		{
			// 空の履歴を返す.
			return (new WorldFellowHistory());
		}

		List<LocalUserData> vLocalUserList = APIAgent.Instance.GetLocalUserList();

		// Entries are picked by fixed position, at indices 11 and 13, so the local user list must
		// hold at least 14 users.
		LocalUserData[] vArray = vLocalUserList.ToArray();

		WorldFellowHistoryListItem[] items = new WorldFellowHistoryListItem[]
		{
			new WorldFellowHistoryListItem(),
			new WorldFellowHistoryListItem(),
		};

		// ユーザ指定
		items[0].UserId = vArray[11].m_nId;
		items[0].Name = vArray[11].m_oStrName;
		items[0].Level = vArray[11].m_nLevel;
		items[0].FellowTime = "37分前";
		items[0].LeaderMonsterId = vArray[11].GetLeaderMonsterMasterId();

		items[1].UserId = vArray[13].m_nId;
		items[1].Name = vArray[13].m_oStrName;
		items[1].Level = vArray[13].m_nLevel;
		items[1].FellowTime = "6時間前";
		items[1].LeaderMonsterId = vArray[13].GetLeaderMonsterMasterId();

		// FellowCount is fixed at 2 to match the two items built above, and FriendPoint is a fixed
		// 10.
		WorldFellowHistory worldFellowHistory = new WorldFellowHistory()
		{
			FellowCount = 2, FriendPoint = 10, Fellows = items
		};

		return (worldFellowHistory);
	}
}
