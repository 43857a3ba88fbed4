/*
 * Keeps before and after copies of a player's level, experience and three capacity limits.
 * SetBefore and Set fill them from userData, and Reset returns every field to zero so the item can
 * be reused.
 */
using UnityEngine;

public class LocalPlayerExpUpLogItem
{
    public int m_nLv = 0;
    public int m_nLvBefore = 0;
    public int m_nExp = 0;
    public int m_nExpBefore = 0;
    public int m_nStamina = 0;
    public int m_nStaminaBefore = 0;
    public int m_nCost = 0;
    public int m_nCostBefore = 0;
    public int m_nFriend = 0;
    public int m_nFriendBefore = 0;

    // Use this for initialization
    public LocalPlayerExpUpLogItem()
    {
        this.Reset();
    }

    public void Reset()
    {
        m_nLv = 0;
        m_nLvBefore = 0;
        m_nExp = 0;
        m_nExpBefore = 0;
        m_nStamina = 0;
        m_nStaminaBefore = 0;
        m_nCost = 0;
        m_nCostBefore = 0;
        m_nFriend = 0;
        m_nFriendBefore = 0;
    }

    public void SetBefore(userData data)
    {
        m_nLvBefore       = data.Lv;
        m_nExpBefore      = data.Exp;
        // The stamina, cost and friend fields store the limit maxima, and m_nCost is read from
        // UnitLimitMax. For example, StaminaMax 50 gives m_nStaminaBefore 50.
        m_nStaminaBefore  = data.StaminaMax;
        m_nCostBefore     = data.UnitLimitMax;
        m_nFriendBefore   = data.FriendLimitMax;
    }

    public void Set(userData data)
    {
        m_nLv      = data.Lv;
        m_nExp     = data.Exp;
        m_nStamina = data.StaminaMax;
        m_nCost    = data.UnitLimitMax;
        m_nFriend  = data.FriendLimitMax;
    }

    public void DumpLog(string label) 
    {
    }
}
