/*
 * Keeps a list of integer ids for one group plus a changed-since-save flag, stored as a count
 * followed by each id through the base class's push and pop helpers.
 */
using System.Collections.Generic;

public class NewDataItem : LocalBaseData
{
	private string m_oStrSaveDataName = null;
	private List<int> m_oListId = null;
	private List<int> m_oListIdOld = null;

	private bool m_bModified = false;

	public NewDataItem(string groupName)
	{
		// This name is also the storage key, so "MONSTER" gives "nc_MONSTER_DATA".
		m_oStrSaveDataName = "nc_" + groupName + "_DATA";
		m_oListId = new List<int>();
		m_oListIdOld = null;
		m_bModified = false;
	}

	public string SaveDataName
	{
		get { return m_oStrSaveDataName; }
	}

	public bool IsModified
	{
		get { return m_bModified; }
		set { m_bModified = false; }
	}

	public void DumpLog(int id)
	{
	}

	/// <summary>
	/// Call FixStart before FixId and FixEnd, because they read the old list, which is null
	/// otherwise.
	/// </summary>
	public void FixStart()
	{
		m_oListIdOld = m_oListId;
		m_oListId = new List<int>();
	}

	public bool FixId(int id)
	{
		if (m_oListIdOld.Contains(id))
		{
			m_oListId.Add(id);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Marks the item modified when any old id went unconfirmed. For example, old [3,5,7] with
	/// FixId(5) and FixId(7) keeps 2 ids, not 3.
	/// </summary>
	public void FixEnd()
	{
		if (m_oListId.Count != m_oListIdOld.Count)
		{
			m_bModified = true;
		}
		m_oListIdOld = null;
	}

	public bool AddId(int id)
	{
		if (m_oListId.Contains(id))
		{
			return false;
		}
		m_oListId.Add(id);

		m_bModified = true;
		return true;
	}

	public bool CheckId(int id)
	{
		return m_oListId.Contains(id);
	}

	override public bool LoadDataString(string strData)
	{
		SetStringData(strData);

		int count = PopInt();
		for (int i = 0; i < count; ++i)
		{
			m_oListId.Add(PopInt());
		}

		return true;
	}

	override public string GetDataString()
	{
		ResetWork();

		PushData(m_oListId.Count);
		foreach(int id in m_oListId)
		{
			PushData(id);
		}
		return m_oStrData;
	}
}
