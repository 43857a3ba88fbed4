// Stand-in of the PartyTrack SDK (install, event and payment tracking service): nothing is sent anywhere.
/// <summary>
/// The tracking service as the game calls it. There is no service here: every call does nothing.
/// </summary>
public class Partytrack
{
	/// <summary>Events the game reports.</summary>
	public enum EVENTID
	{
		TutorialStep_Dungeon_Result,
	}

	public static void start(int appId, string appKey)
	{
	}

	public static void disableAdvertisementOptimize()
	{
	}

	public static void sendEvent(int eventId)
	{
	}

	public static void sendPayment(string itemName, int itemNum, string currency, double price)
	{
	}
}
