/*
 * Keeps the player's monsters and party line-ups in local lists, saves and restores them through
 * Unity PlayerPrefs, and copies each change into masterDataManager.Instance.userMonster. SaveData
 * writes each list as a count plus one string of item strings joined by SaveDataMgr.s_cSepObj, and
 * LoadData splits them back and returns false when a count does not match. Construct fills the
 * lists with fixed sample monsters and parties instead of loading them. The sell, power-up,
 * evolution and fusion operations compute gold through CalcMonster and remove consumed monsters
 * from both the local list and the user master. Before and after states go into log objects that
 * expect Reset, SetStart, any number of SetAtLevelUp, then SetEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the lists that every method here reads and writes; the user-master side is reached only
/// through the masterDataManager singleton, so each public ForUserMaster method keeps both sides in
/// step.
/// </summary>
public class LocalMonsterMgr
{
    /// <summary>
    /// Each list uses a size key and an array key, and SaveData and LoadData must use the same
    /// pairs for a saved list to be read back.
    /// </summary>
    public const string KEY_MONSTER_DATA_SIZE = "ld_MonsterDataSize";
    public const string KEY_MONSTER_DATA_ARRAY = "ld_MonsterDataArray";
    public const string KEY_MONSTER_PARTY_DATA_SIZE = "ld_MonsterPartyDataSize";
    public const string KEY_MONSTER_PARTY_DATA_ARRAY = "ld_MonsterPartyDataArray";
    public const string KEY_MONSTER_PARTY_DEFAULT_NO = "ld_MonsterPartyDefaultNo";
    public const string KEY_MONSTER_ENDLESS_PARTY_DATA_SIZE = "ld_MonsterEndlessPartyDataSize";
    public const string KEY_MONSTER_ENDLESS_PARTY_DATA_ARRAY = "ld_MonsterEndlessPartyDataArray";
    public const string KEY_MONSTER_ENDLESS_PARTY_DEFAULT_NO = "ld_MonsterEndlessPartyDefaultNo";

    /// <summary>
    /// Monsters in insertion order; every search returns the first entry whose m_nId matches, so a
    /// duplicate id hides the later entries.
    /// </summary>
    List<LocalMonsterData> m_oListMonster;
    List<LocalMonsterPartyData> m_oListParty;
    /// <summary>
    /// Number of the default normal party; CreateDummyPartys sets it to 1, SaveData and LoadData
    /// store it, and the ForUserMaster methods copy it into the user master.
    /// </summary>
    int m_nPartyDefaultNo;
    /// <summary>
    /// Endless parties are kept apart from the normal parties and are looked up only through
    /// SearchEndlessParty.
    /// </summary>
    List<LocalMonsterPartyData> m_oListEndlessParty;

    // コロシアムリーグ用パーティ
    LocalMonsterPartyData m_oColosseumLeagueAttackParty;
    LocalMonsterPartyData m_oColosseumLeagueDefenseParty;

    /// <summary>
    /// Each log object is reused: every operation calls Reset before recording, so only the most
    /// recent operation's states are held.
    /// </summary>
    LocalMonsterPowerUpLog m_oPowerUpLog;
    LocalMonsterEvolutionLog m_oEvolutionLog;
    LocalMonsterFusionLog m_oFusionLog;

    /// <summary>
    /// Starts with empty lists and default number 0; the two colosseum parties get id 1 and five
    /// zero slots, and SaveData and LoadData leave them out.
    /// </summary>
    public LocalMonsterMgr()
    {
        m_oListMonster = new List<LocalMonsterData>();
        m_oListParty = new List<LocalMonsterPartyData>();
        m_oListEndlessParty = new List<LocalMonsterPartyData>();
        m_nPartyDefaultNo = 0;


        m_oColosseumLeagueAttackParty = new LocalMonsterPartyData(1);
        m_oColosseumLeagueDefenseParty = new LocalMonsterPartyData(1);

        m_oPowerUpLog = new LocalMonsterPowerUpLog();
        m_oEvolutionLog = new LocalMonsterEvolutionLog();
        m_oFusionLog = new LocalMonsterFusionLog();
    }

    /// <summary>
    /// Writes three lists to PlayerPrefs and always returns true; each list is stored as its count
    /// under the size key and as one joined string under the array key.
    /// </summary>
    public bool SaveData()
    {
        int nSize;
        string strData = string.Empty;
    
        nSize = m_oListMonster.Count;
        foreach (LocalMonsterData oData in m_oListMonster) {
            // Each item string is followed by the separator, which leaves one extra separator at
            // the end.
            strData += oData.GetDataString() + SaveDataMgr.s_cSepObj;
        }
        if (strData.Length > 0) {
            // Cuts off the last character, the final character of the separator that follows the
            // last item; an empty list skips this and stays an empty string.
            strData = strData.Substring(0, strData.Length - 1);
        }
        // The count is stored apart from the string so LoadData can check that splitting gives
        // exactly that many items.
        PlayerPrefs.SetInt(KEY_MONSTER_DATA_SIZE, nSize);
        PlayerPrefs.SetString(KEY_MONSTER_DATA_ARRAY, strData);

        strData = string.Empty;
        nSize = m_oListParty.Count;
        foreach (LocalMonsterPartyData oData in m_oListParty) {
            strData += oData.GetDataString() + SaveDataMgr.s_cSepObj;
        }
        if (strData.Length > 0) {
            strData = strData.Substring(0, strData.Length - 1);
        }
        PlayerPrefs.SetInt(KEY_MONSTER_PARTY_DATA_SIZE, nSize);
        PlayerPrefs.SetString(KEY_MONSTER_PARTY_DATA_ARRAY, strData);
        PlayerPrefs.SetInt(KEY_MONSTER_PARTY_DEFAULT_NO, m_nPartyDefaultNo);

        strData = string.Empty;
        nSize = m_oListEndlessParty.Count;
        foreach (LocalMonsterPartyData oData in m_oListEndlessParty) {
            strData += oData.GetDataString() + SaveDataMgr.s_cSepObj;
        }
        if (strData.Length > 0) {
            strData = strData.Substring(0, strData.Length - 1);
        }
        PlayerPrefs.SetInt(KEY_MONSTER_ENDLESS_PARTY_DATA_SIZE, nSize);
        PlayerPrefs.SetString(KEY_MONSTER_ENDLESS_PARTY_DATA_ARRAY, strData);
        // The endless default number is written from m_nPartyDefaultNo, the same field used for
        // the normal party default.
        PlayerPrefs.SetInt(KEY_MONSTER_ENDLESS_PARTY_DEFAULT_NO,m_nPartyDefaultNo);
        return true;
    }

    /// <summary>
    /// Rebuilds the three lists from PlayerPrefs and returns false on a missing key, a count
    /// mismatch or a party string that fails to load; lists handled before the failure stay cleared
    /// or partly filled.
    /// </summary>
    public bool LoadData()
    {
        int nSize;
        string strData;
        string[] strItemArray;
 
        // Only the monster and normal-party keys are checked here; the endless-party keys are read
        // without a presence check.
        if (!PlayerPrefs.HasKey(KEY_MONSTER_DATA_SIZE)) {
            return false;
        }
        if (!PlayerPrefs.HasKey(KEY_MONSTER_DATA_ARRAY)) {
            return false;
        }

        if (!PlayerPrefs.HasKey(KEY_MONSTER_PARTY_DATA_SIZE)) {
            return false;
        }
        if (!PlayerPrefs.HasKey(KEY_MONSTER_PARTY_DATA_ARRAY)) {
            return false;
        }

        if (!PlayerPrefs.HasKey(KEY_MONSTER_PARTY_DEFAULT_NO)) {
            return false;
        }

        m_oListMonster.Clear();
        nSize = PlayerPrefs.GetInt(KEY_MONSTER_DATA_SIZE);
        strData = PlayerPrefs.GetString(KEY_MONSTER_DATA_ARRAY);
        // ToCharArray makes every character of the separator a split point; an empty stored string
        // still splits into one empty element, so a stored count of 0 does not match and the
        // method returns false.
        strItemArray = strData.Split(SaveDataMgr.s_cSepObj.ToCharArray());
        if (nSize != strItemArray.Length) {
            return false;
        }
        for (int i = 0; i < nSize; i++) {
            // Monsters are built directly from their strings, while parties below go through
            // LoadDataString and can stop the load.
            LocalMonsterData oData = new LocalMonsterData(strItemArray[i]);
            m_oListMonster.Add(oData);
        }

        m_oListParty.Clear();
        nSize = PlayerPrefs.GetInt(KEY_MONSTER_PARTY_DATA_SIZE);
        strData = PlayerPrefs.GetString(KEY_MONSTER_PARTY_DATA_ARRAY);
        strItemArray = strData.Split(SaveDataMgr.s_cSepObj.ToCharArray());
        if (nSize != strItemArray.Length) {
            return false;
        }
        for (int i = 0; i < nSize; i++) {
            LocalMonsterPartyData oData = new LocalMonsterPartyData(0);
            // A party string that fails to load ends LoadData at once, leaving the parties read so
            // far in m_oListParty.
            if (!oData.LoadDataString(strItemArray[i])) {
                return false;
            }
            m_oListParty.Add(oData);
        }

        m_nPartyDefaultNo = PlayerPrefs.GetInt(KEY_MONSTER_PARTY_DEFAULT_NO);

        m_oListEndlessParty.Clear();
        // If these keys are absent, PlayerPrefs returns 0 and an empty string, which splits into
        // one element and fails the count check.
        nSize = PlayerPrefs.GetInt(KEY_MONSTER_ENDLESS_PARTY_DATA_SIZE);
        strData = PlayerPrefs.GetString(KEY_MONSTER_ENDLESS_PARTY_DATA_ARRAY);
        strItemArray = strData.Split(SaveDataMgr.s_cSepObj.ToCharArray());
        if (nSize != strItemArray.Length) {
            return false;
        }
        for (int i = 0; i < nSize; i++) {
            LocalMonsterPartyData oData = new LocalMonsterPartyData(0);
            if (!oData.LoadDataString(strItemArray[i])) {
                return false;
            }
            m_oListEndlessParty.Add(oData);
        }
        return true;
    }

    public void Update(float deltaTime)
    {
    }

    /// <summary>
    /// Order matters: the party builders read the first five entries of m_oListMonster, so the
    /// monsters must be created first.
    /// </summary>
    public void Construct()
    {
        CreateDummyMonsters();
        CreateDummyPartys();
        CreateDummyEndlessPartys();

    }

    /// <summary>
    /// Replaces the monster list with a fixed set of sample entries; the three arguments are passed
    /// unchanged to the LocalMonsterData constructor.
    /// </summary>
    void CreateDummyMonsters()
    {
        m_oListMonster.Clear();

        AddMonster(1, 1, 1);
        AddMonster(4, 1, 1);
        AddMonster(7, 1, 1);
        AddMonster(496, 1, 1);
        AddMonster(498, 1, 1);
        AddMonster(1, 1, 1);
        AddMonster(1, 1, 1);
        AddMonster(1, 1, 1);
        AddMonster(1, 5, 5);
        AddMonster(2, 10, 10);
        AddMonster(3, 15, 15);
        AddMonster(4, 10, 10);
        AddMonster(169, 99, 20);
        AddMonster(170, 99, 20);
        AddMonster(248, 1, 1);
        AddMonster(249, 1, 1);
        AddMonster(250, 1, 1);
        AddMonster(251, 1, 1);
        AddMonster(252, 1, 1);
        AddMonster(254, 1, 1);
        AddMonster(255, 1, 1);
        AddMonster(256, 1, 1);
        AddMonster(257, 1, 1);
        AddMonster(257, 1, 1);
        AddMonster(257, 1, 1);
        AddMonster(262, 1, 1);
        AddMonster(262, 1, 1);
        AddMonster(267, 1, 1);
        AddMonster(272, 1, 1);
        AddMonster(558, 1, 1);
        AddMonster(229, 1, 1);
        AddMonster(230, 1, 1);
        AddMonster(231, 1, 10);
        AddMonster(114, 1, 1);
        AddMonster(115, 1, 1);
        AddMonster(305, 1, 10);
        AddMonster(231, 99, 20);
        AddMonster(305, 99, 20);
        AddMonster(20, 32, 1);
        AddMonster(21, 11, 1);
        AddMonster(21, 27, 1);
        AddMonster(21, 42, 1);
        AddMonster(376, 14, 1);
        AddMonster(376, 30, 1);
        AddMonster(376, 33, 1);
        AddMonster(377, 24, 1);
        AddMonster(204, 1, 1);
    }

    /// <summary>
    /// Index into insertion order; an index outside 0 to Count - 1 makes the List indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public LocalMonsterData GetMonsterAt(int at)
    {
        return m_oListMonster[at];
    }

    void CreateDummyPartys()
    {
        int nCount;

        m_oListParty.Clear();
        // Creates parties numbered 1 to 5, each with five zero slots; only party 1 is filled
        // below.
        for (int i = 1; i <= 5; i++) {
            m_oListParty.Add(new LocalMonsterPartyData(i));
        }

        LocalMonsterPartyData oParty = SearchParty(1);
        nCount = 0;
        // Takes m_nId from the first five monsters in list order, so at least five monsters must
        // exist or the indexer throws.
        int nId1 = m_oListMonster[nCount++].m_nId;
        int nId2 = m_oListMonster[nCount++].m_nId;
        int nId3 = m_oListMonster[nCount++].m_nId;
        int nId4 = m_oListMonster[nCount++].m_nId;
        int nId5 = m_oListMonster[nCount++].m_nId;
        oParty.SetParty(nId1, nId2, nId3, nId4, nId5);

        // Party 1 becomes the default, matching the only party that has members.
        m_nPartyDefaultNo = 1;
    }

    /// <summary>
    /// Creates endless parties 1 to 3 and fills only party 1 with the same first five monsters as
    /// normal party 1.
    /// </summary>
    void CreateDummyEndlessPartys()
    {
        int nCount;

        m_oListEndlessParty.Clear();
        for (int i = 1; i <= 3; i++) {
            m_oListEndlessParty.Add(new LocalMonsterPartyData(i));
        }

        LocalMonsterPartyData oParty = SearchEndlessParty(1);
        nCount = 0;
        int nId1 = m_oListMonster[nCount++].m_nId;
        int nId2 = m_oListMonster[nCount++].m_nId;
        int nId3 = m_oListMonster[nCount++].m_nId;
        int nId4 = m_oListMonster[nCount++].m_nId;
        int nId5 = m_oListMonster[nCount++].m_nId;
        oParty.SetParty(nId1, nId2, nId3, nId4, nId5);
    }

    /// <summary>
    /// Linear search over the list; returns the first match or null when no monster has that id.
    /// </summary>
    LocalMonsterData SearchMonster(int id)
    {
        foreach (LocalMonsterData oData in m_oListMonster) {
            if (oData.m_nId == id) {
                return oData;
            }
        }
        return null;
    }

    void AddMonster(int id, int level, int skillLevel)
    {
        LocalMonsterData oData = new LocalMonsterData(id, level, skillLevel);
        m_oListMonster.Add(oData);
    }

    /// <summary>
    /// Removes the first entry with the id; when none matches, Remove is given null and leaves the
    /// list unchanged.
    /// </summary>
    void RemoveMonster(int id)
    {
        LocalMonsterData oData;
 
        oData = SearchMonster(id);
        m_oListMonster.Remove(oData);
    }

    /// <summary>
    /// Linear search over normal parties; null when no party has that number.
    /// </summary>
    LocalMonsterPartyData SearchParty(int id)
    {
        foreach (LocalMonsterPartyData oData in m_oListParty) {
            if (oData.m_nId == id) {
                return oData;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search over the endless list; endless and normal party numbers are looked up
    /// separately.
    /// </summary>
    LocalMonsterPartyData SearchEndlessParty(int id)
    {
        foreach (LocalMonsterPartyData oData in m_oListEndlessParty) {
            if (oData.m_nId == id) {
                return oData;
            }
        }
        return null;
    }

    public LocalMonsterPartyData GetColosseumLeagueAttackParty()
    {
        // コロシアムリーグ攻撃編成
        return m_oColosseumLeagueAttackParty;
    }

    public LocalMonsterPartyData GetColosseumLeagueDefenseParty()
    {
        // コロシアムリーグ防衛編成
        return m_oColosseumLeagueDefenseParty;
    }

    /// <summary>
    /// If no party has that id, SearchParty returns null and the SetParty call on it throws.
    /// </summary>
    void SetParty(int id, int umId1, int umId2, int umId3, int umId4, int umId5)
    {
        LocalMonsterPartyData oParty;

        oParty = SearchParty(id);
        oParty.SetParty(umId1, umId2, umId3, umId4, umId5);
    }

    /// <summary>
    /// Clears the user master's monster list and rebuilds it from local data, so the local list is
    /// the source for every entry.
    /// </summary>
    public void SetUserMonsterListForUserMaster()
    {
        masterDataManager oMaster = masterDataManager.Instance;
        oMaster.userMonster.clearMonsterList();
        foreach (LocalMonsterData oData in m_oListMonster) {
            oMaster.userMonster.addMonsterData(oData.CreateUserMonsterData());
        }
    }

    // 戻り値は売却金額
    public int SellMonstersForUserMaster(int[] aMonster)
    {
        LocalMonsterData oMonster;
        int nTotalSellGold = 0;
        int nSellGold;

        // Each id is sold in array order; for ids 5 and 9 whose sell values are 100 and 250, the
        // method returns 350 after removing both.
        for (int i = 0; i < aMonster.Length; i++) {
            // 売却処理
            oMonster = SearchMonster(aMonster[i]);
            // Gold is computed from the monster's master data and level before it is removed.
            nSellGold = CalcMonster.CalcGoldForSell(oMonster.m_oMaster, oMonster.m_nLevel);
            nTotalSellGold += nSellGold;
            RemoveMonster(oMonster.m_nId);

            masterDataManager.Instance.userMonster.removeMonsterData(oMonster.m_nId);
        }

        return nTotalSellGold;
    }

    // 戻り値は消費ゴールド
    public int PowerUpMonsterForUserMaster(int targetId, int[] aMonster, int powerUpResult)
    {
        // The target is read from both the local list and the user master; the user-master entry
        // is the one later updated and logged.
        LocalMonsterData oMonsterTarget = SearchMonster(targetId);
        userMonsterData oUserMonsterData = masterDataManager.Instance.userMonster.getMonsterData(targetId);
        LocalMonsterData oMonster;
        int nTotalPowerUpEx = 0;
        int nPowerUpEx;
        int nTotalConsumeGold = 0;
        int nConsumeGold;
        int nEx;


        // フレンドポイントモンスターの錬成効果の判定
        bool bSkillLevelUp = false;

        for (int i = 0; i < aMonster.Length; i++) {
            // 現在のスキルレベルアップのエフェクトがあるかどうかだけ調べておく
            oMonster = SearchMonster(aMonster[i]);
            if (!bSkillLevelUp) {
                // Once one material passes CheckSkillLevelUp, later materials are not checked.
                if (oMonsterTarget.CheckSkillLevelUp(oMonster.m_nId)) {
                    // 居たよ
                    bSkillLevelUp = true;
                }
            }

            // 錬成材料モンスターの処理
            // 経験値の計算
            nPowerUpEx = CalcMonster.CalcExpForFeed(oMonster.m_oMaster, oMonster.m_nLevel,
                                                    oUserMonsterData.Attribute);
            nConsumeGold = CalcMonster.CalcGoldForFeed(oMonster.m_oMaster, oMonster.m_nLevel);

            // Exp and gold are summed over every material before any level-up runs; the exp of
            // each material uses the target's Attribute.
            nTotalPowerUpEx += nPowerUpEx;
            nTotalConsumeGold += nConsumeGold;

            // Materials leave the local list and the user master right after their values are
            // taken, so a material id cannot be used a second time in this call.
            RemoveMonster(oMonster.m_nId);

            masterDataManager.Instance.userMonster.removeMonsterData(oMonster.m_nId);
        }

        m_oPowerUpLog.Reset();
        // With no materials, the total is 0 and the level-up loop below never runs, so the log
        // gets only a start and an end.
        nEx = nTotalPowerUpEx;

        // 通常状態パワーアップログ取得
        m_oPowerUpLog.SetStart(oUserMonsterData);

        // AddExpForLevelUp returns the exp left after applying it; a positive remainder means a
        // level was gained and more exp is left, e.g. 500 in, 200 back logs one step and runs
        // again.
        while (nEx > 0) {
            nEx = oMonsterTarget.AddExpForLevelUp(nEx);
            // ユーザーデータキャッシュ更新
            oMonsterTarget.UpdateUserMonsterData(oUserMonsterData);

            // Only steps that leave exp over are logged as level-ups; the final pass that uses up
            // the exp goes into the total via SetEnd.
            if (nEx > 0) {
                // レベルアップを行った時
                // ログ取得
                m_oPowerUpLog.SetAtLevelUp(oUserMonsterData);
            } else {
                // レベルアップは行っていない
            }
        }

        // ログ取得
        m_oPowerUpLog.SetEnd(oUserMonsterData);
        m_oPowerUpLog.DumpLog();

        // Only gold is returned; the exp result is read from the target or the power-up log.
        return nTotalConsumeGold;

    }

    /// <summary>
    /// Consumes the materials named by the target's current master data, evolves the target and
    /// copies the result into its user-master entry; returns the gold cost.
    /// </summary>
    public int EvolutionMonsterForUserMaster(int targetId)
    {
        LocalMonsterData oMonsterTarget = SearchMonster(targetId);
        userMonsterData oUserMonsterData = masterDataManager.Instance.userMonster.getMonsterData(targetId);
        int nConsumeGold;
        // Holds the master reference taken before Evolute runs, so the material slots read below
        // belong to the pre-evolution master.
        monsterMasterData oBeforeMaster = oMonsterTarget.m_oMaster;

        // 進化に消費するゴールドを計算
        nConsumeGold = CalcMonster.CalcGoldForEvolution(oUserMonsterData.MonsterId, 
                                                        oUserMonsterData.Level);

        // 進化素材を削除
        ConsumeMonsterForUserMasterByMonsterMasterId(oBeforeMaster.EvolutionMaterial1ID, 
                                                     oBeforeMaster.EvolutionMaterial1Num);
        ConsumeMonsterForUserMasterByMonsterMasterId(oBeforeMaster.EvolutionMaterial2ID, 
                                                     oBeforeMaster.EvolutionMaterial2Num);
        ConsumeMonsterForUserMasterByMonsterMasterId(oBeforeMaster.EvolutionMaterial3ID, 
                                                     oBeforeMaster.EvolutionMaterial3Num);
        ConsumeMonsterForUserMasterByMonsterMasterId(oBeforeMaster.EvolutionMaterial4ID, 
                                                     oBeforeMaster.EvolutionMaterial4Num);
        ConsumeMonsterForUserMasterByMonsterMasterId(oBeforeMaster.EvolutionMaterial5ID, 
                                                     oBeforeMaster.EvolutionMaterial5Num);

        // Evolution proceeds whatever the consume calls return; the log starts after materials are
        // removed, with the target not yet changed.
        m_oEvolutionLog.Reset();
        m_oEvolutionLog.SetStart(oUserMonsterData);
        // 進化
        oMonsterTarget.Evolute();

        // Copies the evolved local state into the user-master entry so SetEnd records the new
        // values.
        oMonsterTarget.UpdateUserMonsterData(oUserMonsterData);
        
        m_oEvolutionLog.SetEnd(oUserMonsterData);
        m_oEvolutionLog.DumpLog();
        return nConsumeGold;
    }

    /// <summary>
    /// Removes num free monsters of a master id from both sides; returns false for a master id of 0
    /// or less or when the search runs out, and true when num is 0 or less.
    /// </summary>
    public bool ConsumeMonsterForUserMasterByMonsterMasterId(int masterId, int num)
    {
        int nUmId;

        if (masterId <= 0) {
            return false;
        }

        // For num 2 with only one free match, the first is removed and the second search fails, so
        // the method returns false with one monster already gone.
        for (; num > 0; num--) {
            // 引数にマッチする未使用モンスターを検索
            nUmId = masterDataManager.Instance.userMonster.searchFreeMonsterDataByMasterId(masterId);
            // 検索失敗
            if (nUmId <= 0) {
                return false;
            }

            // Materials are removed from the local list and from the user master.
            RemoveMonster(nUmId);
            masterDataManager.Instance.userMonster.removeMonsterData(nUmId);
        }
        
        return true;
    }


    //戻り値 : 消費ゴールド
    public int FusionMonsterForUserMaster(int targetId, int partnerId)
    {

        // Target and partner are both local lookups; the gold is computed from both master ids and
        // levels before the partner is removed.
        LocalMonsterData oMonsterTarget = SearchMonster(targetId);
        LocalMonsterData oMonsterFusion = SearchMonster(partnerId);
        int nConsumeGold;

        nConsumeGold = CalcMonster.CalcGoldForFusion(oMonsterTarget.m_nMasterId, oMonsterTarget.m_nLevel,
                                                     oMonsterFusion.m_nMasterId, oMonsterFusion.m_nLevel);
        // The partner leaves both the local list and the user master before the target is changed.
        RemoveMonster(oMonsterFusion.m_nId);
        masterDataManager.Instance.userMonster.removeMonsterData(oMonsterFusion.m_nId);

        // The user-master entry is fetched after the partner's removal, by the target id.
        userMonsterData oUserMonsterData = masterDataManager.Instance.userMonster.getMonsterData(targetId);

        m_oFusionLog.Reset();
        m_oFusionLog.SetStart(oUserMonsterData);

        // Fusion changes the local target; UpdateUserMonsterData then copies it so SetEnd sees the
        // result.
        oMonsterTarget.Fusion();

        oMonsterTarget.UpdateUserMonsterData(oUserMonsterData);

        m_oFusionLog.SetEnd(oUserMonsterData);
        m_oFusionLog.DumpLog();
        return nConsumeGold;
    }

    /// <summary>
    /// Adds a new monster to the local list, then builds a fresh userMonsterData from it and adds
    /// that to the user master.
    /// </summary>
    public int GetMonsterForUserMaster(int masterId, int level, int skillLevel)
    {
        LocalMonsterData oMonster;
        userMonsterData oUserMonsterData;

        oMonster = new LocalMonsterData(masterId, level, skillLevel);
        m_oListMonster.Add(oMonster);

        oUserMonsterData = new userMonsterData();

        oMonster.UpdateUserMonsterData(oUserMonsterData);
        masterDataManager.Instance.userMonster.addMonsterData(oUserMonsterData);

        // The id returned is the one read from the user data after UpdateUserMonsterData has
        // filled it.
        return oUserMonsterData.UserMonsterId;
    }

    /// <summary>
    /// Rebuilds the user master's normal-party list from local parties and copies the default
    /// number.
    /// </summary>
    public void SetUserMonsterPartyListForUserMaster()
    {
        masterDataManager oMaster = masterDataManager.Instance;
        oMaster.userMonster.clearMonsterPartyList();
        foreach (LocalMonsterPartyData oData in m_oListParty) {
            oMaster.userMonster.addMonsterPartyData(oData.CreateUserMonsterPartyData());
        }
        oMaster.userMonster.monsterPartyDefaultNo = m_nPartyDefaultNo;
    }
    /// <summary>
    /// Rebuilds the endless-party list the same way; no default number is copied here.
    /// </summary>
    public void SetUserMonsterEndlessPartyListForUserMaster()
    {
        masterDataManager oMaster = masterDataManager.Instance;
        oMaster.userMonster.clearMonsterEndlessPartyList();
        foreach (LocalMonsterPartyData oData in m_oListEndlessParty) {
            oMaster.userMonster.addMonsterEndlessPartyData(oData.CreateUserMonsterPartyData());
        }
    }

    /// <summary>
    /// The local party keeps at most five entries, padded with 0, while the user master receives
    /// the array exactly as passed.
    /// </summary>
    public void SetPartyForUserMaster(int no, int[] aParty)
    {
        LocalMonsterPartyData oParty;

        oParty = SearchParty(no);
        oParty.SetParty(aParty);
        // A party number with no local match makes the SetParty call above throw before this
        // update runs.
        masterDataManager.Instance.userMonster.updateMonsterPartyData(no, aParty);
    }

    public void SetEndlessPartyForUserMaster(int no, int[] aParty)
    {
        LocalMonsterPartyData oParty;

        oParty = SearchEndlessParty(no);
        oParty.SetParty(aParty);
        masterDataManager.Instance.userMonster.updateMonsterEndlessPartyData(no, aParty);
    }

    /// <summary>
    /// Colosseum parties are single objects, so no number is needed; local and user-master copies
    /// get the same array.
    /// </summary>
    public void SetColosseumLeagueAttackParty(int[] aParty)
    {
        LocalMonsterPartyData oParty;

        oParty = GetColosseumLeagueAttackParty();
        oParty.SetParty(aParty);
        masterDataManager.Instance.userMonster.updateColosseumLeagueAttackPartyData(aParty);
    }

    public void SetColosseumLeagueDefenseParty(int[] aParty)
    {
        LocalMonsterPartyData oParty;

        oParty = GetColosseumLeagueDefenseParty();
        oParty.SetParty(aParty);
        masterDataManager.Instance.userMonster.updateColosseumLeagueDefensePartyData(aParty);
    }

    /// <summary>
    /// Only the number is stored; it is not checked against the party list.
    /// </summary>
    public void SetPartyDefaultNoForUserMaster(int no)
    {
        m_nPartyDefaultNo = no;
        masterDataManager.Instance.userMonster.monsterPartyDefaultNo = m_nPartyDefaultNo;
    }

    /// <summary>
    /// Picks a uniformly random entry from the master dictionary and returns its MonsterId.
    /// </summary>
    public int GetRandomMonsterMasterId()
    {
        Dictionary<int, monsterMasterData> userMasterData = masterDataManager.Instance.monsterMasterDataList;
        // The integer Random.Range excludes its upper bound, giving 0 to Count - 1; with an empty
        // dictionary the array has no element 0 and the index access throws.
        int key = UnityEngine.Random.Range(0, userMasterData.Count);
       
        // Dictionaryを配列に変換して、keyを使って呼び出す
        monsterMasterData[] monster = new monsterMasterData[userMasterData.Count];
        // Dictionary values have no index, so they are copied into an array in enumeration order
        // and then read by key.
        userMasterData.Values.CopyTo(monster, 0);
        return monster[key].MonsterId;
    }

    // お気に入りフラグを設定
    public void SetFavoriteFlag(int monsterId, int favoriteFlag)
    {
        // The flag is written to the user-master entry only; the local monster list is not
        // changed.
        UserMonster userMonster = masterDataManager.Instance.userMonster;


        userMonsterData userMonsterData = userMonster.getMonsterData(monsterId);
        userMonsterData.IsFavoriteFlag = favoriteFlag;
    }
    
    
    // 指定レアのキャラクター
    public int[] GetMonsterMasterIdsForRarity(int rare, int numPick)
    {
        // Collects matching ids in dictionary enumeration order and returns the first numPick of
        // them, so the pick is not random.
        List<int> vec = new List<int>();
        foreach (KeyValuePair<int, monsterMasterData> item in masterDataManager.Instance.monsterMasterDataList) {
            if (item.Value.Rare == rare) {
                vec.Add(item.Value.MonsterId);
            }
        }
        // Asking for more than exist returns all matches, e.g. 7 matches and numPick 10 give 7
        // ids.
        if (numPick > vec.Count) {
            numPick = vec.Count;
        }
        int[] result = new int[numPick];
        for (int i = 0; i < numPick; i++) {
            result[i] = vec[i];
        }
        return result;
    }

    /// <summary>
    /// Builds a new fixed list on every call; each entry passes a first integer and two integer
    /// arrays to monsterDropInfo, which defines their meaning.
    /// </summary>
    public monsterDropInfo[] CreateMonsterDropInfos()
    {
        List<monsterDropInfo> aResult = new List<monsterDropInfo>();

        aResult.Add(new monsterDropInfo(261, new int[]{1, 2, 3, 11}, new int[]{1,3}));
        aResult.Add(new monsterDropInfo(266, new int[]{2, 3, 4, 24}, new int[]{1,5}));
        aResult.Add(new monsterDropInfo(271, new int[]{3, 4, 5}, new int[]{1}));
        aResult.Add(new monsterDropInfo(276, new int[]{4, 5}, new int[]{1}));
        aResult.Add(new monsterDropInfo(281, new int[]{5}, new int[]{1}));

        aResult.Add(new monsterDropInfo(257, new int[]{6, 7, 8}, new int[]{2}));
        aResult.Add(new monsterDropInfo(262, new int[]{7, 8, 9}, new int[]{2}));
        aResult.Add(new monsterDropInfo(267, new int[]{8, 9,10}, new int[]{2}));
        aResult.Add(new monsterDropInfo(272, new int[]{9,10}, new int[]{2}));
        aResult.Add(new monsterDropInfo(277, new int[]{10}, new int[]{2}));

        aResult.Add(new monsterDropInfo(258, new int[]{11,12,13}, new int[]{3}));
        aResult.Add(new monsterDropInfo(263, new int[]{12,13,14}, new int[]{3}));
        aResult.Add(new monsterDropInfo(268, new int[]{13,14,15}, new int[]{3}));
        aResult.Add(new monsterDropInfo(273, new int[]{14,15}, new int[]{3}));
        aResult.Add(new monsterDropInfo(278, new int[]{15}, new int[]{3}));

        aResult.Add(new monsterDropInfo(259, new int[]{16,17,18}, new int[]{4}));
        aResult.Add(new monsterDropInfo(264, new int[]{17,18,19}, new int[]{4}));
        aResult.Add(new monsterDropInfo(269, new int[]{18,19,20}, new int[]{4}));
        aResult.Add(new monsterDropInfo(274, new int[]{19,20}, new int[]{4}));
        aResult.Add(new monsterDropInfo(279, new int[]{20}, new int[]{4}));

        aResult.Add(new monsterDropInfo(260, new int[]{21,22,23}, new int[]{5}));
        aResult.Add(new monsterDropInfo(265, new int[]{22,23}, new int[]{5}));
        aResult.Add(new monsterDropInfo(270, new int[]{23,24,25}, new int[]{5}));
        aResult.Add(new monsterDropInfo(275, new int[]{24,25}, new int[]{5}));
        aResult.Add(new monsterDropInfo(280, new int[]{25}, new int[]{5}));

        aResult.Add(new monsterDropInfo(558, new int[]{31}, new int[]{7}));
        aResult.Add(new monsterDropInfo(559, new int[]{32}, new int[]{7}));
        aResult.Add(new monsterDropInfo(561, new int[]{33}, new int[]{7}));
        aResult.Add(new monsterDropInfo(563, new int[]{34}, new int[]{7}));
        aResult.Add(new monsterDropInfo(560, new int[]{35}, new int[]{7}));
        aResult.Add(new monsterDropInfo(564, new int[]{36}, new int[]{7}));
        aResult.Add(new monsterDropInfo(565, new int[]{37}, new int[]{7}));
        aResult.Add(new monsterDropInfo(566, new int[]{38}, new int[]{7}));
        aResult.Add(new monsterDropInfo(568, new int[]{39}, new int[]{7}));
        aResult.Add(new monsterDropInfo(570, new int[]{40}, new int[]{7}));
        aResult.Add(new monsterDropInfo(567, new int[]{41}, new int[]{7}));
        aResult.Add(new monsterDropInfo(571, new int[]{42}, new int[]{7}));

        return aResult.ToArray();
    }
}

//モンスターデッキデータ
public class LocalMonsterPartyData : LocalBaseData
{
    /// <summary>
    /// Five slots of monster ids; 0 marks a slot with no monster after SetParty pads a short array.
    /// </summary>
    public int[] m_naMonsterId;

    /// <summary>
    /// Every slot starts at 0.
    /// </summary>
    public LocalMonsterPartyData(int id)
    {
        m_nId = id;
        m_naMonsterId = new int[5];
        for (int i = 0; i < m_naMonsterId.Length; i++) {
            m_naMonsterId[i] = 0;
        }
    }

    /// <summary>
    /// Copies up to five entries and zeroes the rest.
    /// </summary>
    public void SetParty(int[] aParty)
    {
        int nSize;
 
        // For [10, 20] the party becomes 10, 20, 0, 0, 0; for a seven-entry array only the first
        // five are kept.
        nSize = aParty.Length > 5 ? 
            5 : aParty.Length;

        int i;
        for (i = 0; i < nSize; i++) {
            m_naMonsterId[i] = aParty[i];
        }
        // Continues from the first slot not copied, so slots left from an earlier party are
        // cleared.
        for (; i < 5; i++) {
            m_naMonsterId[i] = 0;
        }
    }

    /// <summary>
    /// Sets all five slots directly, with no padding or length check.
    /// </summary>
    public void SetParty(int umId1, int umId2, int umId3, int umId4, int umId5)
    {
        m_naMonsterId[0] = umId1;
        m_naMonsterId[1] = umId2;
        m_naMonsterId[2] = umId3;
        m_naMonsterId[3] = umId4;
        m_naMonsterId[4] = umId5;
    }
 
    public void DumpLog()
    {
    }

    /// <summary>
    /// Builds a new userMonsterPartyData and fills it through UpdateUserMonsterPartyData, so both
    /// paths copy the same fields.
    /// </summary>
    public userMonsterPartyData CreateUserMonsterPartyData()
    {
        userMonsterPartyData oData = new userMonsterPartyData();

        UpdateUserMonsterPartyData(oData);
        return oData;
    }

    public void UpdateUserMonsterPartyData(userMonsterPartyData data)
    {
        data.DeckId = m_nId;
        data.SetParty(m_naMonsterId);
    }

    /// <summary>
    /// Reads fields in the order GetDataString pushes them, id then array; the array replaces
    /// m_naMonsterId as read, so its length follows the stored data.
    /// </summary>
    public override bool LoadDataString(string strData)
    {
        SetStringData(strData);
        // ResetWork after reading clears the work state, and the method returns true whatever the
        // string held.
        m_nId = PopInt();
        m_naMonsterId = PopIntArray();
        ResetWork();
        return true;
    }

    /// <summary>
    /// ResetWork first, so the string holds only this party's id and slot array.
    /// </summary>
    public override string GetDataString()
    {
        ResetWork();
        PushData(m_nId);
        PushData(m_naMonsterId);
        return m_oStrData;
    }
}

// パワーアップログ
public class LocalMonsterPowerUpLog
{
    /// <summary>
    /// m_oLogTemp is the step being recorded, m_oLogTotal spans the whole operation, and
    /// m_oListLogs holds one finished step per level gained.
    /// </summary>
    public LocalMonsterPowerUpLogItem m_oLogTemp;
    public LocalMonsterPowerUpLogItem m_oLogTotal;
    public List<LocalMonsterPowerUpLogItem> m_oListLogs;

    public LocalMonsterPowerUpLog()
    {
        m_oLogTemp = null;
        m_oLogTotal = new LocalMonsterPowerUpLogItem();

        m_oListLogs = new List<LocalMonsterPowerUpLogItem>();
    }

    /// <summary>
    /// Clears all three so a new operation starts with no steps and a reset total.
    /// </summary>
    public void Reset()
    {
        m_oLogTemp = null;
        m_oLogTotal.Reset();

        m_oListLogs.Clear();
    }

    /// <summary>
    /// Must come before SetAtLevelUp, which uses m_oLogTemp; both the first step and the total
    /// start from the same state.
    /// </summary>
    public void SetStart(userMonsterData data)
    {
        m_oLogTemp = new LocalMonsterPowerUpLogItem();
        m_oLogTemp.SetBefore(data);
        m_oLogTotal.SetBefore(data);

    }

    /// <summary>
    /// Closes the current step with the state after the level-up, stores it, and opens the next
    /// step from that same state, so steps join end to start.
    /// </summary>
    public void SetAtLevelUp(userMonsterData data)
    {
        m_oLogTemp.Set(data);
        m_oListLogs.Add(m_oLogTemp);

        m_oLogTemp = new LocalMonsterPowerUpLogItem();
        m_oLogTemp.SetBefore(data);
    }

    /// <summary>
    /// Closes the total and drops the open step; exp gained after the last level-up appears only in
    /// the total.
    /// </summary>
    public void SetEnd(userMonsterData data)
    {
        m_oLogTotal.Set(data);

        m_oLogTemp = null;
    }

    // レベルアップしたかどうか
    public bool IsLevelUp()
    {
        // True when at least one SetAtLevelUp was recorded since the last Reset.
        return m_oListLogs.Count > 0;
    }

    public void DumpLog()
    {
    }
}

// プレイヤー経験値記録(参考: LocalMonsterPowerUpLog)
public class LocalPlayerExpUpLog
{
    /// <summary>
    /// Same step and total scheme as the monster power-up log, applied to userData.
    /// </summary>
    public LocalPlayerExpUpLogItem m_oLogTemp;
    public LocalPlayerExpUpLogItem m_oLogTotal;
    public List<LocalPlayerExpUpLogItem> m_oListLogs;

    public LocalPlayerExpUpLog()
    {
        m_oLogTemp = null;
        m_oLogTotal = new LocalPlayerExpUpLogItem();

        m_oListLogs = new List<LocalPlayerExpUpLogItem>();
    }

    public void Reset()
    {
        m_oLogTemp = null;
        m_oLogTotal.Reset();

        m_oListLogs.Clear();
    }

    /// <summary>
    /// Must follow Reset and come before SetAtLevelUp, which uses m_oLogTemp.
    /// </summary>
    public void SetStart(userData data)
    {
        m_oLogTemp = new LocalPlayerExpUpLogItem();
        m_oLogTemp.SetBefore(data);
        m_oLogTotal.SetBefore(data);

    }

    /// <summary>
    /// Stores the finished step and starts the next from the same state, as in the monster log.
    /// </summary>
    public void SetAtLevelUp(userData data)
    {
        m_oLogTemp.Set(data);
        m_oListLogs.Add(m_oLogTemp);

        m_oLogTemp = new LocalPlayerExpUpLogItem();
        m_oLogTemp.SetBefore(data);
    }

    /// <summary>
    /// Drops the open step; gains after the last level-up show only in the total.
    /// </summary>
    public void SetEnd(userData data)
    {
        m_oLogTotal.Set(data);

        m_oLogTemp = null;
    }

    // レベルアップしたかどうか
    public bool IsLevelUp()
    {
        return m_oListLogs.Count > 0;
    }

    public void DumpLog()
    {
    }
}
