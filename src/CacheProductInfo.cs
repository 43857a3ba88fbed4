/*
 * A plain holder for one cached store product, with one field per column of product_t in
 * CacheProductMgr. CacheProductMgr.PushInfo reads it to write a row, and SearchInfo builds one
 * from a row.
 */
using UnityEngine;
using System;

public class CacheProductInfo {
	private string product_id;
	private string title;
	private string description;
	private string price;
	private string price_number;
	private string currency_code;
	private string type;
	private int shop_purchase_id_in_game;
	private string title_in_game;
	private int num_in_game;

	/// <summary>
	/// Strings start empty and numbers at 0, so a fresh instance has no null fields.
	/// </summary>
	public CacheProductInfo() {
		product_id = string.Empty;
		title = string.Empty;
		description = string.Empty;
		price = string.Empty;
		price_number = string.Empty;
		currency_code = string.Empty;
		type = string.Empty;
		shop_purchase_id_in_game = 0;
		title_in_game = string.Empty;
		num_in_game = 0;
	}

	public string ProductId {
		get {
			return product_id;
		}
		set {
			product_id = value;
		}
	}

	public string Title {
		get {
			return title;
		}
		set {
			title = value;
		}
	}

	public string Description {
		get {
			return description;
		}
		set {
			description = value;
		}
	}

	public string Price {
		get {
			return price;
		}
		set {
			price = value;
		}
	}

	/// <summary>
	/// Stored as text in product_t, like Price.
	/// </summary>
	public string PriceNumber {
		get {
			return price_number;
		}
		set {
			price_number = value;
		}
	}

	public string CurrencyCode {
		get {
			return currency_code;
		}
		set {
			currency_code = value;
		}
	}

	public string Type {
		get {
			return type;
		}
		set {
			type = value;
		}
	}

	/// <summary>
	/// One of the two int columns; SearchInfo casts this column straight to int.
	/// </summary>
	public int ShopPurchaseIdInGame {
		get {
			return shop_purchase_id_in_game;
		}
		set {
			shop_purchase_id_in_game = value;
		}
	}

	public string TitleInGame {
		get {
			return title_in_game;
		}
		set {
			title_in_game = value;
		}
	}

	public int NumInGame {
		get {
			return num_in_game;
		}
		set {
			num_in_game = value;
		}
	}

	public void DumpLog() {
	}
}
