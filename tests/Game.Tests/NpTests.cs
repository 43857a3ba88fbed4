using System;
using Xunit;

public class NpTests
{
	// NpAesController is internal to the game's assembly: reached by name.
	private static string Call(string method, string value)
	{
		Type aes = typeof(NpUUIDController).Assembly.GetType("NpAesController");
		return (string)aes.GetMethod(method).Invoke(null, new object[] { value });
	}

	[Fact]
	public void SavedUuidSurvivesEncryptionRoundTrip()
	{
		string uuid = NpUUIDController.GenerateUUID();

		string saved = Call("EncryptRJ256", uuid);

		Assert.NotEqual(uuid, saved);
		Assert.Equal(uuid, Call("DecryptRJ256", saved));
		// No saved value decrypts to empty: the launch process then makes a new player.
		Assert.Equal(string.Empty, Call("DecryptRJ256", string.Empty));
	}
}
