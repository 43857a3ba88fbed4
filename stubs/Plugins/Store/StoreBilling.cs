// Stand-in of the app store's in-app billing (Google Play, reached by the game's Android purchase plug-in): it answers unpaid.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The store as the purchase plug-in sees it. No answer comes during the call (as with the real store): each
/// comes at the next Update of a StoreBillingAnswers object that the stand-in makes on its first call.
/// No purchase is ever paid: Purchase answers UNPAID.
/// </summary>
public static class StoreBilling
{
	/// <summary>purchaseState of a purchase that was not paid (402, payment required).</summary>
	public const int UNPAID = 402;

	/// <summary>The products on sale in the store: product id -> price text. They are the star pieces that the game server
	/// stand-in's shop list (060001) offers: the first-purchase offer and its 1, 5 and 12 pieces.</summary>
	public static readonly Dictionary<string, string> Products = new Dictionary<string, string> {
		{ "starpiece_first", "￥100" }, { "starpiece_001", "￥100" }, { "starpiece_005", "￥500" }, { "starpiece_012", "￥900" },
	};

	private static readonly Queue<Action> answers = new Queue<Action>();
	private static StoreBillingAnswers answerer;

	/// <summary>Details of the asked products that are on sale, as a JSON array (sku, title, description, price, priceNumber, currencyCode, type).</summary>
	public static void QueryProducts(IList<string> productIds, Action<string> success, Action<int> error)
	{
		StringBuilder sb = new StringBuilder("[");
		foreach (string id in productIds) {
			string price;
			if (id == null || !Products.TryGetValue(id, out price)) {
				continue;
			}
			if (sb.Length > 1) {
				sb.Append(",");
			}
			string number = price.Replace("￥", string.Empty).Replace(",", string.Empty);
			sb.Append(Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, string> {
				{ "sku", id }, { "title", id }, { "description", id }, { "price", price },
				{ "priceNumber", number }, { "currencyCode", "JPY" }, { "type", "inapp" } }));
		}
		sb.Append("]");
		string response = sb.ToString();
		Answer(() => success(response));
	}

	/// <summary>Whether the product is on sale.</summary>
	public static void IsAvailable(string productId, Action<bool> answer)
	{
		bool res = productId != null && Products.ContainsKey(productId);
		Answer(() => answer(res));
	}

	/// <summary>Consumes the items bought and not yet consumed: there are none, so it always succeeds.</summary>
	public static void ConsumeOwned(Action<bool> answer)
	{
		Answer(() => answer(true));
	}

	/// <summary>Buys the product: always refused as UNPAID.</summary>
	public static void Purchase(string productId, Action<string> success, Action<int, string> error)
	{
		Debug.Log("[store] purchase " + productId + ": not paid (" + UNPAID + ")");
		Answer(() => error(UNPAID, string.Empty));
	}

	/// <summary>Hands on the purchases still waiting to be confirmed: nothing was paid, so there are none and neither callback runs.</summary>
	public static void PendingTransactions(Action<string> success, Action<int, string> error)
	{
	}

	private static void Answer(Action answer)
	{
		if (answerer == null) {
			answerer = new GameObject("StoreBilling").AddComponent<StoreBillingAnswers>();
		}
		answers.Enqueue(answer);
	}

	internal static void RunAnswers()
	{
		int count = answers.Count;
		for (int i = 0; i < count; i++) {
			answers.Dequeue()();
		}
	}

	internal static void Forget(StoreBillingAnswers by)
	{
		if (answerer == by) {
			answerer = null;
			answers.Clear();
		}
	}
}

/// <summary>Hands the store's answers to the game in its Update.</summary>
public class StoreBillingAnswers : MonoBehaviour
{
	void Update()
	{
		StoreBilling.RunAnswers();
	}

	void OnDestroy()
	{
		StoreBilling.Forget(this);
	}
}
