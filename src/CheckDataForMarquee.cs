/*
 * Decides whether a party-related marquee tip should be shown, judged from the player's progress
 * and default party. CheckMarque sends each CHECK_TYPE to one private check, and NONE falls
 * through to false. Every check reads the shared masterDataManager.Instance: world progress comes
 * from worldQuestData, the default party and its monsters from userMonster, and rarity and cost
 * from getMonsterMasterData. Both world checks first require enough progress in the world whose id
 * is WORLD_1_ID. They then look for a party monster with Rare at most 2 that is still at a low
 * level. The cost check sums the party's costs and compares them with the user's maximum.
 */
using UnityEngine;

public class CheckDataForMarquee
{
	/// <summary>
	/// World id that both progress checks look up; if that world's data is missing, both checks
	/// return false.
	/// </summary>
	private const int WORLD_1_ID = 2;	//	WORLD1 ロンド・ウルキア廃墟のworld_id
	private const int WORLD_2_ID = 3;	//  WORLD2 シシリル峡谷域のworld_id
	
	public enum CHECK_TYPE
	{
		NONE,
		ABOUT_PARTY_FOR_W1_A1_S6,	//WORLD1 A2全県クリア&A1-S6クリアしてからAまたはBランクのモンスターをレベル1でパーティに編成した状態でフィールドに戻った時にパーティ関連のマーキーを出す。
		ABOUT_PARTY_FOR_W1_A2_S5,	//WORLD1 A2全県クリアOR最終県以外クリア&A2-S5クリアしてからAまたはBランクのモンスターをレベル7以下でパーティに編成した状態でフィールドに戻った時にパーティ関連のマーキーを出す。
		ABOUT_PARTY_FOR_C24,		//かつ、コストが24以下、かつ制限数に8以上の余裕のある状態を出力する。
	}
	
	/// <summary>
	/// Returns false for NONE and for any value without a case.
	/// </summary>
	public static bool CheckMarque(CHECK_TYPE type)
	{
		switch(type)
		{
			case CHECK_TYPE.ABOUT_PARTY_FOR_W1_A1_S6:
			{
				return CheckFor_ABOUT_PARTY_FOR_W1_A1_S6();
			}
			case CHECK_TYPE.ABOUT_PARTY_FOR_W1_A2_S5:
			{
				return CheckFor_ABOUT_PARTY_FOR_W1_A2_S5();
			}
			case CHECK_TYPE.ABOUT_PARTY_FOR_C24:
			{
				return CheckFor_ABOUT_PARTY_FOR_C24();
			}
		}
		return false;
	}
	
	private static bool CheckFor_ABOUT_PARTY_FOR_W1_A1_S6()
	{
		WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
		UserWorldData userWorldData1 = worldQuestData.GetUserWorldData(WORLD_1_ID);
		
		if (userWorldData1 == null) {
			return false;
		}
		
		// If the world is cleared the gate passes. Otherwise it counts cleared stages across all
		// areas and needs at least 5, for example 3 in one area plus 2 in another.
		bool is_clear_a2 = false;
		if (userWorldData1.IsClear)
		{
			is_clear_a2 = true;
		}
		else
		{
			int clear_count = 0;
			foreach (UserAreaData user_area in userWorldData1.AreaDataList)
			{
				foreach (UserStageData user_stage in user_area.StageDataList)
				{
					if (user_stage.IsClear)
					{
						++clear_count;
					}
				}
			}
			is_clear_a2 = (clear_count >= 5);
		}
		
		if (!is_clear_a2) {
			return false;
		}
		
		// チェックが必要なパーティー
		int defaultPartyNo = masterDataManager.Instance.userMonster.monsterPartyDefaultNo;
		// Only the default party is examined; if it cannot be found, no marquee is shown.
		userMonsterPartyData partyData = masterDataManager.Instance.userMonster.getMonsterPartyData(defaultPartyNo);
		
		if (partyData == null) {
			return false;
		}
			
			int[] monsterIds = partyData.GetMonsterIds();
			// Slots with id 0 or less are treated as empty and skipped, as are monsters or master
			// records that cannot be found. The first level 1 monster with Rare at most 2 returns
			// true.
			for (int i = 0; i < monsterIds.Length; i++) {
				
				if (monsterIds[i] <= 0) {
					continue;
				}
				
				userMonsterData monster = masterDataManager.Instance.userMonster.getMonsterData(monsterIds[i]);
				if (monster != null && monster.Level <= 1) {
					monsterMasterData mst = masterDataManager.Instance.getMonsterMasterData(monster.MonsterId);
					
					if (mst != null && mst.Rare <= 2) {
						return true;
					}
				}
			}
			
		return false;
	}
	
	private static bool CheckFor_ABOUT_PARTY_FOR_W1_A2_S5()
	{
		WorldQuestData worldQuestData = masterDataManager.Instance.worldQuestData;
		UserWorldData userWorldData1 = worldQuestData.GetUserWorldData(WORLD_1_ID);
		if (userWorldData1 == null) {
			return false;
		}
		
		// With the world cleared, or at least 2 areas cleared, the gate passes. With exactly 1
		// area cleared, the first unlocked, uncleared area must have at least 4 cleared stages; 4
		// passes and 3 fails. With 0 cleared areas, the gate fails.
		bool is_clear_s5 = false;
		if (userWorldData1.IsClear)
		{
			is_clear_s5 = true;
		}
		else
		{
			int clear_count = 0;
			foreach (UserAreaData user_area in userWorldData1.AreaDataList)
			{
				if (user_area.IsClear)
				{
					++clear_count;
				}
				
			}
			if (clear_count >= 2)
			{
				is_clear_s5 = true;
			}
			else if (clear_count == 1)
			{
				foreach (UserAreaData user_area in userWorldData1.AreaDataList)
				{
					//2県以上クリアをしているなら問題なしなので、条件は1県クリアの場合のみ
					//※アンロック直後の県以外がクリアの場合は対象外
					if (!user_area.IsLocked && !user_area.IsClear)
					{
						int temp_count = 0;
						foreach (UserStageData user_stage in user_area.StageDataList)
						{
							if (user_stage.IsClear)
							{
								++temp_count;
							}
						}
						is_clear_s5 = (temp_count >= 4);
						// Only the first unlocked, uncleared area is judged; if no such area
						// exists, the gate stays false.
						break;
					}
				}
			}
		}
		
		if (!is_clear_s5) {
			return false;
		}
		
		// チェックが必要なパーティー
		int defaultPartyNo = masterDataManager.Instance.userMonster.monsterPartyDefaultNo;
		userMonsterPartyData partyData = masterDataManager.Instance.userMonster.getMonsterPartyData(defaultPartyNo);
		
		if (partyData == null) {
			return false;
		}
			
			int[] monsterIds = partyData.GetMonsterIds();
			for (int i = 0; i < monsterIds.Length; i++) {
				if (monsterIds[i] <= 0) {
					continue;
				}
				
				userMonsterData monster = masterDataManager.Instance.userMonster.getMonsterData(monsterIds[i]);
				// Same party scan as the first check, but with a level limit of 7 instead of 1.
				if (monster != null && monster.Level <= 7) {
					monsterMasterData mst = masterDataManager.Instance.getMonsterMasterData(monster.MonsterId);
					
					if (mst != null && mst.Rare <= 2) {
						return true;
					}
				}
			}
			
		return false;
	}
	
	/// <summary>
	/// Has no progress gate; only the default party's cost decides the result.
	/// </summary>
	private static bool CheckFor_ABOUT_PARTY_FOR_C24()
	{
		// チェックが必要なパーティー
		int defaultPartyNo = masterDataManager.Instance.userMonster.monsterPartyDefaultNo;
		userMonsterPartyData partyData = masterDataManager.Instance.userMonster.getMonsterPartyData(defaultPartyNo);
		
		
		
		if (partyData == null) {
			return false;
		}
			
		// コストのチェック
		int partyCost = 0;
		
		// Monsters or master records that cannot be found add nothing to the total.
		int[] monsterIds = partyData.GetMonsterIds();
		for (int i = 0; i < monsterIds.Length; i++) {
			
			if (monsterIds[i] <= 0) {
				continue;
			}
			
			userMonsterData monster = masterDataManager.Instance.userMonster.getMonsterData(monsterIds[i]);
			if (monster != null) {
				monsterMasterData mst = masterDataManager.Instance.getMonsterMasterData(monster.MonsterId);
				
				if (mst != null) {
					partyCost += mst.Cost;
				}
			}
		}
		
		// A total above 24 fails straight away, whatever the maximum is.
		if (partyCost > 24) {
			return false;
		}
		
		// 制限数の余裕のチェック
		int restCost = masterDataManager.Instance.userDataInfo.PartyCostMax - partyCost;
		return (restCost >= 8);
	}
}
