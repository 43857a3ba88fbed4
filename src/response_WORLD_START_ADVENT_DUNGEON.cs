/*
 * Parses the server's start data for a dungeon run: scalar tuning values, four piece rates read as
 * floats, the deck monsters, and the floors with their enemies. CreateDungeonStartData copies
 * these onto a DungeonStartData and converts each deck entry and each floor through its own Create
 * method, so the floor, monster and AI classes all run in one pass from here. The constructor sets
 * both arrays non-null, which the converter relies on for its loops.
 */
using System;
using JsonFx.Json;

/**
 *	@brief	WORLD_START_ADVENT_DUNGEON のレスポンスデータ
 */
public class response_WORLD_START_ADVENT_DUNGEON : responseBase
{
	public response_WORLD_START_ADVENT_DUNGEON( JSONObject json )
	{
		this.fluke						= json.GetInt( "fluke" );
		this.panelDiffic				= json.GetInt( "panelDiffic" );
		this.lead1						= json.GetInt( "lead1" );
		this.lead2						= json.GetInt( "lead2" );
		this.lead3						= json.GetInt( "lead3" );
		this.leadDownRate				= json.GetInt( "leadDownRate" );
		this.leadStopChain				= json.GetInt( "leadStopChain" );
		this.bombRate					= json.GetInt( "bombRate" );
		this.clearBorderTurn			= json.GetInt( "clearBorderTurn" );
		this.addExp						= json.GetInt( "addExp" );
		this.addMoney					= json.GetInt( "addMoney" );
		this.addFriendDeckCost			= json.GetInt( "addFriendDeckCost" );
		this.startId					= json.GetInt( "startId" );

		// The JSON keys here are camelCase while the fields use underscores; the four values map
		// to the matching Rate properties in CreateDungeonStartData.
		this.recovery_piece_appear_rate 	= json.GetFloat( "recoveryPieceAppearRate" );
		this.attack_up_piece_appear_rate	= json.GetFloat( "attackUpPieceAppearRate" );
		this.recovery_piece_parameter_rate	= json.GetFloat( "recoveryPieceParameterRate" );
		this.attack_up_piece_parameter_rate	= json.GetFloat( "attackUpPieceParameterRate" );

		// デッキモンスターデータ
		JSONObject nextJson				= json.GetJSONObject( "deck" );
		// The deck only needs to be a non-empty array; unlike the floors, its entries are not
		// checked with IsProperArray, so an empty or non-array deck yields zero deck monsters.
		if( nextJson.IsArray && 0 < nextJson.Count ) {
			this.deck	= new response_WORLD_START_ADVENT_DUNGEON_DECK_MONSTER[ nextJson.Count ];
			for( int i = 0; i < nextJson.Count; i++ ) {
				this.deck[ i ]	= new response_WORLD_START_ADVENT_DUNGEON_DECK_MONSTER( nextJson[ i ] );
			}
		} else {
			this.deck	= new response_WORLD_START_ADVENT_DUNGEON_DECK_MONSTER[ 0 ];
		}

		// フロア
		nextJson						= json.GetJSONObject( "dungeonFloor" );
		// Floors are read only when the list passes IsProperArray with the floorNum key; otherwise
		// the run starts with no floors.
		if( nextJson.IsProperArray( "floorNum" ) ) {
			this.dungeonFloor			= new response_WORLD_START_ADVENT_DUNGEON_FLOOR[ nextJson.Count ];
			for( int i = 0; i < nextJson.Count; i++ ) {
				this.dungeonFloor[ i ]		= new response_WORLD_START_ADVENT_DUNGEON_FLOOR( nextJson[ i ] );
			}
		} else {
			this.dungeonFloor			= new response_WORLD_START_ADVENT_DUNGEON_FLOOR[ 0 ];
		}
	}

	// ---------------------------------------------------------------------------
	// external interface

	public DungeonStartData CreateDungeonStartData()
	{
		// Scalar values are copied one to one; only the arrays below need conversion.
		var data					= new DungeonStartData();
		data.Fluke					= this.fluke;
		data.PanelDiffic			= this.panelDiffic;
		data.Lead1					= this.lead1;
		data.Lead2					= this.lead2;
		data.Lead3					= this.lead3;
		data.LeadDownRate			= this.leadDownRate;
		data.LeadStopChain			= this.leadStopChain;
		data.BombRate				= this.bombRate;
		data.ClearBorderTurn		= this.clearBorderTurn;
		data.AddExp					= this.addExp;
		data.AddMoney				= this.addMoney;
		data.AddFriendDeckCost		= this.addFriendDeckCost;
		data.RecoveryPieceAppearRate		= this.recovery_piece_appear_rate;
		data.AttackUpPieceAppearRate		= this.attack_up_piece_appear_rate;
		data.RecoveryPieceParameterRate	= this.recovery_piece_parameter_rate;
		data.AttackUpPieceParameterRate	= this.attack_up_piece_parameter_rate;

		// Deck and floor arrays keep the parsed order, so index i in each result is the i-th
		// parsed entry.
		var deckMonsters			= new DungeonDeckMonster[ this.deck.Length ];
		for( int i = 0; i < this.deck.Length; i++ ) {
			deckMonsters[ i ]		= this.deck[ i ].CreateDungeonDeckMonster();
		}
		data.DeckMonsters			= deckMonsters;

		var floors					= new DungeonFloor[ this.dungeonFloor.Length ];
		for( int i = 0; i < this.dungeonFloor.Length; i++ ) {
			// Each floor conversion queries master data for its messages, so master data must be
			// loaded before this call.
			floors[ i ]				= this.dungeonFloor[ i ].CreateDungeonFloor();
		}
		data.Floors					= floors;

		return data;
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public int										fluke;
	public int										panelDiffic;
	public int										lead1;
	public int										lead2;
	public int										lead3;
	public int										leadDownRate;
	public int										leadStopChain;
	public int										bombRate;
	public int										clearBorderTurn;
	public int										addExp;
	public int										addMoney;
	public int										addFriendDeckCost;
	public int										startId;
	public response_WORLD_START_ADVENT_DUNGEON_DECK_MONSTER[]	deck;
	public response_WORLD_START_ADVENT_DUNGEON_FLOOR[]			dungeonFloor;
	public float									recovery_piece_appear_rate;
	public float									attack_up_piece_appear_rate;
	public float									recovery_piece_parameter_rate;
	public float									attack_up_piece_parameter_rate;
	
}
