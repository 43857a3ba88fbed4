/*
 * Holds one present's id, asset category, value, count, title and message, mapped by JsonFx as
 * PresentRecieveResult. It has the same asset fields as PresentListItem but no sender, status,
 * time or flag fields. Every field starts at zero or an empty string.
 */
using System;
using JsonFx.Json;

[JsonName("PresentRecieveResult")]
[Serializable]
public class PresentRecieveResult
{
	private int			recieve_id;
	private int			asset_category;
	private int			asset_value;
	private int			asset_num;
	private string		title;
	private string		message;

	public PresentRecieveResult()
	{
		recieve_id								= 0;
		asset_category							= 0;	
		asset_value								= 0;	
		asset_num								= 0;	
		title									= string.Empty;
		message									= string.Empty;	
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

	/// <summary>
	/// The category is an int here, just as in PresentListItem.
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
}
