/*
 * Holds the event name and the asset list for the pre-registration reward screen, starting as an
 * empty name and an empty array.
 */
using UnityEngine;

/// <summary>
/// 事前報酬画面
/// </summary>
public class PreRegisterPresentData
{
	private string event_name;
	private AssetData[] assets;

	#region Method

	public PreRegisterPresentData ()
	{
		event_name = string.Empty;
		assets     = new AssetData[0];
	}

	public string EventName {
		get {
			return event_name;
		}
		set {
			event_name = value;
		}
	}

	public AssetData[] Assets {
		get {
			return assets;
		}
		set {
			assets = value;
		}
	}
	#endregion

	#region Folk
	//釘付け
	public void DumpLog()
	{
		
	}
	#endregion
}
