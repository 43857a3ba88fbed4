/*
 * Holds one floor event message (name, text, priority) and builds sorted arrays of them from
 * message master data. CreateBattleFloorMessage reads each id's master record and copies its three
 * values into a new instance.
 */
using System;
using UnityEngine;


public class BattleFloorMessage
{
    /// <summary>
    /// メッセージのNameテキスト
    /// </summary>
    string name;
    /// <summary>
    /// メッセージのMessageテキスト
    /// </summary>
    string message;
	/// <summary>
	/// メッセージの優先順
	/// </summary>
	int priority;
	
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BattleFloorMessage()
    {
        this.name = String.Empty;
        this.message = String.Empty;
        this.priority = 0;
    }
    
    /// <summary>
    /// メッセージのNameテキストのプロパティ
    /// </summary>
    public string Name
    {
        get { return this.name; }
        set { this.name = value; }
    }
    
    /// <summary>
    /// メッセージのMessageテキストの取得
    /// </summary>
    public string Message
    {
        get { return this.message; }
        set { this.message = value; }
    }
    /// <summary>
    /// メッセージの優先順
    /// </summary>
    public int Priority
    {
        get { return this.priority; }
        set { this.priority = value; }
    }
    
    /// <summary>
    /// ログに内部データを出力する
    /// </summary>
    public void DumpLog( int id )
    {
        return ;
    }
    /// <summary>
    /// For ids {7, 3} whose records have priorities 5 and 2, the loop builds [p5, p2] and the sort
    /// turns it into [p2, p5]. An empty ids array gives an empty array. Each id must resolve to a
    /// record, since its fields are read directly.
    /// </summary>
    public static BattleFloorMessage[] CreateBattleFloorMessage( int[] ids )
    {
        BattleFloorMessage[] data = new BattleFloorMessage[ids.Length];
        for (int c = 0; c < ids.Length; ++c)
        {
            WorldDungeonFloorMessageMasterData messageData = masterDataManager.Instance.getWorldDungeonFloorMessageMasterData( ids[c] );
            data[c] = new BattleFloorMessage();
            data[c].Name     = messageData.Name;
            data[c].Message  = messageData.Message;
            data[c].Priority = messageData.Priority;
        }
        // Selection sort by ascending Priority. For [A(1), B(1), C(0)], step one swaps C to the
        // front, giving [C, B, A], so equal priorities do not keep their input order.
        for ( int i = 0; i < data.Length - 1; ++i )
        {
            int index = i;
            for ( int j = i + 1; j < data.Length; ++j )
            {
                if ( data[index].Priority > data[j].Priority )
                {
                    index = j;
                }
            }
            if ( index != i )
            {
                BattleFloorMessage work = data[index];
                data[index] = data[i];
                data[i] = work;
            }
        }
        return data;
    }       
}
