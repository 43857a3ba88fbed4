/*
 * Holds one NewDataItem per GROUP and persists each to PlayerPrefs under its SaveDataName key.
 * LoadAll reads stored strings into the items, SaveAllIfModified writes only changed ones, and
 * ClearAll deletes the keys and swaps in empty items.
 */
using UnityEngine;

public class NewDataMgr
{
	public enum GROUP
	{
		MONSTER,
		FRIEND,
	};

	/// <summary>
	/// Array order must match GROUP, since every accessor indexes by the enum's integer value.
	/// </summary>
	static private NewDataItem[] s_oaNewDataItems = new NewDataItem[]
	{
		new NewDataItem("MONSTER"),
		new NewDataItem("FRIEND"),
	};

	static public bool SaveAllIfModified()
	{
		for (int i = 0; i < s_oaNewDataItems.Length; ++i)
		{
			NewDataItem newDataItem = s_oaNewDataItems[i];
			if (newDataItem.IsModified)
			{
				string strKey  = newDataItem.SaveDataName;
				string strData = newDataItem.GetDataString();
				PlayerPrefs.SetString(strKey, strData);

				// Clears the flag so an unchanged item is not written again on the next call.
				newDataItem.IsModified = false;
			}
		}
		return true;

	}

	static public bool LoadAll()
	{
		for (int i = 0; i < s_oaNewDataItems.Length; ++i)
		{
			NewDataItem newDataItem = s_oaNewDataItems[i];
			string strKey = newDataItem.SaveDataName;
			// Items with no stored key keep their current ids.
			if (PlayerPrefs.HasKey(strKey))
			{
				string strData = PlayerPrefs.GetString(strKey);
				newDataItem.LoadDataString(strData);
			}
		}
		return true;
	}

	static public void ResetAll()
	{
		// The fixed indices 0 and 1 rely on MONSTER and FRIEND keeping those enum positions.
		s_oaNewDataItems[0] = new NewDataItem("MONSTER");
		s_oaNewDataItems[1] = new NewDataItem("FRIEND");
	}

	static public void ClearAll()
	{
		for (int i = 0; i < s_oaNewDataItems.Length; ++i)
		{
			NewDataItem newDataItem = s_oaNewDataItems[i];
			string strKey = newDataItem.SaveDataName;
			PlayerPrefs.DeleteKey(strKey);
		}
		ResetAll();
	}

	static public void FixStart(GROUP group)
	{
		s_oaNewDataItems[(int) group].FixStart();
	}

	static public bool FixId(GROUP group, int id)
	{
		return s_oaNewDataItems[(int) group].FixId(id);
	}

	static public void FixEnd(GROUP group)
	{
		s_oaNewDataItems[(int) group].FixEnd();
	}

	static public bool SetNewOff(GROUP group, int id)
	{
		return s_oaNewDataItems[(int) group].AddId(id);
	}

	static public bool IsNew(GROUP group, int id)
	{
		return s_oaNewDataItems[(int) group].CheckId(id);
	}
}
