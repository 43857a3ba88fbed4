/*
 * Holds two player models parsed from JSON replies. APISocketMatchingCommonUser carries a
 * lobby-side profile: stats, a friend flag, a leader monster, an optional deck list and a nickname
 * fallback. APISocketMultiUser carries battle data and converts its "deckList" array into
 * BattlePlayerMonsterList entries through GetDeck. GetDeck returns an empty array rather than null
 * when the deck is missing.
 */
using System.Collections.Generic;

public class APISocketMatchingCommonUser
{
    public int      userId;
    public int      level;
    public int      dungeonLevel;
    public string   nickname;
    public string   profileMessage;
    public int      isFriend;
    public int      isFirstMultiPlay;
    public int      hp;
    public int      attack;
    public int      magic;
    /// <summary>
    /// The JSON constructor always builds this from the "leaderMonster" lookup; the parameterless
    /// constructor leaves it null.
    /// </summary>
    public response_OTHER_MONSTER_DATA leaderMonster;
    public List<response_OTHER_MONSTER_DATA> userDeckMonsterList;
    /// <summary>
    /// Nested model that reads just monsterId and limitPlus from its JSON object.
    /// </summary>
    public class APISocketMatchingCommonLeaderMonster
    {
        public int      monsterId;
        public int      limitPlus;
        public APISocketMatchingCommonLeaderMonster(JSONObject json)
        {
            monsterId       = json.GetInt("monsterId");
            limitPlus       = json.GetInt("limitPlus");
        }
    }
    public APISocketMatchingCommonUser()
    {

    }
    public APISocketMatchingCommonUser(JSONObject json)
    {
        userId          = json.GetInt("userId");
        level           = json.GetInt("level");
        nickname = json.GetString("nickname");
        profileMessage = json.GetString("profileMessage");
        hp              = json.GetInt("hp");
        attack          = json.GetInt("attack");
        magic           = json.GetInt("magic");
        isFriend        = json.GetInt("isFriend");
        isFirstMultiPlay = json.GetInt("isFirstMultiPlay");
        dungeonLevel    = json.GetInt("dungeonLevel");
        isFirstMultiPlay = 0;   //仕様変更により一旦API修正するまでは０に
        leaderMonster = new response_OTHER_MONSTER_DATA(json.GetJSONObject("leaderMonster"));
        userDeckMonsterList = new List<response_OTHER_MONSTER_DATA>();
        // The deck list is filled only when the field exists and is an array. In every other case
        // it stays a new empty list, so callers can iterate without a null check.
        if (json.HasField("userDeckMonsterList"))
        {
            JSONObject userDeckMonsterJSON = json.GetJSONObject("userDeckMonsterList");
            if (userDeckMonsterJSON.IsArray)
            {
                for (int i = 0; i < userDeckMonsterJSON.Count; ++i)
                {
                    userDeckMonsterList.Add(new response_OTHER_MONSTER_DATA(userDeckMonsterJSON[i]));
                }
            }
        }
        // A missing or empty nickname becomes "NoName" after all other fields are read, so this
        // constructor never leaves it empty.
        if (nickname == null || nickname == string.Empty)
        {
            nickname = "NoName";
        }
    }
}

/// <summary>
/// Battle-side player data; it has no parameterless constructor and turns each deck monster into a
/// BattlePlayerMonsterList.
/// </summary>
public class APISocketMultiUser
{
    public string nickname;
    public int    userId;
    public int    hp;
    public int    leaderMonsterId;
    public int    autoSkillId;
    public BattlePlayerMonsterList[] deckList;

    public APISocketMultiUser(JSONObject json)
    {
        nickname = json.GetString("nickname");
        userId          = json.GetInt("userId");
        hp              = json.GetInt("hp");
        leaderMonsterId = json.GetInt("leaderMonsterId");
        autoSkillId     = json.GetInt("autoSkillId");
        deckList        = GetDeck(json.GetJSONObject("deckList"));
    }
    /// <summary>
    /// Returns a zero-length array when the JSON is null or fails IsProperArray on "monsterId".
    /// Otherwise it returns one entry per element, so a three-monster deck yields a three-element
    /// array.
    /// </summary>
    private BattlePlayerMonsterList[] GetDeck(JSONObject json)
    {
        if (json == null
            || json.IsProperArray("monsterId") == false)
        {
            return new BattlePlayerMonsterList[0];
        }

        BattlePlayerMonsterList[] decks = new BattlePlayerMonsterList[json.Count];
        for (int i = 0; i < decks.Length; ++i)
        {
            decks[i]                = new BattlePlayerMonsterList();
            decks[i].MonsterId      = json[i].GetInt("monsterId");
            decks[i].Level          = json[i].GetInt("level");
            decks[i].Hp             = json[i].GetInt("hp");
            decks[i].Attack         = json[i].GetInt("attack");
            // The reply's "magic" value is stored as Recover, and "actionSkillId" becomes
            // BattleSkillId.
            decks[i].Recover        = json[i].GetInt("magic");
            decks[i].AutoSkillIds   = json[i].GetIntArray("autoSkillId");
            decks[i].BattleSkillId  = json[i].GetInt("actionSkillId");
            decks[i].PuzzleSkillId  = json[i].GetInt("puzzleSkillId");
			// Runs for each entry only after all of that entry's fields are set.
			decks[i].FixData();
        }
        return decks;
    }
}
