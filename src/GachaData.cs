/*
 * Groups the gacha data held on the client: gacha lists, banners, draw results, the rare and
 * normal draw histories, a view type and a play id. The constructor gives every array an empty
 * one, and GetGachaListByThemeId searches the lists by theme id.
 */
using UnityEngine;
using JsonFx.Json;

public class GachaData
{
	/// <summary>
	/// Numbered from 1, like the two enums below, so a value of 0 matches none of their members.
	/// </summary>
	public enum GACHA_CATEGORY
	{
        GACHA_CATEGORY_NORMAL = 1,
        GACHA_CATEGORY_RARE = 2,
        GACHA_CATEGORY_WORLD = 3,
		GACHA_CATEGORY_EVENT = 4,
	}

    public enum GACHA_PRICE
    {
        GACHA_PRICE_STAR = 1,
        GACHA_PRICE_FRIEND = 2,
    }

    public enum GACHA_TYPE
    {
        GACHA_VIEW_APP = 1,
        GACHA_VIEW_WEB = 2,
    }

    public GachaData()
    {
        gachaLists = new GachaList[0];
        gachaBannerItems = new GachaBannerItem[0];
        gachaResults = new GachaResultData[0];
        gachaHistoryListItemsForRare = new GachaHistoryListItem[0];
        gachaHistoryListItemsForNormal = new GachaHistoryListItem[0];
        // The view type is kept as an int and starts at GACHA_VIEW_WEB, which is 2.
        gachaViewType = (int)GACHA_TYPE.GACHA_VIEW_WEB;
        gachaPlayId = 0;
    }

    //--------------- method ---------------

    // 指示されたテーマIDのガチャリストを返却する
    public GachaList GetGachaListByThemeId(int _themeId)
    {
        Debug.Log("GetGachaListByCategory length=" + gachaLists.Length + ", themeId=" + _themeId + ",");
        // Linear scan that logs each entry and returns the first list whose theme id matches.
        // Later lists with the same theme id are never reached, and null comes back when nothing
        // matches or the array is empty.
        foreach (GachaList gachaList in gachaLists)
        {
            Debug.Log("it: category=" + gachaList.GachaCategory + ", theme=" + gachaList.GachaThemeId + ", Name=" + gachaList.GachaName + ",");
            if (gachaList.GachaThemeId == _themeId)
            {
                return gachaList;
            }
        }
        return null;
    }

    //--------------- data ---------------
    // ガチャリスト
    public GachaList[] gachaLists;

    //ガチャバナー情報
    public GachaBannerItem[] gachaBannerItems;

    //ガチャタイプ
    public int gachaViewType;

    //ガチャ演出識別ID
    public int gachaPlayId;

    //ガチャ結果(JSONでそのまま返却された)
    public GachaResultData[] gachaResults;

    //ガチャひいた結果リスト R
    public GachaHistoryListItem[] gachaHistoryListItemsForRare;

    //ガチャひいた結果リスト N
    public GachaHistoryListItem[] gachaHistoryListItemsForNormal;
}
