/*
 * Holds one present-list entry, mapped by JsonFx under the name PresentListItem: its id, sender,
 * asset category, value and count, time strings, texts and flags. The constructor sets every field
 * to zero, false or an empty string, so no string property is null before it is filled.
 * PlayerPresentData matches RecieveId and builds AssetData from AssetCategory, AssetValue and
 * AssetNum. The nested enums name the integer codes, while the fields themselves stay plain ints.
 */
using System;
using JsonFx.Json;

[JsonName("PresentListItem")]
[Serializable]
public class PresentListItem
{
	private int			recieve_id;
	private int			sender_type;
	private int			user_id;
	private int			asset_category;
	private int			asset_value;
	private int			asset_num;
	private string		limit_time;
	private int			recieve_status;
	private string		update_time;
	private string		title;
	private string		message;
	private bool		is_new;
	private bool		is_blocked;
	private int			level_limit_plus;

	/// <summary>
	/// By default numbering, NONE is 0, ADMINISTER is 1 and USER is 2. A caller must cast to
	/// compare these with SenderType.
	/// </summary>
	public enum SENDER_TYPE
	{
		NONE,
		ADMINISTER,
		USER,
	};
	
	/// <summary>
	/// By default numbering, NONE is 0, ENABLE is 1 and RECIEVED is 2. A new item's status of 0
	/// therefore reads as NONE.
	/// </summary>
	public enum RECIEVE_STATUS
	{
		NONE,
		ENABLE,
		RECIEVED,
	};

	public PresentListItem()
	{
		recieve_id								= 0;
		sender_type								= 0;
		user_id									= 0;
		asset_category							= 0;	
		asset_value								= 0;	
		asset_num								= 0;	
		// The time values are stored as raw strings. Nothing here parses them.
		limit_time								= string.Empty;	
		recieve_status							= 0;	
		update_time								= string.Empty;	
		title									= string.Empty;
		message									= string.Empty;	
		is_new									= false;
		is_blocked								= false;
		level_limit_plus						= 0;
	}

	//	DumpLog
	public void DumpLog(int id)
	{}

	//	setter,getter

	public int RecieveId
	{
		set { recieve_id						= value; }
		get { return recieve_id; }
	}
	public int SenderType
	{
		set { sender_type						= value; }
		get { return sender_type; }
	}
	
	public int UserId
	{
		set { user_id							= value; }
		get { return user_id; }
	}

	/// <summary>
	/// PlayerPresentData casts this value to AssetData.CATEGORY, so it has to be a code of that
	/// enum.
	/// </summary>
	public int AssetCategory
	{
		set { asset_category					= value; }
		get { return asset_category; }
	}
	public int AssetValue
	{
		set { asset_value						= value; }
		get { return asset_value; }
	}

	public int AssetNum
	{
		set { asset_num							= value; }
		get { return asset_num; }
	}
	public string LimitTime
	{
		set { limit_time						= value; }
		get { return limit_time; }
	}
	
	public int RecieveStatus
	{
		set { recieve_status					= value; }
		get { return recieve_status; }
	}
	public string UpdateTime
	{
		set { update_time						= value; }
		get { return update_time; }
	}

	public string Title
	{
		set { title								= value; }
		get { return title; }
	}

	public string Message
	{
		set { message							= value; }
		get { return message; }
	}
	public bool IsNew
	{
		set { is_new							= value; }
		get { return is_new; }
	}
	public bool IsBlocked
	{
		set { is_blocked						= value; }
		get { return is_blocked; }
	}
	public int LevelLimitPlus
	{
		set { level_limit_plus					= value; }
		get { return level_limit_plus; }
	}
}
