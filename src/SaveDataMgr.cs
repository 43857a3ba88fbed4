/*
 * Saves and loads all local managers in a fixed order (user, player, friend, monster, world)
 * through their SaveData and LoadData methods. It also keeps a data-version number and the current
 * unique-id counter in PlayerPrefs. Both directions stop at the first manager that returns false
 * and then return false. Loading gives up before touching any manager if either key is missing or
 * the stored version differs, so changing DATA_VERSION makes older saves be ignored.
 */
using UnityEngine;


public class SaveDataMgr
{
	/// <summary>
	/// Load compares this for exact equality with the stored value.
	/// </summary>
	public const int DATA_VERSION = 1000;

	public const string KEY_DATA_VERSION = "ld_KeyDataVersion";
	public const string KEY_CUR_UNIQUE_ID = "ld_KeyCurUniqueVersion";

	public static string s_cSepVal = ",";
	public static string s_cSepObj = "@";

	public static bool SaveAll()
	{
		// When local saving is off, nothing is written to PlayerPrefs.
		if (!APIAgent.Instance.IsSaveLocalData)
		{
			return false;
		}

		// The version and counter keys are written before any manager saves, so they stay written
		// even if a later manager fails.
		PlayerPrefs.SetInt(KEY_DATA_VERSION, DATA_VERSION);

		PlayerPrefs.SetInt(KEY_CUR_UNIQUE_ID, LocalBaseData.GetCurUniqueId());

		if (!SaveUser()) return false;
		if (!SavePlayer()) return false;
		if (!SaveFriend()) return false;
		if (!SaveMonster()) return false;
		if (!SaveWorld()) return false;

		return true;
	}

	public static bool LoadAll()
	{
		if (!APIAgent.Instance.IsSaveLocalData)
		{
			return false;
		}

		if (!PlayerPrefs.HasKey(KEY_DATA_VERSION))
		{
			return false;
		}

		if (!PlayerPrefs.HasKey(KEY_CUR_UNIQUE_ID))
		{
			return false;
		}
		
		int dataVersion = PlayerPrefs.GetInt(KEY_DATA_VERSION);
		if (dataVersion != DATA_VERSION)
		{
			return false;
		}

		int curUniqueId = PlayerPrefs.GetInt(KEY_CUR_UNIQUE_ID);
		// The id counter is restored before any manager loads its data.
		LocalBaseData.SetCurUniqueId(curUniqueId);

		// Load order matches save order; a failure partway through leaves the earlier managers
		// already loaded.
		if (!LoadUser()) return false;
		if (!LoadPlayer()) return false;
		if (!LoadFriend()) return false;
		if (!LoadMonster()) return false;
		if (!LoadWorld()) return false;

		return true;
	}
	
	//====================================================================================================================//
	
	private static bool SaveUser()
	{
		LocalUserMgr oUserMgr = APIAgent.Instance.GetLocalUserMgr();
		return oUserMgr.SaveData();
	}
	
	private static bool LoadUser()
	{
		LocalUserMgr oUserMgr = APIAgent.Instance.GetLocalUserMgr();
		return oUserMgr.LoadData();
	}

	//====================================================================================================================//
	
	private static bool SavePlayer()
	{
		LocalPlayerMgr oPlayerMgr = APIAgent.Instance.GetLocalPlayerMgr();
		return oPlayerMgr.SaveData();
	}

	private static bool LoadPlayer()
	{
		LocalPlayerMgr oPlayerMgr = APIAgent.Instance.GetLocalPlayerMgr();
		return oPlayerMgr.LoadData();
	}

	//====================================================================================================================//

	private static bool SaveFriend()
	{
		LocalFriendMgr oFriendMgr = APIAgent.Instance.GetLocalFriendMgr();
		return oFriendMgr.SaveData();
	}
	
	private static bool LoadFriend()
	{
		LocalFriendMgr oFriendMgr = APIAgent.Instance.GetLocalFriendMgr();
		return oFriendMgr.LoadData();
	}

	//====================================================================================================================//
	
	private static bool SaveMonster()
	{
		LocalMonsterMgr oMonsterMgr = APIAgent.Instance.GetLocalMonsterMgr();
		return oMonsterMgr.SaveData();
	}
	
	private static bool LoadMonster()
	{
		LocalMonsterMgr oMonsterMgr = APIAgent.Instance.GetLocalMonsterMgr();
		return oMonsterMgr.LoadData();
	}
	
	//====================================================================================================================//
	
	private static bool SaveWorld()
	{
		LocalWorldMgr oWorldMgr = APIAgent.Instance.GetLocalWorldMgr();
		return oWorldMgr.SaveData();
	}
	
	private static bool LoadWorld()
	{
		LocalWorldMgr oWorldMgr = APIAgent.Instance.GetLocalWorldMgr();
		return oWorldMgr.LoadData();
	}
}
