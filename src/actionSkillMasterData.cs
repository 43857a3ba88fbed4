/*
 * Builds skill records from either a JSONObject or a string-keyed Dictionary. It takes camelCase
 * keys when isFromServer is true and snake_case keys otherwise. Both makeInstance overloads fill
 * the same private fields, then pass the long description through Misc.AdjustReturnKeyWord, so
 * callers of either overload get the adjusted text. The JSONObject overload reads every key
 * unconditionally. The Dictionary overload assigns a field only when its key is present and
 * otherwise leaves it at 0, 0f or null. Most properties are read-only; only SkillName, Effect,
 * Target and AttackEffect can be reassigned after loading.
 */
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// No constructor is declared, so the implicit public one can also create an instance, with every
/// field left at its default.
/// </summary>
public class actionSkillMasterData
{
    /// <summary>
    /// Filled from monsterActionSkillId or monster_action_skill_id. SkillID has no setter, so the
    /// id is fixed once makeInstance returns.
    /// </summary>
    private int skillID;
    private string skillName;
    private string shortDescription;
    /// <summary>
    /// Holds the long text after Misc.AdjustReturnKeyWord has run on it in either factory, not the
    /// raw value from the source.
    /// </summary>
    private string skillDescription;
    private int label;
    private int categoryId;
    private int rank;
    /// <summary>
    /// Filled from the experienceNum or experience_num key, not from a key named after the field.
    /// </summary>
    private int rankExp;
    private int skillType;
    private int effect;
    private int attribute;
    private int tribe;
    private int target;
    /// <summary>
    /// Read from chargeTime or charge_time. Like the other ints, it keeps 0 in the Dictionary
    /// overload when its key is absent.
    /// </summary>
    private int chargeTime;
    private int point;
    private int motionCount;
    private int effectiveTime;
    /// <summary>
    /// The only floating-point field: it is read with GetFloat or Convert.ToSingle, while every
    /// other number is read as an int.
    /// </summary>
    private float second;
    private int attack_effect;
    private int sound_effect;

    public int SkillID { get { return this.skillID; } }
    /// <summary>
    /// Writable, so a caller can replace the name after construction; of the other properties only
    /// Effect, Target and AttackEffect also have setters.
    /// </summary>
    public string SkillName { get { return this.skillName; } set { this.skillName = value; } }
    /// <summary>
    /// ShortDiscription and ShortDescription return the same field, as do SkillDiscription and
    /// SkillDescription below, so either name gives identical text.
    /// </summary>
    public string ShortDiscription { get { return this.shortDescription; } }
    public string ShortDescription { get { return this.shortDescription; } }
    public string SkillDiscription { get { return this.skillDescription; } }
    public string SkillDescription { get { return this.skillDescription; } }
    public int Label { get { return this.label; } }
    public int CategoryId { get { return this.categoryId; } }
    public int Rank { get { return this.rank; } }
    public int RankExp { get { return this.rankExp; } }
    public int SkillType { get { return this.skillType; } }
    public int Effect { get { return this.effect; } set { this.effect = value; } }
    public int Attribute { get { return this.attribute; } }
    public int Tribe { get { return this.tribe; } }
    public int Target { get { return this.target; } set { this.target = value; } }
    public int ChargeTime { get { return this.chargeTime; } }
    public int Point { get { return this.point; } }
    public int MotionCount { get { return this.motionCount; } }
    public int EffectiveTime { get { return this.effectiveTime; } }
    public float Second { get { return this.second; } }
    public int AttackEffect { get { return this.attack_effect; } set { this.attack_effect = value; } }
    public int SoundEffect { get { return this.sound_effect; } }

    /// <summary>
    /// Reads one skill record from a JSONObject; isFromServer picks the key spelling. Every key is
    /// read unconditionally, so what a missing key produces depends on JSONObject's getters.
    /// </summary>
    public static actionSkillMasterData makeInstance(JSONObject json, bool isFromServer, int i = 0)
    {
        actionSkillMasterData actionSkillMasterData = new actionSkillMasterData();
        APILocalData localDate = APIAgent.Instance.GetLocalData();

        // Both branches fill the same fields in the same order, and only the key names differ, for
        // example monsterActionSkillId here versus monster_action_skill_id below. A new field must
        // be added to both branches and to both overloads.
        if (isFromServer)
        {
            actionSkillMasterData.skillID = json.GetInt("monsterActionSkillId");
            actionSkillMasterData.skillName = json.GetString("name");
            actionSkillMasterData.shortDescription = json.GetString("simpleDescription");
            actionSkillMasterData.skillDescription = json.GetString("description");
            actionSkillMasterData.label = json.GetInt("label");
            actionSkillMasterData.categoryId = json.GetInt("categoryId");
            actionSkillMasterData.rank = json.GetInt("rank");
            actionSkillMasterData.rankExp = json.GetInt("experienceNum");
            actionSkillMasterData.skillType = json.GetInt("type");
            actionSkillMasterData.effect = json.GetInt("effect");
            actionSkillMasterData.attribute = json.GetInt("attribute");
            actionSkillMasterData.tribe = json.GetInt("tribe");
            actionSkillMasterData.target = json.GetInt("target");
            actionSkillMasterData.chargeTime = json.GetInt("chargeTime");
            actionSkillMasterData.point = json.GetInt("point");
            actionSkillMasterData.motionCount = json.GetInt("motionCount");
            actionSkillMasterData.effectiveTime = json.GetInt("effectiveTime");
            actionSkillMasterData.second = json.GetFloat("second");
            actionSkillMasterData.attack_effect = json.GetInt("attackEffect");
            actionSkillMasterData.sound_effect = json.GetInt("soundEffect");
        }
        else
        {
            // Snake_case key set. The keys name, description, label, rank, type, effect,
            // attribute, tribe, target, point and second are spelled the same in both sets.
            actionSkillMasterData.skillID = json.GetInt("monster_action_skill_id");
            actionSkillMasterData.skillName = json.GetString("name");
            actionSkillMasterData.shortDescription = json.GetString("simple_description");
            actionSkillMasterData.skillDescription = json.GetString("description");
            actionSkillMasterData.label = json.GetInt("label");
            actionSkillMasterData.categoryId = json.GetInt("category_id");
            actionSkillMasterData.rank = json.GetInt("rank");
            actionSkillMasterData.rankExp = json.GetInt("experience_num");
            actionSkillMasterData.skillType = json.GetInt("type");
            actionSkillMasterData.effect = json.GetInt("effect");
            actionSkillMasterData.attribute = json.GetInt("attribute");
            actionSkillMasterData.tribe = json.GetInt("tribe");
            actionSkillMasterData.target = json.GetInt("target");
            actionSkillMasterData.chargeTime = json.GetInt("charge_time");
            actionSkillMasterData.point = json.GetInt("point");
            actionSkillMasterData.motionCount = json.GetInt("motion_count");
            actionSkillMasterData.effectiveTime = json.GetInt("effective_time");
            actionSkillMasterData.second = json.GetFloat("second");
            actionSkillMasterData.attack_effect = json.GetInt("attack_effect");
            actionSkillMasterData.sound_effect = json.GetInt("sound_effect");
        }

        // Runs after the branch, so both key spellings get the same text adjustment. The name and
        // the short description are left as read.
        actionSkillMasterData.skillDescription = Misc.AdjustReturnKeyWord(actionSkillMasterData.skillDescription);

        return (actionSkillMasterData);
    }

    /// <summary>
    /// Dictionary version of the same factory; isFromServer defaults to true here, whereas the
    /// JSONObject overload requires it. Each key is looked up with TryGetValue, so a missing key
    /// leaves its field at the default (0, 0f or null) instead of failing.
    /// </summary>
    public static actionSkillMasterData makeInstance(Dictionary<string, object> json, bool isFromServer = true, int i = 0)
    {
        actionSkillMasterData actionSkillMasterData = new actionSkillMasterData();

        if (isFromServer)
        {
            // One out variable is reused for every lookup, and a value is used only when its own
            // TryGetValue succeeded, so nothing carries over from one key to the next.
            object tempValue;

            if (json.TryGetValue("monsterActionSkillId", out tempValue))
            {
                // Convert.ToInt32 accepts any boxed number or numeric string: a long 42 gives 42,
                // a double 2.5 rounds to even and gives 2, a string "7" gives 7, and a null value
                // gives 0. A value that cannot be converted throws and aborts the whole record.
                actionSkillMasterData.skillID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("name", out tempValue))
            {
                // Convert.ToString turns a non-string value into its text, so a numeric name 12 is
                // stored as "12".
                actionSkillMasterData.skillName = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("simpleDescription", out tempValue))
            {
                actionSkillMasterData.shortDescription = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("description", out tempValue))
            {
                actionSkillMasterData.skillDescription = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("label", out tempValue))
            {
                actionSkillMasterData.label = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("categoryId", out tempValue))
            {
                actionSkillMasterData.categoryId = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("rank", out tempValue))
            {
                actionSkillMasterData.rank = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("experienceNum", out tempValue))
            {
                actionSkillMasterData.rankExp = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("type", out tempValue))
            {
                actionSkillMasterData.skillType = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("effect", out tempValue))
            {
                actionSkillMasterData.effect = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("attribute", out tempValue))
            {
                actionSkillMasterData.attribute = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("tribe", out tempValue))
            {
                actionSkillMasterData.tribe = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("target", out tempValue))
            {
                actionSkillMasterData.target = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("chargeTime", out tempValue))
            {
                actionSkillMasterData.chargeTime = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("point", out tempValue))
            {
                actionSkillMasterData.point = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("motionCount", out tempValue))
            {
                actionSkillMasterData.motionCount = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("effectiveTime", out tempValue))
            {
                actionSkillMasterData.effectiveTime = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("second", out tempValue))
            {
                // Convert.ToSingle narrows a boxed double, so a value such as 0.1 is stored as the
                // nearest float rather than the exact double.
                actionSkillMasterData.second = Convert.ToSingle(tempValue);
            }

            if (json.TryGetValue("attackEffect", out tempValue))
            {
                actionSkillMasterData.attack_effect = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("soundEffect", out tempValue))
            {
                actionSkillMasterData.sound_effect = Convert.ToInt32(tempValue);
            }
        }
        else
        {
            // Same lookups as the branch above with snake_case keys; keys spelled the same in both
            // sets are repeated here rather than shared.
            object tempValue;

            if (json.TryGetValue("monster_action_skill_id", out tempValue))
            {
                actionSkillMasterData.skillID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("name", out tempValue))
            {
                actionSkillMasterData.skillName = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("simple_description", out tempValue))
            {
                actionSkillMasterData.shortDescription = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("description", out tempValue))
            {
                actionSkillMasterData.skillDescription = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("label", out tempValue))
            {
                actionSkillMasterData.label = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("category_id", out tempValue))
            {
                actionSkillMasterData.categoryId = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("rank", out tempValue))
            {
                actionSkillMasterData.rank = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("experience_num", out tempValue))
            {
                actionSkillMasterData.rankExp = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("type", out tempValue))
            {
                actionSkillMasterData.skillType = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("effect", out tempValue))
            {
                actionSkillMasterData.effect = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("attribute", out tempValue))
            {
                actionSkillMasterData.attribute = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("tribe", out tempValue))
            {
                actionSkillMasterData.tribe = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("target", out tempValue))
            {
                actionSkillMasterData.target = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("charge_time", out tempValue))
            {
                actionSkillMasterData.chargeTime = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("point", out tempValue))
            {
                actionSkillMasterData.point = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("motion_count", out tempValue))
            {
                actionSkillMasterData.motionCount = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("effective_time", out tempValue))
            {
                actionSkillMasterData.effectiveTime = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("second", out tempValue))
            {
                actionSkillMasterData.second = Convert.ToSingle(tempValue);
            }

            if (json.TryGetValue("attack_effect", out tempValue))
            {
                actionSkillMasterData.attack_effect = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("sound_effect", out tempValue))
            {
                actionSkillMasterData.sound_effect = Convert.ToInt32(tempValue);
            }
        }

        // Applied even when no description key was present, in which case the field is still null
        // when it is passed in.
        actionSkillMasterData.skillDescription = Misc.AdjustReturnKeyWord(actionSkillMasterData.skillDescription);

        return (actionSkillMasterData);
    }

    public void DumpLog(int i = 0)
    {
    }
}
