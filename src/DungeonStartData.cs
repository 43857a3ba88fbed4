/*
 * Holds a dungeon's board, lead and reward numbers, its deck, all its floors and four piece rates,
 * and round-trips them through one text record using the object separator from SaveDataMgr.
 * LoadDataString pops twelve ints, the deck as nested DungeonDeckMonster records, the floors as
 * nested DungeonFloor records, and then four floats, in the order GetDataString pushes them.
 * Floors in turn contain monster, AI, pattern and skill records, so this record sits at the top of
 * that nesting chain. GetDiscoveryMonsterIds walks the loaded floors to list their monster ids.
 */
using System;

public class DungeonStartData : LocalBaseData
{
	private int	fluke;
	private int	panel_diffic;
	private int lead1;
	private int lead2;
	private int lead3;
	private int lead_down_rate;
	private int lead_stop_chain;
	private int	bomb_rate;
	private int clear_border_turn;
	private int add_exp;
	private int add_money;
	private int add_friend_deck_cost;
	private DungeonDeckMonster[] deck_monsters;
	/// <summary>
	/// Never assigned by the constructor or by LoadDataString and not written by GetDataString, so
	/// it stays null unless set through DeckEndlessMonsters.
	/// </summary>
	private DungeonDeckMonster[][] deck_endless_monsters;
	private DungeonFloor[] floors;
	/// <summary>
	/// The four rates are declared recovery and then attack-up for each kind, but the record stores
	/// both appear rates before both parameter rates.
	/// </summary>
	private float recovery_piece_appear_rate;
	private float recovery_piece_parameter_rate;
	private float attack_up_piece_appear_rate;
	private float attack_up_piece_parameter_rate;

	public DungeonStartData()
	{
		fluke = 0;
		panel_diffic = 0;
		lead1 = 0;
		lead2 = 0;
		lead3 = 0;
		lead_down_rate = 0;
		lead_stop_chain = 0;
		bomb_rate = 0;
		clear_border_turn = 0;
		add_exp = 0;
		add_money = 0;
		add_friend_deck_cost = 0;
		deck_monsters = new DungeonDeckMonster[0];
		floors= new DungeonFloor[0];
		recovery_piece_appear_rate = 0.0f;
		recovery_piece_parameter_rate = 0.0f;
		attack_up_piece_appear_rate = 0.0f;
		attack_up_piece_parameter_rate = 0.0f;

		// The object separator is used at this top level; each DungeonFloor inside uses
		// SaveDataMgr.s_cSepVal.
		SetSepVal(SaveDataMgr.s_cSepObj);
	}

	//デバッグ用メンバ表示
	public void DumpLog()
	{
	}

	public int Fluke
	{
		get { return fluke; }
		set { fluke = value; }
	}

	public int PanelDiffic
	{
		get { return panel_diffic; }
		set { panel_diffic = value; }
	}

	public int Lead1
	{
		get { return lead1; }
		set { lead1 = value; }
	}

	public int Lead2
	{
		get { return lead2; }
		set { lead2 = value; }
	}

	public int Lead3
	{
		get { return lead3; }
		set { lead3 = value; }
	}

	public int LeadDownRate
	{
		get { return lead_down_rate; }
		set { lead_down_rate = value; }
	}

	public int LeadStopChain
	{
		get { return lead_stop_chain; }
		set { lead_stop_chain = value; }
	}

	public int BombRate
	{
		get { return bomb_rate; }
		set { bomb_rate = value; }
	}

	public int ClearBorderTurn
	{
		get { return clear_border_turn; }
		set { clear_border_turn = value; }
	}

	public int AddExp
	{
		get { return add_exp; }
		set { add_exp = value; }
	}

	public int AddMoney
	{
		get { return add_money; }
		set { add_money = value; }
	}

	public int AddFriendDeckCost
	{
		get { return add_friend_deck_cost; }
		set { add_friend_deck_cost = value; }
	}

	public DungeonDeckMonster[] DeckMonsters
	{
		get { return deck_monsters; }
		set { deck_monsters = value; }
	}

	public DungeonDeckMonster[][] DeckEndlessMonsters
	{
		get { return deck_endless_monsters; }
		set { deck_endless_monsters = value; }
	}

	public DungeonFloor[] Floors
	{
		get { return floors; }
		set { floors = value; }
	}

	public float RecoveryPieceAppearRate
	{
		get { return recovery_piece_appear_rate; }
		set { recovery_piece_appear_rate = value; }
	}
	
	public float RecoveryPieceParameterRate
	{
		get { return recovery_piece_parameter_rate; }
		set { recovery_piece_parameter_rate = value; }
	}

	public float AttackUpPieceAppearRate
	{
		get { return attack_up_piece_appear_rate; }
		set { attack_up_piece_appear_rate = value; }
	}

	public float AttackUpPieceParameterRate
	{
		get { return attack_up_piece_parameter_rate; }
		set { attack_up_piece_parameter_rate = value; }
	}

	/// <summary>
	/// Collects the distinct monster ids of floors 0 through floorNum inclusive, in first-seen
	/// order. For example, floorNum 1 with three floors scans only floors[0] and floors[1], and a
	/// negative floorNum returns an empty array.
	/// </summary>
	public int[] GetDiscoveryMonsterIds(int floorNum)
	{
		System.Collections.Generic.List<int> tmp = new System.Collections.Generic.List<int>();

		for( int i=0; i<floors.Length; i++ )
		{
			// The loop breaks only once i passes floorNum, so floor floorNum itself is included,
			// and a floorNum beyond the last floor simply scans every floor.
			if( floorNum < i )
			{
				break;
			}

			DungeonFloorMonster[] monsters = floors[i].Monsters;
			for( int j=0; j<monsters.Length; j++ )
			{
				// List.Contains keeps each id once, even when it appears on several floors or
				// twice on one floor.
				if( !tmp.Contains( monsters[j].MonsterId ) )
				{
					tmp.Add( monsters[j].MonsterId );
				}
			}
		}

		return tmp.ToArray();
	}

	public override bool LoadDataString(string strData)
	{
		SetStringData(strData);
		
		//先頭から取り出し位置を指定して取り出し
		fluke = PopInt();
		panel_diffic = PopInt();
		lead1 = PopInt();
		lead2 = PopInt();
		lead3 = PopInt();
		lead_down_rate = PopInt();
		lead_stop_chain = PopInt();
		bomb_rate = PopInt();
		clear_border_turn = PopInt();
		add_exp = PopInt();
		add_money = PopInt();
		add_friend_deck_cost = PopInt();

		//ネスト内容
		string[] deck_monsters_data = PopStringArray();
		// The deck and floor arrays are rebuilt at the popped counts, so a load fully replaces
		// their earlier contents.
		deck_monsters = new DungeonDeckMonster[deck_monsters_data.Length];
		for (int i=0; i<deck_monsters_data.Length; ++i)
		{
			deck_monsters[i] = new DungeonDeckMonster();
			deck_monsters[i].LoadDataString(deck_monsters_data[i]);
		}

		//ネスト内容
		string[] floors_data = PopStringArray();
		floors = new DungeonFloor[floors_data.Length];
		for (int i=0; i<floors_data.Length; ++i)
		{
			floors[i] = new DungeonFloor();
			floors[i].LoadDataString(floors_data[i]);
		}

		// The pop order is recovery appear, attack-up appear, recovery parameter, attack-up
		// parameter; GetDataString pushes the same order, and changing one side alone would swap
		// values between fields.
		recovery_piece_appear_rate = PopFloat();
		attack_up_piece_appear_rate = PopFloat();
		recovery_piece_parameter_rate = PopFloat();
		attack_up_piece_parameter_rate = PopFloat();
		
		return true;
	}
	
	public override string GetDataString()
	{
		//ワーク初期化
		ResetWork();
		
		PushData(fluke);
		PushData(panel_diffic);
		PushData(lead1);
		PushData(lead2);
		PushData(lead3);
		PushData(lead_down_rate);
		PushData(lead_stop_chain);
		PushData(bomb_rate);
		PushData(clear_border_turn);
		PushData(add_exp);
		PushData(add_money);
		PushData(add_friend_deck_cost);
		//ネスト
		int nNum = deck_monsters.Length;
		string[] contents = new string[nNum];
		for (int i=0; i<nNum; ++i)
		{
			contents[i] = deck_monsters[i].GetDataString();
		}
		PushData(contents);
		//ネスト
		nNum = floors.Length;
		contents = new string[nNum];
		for (int i=0; i<nNum; ++i)
		{
			contents[i] = floors[i].GetDataString();
		}
		PushData(contents);

		// Must stay in the same float order as LoadDataString.
		PushData(recovery_piece_appear_rate);
		PushData(attack_up_piece_appear_rate);
		PushData(recovery_piece_parameter_rate);
		PushData(attack_up_piece_parameter_rate);
		
		return m_oStrData;
	}
}
