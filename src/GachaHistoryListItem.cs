/*
 * Holds one entry of the user's gacha draw history: history id, theme, category, the drawn
 * monster's master id and the draw time as a string. The monster's name and rarity are not stored;
 * they are looked up from the master data on every read.
 */
using UnityEngine;
using JsonFx.Json;

//ガチャ引いたヒストリー
public class GachaHistoryListItem
{

    //--------------- Method ---------------

    //コンストラクタ
    public GachaHistoryListItem()
    {
        gachaUserHistoryId = 0;
        gachaThemeId = 0;
        gachaCategory = 0;
        monsterMasterId = 0;
        gachaTime = string.Empty;
    }


    public int GachaUserHistoryId
    {
        get
        {
            return gachaUserHistoryId;
        }
        set
        {
            gachaUserHistoryId = value;
        }
    }

    public int GachaThemeId
    {
        get
        {
            return gachaThemeId;
        }
        set
        {
            gachaThemeId = value;
        }
    }

    public int GachaCategory
    {
        get
        {
            return gachaCategory;
        }
        set
        {
            gachaCategory = value;
        }
    }

    public int MonsterMasterId
    {
        get
        {
            return monsterMasterId;
        }
        set
        {
            monsterMasterId = value;
        }
    }

    public string MonsterName
    {
        get
        {
            // Queries masterDataManager on each read rather than caching, so the name follows
            // whatever master data is loaded; an id with no record yields an empty string.
            monsterMasterData mmd = masterDataManager.Instance.getMonsterMasterData(monsterMasterId);

            if (mmd != null)
            {
                return mmd.MonsterName;
            }

            return string.Empty;
        }
    }

    public int MonsterRare
    {
        get
        {
            // Same lookup as MonsterName; 0 is returned when the id has no master record.
            monsterMasterData mmd = masterDataManager.Instance.getMonsterMasterData(monsterMasterId);

            if (mmd != null)
            {
                return mmd.Rare;
            }

            return 0;
        }
    }

    /// <summary>
    /// Kept as the raw string; no parsing is done here.
    /// </summary>
    public string GachaTime
    {
        get
        {
            return gachaTime;
        }
        set
        {
            gachaTime = value;
        }
    }

    //--------------- debug ---------------

    //今のところ使ってない
    public void DumpLog(int id)
    {
    }

    //--------------- data ---------------

    //ガチャ履歴ID
    private int gachaUserHistoryId;

    //ガチャテーマID
    private int gachaThemeId;

    //ガチャカテゴリ
    private int gachaCategory;

    //モンスターマスターID
    private int monsterMasterId;

    //ガチャを引いた日時
    private string gachaTime;
}
