//	デッキ内モンスター
public class response_PVP_START_BATTLE_DECK_MONSTER : responseBase
{
    public int monsterId;
    public int hp;
    public int attack;
    public int magic;
    public int cost;
    public int autoSkillId;
    public int actionSkillId;
    public int actionSkillLevel;
	//	ユーザーモンスターID
	public int userMonsterId;
	//	レベル
	public int level;
	//	HP強化値
	public int hpPlus;
	//	攻撃強化値
	public int attackPlus;
	//	回復強化値
	public int recoveryPlus;

    /// <summary>
    /// Reads one deck monster entry, but only when the "monsterId" key is present. If that key is
    /// missing, the else branch does nothing, so every field keeps the int default of 0.
    /// </summary>
    public response_PVP_START_BATTLE_DECK_MONSTER(JSONObject json)
    {
        // This is the only key tested for presence. Once it passes, the other twelve keys are read
        // with no check of their own.
        if (json.HasField("monsterId"))
        {
            monsterId = json.GetInt("monsterId");
            hp = json.GetInt("hp");
            attack = json.GetInt("attack");
            magic = json.GetInt("magic");
            // cost is parsed here, but CreatePvpBattleDeckMonster does not copy it.
            cost= json.GetInt("cost");
            autoSkillId = json.GetInt("autoSkillId");
            actionSkillId = json.GetInt("actionSkillId");
            actionSkillLevel = json.GetInt("actionSkillLevel");
            // userMonsterId, level and the three plus values are kept on this response only. None
            // of them reaches the PvpBattleDeckMonster built below.
            userMonsterId = json.GetInt("userMonsterId");
            level = json.GetInt("level");
            hpPlus = json.GetInt("hpPlus");
            attackPlus = json.GetInt("attackPlus");
            recoveryPlus = json.GetInt("recoveryPlus");
        }
        else
        {
        }
    }

    /// <summary>
    /// Copies seven fields into the battle model: monsterId, hp, attack, magic, autoSkillId,
    /// actionSkillId and actionSkillLevel. An entry that lacked "monsterId" produces a model with
    /// all of these at 0.
    /// </summary>
    public PvpBattleDeckMonster CreatePvpBattleDeckMonster()
    {
        return new PvpBattleDeckMonster
        {
            MonsterId = this.monsterId,
            Hp = this.hp,
            Attack = this.attack,
            Magic = this.magic,
            AutoSkillId = this.autoSkillId,
            ActionSkillId = this.actionSkillId,
            ActionSkillLevel = this.actionSkillLevel,
        };
    }
}

//	階層内モンスター
public class response_PVP_START_BATTLE_FLOOR_MONSTER : responseBase 
{
	public int monsterId;
	public int level;
	public int hp;
	public int attack;
    public int defense;
    public int initAttackInterval;
    public int attackInterval;
    /// <summary>
    /// Nested AI entry. It is created only inside the "monsterId" branch of the constructor, so it
    /// stays null for an entry without that key.
    /// </summary>
    public response_PVP_START_BATTLE_FLOOR_MONSTER_AI ai;
	//	ターゲットユーザーID
	public int targetUserId;
	//	ユーザーモンスターID
	public int userMonsterId;
	//	HP強化値
	public int hpPlus;
	//	攻撃強化値
	public int attackPlus;
	//	回復強化値
	public int recoveryPlus;

    /// <summary>
    /// Uses the same gate as the deck monster. Without "monsterId", all ints stay 0 and ai stays
    /// null.
    /// </summary>
    public response_PVP_START_BATTLE_FLOOR_MONSTER(JSONObject json)
    {
        if (json.HasField("monsterId"))
        {
            monsterId = json.GetInt("monsterId");
            hp = json.GetInt("hp");
            attack = json.GetInt("attack");
            defense = json.GetInt("defense");
            initAttackInterval = json.GetInt("initAttackInterval");
            attackInterval = json.GetInt("attackInterval");
            // targetUserId, userMonsterId and the plus values parsed here are not passed on by
            // CreatePvpBattleFloorMonster.
            targetUserId = json.GetInt("targetUserId");
            userMonsterId = json.GetInt("userMonsterId");
            hpPlus = json.GetInt("hpPlus");
            attackPlus = json.GetInt("attackPlus");
            recoveryPlus = json.GetInt("recoveryPlus");
            // The "ai" object goes straight to the AI response constructor. That constructor
            // applies its own gate on "colosseum_enemy_ai_id", so an ai object without that key
            // yields an AI whose values are all 0.
            ai = new response_PVP_START_BATTLE_FLOOR_MONSTER_AI(json.GetJSONObject("ai"));
        }
        else
        {
        }
    }
    /// <summary>
    /// Builds the floor monster model from the six combat values. Identity and plus fields are not
    /// transferred.
    /// </summary>
    public PvpBattleFloorMonster CreatePvpBattleFloorMonster() {
        PvpBattleFloorMonster p = new PvpBattleFloorMonster();
        p.MonsterId = this.monsterId;
        p.Hp = this.hp;
        p.Attack = this.attack;
        p.Defense = this.defense;
        p.InitAttackInterval = this.initAttackInterval;
        p.AttackInterval = this.attackInterval;
        // ai is null only when the constructor skipped the "monsterId" branch. In that case p.AI
        // is left as PvpBattleFloorMonster initialises it.
        if (ai != null) {
            p.AI = ai.CreatePvpBattleFloorMonsterAI();
        }
        return p;
    }
}


public class response_PVP_START_BATTLE_FLOOR_MONSTER_AI : responseBase 
{
	public int colosseum_enemy_ai_id;
	public int colosseum_enemy_id;
	public int min_hp_range;
	public int max_hp_range;
	public int rate;
	public int type;
	public int param1;
	public int param2;
	public int param3;
	public int param4;
	public int param5;
	public int param6;
	public int param7;
	public int param8;
	public int param9;
	public int param10;

    /// <summary>
    /// Every field is read only when "colosseum_enemy_ai_id" is present. Otherwise all sixteen ints
    /// remain 0.
    /// </summary>
    public response_PVP_START_BATTLE_FLOOR_MONSTER_AI(JSONObject json) {
        if (json.HasField("colosseum_enemy_ai_id"))
        {
            colosseum_enemy_ai_id = json.GetInt("colosseum_enemy_ai_id");
            colosseum_enemy_id = json.GetInt("colosseum_enemy_id");
            min_hp_range = json.GetInt("min_hp_range");
            max_hp_range = json.GetInt("max_hp_range");
            rate = json.GetInt("rate");
            type = json.GetInt("type");
            param1 = json.GetInt("param1");
            param2 = json.GetInt("param2");
            param3 = json.GetInt("param3");
            param4 = json.GetInt("param4");
            param5 = json.GetInt("param5");
            param6 = json.GetInt("param6");
            param7 = json.GetInt("param7");
            param8 = json.GetInt("param8");
            param9 = json.GetInt("param9");
            param10 = json.GetInt("param10");
        } else {
        }
    }

    /// <summary>
    /// Maps the HP range, rate and the ten params into the battle AI model. The two colosseum ids
    /// and type are not copied.
    /// </summary>
    public PvpBattleFloorMonsterAI CreatePvpBattleFloorMonsterAI() {
        return new PvpBattleFloorMonsterAI
        {
            MinHpRange = this.min_hp_range,
            MaxHpRange = this.max_hp_range,
            Rate = this.rate,
            Param1 = this.param1,
            Param2 = this.param2,
            Param3 = this.param3,
            Param4 = this.param4,
            Param5 = this.param5,
            Param6 = this.param6,
            Param7 = this.param7,
            Param8 = this.param8,
            Param9 = this.param9,
            Param10 = this.param10,
        };
    }
}

public class response_SHAKE_MONSTER_CANCEL : responseBase
{
    /// <summary>
    /// Takes the JSONObject but reads nothing from it, so the object carries no fields of its own.
    /// </summary>
    public response_SHAKE_MONSTER_CANCEL(JSONObject json)
    {
        // 空
    }
}

public class response_SHAKE_MONSTER_EXE : responseBase
{
    /// <summary>
    /// Unlike its sibling responses, this constructor takes no JSONObject and reads no data.
    /// </summary>
    public response_SHAKE_MONSTER_EXE()
    {
        // 空
    }
}

public class response_SHAKE_MONSTER_EXE_ITEM : responseBase
{
    /// <summary>
    /// Also parameterless and empty, so no payload fields exist on this type.
    /// </summary>
    public response_SHAKE_MONSTER_EXE_ITEM()
    {
        // 空
    }
}

public class response_SHAKE_MONSTER_GET_ALBUM : responseBase
{
    public response_SHAKE_MONSTER_GET_ALBUM_ITEM[] shakeCollectionList;

    /// <summary>
    /// Reads the collected-monster list of the album from the "shakeCollectionList" field.
    /// </summary>
    public response_SHAKE_MONSTER_GET_ALBUM(JSONObject json)
    {
        JSONObject shakeCollectionListObj = json.GetJSONObject("shakeCollectionList");
        // The list is parsed only when IsProperArray accepts it with the "monsterId" key. Any
        // other case yields an empty array, so shakeCollectionList is never left null after
        // construction and CreateShakeMonsterAlbumData can iterate it without a check.
        if (shakeCollectionListObj.IsProperArray("monsterId"))
        {
            // The array has exactly one slot per element of the JSON list, filled in the same
            // order.
            shakeCollectionList = new response_SHAKE_MONSTER_GET_ALBUM_ITEM[shakeCollectionListObj.Count];
            for (int i = 0; i < shakeCollectionListObj.Count; i++)
            {
                shakeCollectionList[i] = new response_SHAKE_MONSTER_GET_ALBUM_ITEM(shakeCollectionListObj[i]);
            }
        }
        else
        {
            shakeCollectionList = new response_SHAKE_MONSTER_GET_ALBUM_ITEM[0];
        }
    }

    /// <summary>
    /// ゆさぶりモンスター図鑑DataをCreateします
    /// </summary>
    /// <returns>ゆさぶりモンスター図鑑Data</returns>
    public ShakeMonsterAlbumData CreateShakeMonsterAlbumData()
    {
        // The base monster set is built first. Then each collected monsterId is handed to
        // UpdateMonster in list order. With an empty collection list, the data holds only what
        // ConstructBaseMonsterss set up.
        ShakeMonsterAlbumData data = new ShakeMonsterAlbumData();

        // ベースモンスターを設定
        data.ConstructBaseMonsterss();

        // 完全体モンスターは取得できているかどうかで判断
        foreach (var item in shakeCollectionList)
        {
            // A monsterId that appears twice in the list is simply passed to UpdateMonster twice.
            data.UpdateMonster(item.monsterId);
        }

        return data;
    }
}

public class response_SHAKE_MONSTER_GET_ALBUM_ITEM : responseBase
{
    public int shakeUserCollectionId;
    public int userId;
    public int monsterId;

    /// <summary>
    /// Reads the three ids with no presence checks. The album only uses monsterId from them.
    /// </summary>
    public response_SHAKE_MONSTER_GET_ALBUM_ITEM(JSONObject json)
    {
        shakeUserCollectionId = json.GetInt("shakeUserCollectionId");
        userId = json.GetInt("userId");
        monsterId = json.GetInt("monsterId");
    }
}

public class response_SHAKE_MONSTER_GET_LIST : responseBase
{
    public response_SHAKE_MONSTER_GET_LIST_ITEM[] rangeUserList;

    public response_SHAKE_MONSTER_GET_LIST(JSONObject json)
    {
        // The candidate users are taken from the "rangeUserList" field of the response.
        JSONObject rangeUserListObj = json.GetJSONObject("rangeUserList");
        // Parsing is gated by IsProperArray with the key "userData". A rejected or absent list
        // becomes an empty array, never null.
        if (rangeUserListObj.IsProperArray("userData"))
        {
            rangeUserList = new response_SHAKE_MONSTER_GET_LIST_ITEM[rangeUserListObj.Count];
            for (int i = 0; i < rangeUserListObj.Count; i++)
            {
                rangeUserList[i] = new response_SHAKE_MONSTER_GET_LIST_ITEM(rangeUserListObj[i]);
            }
        }
        else
        {
            rangeUserList = new response_SHAKE_MONSTER_GET_LIST_ITEM[0];
        }
    }

    /// <summary>
    /// Produces one ShakeMonsterUserListItem per parsed entry, with the same length and order as
    /// rangeUserList.
    /// </summary>
    public ShakeMonsterUserListItem[] CreateShakeMonsterUserListItems()
    {
        ShakeMonsterUserListItem[] dataList = new ShakeMonsterUserListItem[rangeUserList.Length];

        for (int i = 0; i < rangeUserList.Length; i++)
        {
            dataList[i] = rangeUserList[i].CreateShakeMonsterUserListItem();
        }

        return dataList;
    }
}

public class response_SHAKE_MONSTER_GET_LIST_ITEM : responseBase
{
    public response_USER_DATA userData;
    public response_MONSTER_DATA monsterData;

    public int remainingApplication;
    public int remainingApplicationPartner;
    public int maxRemainingApplication;
    public int shakeCount;
    public bool isSelected;

    public response_SHAKE_MONSTER_GET_LIST_ITEM(JSONObject json)
    {
        // remainingApplication is parsed but not used by CreateShakeMonsterUserListItem.
        // shakeCount is parsed here too and is likewise not copied.
        remainingApplication = json.GetInt("remainingApplication");
        remainingApplicationPartner = json.GetInt("remainingApplicationPartner");
        maxRemainingApplication = json.GetInt("maxRemainingApplication");
        shakeCount = json.GetInt("shakeCount");

        // isSelected arrives as an integer, and only exactly 1 maps to true. For example, 0, 2 and
        // -1 all give false.
        if (json.GetInt("isSelected") == 1)
        {
            isSelected = true;
        }
        else
        {
            isSelected = false;
        }

        // The nested user and leader-monster objects are parsed by their own response types. The
        // list item later reads userId, nickname and monster_id from them.
        userData = new response_USER_DATA(json.GetJSONObject("userData"));
        monsterData = new response_MONSTER_DATA(json.GetJSONObject("monsterData"));
    }

    public ShakeMonsterUserListItem CreateShakeMonsterUserListItem()
    {
        ShakeMonsterUserListItem data = new ShakeMonsterUserListItem();

        data.UserId = userData.userId;
        data.UserName = userData.nickname;
        data.LeaderMonsterId = monsterData.monster_id;
    
        // ユーザのremainingApplication情報を取得できるものはないので、
        // remainingApplicationPartnerをRemainingApplicationとする
        data.RemainingApplication = remainingApplicationPartner;

        data.MaxRemainingApplication = maxRemainingApplication;

        // FixRestTime runs after both application counts are assigned. This is the same order used
        // by the detail and user-history Create methods in this file.
        data.FixRestTime();

        data.IsSelected = isSelected;

        return data;
    }
}

public class response_SHAKE_MONSTER_GET_MONSTER_HISTORY : responseBase
{
    public response_SHAKE_MONSTER_GET_MONSTER_HISTORY_ITEM[] monsterList;

    public response_SHAKE_MONSTER_GET_MONSTER_HISTORY(JSONObject json)
    {
        // Here json is itself the array, not an object holding it. It is accepted only when
        // IsProperArray passes with "shakeUserApplicationId"; otherwise monsterList is an empty
        // array.
        if (json.IsProperArray("shakeUserApplicationId"))
        {
            monsterList = new response_SHAKE_MONSTER_GET_MONSTER_HISTORY_ITEM[json.Count];
            for (int i = 0; i < json.Count; i++)
            {
                monsterList[i] = new response_SHAKE_MONSTER_GET_MONSTER_HISTORY_ITEM(json[i]);
            }
        }
        else
        {
            monsterList = new response_SHAKE_MONSTER_GET_MONSTER_HISTORY_ITEM[0];
        }
    }

    /// <summary>
    /// Maps each history entry to a list item, keeping the count and order.
    /// </summary>
    public ShakeMonsterHistoryListItem[] CreateShakeMonsterHistoryListItems()
    {
        ShakeMonsterHistoryListItem[] dataList = new ShakeMonsterHistoryListItem[monsterList.Length];

        for (int i = 0; i < monsterList.Length; i++)
        {
            dataList[i] = monsterList[i].CreateShakeMonsterHistoryListItem();
        }

        return dataList;
    }
}

public class response_SHAKE_MONSTER_GET_MONSTER_HISTORY_ITEM : responseBase
{
    public int shake_user_history_id ;
    public int user_id;
    public int partner_user_id;
    public int shake_user_application_id; // お互いがゆさぶるのに使用したゆさぶり申請ID
    public int asset_category_id; // 資産カテゴリID
    public int asset_value;     // このデータを読みに行けばいい
    public int asset_num;
    public int leader_monster_id;
    public int partner_count;
    public string create_time;
    public string nickname;
    public int level;

    /// <summary>
    /// The fields use snake_case names, but the keys read here are camelCase. For example,
    /// shake_user_history_id comes from "shakeUserHistoryId".
    /// </summary>
    public response_SHAKE_MONSTER_GET_MONSTER_HISTORY_ITEM(JSONObject json)
    {
        shake_user_history_id = json.GetInt("shakeUserHistoryId");
        user_id = json.GetInt("userId");
        partner_user_id = json.GetInt("partnerUserId");
        shake_user_application_id = json.GetInt("shakeUserApplicationId");
        asset_category_id = json.GetInt("assetCategoryId");
        asset_value = json.GetInt("assetValue");
        asset_num = json.GetInt("assetNum");
        leader_monster_id = json.GetInt("leaderMonsterId");
        partner_count = json.GetInt("partnerCount");
        // createTime and nickname are kept as the raw strings from the response, without parsing.
        create_time = json.GetString("createTime");
        nickname = json.GetString("nickname");
        level = json.GetInt("level");
    }

    /// <summary>
    /// Only three values reach the list item. HistoryId takes shake_user_application_id, not
    /// shake_user_history_id. MonsterId takes asset_value. ShakeDate takes the unparsed create_time
    /// string.
    /// </summary>
    public ShakeMonsterHistoryListItem CreateShakeMonsterHistoryListItem()
    {
        return new ShakeMonsterHistoryListItem
        {
            HistoryId = shake_user_application_id,
            MonsterId = asset_value,
            ShakeDate = create_time,
        };
    }
}

public class response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL : responseBase
{
    // 共通
    public int shakeCount;         // この2人でゆさぶりあった回数
    public int shakeMonster;       // ゆさぶり成功して進化答え合わせしたモンスターID（0の場合は相手のゆさぶり成功回数切れや図鑑登録）
    public string shakeTime;       // この2人で最後にゆさぶった日時
    public int remainingApplication;
    public int maxRemainingApplication;
    // ゆさぶりを行った人が保持しているゆさぶり挑戦状況の情報
    public response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL_USER[] userDatas; // ゆさぶったユーザ情報
    // 「ゆさぶる」でゆさぶって当たった場合のみ
    public int shakeQuestId;

    /// <summary>
    /// Parses the shake detail between the player and one partner. The whole payload counts only
    /// when "shakeMonster" exists.
    /// </summary>
    public response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL(JSONObject json)
    {
        // shakeMonsterがないものは空っぽ扱い
        if (!json.HasField("shakeMonster"))
        {
            // The early return leaves every other field at its default, including a null
            // userDatas. IsValid then reports false, and CreateShakeMonsterHistoryDetail returns
            // before it indexes userDatas.
            shakeMonster = 0;
            return;
        }

        shakeCount = json.GetInt("shakeCount");
        shakeMonster = json.GetInt("shakeMonster");
        shakeTime = json.GetString("shakeTime");
        remainingApplication = json.GetInt("remainingApplication");
        maxRemainingApplication = json.GetInt("maxRemainingApplication");
        // shakeQuestId is read whenever "shakeMonster" exists. Its value becomes ClearQuestId in
        // the detail.
        shakeQuestId = json.GetInt("shakeQuestId");

        JSONObject userDatasObj = json.GetJSONObject("userDatas");
        // User entries are parsed only when IsProperArray accepts the list with "userId".
        // Otherwise userDatas is an empty array.
        if (userDatasObj.IsProperArray("userId"))
        {
            userDatas = new response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL_USER[userDatasObj.Count];
            for (int i = 0; i < userDatasObj.Count; i++)
            {
                userDatas[i] = new response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL_USER(userDatasObj[i]);
            }
        }
        else
        {
            userDatas = new response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL_USER[0];
        }
    }

    /// <summary>
    /// shakeMonsterがちゃんとある有効なデータかどうか
    /// </summary>
    public bool IsValid()
    {
        // A zero shakeMonster makes the data invalid. This covers both a missing "shakeMonster"
        // key and one the server sent as 0.
        return shakeMonster != 0;
    }

    public ShakeMonsterHistoryDetail CreateShakeMonsterHistoryDetail()
    {
        ShakeMonsterHistoryDetail detail = new ShakeMonsterHistoryDetail();

        if (!IsValid())
        {
            // For invalid data, the caller gets a freshly constructed detail with none of the
            // fields below assigned.
            return detail;
        }

        // Index 0 is assumed to be the player and index 1 the partner. This requires at least two
        // entries in userDatas; with fewer, reading index 1 throws IndexOutOfRangeException.
        int playerIndex = 0;
        int partnerIndex = 1;
        // The roles swap when entry 1 holds the logged-in user. Example: userDatas ids [500, 42]
        // with APIAgent.Instance.userId 42 give playerIndex 1 and partnerIndex 0, so PlayerUserId
        // becomes 42 and PartnerUserId 500.
        if (userDatas[partnerIndex].user_id == APIAgent.Instance.userId)
        {
            // playerがあいて、partnerがuserDatas[0]のケースあり(テストで確認済み）のでなおす
            playerIndex = 1;
            partnerIndex = 0;
        }

        detail.PlayerUserId = userDatas[playerIndex].user_id;
        detail.PlayerName = userDatas[playerIndex].nickname;
        detail.PlayerLeaderMonsterId = userDatas[playerIndex].leaderMonsterId;
        detail.PartnerUserId = userDatas[partnerIndex].user_id;
        detail.PartnerName = userDatas[partnerIndex].nickname;
        detail.PartnerLeaderMonsterId = userDatas[partnerIndex].leaderMonsterId;

        detail.ShakeDate      = shakeTime;
        detail.TotalShakeCount = shakeCount;
        detail.ShakeMonsterId = shakeMonster;
        // The level of the shaken monster is fixed at 1, whatever the response contains.
        detail.ShakeMonsterLv = 1;
        detail.RemainingApplication = remainingApplication;
        detail.MaxRemainingApplication = maxRemainingApplication;
        // FixRestTime comes after the remaining and max counts are set, matching the other Create
        // methods here.
        detail.FixRestTime();
        detail.ClearQuestId = shakeQuestId;

        return detail;
    }
}

public class response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL_USER : responseBase
{
    public int user_id;
    public string nickname;
    public int leaderMonsterId;

    /// <summary>
    /// Reads one participant of the detail: id, nickname and leader monster. None of these keys is
    /// checked for presence.
    /// </summary>
    public response_SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL_USER(JSONObject json)
    {
        user_id =  json.GetInt("userId");
        nickname = json.GetString("nickname");
        leaderMonsterId = json.GetInt("leaderMonsterId");
    }
}

public class response_SHAKE_MONSTER_GET_REWARD_LIST : responseBase
{
    public response_SHAKE_MONSTER_GET_REWARD_LIST_ITEM[] shakeQuestList;

    public response_SHAKE_MONSTER_GET_REWARD_LIST(JSONObject json)
    {
        // Reward quests are read from the "shakeQuestList" field.
        JSONObject shakeQuestListObj = json.GetJSONObject("shakeQuestList");
        // Unlike the album and user-list parsers, this also checks for null. A missing list
        // object, or one that IsProperArray rejects with "shakeQuestId", ends as an empty array.
        if (shakeQuestListObj != null && shakeQuestListObj.IsProperArray("shakeQuestId"))
        {
            shakeQuestList = new response_SHAKE_MONSTER_GET_REWARD_LIST_ITEM[shakeQuestListObj.Count];
            for (int i = 0; i < shakeQuestListObj.Count; i++)
            {
                shakeQuestList[i] = new response_SHAKE_MONSTER_GET_REWARD_LIST_ITEM(shakeQuestListObj[i]);
            }
        }
        else
        {
            shakeQuestList = new response_SHAKE_MONSTER_GET_REWARD_LIST_ITEM[0];
        }
    }

    /// <summary>
    /// Builds one reward list item per quest. The loop bound is dataList.Length, which equals
    /// shakeQuestList.Length.
    /// </summary>
    public ShakeMonsterRewardListItem[] CreateShakeMonsterRewardListItems()
    {
        ShakeMonsterRewardListItem[] dataList = new ShakeMonsterRewardListItem[shakeQuestList.Length];

        for (int i = 0; i < dataList.Length; i++)
        {
            dataList[i] = shakeQuestList[i].CreateShakeMonsterRewardListItem();
        }

        return dataList;
    }
}

public class response_SHAKE_MONSTER_GET_REWARD_LIST_ITEM : responseBase
{
    public int shakeQuestId;
    public int shakeQuestStatus;
    public int shakeUserHistory_assetValue;

    public response_SHAKE_MONSTER_GET_REWARD_LIST_ITEM(JSONObject json)
    {
        shakeQuestId = json.GetInt("shakeQuestId");
        shakeQuestStatus = json.GetInt("shakeQuestStatus");

        JSONObject shakeUserHistoryObj = json.GetJSONObject("shakeUserHistory");
        // shakeUserHistory is optional. When GetJSONObject gives null, the asset value falls back
        // to 0.
        if (shakeUserHistoryObj != null)
        {
            shakeUserHistory_assetValue = shakeUserHistoryObj.GetInt("assetValue");
        }
        else
        {
            shakeUserHistory_assetValue = 0;
        }
    }

    public ShakeMonsterRewardListItem CreateShakeMonsterRewardListItem()
    {
        // shakeQuestStatus is cast straight to the STATUS enum with no range check. In C#, an
        // integer with no named member still converts and is passed through unchanged.
        return new ShakeMonsterRewardListItem(shakeQuestId, (ShakeMonsterRewardListItem.STATUS)shakeQuestStatus, shakeUserHistory_assetValue);
    }
}

public class response_SHAKE_MONSTER_GET_TOP_INFO : responseBase
{
    public int shakeCount;         // この2人でゆさぶりあった回数
    public int shakePartnerCount;   // 相手がゆさぶりしたときのゆさぶり合った回数

    /// <summary>
    /// Reads the two shake counters with no presence checks, and the top info copies both as they
    /// are.
    /// </summary>
    public response_SHAKE_MONSTER_GET_TOP_INFO(JSONObject json)
    {
        shakeCount = json.GetInt("shakeCount");
        shakePartnerCount = json.GetInt("shakePartnerCount");
    }

    public ShakeMonsterTopInfo CreateShakeMonsterTopInfo()
    {
        return new ShakeMonsterTopInfo
        {
            ShakeCount = shakeCount,
            ShakePartnerCount = shakePartnerCount,
        };
    }
}

public class response_SHAKE_MONSTER_GET_USER_HISTORY : responseBase
{
    public response_SHAKE_MONSTER_GET_USER_HISTORY_ITEM[] userList;

    public response_SHAKE_MONSTER_GET_USER_HISTORY(JSONObject json)
    {
        // As with the monster history, json is the array itself. It is gated by IsProperArray on
        // "userId", and is empty otherwise.
        if (json.IsProperArray("userId"))
        {
            userList = new response_SHAKE_MONSTER_GET_USER_HISTORY_ITEM[json.Count];
            for (int i = 0; i < json.Count; i++)
            {
                userList[i] = new response_SHAKE_MONSTER_GET_USER_HISTORY_ITEM(json[i]);
            }
        }
        else
        {
            userList = new response_SHAKE_MONSTER_GET_USER_HISTORY_ITEM[0];
        }
    }

    /// <summary>
    /// One list item per user entry, in the same order.
    /// </summary>
    public ShakeMonsterUserHistoryListItem[] CreateShakeMonsterUserHistoryListItems()
    {
        ShakeMonsterUserHistoryListItem[] dataList = new ShakeMonsterUserHistoryListItem[userList.Length];

        for (int i = 0; i < userList.Length; i++)
        {
            dataList[i] = userList[i].CreateShakeMonsterUserHistoryListItem();
        }

        return dataList;
    }
}

public class response_SHAKE_MONSTER_GET_USER_HISTORY_ITEM : responseBase
{
    public int user_id;
    public string nickname;
    public int level;
    public int shake_count;
    public int last_monster_id;
    public int remainingApplication;
    public int maxRemainingApplication;

    public response_SHAKE_MONSTER_GET_USER_HISTORY_ITEM(JSONObject json)
    {
        user_id = json.GetInt("userId");
        nickname = json.GetString("nickname");
        level = json.GetInt("level");
        shake_count = json.GetInt("shakeCount");
        last_monster_id = json.GetInt("lastMonsterId");
        remainingApplication = json.GetInt("remainingApplication");
        maxRemainingApplication = json.GetInt("maxRemainingApplication");
    }

    /// <summary>
    /// LeaderMonsterId comes from last_monster_id, and UserLv from level. The two application
    /// counts are set before FixRestTime runs.
    /// </summary>
    public ShakeMonsterUserHistoryListItem CreateShakeMonsterUserHistoryListItem()
    {
        ShakeMonsterUserHistoryListItem data = new ShakeMonsterUserHistoryListItem();

        data.UserId = user_id;
        data.UserName = nickname;
        data.LeaderMonsterId = last_monster_id;
        data.UserLv = level;

        data.RemainingApplication = remainingApplication;
        data.MaxRemainingApplication = maxRemainingApplication;
        data.FixRestTime();

        return data;
    }
}

public class response_SHAKE_MONSTER_REQUEST : responseBase
{
    public int result_status;        // 0:処理に失敗 1:処理に成功
    public int shakeId;              // 申請ID

    public response_SHAKE_MONSTER_REQUEST(JSONObject json)
    {
        result_status = json.GetInt("resultStatus");
        shakeId = json.GetInt("shakeId");
    }

    /// <summary>
    /// Success means result_status is exactly 1. Any other value, not only 0, counts as failure.
    /// </summary>
    public bool IsSuccess()
    {
        return result_status == 1;
    }
}

public class response_SHAKE_MONSTER_UPDATE_GPS : responseBase
{
    public int result_status;        // 0:処理に失敗 1:処理に成功

    public response_SHAKE_MONSTER_UPDATE_GPS(JSONObject json)
    {
        // Only the status is parsed. This type has no helper to interpret it.
        result_status = json.GetInt("resultStatus");
    }
}

/// <summary>
/// 年齢による購入制限確認
/// </summary>
public class response_SHOP_CHECK_AGE : responseBase {
	public string limitationPrice;
	public string priceThisMonth;
	public int purchaseEnabled;
	public response_SHOP_CHECK_AGE(JSONObject json) {
		// The two price values are read as strings from the nested "debugInfo" object.
		// purchaseEnabled is read from the top level.
		JSONObject debugInfoObj = json.GetJSONObject("debugInfo");
		limitationPrice =  debugInfoObj.GetString("limitationPrice");
		priceThisMonth = debugInfoObj.GetString("priceThisMonth");
		purchaseEnabled = json.GetInt("purchaseEnabled");
	}
	/// <summary>
	/// Reports an age error for any purchaseEnabled other than 1. For example, 0 or 2 both return
	/// true.
	/// </summary>
	public bool IsAgeError() {
		return purchaseEnabled!=1;
	}
}

public class response_SHOP_EXCHANGE : responseBase
{
    public response_SHOP_EXCHANGE(JSONObject json)
    {
        // 空
    }
}

public class response_SHOP_GET_LIST : responseBase
{
    public response_SHOP_GET_LIST_PURCHASE_SHOP[] purchase;
    public response_SHOP_GET_LIST_EXCHANGE_SHOP[] exchange;

    public response_SHOP_GET_LIST(JSONObject json)
    {
        // Purchase shops are parsed only when IsProperArray accepts the list with "shopId".
        // Otherwise purchase is an empty array.
        JSONObject purchaseObj = json.GetJSONObject("purchase");
        if (purchaseObj.IsProperArray("shopId"))
        {
            purchase = new response_SHOP_GET_LIST_PURCHASE_SHOP[purchaseObj.Count];
            for (int i = 0; i < purchaseObj.Count; i++)
            {
                purchase[i] = new response_SHOP_GET_LIST_PURCHASE_SHOP(purchaseObj[i]);
            }
        }
        else
        {
            purchase = new response_SHOP_GET_LIST_PURCHASE_SHOP[0];
        }

        // Exchange shops use the same gate and fallback, so neither array is left null after
        // construction.
        JSONObject exchangeObj = json.GetJSONObject("exchange");
        if (exchangeObj.IsProperArray("shopId"))
        {
            exchange = new response_SHOP_GET_LIST_EXCHANGE_SHOP[exchangeObj.Count];
            for (int i = 0; i < exchangeObj.Count; i++)
            {
                exchange[i] = new response_SHOP_GET_LIST_EXCHANGE_SHOP(exchangeObj[i]);
            }
        }
        else
        {
            exchange = new response_SHOP_GET_LIST_EXCHANGE_SHOP[0];
        }
    }

    /// <summary>
    /// 課金商品情報リスト(星のかけら)の先頭のものより、素材を返します
    /// </summary>
    /// <returns></returns>
    public ShopStarPieceUserData CreateShopStarPieceUserDataForFirst() {

        // Scans purchase shops in order and returns the data of the first shop whose saleProduct
        // acquire category is 2. productList is not consulted. For example, with sale categories
        // [4, 2, 2] the second shop's sale product is used. If no shop matches, an empty default
        // ShopStarPieceUserData is returned.
        for (int i = 0;  i < purchase.Length; ++i) {

            if (purchase[i].saleProduct.acquireList.assetCategoryId == 2) {
                return purchase[i].saleProduct.CreateShopStarPieceUserData();
            }
        }
        // 何もなければ空の情報を返す
        return new ShopStarPieceUserData();
    }
    /// <summary>
    /// 課金商品情報リスト(星のかけら)から素材リストを返す
    /// </summary>
    /// <returns></returns>
    public ShopStarPieceUserData[] CreateShopStarPieceUserDataArray() {

        // どのくらいの個数が入ってるのか事前計算
        int count = 0;
        // Runs two passes over the same nested lists. The first counts matches so the result array
        // can be sized exactly, and the second fills it. Both passes must test the same condition,
        // or the fill would overrun the array or leave null slots.
        for (int i = 0; i < purchase.Length; ++i) {
            response_SHOP_GET_LIST_PURCHASE_SHOP_ITEM[] product = purchase[i].productList;
            for (int j = 0; j < product.Length; ++j) {

                // Counts only productList items whose acquire category is 2. saleProduct entries
                // are not included in this array.
                if (product[j].acquireList.assetCategoryId == 2) {
                    count++;
                }
            }
        }
        int currentIndex = 0;
        // When nothing matches, count is 0 and an empty array is returned.
        ShopStarPieceUserData[] dataList = new ShopStarPieceUserData[count];
        for (int i = 0; i < purchase.Length; ++i) {
            response_SHOP_GET_LIST_PURCHASE_SHOP_ITEM[] product = purchase[i].productList;
            for (int j = 0; j < product.Length; ++j) {

                if (product[j].acquireList.assetCategoryId == 2) {
                    dataList[currentIndex++] = product[j].CreateShopStarPieceUserData();
                }
            }
        }

        return dataList;
    }

    /// <summary>
    /// 課金商品から星のかけら → コインを返す
    /// </summary>
    /// <returns></returns>
    public ShopGameMoneyUserData[] CreateShopGameMoneyUserDataArray() {
        
        // どのくらいの個数が入ってるのか事前計算
        int count = 0;
        // Exchange items qualify only when the required asset category is 2 and the acquired
        // category is 4. The same count-then-fill scheme sizes the result exactly.
        for (int i = 0; i < exchange.Length; ++i) {
            response_SHOP_GET_LIST_EXCHANGE_SHOP_ITEM[] product = exchange[i].productList;
            for (int j = 0; j < product.Length; ++j) {

                if (product[j].needList.assetCategoryId == 2 && product[j].acquireList.assetCategoryId == 4)
                {
                    count++;
                }
            }
        }
        int currentIndex = 0;
        ShopGameMoneyUserData[] dataList = new ShopGameMoneyUserData[count];
        for (int i = 0; i < exchange.Length; ++i) {
            response_SHOP_GET_LIST_EXCHANGE_SHOP_ITEM[] product = exchange[i].productList;
            for (int j = 0; j < product.Length; ++j) {

                // This condition must stay identical to the counting one above, so that
                // currentIndex ends exactly at count.
                if (product[j].needList.assetCategoryId == 2 && product[j].acquireList.assetCategoryId == 4) {
                    dataList[currentIndex++] = product[j].CreateShopGameMoneyUserData();
                }
            }
        }

        return dataList;
    }
}

public class response_SHOP_GET_LIST_PURCHASE_SHOP : responseBase
{
    public int shopId;
    public string shopTitle;
    public response_SHOP_GET_LIST_PURCHASE_SHOP_ITEM saleProduct;
    public response_SHOP_GET_LIST_PURCHASE_SHOP_ITEM[] productList;

    public response_SHOP_GET_LIST_PURCHASE_SHOP(JSONObject json)
    {
        shopId = json.GetInt("shopId");
        shopTitle = json.GetString("shopTitle");

        // saleProduct is always constructed. Its item constructor turns a null object, or one
        // without "shopPurchaseId", into an empty product.
        saleProduct = new response_SHOP_GET_LIST_PURCHASE_SHOP_ITEM(json.GetJSONObject("saleProduct"));

        JSONObject productListObj = json.GetJSONObject("productList");
        // The product list is gated by IsProperArray on "shopPurchaseId", and becomes an empty
        // array otherwise.
        if (productListObj.IsProperArray("shopPurchaseId"))
        {
            productList = new response_SHOP_GET_LIST_PURCHASE_SHOP_ITEM[productListObj.Count];
            for (int i = 0; i < productListObj.Count; i++)
            {
                productList[i] = new response_SHOP_GET_LIST_PURCHASE_SHOP_ITEM(productListObj[i]);
            }
        }
        else
        {
            productList = new response_SHOP_GET_LIST_PURCHASE_SHOP_ITEM[0];
        }
    }
}

/// <summary>
/// PURCHASEのItem。
/// 現時点では「かけら」のみだが、現場では他もくるかもしれませんとのこと。
/// </summary>
public class response_SHOP_GET_LIST_PURCHASE_SHOP_ITEM : responseBase {
    public int shopPurchaseId;
    public string productTitle;
    public string productId;
    public response_ASSET_DATA acquireList;

    public response_SHOP_GET_LIST_PURCHASE_SHOP_ITEM(JSONObject json) {

        // A null object, or one without "shopPurchaseId", yields id 0, empty strings and a
        // response_ASSET_DATA built from null. acquireList is therefore never left unassigned.
        if (json != null && json.HasField("shopPurchaseId")) {
            shopPurchaseId = json.GetInt("shopPurchaseId");
            productTitle = json.GetString("productTitle");
            productId = json.GetString("productId"); // ここにiTunesConnectで設定したProductIdが来る

            JSONObject acquireListObj = json.GetJSONObject("acquireList");
            // Only the first element of the first inner array is used, and any further entries are
            // ignored. For example, acquireList [[a, b], [c]] yields a.
            JSONObject acquireList2Obj = acquireListObj[0]; // 配列で2段階になっている
            acquireList = new response_ASSET_DATA(acquireList2Obj[0]);
        }else {
            shopPurchaseId = 0;
            productTitle = string.Empty;
            productId = string.Empty;
            acquireList = new response_ASSET_DATA(null);
        }
    }

    /// <summary>
    /// StarPieceNum takes the assetNum of that single acquired asset.
    /// </summary>
    public ShopStarPieceUserData CreateShopStarPieceUserData() {
        return new ShopStarPieceUserData
        {
            ShopAssetId = this.shopPurchaseId,
            ProductName = this.productTitle,
            ProductId = this.productId,
            StarPieceNum = this.acquireList.assetNum,
        };
    }
}


/// <summary>
/// 交換ショップ情報
/// </summary>
public class response_SHOP_GET_LIST_EXCHANGE_SHOP : responseBase
{
    public int shopId;
    public string shopTitle;
    public response_SHOP_GET_LIST_EXCHANGE_SHOP_ITEM[] productList;

    public response_SHOP_GET_LIST_EXCHANGE_SHOP(JSONObject json)
    {
        shopId = json.GetInt("shopId");
        shopTitle = json.GetString("shopTitle");

        JSONObject productListObj = json.GetJSONObject("productList");
        // Exchange products are parsed only when IsProperArray accepts the list with
        // "shopExchangeId". Otherwise the list is empty.
        if (productListObj.IsProperArray("shopExchangeId"))
        {
            productList = new response_SHOP_GET_LIST_EXCHANGE_SHOP_ITEM[productListObj.Count];
            for (int i = 0; i < productListObj.Count; i++)
            {
                productList[i] = new response_SHOP_GET_LIST_EXCHANGE_SHOP_ITEM(productListObj[i]);
            }
        }
        else
        {
            productList = new response_SHOP_GET_LIST_EXCHANGE_SHOP_ITEM[0];
        }
    }
}

/// <summary>
/// EXCHANGEのItem。
/// 現時点では「かけら」→「ゲーム内通貨」のみ
/// </summary>
public class response_SHOP_GET_LIST_EXCHANGE_SHOP_ITEM : responseBase
{
    public int shopExchangeId;
    public string productTitle;
    public string description;
    public response_ASSET_DATA needList;
    public response_ASSET_DATA acquireList;

    /// <summary>
    /// Unlike the purchase item, this constructor has no null or presence gate before reading its
    /// fields.
    /// </summary>
    public response_SHOP_GET_LIST_EXCHANGE_SHOP_ITEM(JSONObject json)
    {
        shopExchangeId = json.GetInt("shopExchangeId");
        productTitle = json.GetString("productTitle");
        description = json.GetString("description");

        JSONObject needListObj = json.GetJSONObject("needList");
        // needList has the same two-level nesting, and only the first entry of the first inner
        // array is kept.
        JSONObject needListObj2 = needListObj[0]; // 配列で2段階になっている
        needList = new response_ASSET_DATA(needListObj2[0]);

        JSONObject acquireListObj = json.GetJSONObject("acquireList");
        JSONObject acquireListObj2 = acquireListObj[0]; // 配列で2段階になっている
        acquireList = new response_ASSET_DATA(acquireListObj2[0]);
    }

    /// <summary>
    /// Price is the assetNum of the needed asset, and GameMoneyNum is the assetNum of the acquired
    /// one. For example, need assetNum 50 and acquire assetNum 1000 give Price 50 and GameMoneyNum
    /// 1000.
    /// </summary>
    public ShopGameMoneyUserData CreateShopGameMoneyUserData() {
        return new ShopGameMoneyUserData
        {
            ShopAssetId = this.shopExchangeId,
            ProductName = this.productTitle,
            GameMoneyNum = this.acquireList.assetNum,
            Price = this.needList.assetNum,
        };
    }

}

public class response_SHOP_PURCHASE_FOR_DEBUG : responseBase
{
    public response_SHOP_PURCHASE_FOR_DEBUG(JSONObject json) {
    }
}

public class response_TUTORIAL_END : responseBase
{
    public response_TUTORIAL_END(JSONObject json)
    {
        // 空
    }
}

public class response_TUTORIAL_SET_STEP : responseBase
{
    public response_TUTORIAL_SET_STEP(JSONObject json)
    {
        // 空
    }
}

public class response_WORLD_CONTINUE_DUNGEON : responseBase
{
    public response_WORLD_CONTINUE_DUNGEON(JSONObject json)
    {
        // 空っぽ
    }
}

public class response_WORLD_END_DUNGEON : responseBase
{
    public int clearType;
    public response_MONSTER_DATA[] clearBonus;          // 最初に1体目をクリアボーナスの図鑑モンスターとして使用する
    public response_ASSET_DATA[] clearBonusList;        // その後全体をクリアボーナスモンスター(図鑑)のIDのリストとして使用する
    public response_WORLD_END_DUNGEON_PUZZLE_TECHNIQUE puzzleTechnique;
    public response_WORLD_END_DUNGEON_STAR_COLLECTION starCollection;
    public int score;
    public int[] scoreDetail;
    public int addGachaMonsterId;


    public response_WORLD_END_DUNGEON(JSONObject json)
    {
        clearType = json.GetInt("clearType");
        
        JSONObject clearBonusObj = json.GetJSONObject("clearBonus");
        // Clear bonus monsters are parsed only when the object is present and IsProperArray
        // accepts it with "userMonsterId". Otherwise clearBonus is an empty array.
        if (clearBonusObj != null && clearBonusObj.IsProperArray("userMonsterId"))
        {
            clearBonus = new response_MONSTER_DATA[clearBonusObj.Count];
            for (int i = 0; i < clearBonusObj.Count; i++)
            {
                clearBonus[i] = new response_MONSTER_DATA(clearBonusObj[i]);
            }
        }
        else
        {
            clearBonus = new response_MONSTER_DATA[0];
        }

        JSONObject clearBonusListObj = json.GetJSONObject("clearBonusList");
        // clearBonusList uses the same null check, with "assetCategoryId" as the gating key, and
        // falls back to an empty array.
        if (clearBonusListObj != null && clearBonusListObj.IsProperArray("assetCategoryId"))
        {
            clearBonusList = new response_ASSET_DATA[clearBonusListObj.Count];
            for (int i = 0; i < clearBonusListObj.Count; i++)
            {
                clearBonusList[i] = new response_ASSET_DATA(clearBonusListObj[i]);
            }
        }
        else
        {
            clearBonusList = new response_ASSET_DATA[0];
        }
        
        JSONObject puzzleTechniqueObj = json.GetJSONObject("puzzleTechnique");
        // Both result sub-objects are always constructed, whatever GetJSONObject returned for
        // their fields.
        puzzleTechnique = new response_WORLD_END_DUNGEON_PUZZLE_TECHNIQUE(puzzleTechniqueObj);
        JSONObject starCollectionObj = json.GetJSONObject("starCollection");
        starCollection = new response_WORLD_END_DUNGEON_STAR_COLLECTION(starCollectionObj);
        // A missing "score" gives a score of 0.
        if (json.HasField("score"))
        {
            score = json.GetInt("score");
        }
        else
        {
            score = 0;
        }

        if (json.HasField("scoreDetail"))
        {
            // The received values are copied into a new array of the same length, so scoreDetail
            // does not share the array GetIntArray returned.
            int[] tmpArray = json.GetIntArray("scoreDetail");
            scoreDetail = new int[tmpArray.Length];
            for(int i = 0;i < tmpArray.Length;i ++)
            {
                scoreDetail[i] = tmpArray[i];
            }
        }
        else
        {
            // Without "scoreDetail", the fallback is a fixed ten-element array of zeros. A
            // server-sent array keeps its own length instead.
            scoreDetail = new int[10];
            for (int i = 0; i < scoreDetail.Length;i ++)
            {
                scoreDetail[i] = 0;
            }
        }

        // addGachaMonsterId is read with no presence check.
        addGachaMonsterId = json.GetInt("addGachaMonsterId");
    }

    public DungeonResultData CreateDungeonResultData()
    {
        DungeonResultData dungeonResultData = new DungeonResultData();

        // clearType is cast directly to the clear-type enum. Unnamed values pass through
        // unchanged.
        dungeonResultData.ClearType = (DungeonResultData._QUEST_CLEAR_TYPE)this.clearType;
        dungeonResultData.StarCollection = this.starCollection.CreateDungeonResultStarCollectionData();
        dungeonResultData.PuzzleRank = this.puzzleTechnique.CreateDungeonResultPuzzleRankData();
        dungeonResultData.Score = score;
        dungeonResultData.ScoreDetail = scoreDetail;
        // ガチャ排出モンスターID
        dungeonResultData.AddGachaMonsterId = addGachaMonsterId;

        // Only the first clear bonus monster is used. With an empty clearBonus, ClearBonusMonster
        // is left as DungeonResultData initialises it.
        if (this.clearBonus.Length > 0)
        {
            // クリアボーナスモンスターが図鑑に登録されているかの判定用にモンスターデータを作成する
            dungeonResultData.ClearBonusMonster = this.clearBonus[0].CreateUserMonsterData();
        }

        // The id list is filled only when IsClearBonusMonsterValid holds. Otherwise
        // ClearBonusMonsterIds keeps its initial value from DungeonResultData.
        if (dungeonResultData.IsClearBonusMonsterValid)
        {
            // assetValue(モンスターを取得したときはmonsterId) の配列に直しておく
            int[] tmpArray = new int[this.clearBonusList.Length];
            for (int i = 0; i < this.clearBonusList.Length; i++)
            {
                // Each entry's assetValue is copied in list order. For example, entries with
                // assetValue 101 and 205 give [101, 205].
                tmpArray[i] = this.clearBonusList[i].assetValue;
            }
            dungeonResultData.ClearBonusMonsterIds = tmpArray;
        }

        return dungeonResultData;
    }
}
