/*
 * Builds and holds the game's local data layer. The constructor creates eight manager objects.
 * ConstructMaster fills master tables from JSON text resources and from constants in this class.
 * Construct either builds fresh manager state or rebinds the saved user as the player, then pushes
 * that state into the user master. Each JSON loader reads text through LoadLocalData, which
 * appends a sentinel entry, and then reads Count - 1 records by position so the sentinel is
 * skipped.
 */
using UnityEngine;

/// <summary>
/// Callers reach each manager directly through the public fields below rather than through methods
/// on this class.
/// </summary>
public class APILocalData {
    // データ管理クラス.
    public LocalPlayerMgr m_oPlayerMgr;
    public LocalMonsterMgr m_oMonsterMgr;
    public LocalWorldMgr m_oWorldMgr;
    public LocalUserMgr m_oUserMgr;
    public LocalGachaMgr m_oGachaMgr;
    public LocalFriendMgr m_oFriendMgr;
    public LocalShopMgr m_oShopMgr;
    public LocalPresentMgr m_oPresentMgr;



    /// <summary>
    /// Creates every manager up front, so all eight fields are non-null once the object exists; no
    /// data is read here, which is left to ConstructMaster and Construct.
    /// </summary>
    public APILocalData() {
        m_oPlayerMgr = new LocalPlayerMgr();
        m_oMonsterMgr = new LocalMonsterMgr();
        m_oWorldMgr = new LocalWorldMgr();
        m_oUserMgr = new LocalUserMgr();
        m_oGachaMgr = new LocalGachaMgr();
        m_oFriendMgr = new LocalFriendMgr();
        m_oShopMgr = new LocalShopMgr();
        m_oPresentMgr = new LocalPresentMgr();
    }

    /// <summary>
    /// スタート時に一回だけ呼び出す.
    /// </summary>
    public void ConstructCommon() {
    }

    /// <summary>
    /// ゲーム起動時・各データのロード後に呼び出す
    /// </summary>
    public  void ConstructMaster() {
        // The user and monster level tables go to the static CalcUser and CalcMonster classes
        // rather than to masterDataManager, so those calculators see new tables only once these
        // two calls finish.
        SetLevelMasterForCalcUser();
        SetLevelMasterForCalcMonster();
        // Asset categories come from eleven hard-coded entries, not from a resource file.
        SetDummyAssetCategoryMasterForAssetData();
        // Each Load...Master call below parses one resource, clears the matching masterDataManager
        // list, then adds one record per position.
        LoadMonsterScaleMaster();
        LoadMonsterActionSkillMaster();
        LoadMonsterAutoSkillMaster();
        LoadMonsterEvolutionMaster();
		LoadMonsterEvolutionUltimateMaster();
        // The monster master list is filled after the scale, skill and evolution lists, in the
        // order written here.
        LoadMonsterMaster();
        // World tables are loaded from the most detailed, dungeon floor messages, up to worlds,
        // with the star table last.
        LoadWorldDungeonFloorMessageMaster();
        LoadWorldDungeonMaster();
        LoadWorldStageMaster();
        LoadWorldAreaMaster();
        LoadWorldMaster();
        LoadWorldStarMaster();

        // From here on, the login bonus, reward, marquee and shake quest tables come from
        // constants in this class.
        SetDummyLoginBonusMaster();
        SetDummyLoginBonusRewardMaster();
        SetDummyMarqueeMaster();
        SetDummyShakeMonsterQuestMaster();
    }
    /// <summary>
    /// ゲーム起動時・各データのロード後に呼び出す
    /// </summary>
    public  void Construct() {
        // A false result from SaveDataMgr.LoadAll takes the first-run branch, which builds fresh
        // state; a true result only rebinds the saved user as the player.
        if (SaveDataMgr.LoadAll() == false) {
            m_oPlayerMgr.Construct();
            // The user manager is built from m_oPlayerMgr.GetPlayer(), so this call must follow
            // the player manager's Construct.
            m_oUserMgr.Construct(m_oPlayerMgr.GetPlayer());
            m_oFriendMgr.Construct();
            // The friend, monster and world managers run their Construct only on this first-run
            // branch.
            m_oMonsterMgr.Construct();
            m_oWorldMgr.Construct();
        
            // playerのデフォルトお気に入りに設定
            m_oPlayerMgr.SetDefaltFavoriteMonsterForUserMaster();
        } else {
            // The saved user is found by APIAgent.Instance.userId and then made the current
            // player.
            LocalUserData oUser = m_oUserMgr.GetUser(APIAgent.Instance.userId);
            m_oPlayerMgr.SetPlayer(oUser);
        }
        
        // Both branches meet here: player data, the party cost cap, monster lists, party lists,
        // endless party lists and world data are pushed into the user master, whichever way the
        // state was produced.
        m_oPlayerMgr.SetUserDataForUserMaster();
        m_oPlayerMgr.UpdatePartyCostMaxForUserMaster();
        m_oMonsterMgr.SetUserMonsterListForUserMaster();
        m_oMonsterMgr.SetUserMonsterPartyListForUserMaster();
        m_oMonsterMgr.SetUserMonsterEndlessPartyListForUserMaster();
        m_oWorldMgr.SetUserWorldDataForUserMaster();

        // Gacha, shop and present managers are constructed on every call, unlike the managers
        // above, whose Construct runs only when no save data loads.
        m_oGachaMgr.Construct();
        m_oShopMgr.Construct();
        m_oPresentMgr.Construct();

        // Runs last so the log reflects the finished setup.
        m_oUserMgr.DumpLogForAll();
    }
    /// <summary>
    /// Forwards deltaTime to seven managers in this fixed order; m_oUserMgr is not among them.
    /// </summary>
    public void Update(float deltaTime) {
        m_oMonsterMgr.Update(deltaTime);
        m_oPlayerMgr.Update(deltaTime);
        m_oWorldMgr.Update(deltaTime);
        m_oGachaMgr.Update(deltaTime);
        m_oFriendMgr.Update(deltaTime);
        m_oShopMgr.Update(deltaTime);
        m_oPresentMgr.Update(deltaTime);
    }

    /// <summary>
    /// ユーザーのレベルマスターをローカルデータからセットする
    /// </summary>
    private void SetLevelMasterForCalcUser() {
        // LoadLocalData wraps the resource text, so Count includes one trailing sentinel entry.
        JSONObject jsonLevelMasterUser = new JSONObject(LoadLocalData("UserExperienceParameter"));
        // Example: a file with 50 records parses to Count 51, giving an array of 50 filled from
        // positions 0 to 49.
        int numLevelMasterCountUser = jsonLevelMasterUser.Count - 1;
        UserExperienceMasterData[] arUserExperienceMaster =
            new UserExperienceMasterData[numLevelMasterCountUser];
        // Records are read by position, and makeInstance also receives that position as its last
        // argument.
        for (int lvmIndex = 0; lvmIndex < numLevelMasterCountUser; lvmIndex++) {
            UserExperienceMasterData data =
                UserExperienceMasterData.makeInstance(jsonLevelMasterUser[lvmIndex], false, lvmIndex);
            arUserExperienceMaster[lvmIndex] = data;
        }

        // The same variables are reused for the enhance table. Its length is computed on its own,
        // so the two tables need not match in size.
        jsonLevelMasterUser = new JSONObject(LoadLocalData("UserEnhanceParameter"));
        numLevelMasterCountUser = jsonLevelMasterUser.Count - 1;
        UserEnhanceMasterData[] arUserEnhanceMaster =
            new UserEnhanceMasterData[numLevelMasterCountUser];
        for (int i = 0; i < numLevelMasterCountUser; i++) {
            UserEnhanceMasterData data =
                UserEnhanceMasterData.makeInstance(jsonLevelMasterUser[i], false, i);
            arUserEnhanceMaster[i] = data;
        }
        // Both arrays are handed to CalcUser only after both are fully built.
        CalcUser.SetUserExperienceMaster(arUserExperienceMaster);
        CalcUser.SetUserEnhanceMaster(arUserEnhanceMaster);
    }
    
    /// <summary>
    /// モンスターレベルマスターをローカルデータからセットする
    /// </summary>
    private void SetLevelMasterForCalcMonster() {
        // Same sentinel rule as the user tables: Count - 1 records, read by position.
        JSONObject jsonLevelMasterMonster = new JSONObject(LoadLocalData("MonsterExperienceParameter"));
        int numLevelMasterCountMonster = jsonLevelMasterMonster.Count - 1;
        MonsterExperienceMasterData[] arMonsterExperienceMaster =
            new MonsterExperienceMasterData[numLevelMasterCountMonster];
        for (int lvmIndex = 0; lvmIndex < numLevelMasterCountMonster; lvmIndex++) {
            MonsterExperienceMasterData data =
                MonsterExperienceMasterData.makeInstance(jsonLevelMasterMonster[lvmIndex], false, lvmIndex);
            arMonsterExperienceMaster[lvmIndex] = data;
        }

        // Only an experience table is set for monsters; there is no enhance counterpart here.
        CalcMonster.SetMonsterExperienceMaster(arMonsterExperienceMaster);
    }
    
    /// <summary>
    /// Monsterマスターデータ
    /// </summary>
    private void LoadMonsterMaster()
    {
        // The position index passed to makeInstance is the record's order in the file, counted
        // from 0.
        JSONObject jsonMonsterMaster = new JSONObject(LoadLocalData("MonsterParameter"));
        int numMonsterMaster = jsonMonsterMaster.Count - 1;
        // Clearing first means a second ConstructMaster call replaces the list instead of
        // appending duplicates.
        masterDataManager.Instance.clearMonsterMasterList();
        for (int monsterIndex = 0; monsterIndex < numMonsterMaster; monsterIndex++)
        {
            monsterMasterData data = monsterMasterData.makeInstance(jsonMonsterMaster[monsterIndex], false, monsterIndex);
            masterDataManager.Instance.addMonsterMasterList(data);
        }
    }

    /// <summary>
    /// MonsterActionSkillマスターデータ
    /// </summary>
    private void LoadMonsterActionSkillMaster()
    {
        JSONObject jsonMonsterActionSkillMaster = new JSONObject(LoadLocalData("MonsterActionSkillParameter"));
        int numMonsterActionSkillMaster = jsonMonsterActionSkillMaster.Count - 1;
        // Action skills and auto skills use separate resources and separate masterDataManager
        // lists.
        masterDataManager.Instance.clearActionSkillMasterList();
        for (int monsterActionSkillIndex = 0; monsterActionSkillIndex < numMonsterActionSkillMaster; monsterActionSkillIndex++)
        {
            actionSkillMasterData data = actionSkillMasterData.makeInstance(jsonMonsterActionSkillMaster[monsterActionSkillIndex], false, monsterActionSkillIndex);
            masterDataManager.Instance.addActionSkillMasterList(data);
        }
    }
        
    /// <summary>
    /// MonsterAutoSkillマスターデータ
    /// </summary>
    private void LoadMonsterAutoSkillMaster()
    {
        JSONObject jsonMonsterAutoSkillMaster = new JSONObject(LoadLocalData("MonsterAutoSkillParameter"));
        int numMonsterAutoSkillMaster = jsonMonsterAutoSkillMaster.Count - 1;
        // Cleared before the loop, like every JSON loader here, so the list holds only this file's
        // records.
        masterDataManager.Instance.clearAutoSkillMasterList();
        for (int monsterAutoSkillIndex = 0; monsterAutoSkillIndex < numMonsterAutoSkillMaster; monsterAutoSkillIndex++)
        {
			autoSkillMasterData data = autoSkillMasterData.makeInstance(jsonMonsterAutoSkillMaster[monsterAutoSkillIndex], false, monsterAutoSkillIndex);
            masterDataManager.Instance.addAutoSkillMasterList(data);
        }
    }
    
    /// <summary>
    /// MonsterEvolutionマスターデータ
    /// </summary>
	private void LoadMonsterEvolutionMaster()
	{
		JSONObject jsonMonsterEvolutionMaster = new JSONObject(LoadLocalData("MonsterEvolutionParameter"));
		int numMonsterEvolutionMaster = jsonMonsterEvolutionMaster.Count - 1;
		// Ordinary evolution records go to their own list; the ultimate evolution loader below
		// fills a separate list from a different resource.
		masterDataManager.Instance.clearEvolutionMasterList();
		for (int monsterEvolutionIndex = 0; monsterEvolutionIndex < numMonsterEvolutionMaster; monsterEvolutionIndex++)
		{
			evolutionMasterData data = evolutionMasterData.makeInstance(jsonMonsterEvolutionMaster[monsterEvolutionIndex], false, monsterEvolutionIndex);
			masterDataManager.Instance.addEvolutionMasterList(data);
		}
	}

	/// <summary>
	/// MonsterEvolutionUltimateマスターデータ
	/// </summary>
	private void LoadMonsterEvolutionUltimateMaster()
	{
		JSONObject jsonMonsterEvolutionUltimateMaster = new JSONObject(LoadLocalData("MonsterEvolutionUltimateParameter"));
		int numMonsterEvolutionUltimateMaster = jsonMonsterEvolutionUltimateMaster.Count - 1;
		// Same clear-then-add pattern; an empty or missing resource leaves this list empty after
		// the clear.
		masterDataManager.Instance.clearEvolutionUltimateMasterList();
		for (int monsterEvolutionUltimateIndex = 0; monsterEvolutionUltimateIndex < numMonsterEvolutionUltimateMaster; monsterEvolutionUltimateIndex++)
		{
			evolutionUltimateMasterData data = evolutionUltimateMasterData.makeInstance(jsonMonsterEvolutionUltimateMaster[monsterEvolutionUltimateIndex], false, monsterEvolutionUltimateIndex);
			masterDataManager.Instance.addEvolutionUltimateMasterList(data);
		}
	}
    
    /// <summary>
    /// MonsterScaleマスターデータ
    /// </summary>
    private void LoadMonsterScaleMaster()
    {
        JSONObject jsonMonsterScaleMaster = new JSONObject(LoadLocalData("MonsterScaleParameter"));
        int numMonsterScaleMaster = jsonMonsterScaleMaster.Count - 1;
        // This loader runs first in ConstructMaster, ahead of the other monster loaders.
        masterDataManager.Instance.clearMonsterScaleMasterList();
        for (int monsterScaleIndex = 0; monsterScaleIndex < numMonsterScaleMaster; monsterScaleIndex++)
        {
			monsterScaleMasterData data = monsterScaleMasterData.makeInstance(jsonMonsterScaleMaster[monsterScaleIndex], false, monsterScaleIndex);
            masterDataManager.Instance.addMonsterScaleMasterList(data);
        }
    }

	/// <summary>
	/// WorldStarマスターデータ
	/// </summary>
	private void LoadWorldStarMaster()
	{
		JSONObject jsonWorldStarMaster = new JSONObject(LoadLocalData("WorldStarParameter"));
		int numWorldStarMaster = jsonWorldStarMaster.Count - 1;
		// Star records are added last among the world tables.
		masterDataManager.Instance.clearWorldStarMasterList();
		for (int worldIndex = 0; worldIndex < numWorldStarMaster; worldIndex++)
		{
			WorldStarMasterData data = WorldStarMasterData.makeInstance(jsonWorldStarMaster[worldIndex], false, worldIndex);
			masterDataManager.Instance.addWorldStarMasterList(data);
		}
	}
	
	/// <summary>
	/// Worldマスターデータ
	/// </summary>
	private void LoadWorldMaster()
	{
		JSONObject jsonWorldMaster = new JSONObject(LoadLocalData("WorldParameter"));
		int numWorldMaster = jsonWorldMaster.Count - 1;
		// The loop variable worldIndex is reused by name in every world loader but is local to
		// each method.
		masterDataManager.Instance.clearWorldMasterList();
		for (int worldIndex = 0; worldIndex < numWorldMaster; worldIndex++)
		{
			WorldMasterData data = WorldMasterData.makeInstance(jsonWorldMaster[worldIndex], false, worldIndex);
			masterDataManager.Instance.addWorldMasterList(data);
		}
	}
	
	/// <summary>
	/// WorldAreaマスターデータ
	/// </summary>
	private void LoadWorldAreaMaster()
	{
		JSONObject jsonWorldAreaMaster = new JSONObject(LoadLocalData("WorldAreaParameter"));
		int numWorldAreaMaster = jsonWorldAreaMaster.Count - 1;
		// Areas are cleared and refilled independently of worlds and stages; the loaders do not
		// cross-check ids.
		masterDataManager.Instance.clearWorldAreaMasterList();
		for (int worldIndex = 0; worldIndex < numWorldAreaMaster; worldIndex++)
		{
			WorldAreaMasterData data = WorldAreaMasterData.makeInstance(jsonWorldAreaMaster[worldIndex], false, worldIndex);
			masterDataManager.Instance.addWorldAreaMasterList(data);
		}
	}
	
	/// <summary>
	/// WorldStageマスターデータ
	/// </summary>
	private void LoadWorldStageMaster()
	{
		JSONObject jsonWorldStageMaster = new JSONObject(LoadLocalData("WorldStageParameter"));
		int numWorldStageMaster = jsonWorldStageMaster.Count - 1;
		// Stage records are read by position like the others, with the sentinel left out by Count
		// - 1.
		masterDataManager.Instance.clearWorldStageMasterList();
		for (int worldIndex = 0; worldIndex < numWorldStageMaster; worldIndex++)
		{
			WorldStageMasterData data = WorldStageMasterData.makeInstance(jsonWorldStageMaster[worldIndex], false, worldIndex);
			masterDataManager.Instance.addWorldStageMasterList(data);
		}
	}
	
	/// <summary>
	/// WorldDungeonマスターデータ
	/// </summary>
	private void LoadWorldDungeonMaster()
	{
		JSONObject jsonWorldDungeonMaster = new JSONObject(LoadLocalData("WorldDungeonParameter"));
		int numWorldDungeonMaster = jsonWorldDungeonMaster.Count - 1;
		// Dungeon records follow the same Count - 1 rule as every other JSON table.
		masterDataManager.Instance.clearWorldDungeonMasterList();
		for (int worldIndex = 0; worldIndex < numWorldDungeonMaster; worldIndex++)
		{
			WorldDungeonMasterData data = WorldDungeonMasterData.makeInstance(jsonWorldDungeonMaster[worldIndex], false, worldIndex);
			masterDataManager.Instance.addWorldDungeonMasterList(data);
		}
	}
	
	/// <summary>
	/// WorldDungeonFloorMessageマスターデータ
	/// </summary>
	private void LoadWorldDungeonFloorMessageMaster()
	{
		JSONObject jsonWorldDungeonFloorMessageMaster = new JSONObject(LoadLocalData("WorldDungeonFloorMessageParameter"));
		int numWorldDungeonFloorMessageMaster = jsonWorldDungeonFloorMessageMaster.Count - 1;
		// Floor messages are the first world table loaded by ConstructMaster.
		masterDataManager.Instance.clearWorldDungeonFloorMessageMasterList();
		for (int worldIndex = 0; worldIndex < numWorldDungeonFloorMessageMaster; worldIndex++)
		{
			WorldDungeonFloorMessageMasterData data = WorldDungeonFloorMessageMasterData.makeInstance(jsonWorldDungeonFloorMessageMaster[worldIndex], false, worldIndex);
			masterDataManager.Instance.addWorldDungeonFloorMessageMasterList(data);
		}
	}

    private void SetDummyAssetCategoryMasterForAssetData() {
        // Fixed size of 11; each id equals its array index plus one, so index 3 holds id 4.
        AssetCategoryMasterData[] arAssetCategoryMaster = new AssetCategoryMasterData[11];
        arAssetCategoryMaster[0] = new AssetCategoryMasterData(1, "モンスター");
        arAssetCategoryMaster[1] = new AssetCategoryMasterData(2, "スターピース");
        arAssetCategoryMaster[2] = new AssetCategoryMasterData(3, "ガチャPt");
        arAssetCategoryMaster[3] = new AssetCategoryMasterData(4, "ゴールド");
        arAssetCategoryMaster[4] = new AssetCategoryMasterData(5, "経験値");
        arAssetCategoryMaster[5] = new AssetCategoryMasterData(6, "アイテム");
        arAssetCategoryMaster[6] = new AssetCategoryMasterData(7, "モンスター所持枠");
        arAssetCategoryMaster[7] = new AssetCategoryMasterData(8, "デッキコスト");
        arAssetCategoryMaster[8] = new AssetCategoryMasterData(9, "フレンド上限数");
        arAssetCategoryMaster[9] = new AssetCategoryMasterData(10, "スタミナ上限数");
        arAssetCategoryMaster[10] = new AssetCategoryMasterData(11, "ガチャチケット");
        // AssetData receives the whole array in a single call.
        AssetData.SetMasterData(arAssetCategoryMaster);
    }
    
    private void SetDummyLoginBonusMaster() {
        // Clears before adding, so repeated calls leave exactly two entries.
        masterDataManager.Instance.clearLoginBonusMasterList();
        masterDataManager.Instance.addLoginBonusMasterList(
            new LoginBonusMasterData(1, "ログインボーナス", 1, "12/02","12/02"));
        masterDataManager.Instance.addLoginBonusMasterList(
            new LoginBonusMasterData(2, "リリース記念", 2, "12/02","12/30"));
    }

    private void SetDummyLoginBonusRewardMaster() {
        masterDataManager.Instance.clearLoginBonusRewardMasterList();
        // Sixteen entries: ids 1 to 8 carry 1 as the second argument and ids 9 to 16 carry 2,
        // matching the two ids added by SetDummyLoginBonusMaster; the third argument counts 1 to 8
        // within each group.
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(1, 1, 1, 3,   0, 500));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(2, 1, 2, 2,   0, 1));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(3, 1, 3, 4,   0, 2000));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(4, 1, 4, 1, 251, 1));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(5, 1, 5, 3,   0, 1000));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(6, 1, 6, 1, 252, 1));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(7, 1, 7, 4,   0, 5000));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(8, 1, 8, 2,   0, 2));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(9, 2, 1, 3,   0, 500));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(10,2, 2, 2,   0, 1));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(11,2, 3, 4,   0, 2000));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(12,2, 4, 2,   0, 1));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(13,2, 5, 3,   0, 1000));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(14,2, 6, 2,   0, 1));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(15,2, 7, 4,   0, 5000));
        masterDataManager.Instance.addLoginBonusRewardMasterList(
            new LoginBonusRewardMasterData(16,2, 8, 2,   0, 2));
    }

    private void SetDummyMarqueeMaster() {
        // Nine entries with ids 1 to 9; every one passes 0 and 1 as its last two arguments.
        masterDataManager.Instance.clearMarqueeMasterList();
        masterDataManager.Instance.addMarqueeMasterList(new MarqueeMasterData(1, "【ヒント】新しいモンスターが欲しいなら、シェイクがおすすめだよ。何度もできるし限定のモンスターもいるからね！", 0, 1));
        masterDataManager.Instance.addMarqueeMasterList(new MarqueeMasterData(2, "【ヒント】モンスターシェイクで、早く同じともだちとシェイクしたときはクエストなどでゲームを進めると待ち時間が短縮されるよ", 0, 1));
        masterDataManager.Instance.addMarqueeMasterList(new MarqueeMasterData(3, "【ヒント】アーシアは、2本指で手前に動かすとまた違う角度で見ることができるよ", 0, 1));
        masterDataManager.Instance.addMarqueeMasterList(new MarqueeMasterData(4, "【秘密】惑星アーシア･･･水と緑に囲まれた惑星。この惑星には天を貫く山々や焦熱の火山、北極の大空洞などの未開の地も多く冒険者の行く手を阻む･･･", 0, 1));
        masterDataManager.Instance.addMarqueeMasterList(new MarqueeMasterData(5, "【秘密】ブラックマジシャン｢ベガ｣･･･惑星ネメシスを襲い、スピカを狙う謎のブラックマジシャン。彼の企みとはいったい･･･？", 0, 1));
        masterDataManager.Instance.addMarqueeMasterList(new MarqueeMasterData(6, "【秘密】スピカ･･･惑星ネメシスのプリンセス。彼女の胸元に光るクリスタルは不思議な力を秘めている･･･", 0, 1));
        masterDataManager.Instance.addMarqueeMasterList(new MarqueeMasterData(7, "【秘密】アルク･･･数々の惑星を巡り、ようやくスピカを見つけることができたのだが、ベガによって行く手を阻まれる。", 0, 1));
        masterDataManager.Instance.addMarqueeMasterList(new MarqueeMasterData(8, "【秘密】ガーディアン･･･伝説では、その力は絶大にしてアーシアの頂点に君臨し外敵を容赦なく排除するとされている･･･", 0, 1));
        masterDataManager.Instance.addMarqueeMasterList(new MarqueeMasterData(9, "【秘密】ニコタマ･･･レアガチャには、ごくまれに２体のモンスターが同時に出てくるニコタマモンスターがいるらしい･･･", 0, 1));
    }

    private void SetDummyShakeMonsterQuestMaster() {
        // Ten entries with ids 1 to 10, all ending in 5; the fourth argument is 0 except on ids 5,
        // 8, 9 and 10, where it equals the entry's own id.
        masterDataManager.Instance.clearShakeMonsterQuestMasterList();
        // Only id 1 passes the same text as both title and description.
        masterDataManager.Instance.addShakeMonsterQuestMasterList(new ShakeMonsterQuestMasterData(1, "誰かとシェイクしてみよう", "誰かとシェイクしてみよう", 0, 5));
        masterDataManager.Instance.addShakeMonsterQuestMasterList(new ShakeMonsterQuestMasterData(2, "シェイク人数が3人以上の人と｜シェイクしてみよう", "自分のシェイク人数が3人以上で出現", 0, 5));
        masterDataManager.Instance.addShakeMonsterQuestMasterList(new ShakeMonsterQuestMasterData(3, "シェイク人数が10人以上の人と｜シェイクしてみよう", "自分のシェイク人数が10人以上で出現", 0, 5));
        masterDataManager.Instance.addShakeMonsterQuestMasterList(new ShakeMonsterQuestMasterData(4, "シェイク人数が20人以上の人と｜シェイクしてみよう", "自分のシェイク人数が20人以上で出現", 0, 5));
        masterDataManager.Instance.addShakeMonsterQuestMasterList(new ShakeMonsterQuestMasterData(5, "★×1 レッドゴブリンをリーダーにして｜シェイクしてみよう", "自分のレベルが30以上で出現", 5, 5));
        masterDataManager.Instance.addShakeMonsterQuestMasterList(new ShakeMonsterQuestMasterData(6, "★×2 ドリアードをリーダーにして｜シェイクしてみよう", "自分のレベルが50以上で出現", 0, 5));
        masterDataManager.Instance.addShakeMonsterQuestMasterList(new ShakeMonsterQuestMasterData(7, "★×3 マッドプリーストをリーダーにして｜シェイクしてみよう", "自分のレベルが75以上で出現", 0, 5));
        masterDataManager.Instance.addShakeMonsterQuestMasterList(new ShakeMonsterQuestMasterData(8, "★×4 フロストタートルをリーダーにして｜シェイクしてみよう", "自分のレベルが100以上で出現", 8, 5));
        masterDataManager.Instance.addShakeMonsterQuestMasterList(new ShakeMonsterQuestMasterData(9, "★×5 ラファエルをリーダーにして｜シェイクしてみよう", "自分のレベルが150以上で出現", 9, 5));
        masterDataManager.Instance.addShakeMonsterQuestMasterList(new ShakeMonsterQuestMasterData(10, "★×6 ロキをリーダーにして｜シェイクしてみよう", "自分のレベルが200以上で出現", 10, 5));
    }

    /// <summary>
    /// Reads a text asset from the Resources folder under LocalData2, using a path without a file
    /// extension, and returns the text wrapped as one JSON object.
    /// </summary>
    private string LoadLocalData(string strFileName) {
        //ローカルデータを取ってくる
        TextAsset textAsset = (TextAsset)Resources.Load("LocalData2/" + strFileName);
        // A missing resource is not an error: the text stays empty, and only the braces and the
        // sentinel are parsed.
        string strResult = string.Empty;

        if (textAsset != null) {
            strResult = textAsset.text;
        }
        
        // もしかしたらJSONのブロックの最後のカンマによってパースしてくれないかもしれないのでここで閉じておく
        strResult = "{" + strResult + "{\"data\":\"0\"}}";
        return strResult;
    }

}
