/*
 * Describes one star reward: a required star count, a STATUS from NONE through DONE, and the
 * AssetData rewards. The parameterless constructor leaves the count at 0 and status at NONE, with
 * an empty asset array.
 */
using UnityEngine;

public class StarRewardListItem
{
	public enum STATUS
	{
		NONE,
		LOCKED,
		ENABLE,
		DONE,
	}
	
	private int 		need_num;			// 星の獲得数
	private STATUS		status;				// 報酬の受取状態フラグ
	private AssetData[] assets;				// 報酬アイテム

	public StarRewardListItem ()
	{
		need_num	= need_num;
		status		= status;
		assets		= new AssetData[ 0 ];
	}
	
	public StarRewardListItem ( int _num, STATUS _status, AssetData[] _assets )
	{
		need_num	= _num;
		status		= _status;
		assets		= _assets;
	}
	
	public int NeedNum
	{
		get { return need_num; }
		set { need_num = value; }
	}
	
	public STATUS Status
	{
		get { return status; }
		set { status = value; }
	}
	
	public AssetData[] Assets
	{
		get { return assets; }
		set { assets = value; }
	}
	
	public void	DumpLog( int id )
	{

	}

}
