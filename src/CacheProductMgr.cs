/*
 * Caches store product details in the local table product_t, one row per product id. InitTable
 * must run first: it drops the table when its ten columns do not match the names and order below,
 * then creates it if absent. PushInfo writes one CacheProductInfo with insert-or-replace, and
 * SearchInfo reads one back by product id.
 */
using UnityEngine;
using System.Collections.Generic;


public class CacheProductMgr {
	/// <summary>
	/// The column list here, the CREATE statement and the IsTableInvalid checks must keep the same
	/// ten names in the same order.
	/// </summary>
	private static string s_strTableName = "product_t";
	private static string s_strColumnProductId = "product_id";
	private static string s_strColumnTitle = "title";
	private static string s_strColumnDescription = "description";
	private static string s_strColumnPrice = "price";
	private static string s_strColumnPriceNumber = "price_number";
	private static string s_strColumnCurrencyCode = "currency_code";
	private static string s_strColumnType = "type";
	private static string s_strColumnShopPurchaseIdInGame = "shop_purchase_id_in_game";
	private static string s_strColumnTitleInGame = "title_in_game";
	private static string s_strColumnNumInGame = "num_in_game";

	//
	// DBメソッド
	//
	public static void InitTable() {
		// A schema mismatch drops the whole table, so every cached product is lost and must be
		// pushed again.
		if (IsTableInvalid()) {
			NpLocalDbController.dropTable(s_strTableName);
		}

		if (!NpLocalDbController.tableExists(s_strTableName)) {
			string sql = "CREATE TABLE IF NOT EXISTS " + s_strTableName + "( "
							+ s_strColumnProductId + " text primary key, "
							+ s_strColumnTitle + " text, "
							+ s_strColumnDescription + " text, "
							+ s_strColumnPrice + " text, "
							+ s_strColumnPriceNumber + " text, "
							+ s_strColumnCurrencyCode + " text, "
							+ s_strColumnType + " text, "
							+ s_strColumnShopPurchaseIdInGame + " int, "
							+ s_strColumnTitleInGame + " text, "
							+ s_strColumnNumInGame + " int )";
			NpLocalDbController.executeSql(sql);
		}
	}

	/// <summary>
	/// For example, a table with nine columns, or one with title and description swapped, is
	/// reported invalid. A missing table is not, so InitTable just creates it.
	/// </summary>
	private static bool IsTableInvalid() {
		if (NpLocalDbController.tableExists(s_strTableName)) {
			NpLocalDbController.TableInfo info = NpLocalDbController.tableInfo(s_strTableName);
			string[] columns = info.fieldNames.ToArray();

			if (columns.Length != 10) {
				return true;
			}

			if (!(columns[0].Equals(s_strColumnProductId))) {
				return true;
			}
			if (!(columns[1].Equals(s_strColumnTitle))) {
				return true;
			}
			if (!(columns[2].Equals(s_strColumnDescription))) {
				return true;
			}
			if (!(columns[3].Equals(s_strColumnPrice))) {
				return true;
			}
			if (!(columns[4].Equals(s_strColumnPriceNumber))) {
				return true;
			}
			if (!(columns[5].Equals(s_strColumnCurrencyCode))) {
				return true;
			}
			if (!(columns[6].Equals(s_strColumnType))) {
				return true;
			}
			if (!(columns[7].Equals(s_strColumnShopPurchaseIdInGame))) {
				return true;
			}
			if (!(columns[8].Equals(s_strColumnTitleInGame))) {
				return true;
			}
			if (!(columns[9].Equals(s_strColumnNumInGame))) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// A row with the same product id is replaced, since product_id is the primary key.
	/// </summary>
	public static bool PushInfo(CacheProductInfo info) {
		Dictionary<string, object> objs = new Dictionary<string, object>();
		objs.Add(s_strColumnProductId, info.ProductId);
		objs.Add(s_strColumnTitle, info.Title);
		objs.Add(s_strColumnDescription, info.Description);
		objs.Add(s_strColumnPrice, info.Price);
		objs.Add(s_strColumnPriceNumber, info.PriceNumber);
		objs.Add(s_strColumnCurrencyCode, info.CurrencyCode);
		objs.Add(s_strColumnType, info.Type);
		objs.Add(s_strColumnShopPurchaseIdInGame, info.ShopPurchaseIdInGame);
		objs.Add(s_strColumnTitleInGame, info.TitleInGame);
		objs.Add(s_strColumnNumInGame, info.NumInGame);

		NpLocalDbController.insertOrReplace(s_strTableName, objs);

		// Returns true without looking at the count insertOrReplace gives back.
		return true;
	}

	/// <summary>
	/// Selects all ten columns for one product id and returns null when nothing matches.
	/// </summary>
	public static CacheProductInfo SearchInfo(string productId) {
		List<string> columnNames = new List<string>();
		columnNames.Add(s_strColumnProductId);
		columnNames.Add(s_strColumnTitle);
		columnNames.Add(s_strColumnDescription);
		columnNames.Add(s_strColumnPrice);
		columnNames.Add(s_strColumnPriceNumber);
		columnNames.Add(s_strColumnCurrencyCode);
		columnNames.Add(s_strColumnType);
		columnNames.Add(s_strColumnShopPurchaseIdInGame);
		columnNames.Add(s_strColumnTitleInGame);
		columnNames.Add(s_strColumnNumInGame);

		Dictionary<string, object> whereObjs = new Dictionary<string, object>();
		whereObjs.Add(s_strColumnProductId, productId);

		Dictionary<string, object> row = NpLocalDbController.selectRow(s_strTableName, columnNames, whereObjs);

		if (row != null) {
			// A row whose product_id is null is treated as not found.
			if (row[s_strColumnProductId] != null) {
				return new CacheProductInfo {
					ProductId = (string)row[s_strColumnProductId],
					Title = (string)row[s_strColumnTitle],
					Description = (string)row[s_strColumnDescription],
					Price = (string)row[s_strColumnPrice],
					PriceNumber = (string)row[s_strColumnPriceNumber],
					CurrencyCode = (string)row[s_strColumnCurrencyCode],
					Type = (string)row[s_strColumnType],
					ShopPurchaseIdInGame = (int)row[s_strColumnShopPurchaseIdInGame],
					TitleInGame = (string)row[s_strColumnTitleInGame],
					NumInGame = (int)row[s_strColumnNumInGame]
				};
			}
		}

		return null;
	}
}
