/*
 * Pre-action checks and lookups over the shared game data held by masterDataManager.Instance.
 * Resource, limit, validity and party-cost checks return null when the action may proceed, or else
 * a CheckDataErrorItem holding an ERROR code and one number: a shortfall, an overflow, an id or 0.
 * The partner finders for IsNikotamaMonster monsters write SortWeight onto the shared user monster
 * records and then choose by that weight. The evolution-material builders chain
 * PickUpMonsterIdsByTribe, AdjustMonsterIdsForRarity, CreateCheckEvolutionMaterialListItems,
 * CreateCheckEvolutionMonsterList, PickUpMonstersForEvolution and GetSortedUserMonsterIds. That
 * chain also rewrites SortWeight, so any later reader of SortWeight sees whichever method ran
 * last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public  class CheckData {
    /// <summary>
    /// Result codes of CheckEvolutionMaterial: 0 when there is no record or no evolution or fusion
    /// target, 1 when a target exists but a material count falls short, and 2 when every listed
    /// material is covered.
    /// </summary>
    public const int CHECK_EVOLUTION_NO_EVOLUTION = 0;
    public const int CHECK_EVOLUTION_NO_MATERIAL = 1;
    public const int CHECK_EVOLUTION_OK = 2;

	/// <summary>
	/// Codes are grouped by tens: shortages, then invalid references, then limits, then party cost.
	/// NONE is never produced by the checks in this class, because success is reported as a null
	/// return instead of an item.
	/// </summary>
	public enum ERROR
	{
		NONE = 0,

        NO_STAMINA = 1,                     /** 必要スタミナ不足 */
        NO_GAME_MONEY = 2,                  /** 必要ゲーム内通貨不足 */
        NO_STAR_PIECE = 3,                  /** 必要星のかけら不足 */
        NO_FRIEND_POINT = 4,                /** 必要フレンドポイント不足 */
        NO_MONSTER = 5,                     /** 装備できるモンスター不足 */
        LOCKED_MONSTER = 6,                 /** ロックされたモンスター */

        INVALID_FRIEND = 10,                /** フレンド情報が無効 */
        INVALID_MONSTER = 11,               /** モンスター情報が無効 */
        INVALID_GACHA = 12,                 /** ガチャ情報が無効 */
        INVALID_PARTY = 13,                 /** パーティ情報が無効 */
        INVALID_DUNGEON = 14,               /** ダンジョン情報が無効 */

        LIMIT_FRIEND = 20,                  /** フレンド獲得上限に到達 */
        LIMIT_MONSTER = 21,                 /** モンスター獲得上限に到達 */
        MAX_MONSTER_MAX = 22,               /** モンスター所持数上限最大まで到達済み */
        MAX_STAMINA = 23,                   /** スタミナ上限 */
        MAX_BP = 24,                        /** BP上限 */

        PARTY_COST_OVER = 30,               /** パーティのコスト制限超過 */
        PARTY_COST_OVER_BY_EVOLUTION = 31,  /** 進化によってパーティのコスト制限超過 */
        PARTY_COST_OVER_BY_FUSION = 32,     /** 能力継承によってパーティのコスト制限超過 */

        /// <summary>
        /// DATA_LOGICAL is returned by HasFreeMonster and HasMonster when the master id has no
        /// master record. INVALID_PARAM is returned by CheckValidStartId.
        /// </summary>
        DATA_LOGICAL = 97,
        INVALID_PARAM = 98,
        OTHER = 99,
	}

	/// <summary>
	/// Chooses the matching rule in PickUpMonstersForEvolution. NORMAL compares ids against a
	/// monster's five EvolutionMaterial ids. SKILL compares action-skill category and rank.
	/// </summary>
	private enum EVOLUTION_TYPE
	{
		NORMAL = 0,
		SKILL = 1,
	}

    /// <summary>
    /// Inclusive bounds of the normal party ids, shared by CheckValidParty and the loop in
    /// CheckCostOverParty.
    /// </summary>
    private static int PARTY_ID_START = 1;
    private static int PARTY_ID_END = 5;

    // マスターデータをチェック

    public static CheckDataErrorItem HasStamina(int val)
    {
		// Every Has* currency check has this shape: holding at least val returns null. A val of 0
		// or less therefore always passes, and the error item carries how much is missing.
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (UserData.Stamina >= val) {
			return null;
		}
		// The error value is the shortfall: with 30 needed and 12 held it is 18.
		int delta = val - UserData.Stamina;
		return new CheckDataErrorItem(ERROR.NO_STAMINA, delta);
    }

    /// <summary>
    /// Same shape as HasStamina, applied to Gamemoney. With 500 needed and 320 held the error value
    /// is 180.
    /// </summary>
    public static CheckDataErrorItem HasGameMoney(int val)
    {
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (UserData.Gamemoney >= val) {
			return null;
		}
		int delta = val - UserData.Gamemoney;
		return new CheckDataErrorItem(ERROR.NO_GAME_MONEY, delta);
    }

    /// <summary>
    /// Star pieces are read from the Magicstone field. The error value is the shortfall.
    /// </summary>
    public static CheckDataErrorItem HasStarPiece(int val)
    {
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (UserData.Magicstone >= val) {
			return null;
		}
		int delta = val - UserData.Magicstone;
		return new CheckDataErrorItem(ERROR.NO_STAR_PIECE, delta);
    }

    /// <summary>
    /// Same shortfall rule, applied to FriendPoint.
    /// </summary>
    public static CheckDataErrorItem HasFriendPoint(int val)
    {
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (UserData.FriendPoint >= val) {
			return null;
		}
		int delta = val - UserData.FriendPoint;
		return new CheckDataErrorItem(ERROR.NO_FRIEND_POINT, delta);
    }

    /// <summary>
    /// The master record is checked before the count, so an unknown id gives DATA_LOGICAL even when
    /// val is 0. Unlike the currency checks, NO_MONSTER carries the master id rather than the
    /// number still missing.
    /// </summary>
    public static CheckDataErrorItem HasFreeMonster(int masterId, int val)
    {
		monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(masterId);
		if (monsterData == null) {
			return new CheckDataErrorItem(ERROR.DATA_LOGICAL, masterId);
		}
		// Counts only free monsters, unlike HasMonster, which counts all owned.
		int num = masterDataManager.Instance.userMonster.countFreeMonsterByMasterId(masterId);
		if (num < val) {
			return new CheckDataErrorItem(ERROR.NO_MONSTER, masterId);
		}
		return null;
    }

    /// <summary>
    /// Same order and error values as HasFreeMonster. The count includes every owned monster of
    /// that master id.
    /// </summary>
    public static CheckDataErrorItem HasMonster(int masterId, int val)
    {
		monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(masterId);
		if (monsterData == null) {
			return new CheckDataErrorItem(ERROR.DATA_LOGICAL, masterId);
		}
		int num = masterDataManager.Instance.userMonster.countMonsterByMasterId(masterId);
		if (num < val) {
			return new CheckDataErrorItem(ERROR.NO_MONSTER, masterId);
		}
		return null;
    }

    // ロックされているかどうか
    public static CheckDataErrorItem CheckMonsterUsed(int monsterId)
	{
        // Whatever checkMonsterDataInUse reports as in use is reported here as LOCKED_MONSTER,
        // with the user monster id as the value.
        bool isInUse = masterDataManager.Instance.userMonster.checkMonsterDataInUse(monsterId);
        if (isInUse)
		{
            return new CheckDataErrorItem(ERROR.LOCKED_MONSTER, monsterId);
        }
        return null;
    }
	
    // ユーザデータをチェック

    public static CheckDataErrorItem CheckValidFriend(int userId)
	{
        // Linear scan of the friend list. The error value is the user id that was searched for.
        foreach (userFriendData friend in masterDataManager.Instance.userFriend.friendList) {
            if (friend.UserId == userId) {
                return null;
            }
        }
		return new CheckDataErrorItem(ERROR.INVALID_FRIEND, userId);
    }

    public static CheckDataErrorItem CheckValidMonster(int monsterId)
	{
        // A user monster id with no record in userMonster gives INVALID_MONSTER.
        userMonsterData md = masterDataManager.Instance.userMonster.getMonsterData(monsterId);
        if (md != null) {
            return null;
        }
		return new CheckDataErrorItem(ERROR.INVALID_MONSTER, monsterId);
    }

    public static CheckDataErrorItem CheckValidGacha(int gachaId)
	{
        // Compares against GachaThemeId, not against a list position. An empty gacha list always
        // gives INVALID_GACHA.
        GachaList[] gachaList = masterDataManager.Instance.gachaData.gachaLists;
        for (int i = 0; i < gachaList.Length; i ++) {
            if (gachaList[i].GachaThemeId == gachaId) {
                return null;
            }
        }
		return new CheckDataErrorItem(ERROR.INVALID_GACHA, gachaId);
    }

    public static CheckDataErrorItem CheckValidParty(int partyId)
	{
        // Normal party ids run from 1 to 5 inclusive.
        if (partyId >= PARTY_ID_START && partyId <= PARTY_ID_END) {
            return null;
        }
		return new CheckDataErrorItem(ERROR.INVALID_PARTY, partyId);
    }

    public static CheckDataErrorItem CheckValidDungeon(int dungeonId)
	{
		// Valid exactly when the world dungeon master lookup returns a record.
		WorldDungeonMasterData wdD = masterDataManager.Instance.getWorldDungeonMasterData(dungeonId);
		if (wdD != null) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.INVALID_DUNGEON, dungeonId);
    }

	public static CheckDataErrorItem CheckValidStartId(int startId)
	{
		// Zero and negative start ids are rejected. Any positive value passes without a lookup.
		if (startId > 0) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.INVALID_PARAM, startId);
	}

    public static CheckDataErrorItem CheckFriendLimitFree(int val)
	{
		// val is the number of friends about to be added. Reaching the limit exactly still passes,
		// because the comparison is >=.
		int friendNum = masterDataManager.Instance.userFriend.friendStatus.FriendCount;
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (UserData.FriendLimitMax >= (friendNum + val)) {
			return null;
		}
		// The error value is the overflow: 98 friends plus 5 against a limit of 100 gives 3.
		int delta = (friendNum + val) - UserData.FriendLimitMax;
		return new CheckDataErrorItem(ERROR.LIMIT_FRIEND, delta);
    }

    public static CheckDataErrorItem CheckMonsterLimitFree(int val)
	{
		// Uses the total number of owned monsters. With 300 owned, 5 incoming and UnitLimitMax
		// 300, the error value is 5.
		int monsterNum = masterDataManager.Instance.userMonster.getMonsterDataNum ();
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (UserData.UnitLimitMax >= (monsterNum + val)) {
			return null;
		}
		int delta = (monsterNum + val) - UserData.UnitLimitMax;
		return new CheckDataErrorItem(ERROR.LIMIT_MONSTER, delta);
    }

	public static CheckDataErrorItem CheckMaxMonsterMax()
	{
		userData UserData = masterDataManager.Instance.userDataInfo;
		// Any unit limit of 500 or more counts as already at the maximum.
		if (UserData.UnitLimitMax < 500) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.MAX_MONSTER_MAX, 0);
	}

	public static CheckDataErrorItem CheckStaminaMax()
	{
		// Stamina at or above StaminaMax gives MAX_STAMINA, so stamina carried over the cap also
		// counts as full.
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (UserData.Stamina < UserData.StaminaMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.MAX_STAMINA, 0);
	}

	public static CheckDataErrorItem CheckBpMax()
	{
        ColosseumBp bp = masterDataManager.Instance.colosseumQuestData.leagueBp;
        // With no league BP data loaded, BP is treated as not full.
        if (bp == null) {
            return null;
        }
		// BP at or above BpMax counts as full. The item carries 0 because no amount is reported.
		if (bp.Bp < bp.BpMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.MAX_BP, 0);
	}

	public static CheckDataErrorItem CheckPartyCostOver(int partyId)
	{
        // A cost equal to PartyCostMax passes. The error value is the party id, not the excess.
        int totalCost = GetTotalCostForParty(partyId);
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (totalCost <= UserData.PartyCostMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.PARTY_COST_OVER, partyId);
	}

	public static CheckDataErrorItem CheckPartyCostOverForIds(int[] aIds)
	{
        // Sums the given ids directly, with no stored party behind them. The error value is
        // therefore 0 instead of a party id.
        int totalCost = GetTotalCostForIds(aIds);
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (totalCost <= UserData.PartyCostMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.PARTY_COST_OVER, 0);
	}

    public static CheckDataErrorItem CheckPartyCostOverByEvolution(int monsterId, int partyId)
    {
        // The cost change is added only when the monster sits in this party, because a monster
        // elsewhere cannot change this party's cost. The change can be negative. Example: total
        // 40, cap 42 and delta +4 give 44, which reports the error.
        int totalCost = GetTotalCostForParty(partyId);
        if (IsMonsterInParty(monsterId, partyId)) {
            totalCost += GetCostDeltaForEvolution(monsterId);
        }
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (totalCost <= UserData.PartyCostMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.PARTY_COST_OVER_BY_EVOLUTION, partyId);
    }

    public static CheckDataErrorItem CheckEndlessPartyCostOverByEvolution(int monsterId, int partyId)
    {
        // Same rule as CheckPartyCostOverByEvolution, but reads the endless party with this id.
        int totalCost = GetTotalCostForEndlssParty(partyId);
        if (IsMonsterInEndlessParty(monsterId, partyId)) {
            totalCost += GetCostDeltaForEvolution(monsterId);
        }
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (totalCost <= UserData.PartyCostMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.PARTY_COST_OVER_BY_EVOLUTION, partyId);
    }

    public static CheckDataErrorItem CheckLeagueAttackPartyCostOverByEvolution(int monsterId)
    {
        // The league attack party is one fixed party, so no id is taken and the error value is 0.
        int totalCost = GetTotalCostForLeagueAttackParty();
        if (IsMonsterInLeagueAttackParty(monsterId)) {
            totalCost += GetCostDeltaForEvolution(monsterId);
        }
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (totalCost <= UserData.PartyCostMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.PARTY_COST_OVER_BY_EVOLUTION, 0);
    }

    public static CheckDataErrorItem CheckLeagueDefensePartyCostOverByEvolution(int monsterId)
    {
        // Same as the attack variant, applied to the league defense party.
        int totalCost = GetTotalCostForLeagueDefenseParty();
        if (IsMonsterInLeagueDefenseParty(monsterId)) {
            totalCost += GetCostDeltaForEvolution(monsterId);
        }
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (totalCost <= UserData.PartyCostMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.PARTY_COST_OVER_BY_EVOLUTION, 0);
    }

    public static CheckDataErrorItem CheckPartyCostOverByFusion(int monsterId, int partyId)
    {
        // Fusion variant: adds the cost change toward FusionAfterID, only when the monster is in
        // the party.
        int totalCost = GetTotalCostForParty(partyId);
        if (IsMonsterInParty(monsterId, partyId)) {
            totalCost += GetCostDeltaForFusion(monsterId);
        }
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (totalCost <= UserData.PartyCostMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.PARTY_COST_OVER_BY_FUSION, partyId);
    }

    public static CheckDataErrorItem CheckEndlessPartyCostOverByFusion(int monsterId, int partyId)
    {
        // Endless party total, plus the fusion cost change when the monster is a member of that
        // party.
        int totalCost = GetTotalCostForEndlssParty(partyId);
        if (IsMonsterInEndlessParty(monsterId, partyId)) {
            totalCost += GetCostDeltaForFusion(monsterId);
        }
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (totalCost <= UserData.PartyCostMax) {
			return null;
		}
		// This and the league fusion variants report the evolution error code, not the fusion one.
		return new CheckDataErrorItem(ERROR.PARTY_COST_OVER_BY_EVOLUTION, partyId);
    }

    public static CheckDataErrorItem CheckLeagueAttackPartyCostOverByFusion(int monsterId)
    {
        int totalCost = GetTotalCostForLeagueAttackParty();
        if (IsMonsterInLeagueAttackParty(monsterId)) {
            totalCost += GetCostDeltaForFusion(monsterId);
        }
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (totalCost <= UserData.PartyCostMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.PARTY_COST_OVER_BY_EVOLUTION, 0);
    }

    public static CheckDataErrorItem CheckLeagueDefensePartyCostOverByFusion(int monsterId)
    {
        int totalCost = GetTotalCostForLeagueDefenseParty();
        if (IsMonsterInLeagueDefenseParty(monsterId)) {
            totalCost += GetCostDeltaForFusion(monsterId);
        }
		userData UserData = masterDataManager.Instance.userDataInfo;
		if (totalCost <= UserData.PartyCostMax) {
			return null;
		}
		return new CheckDataErrorItem(ERROR.PARTY_COST_OVER_BY_EVOLUTION, 0);
    }

	/// <summary>
	/// A missing party counts as cost 0, so the cap check passes.
	/// </summary>
	protected static int GetTotalCostForParty(int partyId)
	{
        userMonsterPartyData partyData = masterDataManager.Instance.userMonster.getMonsterPartyData(partyId);
		if (partyData == null) {
			return 0;
		}
		int[] monsters = partyData.GetMonsterIds();
		return GetTotalCostForIds(monsters);
	}

    /// <summary>
    /// Endless parties are looked up by id through getMonsterEndlessPartyData. A missing one totals
    /// 0, just like a missing normal party.
    /// </summary>
    protected static int GetTotalCostForEndlssParty(int partyId)
    {
        userMonsterPartyData partyData = masterDataManager.Instance.userMonster.getMonsterEndlessPartyData(partyId);
        if (partyData == null) {
            return 0;
        }
        int[] monsters = partyData.GetMonsterIds();
        return GetTotalCostForIds(monsters);
    }

    /// <summary>
    /// The league attack party is a single property. When it is null the total is 0, so the cost
    /// check passes.
    /// </summary>
    protected static int GetTotalCostForLeagueAttackParty()
    {
        userMonsterPartyData partyData = masterDataManager.Instance.userMonster.monsterColosseumLeagueAttackPartyData;
        if (partyData == null) {
            return 0;
        }
        int[] monsters = partyData.GetMonsterIds();
        return GetTotalCostForIds(monsters);
    }

    /// <summary>
    /// Same null-to-0 rule, applied to the league defense party.
    /// </summary>
    protected static int GetTotalCostForLeagueDefenseParty()
    {
        userMonsterPartyData partyData = masterDataManager.Instance.userMonster.monsterColosseumLeagueDefensePartyData;
        if (partyData == null) {
            return 0;
        }
        int[] monsters = partyData.GetMonsterIds();
        return GetTotalCostForIds(monsters);
    }

	/// <summary>
	/// Ids with no user monster, such as empty slots, add nothing to the total.
	/// </summary>
	protected static int GetTotalCostForIds(int[] monsters)
	{
        // Uses the Cost stored on each user monster record. An id that appears twice in the array
        // is counted twice, and the array itself must not be null.
        int totalCost = 0;
        for (int i = 0; i < monsters.Length; i ++) {
            userMonsterData md = masterDataManager.Instance.userMonster.getMonsterData(monsters[i]);
            if (md != null) {
                totalCost += md.Cost;
            }
        }
        return totalCost;
	}

	/// <summary>
	/// Linear scan of the party's slot ids. A missing party means the monster is not in it, so
	/// callers skip adding the cost change.
	/// </summary>
	protected static bool IsMonsterInParty(int monsterId, int partyId)
	{
        userMonsterPartyData partyData = masterDataManager.Instance.userMonster.getMonsterPartyData(partyId);
        if (partyData == null) {
            return false;
        }
        int[] monsters = partyData.GetMonsterIds();
        for (int i = 0; i < monsters.Length; i ++) {
            if (monsters[i] == monsterId) {
                return true;
            }
        }
        return false;
	}

    /// <summary>
    /// Same membership scan as IsMonsterInParty, over the endless party with this id.
    /// </summary>
    protected static bool IsMonsterInEndlessParty(int monsterId, int partyId)
    {
        userMonsterPartyData partyData = masterDataManager.Instance.userMonster.getMonsterEndlessPartyData(partyId);
        if (partyData == null) {
            return false;
        }
        int[] monsters = partyData.GetMonsterIds();
        for (int i = 0; i < monsters.Length; i ++) {
            if (monsters[i] == monsterId) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Membership test for the single league attack party. A null party gives false.
    /// </summary>
    protected static bool IsMonsterInLeagueAttackParty(int monsterId)
    {
        userMonsterPartyData partyData = masterDataManager.Instance.userMonster.monsterColosseumLeagueAttackPartyData;
        if (partyData == null) {
            return false;
        }
        int[] monsters = partyData.GetMonsterIds();
        for (int i = 0; i < monsters.Length; i ++) {
            if (monsters[i] == monsterId) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Membership test for the single league defense party. A null party gives false.
    /// </summary>
    protected static bool IsMonsterInLeagueDefenseParty(int monsterId)
    {
        userMonsterPartyData partyData = masterDataManager.Instance.userMonster.monsterColosseumLeagueDefensePartyData;
        if (partyData == null) {
            return false;
        }
        int[] monsters = partyData.GetMonsterIds();
        for (int i = 0; i < monsters.Length; i ++) {
            if (monsters[i] == monsterId) {
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// Throws when the monster or its evolution target has no record; callers reach this only after
	/// confirming the monster is in the party.
	/// </summary>
	protected static int GetCostDeltaForEvolution(int monsterId)
	{
		// The current cost comes from the user monster record, while the target cost comes from
		// master data, so the delta is the gap between those two sources.
		userMonsterData userData = masterDataManager.Instance.userMonster.getMonsterData(monsterId);
		int afterId = userData.EvolutionAfterID;
		// Positive when the evolved form costs more. Example: a cost 8 monster evolving to cost 12
		// gives +4.
		return masterDataManager.Instance.getMonsterMasterData(afterId).Cost - userData.Cost;
	}

	/// <summary>
	/// Same as the evolution delta, but toward FusionAfterID. Example: cost 10 fusing into cost 9
	/// gives -1, which lowers the party total.
	/// </summary>
	protected static int GetCostDeltaForFusion(int monsterId)
	{
		userMonsterData userData = masterDataManager.Instance.userMonster.getMonsterData(monsterId);
		int afterId = userData.FusionAfterID;
		return masterDataManager.Instance.getMonsterMasterData(afterId).Cost - userData.Cost;
	}

	/// <summary>
	/// True when any normal party from 1 to 5 exceeds the cost cap; stops at the first one found.
	/// </summary>
	public static bool CheckCostOverParty()
	{
		// item starts as null, so if no party id is checked the answer is false. Only a yes or no
		// is returned: when party 3 exceeds the cap, parties 4 and 5 are never checked and the
		// party id is dropped.
		CheckDataErrorItem item = null;
		for (int partyId = PARTY_ID_START; partyId <= PARTY_ID_END; partyId ++) {
			item = CheckPartyCostOver (partyId);
			if (item != null) {
				break;
			}
		}
		return (item != null);
	}

    // その他の情報をチェックする

    // 進化できるかどうかの判定
    //   モンスターの確認 CHECK_EVOLUTION_*
    public static int CheckEvolutionMaterial(int userMonsterId)
	{
		// An unknown user monster or master record reads as "no evolution" rather than as an error
		// code.
		userMonsterData UserMonster = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId);
        if (UserMonster == null) {
            return CHECK_EVOLUTION_NO_EVOLUTION;
        }
        monsterMasterData MonsterData = masterDataManager.Instance.getMonsterMasterData(UserMonster.MonsterId);
        if (MonsterData == null) {
            return CHECK_EVOLUTION_NO_EVOLUTION;
        }
        // 能力継承を優先
        if (MonsterData.FusionAfterID > 0) {
            int mmnum = masterDataManager.Instance.userMonster.countMonsterByMasterId(MonsterData.EvolutionFusionMaterialID);
            if (mmnum > 0) {
                return CHECK_EVOLUTION_OK;
            }
            return CHECK_EVOLUTION_NO_MATERIAL;
        } else if (MonsterData.EvolutionAfterID > 0) {
            // mids and mnums are parallel: slot i needs mnums[i] monsters of master id mids[i].
            // mids is a local copy, so clearing entries below does not touch master data.
            int[] mids = new int[]
            {
                MonsterData.EvolutionMaterial1ID,
                MonsterData.EvolutionMaterial2ID,
                MonsterData.EvolutionMaterial3ID,
                MonsterData.EvolutionMaterial4ID,
                MonsterData.EvolutionMaterial5ID,
            };
            int[] mnums = new int[]
            {
                MonsterData.EvolutionMaterial1Num,
                MonsterData.EvolutionMaterial2Num,
                MonsterData.EvolutionMaterial3Num,
                MonsterData.EvolutionMaterial4Num,
                MonsterData.EvolutionMaterial5Num,
            };
            // Slots with id 0 or less are empty. Later slots that repeat the same material id are
            // summed into one requirement against a single owned count, so two slots needing 2 and
            // 3 of an id with 4 owned fail even though each slot alone passes.
            for (int i = 0; i < mids.Length; i ++) {
                if (mids[i] <= 0) {
                    continue;
                }
                // Counts every owned monster of the material id, unlike HasFreeMonster, which
                // counts only free ones.
                int mmnum = masterDataManager.Instance.userMonster.countMonsterByMasterId(mids[i]);
                if (mmnum < mnums[i]) {
                    return CHECK_EVOLUTION_NO_MATERIAL;
                }
                mmnum = mmnum - mnums[i];
                // 重複素材を除ける
                for (int j = i + 1; j < mids.Length; j ++) {
                    if (mids[i] == mids[j]) {
                        if (mmnum < mnums[j]) {
                            return CHECK_EVOLUTION_NO_MATERIAL;
                        }
                        mmnum = mmnum - mnums[j];
                        // Clearing the duplicate slot makes the outer loop skip it, so it is not
                        // counted twice.
                        mids[j] = 0;                // 一応0クリアしておく
                    }
                }
            }

            // Reached when every non-empty slot is covered. A monster whose five material ids are
            // all 0 or less is also reported OK.
            return CHECK_EVOLUTION_OK;
        }
        return CHECK_EVOLUTION_NO_EVOLUTION;
    }

	/** 人喰い（ニコタマ）のモンスターの相方を取得
	 *
	 *  @param userMonsterId			モンスターの particular id
	 *  @param protectedIds				保護対象の particular id のリスト (逆順ソートのため要件に注意)
	 *  @return 成功： 相方の particular id, 失敗： NIKOTAMA_ERROR_NO_MATCH が返る
	 */

	public const int NIKOTAMA_ERROR_NO_MATCH = 0;		// 相互関係にない
	/// <summary>
	/// Each partner finder returns either a user monster id or one of these three values. 0 and the
	/// negatives are the failure results.
	/// </summary>
	public const int NIKOTAMA_ERROR_IN_PARTY = -1;		// パーティ保護のため取得できない
	public const int NIKOTAMA_ERROR_IN_FAVORITE = -2;	// お気に入り設定のため取得できない

    /// <summary>
    /// Returns the partner's user monster id, or 0 or a negative error. Each candidate's SortWeight
    /// is overwritten: -2 for the leader, -1 for a monster in use, otherwise
    /// 1000*EvolutionStep+Level. The ascending selection sort below then returns the lowest
    /// positive weight, so the lowest step and level wins among free monsters. Example: step 1
    /// level 5 (1005) beats step 2 level 1 (2001).
    /// </summary>
    public static int CheckNikotamaPartnerMonster(int userMonsterId, int[] protectedIds = null)
	{
		// 条件チェック

		userMonsterData baseMonster = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId);
		// A missing user monster, a missing master record, or a master not flagged
		// IsNikotamaMonster all end with NO_MATCH before any weights are written.
		if (baseMonster == null) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}
		monsterMasterData baseMonsterMaster = masterDataManager.Instance.getMonsterMasterData(baseMonster.MonsterId);
		if (baseMonsterMaster == null || !baseMonsterMaster.IsNikotamaMonster) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}

		// The partner category comes from the ultimate-evolution pairs. Candidates are the
		// IsNikotama masters in that category.
		int category = GetNikotamaPartnerCategory(baseMonsterMaster.MonsterCategoryId);
		if (category <= 0) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}
		monsterMasterData[] candidates = GetNikotamaMonsterIdsByCategory(category);
		if (candidates.Length <= 0) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}

		// 保護対象（合成に使われるのは回避）

		if (protectedIds == null) {
			// A null list is replaced with an empty one, so the scan below needs no null check and
			// protects nothing.
			protectedIds = new int[]{};
		}

		List<userMonsterData> monsterList = new List<userMonsterData>();

		// SortWeight is written onto the shared user monster records themselves. The values stay
		// in place after this method returns and may be overwritten by other methods in this
		// class.
		foreach (KeyValuePair<int, userMonsterData> enumTemp in masterDataManager.Instance.userMonster.monsterDataList)
		{
			int i;
			for (i = 0; i < protectedIds.Length; i ++) {
				if (protectedIds[i] == enumTemp.Value.UserMonsterId) {
					break;
				}
			}
			// i reaches Length only when no protected id matched, so protected monsters are left
			// out of the list entirely.
			if (i >= protectedIds.Length) {
				for (int j = 0; j < candidates.Length; j ++) {
					if (enumTemp.Value.MonsterId == candidates[j].MonsterId) {
						// The leader test runs before the in-use test, so a leader that is also in
						// use still gets -2.
						if (enumTemp.Value.UserMonsterId == masterDataManager.Instance.userDataInfo.LeaderUserMonsterId) {
							enumTemp.Value.SortWeight = -2;
						} else if (masterDataManager.Instance.userMonster.checkMonsterDataInUse(enumTemp.Value.UserMonsterId)) {
							enumTemp.Value.SortWeight = -1;
						} else {
							enumTemp.Value.SortWeight = 1000 * candidates[j].EvolutionStep + enumTemp.Value.Level;
						}
						monsterList.Add(enumTemp.Value);
					}
				}
			}
		}

		if (monsterList.Count <= 0) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}

		// 優先順にソート

		userMonsterData[] sortedMonsters = monsterList.ToArray();

		// indexMax keeps the smallest weight found in each pass, so the order is ascending.
		// Example: weights 2001, -1, 1005 become -1, 1005, 2001.
		for (int i = 0; i < sortedMonsters.Length - 1; i ++) {
			int indexMax = i;
			for (int j = i + 1; j < sortedMonsters.Length; j ++) {
				if (sortedMonsters[indexMax].SortWeight > sortedMonsters[j].SortWeight) {
					indexMax = j;
				}
			}
			if (indexMax != i) {
				// swap
				userMonsterData temp = sortedMonsters[indexMax];
				sortedMonsters[indexMax] = sortedMonsters[i];
				sortedMonsters[i] = temp;
			}
		}

		// 優先順最上位が対象を返す

		bool isError = false;

		// Negative weights sort first, so the loop walks past them to the lowest positive weight.
		// Example: -2, -1, 1005, 2001 returns the 1005 monster. When only -1 entries exist,
		// IN_PARTY is returned.
		for (int i = 0; i < sortedMonsters.Length; i ++) {
			if (sortedMonsters[i].SortWeight > 0) {
				return sortedMonsters[i].UserMonsterId;
			}
			// A leader candidate (-2) decides the favorite error over the in-party error when no
			// free candidate exists.
			if (sortedMonsters[i].SortWeight == -2) {
				isError = true;
			}
		}
		if (isError) {
			return NIKOTAMA_ERROR_IN_FAVORITE;
		}
		return NIKOTAMA_ERROR_IN_PARTY;
	}

	/** 人喰い（ニコタマ）のモンスターの相方を取得（強化用）
	 *
	 *  @param userMonsterId			モンスターの particular id
	 *  @param isIgnorePartyFavorite	パーティ、お気に入りを無視するかどうか
	 *  @return 成功： 相方の particular id, 失敗： NIKOTAMA_ERROR_NO_MATCH が返る
	 */
    public static int CheckNikotamaPartnerMonsterForEnhance(int userMonsterId, bool isIgnorePartyFavorite = false)
	{
		// 条件チェック

		userMonsterData baseMonster = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId);
		// Same NO_MATCH rules for the base monster as CheckNikotamaPartnerMonster.
		if (baseMonster == null) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}
		monsterMasterData baseMonsterMaster = masterDataManager.Instance.getMonsterMasterData(baseMonster.MonsterId);
		if (baseMonsterMaster == null || !baseMonsterMaster.IsNikotamaMonster) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}

		// The partner category and the candidate masters are found the same way as in
		// CheckNikotamaPartnerMonster.
		int category = GetNikotamaPartnerCategory(baseMonsterMaster.MonsterCategoryId);
		if (category <= 0) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}
		monsterMasterData[] candidates = GetNikotamaMonsterIdsByCategory(category);
		if (candidates.Length <= 0) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}

		List<userMonsterData> monsterList = new List<userMonsterData>();

		// There is no protected list here. When the ignore flag is false, whichever leader or
		// in-use match comes first in dictionary order ends the search.
		foreach (KeyValuePair<int, userMonsterData> enumTemp in masterDataManager.Instance.userMonster.monsterDataList)
		{
			for (int i = 0; i < candidates.Length; i ++) {
				if (enumTemp.Value.MonsterId == candidates[i].MonsterId) {
					// Unless told to ignore, a leader or in-use partner is returned at once, ahead
					// of any weighted choice.
					if (!isIgnorePartyFavorite) {
						// パーティ、お気に入りに存在すればそのまま返す
						if (enumTemp.Value.UserMonsterId == masterDataManager.Instance.userDataInfo.LeaderUserMonsterId) {
							return enumTemp.Value.UserMonsterId;
						}
						if (masterDataManager.Instance.userMonster.checkMonsterDataInUse(enumTemp.Value.UserMonsterId)) {
							return enumTemp.Value.UserMonsterId;
						}
					}
					// 逆順ソートのための重みを付けておく
					enumTemp.Value.SortWeight = 1000 * candidates[i].EvolutionStep + enumTemp.Value.Level;
					monsterList.Add(enumTemp.Value);
				}
			}
		}

		// When isIgnorePartyFavorite is true, leader and in-use monsters join the list and can win
		// on weight like any other monster.
		if (monsterList.Count <= 0) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}

		// 優先順にソート

		userMonsterData[] sortedMonsters = monsterList.ToArray();

		// 逆順ソート
		int indexMax = 0;
		// Single max-scan: the highest 1000*EvolutionStep+Level wins; the first seen wins ties.
		for (int i = 1; i < sortedMonsters.Length; i ++) {
			if (sortedMonsters[indexMax].SortWeight < sortedMonsters[i].SortWeight) {
				indexMax = i;
			}
		}
		// 最上位を返す
		return sortedMonsters[indexMax].UserMonsterId;
	}

	/** 人喰い（ニコタマ）のモンスターの相方を取得（進化合成用）
	 *
	 *  @param userMonsterId			モンスターの particular id
	 *  @return 成功： 相方の particular id, 失敗： NIKOTAMA_ERROR_NO_MATCH が返る
	 */
    public static int CheckNikotamaPartnerMonsterForFusion(int userMonsterId)
	{
		// 条件チェック

		userMonsterData baseMonster = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId);
		// Same base-monster checks as the other partner finders.
		if (baseMonster == null) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}
		monsterMasterData baseMonsterMaster = masterDataManager.Instance.getMonsterMasterData(baseMonster.MonsterId);
		if (baseMonsterMaster == null || !baseMonsterMaster.IsNikotamaMonster) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}

		// Fusion has exactly one candidate master: the base's EvolutionFusionMaterialID.
		monsterMasterData[] candidates = new monsterMasterData[1];
		// There is no category lookup here, so GetNikotamaPartnerCategory plays no part in the
		// fusion choice.
		candidates[0] = masterDataManager.Instance.getMonsterMasterData(baseMonsterMaster.EvolutionFusionMaterialID);
		if (candidates[0] == null) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}

		// 保護対象（合成に使われるのは回避）

		List<userMonsterData> monsterList = new List<userMonsterData>();

		foreach (KeyValuePair<int, userMonsterData> enumTemp in masterDataManager.Instance.userMonster.monsterDataList)
		{
			// The in-use test runs before the leader test, the reverse of
			// CheckNikotamaPartnerMonster, so a leader that is also in use gets weight 1.
			for (int i = 0; i < candidates.Length; i ++) {
				if (enumTemp.Value.MonsterId == candidates[i].MonsterId) {
					// In-use monsters get 1 and the leader 2, and neither is added to monsterList,
					// so every listed entry has weight -Level. The selection sort puts the highest
					// level first, and the return loop picks it.
					if (masterDataManager.Instance.userMonster.checkMonsterDataInUse(enumTemp.Value.UserMonsterId)) {
						enumTemp.Value.SortWeight = 1;
					} else if (enumTemp.Value.UserMonsterId == masterDataManager.Instance.userDataInfo.LeaderUserMonsterId) {
						enumTemp.Value.SortWeight = 2;
					} else {
						// 逆順ソートのための重みを付けておく（パーティ、お気に入りは対象外）
						enumTemp.Value.SortWeight = -enumTemp.Value.Level;
						monsterList.Add(enumTemp.Value);
					}
				}
			}
		}

		if (monsterList.Count <= 0) {
			return NIKOTAMA_ERROR_NO_MATCH;
		}

		// 優先順にソート

		userMonsterData[] sortedMonsters = monsterList.ToArray();

		// 逆順ソート
		for (int i = 0; i < sortedMonsters.Length - 1; i ++) {
			// Sorting the weights (-Level) in ascending order puts the highest level first. Levels
			// 10, 30 and 20 give weights -10, -30 and -20, so the order becomes 30, 20, 10.
			int indexMax = i;
			for (int j = i + 1; j < sortedMonsters.Length; j ++) {
				if (sortedMonsters[indexMax].SortWeight > sortedMonsters[j].SortWeight) {
					indexMax = j;
				}
			}
			if (indexMax != i) {
				// swap
				userMonsterData temp = sortedMonsters[indexMax];
				sortedMonsters[indexMax] = sortedMonsters[i];
				sortedMonsters[i] = temp;
			}
		}

		// 最上位が対象を返す
		bool isError = false;

		// Entries with weight 1 or 2 never reach monsterList, so isError stays false and the
		// in-party error code below is never returned from here.
		for (int i = 0; i < sortedMonsters.Length; i ++) {
			if (sortedMonsters[i].SortWeight < 0) {
				return sortedMonsters[i].UserMonsterId;
			}
			if (sortedMonsters[i].SortWeight == 1) {
				isError = true;
			}
		}
		if (isError) {
			return NIKOTAMA_ERROR_IN_PARTY;
		}
		return NIKOTAMA_ERROR_IN_FAVORITE;
	}

	/// <summary>
	/// Looks through the ultimate-evolution pairs: if either material has the given category,
	/// returns the other material's category. Returns 0 when nothing matches; callers treat 0 or
	/// less as no partner.
	/// </summary>
	private static int GetNikotamaPartnerCategory(int categoryId)
	{
		evolutionUltimateMasterData[] masterDatas = masterDataManager.Instance.evolutionUltimateMasterDataList.ToArray();

		// Pairs are read in list order and the first match wins. Within a pair, the Material1 side
		// is tested first. If both materials share the category, that same category is returned.
		// Example: categories 4 and 7 in a pair map 4 to 7 and 7 to 4.
		foreach (evolutionUltimateMasterData masterData in masterDatas) {
			monsterMasterData monsterData;
			monsterData = masterDataManager.Instance.getMonsterMasterData(masterData.Material1ID);
			if (monsterData != null && monsterData.MonsterCategoryId == categoryId) {
				monsterData = masterDataManager.Instance.getMonsterMasterData(masterData.Material2ID);
				if (monsterData != null) {
					return monsterData.MonsterCategoryId;
				}
			}
			monsterData = masterDataManager.Instance.getMonsterMasterData(masterData.Material2ID);
			if (monsterData != null && monsterData.MonsterCategoryId == categoryId) {
				monsterData = masterDataManager.Instance.getMonsterMasterData(masterData.Material1ID);
				if (monsterData != null) {
					return monsterData.MonsterCategoryId;
				}
			}
		}

		return 0;
	}

	private static monsterMasterData[] GetNikotamaMonsterIdsByCategory(int categoryId)
	{
		// Returns master data objects built from the query rows, not plain ids. No rows give an
		// empty array, which callers treat as NO_MATCH.
		List<monsterMasterData> ids = new List<monsterMasterData>();
		List<Dictionary<string, object>> records = SqlMgr.GetMonsterRecordsWithCategoryAndIsNikotama(categoryId);
		foreach (Dictionary<string, object> record in records) {
			// The makeInstance arguments are passed as fixed values for every record.
			ids.Add(monsterMasterData.makeInstance(record, true, 0));
		}
		return ids.ToArray();
	}

	/** モンスターに対する食材の妥当性を判定
	 */
	public static bool CheckSkillUpMonsterMatch(int baseMonsterId, int skillMonsterId)
	{
		monsterMasterData skillMonster = masterDataManager.Instance.getMonsterMasterData(skillMonsterId);
		if (skillMonster == null) {
			// 食材情報がない
			return false;
		}
		// A non-SKILL food monster must have a skill of its own to qualify.
		if (skillMonster.Tribe != (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL) {
			if (skillMonster.ActionSkillId <= 0) {
				// スキルも進化素材もない
				return false;
			}
		}
		// The base monster is looked up only after the food monster qualifies, so a missing base
		// record matters only for a qualifying food monster.
		monsterMasterData baseMonster = masterDataManager.Instance.getMonsterMasterData(baseMonsterId);
		if (baseMonster == null) {
			return false;
		}
		// 相方にスキルがあればそのカテゴリが比較対象
		if (baseMonster.ActionSkillId > 0) {
			if (baseMonster.ActionSkillId == skillMonster.ActionSkillId) {
				// スキルが一致
				return true;
			}
			// Compares the monsters' MonsterCategoryId fields, not the category of their skills.
			if (baseMonster.MonsterCategoryId == skillMonster.MonsterCategoryId) {
				// スキルカテゴリが一致
				return true;
			}
			// Only SKILL-tribe food reaches a match through this rule: same Attribute and a Rare
			// equal to or above the base's. With base Rare 4, food of Rare 4 matches and food of
			// Rare 3 does not.
			if (skillMonster.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL &&
				skillMonster.Attribute == baseMonster.Attribute &&
				skillMonster.Rare >= baseMonster.Rare) {
				// 進化素材が同属性同レアかレア以上
				return true;
			}
			return false;
		}
		// スキルがなければ対象外
		return false;
	}

	/// <summary>
	/// Not the inverse of CheckSkillUpMonsterMatch. Non-SKILL food or missing data gives false here
	/// as well, so both checks can return false for the same pair.
	/// </summary>
	public static bool CheckSkillUpMonsterUnmatch(int baseMonsterId, int skillMonsterId)
	{
		monsterMasterData skillMonster = masterDataManager.Instance.getMonsterMasterData(skillMonsterId);
		if (skillMonster == null) {
			// 食材情報がない
			return false;
		}
		if (skillMonster.Tribe != (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL) {
			// 進化素材じゃない
			return false;
		}
		monsterMasterData baseMonster = masterDataManager.Instance.getMonsterMasterData(baseMonsterId);
		if (baseMonster == null) {
			// 相方モンスター情報がない
			return false;
		}
		// Reports a mismatch only for SKILL-tribe food: a different attribute or a lower rarity
		// than the base.
		if (skillMonster.Attribute != baseMonster.Attribute) {
			// 進化素材で属性違い
			return true;
		}
		if (skillMonster.Rare < baseMonster.Rare) {
			// 進化素材でレア違い
			return true;
		}
		return false;
	}

	// ダンジョンに関する情報をチェック

	public static int GetExpForDungeonStart(DungeonStartData startData)
	{
		// Sums only each floor's Exp field. Monster drops add nothing here.
		int totalExp = 0;
		DungeonFloor[] floors = startData.Floors;
		foreach (DungeonFloor floor in floors) {
			totalExp = totalExp + floor.Exp;
		}
		return totalExp;
	}

	public static int GetGoldForDungeonStart(DungeonStartData startData)
	{
		// Only GAME_MONEY drops count, each by AssetNum. Drops of 100 and 50 across two floors
		// give 150.
		int totalGold = 0;
		DungeonFloor[] floors = startData.Floors;
		foreach (DungeonFloor floor in floors) {
			DungeonFloorMonster[] monsters = floor.Monsters;
			foreach (DungeonFloorMonster monster in monsters) {
				AssetData[] assets = monster.Drops;
				foreach (AssetData asset in assets) {
					if (asset.AssetCategoryId == AssetData.CATEGORY.GAME_MONEY) {
						totalGold = totalGold + asset.AssetNum;
					}
				}
			}
		}
		return totalGold;
	}

	/// <summary>
	/// The first pass sizes the array so the second pass can fill it with copies in floor, monster,
	/// drop order.
	/// </summary>
	public static AssetData[] GetAssetsForDungeonStart(DungeonStartData startData)
	{
		int totalNum = 0;
		DungeonFloor[] floors = startData.Floors;
		foreach (DungeonFloor floor in floors) {
			DungeonFloorMonster[] monsters = floor.Monsters;
			foreach (DungeonFloorMonster monster in monsters) {
				totalNum = totalNum + monster.Drops.Length;
			}
		}
		int index = 0;
		AssetData[] assets = new AssetData[totalNum];
		foreach (DungeonFloor floor in floors) {
			DungeonFloorMonster[] monsters = floor.Monsters;
			foreach (DungeonFloorMonster monster in monsters) {
				AssetData[] assetsTemp = monster.Drops;
				foreach (AssetData asset in assetsTemp) {
					// Each entry is a new AssetData built from the drop's three fields, not the
					// drop object itself. index ends equal to totalNum because both passes walk
					// the same arrays.
					assets[index ++] = new AssetData(asset.AssetCategoryId, asset.AssetValue, asset.AssetNum);
				}
			}
		}
		return assets;
	}

	public static CheckEvolutionForDungeonResult GetEvolutionInfoForDungeonResult()
	{
		// Works on the dungeon start data currently held in worldQuestData, so the result reflects
		// the last started dungeon.
		DungeonStartData startData = masterDataManager.Instance.worldQuestData.dungeonStartData;
		AssetData[] assets = GetAssetsForDungeonStart(startData);

		EVOLUTION_TYPE type = EVOLUTION_TYPE.NORMAL;
		// Event-normal dungeons list skill-evolution materials; every other type lists normal
		// evolution materials.
		if (GameManager.instance.CheckSelectDungeonType(WorldDungeonMasterData.DUNGEON_TYPE.EVENT_NORMAL)) {
			type = EVOLUTION_TYPE.SKILL;
		}

		List<int> ids = new List<int>();
		// Non-monster drops are ignored. A master dropped twice appears twice in ids.
		for (int i = 0; i < assets.Length; i ++) {
			if (assets[i].AssetCategoryId == AssetData.CATEGORY.MONSTER) {
				// モンスターの種類をチェック
				monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(assets[i].AssetValue);
				if (monsterData != null) {
					switch (type) {
					case EVOLUTION_TYPE.NORMAL:
						if (monsterData.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION) {
							ids.Add(monsterData.MonsterId);
						}
						break;
					case EVOLUTION_TYPE.SKILL:
						if (monsterMasterData.isSkillEvolutionMaterial((monsterMasterData.MONSTER_TRIBE)monsterData.Tribe)) {
							ids.Add(monsterData.MonsterId);
						}
						break;
					}
				}
			}
		}

		// With no matching drop, a default result is returned and MonsterIds is left unset.
		if (ids.Count <= 0) {
			return new CheckEvolutionForDungeonResult();
		}
		int[] monsterIds = ids.ToArray();

		return new CheckEvolutionForDungeonResult () {
			MonsterIds = monsterIds,
			MonsterList = CreateCEFM_MonsterList(monsterIds, -1, type)
		};
	}

	/// <summary>
	/// Mirrors the check list into CEFM items while keeping order and lengths. Each monster's
	/// material list is converted and assigned after the item is constructed.
	/// </summary>
	private static CEFM_MonsterList CreateCEFM_MonsterList(int[] ids, int pickNum, EVOLUTION_TYPE type)
	{
		CheckEvolutionMonsterList checkMonsterList = CreateCheckEvolutionMonsterList(ids, pickNum, type);
		CheckEvolutionMonsterListItem[] checkMonsters = checkMonsterList.Monsters;
		CEFM_MonsterList cefmList = new CEFM_MonsterList();
		CEFM_MonsterListItem[] cefmMonsters = new CEFM_MonsterListItem[checkMonsters.Length];
		for (int i = 0; i < checkMonsters.Length; i ++) {
			CheckEvolutionMaterialListItem[] checkMaterials = checkMonsters[i].materialList.Materials;
			CEFM_MaterialList cefmMaterialList = new CEFM_MaterialList();
			CEFM_MaterialListItem[] cefmMaterials = new CEFM_MaterialListItem[checkMonsters[i].materialList.Materials.Length];
			for (int j = 0; j < checkMaterials.Length; j ++) {
				cefmMaterials[j] = new CEFM_MaterialListItem(checkMaterials[j]);
			}
			cefmMaterialList.Materials = cefmMaterials;
			CEFM_MonsterListItem cefmMonster = new CEFM_MonsterListItem(checkMonsters[i]);
			cefmMonster.materialList = cefmMaterialList;
			cefmMonsters[i] = cefmMonster;
		}
		cefmList.Monsters = cefmMonsters;
		return cefmList;
	}

	public static CheckEvolutionForWeeklyDungeon GetEvolutionInfoForWeeklyDungeon()
	{
		return GetEvolutionInfoForDunngeonEvolutionMaterial(3);
	}

	public static CheckEvolutionForWeeklyDungeon GetEvolutionInfoForSealDungeon()
	{
		return GetEvolutionInfoForDunngeonEvolutionMaterial(5);
	}

	public static CheckEvolutionForWeeklyDungeon GetEvolutionInfoForSealGodDungeon()
	{
		return GetEvolutionInfoForDunngeonEvolutionMaterial(6);
	}

	public static CheckEvolutionForWeeklyDungeon GetEvolutionInfoForDunngeonEvolutionMaterial(int dungeonType)
	{
		return new CheckEvolutionForWeeklyDungeon ();
	}

	public static CheckEvolutionDungeonListItem GetEvolutionInfoForDunngeon(int dungeonId)
	{
		// Only the first entry with a matching DungeonId is used. With no match, the default item
		// comes back empty.
		DungeonEvolutionMaterial[] evolutionMaterial = masterDataManager.Instance.worldQuestData.dungeonEvolutionMaterials;

		CheckEvolutionDungeonListItem retVal = new CheckEvolutionDungeonListItem ();
		for (int i = 0; i < evolutionMaterial.Length; i ++) {
			if (dungeonId == evolutionMaterial[i].DungeonId) {
				// The world dungeon master record is read without a null check, so the dungeon id
				// must have a record.
				WorldDungeonMasterData worldDungeonMasterData = masterDataManager.Instance.getWorldDungeonMasterData(dungeonId);
				retVal.DungeonId = worldDungeonMasterData.WorldDungeonID;
				retVal.DungeonName = worldDungeonMasterData.Name;
				retVal.Level = worldDungeonMasterData.Level;
				// 種族ごとに抽出する
				int[] ids11 = PickUpMonsterIdsByTribe(evolutionMaterial[i].MaterialMonsterIds, (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL);
				int[] ids12 = PickUpMonsterIdsByTribe(evolutionMaterial[i].MaterialMonsterIds, (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION);
				int[] ids13 = PickUpMonsterIdsByTribe(evolutionMaterial[i].MaterialMonsterIds, (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE);
				int[] ids14 = PickUpMonsterIdsByTribe(evolutionMaterial[i].MaterialMonsterIds, (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE);
				// The groups are joined in the order evolution, enhance, sale, skill, each already
				// ordered by rarity. Materials of any other tribe are dropped.
				int idsNum = ids12.Length + ids13.Length + ids14.Length + ids11.Length;
				// Only the first five ids of this combined list become MaterialItems. With fewer
				// ids, the remaining slots are empty items.
				int[] ids1 = new int[idsNum];
				int index = 0;
				for (int j = 0; j < ids12.Length; j ++) {
					ids1[index ++] = ids12[j];
				}
				for (int j = 0; j < ids13.Length; j ++) {
					ids1[index ++] = ids13[j];
				}
				for (int j = 0; j < ids14.Length; j ++) {
					ids1[index ++] = ids14[j];
				}
				for (int j = 0; j < ids11.Length; j ++) {
					ids1[index ++] = ids11[j];
				}

				// Lower is false here, so skill-evolution lists match owners whose skill rank is
				// at or above the material's.
				retVal.MaterialItems = CreateCheckEvolutionMaterialListItems(ids1, 5, false);

				break;
			}
		}
		return retVal;
	}

	private static string GetDailyDungeonStageName(WorldQuestData.DAILY_DUNGEON_TYPE type)
	{
		// Any type outside the six day values keeps STAGE_TYPE.NONE. The scan below then matches
		// only a stage whose Type equals that value, or else returns an empty string.
		WorldStageMasterData.STAGE_TYPE stageType = WorldStageMasterData.STAGE_TYPE.NONE;
		switch (type) {
		case WorldQuestData.DAILY_DUNGEON_TYPE.MONDAY:
			stageType = WorldStageMasterData.STAGE_TYPE.DAILY_MONDAY;
			break;
		case WorldQuestData.DAILY_DUNGEON_TYPE.TUESDAY:
			stageType = WorldStageMasterData.STAGE_TYPE.DAILY_TUESDAY;
			break;
		case WorldQuestData.DAILY_DUNGEON_TYPE.WEDNESDAY:
			stageType = WorldStageMasterData.STAGE_TYPE.DAILY_WEDNESDAY;
			break;
		case WorldQuestData.DAILY_DUNGEON_TYPE.THURSDAY:
			stageType = WorldStageMasterData.STAGE_TYPE.DAILY_THURSDAY;
			break;
		case WorldQuestData.DAILY_DUNGEON_TYPE.FRIDAY:
			stageType = WorldStageMasterData.STAGE_TYPE.DAILY_FRIDAY;
			break;
		case WorldQuestData.DAILY_DUNGEON_TYPE.SATURDAY_SUNDAY:
			stageType = WorldStageMasterData.STAGE_TYPE.DAILY_SATURDAY_SUNDAY;
			break;
		}

		// Returns the name of the first stage of that type in list order.
		WorldStageMasterData[] stages = masterDataManager.Instance.worldStageMasterDataList.ToArray();
		foreach (WorldStageMasterData data in stages)
		{
			if (data.Type == (int)stageType) {
				return data.Name;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Uses the daily dungeon type currently held in worldQuestData.
	/// </summary>
	private static string GetDailyDungeonStageName()
	{
		return GetDailyDungeonStageName(
			masterDataManager.Instance.worldQuestData.dailyDungeonType);
	}

	private static int[] PickUpMonsterIdsByTribeRange(int[] _ids, int tribeLower, int tribeUpper)
	{
		// 重複防止のためのコピー
		int[] _ids2 = Misc.DuplicateData(_ids);
		// Ids without a master record or outside the inclusive tribe range are zeroed in the copy
		// and then compacted out. Example: [11, 12, 13] with only 12 in range gives [12]. An input
		// id of 0 is always dropped.
		int validNum = 0;
		for (int i = 0; i < _ids2.Length; i ++) {
			monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(_ids2[i]);
			if (monsterData != null && tribeLower <= monsterData.Tribe && monsterData.Tribe <= tribeUpper) {
				validNum ++;
			} else {
				_ids2[i] = 0;
			}
		}
		int index = 0;
		int[] _ids1 = new int[validNum];
		for (int i = 0; i < _ids2.Length; i ++) {
			if (_ids2[i] != 0) {
				_ids1[index ++] = _ids2[i];
			}
		}
		return AdjustMonsterIdsForRarity(_ids1);
	}

	private static int[] PickUpMonsterIdsByTribe(int[] _ids, int tribe)
	{
		return PickUpMonsterIdsByTribeRange(_ids, tribe, tribe);
	}

	private static int[] AdjustMonsterIdsForRarity(int[] cand)
	{
		// cand is sorted in place, from the highest id down, before rarity is applied.
		int length = cand.Length;
		// 逆順ソート
		for (int i = 0; i < cand.Length - 1; i ++) {
			int indexMax = i;
			for (int j = i + 1; j < cand.Length; j ++) {
				if (cand[indexMax] < cand[j]) {
					indexMax = j;
				}
			}
			if (indexMax != i) {
				// swap
				int temp = cand[indexMax]; cand[indexMax] = cand[i]; cand[i] = temp;
			}
		}
		// レアリティ抽出
		int[] rares = new int[length];
		// rares runs parallel to the sorted cand, and each pick sets its entry to -1. Example: ids
		// 30 (Rare 3), 20 (Rare 5) and 10 (Rare 5) come out as 20, 10, 30.
		for (int i = 0; i < length; i ++) {
			monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(cand[i]);
			// Throws if an id has no master record; callers filter ids by a non-null master lookup
			// before reaching here.
			rares[i] = monsterData.Rare;
		}
		// ソートしたレアリティで最適化されたインデックスを抽出する
		int[] indexSorted = new int[length];
		// The inner loop starts at j = 0, not i, so every slot scans the whole array; consumed
		// entries are skipped only because their rare was set to -1.
		for (int i = 0; i < length; i ++) {
			int indexMax = i;
			for (int j = 0; j < length; j ++) {
				if (rares[indexMax] < rares[j]) {
					indexMax = j;
				}
			}
			indexSorted[i] = cand[indexMax];
			rares[indexMax] = -1;
		}
		return indexSorted;
	}

	/// <summary>
	/// Always returns pickNum items; slots beyond ids.Length are empty items with default fields.
	/// </summary>
	private static CheckEvolutionMaterialListItem[] CreateCheckEvolutionMaterialListItems(int[] ids, int pickNum, bool Lower = true)
	{
		CheckEvolutionMaterialListItem[] retVal = new CheckEvolutionMaterialListItem[pickNum];
		for (int i = 0; i < pickNum; i ++) {
			retVal[i] = new CheckEvolutionMaterialListItem ();
			if (i < ids.Length) {
				// The master record is used without a null check, so it relies on the ids having
				// been filtered by master lookup first.
				monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData (ids [i]);
				retVal [i].MonsterMasterId = ids [i];
				// Num is the total owned count of that material, with no free or in-use split.
				retVal [i].Num = masterDataManager.Instance.userMonster.countMonsterByMasterId (ids [i]);

				retVal [i].Rare = monsterData.Rare;
				retVal [i].Exp = monsterData.ExpValue;
				retVal [i].Description = monsterData.ShortExplanation;

				// 素材用のモンスター一覧を設定
				if (monsterData.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_EVOLUTION) {
					retVal [i].Type = CheckEvolutionMaterialListItem.MATERIAL_TYPE.EVOLUTION;
					int[] temp = new int[] { ids [i] };
					retVal [i].MonsterList = CreateCheckEvolutionMonsterList (temp, -1, EVOLUTION_TYPE.NORMAL);
				} else if (monsterData.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_ENHANCE) {
					retVal [i].Type = CheckEvolutionMaterialListItem.MATERIAL_TYPE.ENHANCE;
				} else if (monsterData.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SALE) {
					retVal [i].Type = CheckEvolutionMaterialListItem.MATERIAL_TYPE.SALE;
				} else if (monsterMasterData.isSkillEvolutionMaterial((monsterMasterData.MONSTER_TRIBE)monsterData.Tribe)) {
					retVal [i].Type = CheckEvolutionMaterialListItem.MATERIAL_TYPE.SKILL_EVOLUTION;
					int[] temp = new int[] { ids [i] };
					retVal [i].MonsterList = CreateCheckEvolutionMonsterList (temp, -1, EVOLUTION_TYPE.SKILL, Lower);
				}
			}
		}
		return retVal;
	}

	private static CheckEvolutionMonsterList CreateCheckEvolutionMonsterList(int[] ids, int pickNum, EVOLUTION_TYPE type, bool Lower = true)
	{
		// ids is passed on as the focus ids, so each listed monster marks which of its materials
		// are among ids.
		int[] pickedIds = PickUpMonstersForEvolution(ids, pickNum, type, Lower);
		CheckEvolutionMonsterListItem[] templist = new CheckEvolutionMonsterListItem[pickedIds.Length];
		for (int i = 0; i < pickedIds.Length; i ++) {
			templist[i] = CreateEvolutionMonsterListItem(pickedIds[i], ids);
		}
		return new CheckEvolutionMonsterList () {
			Monsters = templist
		};
	}

	/// <summary>
	/// Scores every owned monster into SortWeight, overwriting any earlier value, and keeps only
	/// those with a positive score. Weight = best party slot weight + Rare. Slot weight is
	/// 1000*(5-DeckId) plus 500..100 for slots 1..5, so deck 1 slot 1 scores 4500 and a monster in
	/// no party scores just its Rare.
	/// </summary>
	private static int[] PickUpMonstersForEvolution(int[] ids, int pickNum, EVOLUTION_TYPE type, bool Lower = true)
	{
		// モンスター所持情報を取得
		Dictionary<int, userMonsterData> monsterList = masterDataManager.Instance.userMonster.monsterDataList;
		// パーティの情報
		List<userMonsterPartyData> monsterPartyList = masterDataManager.Instance.userMonster.monsterPartyDataList;
		foreach (KeyValuePair<int, userMonsterData> enumTemp in monsterList)
		{
			// The master record is used without a null check for every owned monster.
			monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(enumTemp.Value.MonsterId);
			// Reset to -1 first so monsters skipped by a continue below stay excluded by the
			// SortWeight > 0 filter.
			enumTemp.Value.SortWeight = -1;
			// -1 marks "no material loop ran"; the check after the switch treats it, or running
			// off the end of ids, as no match.
			int materialIndex = -1;
			switch (type) {
			case EVOLUTION_TYPE.NORMAL:
				// 進化素材にしないモンスターを外す
				if (monsterData.EvolutionAfterID <= 0) {
					continue;
				}
				// 進化素材に合致しているか
				for (materialIndex = 0; materialIndex < ids.Length; materialIndex ++) {
					if (monsterData.EvolutionMaterial1ID == ids[materialIndex]) {
						break;
					}
					if (monsterData.EvolutionMaterial2ID == ids[materialIndex]) {
						break;
					}
					if (monsterData.EvolutionMaterial3ID == ids[materialIndex]) {
						break;
					}
					if (monsterData.EvolutionMaterial4ID == ids[materialIndex]) {
						break;
					}
					if (monsterData.EvolutionMaterial5ID == ids[materialIndex]) {
						break;
					}
				}
				break;
			case EVOLUTION_TYPE.SKILL:
				// 進化素材にしないモンスターを外す
				if (monsterData.Tribe == (int)monsterMasterData.MONSTER_TRIBE.TRIBE_SKILL) {
					continue;
				}
				int myActionSkillId = monsterData.ActionSkillId;
				actionSkillMasterData myskillData = masterDataManager.Instance.getActionSkillMasterData(myActionSkillId);
				if (myskillData == null) {
					continue;
				}
				int myCategoryId = myskillData.CategoryId;
				int myRank = myskillData.Rank;
				// 進化素材に合致しているか
				for (materialIndex = 0; materialIndex < ids.Length; materialIndex ++) {
					monsterMasterData materialData = masterDataManager.Instance.getMonsterMasterData(ids[materialIndex]);
					actionSkillMasterData materialSkillData = masterDataManager.Instance.getActionSkillMasterData(materialData.ActionSkillId);
					int materialCategoryId = materialSkillData.CategoryId;
					int materialRank = materialSkillData.Rank;
					// Lower chooses the direction of the rank test: true accepts materials whose
					// skill rank is at or above this monster's, false accepts those at or below.
					if (materialCategoryId == myCategoryId) {
						// Example: a rank 2 monster with a rank 3 material of the same category is
						// accepted when Lower is true and rejected when it is false.
						if (Lower) {
							if (myRank <= materialRank) {
								break;
							}
						} else {
							if (myRank >= materialRank) {
								break;
							}
						}
					}
				}
				break;
			}
			// Also skips tribes that the switch does not handle, since materialIndex stays -1.
			if (materialIndex == -1 || materialIndex >= ids.Length) {
				continue;
			}

			// パーティ内の位置から重みを求める
			int indexParty = 0;
			// Example: deck 2, slot 3 gives 1000*3 + 300 = 3300, and Rare 4 makes the weight 3304.
			// A monster in no party still qualifies whenever its Rare is positive.
			foreach (userMonsterPartyData item in monsterPartyList)
			{
				int deckWeight = 0;
				if (enumTemp.Value.UserMonsterId == item.UserMonsterId1)
				{
					deckWeight = 1000*(5-item.DeckId) + 500;
				}
				else if (enumTemp.Value.UserMonsterId == item.UserMonsterId2)
				{
					deckWeight = 1000*(5-item.DeckId) + 400;
				}
				else if (enumTemp.Value.UserMonsterId == item.UserMonsterId3)
				{
					deckWeight = 1000*(5-item.DeckId) + 300;
				}
				else if (enumTemp.Value.UserMonsterId == item.UserMonsterId4)
				{
					deckWeight = 1000*(5-item.DeckId) + 200;
				}
				else if (enumTemp.Value.UserMonsterId == item.UserMonsterId5)
				{
					deckWeight = 1000*(5-item.DeckId) + 100;
				}

				// A monster in several parties keeps its highest slot weight.
				if (indexParty < deckWeight)
				{
					indexParty = deckWeight;
				}
			}
			indexParty = indexParty + monsterData.Rare;
			enumTemp.Value.SortWeight = indexParty;
		}

		// 対象になるかどうか
		List<userMonsterData> monsterTempList = new List<userMonsterData>();
		int indexMax = 0;
		// Keeps every monster that matched, in dictionary order, before the weighted pick.
		foreach (KeyValuePair<int, userMonsterData> enumTemp in monsterList)
		{
			if (enumTemp.Value.SortWeight > 0) {
				monsterTempList.Add(enumTemp.Value);
				indexMax ++;
			}
		}

		return GetSortedUserMonsterIds(monsterTempList.ToArray(), pickNum);
	}

	private static CheckEvolutionMonsterListItem CreateEvolutionMonsterListItem(int userMonsterId, int[] focusIds)
	{
		// モンスターの基本情報
		userMonsterData md = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId);
		// Returns null when the user monster has no record.
		if (md == null) {
			return null;
		}
		monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(md.MonsterId);

		int[] materials = new int[] {
			monsterData.EvolutionMaterial1ID,
			monsterData.EvolutionMaterial2ID,
			monsterData.EvolutionMaterial3ID,
			monsterData.EvolutionMaterial4ID,
			monsterData.EvolutionMaterial5ID,
		};
		// The five material slots are read in order. Slots with id 0 or less become default items
		// with no counts.
		int[] materialnNums = new int[] {
			monsterData.EvolutionMaterial1Num,
			monsterData.EvolutionMaterial2Num,
			monsterData.EvolutionMaterial3Num,
			monsterData.EvolutionMaterial4Num,
			monsterData.EvolutionMaterial5Num,
		};
		// 素材の詳細
		CheckEvolutionMaterialList materialList = new CheckEvolutionMaterialList();
		CheckEvolutionMaterialListItem[] materialListTemp = new CheckEvolutionMaterialListItem[materials.Length];
		for (int i = 0; i < materials.Length; i ++) {
			CheckEvolutionMaterialListItem item = new CheckEvolutionMaterialListItem();
			if (materials[i] > 0) {
				// Num counts all owned monsters of the material and NumFree only free ones, so
				// NumFree can be lower than Num.
				int mn = masterDataManager.Instance.userMonster.countMonsterByMasterId(materials[i]);
				int nmn = masterDataManager.Instance.userMonster.countFreeMonsterByMasterId(materials[i]);
				item.MonsterMasterId = materials[i];
				item.NumNeed = materialnNums[i];
				item.Num = mn;
				item.NumFree = nmn;
				// IsDropped is set when the material id appears among the focus ids passed in by
				// the caller.
				for (int j = 0; j < focusIds.Length; j ++) {
					if (item.MonsterMasterId == focusIds[j]) {
						item.IsDropped = true;
						break;
					}
				}
			}
			materialListTemp[i] = item;
		}
		materialList.Materials = materialListTemp;

		CheckEvolutionMonsterListItem retVal = new CheckEvolutionMonsterListItem()
		{
			UserMonsterId = md.UserMonsterId,
			MonsterMasterId = md.MonsterId,
			IsLevelMax = md.IsLevelMax,
			Level = md.Level,
			materialList = materialList
		};

		return retVal;
	}

	/// <summary>
	/// Picks up to pickNum ids by repeated max-search, highest SortWeight first with ties going to
	/// the larger MonsterId. A negative pickNum, or one above the array length, means take all.
	/// Each picked entry is set to -1 so later passes skip it, which leaves the SortWeight of the
	/// passed-in monsters changed.
	/// </summary>
	private static int[] GetSortedUserMonsterIds(userMonsterData[] monsters, int pickNum)
	{
		if (pickNum < 0) {
			pickNum = monsters.Length;
		} else if (pickNum > monsters.Length) {
			pickNum = monsters.Length;
		}
		// With an empty array pickNum becomes 0, so the loop body never reads monsters[0].
		int[] retVal = new int[pickNum];
		for (int num = 0; num < pickNum; num ++) {
			// 逆順ソート
			int indexMax = 0;
			// The scan starts at index 0 every pass, so when all remaining weights are -1 it still
			// returns monsters[0], a repeat.
			for (int index = 1; index < monsters.Length; index ++) {
				// Example: weights 3304 (MonsterId 9), 3304 (MonsterId 7) and 4 are picked in the
				// order MonsterId 9, MonsterId 7, then the weight-4 monster.
				if (monsters[indexMax].SortWeight < monsters[index].SortWeight) {
					indexMax = index;
				} else if (monsters[indexMax].SortWeight == monsters[index].SortWeight) {
					if (monsters[indexMax].MonsterId < monsters[index].MonsterId) {
						indexMax = index;
					}
				}
			}
			retVal[num] = monsters[indexMax].UserMonsterId;
			monsters[indexMax].SortWeight = -1;		// 抽出したものを除外
		}
		return retVal;
	}

	public static CheckEvolutionMaterialMonsterInfo CheckEvolutionMaterialMonster(int masterId)
	{
		// Without a master record, every field keeps its default value.
		CheckEvolutionMaterialMonsterInfo retVal = new CheckEvolutionMaterialMonsterInfo();

		// 素材モンスターの取得
		monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(masterId);
		if (monsterData == null) {
			return retVal;
		}
		retVal.MonsterName = monsterData.MonsterName;
		retVal.MonsterNum = masterDataManager.Instance.userMonster.countMonsterByMasterId(masterId);
		retVal.Rarity = monsterData.Rare;

		monsterDropInfo dropInfo = null;
		// The first drop info for this master id is used. Without one, only name, count and rarity
		// are filled.
		monsterDropInfo[] dropInfoList = masterDataManager.Instance.userMonster.dropInfos;
		for (int i = 0; i < dropInfoList.Length; i ++) {
			if (dropInfoList[i].MonsterId == masterId) {
				dropInfo = dropInfoList[i];
				break;
			}
		}
		if (dropInfo == null) {
			return retVal;
		}

		int stageId = 0;
		string stageName = string.Empty;
		WorldQuestData.DAILY_DUNGEON_TYPE dungeonType = WorldQuestData.DAILY_DUNGEON_TYPE.NONE;

		// ステージ情報の取得
		int[] worldStageIds = dropInfo.StageIds;
		// Stages of any other type leave dungeonType at NONE, and the loop moves on to the next
		// stage id.
		for (int i = 0; i < worldStageIds.Length; i ++) {
			WorldStageMasterData stageData = masterDataManager.Instance.getWorldStageMasterData(worldStageIds[i]);
			if (stageData != null) {
				switch ((WorldStageMasterData.STAGE_TYPE)stageData.Type) {
				case WorldStageMasterData.STAGE_TYPE.DAILY_MONDAY:				// デイリー
					dungeonType = WorldQuestData.DAILY_DUNGEON_TYPE.MONDAY;
					break;
				case WorldStageMasterData.STAGE_TYPE.DAILY_TUESDAY:
					dungeonType = WorldQuestData.DAILY_DUNGEON_TYPE.TUESDAY;
					break;
				case WorldStageMasterData.STAGE_TYPE.DAILY_WEDNESDAY:
					dungeonType = WorldQuestData.DAILY_DUNGEON_TYPE.WEDNESDAY;
					break;
				case WorldStageMasterData.STAGE_TYPE.DAILY_THURSDAY:
					dungeonType = WorldQuestData.DAILY_DUNGEON_TYPE.THURSDAY;
					break;
				case WorldStageMasterData.STAGE_TYPE.DAILY_FRIDAY:
					dungeonType = WorldQuestData.DAILY_DUNGEON_TYPE.FRIDAY;
					break;
				case WorldStageMasterData.STAGE_TYPE.DAILY_SATURDAY_SUNDAY:
					dungeonType = WorldQuestData.DAILY_DUNGEON_TYPE.SATURDAY_SUNDAY;
					break;
				case WorldStageMasterData.STAGE_TYPE.DAILY_SEAL:				// ウィークリー | 封印
					// MAX stands for the seal dungeon; its availability comes from
					// IsSealDungeonReleased below.
					dungeonType = WorldQuestData.DAILY_DUNGEON_TYPE.MAX;
					break;
				}
				// Stops at the first daily or seal stage; stageId stays 0 when none is found, and
				// the dungeon search then matches only dungeons whose WorldStageID is 0.
				if (dungeonType != WorldQuestData.DAILY_DUNGEON_TYPE.NONE) {
					// デイリー | ウィークリーのいずれかが見つかれば終了
					stageId = stageData.WorldStageID;
					stageName = stageData.Name;
					break;
				}
			}
		}
		// ステージからダンジョンの難易度を取得（最初に当たったダンジョンを返す）
		int dungeonId = 0;
		int dungeonTribe = 0;
		string dungeonName = string.Empty;
		string dungeonLevel = string.Empty;
		string dungeonTribeStr = string.Empty;
		int[] dungeonIds = dropInfo.DungeonIds;
		// The first dungeon in DungeonIds that belongs to the chosen stage is used.
		for (int i = 0; i < dungeonIds.Length; i ++) {
			WorldDungeonMasterData dungeonData = masterDataManager.Instance.getWorldDungeonMasterData(dungeonIds[i]);
			if (dungeonData != null && dungeonData.WorldStageID == stageId) {
				dungeonId = dungeonData.WorldDungeonID;
				// Uses only the first tribe of the dungeon.
				dungeonTribe = dungeonData.Tribes[0];
				dungeonName = dungeonData.Name;
				dungeonLevel = dungeonData.Level;
				dungeonTribeStr = masterDataManager.Instance.monsterTribeName[dungeonData.Tribes[0]];
				break;
			}
		}

		retVal.DailyDungeonType = (int)dungeonType;
		retVal.TribeType = dungeonTribe;
		retVal.StageName = stageName;
		retVal.DungeonName = dungeonName;
		retVal.Difficulty = dungeonLevel;
		retVal.Tribe = dungeonTribeStr;

		// ステージが開放されているかを調べる
		if (dungeonType == masterDataManager.Instance.worldQuestData.dailyDungeonType) {
			retVal.IsDungeonEnable = true;
		} else if (dungeonType == WorldQuestData.DAILY_DUNGEON_TYPE.MAX) {
			retVal.IsDungeonEnable = masterDataManager.Instance.IsSealDungeonReleased;
		}

		return retVal;
	}

	public static CheckMonsterDropInfo CheckMonsterDrop(int masterId)
	{
		// Runs the full material lookup and copies only four of its fields.
		CheckEvolutionMaterialMonsterInfo monsterInfo = CheckEvolutionMaterialMonster (masterId);
		return new CheckMonsterDropInfo(){
			DailyDungeonType = monsterInfo.DailyDungeonType,
			StageName = monsterInfo.StageName,
			DungeonName = monsterInfo.DungeonName,
			TribeType = monsterInfo.TribeType
		};
	}

	// ユーザデータの中に不正なデータがあるかをチェックする
	public static string CheckInvalidMonsterInUserData()
	{
		// Entries are appended in dictionary order, each ending with ｜. An unknown id 123 adds
		// "invalid monster id = 123｜".
		string retVal = string.Empty;
		foreach (KeyValuePair<int, userMonsterData> enumTemp in masterDataManager.Instance.userMonster.monsterDataList)
		{
			monsterMasterData monsterData = masterDataManager.Instance.getMonsterMasterData(enumTemp.Value.MonsterId);
			if (monsterData == null) {
				retVal = retVal + "invalid monster id = " + enumTemp.Value.MonsterId + "｜";
			}
		}
		if (retVal.Length > 0) {
			// The user id is appended only when an invalid monster is found; an empty string means
			// every monster has master data.
			retVal = "INVALID MONSTERS !!｜your user id = " + APIAgent.Instance.userId + "｜" + retVal;
		}
		return retVal;
	}

	// スキルのランクが最大になっているかを判定
	public static bool CheckActionSkillRankMax(int monsterUniqueId)
	{
		// A missing user monster reads as not at max rank.
		userMonsterData monsterData = masterDataManager.Instance.userMonster.getMonsterData(monsterUniqueId);
		if (monsterData == null) {
			return false;
		}

		return monsterData.IsActionSkillLevelMax;
	}

	// スキルランクアップ判定
	//   相方の .ActionSkillId に対して、素材のスキルIDが等しいもの
	public static bool CheckActionSkillRankUp(int baseMonsterUniqueId, int[] foodUniqueIds, out int actionSkillId)
	{
		// Set to 0 first so every early return leaves actionSkillId at 0.
		actionSkillId = 0;

		userMonsterData baseMonsterData = masterDataManager.Instance.userMonster.getMonsterData(baseMonsterUniqueId);
		if (baseMonsterData == null) {
			return false;
		}

		// スキル持っていない
		if (baseMonsterData.ActionSkillId <= 0) {
			return false;
		}

		// 既に最大ランク
		if (baseMonsterData.IsActionSkillLevelMax) {
			return false;
		}

		// The first food monster whose skill id matches and that has a next-rank skill sets
		// actionSkillId; food ids with no user data are skipped.
		for (int i = 0; i < foodUniqueIds.Length; i ++) {
			userMonsterData foodMonsterData = masterDataManager.Instance.userMonster.getMonsterData(foodUniqueIds[i]);
			if (foodMonsterData == null) {
				continue;
			}
			if (baseMonsterData.ActionSkillId == foodMonsterData.ActionSkillId) {
				// The next-rank lookup depends only on the base skill. If it is null for the first
				// matching food monster, it is null for all of them, and the loop finds nothing.
				actionSkillMasterData skillData = masterDataManager.Instance.getActionSkillMasterDataForNextRank(baseMonsterData.ActionSkillId);
				if (skillData != null) {
					actionSkillId = skillData.SkillID;
					break;
				}
			}
		}

		// A zero result means no rank-up, even when matching food exists but no next rank is
		// defined.
		return (actionSkillId != 0);
	}

	// スキルミクサー実行可能判定
	public static bool CheckEnableSkillMixiser(int baseMonsterId)
	{
		return false;
	}
}
