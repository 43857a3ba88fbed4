/*
 * Parses one monster entry of a dungeon floor from server JSON and turns it into a
 * DungeonFloorMonster. The constructor copies the integer stats, builds the drops array and wraps
 * the ai object. CreateDungeonFloorMonster is called afterwards on the built response. The floor
 * response calls it once per enemy and then sets the monster's FloorNo itself.
 */
using System;
using JsonFx.Json;

/**
 *	@brief	WORLD_START_ADVENT_DUNGEON のレスポンスデータ
 */
public class response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER : responseBase
{
	public response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER( JSONObject json )
	{
		this.monsterId			= json.GetInt( "monsterId" );
		this.type				= json.GetInt( "type" );
		this.level				= json.GetInt( "level" );
		this.hp					= json.GetInt( "hp" );
		this.attack				= json.GetInt( "attack" );
		this.defense			= json.GetInt( "defense" );
		this.initAttackInterval	= json.GetInt( "initAttackInterval" );
		this.attackInterval		= json.GetInt( "attackInterval" );
		this.size				= json.GetInt( "size" );

		// A missing drops key gives no drops, and a missing ai gives empty AI lists.
		JSONObject jsonDrops	= json.GetJSONObject( "drops" );
		// Drops are built only when the IsProperArray check passes; otherwise an empty array is
		// stored, so drops is never null after construction.
		if( jsonDrops != null && jsonDrops.IsProperArray( "assetCategoryId" ) ) {
			this.drops			= new response_ASSET_DATA[ jsonDrops.Count ];
			for( int i = 0; i < jsonDrops.Count; i++ ) {
				this.drops[ i ]		= new response_ASSET_DATA( jsonDrops[ i ] );
			}
		} else {
			this.drops			= new response_ASSET_DATA[ 0 ];
		}

		// ai is always assigned a new object, so CreateDungeonFloorMonster can call into it
		// without a null check.
		this.ai					= new response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI( json.GetJSONObject( "ai" ) );
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public DungeonFloorMonster CreateDungeonFloorMonster()
	{
		// Drops convert one-for-one in server order: two response drops give a two-element
		// AssetData array.
		AssetData[]	drops	= new AssetData[ this.drops.Length ];
		for( int i = 0; i < this.drops.Length; i++ ) {
			drops[ i ]	= this.drops[ i ].CreateAssetData();
		}

		return new DungeonFloorMonster {
			MonsterId = this.monsterId,
			Type = this.type,
			Level = this.level,
			Hp = this.hp,
			Attack = this.attack,
			Defense = this.defense,
			InitAttackInterval = this.initAttackInterval,
			AttackInterval = this.attackInterval,
			Size = this.size,
			Drops = drops,
			AI = this.ai.CreateDungeonFloorMonsterAI()
		};
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public int									monsterId;
	public int									type;
	public int									level;
	public int									hp;
	public int									attack;
	public int									defense;
	public int									initAttackInterval;
	public int									attackInterval;
	public int									size;
	public response_ASSET_DATA[]				drops;
	public response_WORLD_START_ADVENT_DUNGEON_FLOOR_MONSTER_AI	ai;
}
