/*
 * Asks the server to begin the enemy phase and reads back enemy hp and attack data. The request
 * writes the common fields and the damage list as an array of index and damage pairs. It also
 * writes each APISocketMultiEnemyAttackInfo wrapped in an APISocketParameterMultiStartEnemyAttack.
 * The callback rebuilds both lists on every response, so earlier entries never remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class APISocketParameterMultiStartEnemy : APISocketParameterBase
{
    public int userId;

    public List<APISocketParameterMultiStartEnemyDamage> damageList;
    public List<APISocketMultiEnemyAttackInfo> enemyAttackInfo;

    public APISocketParameterMultiStartEnemy()
    {
    }

    /// <summary>
    /// damageList and enemyAttackInfo must both be set before this call; the constructor leaves
    /// them null.
    /// </summary>
    public override void SetRequest(APISocketMessage message)
    {
        APISocketMultiCommon.SetCommon(message);
        message.AddMessageParam("damageList", damageList.ToArray());

        // Each attack info is wrapped one to one, keeping the order of the source list.
        List<APISocketParameterMultiStartEnemyAttack> attackList = new List<APISocketParameterMultiStartEnemyAttack>();

        foreach (APISocketMultiEnemyAttackInfo info in enemyAttackInfo)
        {
            attackList.Add(new APISocketParameterMultiStartEnemyAttack(info));
        }

        message.AddMessageParam("enemyAttackInfo", attackList.ToArray());
    }
}

public class APISocketParameterMultiStartEnemyDamage : APISocketParameterBase
{
    public int enemyIndex;
    public int damage;

    public APISocketParameterMultiStartEnemyDamage()
    {
    }

    public override void SetRequest(APISocketMessage message)
    {
        message.AddMessageParam("enemyIndex", enemyIndex);
        message.AddMessageParam("damage", damage);
    }
}

public class APISocketCallbackMultiStartEnemy : APISocketCallbackBase
{

    public APISocketMultiCommon.SYNC_STATUS status;
    public List<APISocketCallbackMultiStartEnemyList> enemyList;
    public List<APISocketMultiEnemyAttackInfo> enemyAttackInfo;

    /// <summary>
    /// Both lists stay null until GetResponse runs, so DumpLog and other readers need a response
    /// first.
    /// </summary>
    public APISocketCallbackMultiStartEnemy()
    {
    }

    public override void GetResponse(JSONObject json)
    {
        APISocketMultiCommon.GetResponse(json);

        status = (APISocketMultiCommon.SYNC_STATUS)json.GetInt("syncStatus");

        enemyList = new List<APISocketCallbackMultiStartEnemyList>();

        JSONObject jsonEnemyList = json.GetJSONObject("enemyList");

        // Only arrays that pass IsProperArray for hp are read; anything else leaves enemyList
        // empty.
        if (jsonEnemyList != null && jsonEnemyList.IsProperArray("hp"))
        {
            for (int i = 0; i < jsonEnemyList.Count; ++i)
            {
                enemyList.Add(new APISocketCallbackMultiStartEnemyList(jsonEnemyList[i]));
            }
        }

        enemyAttackInfo = new List<APISocketMultiEnemyAttackInfo>();

        JSONObject jsonEnemyAttackInfo = json.GetJSONObject("enemyAttackInfo");

        // The key for the array check comes from APISocketMultiEnemyAttackInfo itself, so the
        // check follows whatever field that type reports.
        if (jsonEnemyAttackInfo != null && jsonEnemyAttackInfo.IsProperArray(APISocketMultiEnemyAttackInfo.GetAnyKey()))
        {
            for (int i = 0; i < jsonEnemyAttackInfo.Count; ++i)
            {
                enemyAttackInfo.Add(new APISocketMultiEnemyAttackInfo(jsonEnemyAttackInfo[i]));
            }
        }
    }

    public void DumpLog()
    {
        Debug.Log("## APISocketCallbackMultiStartEnemy");
        Debug.Log("# status = " + status);
        Debug.Log("# enemyList num = " + enemyList.Count);
        for (int i = 0; i < enemyList.Count; ++i)
        {
            enemyList[i].DumpLog(i);
        }
        Debug.Log("# enemyAttackInfo num = " + enemyAttackInfo.Count);
        for (int i = 0; i < enemyAttackInfo.Count; ++i)
        {
            enemyAttackInfo[i].DumpLog(i);
        }
    }
}

public class APISocketCallbackMultiStartEnemyList
{
    public int enemyIndex;
    public int hp;

    /// <summary>
    /// Reads one enemy's index and hp from an array element.
    /// </summary>
    public APISocketCallbackMultiStartEnemyList(JSONObject json)
    {
        enemyIndex = json.GetInt("enemyIndex");
        hp = json.GetInt("hp");
    }

    public void DumpLog(int id)
    {
        Debug.Log("## APISocketCallbackMultiStartEnemyList[" + id + "]");
        Debug.Log("# enemyIndex = " + enemyIndex);
        Debug.Log("# hp = " + hp);
    }
}
