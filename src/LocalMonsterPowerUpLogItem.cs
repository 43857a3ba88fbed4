/*
 * Records a monster's level, experience, HP, attack and magic as two snapshots of a
 * userMonsterData. SetBefore fills the Before fields and Set fills the current ones, so a caller
 * can compare them across a power-up; nothing enforces which call comes first. Reset zeroes both
 * snapshots.
 */
using UnityEngine;

public class LocalMonsterPowerUpLogItem
{
    public int m_nLv = 0;
    public int m_nLvBefore = 0;
    public int m_nExp = 0;
    public int m_nExpBefore = 0;
    public int m_nHp = 0;
    public int m_nHpBefore = 0;
    public int m_nAttack = 0;
    public int m_nAttackBefore = 0;
    public int m_nMagic = 0;
    public int m_nMagicBefore = 0;

    // Use this for initialization
    public LocalMonsterPowerUpLogItem()
    {
        this.Reset();
    }

    public void Reset()
    {
        m_nLv = 0;
        m_nLvBefore = 0;
        m_nExp = 0;
        m_nExpBefore = 0;
        m_nHp = 0;
        m_nHpBefore = 0;
        m_nAttack = 0;
        m_nAttackBefore = 0;
        m_nMagic = 0;
        m_nMagicBefore = 0;
    }

    /// <summary>
    /// Each value is copied as an int when this runs, so later changes to data do not show here
    /// until the next call.
    /// </summary>
    public void SetBefore(userMonsterData data)
    {
        m_nLvBefore     = data.Level;
        m_nExpBefore    = data.Exp;
        m_nHpBefore     = data.Hp;
        m_nAttackBefore = data.Attack;
        m_nMagicBefore  = data.Magic;
    }

    public void Set(userMonsterData data)
    {
        m_nLv     = data.Level;
        m_nExp    = data.Exp;
        m_nHp     = data.Hp;
        m_nAttack = data.Attack;
        m_nMagic  = data.Magic;
    }

    public void DumpLog(string label)
    {
    }
}
