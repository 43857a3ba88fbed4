/*
 * Holds two integers, TotalNum and NeedNum, zero by default and read or written through plain
 * properties.
 */
using UnityEngine;

public class StarCollectionData
{
	private	int			total_num;								// エリア内の報酬が配られるまでの合計値
	private	int			need_num;								// 達成済みフラグ
	
	public StarCollectionData ()
	{
		total_num	= 0;
		need_num	= 0;
	}
	
	public int TotalNum
	{
		get { return total_num; }
		set { total_num = value; }
	}
	public int NeedNum
	{
		get { return need_num; }
		set { need_num = value; }
	}
	
	public void	DumpLog()
	{
	}
}
