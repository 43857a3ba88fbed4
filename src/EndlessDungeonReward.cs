/*
 * Pairs an endless reward id with a needed floor number and the AssetData it grants. The
 * parameterless constructor creates a fresh AssetData, so Asset is not null by default; the
 * three-argument one stores the passed object as is, null included.
 */
using UnityEngine;

public class EndlessDungeonReward
{
	private int				world_endless_reward_id;
	private int 			need_floor_num;
	private AssetData 		asset;

	public EndlessDungeonReward ()
	{
		world_endless_reward_id = 0;
		need_floor_num = 0;
		asset = new AssetData ();
	}
	
	public EndlessDungeonReward ( int _world_endless_reward_id, int _need_floor_num, AssetData _asset )
	{
		world_endless_reward_id = _world_endless_reward_id;
		need_floor_num = _need_floor_num;
		asset = _asset;
	}
	
	public int WorldEndlessRewardId
	{
		get { return world_endless_reward_id; }
		set { world_endless_reward_id = value; }
	}
	
	public int NeedFloorNum
	{
		get { return need_floor_num; }
		set { need_floor_num = value; }
	}
	
	public AssetData Asset
	{
		get { return asset; }
		set { asset = value; }
	}
	
	public void	DumpLog( int id )
	{

	}
	
}
