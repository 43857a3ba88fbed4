/*
 * Covers two pieces of the game's platform layer: the round trip of NpAesController's RJ256
 * encryption on a UUID from NpUUIDController, and an APIAccessPurchase that reports a refused
 * purchase. The purchase test creates a new engine folder and an APIAgent, then drives the
 * purchase frame by frame until it is no longer valid. It then checks which named callback reached
 * the receiver.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class NpTests
{
	// NpAesController is internal to the game's assembly: reached by name.
	private static string Call(string method, string value)
	{
		// The type is found by name in the assembly that holds NpUUIDController; the static method
		// is invoked with a null target.
		Type aes = typeof(NpUUIDController).Assembly.GetType("NpAesController");
		return (string)aes.GetMethod(method).Invoke(null, new object[] { value });
	}

	[Fact]
	public void SavedUuidSurvivesEncryptionRoundTrip()
	{
		string uuid = NpUUIDController.GenerateUUID();

		string saved = Call("EncryptRJ256", uuid);

		// The saved form must differ from the plain UUID.
		Assert.NotEqual(uuid, saved);
		Assert.Equal(uuid, Call("DecryptRJ256", saved));
		// No saved value decrypts to empty: the launch process then makes a new player.
		Assert.Equal(string.Empty, Call("DecryptRJ256", string.Empty));
	}

	/// <summary>
	/// Receives the purchase result through callback methods named by string; answer records which
	/// one was called.
	/// </summary>
	public class PurchaseClient : MonoBehaviour
	{
		public string answer;
		void OnBought(APIAccessCallbackArgument arg) { answer = "bought"; }
		void OnNotBought(APIAccessCallbackArgument arg) { answer = "not bought"; }
	}

	[Fact]
	public void StoreRefusesUnpaidPurchase()
	{
		string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "np-tests-" + Guid.NewGuid().ToString("N"))).FullName;
		EngineHost.Reset();
		EngineHost.Configure(dir, dir);
		new GameObject("APIAgent").AddComponent<APIAgent>();
		PurchaseClient client = new GameObject("Shop").AddComponent<PurchaseClient>();
		APIAccessPurchase purchase = new APIAccessPurchase();

		// Product id, receiver and the names of the success and failure callbacks.
		purchase.SetAccess("starpiece_005", client, "OnBought", "OnNotBought");
		// At most 20 frames, each running the purchase's Update and then an engine step, stopping
		// as soon as the purchase is no longer valid.
		for (int frame = 0; frame < 20 && purchase.IsValid(); frame++) {
			purchase.Update();
			EngineHost.Step();
		}

		Assert.False(purchase.IsValid());
		Assert.Equal("not bought", client.answer);
		EngineHost.Reset();
	}
}
