/*
 * Builds gacha menu lists from masterDataManager's gacha data and works out how many draws the
 * player can afford. World-category entries are kept out of the normal list. When any world entry
 * is open, a single synthetic world entry is added instead. Draw counts divide the player's friend
 * points or stones by the price, and GetGachaAvailableCount also caps them by free monster slots.
 */
using System.Collections.Generic;

using UnityEngine;

class GachaManager: Singleton<GachaManager>
{
	/// <summary>
    /// ガチャメニュー表示用のガチャデータを取得
	/// </summary>
    public static List<GachaList> GetGachaCategoryData()
    {
        List<GachaList> list = new List<GachaList>();

        //通常のガチャデータを描画リストに追加
        GachaData gdata = masterDataManager.Instance.gachaData;
        // The master list keeps its order, and the synthetic world entry, when added, always comes
        // last.
        foreach (GachaList glist in gdata.gachaLists)
        {
            //Xmlにワールドガチャのデータがあっても描画リストに入れない
            if (glist.GachaCategory == (int)GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD)
            {
                continue;
            }
            list.Add(glist);
        }

        //ワールドガチャデータが存在するかどうか（＝ワールドガチャボタンを表示するかどうか）
        //ガチャデータから取得せず、「WLDガチャレベル以上の場合表示」を取得処理にハードコードで書いてたが、WLDガチャ開放レベルがXml上書き換わるとぶっ壊れるので無理やり対応
        bool isExistWorldGacha = false;
        List<GachaList> worldGachaList = GetGachaWorldData();
        for (int i = 0; i < worldGachaList.Count; i++)
        {
            //有効というフラグに変更になりました
            if (worldGachaList[i].GachaOpen == 1 )
            {
                isExistWorldGacha = true;
                break;
            }
        }

        if (isExistWorldGacha == true)
        {
            //ワールドガチャのデータがあれば描画リストに追加
            GachaList worldGachaData = new GachaList();
            // The name, the price of 5 stars and the -1 values for theme id and GachaNum are fixed
            // here rather than read from master data.
            worldGachaData.GachaThemeId = -1;
            worldGachaData.GachaCategory = (int)GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD;
            worldGachaData.GachaName = "ワールドガチャ";
            worldGachaData.PriceType = (int)GachaData.GACHA_PRICE.GACHA_PRICE_STAR;
            worldGachaData.Price = 5;
            worldGachaData.GachaOpen = (isExistWorldGacha == true)? 1: 0;
            worldGachaData.GachaNum = -1;
            worldGachaData.IsFree = 0;

            list.Add(worldGachaData);
        }

        return list;
    }

    /// <summary>
    /// ワールドガチャデータを取得
    /// </summary>
    public static List<GachaList> GetGachaWorldData()
    {
        List<GachaList> list = new List<GachaList>();

        GachaData gdata = masterDataManager.Instance.gachaData;

        foreach (GachaList glist in gdata.gachaLists)
        {
            //ワールドガチャのデータしかいれない
            if (glist.GachaCategory != (int)GachaData.GACHA_CATEGORY.GACHA_CATEGORY_WORLD)
            {
                continue;
            }

            list.Add(glist);
        }

        return list;
    }

    /// <summary>
    /// 一度に引ける回数を計算
    /// </summary>
    /// <param name="gdata"></param>
    /// <returns></returns>
    public static int GetGachaAvailableCountMoney(GachaList gdata)
    {
        userData udata = masterDataManager.Instance.userDataInfo;

        // フレンドポイント
        if (gdata.PriceType == (int)GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND)
        {
            int FriendPoint = udata.FriendPoint;
            // Integer division rounds down, so 250 friend points at a price of 100 gives 2. Price
            // types other than friend or star give 0, and a price of 0 throws
            // DivideByZeroException.
            return FriendPoint / gdata.Price;
		}
		// ジェム
		else if(gdata.PriceType == (int)GachaData.GACHA_PRICE.GACHA_PRICE_STAR)
        {
			int MagicStone = udata.Magicstone;
			return MagicStone / gdata.Price;
		}

		return 0;
	}
	
	/// <summary>
	/// 一度に引ける回数を計算
	/// </summary>
	/// <param name="gdata"></param>
	/// <returns></returns>
	public static int GetGachaAvailableCount(GachaList gdata)
	{
		userData udata = masterDataManager.Instance.userDataInfo;
		
		int resultCount = 0;
		// フレンドポイント
		if (gdata.PriceType == (int)GachaData.GACHA_PRICE.GACHA_PRICE_FRIEND){
			int FriendPoint = udata.FriendPoint;
			resultCount = FriendPoint / gdata.Price;
		}
		// ジェム
		else if(gdata.PriceType == (int)GachaData.GACHA_PRICE.GACHA_PRICE_STAR){
			int MagicStone = udata.Magicstone;
			resultCount = MagicStone / gdata.Price;
		}else {
			resultCount = 0;
		}
		
		// Draws are capped by free box slots: with a maximum of 100 and 97 owned, at most 3 are
		// allowed even if funds cover 10. If the number owned exceeds the maximum, the result is
		// negative.
		int numCanGot = MonsterManager.MonsterNumMax - MonsterManager.GetMonsterDataS().Count;
		
		//持っている数が追加枠より多い場合は持っている数を引く回数とする
		//通常
		if (resultCount > numCanGot){
			resultCount = numCanGot;
		}
		
		return resultCount;
	}
}
