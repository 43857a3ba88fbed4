/*
 * Wraps StoreBilling in static calls that use the game's own delegate types, with lambdas turning
 * each store result into a call on the caller's delegate. Product queries take two steps.
 * SetRequestProduct collects ids in one shared static list, and RequestProducts sends that batch
 * and then empties it, so ids must be added again before each query. PurchaseInit resets the list.
 * The start-up and later transaction retries take the same path.
 */
using System.Collections.Generic;

/// <summary>
/// 課金コントロールクラス
/// <para>ストアへの橋渡し。ストアの結果は後のフレームでコールバックに届く</para>
/// </summary>
public class NpPurchaseController
{
	public delegate void requestProductsSuccess(string response);
	public delegate void requestProductsError(int state);
	public delegate void isAvailableProductIdCallback(bool res);
	public delegate void consumeProductCallback(bool isSuccess);
	public delegate void purchaseSuccess(string responseSt);
	public delegate void purchaseError(int purchaseState, string responseSt);
	public delegate void retryTransSuccess(string responseSt);
	public delegate void retryTransError(int purchaseState, string responseSt);

	/// <summary>
	/// Ids waiting for the next RequestProducts. Every caller shares this list, and
	/// SetRequestProduct keeps duplicates out of it.
	/// </summary>
	private static List<string> requestProductIds = new List<string>();

	/// <summary>
	/// 課金の初期化
	/// </summary>
	/// <param name='key'>
	/// ストアのライセンス公開鍵
	/// </param>
	/// <param name='url'>
	/// 購入を登録するサーバのURL
	/// </param>
	/// <param name='code'>
	/// 購入登録APIのコード
	/// </param>
	public static void PurchaseInit(string key, string url, string code)
	{
		requestProductIds.Clear();
	}

	/// <summary>
	/// 商品情報を問い合わせるプロダクトIDを追加する
	/// </summary>
	public static void SetRequestProduct(string productId)
	{
		// If the same id is added twice, only one entry is kept. For example, adding "a", "a", "b"
		// queries ["a", "b"].
		if (!requestProductIds.Contains(productId)) {
			requestProductIds.Add(productId);
		}
	}

	/// <summary>
	/// SetRequestProduct で追加した商品の情報をストアに問い合わせる
	/// <para>成功時は商品情報のJSON配列 (sku, title, description, price, priceNumber, currencyCode, type)</para>
	/// </summary>
	public static void RequestProducts(requestProductsSuccess success, requestProductsError error)
	{
		// StoreBilling receives this copy, so clearing the shared list next does not empty the
		// batch already sent. Ids added after this point wait for the next call.
		List<string> productIds = new List<string>(requestProductIds);
		requestProductIds.Clear();
		StoreBilling.QueryProducts(productIds, response => success(response), state => error(state));
	}

	/// <summary>
	/// 購入できる商品か
	/// </summary>
	public static void IsAvailableProductId(string productId, isAvailableProductIdCallback callback)
	{
		StoreBilling.IsAvailable(productId, res => callback(res));
	}

	/// <summary>
	/// 購入済みで未消費のアイテムを消費する
	/// </summary>
	public static void consumeProduct(consumeProductCallback callback)
	{
		StoreBilling.ConsumeOwned(isSuccess => callback(isSuccess));
	}

	/// <summary>
	/// 商品を購入する
	/// <para>purchaseState 402 はユーザーのキャンセル (未払い)</para>
	/// </summary>
	public static void Purchase(string productId, purchaseSuccess success, purchaseError error)
	{
		StoreBilling.Purchase(productId, responseSt => success(responseSt), (purchaseState, responseSt) => error(purchaseState, responseSt));
	}

	/// <summary>
	/// 起動時: 登録が済んでいない購入の再送
	/// </summary>
	public static void retryTransactionStartUp(retryTransSuccess success, retryTransError error)
	{
		// The arguments are passed on unchanged, so a retry at start-up behaves like any later
		// retry.
		RetryTransaction(success, error);
	}

	/// <summary>
	/// 登録が済んでいない購入の再送
	/// </summary>
	public static void RetryTransaction(retryTransSuccess success, retryTransError error)
	{
		StoreBilling.PendingTransactions(responseSt => success(responseSt), (purchaseState, responseSt) => error(purchaseState, responseSt));
	}
}
