/*
 * Keeps the player's owned monsters in memory, keyed by user monster id, together with their party
 * decks (normal, endless, and one attack and one defense colosseum league party), album lists and
 * the list of monsters newly recorded in the album. Queries for free monsters combine the
 * owned-monster dictionary with checkMonsterDataInUse, which scans all party lists plus the leader
 * id from masterDataManager, so party data should be loaded before those results are relied on.
 * fixAlbumDataOnLocal pushes owned monsters into AlbumDataMgr and refreshes both the album list
 * and the new-monster list from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserMonster {
	/// <summary>
	/// Owned monsters keyed by UserMonsterId; addMonsterData and updateMonsterData both use that id
	/// as the key.
	/// </summary>
	public Dictionary<int, userMonsterData>	monsterDataList;
	
	public List<userMonsterPartyData> monsterPartyDataList;
	public int monsterPartyDefaultNo;
	
	/// <summary>
	/// Endless decks are looked up by DeckId like normal decks but are kept in a separate list;
	/// checkMonsterDataInUse scans both lists.
	/// </summary>
	public List<userMonsterPartyData> monsterEndlessPartyDataList;
	
	public userMonsterPartyData monsterColosseumLeagueAttackPartyData;
	public userMonsterPartyData monsterColosseumLeagueDefensePartyData;
	
	public List<monsterAlbumData>	monsterAlbumDataList;
	/// <summary>
	/// Album entries kept apart from monsterAlbumDataList, which fixAlbumDataOnLocal can replace;
	/// nothing in the local album sync touches this list.
	/// </summary>
	public List<monsterAlbumData>	monsterAlbumDataListForOther;
	public monsterDropInfo[]		dropInfos;
	
	// モンスター新規取得の記録
	public List<int> monsterNewList;
	
	/// <summary>
	/// Every collection and both colosseum parties are created here, so no member is null after
	/// construction and the colosseum updaters can call SetParty straight away.
	/// </summary>
	public UserMonster() {
		monsterDataList = new Dictionary<int, userMonsterData>();

		monsterPartyDataList = new List<userMonsterPartyData>();
		monsterPartyDefaultNo = 0;

		monsterAlbumDataList = new List<monsterAlbumData>();
		
		monsterAlbumDataListForOther = new List<monsterAlbumData>();
		
		dropInfos = new monsterDropInfo[0];
		
		monsterNewList = new List<int>();

		monsterEndlessPartyDataList = new List<userMonsterPartyData>();
		
		monsterColosseumLeagueAttackPartyData = new userMonsterPartyData();
		monsterColosseumLeagueDefensePartyData = new userMonsterPartyData();
	}
	
	/// <summary>
	/// モンスターリストを初期化
	/// </summary>
	public void clearMonsterList() {
		monsterDataList.Clear();
	}
	
	public void addMonsterData(userMonsterData _data) {
		// Dictionary.Add throws ArgumentException if the id is already stored; updateMonsterData
		// is the path that accepts an id that may already exist.
		monsterDataList.Add(_data.UserMonsterId, _data);
	}
	
    public int getMonsterDataNum() {
        return monsterDataList.Count;
    }

	/// <summary>
	/// Returns null rather than throwing when the id is unknown, so callers must check the result.
	/// </summary>
	public userMonsterData getMonsterData(int _id) {
		if (monsterDataList.ContainsKey(_id)) {
			return monsterDataList[_id];
		}
		return null;
	}
	
	public void removeMonsterData(int _id) {
		if (monsterDataList.ContainsKey(_id)) {
			monsterDataList.Remove(_id);
		}
	}
	
	public void updateMonsterData(userMonsterData _data) {
		if (monsterDataList.ContainsKey(_data.UserMonsterId)) {
			// The stored instance is kept and Copy is called on it, so other holders of that same
			// object reference see the new values.
			monsterDataList[_data.UserMonsterId].Copy(_data);
		} else {
			//戦闘が終わったら追加されていたモンスターも確実に保持データに入れる！！
			addMonsterData(_data);
		}
	}
	
	/// <summary>
	/// Returns true as soon as the id appears in a normal deck, an endless deck, either colosseum
	/// league party, or equals the leader's user monster id; it returns false only after all of
	/// these miss. Example: a monster placed only in the colosseum defense party is reported as in
	/// use even though no normal deck holds it.
	/// </summary>
	public bool checkMonsterDataInUse(int _id) {
		foreach (userMonsterPartyData data in monsterPartyDataList) {
			int [] idlist = data.GetMonsterIds();
			for(int i=0;i<idlist.Length;i++) {
				if(idlist[i]==_id) {
					return true;
				}
			}
		}
		foreach (userMonsterPartyData data in monsterEndlessPartyDataList) {
			int [] idlist = data.GetMonsterIds();
			for(int i=0;i<idlist.Length;i++) {
				if(idlist[i]==_id) {
					return true;
				}
			}
		}
		
		
		{// monsterColosseumLeagueAttackPartyData
			userMonsterPartyData data = monsterColosseumLeagueAttackPartyData;
			int [] idlist = data.GetMonsterIds();
			for(int i=0;i<idlist.Length;i++) {
				if(idlist[i]==_id) {
					return true;
				}
			}
		}
		{// monsterColosseumLeagueDefensePartyData
			userMonsterPartyData data = monsterColosseumLeagueDefensePartyData;
			int [] idlist = data.GetMonsterIds();
			for(int i=0;i<idlist.Length;i++) {
				if(idlist[i]==_id) {
					return true;
				}
			}
		}
		
		if(masterDataManager.Instance.userDataInfo.LeaderUserMonsterId==_id) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Counts every owned copy, whether in use or not. Example: three copies of master id 5 with
	/// one in a deck gives 3 here and 2 from countFreeMonsterByMasterId.
	/// </summary>
	public int countMonsterByMasterId(int masterId) {
		int v = 0;
        foreach (KeyValuePair<int, userMonsterData> iter in monsterDataList) {
			if(iter.Value.MonsterId==masterId) {
				v++;
			}
		}
		
		return v;
	}
	
	public int countFreeMonsterByMasterId(int masterId) {
		int v = 0;
        foreach (KeyValuePair<int, userMonsterData> iter in monsterDataList) {
			// Each matching monster triggers a full scan of all parties through
			// checkMonsterDataInUse.
			if(iter.Value.MonsterId==masterId&&!checkMonsterDataInUse(iter.Value.UserMonsterId)) {
				v++;
			}
		}
		
		return v;
	}

	/// <summary>
	/// Returns the first free match in dictionary enumeration order, which is not guaranteed to be
	/// insertion order. 0 doubles as the result when no free copy exists.
	/// </summary>
	public int searchFreeMonsterDataByMasterId(int masterId) {
        foreach (KeyValuePair<int, userMonsterData> iter in monsterDataList) {
            if (iter.Value.MonsterId == masterId && !checkMonsterDataInUse(iter.Value.UserMonsterId)) {
				return iter.Value.UserMonsterId;
			}
		}
		
		return 0;
	}
	
	public List<userMonsterData> getUserMonsterNandNN(int baseMonsterID = 0) {
		List<userMonsterData> dataList = new List<userMonsterData>();
        foreach (KeyValuePair<int, userMonsterData> iter in monsterDataList) {
            monsterMasterData mdata = masterDataManager.Instance.getMonsterMasterData( iter.Value.MonsterId );
			// Keeps monsters whose master rarity is at most 2, that are not in any party or the
			// leader slot, and that are not the base monster. With the default baseMonsterID of 0,
			// the last test excludes only an entry whose id is 0.
			if(mdata.Rare<=2&&!checkMonsterDataInUse(iter.Value.UserMonsterId)&&iter.Value.UserMonsterId!=baseMonsterID) {
                dataList.Add(iter.Value);
			}
		}
		return dataList;
	}

	public List<userMonsterData> getUserMonsterEnhance(int baseMonsterID = 0) {
		List<userMonsterData> dataList = new List<userMonsterData>();
        foreach (KeyValuePair<int, userMonsterData> iter in monsterDataList) {
            monsterMasterData mdata = masterDataManager.Instance.getMonsterMasterData( iter.Value.MonsterId );
			// Same filter as getUserMonsterNandNN, but it tests the master Tribe for equality with
			// 9 instead of testing rarity.
			if(mdata.Tribe == 9 &&!checkMonsterDataInUse(iter.Value.UserMonsterId)&&iter.Value.UserMonsterId!=baseMonsterID) {
                dataList.Add(iter.Value);
			}
		}
		return dataList;
	}

	public List<userMonsterData> getUserMonsterLevel1(int baseMonsterID = 0) {
		List<userMonsterData> dataList = new List<userMonsterData>();
        foreach (KeyValuePair<int, userMonsterData> iter in monsterDataList) {
			// Tests the owned monster's own Level, so no master data lookup is needed for this
			// filter.
			if(iter.Value.Level==1&&!checkMonsterDataInUse(iter.Value.UserMonsterId)&&iter.Value.UserMonsterId!=baseMonsterID) {
                dataList.Add(iter.Value);
			}
		}
		return dataList;
	}
	
	/// <summary>
	/// debug用モンスターリストログ
	/// </summary>
	public void debugMonsterListLog() {
	}
	
	/// <summary>
	/// Walks the dictionary to the entry at position at in enumeration order, which costs time in
	/// proportion to at. It returns null when at is negative or not less than the count.
	/// </summary>
	public userMonsterData GetMonsterDataAt(int at) {
		int i = 0;
		foreach (KeyValuePair<int, userMonsterData> iter in monsterDataList) {
            if( i == at ) return iter.Value;
			
			i++;
		}
		return null;
	}

	/// <summary>
	/// モンスターパーティリストを初期化
	/// </summary>
	public void clearMonsterPartyList() {
		monsterPartyDataList.Clear();
	}
	
	/// <summary>
	/// モンスターパーティデータを追加
	/// </summary>
	/// <param name="_data">モンスターパーティデータクラス</param>
	public void addMonsterPartyData(userMonsterPartyData _data) {
		monsterPartyDataList.Add(_data);
	}
	
	/// <summary>
	/// モンスターパーティデータを取得 parydId カラム
	/// </summary>
	/// <param name="_id">IDP　「_1」参照</param>
	/// <returns>モンスターパーティデータクラス</returns>
	public userMonsterPartyData getMonsterPartyData(int _id) {
		// Linear search that returns the first deck whose DeckId matches, or null when none does.
		for (int i = 0; i < monsterPartyDataList.Count; i++) {
				if (monsterPartyDataList[i].DeckId == _id) {
					return monsterPartyDataList[i];
				}
		}
		//どんな時もデータは入ってる(=初期データが入ってる)状態

		return null;
	}
	
	/// <summary>
	/// モンスターパーティデータを更新
	/// </summary>
	/// <param name="id">更新するモンスターパーティのID</param>
	/// <param name="umIds">ユーザーモンスターIDパーティ配列</param>
	public void updateMonsterPartyData(int id, int[] umIds) {
		// Changes only the first deck with a matching DeckId; when no deck matches, the call does
		// nothing and reports nothing.
		foreach (userMonsterPartyData data in monsterPartyDataList) {
			if (data.DeckId == id) {
				data.SetParty(umIds);
				return;
			}
		}
	}
	
	/// <summary>
	/// モンスターパーティデータを更新
	/// </summary>
	/// <param name="id">更新するモンスターパーティのID</param>
	/// <param name="umId1">ユーザーモンスターID</param>
	/// <param name="umId2">ユーザーモンスターID</param>
	/// <param name="umId3">ユーザーモンスターID</param> 
	/// <param name="umId4">ユーザーモンスターID</param> 
	/// <param name="umId5">ユーザーモンスターID</param> 
	public void updateMonsterPartyData(int id, int umId1, int umId2, int umId3, int umId4, int umId5){
		foreach (userMonsterPartyData data in monsterPartyDataList) {
			if (data.DeckId == id) {
				data.SetParty(umId1, umId2, umId3, umId4, umId5);
				return;
			}
		}
	}
	
	/// <summary>
	/// debugモンスターパーティリストログ
	/// </summary>
	public void debugMonsterPartyListLog() {
	}
	
	
	
	// エンドレス編成設定用
	public void clearMonsterEndlessPartyList() {
		monsterEndlessPartyDataList.Clear();
	}
	public void addMonsterEndlessPartyData(userMonsterPartyData _data) {
		monsterEndlessPartyDataList.Add(_data);
	}
	/// <summary>
	/// Same lookup as getMonsterPartyData, run over the endless decks only.
	/// </summary>
	public userMonsterPartyData getMonsterEndlessPartyData(int _id) {
		for (int i = 0; i < monsterEndlessPartyDataList.Count; i++) {
				if (monsterEndlessPartyDataList[i].DeckId == _id) {
					return monsterEndlessPartyDataList[i];
				}
		}
		//どんな時もデータは入ってる(=初期データが入ってる)状態
		return null;
	}
	public void updateMonsterEndlessPartyData(int id, int[] umIds) {
		foreach (userMonsterPartyData data in monsterEndlessPartyDataList) {
			if (data.DeckId == id) {
				data.SetParty(umIds);
				return;
			}
		}
	}
	public void updateMonsterEndlessPartyData(int id, int umId1, int umId2, int umId3, int umId4, int umId5){
		foreach (userMonsterPartyData data in monsterEndlessPartyDataList) {
			if (data.DeckId == id) {
				data.SetParty(umId1, umId2, umId3, umId4, umId5);
				return;
			}
		}
	}
	public void debugMonsterEndlessPartyListLog() {
	}
	
	
	//コロッセオ編成設定用
	public userMonsterPartyData getMonsterColosseumLeagueAttackPartyData() {
		return monsterColosseumLeagueAttackPartyData;
	}
	public void updateColosseumLeagueAttackPartyData(int[] Ids) {
		// The attack party object is updated in place, so references returned earlier by its
		// getter see the change.
		monsterColosseumLeagueAttackPartyData.SetParty(Ids);
	}
	public void debugMonsterColosseumLeagueAttackPartyLog() {
	}
	
	public userMonsterPartyData getMonsterColosseumLeagueDefensePartyData() {
		return monsterColosseumLeagueDefensePartyData;
	}
	public void updateColosseumLeagueDefensePartyData(int[] Ids) {
		monsterColosseumLeagueDefensePartyData.SetParty(Ids);
	}
	public void debugMonsterColosseumLeagueDefensePartyLog() {
	}
	
	// オンリーローカルで対人戦のシミュレーションを行うときに使用する
	// 対人戦のPartyデータをMonsterIdsで初期化する
	// 本番ではこの処理は不要
	public int[] initMonsterColosseumLeaguePartyDataForInstance(userMonsterPartyData party)
	{
		// まだデータがない場合普通のパーティの一番目をデフォに入れる
		if( party.IsNoData() ) 
		{
			if(monsterPartyDataList.Count < 1) {
				Debug.LogError("no party data");
			}
			// An empty party is seeded with the ids of the first normal deck, and that deck's ids
			// are returned to the caller.
			party.SetParty(monsterPartyDataList[0].GetMonsterIds());
			return monsterPartyDataList[0].GetMonsterIds();
		}
		
		// A party that already holds data is left unchanged; it is only logged and null is
		// returned, which tells the caller nothing was seeded.
		party.DumpLog(0);
		return null;
	}
	public int[] initMonsterColosseumLeagueAttackParty() 
	{
		// Applies the seeding to the attack league party and passes its result through unchanged.
		int [] idlist = initMonsterColosseumLeaguePartyDataForInstance(getMonsterColosseumLeagueAttackPartyData());
		return idlist;
	}	
		
	
	
	
	
	/// <summary>
	/// モンスター図鑑リストを初期化
	/// </summary>
	public void clearMonsterAlbumList() {
		monsterAlbumDataList.Clear();
	}

	/// <summary>
	/// モンスター図鑑データを追加
	/// </summary>
	/// <param name="_data">モンスター図鑑データクラス</param>
	public void addMonsterAlbumData(monsterAlbumData _data) {
		monsterAlbumDataList.Add(_data);
	}
	
	/// <summary>
	/// Returns whether any album flag changed during this call. Passing isListReset as true
	/// rebuilds the album list even when no flag changed.
	/// </summary>
	public bool fixAlbumDataOnLocal(bool isListReset=false) {
		bool isFlagChanged = false;
		
		// The new list is emptied first, so after the call it holds only master ids whose GET flag
		// was newly set by this call.
		ClearMonsterNewList();
		
		//所持モンスターをローカル側図鑑データに反映
		foreach (KeyValuePair<int, userMonsterData> iter in monsterDataList) {
			{
				if(AlbumDataMgr.SetMonsterFlag(iter.Value.MonsterId, AlbumDataMgr.MONSTER_FLAG.GET)){
					AddMonsterNewList(iter.Value.MonsterId);
				    isFlagChanged = true;
				}
			}
		}
		
		// Saving and rebuilding happen once after the loop rather than per monster, and any change
		// forces a rebuild so the list matches the saved flags.
		if(isFlagChanged) {
			AlbumDataMgr.SaveAll();
			isListReset = true;
		}
		
		if(isListReset) {
			// The field gets a new list object from AlbumDataMgr, so a reference to the old list
			// held elsewhere no longer reflects album state.
			monsterAlbumDataList = AlbumDataMgr.CreateMonsterAlbumDataList();
		}
		
		return isFlagChanged;
	}
	
	// ALBUM_DATA_DEBUG等でのみ使う。
	public bool fixAlbumDataOnLocalForBattleResult(int floorNum) {
		return false;
	}
	
	public void debugMonsterAlbumListLog() {
	}
	
	public void ClearMonsterNewList()
	{
		monsterNewList.Clear();
	}
	
	public void AddMonsterNewList(int monsterMasterId)
	{
		// The Contains check keeps each master id at most once; both this method and IsMonsterNew
		// scan the list linearly.
		if(!monsterNewList.Contains(monsterMasterId))
			monsterNewList.Add(monsterMasterId);
	}
	
	public bool IsMonsterNew(int monsterMasterId)
	{
		return monsterNewList.Contains(monsterMasterId);
	}
	
	public void clearMonsterAlbumListForOther() {
		monsterAlbumDataListForOther.Clear();
	}
	
	public void addMonsterAlbumDataForOther(monsterAlbumData _data) {
		monsterAlbumDataListForOther.Add(_data);
	}
	
	public void debugMonsterAlbumListLogForOther() {
	}
}
