/*
 * Holds one dungeon's display data and the player's progress on it. The master-based constructor
 * copies the static fields from a WorldDungeonMasterData record, and the copy constructor and Copy
 * duplicate another instance's fields. Progress fields (lock, new, clear, blocked, rank, stars)
 * are plain settable properties that start false or zero. Star and the two rank getters are
 * read-only views.
 */
using UnityEngine;
using System;

/// 世界ダンジョンクラス.
public class UserDungeonData
{
	private int dungeonId;

	private string dungeonName;

	private string dungeonDescription;

	private string dungeonLabel;

	private int stamina;

	private int[] attributes;

	private int[] tribes;

	private int battleNum;

	private int priority;

	private string level;

	private int type;

	private bool is_locked;

	private bool is_new;

	private bool is_clear;

	private bool is_blocked;

	private int rank_all;

	private int highStarNum;

	/// <summary>
	/// When master is null, every field gets a neutral value, and the arrays are empty rather than
	/// null so callers can iterate them.
	/// </summary>
	public UserDungeonData(WorldDungeonMasterData master, int stagePriority)
	{
		if (master != null)
		{
			dungeonId = master.WorldDungeonID;
			dungeonName = master.Name;
			dungeonDescription = master.Description;
			// The label joins the stage's priority and the dungeon's own priority; for example,
			// stagePriority 3 with master.Priority 2 gives "3-2".
			dungeonLabel = stagePriority + "-" + master.Priority;
			attributes = master.Attributes;
			tribes = master.Tribes;
			stamina = master.NeedStamina;
			battleNum = master.BattleNum;
			level = master.Level;
			priority = master.Priority;
			type = master.Type;
		}
		else
		{
			dungeonId = 0;
			dungeonName = string.Empty;
			dungeonDescription = string.Empty;
			dungeonLabel = string.Empty;
			attributes = new int[0];
			tribes = new int[0];
			stamina = 0;
			battleNum = 0;
			level = string.Empty;
			priority = 0;
			type = 0;
		}

		// Progress always starts reset here, whatever the master holds, and must be filled in
		// afterwards through the setters.
		is_locked = false;
		is_new = false;
		is_clear = false;
		is_blocked = false;
		rank_all = 0;
		highStarNum = 0;
	}

	/// <summary>
	/// Delegates to Copy, so a null data throws a NullReferenceException when its fields are read.
	/// </summary>
	public UserDungeonData(UserDungeonData data)
	{
		Copy(data);
	}

	public int DungeonId
	{
		get
		{
			return this.dungeonId;
		}
		set
		{
			this.dungeonId = value;
		}
	}

	public string DungeonName
	{
		get
		{
			return this.dungeonName;
		}
		set
		{
			this.dungeonName = value;
		}
	}

	public string DungeonDescription
	{
		get
		{
			return this.dungeonDescription;
		}
		set
		{
			this.dungeonDescription = value;
		}
	}

	public string DungeonLabel
	{
		get
		{
			return this.dungeonLabel;
		}
		set
		{
			this.dungeonLabel = value;
		}
	}

	public int Stamina
	{
		get
		{
			return this.stamina;
		}
		set
		{
			this.stamina = value;
		}
	}

	public int[] Attributes
	{
		get
		{
			return this.attributes;
		}
		set
		{
			this.attributes = value;
		}
	}

	public int[] Tribes
	{
		get
		{
			return this.tribes;
		}
		set
		{
			this.tribes = value;
		}
	}

	public int BattleNum
	{
		get
		{
			return this.battleNum;
		}
		set
		{
			this.battleNum = value;
		}
	}

	public int Priority
	{
		get
		{
			return this.priority;
		}
		set
		{
			this.priority = value;
		}
	}

	public string Level
	{
		get
		{
			return this.level;
		}
		set
		{
			this.level = value;
		}
	}

	public int Type
	{
		get
		{
			return this.type;
		}
		set
		{
			this.type = value;
		}
	}

	public bool IsLocked
	{
		get
		{
			return this.is_locked;
		}
		set
		{
			this.is_locked = value;
		}
	}

	public bool IsNew
	{
		get
		{
			return this.is_new;
		}
		set
		{
			this.is_new = value;
		}
	}

	public bool IsClear
	{
		get
		{
			return this.is_clear;
		}
		set
		{
			this.is_clear = value;
		}
	}

	public bool IsBlocked
	{
		get
		{
			return this.is_blocked;
		}
		set
		{
			this.is_blocked = value;
		}
	}

	public int RankAll
	{
		get
		{
			return this.rank_all;
		}
		set
		{
			this.rank_all = value;
		}
	}

	public int HighStarNum
	{
		get
		{
			return this.highStarNum;
		}
		set
		{
			this.highStarNum = value;
		}
	}

	/// <summary>
	/// Returns the same value as HighStarNum.
	/// </summary>
	public int Star
	{
		get
		{
			return this.highStarNum;
		}
	}

	/// <summary>
	/// Always 0; no field backs it.
	/// </summary>
	public int RankFriend
	{
		get
		{
			return 0;
		}
	}

	/// <summary>
	/// Always 0, like RankFriend.
	/// </summary>
	public int RankMonster
	{
		get
		{
			return 0;
		}
	}

	public void Copy(UserDungeonData data)
	{
		dungeonId = data.dungeonId;
		dungeonName = data.dungeonName;
		dungeonDescription = data.dungeonDescription;
		dungeonLabel = data.dungeonLabel;
		// Arrays are copied by reference, so both instances share the same attributes and tribes
		// arrays, and changing an element through one shows in the other.
		attributes = data.attributes;
		tribes = data.tribes;
		stamina = data.stamina;
		battleNum = data.battleNum;
		level = data.level;
		priority = data.priority;
		type = data.type;

		is_locked = data.is_locked;
		is_new = data.is_new;
		is_clear = data.is_clear;
		is_blocked = data.is_blocked;
		rank_all = data.rank_all;
		highStarNum = data.highStarNum;
	}

	public void DumpLog()
	{
	}
}
