/*
 * One deck: a deck number and five slots of owned monster ids, where 0 marks an empty slot.
 * SetParty fills the slots either from five values or from an array, and GetMonsterIds returns
 * them in slot order. GetMonsterMasterIds and GetMonsterLevels look each slot up in
 * masterDataManager.Instance.userMonster and give 0 for slots with no matching monster.
 */
using UnityEngine;

public class userMonsterPartyData {

	public const int MAX_PARTY = 5;
	public const int MAX_ENDLESS_PARTY = 3;
	/// <summary>
	/// Sets the length of the arrays returned below. The slots are five fixed fields filled at
	/// indexes 0 to 4, so a smaller value would make those writes go past the end of the array.
	/// </summary>
	public const int MAX_MEMBER = 5;

	/// <summary>
	/// デッキ番号
	/// </summary>
	private int deckId;

	/// <summary>
	/// 所持デッキ編成情報
	/// </summary>
	private int userMonsterId1;
	private int userMonsterId2;
	private int userMonsterId3;
	private int userMonsterId4;
	private int userMonsterId5;

	public userMonsterPartyData () {
		deckId = 0;
		userMonsterId1 = 0;
		userMonsterId2 = 0;
		userMonsterId3 = 0;
		userMonsterId4 = 0;
		userMonsterId5 = 0;
	}

	/// <summary>
	/// デッキ番号
	/// </summary>
	public int DeckId {
		get { return deckId; }
		set { deckId = value; }
	}

	/// <summary>
	/// 所持モンスターID
	/// </summary>
	public int UserMonsterId1 {
		get { return userMonsterId1; }
		set { userMonsterId1 = value; }
	}
	public int UserMonsterId2 {
		get { return userMonsterId2; }
		set { userMonsterId2 = value; }
	}
	public int UserMonsterId3 {
		get { return userMonsterId3; }
		set { userMonsterId3 = value; }
	}
	public int UserMonsterId4 {
		get { return userMonsterId4; }
		set { userMonsterId4 = value; }
	}
	public int UserMonsterId5 {
		get { return userMonsterId5; }
		set { userMonsterId5 = value; }
	}

	/// <summary>
	/// True only when all five slots are 0; deckId is not taken into account.
	/// </summary>
	public bool IsNoData() {
		if(this.userMonsterId1 != 0) return false;
		if(this.userMonsterId2 != 0) return false;
		if(this.userMonsterId3 != 0) return false;
		if(this.userMonsterId4 != 0) return false;
		if(this.userMonsterId5 != 0) return false;

		return true;
	}

	public void SetParty(int umId1, int umId2, int umId3, int umId4, int umId5)
	{
		userMonsterId1 = umId1;
		userMonsterId2 = umId2;
		userMonsterId3 = umId3;
		userMonsterId4 = umId4;
		userMonsterId5 = umId5;
	}

	/// <summary>
	/// Missing entries become 0 and anything after the fifth element is ignored. For example, {7,
	/// 8} gives 7, 8, 0, 0, 0. A null array throws when Length is read.
	/// </summary>
	public void SetParty(int[] aParty)
	{
		userMonsterId1 = (aParty.Length >= 1 ? aParty[0] : 0);
		userMonsterId2 = (aParty.Length >= 2 ? aParty[1] : 0);
		userMonsterId3 = (aParty.Length >= 3 ? aParty[2] : 0);
		userMonsterId4 = (aParty.Length >= 4 ? aParty[3] : 0);
		userMonsterId5 = (aParty.Length >= 5 ? aParty[4] : 0);
	}

	/// <summary>
	/// Returns a new array on each call, so changing it does not change the party.
	/// </summary>
	public int[] GetMonsterIds()
	{
		int[] aResult = new int[MAX_MEMBER];
		aResult[0] = userMonsterId1;
		aResult[1] = userMonsterId2;
		aResult[2] = userMonsterId3;
		aResult[3] = userMonsterId4;
		aResult[4] = userMonsterId5;
		return aResult;
	}

	/// <summary>
	/// Each slot is resolved on its own. An empty slot or an id with no owned-monster record gives
	/// 0 at that index, so the result always has five entries in slot order.
	/// </summary>
	public int[] GetMonsterMasterIds()
	{
		int[] aResult = new int[MAX_MEMBER];

		userMonsterData data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId1);
		if (data != null) {
			aResult[0] = data.MonsterId;
		} else {
			aResult[0] = 0;
		}
		
		data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId2);
		if (data != null) {
			aResult[1] = data.MonsterId;
		} else {
			aResult[1] = 0;
		}
		
		data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId3);
		if (data != null) {
			aResult[2] = data.MonsterId;
		} else {
			aResult[2] = 0;
		}
		
		data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId4);
		if (data != null) {
			aResult[3] = data.MonsterId;
		} else {
			aResult[3] = 0;
		}
		
		data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId5);
		if (data != null) {
			aResult[4] = data.MonsterId;
		} else {
			aResult[4] = 0;
		}
		return aResult;
	}

	/// <summary>
	/// Works the same way as GetMonsterMasterIds but returns each monster's current level, with 0
	/// for unresolved slots.
	/// </summary>
	public int[] GetMonsterLevels()
	{
		int[] aResult = new int[MAX_MEMBER];
		
		userMonsterData data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId1);
		if (data != null) {
			aResult[0] = data.Level;
		} else {
			aResult[0] = 0;
		}
		
		data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId2);
		if (data != null) {
			aResult[1] = data.Level;
		} else {
			aResult[1] = 0;
		}
		
		data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId3);
		if (data != null) {
			aResult[2] = data.Level;
		} else {
			aResult[2] = 0;
		}
		
		data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId4);
		if (data != null) {
			aResult[3] = data.Level;
		} else {
			aResult[3] = 0;
		}
		
		data = masterDataManager.Instance.userMonster.getMonsterData(userMonsterId5);
		if (data != null) {
			aResult[4] = data.Level;
		} else {
			aResult[4] = 0;
		}
		return aResult;
	}

	public void DumpLog (int i) {
	}
}
