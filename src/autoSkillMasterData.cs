/*
 * Builds skill records from a JSONObject or a string-keyed Dictionary, using camelCase keys when
 * isFromServer is true and snake_case keys otherwise. Both makeInstance overloads fill the same
 * twelve private fields, then run the long description through Misc.AdjustReturnKeyWord. The
 * JSONObject path reads every key. The Dictionary path sets a field only when its key exists and
 * otherwise leaves 0, 0f or null. Most properties have setters, so callers can adjust a loaded
 * record.
 */
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// No constructor is declared, so the implicit public one can also create an instance with all
/// fields at their defaults.
/// </summary>
public class autoSkillMasterData
{
    private int skillID;
    private string skillName;
    private string shortDescription;
    private string skillDescription;
    private int skillType;
    private int effect;
    private int attribute;
    private int tribe;
    private int target;
    /// <summary>
    /// Read from the rate key in both key sets; the Rate property has no setter, so the value stays
    /// as loaded.
    /// </summary>
    private int rate;
    private int point;
    private float second;

    /// <summary>
    /// SkillID and Rate are the only numeric properties without setters; SkillType, Effect,
    /// Attribute, Tribe, Target, Point and Second can all be overwritten by callers.
    /// </summary>
    public int SkillID { get { return this.skillID; } }
    public string SkillName { get { return this.skillName; } set { this.skillName = value; } }
    /// <summary>
    /// Each Discription and Description pair reads the same field, so both names give identical
    /// text.
    /// </summary>
    public string ShortDiscription { get { return this.shortDescription; } }
    public string ShortDescription { get { return this.shortDescription; } }
    public string SkillDiscription { get { return this.skillDescription; } }
    public string SkillDescription { get { return this.skillDescription; } }
    public int SkillType { get { return this.skillType; } set { this.skillType = value; } }
    public int Effect { get { return this.effect; } set { this.effect = value; } }
    public int Attribute { get { return this.attribute; } set { this.attribute = value; } }
    public int Tribe { get { return this.tribe; } set { this.tribe = value; } }
    public int Target { get { return this.target; } set { this.target = value; } }
    public int Rate { get { return this.rate; } }
    public int Point { get { return this.point; } set { this.point = value; } }
    public float Second { get { return this.second; } set { this.second = value; } }

    /// <summary>
    /// Reads every key from the JSONObject unconditionally; isFromServer only decides between the
    /// monsterAutoSkillId-style and monster_auto_skill_id-style names.
    /// </summary>
    public static autoSkillMasterData makeInstance(JSONObject json, bool isFromServer, int i = 0)
    {
        autoSkillMasterData autoSkillMasterData = new autoSkillMasterData();

        // Only the id and short-description keys differ between the two branches. Name,
        // description, type, effect, attribute, tribe, target, rate, point and second are spelled
        // the same in both.
        if (isFromServer)
        {
            autoSkillMasterData.skillID = json.GetInt("monsterAutoSkillId");
            autoSkillMasterData.skillName = json.GetString("name");
            autoSkillMasterData.shortDescription = json.GetString("simpleDescription");
            autoSkillMasterData.skillDescription = json.GetString("description");
            autoSkillMasterData.skillType = json.GetInt("type");
            autoSkillMasterData.effect = json.GetInt("effect");
            autoSkillMasterData.attribute = json.GetInt("attribute");
            autoSkillMasterData.tribe = json.GetInt("tribe");
            autoSkillMasterData.target = json.GetInt("target");
            autoSkillMasterData.rate = json.GetInt("rate");
            autoSkillMasterData.point = json.GetInt("point");
            // The second key is the only value read as a float.
            autoSkillMasterData.second = json.GetFloat("second");
        }
        else
        {
            autoSkillMasterData.skillID = json.GetInt("monster_auto_skill_id");
            autoSkillMasterData.skillName = json.GetString("name");
            autoSkillMasterData.shortDescription = json.GetString("simple_description");
            autoSkillMasterData.skillDescription = json.GetString("description");
            autoSkillMasterData.skillType = json.GetInt("type");
            autoSkillMasterData.effect = json.GetInt("effect");
            autoSkillMasterData.attribute = json.GetInt("attribute");
            autoSkillMasterData.tribe = json.GetInt("tribe");
            autoSkillMasterData.target = json.GetInt("target");
            autoSkillMasterData.rate = json.GetInt("rate");
            autoSkillMasterData.point = json.GetInt("point");
            autoSkillMasterData.second = json.GetFloat("second");
        }

        // Done after either branch, so both sources get the same adjustment of the long
        // description.
        autoSkillMasterData.skillDescription = Misc.AdjustReturnKeyWord(autoSkillMasterData.skillDescription);

        return (autoSkillMasterData);
    }

    /// <summary>
    /// Dictionary version. Unlike the action-skill factory, it has no default for isFromServer, so
    /// callers must pass it. A missing key keeps the field's default, and a present value of a type
    /// Convert cannot handle makes it throw.
    /// </summary>
    public static autoSkillMasterData makeInstance(Dictionary<string, object> json, bool isFromServer, int i = 0)
    {
        autoSkillMasterData autoSkillMasterData = new autoSkillMasterData();

        if (isFromServer)
        {
            object tempValue;

            if (json.TryGetValue("monsterAutoSkillId", out tempValue))
            {
                // A boxed long or double converts here: a double 3.5 rounds to even and gives 4,
                // and a null value gives 0.
                autoSkillMasterData.skillID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("name", out tempValue))
            {
                autoSkillMasterData.skillName = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("simpleDescription", out tempValue))
            {
                autoSkillMasterData.shortDescription = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("description", out tempValue))
            {
                autoSkillMasterData.skillDescription = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("type", out tempValue))
            {
                autoSkillMasterData.skillType = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("effect", out tempValue))
            {
                autoSkillMasterData.effect = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("attribute", out tempValue))
            {
                autoSkillMasterData.attribute = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("tribe", out tempValue))
            {
                autoSkillMasterData.tribe = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("target", out tempValue))
            {
                autoSkillMasterData.target = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("rate", out tempValue))
            {
                autoSkillMasterData.rate = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("point", out tempValue))
            {
                autoSkillMasterData.point = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("second", out tempValue))
            {
                // Convert.ToSingle accepts boxed integers too, so an integer 2 in the data becomes
                // 2.0f.
                autoSkillMasterData.second = Convert.ToSingle(tempValue);
            }
        }
        else
        {
            // Mirror of the branch above with snake_case keys; keep both lists in step when adding
            // a field.
            object tempValue;

            if (json.TryGetValue("monster_auto_skill_id", out tempValue))
            {
                autoSkillMasterData.skillID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("name", out tempValue))
            {
                autoSkillMasterData.skillName = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("simple_description", out tempValue))
            {
                autoSkillMasterData.shortDescription = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("description", out tempValue))
            {
                autoSkillMasterData.skillDescription = Convert.ToString(tempValue);
            }

            if (json.TryGetValue("type", out tempValue))
            {
                autoSkillMasterData.skillType = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("effect", out tempValue))
            {
                autoSkillMasterData.effect = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("attribute", out tempValue))
            {
                autoSkillMasterData.attribute = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("tribe", out tempValue))
            {
                autoSkillMasterData.tribe = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("target", out tempValue))
            {
                autoSkillMasterData.target = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("rate", out tempValue))
            {
                autoSkillMasterData.rate = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("point", out tempValue))
            {
                autoSkillMasterData.point = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("second", out tempValue))
            {
                autoSkillMasterData.second = Convert.ToSingle(tempValue);
            }
        }

        // Runs even when the description key was absent, passing a null field in.
        autoSkillMasterData.skillDescription = Misc.AdjustReturnKeyWord(autoSkillMasterData.skillDescription);

        return (autoSkillMasterData);
    }

    public void DumpLog(int i = 0)
    {
    }
}
