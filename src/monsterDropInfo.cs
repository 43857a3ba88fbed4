/*
 * Holds a monster id with two int arrays of dungeon and stage ids. The parameterless constructor
 * starts with empty arrays rather than null, while the other constructor and the setters keep
 * whatever array references they are given, null included.
 */
using UnityEngine;

public class monsterDropInfo
{
    private int monsterId;
    private int[] dungeonIds;
    private int[] stageIds;

    public monsterDropInfo()
    {
        monsterId = 0;
        dungeonIds = new int[0];
        stageIds = new int[0];
    }

    public monsterDropInfo(int _monsterId, int[] _dungeonIds, int[] _stageIds)
    {
        monsterId = _monsterId;
        dungeonIds = _dungeonIds;
        stageIds = _stageIds;
    }

    public int MonsterId { set { monsterId = value; } get { return monsterId; } }
    public int[] DungeonIds { set { dungeonIds = value; } get { return dungeonIds; } }
    public int[] StageIds { set { stageIds = value; } get { return stageIds; } }

    public void DumpLog(int id)
    {
    }
}
