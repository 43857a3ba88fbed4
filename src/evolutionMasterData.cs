/*
 * Builds evolution records that pair a monster id with five material id slots, five material
 * counts and two money amounts. It reads from a JSONObject or a Dictionary, with camelCase keys
 * when isFromServer is true and snake_case keys otherwise. The constructor is private, so the two
 * makeInstance overloads are the only way to get an instance, and every property is read-only
 * afterwards. Material counts fall back to 1: the JSONObject overload passes 1 to GetInt, and the
 * Dictionary overload assigns 1 in an else branch when the key is missing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Every field is an int with only a getter, so a record does not change after makeInstance
/// returns.
/// </summary>
public class evolutionMasterData
{
    private int evolutionID;
    private int monsterID;
    /// <summary>
    /// Material slots 1 to 5 each hold an id; a slot whose id key is absent in the Dictionary
    /// overload keeps 0.
    /// </summary>
    private int material1ID;
    private int material2ID;
    private int material3ID;
    private int material4ID;
    private int material5ID;
    /// <summary>
    /// Counts for the matching material slots. These are the only fields given a non-zero fallback,
    /// 1, when their key is absent.
    /// </summary>
    private int material1Num;
    private int material2Num;
    private int material3Num;
    private int material4Num;
    private int material5Num;
    private int needMoney;
    /// <summary>
    /// Read from levelMaxNeedMoney or level_max_need_money, alongside needMoney, which comes from
    /// needMoney or need_money.
    /// </summary>
    private int needMoney_LvMax;

    /// <summary>
    /// Because it is private, outside code has no way to get a record except through makeInstance.
    /// </summary>
    private evolutionMasterData()
    {
        // インスタンス化を禁止
    }

    public int EvolutionID { get { return this.evolutionID; } }
    public int MonsterID { get { return this.monsterID; } }
    public int Material1ID { get { return this.material1ID; } }
    public int Material2ID { get { return this.material2ID; } }
    public int Material3ID { get { return this.material3ID; } }
    public int Material4ID { get { return this.material4ID; } }
    public int Material5ID { get { return this.material5ID; } }
    public int Material1Num { get { return this.material1Num; } }
    public int Material2Num { get { return this.material2Num; } }
    public int Material3Num { get { return this.material3Num; } }
    public int Material4Num { get { return this.material4Num; } }
    public int Material5Num { get { return this.material5Num; } }
    public int NeedMoney { get { return this.needMoney; } }
    public int NeedMoney_LvMax { get { return this.needMoney_LvMax; } }

    /// <summary>
    /// Reads every key from the JSONObject; the id and money keys are read with no second argument,
    /// and the five count keys are read with 1.
    /// </summary>
    public static evolutionMasterData makeInstance(JSONObject json, bool isFromServer, int i = 0)
    {
        evolutionMasterData evolutionMasterData = new evolutionMasterData();

        // Every key name differs between the two sets here, for example materialId1 versus
        // material_id1 and monsterEvolutionId versus monster_evolution_id.
        if (isFromServer)
        {
            evolutionMasterData.evolutionID = json.GetInt("monsterEvolutionId");
            evolutionMasterData.monsterID = json.GetInt("monsterId");
            evolutionMasterData.material1ID = json.GetInt("materialId1");
            evolutionMasterData.material2ID = json.GetInt("materialId2");
            evolutionMasterData.material3ID = json.GetInt("materialId3");
            evolutionMasterData.material4ID = json.GetInt("materialId4");
            evolutionMasterData.material5ID = json.GetInt("materialId5");
            // The second argument 1 is passed for each count key in both branches, matching the
            // else branches in the Dictionary overload.
            evolutionMasterData.material1Num = json.GetInt("materialNum1", 1);
            evolutionMasterData.material2Num = json.GetInt("materialNum2", 1);
            evolutionMasterData.material3Num = json.GetInt("materialNum3", 1);
            evolutionMasterData.material4Num = json.GetInt("materialNum4", 1);
            evolutionMasterData.material5Num = json.GetInt("materialNum5", 1);
            evolutionMasterData.needMoney = json.GetInt("needMoney");
            evolutionMasterData.needMoney_LvMax = json.GetInt("levelMaxNeedMoney");
        }
        else
        {
            evolutionMasterData.evolutionID = json.GetInt("monster_evolution_id");
            evolutionMasterData.monsterID = json.GetInt("monster_id");
            evolutionMasterData.material1ID = json.GetInt("material_id1");
            evolutionMasterData.material2ID = json.GetInt("material_id2");
            evolutionMasterData.material3ID = json.GetInt("material_id3");
            evolutionMasterData.material4ID = json.GetInt("material_id4");
            evolutionMasterData.material5ID = json.GetInt("material_id5");
            evolutionMasterData.material1Num = json.GetInt("material_num1", 1);
            evolutionMasterData.material2Num = json.GetInt("material_num2", 1);
            evolutionMasterData.material3Num = json.GetInt("material_num3", 1);
            evolutionMasterData.material4Num = json.GetInt("material_num4", 1);
            evolutionMasterData.material5Num = json.GetInt("material_num5", 1);
            evolutionMasterData.needMoney = json.GetInt("need_money");
            evolutionMasterData.needMoney_LvMax = json.GetInt("level_max_need_money");
        }

        return (evolutionMasterData);
    }

    /// <summary>
    /// Dictionary version: each id and money key is optional and keeps 0 when absent, while each
    /// count key gets an explicit else that stores 1. For example, a Dictionary holding only
    /// monsterId = 10 and materialId1 = 501 gives MonsterID 10, Material1ID 501, Material2ID to
    /// Material5ID 0, and all five counts 1.
    /// </summary>
    public static evolutionMasterData makeInstance(Dictionary<string, object> json, bool isFromServer, int i = 0)
    {
        evolutionMasterData evolutionMasterData = new evolutionMasterData();

        if (isFromServer)
        {
            // One out variable is reused for every lookup in this branch.
            object tempValue;

            if (json.TryGetValue("monsterEvolutionId", out tempValue))
            {
                evolutionMasterData.evolutionID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("monsterId", out tempValue))
            {
                evolutionMasterData.monsterID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("materialId1", out tempValue))
            {
                evolutionMasterData.material1ID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("materialId2", out tempValue))
            {
                evolutionMasterData.material2ID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("materialId3", out tempValue))
            {
                evolutionMasterData.material3ID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("materialId4", out tempValue))
            {
                evolutionMasterData.material4ID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("materialId5", out tempValue))
            {
                evolutionMasterData.material5ID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("materialNum1", out tempValue))
            {
                // A present count is stored as given, so 0 or a negative number is kept unchanged;
                // only an absent key falls back to 1.
                evolutionMasterData.material1Num = Convert.ToInt32(tempValue);
            }
            else
            {
                // Fallback of 1 for a missing count; without it the field would stay 0.
                evolutionMasterData.material1Num = 1;
            }

            if (json.TryGetValue("materialNum2", out tempValue))
            {
                evolutionMasterData.material2Num = Convert.ToInt32(tempValue);
            }
            else
            {
                evolutionMasterData.material2Num = 1;
            }

            if (json.TryGetValue("materialNum3", out tempValue))
            {
                evolutionMasterData.material3Num = Convert.ToInt32(tempValue);
            }
            else
            {
                evolutionMasterData.material3Num = 1;
            }

            if (json.TryGetValue("materialNum4", out tempValue))
            {
                evolutionMasterData.material4Num = Convert.ToInt32(tempValue);
            }
            else
            {
                evolutionMasterData.material4Num = 1;
            }

            if (json.TryGetValue("materialNum5", out tempValue))
            {
                evolutionMasterData.material5Num = Convert.ToInt32(tempValue);
            }
            else
            {
                evolutionMasterData.material5Num = 1;
            }

            if (json.TryGetValue("needMoney", out tempValue))
            {
                // Convert.ToInt32 throws OverflowException for a value outside the int range, such
                // as a long 3000000000, which aborts the whole record.
                evolutionMasterData.needMoney = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("levelMaxNeedMoney", out tempValue))
            {
                evolutionMasterData.needMoney_LvMax = Convert.ToInt32(tempValue);
            }
        }
        else
        {
            // Snake_case mirror of the branch above; the same fallback of 1 applies to
            // material_num1 through material_num5.
            object tempValue;

            if (json.TryGetValue("monster_evolution_id", out tempValue))
            {
                evolutionMasterData.evolutionID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("monster_id", out tempValue))
            {
                evolutionMasterData.monsterID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("material_id1", out tempValue))
            {
                evolutionMasterData.material1ID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("material_id2", out tempValue))
            {
                evolutionMasterData.material2ID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("material_id3", out tempValue))
            {
                evolutionMasterData.material3ID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("material_id4", out tempValue))
            {
                evolutionMasterData.material4ID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("material_id5", out tempValue))
            {
                evolutionMasterData.material5ID = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("material_num1", out tempValue))
            {
                evolutionMasterData.material1Num = Convert.ToInt32(tempValue);
            }
            else
            {
                evolutionMasterData.material1Num = 1;
            }

            if (json.TryGetValue("material_num2", out tempValue))
            {
                evolutionMasterData.material2Num = Convert.ToInt32(tempValue);
            }
            else
            {
                evolutionMasterData.material2Num = 1;
            }

            if (json.TryGetValue("material_num3", out tempValue))
            {
                evolutionMasterData.material3Num = Convert.ToInt32(tempValue);
            }
            else
            {
                evolutionMasterData.material3Num = 1;
            }

            if (json.TryGetValue("material_num4", out tempValue))
            {
                evolutionMasterData.material4Num = Convert.ToInt32(tempValue);
            }
            else
            {
                evolutionMasterData.material4Num = 1;
            }

            if (json.TryGetValue("material_num5", out tempValue))
            {
                evolutionMasterData.material5Num = Convert.ToInt32(tempValue);
            }
            else
            {
                evolutionMasterData.material5Num = 1;
            }

            if (json.TryGetValue("need_money", out tempValue))
            {
                evolutionMasterData.needMoney = Convert.ToInt32(tempValue);
            }

            if (json.TryGetValue("level_max_need_money", out tempValue))
            {
                evolutionMasterData.needMoney_LvMax = Convert.ToInt32(tempValue);
            }
        }

        // There is no description step here, unlike the skill factories; the record is returned as
        // filled.
        return (evolutionMasterData);
    }

    public void DumpLog(int i = 0)
    {
    }
}
