/// <summary>
/// Holds a record pairing two source monster ids with a resulting monster id and two money amounts.
/// It is built only through makeInstance, because the constructor is private and the properties
/// have no setters. makeInstance reads a JSONObject with camelCase keys when isFromServer is true
/// and snake_case keys otherwise. Material1ID and Material2ID come from the monsterId1/monster_id1
/// and monsterId2/monster_id2 keys, and MonsterID comes from
/// evolutionMonsterId/evolution_monster_id. There is only a JSONObject overload and no fallback
/// arguments are passed.
/// </summary>
public class evolutionUltimateMasterData
{
    private int evolutionUltimateID;
    private int material1ID;
    private int material2ID;
    private int monsterID;
    private int needMoney;
    private int needMoney_LvMax;

    private evolutionUltimateMasterData()
    {
        // インスタンス化を禁止
    }

    public int EvolutionUltimateID { get { return this.evolutionUltimateID; } }
    public int Material1ID { get { return this.material1ID; } }
    public int Material2ID { get { return this.material2ID; } }
    public int MonsterID { get { return this.monsterID; } }
    public int NeedMoney { get { return this.needMoney; } }
    public int NeedMoney_LvMax { get { return this.needMoney_LvMax; } }

    public static evolutionUltimateMasterData makeInstance(JSONObject json, bool isFromServer, int i = 0)
    {
        evolutionUltimateMasterData evolutionUltimateMasterData = new evolutionUltimateMasterData();

        if (isFromServer)
        {
            evolutionUltimateMasterData.evolutionUltimateID = json.GetInt("monsterEvolutionUltimateId");
            evolutionUltimateMasterData.material1ID = json.GetInt("monsterId1");
            evolutionUltimateMasterData.material2ID = json.GetInt("monsterId2");
            evolutionUltimateMasterData.monsterID = json.GetInt("evolutionMonsterId");
            evolutionUltimateMasterData.needMoney = json.GetInt("needMoney");
            evolutionUltimateMasterData.needMoney_LvMax = json.GetInt("levelMaxNeedMoney");
        }
        else
        {
            evolutionUltimateMasterData.evolutionUltimateID = json.GetInt("monster_evolution_ultimate_id");
            evolutionUltimateMasterData.material1ID = json.GetInt("monster_id1");
            evolutionUltimateMasterData.material2ID = json.GetInt("monster_id2");
            evolutionUltimateMasterData.monsterID = json.GetInt("evolution_monster_id");
            evolutionUltimateMasterData.needMoney = json.GetInt("need_money");
            evolutionUltimateMasterData.needMoney_LvMax = json.GetInt("level_max_need_money");
        }

        return (evolutionUltimateMasterData);
    }

    public void DumpLog(int i = 0)
    {
    }
}
