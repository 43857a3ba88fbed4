/*
 * Describes one star-piece shop product: asset id, name, piece count, price text and store product
 * id. Price is stored as given and passed through Misc.AdjustCommaForNumberString on every read.
 */
using UnityEngine;

/**
 * ショップの星のかけら商品データ
 * @class ShopStarPieceUserData
 */
public class ShopStarPieceUserData {
	private int shop_asset_id;
	private string product_name;
	private int starPieceNum;
	private string price;
	private string productId;

	public ShopStarPieceUserData( ) {
		shop_asset_id = 0;
		product_name = string.Empty;
		starPieceNum = 0;
		price = string.Empty;
		productId = string.Empty;
	}

	public int ShopAssetId {
		get{ return shop_asset_id; }
		set{ shop_asset_id = value; }
	}
	public string ProductName {
		get{ return product_name; }
		set{ product_name = value; }
	}
	public int StarPieceNum {
		get{ return starPieceNum; }
		set{ starPieceNum = value; }
	}
	public string Price {
		// The raw string stays in the field; the comma adjustment runs each time the getter is
		// called, not when the value is set.
		get{ return Misc.AdjustCommaForNumberString( price ); }
		set{ price = value; }
	}
	public string ProductId {
		get{ return productId; }
		set{ productId = value; }
	}

	public void DumpLog( int id ) {
	}
}
