/*
 * Holds one gacha entry's settings as plain mutable values: ids, category, name, description,
 * price type and price, counts, an item id and start and end times. The constructor sets every
 * number to 0 and every string to empty, so an entry that was never filled reads as zeros and
 * empty text rather than nulls. The setters accept any value without checks.
 */
using System;
using UnityEngine;

public class GachaList {

	private int gachaThemeId;
	private int gachaCategory;
	private string gachaName;
	private string gachaDescription;
	private int priceType;
	private int price;
	/// <summary>
	/// GachaOpen and IsFree are ints rather than bools, so callers compare them against specific
	/// values instead of testing them as true or false.
	/// </summary>
	private int gachaOpen;
	private int gachaNum;
	private int itemId;
	private int hitMonsterNum;
	private int isFree;
	
	/// <summary>
	/// Start and end times are kept as unparsed strings; nothing here converts, validates or
	/// compares them.
	/// </summary>
	private string start_date_time;
	private string end_date_time;
	
	public GachaList() 
	{
		gachaThemeId = 0;
		gachaCategory = 0;
		gachaName = String.Empty;
		gachaDescription = String.Empty;
		priceType = 0;
		price = 0;
		gachaOpen = 0;
		gachaNum = 0;
		itemId = 0;
		hitMonsterNum = 0;
		isFree = 0;
		
		start_date_time = String.Empty;
		end_date_time = String.Empty;
    }
	
	public int GachaThemeId{get{return gachaThemeId;}set{gachaThemeId = value;}}
	public int GachaCategory{get{return gachaCategory;}set{gachaCategory = value;}}
	public string GachaName{get{return gachaName;}set{gachaName = value;}}
	public string GachaDescription{get{return gachaDescription;}set{gachaDescription = value;}}
	public int PriceType{get{return priceType;}set{priceType = value;}}
	public int Price{get{return price;}set{price = value;}}
	public int GachaOpen{get{return gachaOpen;}set{gachaOpen = value;}}
	public int GachaNum{get{return gachaNum;}set{gachaNum = value;}}
	public int ItemId{get{return itemId;}set{itemId = value;}}
	public int HitMonsterNum{get{return hitMonsterNum;}set{hitMonsterNum = value;}}
	public int IsFree{get{return isFree;}set{isFree = value;}}

	public string StartDateTime{get{return start_date_time;}set{start_date_time = value;}}
	public string EndDateTime{get{return end_date_time;}set{end_date_time = value;}}
	
	public void DumpLog(int id){
	}
}
