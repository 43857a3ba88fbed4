/*
 * Holds an in-memory list of gift entries and a list of album-reward entries, fills both with
 * fixed sample data in Construct, and turns them into the list-item and result arrays that callers
 * read. Receiving a gift or album reward looks the entry up by id, credits its assets through the
 * player or monster manager taken from APIAgent.Instance, and then marks the entry. Only entries
 * whose status is ENABLE pay out. SaveData and LoadData do nothing and report success, so the
 * lists last only as long as this object.
 */
using UnityEngine;
using System.Collections.Generic;


public class LocalPresentMgr
{
	/// <summary>
	/// Gift entries in insertion order; the search methods scan them linearly and return the first
	/// entry whose m_nId matches.
	/// </summary>
	public List<LocalPresentData> m_oListPresent;
	public List<LocalAlbumPresentData> m_oListAlbumPresent;
	

	/// <summary>
	/// Both lists start empty; Construct must run before any list item, count or receive call has
	/// data to work on.
	/// </summary>
	public LocalPresentMgr()
	{
		m_oListPresent = new List<LocalPresentData>();
		m_oListAlbumPresent = new List<LocalAlbumPresentData>();
	}

	public bool SaveData()
	{
		return true;
	}

	public bool LoadData()
	{
		return true;
	}

	public void Update(float deltaTime)
	{
	}

	public void Construct()
	{
		CreateDummyPresents();
		CreateDummyAlbumPresents();
	}

	/// <summary>
	/// The status is set after construction, so it overrides whatever default LocalPresentData
	/// starts with.
	/// </summary>
	public void AddPresent(PresentListItem.RECIEVE_STATUS status, AssetData.CATEGORY assetCategory, int assetValue, int assetNum, string title)
	{
		AssetData   stAsset = new AssetData( assetCategory, assetValue, assetNum );
		LocalPresentData    oPresentData = new LocalPresentData( stAsset, title );
		oPresentData.SetStatus(status);
		m_oListPresent.Add(oPresentData);
	}

	/// <summary>
	/// Sample gifts: one entry already marked RECIEVED and five ENABLE ones, so GetPresentNum
	/// returns 5 right after Construct.
	/// </summary>
	private void CreateDummyPresents()
	{
		AddPresent(PresentListItem.RECIEVE_STATUS.RECIEVED, AssetData.CATEGORY.GAME_MONEY,  0, 3000, "リリース記念プレゼント");
		AddPresent(PresentListItem.RECIEVE_STATUS.ENABLE,   AssetData.CATEGORY.STAR_PIECE,  0,    1, "リリース記念プレゼント");
		AddPresent(PresentListItem.RECIEVE_STATUS.ENABLE,   AssetData.CATEGORY.GAME_MONEY,  0,50000, "事前登録プレゼント");
		AddPresent(PresentListItem.RECIEVE_STATUS.ENABLE,   AssetData.CATEGORY.MONSTER,     5,    1, "事前登録プレゼント");
		AddPresent(PresentListItem.RECIEVE_STATUS.ENABLE,   AssetData.CATEGORY.GAME_MONEY,  0, 2000, "ログインボーナス");
		AddPresent(PresentListItem.RECIEVE_STATUS.ENABLE,   AssetData.CATEGORY.FRIEND_POINT,0,  300, "ログインボーナス");
	}

	/// <summary>
	/// Album rewards keyed by completion count from 10 to 300: the first is RECIEVED, the 30, 50
	/// and 100 entries are ENABLE, and the rest are LOCK. Rows whose second category is NONE carry
	/// a single asset.
	/// </summary>
	private void CreateDummyAlbumPresents()
	{
		AddAlbumPresent( 10, AlbumPresentListItem.STATUS.RECIEVED, AssetData.CATEGORY.GAME_MONEY,  0,  1000, AssetData.CATEGORY.NONE,       0,     0 );
		AddAlbumPresent( 30, AlbumPresentListItem.STATUS.ENABLE,   AssetData.CATEGORY.GAME_MONEY,  0,  3000, AssetData.CATEGORY.NONE,       0,     0 );
		AddAlbumPresent( 50, AlbumPresentListItem.STATUS.ENABLE,   AssetData.CATEGORY.GAME_MONEY,  0,  5000, AssetData.CATEGORY.NONE,       0,     0 );
		AddAlbumPresent(100, AlbumPresentListItem.STATUS.ENABLE,   AssetData.CATEGORY.STAR_PIECE,  0,    10, AssetData.CATEGORY.GAME_MONEY,  0, 10000 );
		AddAlbumPresent(150, AlbumPresentListItem.STATUS.LOCK,     AssetData.CATEGORY.STAR_PIECE,  0,    20, AssetData.CATEGORY.GAME_MONEY,  0, 30000 );
		AddAlbumPresent(250, AlbumPresentListItem.STATUS.LOCK,     AssetData.CATEGORY.STAR_PIECE,  0,    30, AssetData.CATEGORY.GAME_MONEY,  0, 50000 );
		AddAlbumPresent(300, AlbumPresentListItem.STATUS.LOCK,     AssetData.CATEGORY.STAR_PIECE,  0,   100, AssetData.CATEGORY.GAME_MONEY,  0,100000 );
	}

	/// <summary>
	/// The first pass counts the non-NONE categories to size the array exactly, and the second
	/// fills it in order. For example, (STAR_PIECE 10, GAME_MONEY 10000) gives two elements,
	/// (GAME_MONEY 1000, NONE) gives one, and a NONE first category moves the second asset to index
	/// 0.
	/// </summary>
	private void AddAlbumPresent(int numComp, AlbumPresentListItem.STATUS status,
		AssetData.CATEGORY assetCategory1, int assetValue1, int assetNum1,
		AssetData.CATEGORY assetCategory2, int assetValue2, int assetNum2)
	{
		int count = 0;
		if (assetCategory1 != AssetData.CATEGORY.NONE) count++;
		if (assetCategory2 != AssetData.CATEGORY.NONE) count++;

		AssetData[] asset = new AssetData[count];
		count = 0;
		if (assetCategory1 != AssetData.CATEGORY.NONE) asset[count++] = new AssetData(assetCategory1, assetValue1, assetNum1);
		if (assetCategory2 != AssetData.CATEGORY.NONE) asset[count++] = new AssetData(assetCategory2, assetValue2, assetNum2);

		LocalAlbumPresentData   oPresentData = new LocalAlbumPresentData( numComp, asset );
		oPresentData.SetStatus( status );
		m_oListAlbumPresent.Add(oPresentData);
	}

	/// <summary>
	/// Returns null when no gift has the id.
	/// </summary>
	public LocalPresentData SearchPresent(int id)
	{
		foreach (LocalPresentData v in m_oListPresent)
		{
			if (v.m_nId == id) return v;
		}
		return null;
	}

	public LocalAlbumPresentData SearchAlbumPresent(int id)
	{
		foreach (LocalAlbumPresentData v in m_oListAlbumPresent)
		{
			if (v.m_nId == id) return v;
		}
		return null;
	}

	/// <summary>
	/// Builds one item per gift in list order, received ones included. Title takes the asset name
	/// and Message takes the entry's title; SenderType, UserId and IsNew are fixed values.
	/// </summary>
	public PresentListItem[] CreatePresentListItems()
	{
		PresentListItem[] result = new PresentListItem[m_oListPresent.Count];

		int i = 0;
		foreach (LocalPresentData v in m_oListPresent)
		{
			PresentListItem item = new PresentListItem();
			item.RecieveId = v.m_nId;
			item.SenderType = 1;
			item.UserId = 0;
			item.AssetCategory = (int)v.m_oAsset.AssetCategoryId;
			item.AssetValue = v.m_oAsset.AssetValue;
			item.AssetNum = v.m_oAsset.AssetNum;
			item.LimitTime = v.m_oStrTimeLimit;
			item.RecieveStatus = (int)v.m_nStatus;
			item.UpdateTime = v.m_oStrTimeUpdate;
			item.Title = v.m_oAsset.AssetName;
			item.Message = v.m_oStrTitle;
			item.IsNew = false;
			result[i++] = item;
		}
		return result;
	}

	public PresentRecieveResult[] RecievePresentThenCreatePresentRecieveResults(int[] ids)
	{
		// A null ids argument means receive every claimable gift. One pass counts the ENABLE
		// entries to size the array, and a second pass copies their ids.
		if (ids == null)
		{
			int num = 0;
			foreach (LocalPresentData data in m_oListPresent)
			{
				if (data.m_nStatus == PresentListItem.RECIEVE_STATUS.ENABLE) ++num;
			}
			ids = new int[num];
			int i = 0;
			foreach (LocalPresentData data in m_oListPresent)
			{
				if (data.m_nStatus == PresentListItem.RECIEVE_STATUS.ENABLE) ids[i++] = data.m_nId;
			}
		}

		// ni counts only the gifts actually received, so results are packed from index 0 in ids
		// order; when an id's entry is not ENABLE, a slot at the end of the array stays null. Each
		// id must match an existing gift, because the search result is used directly.
		int ni = 0;
		PresentRecieveResult[] result = new PresentRecieveResult[ids.Length];
		for (int i = 0; i < ids.Length; i++)
		{
			LocalPresentData data = this.SearchPresent(ids[i]);
			if (data.m_nStatus == PresentListItem.RECIEVE_STATUS.ENABLE)
			{
				// Assets are credited before the entry is stamped and marked, and the ENABLE check
				// above guards against paying the same gift again on a later call.
				this.ApplyAssetDataForUserMaster(data.m_oAsset);
				data.m_oStrTimeUpdate = CalcTimeString.GetTimeString();
				data.SetRecieved();

				PresentRecieveResult item = new PresentRecieveResult();
				item.RecieveId = data.m_nId;
				item.AssetCategory = (int)data.m_oAsset.AssetCategoryId;
				item.AssetValue = data.m_oAsset.AssetValue;
				item.AssetNum = data.m_oAsset.AssetNum;
				item.Title = data.m_oAsset.AssetName;
				item.Message = @"テストプレゼント";
				result[ni++] = item;
			}
		}
		return result;
	}

	/// <summary>
	/// AssetList is given the stored array itself, not a copy, so changes made through a returned
	/// item reach the stored reward.
	/// </summary>
	public AlbumPresentListItem[] CreateAlbumPresentListItems()
	{
		AlbumPresentListItem[] listres = new AlbumPresentListItem[m_oListAlbumPresent.Count];

		int i = 0;
		foreach (LocalAlbumPresentData v in m_oListAlbumPresent)
		{
			AlbumPresentListItem item = new AlbumPresentListItem();
			item.RewardId = v.m_nId;
			item.Status = (int)v.m_nStatus;
			item.NumComplete = v.m_nNumComplete;
			item.AssetList = v.m_oaAsset;
			listres[i++] = item;
		}
		return listres;
	}

	/// <summary>
	/// rewardId must match an existing album reward. Every asset in it is credited in array order
	/// before the entry is marked, and entries that are LOCK or already received are left
	/// unchanged.
	/// </summary>
	public void RecieveAlbumPresent(int rewardId)
	{
		LocalAlbumPresentData data = this.SearchAlbumPresent(rewardId);
		if (data.m_nStatus == AlbumPresentListItem.STATUS.ENABLE)
		{
			for (int i = 0; i < data.m_oaAsset.Length; i++)
			{
				ApplyAssetDataForUserMaster(data.m_oaAsset[i]);
			}
			data.SetRecieved();
		}
	}

	/// <summary>
	/// MONSTER makes AssetNum calls, each granting one monster of master id AssetValue; the sample
	/// gift with value 5 and count 1 makes one call. STAR_PIECE, FRIEND_POINT and GAME_MONEY add
	/// AssetNum, and the other listed categories grant nothing.
	/// </summary>
	private void ApplyAssetDataForUserMaster(AssetData asset)
	{
		LocalPlayerMgr oPlayerMgr = APIAgent.Instance.GetLocalPlayerMgr();
		LocalMonsterMgr oMonsterMgr = APIAgent.Instance.GetLocalMonsterMgr();

		switch (asset.AssetCategoryId)
		{
			case AssetData.CATEGORY.MONSTER:		for (int i = 0; i < asset.AssetNum; i++) oMonsterMgr.GetMonsterForUserMaster(asset.AssetValue, 1, 1);	break;
			case AssetData.CATEGORY.STAR_PIECE:		oPlayerMgr.AddMagicStoneForUserMaster( asset.AssetNum );		break;
			case AssetData.CATEGORY.FRIEND_POINT:   oPlayerMgr.AddFriendPointForUserMaster( asset.AssetNum );		break;
			case AssetData.CATEGORY.GAME_MONEY:     oPlayerMgr.AddGameMoneyForUserMaster( asset.AssetNum );			break;
			case AssetData.CATEGORY.USER_EXP:		break;
			case AssetData.CATEGORY.ITEM:			break;
			case AssetData.CATEGORY.MAX_MONSTER:	break;
			case AssetData.CATEGORY.MAX_COST:		break;
			case AssetData.CATEGORY.MAX_FRIEND:		break;
			case AssetData.CATEGORY.MAX_STAMINA:	break;
			case AssetData.CATEGORY.GACHA_TICKET:	break;
		}
	}


	/// <summary>
	/// Counts only ENABLE gifts, which is the number a receive-all call would pay out.
	/// </summary>
	public int GetPresentNum()
	{
		int num = 0;
		foreach (LocalPresentData data in this.m_oListPresent)
		{
			if (data.m_nStatus == PresentListItem.RECIEVE_STATUS.ENABLE) ++num;
		}
		return num;
	}

}
