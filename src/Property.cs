using UnityEngine;

public static class Property
{
	public static string BundleIdentifier = "com.example.RealTime";
	public static string ResouceURL = "https://downloads.example/DL/";
	
	/// <summary>
	/// Prefix of every Storage key; changing it leaves earlier saves unread.
	/// </summary>
	public static string SAVE_VERSION = "10001";
	
	// for release flag
	public static bool  release = false; 
	
	// Debug Language.
	public static SystemLanguage language = SystemLanguage.Japanese;
	// Debug TargetLanguage. if you want get english. you type translate english message
	public static SystemLanguage targetLanguage = SystemLanguage.Japanese;
	public static int LanguageIndex = 0;
	
	// Analytics
	public static bool	analytics = false;
	
	public static bool	debugMax = false;	
	public static bool	debugLog = true;	

	/// <summary>
	/// Runs init before first use, so release overrides apply from the start.
	/// </summary>
	static Property() 
	{
		init();
	}
	
	public static string SaveVersion()
	{
		return SAVE_VERSION + "_";
	}
	
	public static void init()
	{
		// Only a release build overrides the debug defaults above.
		if(release){
			language = Application.systemLanguage;
			LanguageIndex = 0;
	        analytics = true;
	        debugLog  = false;
		}
	}
		
}
