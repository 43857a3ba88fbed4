/*
 * Serves gacha requests locally. It holds a fixed catalogue of gacha sets, charges the player for
 * a play through LocalPlayerMgr, and grants monsters through LocalMonsterMgr. It returns result,
 * list, banner and history objects shaped like send data. Construct must run before PlayGacha or
 * SearchGachaSet can find a set, since the catalogue starts empty. Save and load do nothing and
 * report false, so the catalogue exists only in memory.
 */
using System.Collections.Generic;

using JsonFx.Json;

using UnityEngine;

/// <summary>
/// ガチャ管理.
/// </summary>
public class LocalGachaMgr
{
	/// <summary>
	/// ガチャセット管理.
	/// </summary>
	public List<LocalGachaSet> m_oListGachaSet;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public LocalGachaMgr()
	{
		m_oListGachaSet = new List<LocalGachaSet>();
	}

	/// <summary>
	/// セーブ.
	/// </summary>
	/// <returns>処理に成功したかどうか.</returns>
	public bool SaveData()
	{
		return false;
	}

	/// <summary>
	/// ロード.
	/// </summary>
	/// <returns>処理に成功したかどうか.</returns>
	public bool LoadData()
	{
		return false;
	}

	/// <summary>
	/// 更新.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	public void Update(float deltaTime)
	{
	}

	/// <summary>
	/// 構築.
	/// </summary>
	public void Construct()
	{
		ConstructGacahSet();
	}

	/// <summary>
	/// 構築(ガチャセット).
	/// </summary>
	private void ConstructGacahSet()
	{
		// Clearing first lets Construct run again without duplicating sets.
		m_oListGachaSet.Clear();
		LocalGachaSet work;
		// Set 1 is the normal category, priced 200 per play in friend points. Set 2, below, is the
		// rare category, priced 5 per play in GACHA_PRICE_STAR units. Neither set is free or
		// locked, and both have a remaining count of 0.
		work = new LocalGachaSet(1, "ノーマルガチャ", GachaData.GACHA_CATEGORY.GACHA_CATEGORY_NORMAL, GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND, 200, false, false, 0);
		work.SetDescription("強化素材出現率UP中");
		m_oListGachaSet.Add(work);
		work = new LocalGachaSet(2, "レアガチャ", GachaData.GACHA_CATEGORY.GACHA_CATEGORY_RARE, GachaData.GACHA_PRICE.GACHA_PRICE_STAR, 5, false, false, 0);
		work.SetDescription("ガチャPtがおまけでついてくる!");
		m_oListGachaSet.Add(work);
	}

	/// <summary>
	/// ガチャセット検索.
	/// </summary>
	/// <returns>ガチャセット.</returns>
	/// <param name="id">ID.</param>
	public LocalGachaSet SearchGachaSet(int id)
	{
		// Linear search by ID; an unknown ID yields null.
		foreach (LocalGachaSet val in m_oListGachaSet)
		{
			if (val.m_nId == id)
			{
				return val;
			}
		}
		return null;
	}

	/// <summary>
	/// ガチャプレイ.
	/// </summary>
	/// <returns>送信用ガチャ結果データ配列. </returns>
	/// <param name="gachaId">ガチャID.</param>
	/// <param name="tryNum">プレイ回数.</param>
	public GachaResultData[] PlayGacha(int gachaId, int tryNum)
	{
		LocalGachaSet gachaSet = SearchGachaSet(gachaId);
		LocalPlayerMgr localPlayerMgr = APIAgent.Instance.GetLocalPlayerMgr();
		// The full cost is charged up front as price times tryNum, so ten plays of set 1 cost 2000
		// friend points. Price types other than friend and star charge nothing.
		switch (gachaSet.m_nPriceType)
		{
		case GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND:
			localPlayerMgr.UseFriendPointForUserMaster(gachaSet.m_nPrice * tryNum);
			break;
		case GachaData.GACHA_PRICE.GACHA_PRICE_STAR:
			localPlayerMgr.UseMagicStoneForUserMaster(gachaSet.m_nPrice * tryNum);
			break;
		}
		// Only world-category gachas track a remaining count, which DecrementNum floors at zero.
		if (gachaSet.m_nCategory == GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD)
		{
			gachaSet.DecrementNum(tryNum);
		}
		LocalMonsterMgr localMonsterMgr = APIAgent.Instance.GetLocalMonsterMgr();
		// A positive GachaMonsterForLocal forces every roll to that monster, but only when its
		// master data exists; otherwise each roll draws a random master ID.
		int gachaMonster = APIAgent.Instance.GachaMonsterForLocal;
		monsterMasterData gachaMonsterMaster = null;
		if (gachaMonster > 0)
		{
			gachaMonsterMaster = masterDataManager.Instance.getMonsterMasterData(gachaMonster);
			if (gachaMonsterMaster == null)
			{
				gachaMonster = 0;
			}
		}
		// One result per play; a tryNum of 0 returns an empty array.
		GachaResultData[] aData = new GachaResultData[tryNum];
		for (int i = 0; i < tryNum; i++)
		{
			int monsterId = gachaMonsterMaster != null ? gachaMonsterMaster.MonsterId : localMonsterMgr.GetRandomMonsterMasterId();
			int lv = 1;
			int skillLv = 1;
			int otherMonsterId = 0;
			int otherMonsterUserMonsterId = 0;
			// Each listed ID belongs to a pair, and rolling either member grants both. monsterId
			// is set to the lower ID of the pair and otherMonsterId to the higher, so a roll of
			// 376 gives 20 and 376. IDs not listed grant one monster.
			if (monsterId == 20 || monsterId == 376)
			{
				monsterId = 20;
				otherMonsterId = 376;
			}
			else
			if (monsterId == 22 || monsterId == 378)
			{
				monsterId = 22;
				otherMonsterId = 378;
			}
			else
			if (monsterId == 24 || monsterId == 380)
			{
				monsterId = 24;
				otherMonsterId = 380;
			}
			else
			if (monsterId == 26 || monsterId == 382)
			{
				monsterId = 26;
				otherMonsterId = 382;
			}
			else
			if (monsterId == 28 || monsterId == 384)
			{
				monsterId = 28;
				otherMonsterId = 384;
			}
			else
			if (monsterId == 391 || monsterId == 401)
			{
				monsterId = 391;
				otherMonsterId = 401;
			}
			else
			if (monsterId == 393 || monsterId == 403)
			{
				monsterId = 393;
				otherMonsterId = 403;
			}
			else
			if (monsterId == 395 || monsterId == 405)
			{
				monsterId = 395;
				otherMonsterId = 405;
			}
			else
			if (monsterId == 397 || monsterId == 407)
			{
				monsterId = 397;
				otherMonsterId = 407;
			}
			else
			if (monsterId == 399 || monsterId == 409)
			{
				monsterId = 399;
				otherMonsterId = 409;
			}
			if (otherMonsterId > 0)
			{
				otherMonsterUserMonsterId = localMonsterMgr.GetMonsterForUserMaster(otherMonsterId, lv, skillLv);
			}
			int userMonsterId = localMonsterMgr.GetMonsterForUserMaster(monsterId, lv, skillLv);
			GachaResultData gachaResultData = new GachaResultData();
			// A pair yields two items only if the second grant returned a positive user monster
			// ID; otherwise the result holds just the primary monster.
			if (otherMonsterUserMonsterId > 0)
			{
				// Keeps the lower master ID in slot 0, swapping the user monster IDs along with it
				// so each item stays consistent.
				if (monsterId > otherMonsterId)
				{
					int swap;
					swap = monsterId;
					monsterId = otherMonsterId;
					otherMonsterId = swap;
					swap = userMonsterId;
					userMonsterId = otherMonsterUserMonsterId;
					otherMonsterUserMonsterId = swap;
				}
				gachaResultData.GachaResultItems = new GachaResultItem[2];
				gachaResultData.GachaResultItems[1] = new GachaResultItem();
				gachaResultData.GachaResultItems[1].MonsterMasterId = otherMonsterId;
				gachaResultData.GachaResultItems[1].UserMonsterId = otherMonsterUserMonsterId;
			}
			else
			{
				gachaResultData.GachaResultItems = new GachaResultItem[1];
			}
			gachaResultData.GachaResultItems[0] = new GachaResultItem();
			gachaResultData.GachaResultItems[0].MonsterMasterId = monsterId;
			gachaResultData.GachaResultItems[0].UserMonsterId = userMonsterId;
			aData[i] = gachaResultData;
		}
		return aData;
	}

	/// <summary>
	/// 送信用ガチャリストの作成.
	/// </summary>
	/// <returns>送信用ガチャリスト.</returns>
	public GachaList[] CreateGachaLists()
	{
		// One send list per set, in catalogue order.
		LocalGachaSet[] aGachaSet = m_oListGachaSet.ToArray();
		GachaList[] aResult = new GachaList[aGachaSet.Length];
		for (int i = 0; i < aGachaSet.Length; i++)
		{
			aResult[i] = aGachaSet[i].CreateGachaList();
		}
		return aResult;
	}

	/// <summary>
	/// 送信用ガチャバナーアイテムリストの作成.
	/// </summary>
	/// <returns>送信用ガチャバナーアイテムリスト.</returns>
	public GachaBannerItem[] CreateGachaBannerItems()
	{
		// A single fixed banner with fixed open and close times; only the image path goes through
		// APIAgent.FixPath.
		GachaBannerItem[] aResult = new GachaBannerItem[1];
		aResult[0] = new GachaBannerItem();
		aResult[0].GachaBannerId = 1;
		aResult[0].GachaBannerImgName = "sample_banner.png";
		aResult[0].OpenTime = "2013-12-24 00:00:00";
		aResult[0].CloseTime = "2020-12-24 00:00:00";
		aResult[0].GachaBannerImgPath = APIAgent.Instance.FixPath("/img/gacha/banner/sample_banner.png");
		return aResult;
	}

	/// <summary>
	/// ガチャ履歴送信用アイテム作成(レアガチャ).
	/// </summary>
	/// <returns>ガチャ履歴送信用アイテム.</returns>
	public GachaHistoryListItem[] CreateGachaHistoryListItemForRare()
	{
		LocalMonsterMgr localMonsterMgr = APIAgent.Instance.GetLocalMonsterMgr();
		// Four fixed rare history entries with IDs 2000 to 2003 and theme and category 2. Only the
		// monster is random, so repeated calls differ.
		GachaHistoryListItem[] aResult = new GachaHistoryListItem[4];
		for (int i = 0; i < aResult.Length; i++)
		{
			aResult[i] = new GachaHistoryListItem();
			aResult[i].GachaUserHistoryId = 2000 + i;
			aResult[i].GachaThemeId = 2;
			aResult[i].GachaCategory = 2;
			aResult[i].MonsterMasterId = localMonsterMgr.GetRandomMonsterMasterId();
			aResult[i].GachaTime = " 2014-03-17 13:28:23";
		}
		return aResult;
	}
	
	/// <summary>
	/// ガチャ履歴送信用アイテム作成(ノーマルガチャ).
	/// </summary>
	/// <returns>ガチャ履歴送信用アイテム.</returns>
	public GachaHistoryListItem[] CreateGachaHistoryListItemForNormal()
	{
		LocalMonsterMgr localMonsterMgr = APIAgent.Instance.GetLocalMonsterMgr();
		// Same pattern as the rare history, with eight entries, IDs 1000 to 1007, and theme and
		// category 1.
		GachaHistoryListItem[] aResult = new GachaHistoryListItem[8];
		for (int i = 0; i < aResult.Length; i++)
		{
			aResult[i] = new GachaHistoryListItem();
			aResult[i].GachaUserHistoryId = 1000 + i;
			aResult[i].GachaThemeId = 1;
			aResult[i].GachaCategory = 1;
			aResult[i].MonsterMasterId = localMonsterMgr.GetRandomMonsterMasterId();
			aResult[i].GachaTime = " 2014-03-17 15:28:23";
		}
		return aResult;
	}
}
