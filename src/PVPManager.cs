/*
 * Holds the player-versus-player state in static fields: the league table, the player's own
 * colosseum, and the opponent, history, ranking and revenge lists. Init seeds a battle point,
 * builds the league table, then fills the colosseum lists with random debug teams. Each team's
 * stair count and rarity cap come from the league found for its battle point. The pvp...UpData
 * methods later rebuild these lists from masterDataManager's pvpData. The PUSH, Write, COST and
 * POP methods edit a deck in each stair's stairMonsterListTMP copy, cost it, and then copy it back
 * into stairMonsterList.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPManager : Singleton<PVPManager> {

	/// <summary>
	/// Filled only by pvpMatchingListUpData; Init does not touch it, so it stays null until that
	/// runs.
	/// </summary>
	private static List<ColosseumData> shakeColosseumDataList = null;
	public static List<ColosseumData>	ColosseumShakeList {
		get { return shakeColosseumDataList;}
	}

	/// <summary>
	/// Created by Init through the debug builder; pvpStatusAllUpData and the MyBattlePoint setter
	/// write into it.
	/// </summary>
	private static ColosseumData			myColosseumData;
	public static ColosseumData				MyColosseum {
		get {return myColosseumData;}
	}
	/// <summary>
	/// Init fills it with five debug teams; pvpLogListUpData replaces it with the attack histories.
	/// </summary>
	private static List<ColosseumData>		autoHistoryColosseumDataList;
	public static List<ColosseumData>		autoHistoryColosseumList {
		get {return autoHistoryColosseumDataList;}
	}
	/// <summary>
	/// Init fills it with five debug teams; pvpLogListUpData replaces it with the defense
	/// histories.
	/// </summary>
	private static List<ColosseumData>		searchHistoryColosseumDataList;
	public static List<ColosseumData>		searchHistoryColosseumList {
		get {return searchHistoryColosseumDataList;}
	}
	/// <summary>
	/// Null until pvpRankingUpData runs.
	/// </summary>
	private static List<ColosseumData>		allRankColosseumDataList;
	public static List<ColosseumData>		allRankingList {
		get {return allRankColosseumDataList;}
	}
	private static List<ColosseumData>		friendRankColosseumDataList;
	public static List<ColosseumData>		friendRankingList {
		get {return friendRankColosseumDataList;}
	}
	/// <summary>
	/// Only the debug builder fills it, with five teams at 1500 points.
	/// </summary>
	private static List<ColosseumData>		revengeCallColosseumDataList;
	public static List<ColosseumData>		revengeCallList {
		get {return revengeCallColosseumDataList;}
	}
	/// <summary>
	/// Builds the player's colosseum from the current MyBattlePoint, plus five debug opponents at
	/// 1500 points in each of the auto history, search history and revenge lists.
	/// leagueStairDataList must already exist, because each team's shape is looked up by league.
	/// </summary>
	private static void		DebuggMakeAllColosseumDatas() {
		myColosseumData = DebuggMakeColosseumData(MyBattlePoint);		//5Stair
		autoHistoryColosseumDataList = new List<ColosseumData>();
		int		i;
		for(i = 0; i < 5; i++) {
			ColosseumData colosseumData = DebuggMakeColosseumData(1500);
			autoHistoryColosseumDataList.Add(colosseumData);
		}
		
		searchHistoryColosseumDataList = new List<ColosseumData>();
		for(i = 0; i < 5; i++) {
			ColosseumData colosseumData = DebuggMakeColosseumData(1500);
			searchHistoryColosseumDataList.Add(colosseumData);
		}
		
		revengeCallColosseumDataList = new List<ColosseumData>();
		for(i = 0; i < 5; i++) {
			ColosseumData colosseumData = DebuggMakeColosseumData(1500);
			revengeCallColosseumDataList.Add(colosseumData);
		}

	}

	
	/// <summary>
	/// Counter behind the debug team ids; it is incremented before being returned, so the first id
	/// is 1 and ids keep rising for the life of the process.
	/// </summary>
	private static int		unique = 0;
	private static int GetUniqueID() {
		unique++;
		return unique;
	}
	
	/// <summary>
	/// Builds a random team for battle point bp, with its league taken from the lower
	/// passBattlePointZero thresholds. With bp 1500, S needs 1651 and fails, while A needs 1151 and
	/// matches. The team therefore gets A's five stairs and rarity cap 6, and each stair is filled
	/// from MonsterManager's monster list.
	/// </summary>
	private static ColosseumData		DebuggMakeColosseumData(int bp) {
		ColosseumData	coloData = new ColosseumData();
		coloData.uniqueID = GetUniqueID();
		// The d3 format pads the id to at least three digits, so id 7 gives name007 and id 1234
		// gives name1234.
		coloData.name ="name" + coloData.uniqueID.ToString("d3");
		
		coloData.battlePoint = bp;
		LEAGUE_RANK leagueRank = GetLeagueRankFromBP_ZERO(bp);
		LeagueStairData leagueData = GetLeagueDataFromRank(leagueRank);
		
		coloData.stairDataList = new List<ColosseumStairData>();
		for(int i = 0; i < leagueData.maxStairs; i++) {
			ColosseumStairData colosseumStairData = new ColosseumStairData();
			List<MonsterData> monsterDataList;
			bool	next = true;
			// The source list is fetched once per stair and reused across every retry below.
			List<MonsterData>	monsterDataListTMP = MonsterManager.GetMonsterDataS();
			Debug.Log("=================== PVPManager MM COUNT ==== " + monsterDataListTMP.Count.ToString());
			// Draws three monsters and retries the whole draw if any of them is rarer than the
			// league's maxRare, so a stair is kept only when all its monsters fit the cap. The
			// same monster can be drawn more than once.
			do {
				next = true;
				monsterDataList = new List<MonsterData>();
				int j;
				for(j = 0; j < 3; j++) {
					// With an empty source list no monster is added, so the stair stays empty and
					// the rarity check has nothing to reject.
					if(monsterDataListTMP.Count > 0) {
						// Random.value lies in 0 to 1 inclusive and the cast truncates, so with 10
						// monsters the index is 9 times the value rounded down, from 0 to 9.
						int	index = (int) ((monsterDataListTMP.Count - 1) * Random.value);
						monsterDataList.Add(monsterDataListTMP[index]);							
					}
				}
				
				for(j = 0; j < monsterDataList.Count; j++) {
					MonsterParameter monsterParameter = MonsterManager.GetMonsterParamByMID(monsterDataList[j].monsterId);
					if(monsterParameter.rarity > leagueData.maxRare) {
						next = false;
					}
				}
			} while(!next);
			
			// Stairs are numbered from 1.
			colosseumStairData.stairNum = i + 1;
			colosseumStairData.stairMonsterList = new List<MonsterData>();
			for(int j = 0; j < monsterDataList.Count; j++) {
				colosseumStairData.stairMonsterList.Add(monsterDataList[j]);
			}
			
			coloData.stairDataList.Add(colosseumStairData);
		}
		// The leader is the first monster of the first stair; when there is none, leader stays
		// null.
		if(coloData.stairDataList != null && coloData.stairDataList.Count > 0 && coloData.stairDataList[0].stairMonsterList != null 
				&& coloData.stairDataList[0].stairMonsterList.Count > 0 ) {
		coloData.leader = coloData.stairDataList[0].stairMonsterList[0];
		}
		return coloData;
	}
	
	/// <summary>
	/// Ordered from S down to G with falling thresholds. The rank lookups depend on this order
	/// because they return the first row whose threshold the points reach.
	/// </summary>
	private static List<LeagueStairData>		leagueStairDataList;

	public static List<LeagueStairData>		LeagueStairDataList {
		get { return leagueStairDataList;}
	}

	
	/// <summary>
	/// Builds the eight league rows. GetLeagueRankFromBP reads passBattlePoint, while
	/// GetLeagueRankFromBP_ZERO and the debug team builder read passBattlePointZero.
	/// </summary>
	private static void DebugMakeAllLeagueDatas() {
		leagueStairDataList = new List<LeagueStairData>();
		
		LeagueStairData lsd = new LeagueStairData();
		lsd.name = "Sリーグ";
		lsd.rank = LEAGUE_RANK.RANK_S;
		lsd.passBattlePoint = 3501;
		lsd.passBattlePointZero = 1651;
		lsd.maxStairs = 5;
		lsd.maxRare = 6;
		lsd.maxCost = 2400;
		lsd.bounsGold = 1200;
		lsd.bounsStone = 1;
		leagueStairDataList.Add(lsd);
		
		lsd = new LeagueStairData();
		lsd.name = "Aリーグ";
		lsd.rank = LEAGUE_RANK.RANK_A;
		lsd.passBattlePoint = 2501;
		lsd.passBattlePointZero = 1151;
		lsd.maxStairs = 5;
		lsd.maxRare = 6;
		lsd.maxCost = 2400;
		lsd.bounsGold = 1000;
		lsd.bounsStone = 1;
		leagueStairDataList.Add(lsd);
		
		lsd = new LeagueStairData();
		lsd.name = "Bリーグ";
		lsd.rank = LEAGUE_RANK.RANK_B;
		lsd.passBattlePoint = 1801;
		lsd.passBattlePointZero = 801;
		lsd.maxStairs = 4;
		lsd.maxRare = 5;
		lsd.maxCost = 2000;
		lsd.bounsGold = 700;
		lsd.bounsStone = 1;
		leagueStairDataList.Add(lsd);
		
		lsd = new LeagueStairData();
		lsd.name = "Cリーグ";
		lsd.rank = LEAGUE_RANK.RANK_C;
		lsd.passBattlePoint = 1651;
		lsd.passBattlePointZero = 551;
		lsd.maxStairs = 4;
		lsd.maxRare = 4;
		lsd.maxCost = 1600;
		lsd.bounsGold = 600;
		lsd.bounsStone = 1;
		leagueStairDataList.Add(lsd);
		
		// Leagues D to G leave bounsStone at its default of 0.
		lsd = new LeagueStairData();
		lsd.name = "Dリーグ";
		lsd.rank = LEAGUE_RANK.RANK_D;
		lsd.passBattlePoint = 1501;
		lsd.passBattlePointZero = 351;
		lsd.maxStairs = 3;
		lsd.maxRare = 4;
		lsd.maxCost = 1600;
		lsd.bounsGold = 500;
		leagueStairDataList.Add(lsd);
		
		lsd = new LeagueStairData();
		lsd.name = "Eリーグ";
		lsd.rank = LEAGUE_RANK.RANK_E;
		lsd.passBattlePoint = 1400;
		lsd.passBattlePointZero = 201;
		lsd.maxStairs = 3;
		lsd.maxRare = 3;
		lsd.maxCost = 1200;
		lsd.bounsGold = 400;
		leagueStairDataList.Add(lsd);
		
		lsd = new LeagueStairData();
		lsd.name = "Fリーグ";
		lsd.rank = LEAGUE_RANK.RANK_F;
		lsd.passBattlePoint = 1300;
		lsd.passBattlePointZero = 101;
		lsd.maxStairs = 3;
		lsd.maxRare = 3;
		lsd.maxCost = 1200;
		lsd.bounsGold = 300;
		leagueStairDataList.Add(lsd);
		
		// G sets no passBattlePointZero, so it stays 0 and any battle point of 0 or more matches G
		// in the ZERO lookup.
		lsd = new LeagueStairData();
		lsd.name = "Gリーグ";
		lsd.rank = LEAGUE_RANK.RANK_G;
		lsd.passBattlePoint = 1200;
		lsd.maxStairs = 3;
		lsd.maxRare = 3;
		lsd.maxCost = 1200;
		lsd.bounsGold = 200;
		leagueStairDataList.Add(lsd);
	}

	/// <summary>
	/// Walks the table from S downward and returns the first league whose passBattlePoint bp
	/// reaches. With bp 1600, S 3501, A 2501, B 1801 and C 1651 fail and D 1501 matches, giving
	/// RANK_D. A bp under 1200 matches no row, which leaves i equal to the count and logs an error.
	/// </summary>
	public static LEAGUE_RANK GetLeagueRankFromBP(int bp) {
		int i = 0;
		for(i = 0; i < leagueStairDataList.Count; i++) {
			if(bp >= leagueStairDataList[i].passBattlePoint) {
				break;
			}
		}
		if(i == leagueStairDataList.Count) {
			Debug.LogError("============================PVPManager SERIOUS ERROR!!");
		}
		
		return leagueStairDataList[i].rank;
	}

		
	/// <summary>
	/// Same search against passBattlePointZero. For example, bp 1600 fails S at 1651 and matches A
	/// at 1151, so the debug builder puts both 1600 and 1500 teams in league A.
	/// </summary>
	public static LEAGUE_RANK GetLeagueRankFromBP_ZERO(int bp) {
		int i = 0;
		for(i = 0; i < leagueStairDataList.Count; i++) {
			if(bp >= leagueStairDataList[i].passBattlePointZero) {
				break;
			}
		}
		if(i == leagueStairDataList.Count) {
			Debug.LogError("============================PVPManager SERIOUS ERROR!!");
		}
		
		return leagueStairDataList[i].rank;
	}

	/// <summary>
	/// Linear search by rank; if no row has the rank, an error is logged.
	/// </summary>
	public static LeagueStairData GetLeagueDataFromRank(LEAGUE_RANK rank) {
		int i = 0;
		for(i = 0; i < leagueStairDataList.Count; i++) {
			if(leagueStairDataList[i].rank == rank) {
				break;
			}
		}
		if(i == leagueStairDataList.Count) {
			Debug.LogError("============================PVPManager SERIOUS ERROR!!");
		}
		return leagueStairDataList[i];
	}

	/// <summary>
	/// Returns the row's position in the table, 0 for S through 7 for G; with no match it logs an
	/// error and returns the table count.
	/// </summary>
	public static int GetLeagueDataIndexFromRank(LEAGUE_RANK rank) {
		int i = 0;
		for(i = 0; i < leagueStairDataList.Count; i++) {
			if(leagueStairDataList[i].rank == rank) {
				break;
			}
		}
		if(i == leagueStairDataList.Count) {
			Debug.LogError("============================PVPManager SERIOUS ERROR!!");
		}
		return i;
	}
	
	/// <summary>
	/// Setting it also copies the value into myColosseumData's battlePoint once that object exists.
	/// During Init it does not exist yet, so only the field changes.
	/// </summary>
	private static int			myBattlePoint;
	public static int			MyBattlePoint {
		get {
			return myBattlePoint;
		}
		set {
			myBattlePoint = value;
			if( myColosseumData != null ){
				myColosseumData.battlePoint = myBattlePoint;
			}
		}
	}
		
	/// <summary>
	/// Plain store with no side effects; Init sets it equal to MyBattlePoint.
	/// </summary>
	private static int			previousBattlePoint;
	public static int			PreviousBattlePoint {
		get {
			return previousBattlePoint;
		}
		set {
			previousBattlePoint = value;
		}
	}
		
		
	/// <summary>
	/// Starts an edit by copying each stair's stairMonsterList into a new stairMonsterListTMP. The
	/// lists are new but hold the same MonsterData objects, so a change to a monster's fields is
	/// seen through both lists.
	/// </summary>
	public static void ColosseumStairDataListPUSH(List<ColosseumStairData> csdl) {
		for(int i = 0; i < csdl.Count; i ++) {
			ColosseumStairData csd = csdl[i];
			csd.stairMonsterListTMP = new List<MonsterData>();	
			for(int j = 0; j < csd.stairMonsterList.Count; j ++) {
				csd.stairMonsterListTMP.Add(csd.stairMonsterList[j]);
			}
		}
	}
		
	/// <summary>
	/// Replaces one stair's working list with a new list of the given monsters; stairMonsterList
	/// stays untouched until POP.
	/// </summary>
	public static void ColosseumStairDataWrite(ColosseumStairData csd, List<MonsterData> mds) {
		csd.stairMonsterListTMP = new List<MonsterData>();	
		for(int j = 0; j < mds.Count; j ++) {
			csd.stairMonsterListTMP.Add(mds[j]);
		}
	}
		
	/// <summary>
	/// Commits an edit by copying every stair's stairMonsterListTMP back into a fresh
	/// stairMonsterList. Each stair's TMP list must have been set by PUSH or Write beforehand.
	/// </summary>
	public static void ColosseumStairDataPOP(List<ColosseumStairData> csdl) {
		for(int i = 0; i < csdl.Count; i ++) {
			ColosseumStairData csd = csdl[i];
			csd.stairMonsterList = new List<MonsterData>();	
			for(int j = 0; j < csd.stairMonsterListTMP.Count; j ++) {
				csd.stairMonsterList.Add(csd.stairMonsterListTMP[j]);
			}
		}
	}
		
	/// <summary>
	/// Sums the cost of every monster in the working TMP lists, not the committed ones. For
	/// example, two stairs holding costs 300 and 200, 400 give 900, and an empty list of stairs
	/// gives 0.
	/// </summary>
	public static int ColosseumStairDataListCOST(List<ColosseumStairData> csdl) {
		int cost = 0;
		for(int i = 0; i < csdl.Count; i ++) {
			ColosseumStairData csd = csdl[i];
			for(int j = 0; j < csd.stairMonsterListTMP.Count; j ++) {
				cost += csd.stairMonsterListTMP[j].cost;
				Debug.Log("============================MONSTER_COST = " + cost);
			}
		}
		return cost;
	}
		
	/// <summary>
	/// The order matters. The battle point is set first because the player's debug colosseum reads
	/// it, and the league table is built before the colosseums because the team builder looks up
	/// leagues.
	/// </summary>
	public static void			Init() {
		MyBattlePoint = 1600;		//　デバッグ用値
			PreviousBattlePoint = MyBattlePoint;
		
		
		DebugMakeAllLeagueDatas();
		DebuggMakeAllColosseumDatas();
	}
	
	/// <summary>
	/// A per-instance flag, unlike the static state above; UpdateOnce sets it on its first call,
	/// and later calls change nothing.
	/// </summary>
	private bool			isInit = false;

	void UpdateOnce() {
		if(isInit == false) {
			isInit = true;
		}
	}
	

		
	/// <summary>
	/// Only writes the player's battle point, duel point, league id and league name from pvpData to
	/// the log.
	/// </summary>
	public static void pvpStatusUpData()
	{
		//デバッグ
		Debug.Log("# playerInfo.BattlePoint = " + masterDataManager.Instance.pvpData.playerInfo.BattlePoint);		
		Debug.Log("# playerInfo.DuelPoint = " + masterDataManager.Instance.pvpData.playerInfo.DuelPoint);		
		Debug.Log("# playerInfo.LeagueId = " + masterDataManager.Instance.pvpData.playerInfo.LeagueId);		
		Debug.Log("# playerInfo.LeagueName = " + masterDataManager.Instance.pvpData.playerInfo.LeagueName);		
	}

	/// <summary>
	/// Overwrites the player's colosseum from pvpData: the name from the league name, the battle
	/// point, and one stair per PartyMonsters entry, numbered from 1. It requires Init to have
	/// created myColosseumData. battlePoint is written directly, so myBattlePoint is not updated.
	/// </summary>
	public static void			pvpStatusAllUpData() {
		myColosseumData.name = masterDataManager.Instance.pvpData.playerInfo.LeagueName;
		myColosseumData.battlePoint = masterDataManager.Instance.pvpData.playerInfo.BattlePoint;
		myColosseumData.stairDataList = new List<ColosseumStairData>();
		for(int i = 0; i < masterDataManager.Instance.pvpData.deckInfo.PartyMonsters.Length; i ++) {
			ColosseumStairData csd = MakeOneStairDataFromMIDS(masterDataManager.Instance.pvpData.deckInfo.PartyMonsters[i]);
			csd.stairNum = i + 1;
			myColosseumData.stairDataList.Add(csd);
		}
	}

	/// <summary>
	/// Turns an array of monster ids into one stair of new MonsterData, each with a fresh
	/// MonsterManager id, price 10, level 1 and no prefab. It registers the whole list with
	/// MonsterManager before returning it, and leaves stairNum for the caller to set.
	/// </summary>
	public static ColosseumStairData	MakeOneStairDataFromMIDS(int[] mids) {
		ColosseumStairData csd = new ColosseumStairData();
		csd.stairMonsterList = new List<MonsterData>();
		for(int i = 0; i < mids.Length; i ++) {
			MonsterData md = new MonsterData();
			md.uniqueID = MonsterManager.GetUniqueID();
			md.monsterId = mids[i];
			md.price = 10;
			md.level = 1;
			md.MonsterPrefab = null;
			csd.stairMonsterList.Add(md);
		}
		MonsterManager.AddMonsterData(csd.stairMonsterList);
		return csd;
	}

	/// <summary>
	/// Rebuilds both ranking lists from scratch. Each entry carries the name, rank and battle
	/// point, and a leader that holds only a monster id.
	/// </summary>
	public static void			pvpRankingUpData() {
		allRankColosseumDataList = new List<ColosseumData>();
		friendRankColosseumDataList = new List<ColosseumData>();
		foreach (PvpRankingListItem rt in masterDataManager.Instance.pvpData.rankingListItemsForAll) {
			ColosseumData colosseumData = new ColosseumData();
			MonsterData monsterData = new MonsterData();
			colosseumData.name = rt.UserName;
			colosseumData.rank = rt.Rank;
			colosseumData.battlePoint = rt.BattlePoint;
			monsterData.monsterId = rt.LeaderMonsterId;
			colosseumData.leader = monsterData;
			allRankColosseumDataList.Add(colosseumData);
		}
		
		foreach (PvpRankingListItem rt in masterDataManager.Instance.pvpData.rankingListItemsForFriend) {
			ColosseumData colosseumData = new ColosseumData();
			MonsterData monsterData = new MonsterData();
			colosseumData.name = rt.UserName;
			colosseumData.rank = rt.Rank;
			colosseumData.battlePoint = rt.BattlePoint;
			monsterData.monsterId = rt.LeaderMonsterId;
			colosseumData.leader = monsterData;
			friendRankColosseumDataList.Add(colosseumData);
		}
	}

	/// <summary>
	/// Adds one ColosseumData per matching item and leaves every field at its default, so only the
	/// list's length reflects the server data.
	/// </summary>
	public static void			pvpMatchingListUpData() {
		shakeColosseumDataList = new List<ColosseumData>();
		foreach (PvpMatchingListItem rt in masterDataManager.Instance.pvpData.matchingListItems) {
			ColosseumData colosseumData = new ColosseumData();
			shakeColosseumDataList.Add(colosseumData);
		}
	}
		
	/// <summary>
	/// Rebuilds the history lists: attack histories go to the auto history list and defense
	/// histories to the search history list. Each stair is built from one inner array of
	/// BattleMonsters, holding monsters with only their id set.
	/// </summary>
	public static void			pvpLogListUpData() {
		autoHistoryColosseumDataList = new List<ColosseumData>();
		searchHistoryColosseumDataList = new List<ColosseumData>();

		foreach (PvpBattleHistory rt in masterDataManager.Instance.pvpData.attackHistorys) {
			ColosseumData colosseumData = new ColosseumData();
			MonsterData monsterData = new MonsterData();
			colosseumData.name = rt.UserName;
			colosseumData.battlePoint = rt.BattlePoint;
			// The leader id is fixed at 1 rather than read from the history entry.
			monsterData.monsterId = 1;
			colosseumData.leader = monsterData;
			colosseumData.stairDataList = new List<ColosseumStairData>();
			for(int i = 0; i < rt.BattleMonsters.Length; i ++) {
				ColosseumStairData colosseumStairData = new ColosseumStairData();
				colosseumStairData.stairMonsterList = new List<MonsterData>();
				for(int j = 0; j < rt.BattleMonsters[i].Length; j ++) {
					MonsterData monsterData1 = new MonsterData();
					monsterData1.monsterId = rt.BattleMonsters[i][j];
					
					colosseumStairData.stairMonsterList.Add(monsterData1);
				}
				colosseumData.stairDataList.Add(colosseumStairData);
			}
			autoHistoryColosseumDataList.Add(colosseumData);
		}
		
		foreach (PvpBattleHistory rt in masterDataManager.Instance.pvpData.defenseHistorys) {
			ColosseumData colosseumData = new ColosseumData();
			MonsterData monsterData = new MonsterData();
			colosseumData.name = rt.UserName;
			colosseumData.battlePoint = rt.BattlePoint;
			monsterData.monsterId = 1;
			colosseumData.leader = monsterData;
			colosseumData.stairDataList = new List<ColosseumStairData>();
			for(int i = 0; i < rt.BattleMonsters.Length; i ++) {
				ColosseumStairData colosseumStairData = new ColosseumStairData();
				colosseumStairData.stairMonsterList = new List<MonsterData>();
				for(int j = 0; j < rt.BattleMonsters[i].Length; j ++) {
					MonsterData monsterData1 = new MonsterData();
					monsterData1.monsterId = rt.BattleMonsters[i][j];
					
					colosseumStairData.stairMonsterList.Add(monsterData1);
				}
				colosseumData.stairDataList.Add(colosseumStairData);
			}
			searchHistoryColosseumDataList.Add(colosseumData);
		}
	}

}
