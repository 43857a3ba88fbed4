/*
 * Holds the payload and lifecycle state of one enemy drop. Each set method fills only the fields
 * for its kind of drop, resets state to INIT and tags itemType, so fields from an earlier kind
 * keep their old values when the object is reused. The two monster setters look the id up in the
 * monster master data first.
 */
using System;
using UnityEngine;

/// <summary>
/// 敵ドロップデータ
/// </summary>
public class gb2EnemyDropData
{
    public GameObject obj = null;

    public _DROP_ITEM_TYPE itemType = _DROP_ITEM_TYPE._DROP_ITEM_TYPE_NONE;
    public _DROP_STATE state = _DROP_STATE._DROP_STATE_INIT;

    // ドロップする対象要素 仲魔
    public int monsterId;
    public int monsterAtribute;
    public int monsterRare;
    // ドロップする対象要素 ゴールド
    public int goldNum;
    // ドロップする対象要素 交換アイテム
    public int tradeItemId;

    public enum _DROP_ITEM_TYPE
    {
        _DROP_ITEM_TYPE_NONE = 0,
        _DROP_ITEM_TYPE_MONSTER,    // 魔
        _DROP_ITEM_TYPE_GOLD,       // 金
        _DROP_ITEM_TYPE_ADVENT_BOSS_MONSTER,   // モンスターボスイベントの登場モンスター 交換券使うとおりてくるモンスター。
        _DROP_ITEM_TYPE_TRADE_ITEM, // 交換アイテム
    }

    public enum _DROP_STATE
    {
        _DROP_STATE_INIT = 0,
        _DROP_STATE_ANIME,
        _DROP_STATE_MONSTER_END_ANIM,
        _DROP_STATE_DESTROY,
    }

    public string monsterName;

    public float fTimer;

    /// <summary>
    /// Repeats the field initializers; the payload fields stay at zero, and monsterName and obj
    /// stay null, until a set method runs.
    /// </summary>
    public gb2EnemyDropData()
    {
        obj = null;
        itemType = _DROP_ITEM_TYPE._DROP_ITEM_TYPE_NONE;
        state = _DROP_STATE._DROP_STATE_INIT;
    }

    /// <summary>
    /// Copies attribute and rarity from the master record; monsterName is left untouched here.
    /// </summary>
    public void setMonsterDrop(int _id)
    {

        monsterMasterData _data;
        _data = masterDataManager.Instance.getMonsterMasterData(_id);
        monsterId = _id;
        monsterAtribute = _data.Attribute;
        monsterRare = _data.Rare;
        state = _DROP_STATE._DROP_STATE_INIT;
        itemType = _DROP_ITEM_TYPE._DROP_ITEM_TYPE_MONSTER;
    }

    /// <summary>
    /// Unlike setMonsterDrop, keeps the master record's name and leaves attribute and rarity
    /// unchanged.
    /// </summary>
    public void setAdventBossMonsterDrop(int _id)
    {

        monsterMasterData _data;
        _data = masterDataManager.Instance.getMonsterMasterData(_id);
        monsterId = _id;
        monsterName = _data.MonsterName;
        state = _DROP_STATE._DROP_STATE_INIT;
        itemType = _DROP_ITEM_TYPE._DROP_ITEM_TYPE_ADVENT_BOSS_MONSTER;
    }

    public void setGoldDrop(int _gold)
    {
        goldNum = _gold;
        state = _DROP_STATE._DROP_STATE_INIT;
        itemType = _DROP_ITEM_TYPE._DROP_ITEM_TYPE_GOLD;
    }

    public void setTradeItemDrop(int _id)
    {
        tradeItemId = _id;
        state = _DROP_STATE._DROP_STATE_INIT;
        itemType = _DROP_ITEM_TYPE._DROP_ITEM_TYPE_TRADE_ITEM;
    }
}
