/*
 * Keeps the local player's social state as four lists of user IDs: friends, requests sent,
 * requests received, and the last search results. It also turns these lists into the data objects
 * sent back to callers. The first three lists persist through PlayerPrefs, each as a count key
 * plus one separator-joined string key; the search list is rebuilt by each search and is not
 * saved. User details are not stored here: lookups and exports resolve each ID through APIAgent's
 * local user table. Construct seeds the lists from the first users of that table.
 */
using System;
using System.Collections.Generic;

using JsonFx.Json;

using UnityEngine;

/// <summary>
/// フレンド管理.
/// </summary>
public class LocalFriendMgr
{
	/// <summary>
	/// セーブデータキー(フレンドデータ配列数).
	/// </summary>
	public const string KEY_FRIEND_DATA_SIZE = "ld_FriendDataSize";

	/// <summary>
	/// セーブデータキー(フレンドデータ配列).
	/// </summary>
	public const string KEY_FRIEND_DATA_ARRAY = "ld_FriendDataArray";

	/// <summary>
	/// セーブデータキー(フレンド申請データ配列数).
	/// </summary>
	public const string KEY_FRIEND_REQUEST_DATA_SIZE = "ld_FriendRequestDataSize";

	/// <summary>
	/// セーブデータキー(フレンド申請データ配列).
	/// </summary>
	public const string KEY_FRIEND_REQUEST_DATA_ARRAY = "ld_FriendRequestDataArray";

	/// <summary>
	/// セーブデータキー(申請されたフレンドデータ配列数).
	/// </summary>
	public const string KEY_FRIEND_REQUESTED_DATA_SIZE = "ld_FriendRequestedDataSize";

	/// <summary>
	/// セーブデータキー(申請されたフレンドデータ配列).
	/// </summary>
	public const string KEY_FRIEND_REQUESTED_DATA_ARRAY = "ld_FriendRequestedDataArray";
	
	/// <summary>
	/// フレンドデータ配列.
	/// </summary>
	public List<int> m_oListFriend;

	/// <summary>
	/// フレンド申請データ配列.
	/// </summary>
	public List<int> m_oListFriendRequest;

	/// <summary>
	/// 申請されたフレンドデータ配列.
	/// </summary>
	public List<int> m_oListFriendRequested;

	/// <summary>
	/// フレンド検索結果配列.
	/// </summary>
	public List<int> m_oListSearchResult;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public LocalFriendMgr()
	{
		// All four lists are created here and are only cleared or edited afterwards, so the other
		// methods use them without null checks.
		m_oListFriend = new List<int>();
		m_oListFriendRequest = new List<int>();
		m_oListFriendRequested = new List<int>();
		m_oListSearchResult = new List<int>();
	}
	
	/// <summary>
	/// データセーブ.
	/// </summary>
	/// <returns>処理に成功したかどうか.</returns>
	public bool SaveData()
	{
		int nDataSize;
		string strDataArray = string.Empty;
		
		// フレンドデータ配列.
		{
			nDataSize = m_oListFriend.Count;
			foreach (int val in m_oListFriend)
			{
				// Each ID is followed by the object separator, so a list of 3 and 7 becomes "3",
				// separator, "7", separator before the trim below.
				strDataArray += val + SaveDataMgr.s_cSepObj;
			}
			if (strDataArray.Length > 0)
			{
				// Drops the last character, which is the trailing separator when
				// SaveDataMgr.s_cSepObj is one character long; an empty list stays an empty
				// string.
				strDataArray = strDataArray.Substring(0, strDataArray.Length - 1);
			}
			// The count is stored apart from the string because splitting an empty string still
			// yields one element; LoadData relies on the count to tell an empty list from a
			// one-item list.
			PlayerPrefs.SetInt(KEY_FRIEND_DATA_SIZE, nDataSize);
			PlayerPrefs.SetString(KEY_FRIEND_DATA_ARRAY, strDataArray);
		}
		
		// フレンド申請データ配列.
		{
			// The shared buffer must be emptied again here, or the previous list's IDs would be
			// prefixed to this one.
			strDataArray = string.Empty;
			nDataSize = m_oListFriendRequest.Count;
			foreach (int val in m_oListFriendRequest)
			{
				strDataArray += val + SaveDataMgr.s_cSepObj;
			}
			if (strDataArray.Length > 0)
			{
				strDataArray = strDataArray.Substring(0, strDataArray.Length - 1);
			}
			PlayerPrefs.SetInt(KEY_FRIEND_REQUEST_DATA_SIZE, nDataSize);
			PlayerPrefs.SetString(KEY_FRIEND_REQUEST_DATA_ARRAY, strDataArray);
		}
		
		// 申請されたフレンドデータ配列.
		{
			strDataArray = string.Empty;
			nDataSize = m_oListFriendRequested.Count;
			foreach (int val in m_oListFriendRequested)
			{
				strDataArray += val + SaveDataMgr.s_cSepObj;
			}
			if (strDataArray.Length > 0)
			{
				strDataArray = strDataArray.Substring(0, strDataArray.Length - 1);
			}
			PlayerPrefs.SetInt(KEY_FRIEND_REQUESTED_DATA_SIZE, nDataSize);
			PlayerPrefs.SetString(KEY_FRIEND_REQUESTED_DATA_ARRAY, strDataArray);
		}
		// Returns true without inspecting any PlayerPrefs write result.
		return true;
	}
	
	/// <summary>
	/// データロード.
	/// </summary>
	/// <returns>処理に成功したかどうか.</returns>
	public bool LoadData()
	{
		// All six keys must exist before anything is cleared, so a missing key leaves the current
		// lists untouched and returns false.
		if (!PlayerPrefs.HasKey(KEY_FRIEND_DATA_SIZE))
		{
			return false;
		}
		if (!PlayerPrefs.HasKey(KEY_FRIEND_DATA_ARRAY))
		{
			return false;
		}
		if (!PlayerPrefs.HasKey(KEY_FRIEND_REQUEST_DATA_SIZE))
		{
			return false;
		}
		if (!PlayerPrefs.HasKey(KEY_FRIEND_REQUEST_DATA_ARRAY))
		{
			return false;
		}
		if (!PlayerPrefs.HasKey(KEY_FRIEND_REQUESTED_DATA_SIZE))
		{
			return false;
		}
		if (!PlayerPrefs.HasKey(KEY_FRIEND_REQUESTED_DATA_ARRAY))
		{
			return false;
		}

		// フレンドデータ配列.
		{
			// From here on, a false return can leave this list partly filled and the lists before
			// it already replaced.
			m_oListFriend.Clear();
			int nDataSize = PlayerPrefs.GetInt(KEY_FRIEND_DATA_SIZE);
			string strDataArray = PlayerPrefs.GetString(KEY_FRIEND_DATA_ARRAY);
			string[] aStrVal = strDataArray.Split(SaveDataMgr.s_cSepObj.ToCharArray());
			// The length check is skipped for a stored count of zero because an empty string
			// splits into one empty element. For example, a count of 2 with two stored values
			// passes, while a count of 3 with the same two values returns false.
			if (nDataSize > 0 && nDataSize != aStrVal.Length)
			{
				return false;
			}
			for (int i = 0; i < nDataSize; i++)
			{
				int nVal;
				// TryParse makes a corrupted entry end the load with false instead of throwing.
				if (!int.TryParse(aStrVal[i], out nVal))
				{
					return false;
				}
				m_oListFriend.Add(nVal);
			}
		}

		// フレンド申請データ配列.
		{
			m_oListFriendRequest.Clear();
			int nDataSize = PlayerPrefs.GetInt(KEY_FRIEND_REQUEST_DATA_SIZE);
			string strDataArray = PlayerPrefs.GetString(KEY_FRIEND_REQUEST_DATA_ARRAY);
			string[] aStrVal = strDataArray.Split(SaveDataMgr.s_cSepObj.ToCharArray());
			if (nDataSize > 0 && nDataSize != aStrVal.Length)
			{
				return false;
			}
			for (int i = 0; i < nDataSize; i++)
			{
				int nVal;
				if (!int.TryParse(aStrVal[i], out nVal))
				{
					return false;
				}
				m_oListFriendRequest.Add(nVal);
			}
		}

		// 申請されたフレンドデータ配列.
		{
			m_oListFriendRequested.Clear();
			int nDataSize = PlayerPrefs.GetInt(KEY_FRIEND_REQUESTED_DATA_SIZE);
			string strDataArray = PlayerPrefs.GetString(KEY_FRIEND_REQUESTED_DATA_ARRAY);
			string[] aStrVal = strDataArray.Split(SaveDataMgr.s_cSepObj.ToCharArray());
			if (nDataSize > 0 && nDataSize != aStrVal.Length)
			{
				return false;
			}
			for (int i = 0; i < nDataSize; i++)
			{
				int nVal;
				if (!int.TryParse(aStrVal[i], out nVal))
				{
					return false;
				}
				m_oListFriendRequested.Add(nVal);
			}
		}
		// Reached only when all three lists were rebuilt from storage.
		return true;
	}

	/// <summary>
	/// 更新.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	public void Update(float deltaTime)
	{
	}

	/// <summary>
	/// フレンド検索.
	/// </summary>
	/// <returns>フレンドデータ.</returns>
	/// <param name="id">ID.</param>
	public LocalUserData SearchFriend(int id)
	{
		// Membership alone decides the result, so null is returned when the ID is not in the
		// friend list.
		foreach (int val in m_oListFriend)
		{
			if (val == id)
			{
				return APIAgent.Instance.GetLocalUser(id);
			}
		}
		return null;
	}

	/// <summary>
	/// フレンド申請検索.
	/// </summary>
	/// <returns>フレンドデータ.</returns>
	/// <param name="id">ID.</param>
	public LocalUserData SearchFriendRequest(int id)
	{
		foreach (int val in m_oListFriendRequest)
		{
			if (val == id)
			{
				return APIAgent.Instance.GetLocalUser(id);
			}
		}
		return null;
	}

	/// <summary>
	/// 申請されたフレンド検索.
	/// </summary>
	/// <returns>フレンドデータ.</returns>
	/// <param name="id">ID.</param>
	public LocalUserData SearchFriendRequested(int id)
	{
		foreach (int val in m_oListFriendRequested)
		{
			if (val == id)
			{
				return APIAgent.Instance.GetLocalUser(id);
			}
		}
		return null;
	}

	/// <summary>
	/// フレンド検索結果検索.
	/// </summary>
	/// <returns>フレンドデータ.</returns>
	/// <param name="id">ID.</param>
	public LocalUserData SearchSearchResult(int id)
	{
		// Same lookup as the other Search methods, but over the last search results, which
		// SearchFriendByUserCode and SearchFriendByShake replace.
		foreach (int val in m_oListSearchResult)
		{
			if (val == id)
			{
				return APIAgent.Instance.GetLocalUser(id);
			}
		}
		return null;
	}

	/// <summary>
	/// 構築.
	/// </summary>
	public void Construct()
	{
		// Seeds the lists from at most the first 16 local users, skipping the player's own entry.
		List<LocalUserData> aUserData = APIAgent.Instance.GetLocalUserList();
		int userMax = 16;
		if (userMax > aUserData.Count)
		{
			userMax = aUserData.Count;
		}
		for (int i = 0; i < userMax; i++)
		{
			LocalUserData userData = aUserData[i];
			if (userData.IsPlayer())
			{
				continue;
			}
			// The tests are ordered, so an index divisible by 5 becomes a received request even if
			// it is also divisible by 3 or 2. Among indices 0 to 15: 0, 5, 10 and 15 become
			// received requests; 3, 6, 9 and 12 become sent requests; 2, 4, 8 and 14 become
			// friends; 1, 7, 11 and 13 get none of these.
			if ((i % 5) == 0)
			{
				AddFriendRequested(userData.m_nId);
			}
			else
			if ((i % 3) == 0)
			{
				AddFriendRequest(userData.m_nId);
			}
			else
			if ((i % 2) == 0)
			{
				AddFriend(userData.m_nId);
			}
			// Independent of the list choice, indices 3, 7, 11 and 15 are also marked favorite,
			// unless that user is the player, whose iteration already ended at the continue.
			if (((i + 1) % 4) == 0)
			{
				userData.SetFavorite();
			}
		}
	}

	/// <summary>
	/// フレンド追加.
	/// </summary>
	/// <param name="userId">ユーザーID.</param>
	public void AddFriend(int userId)
	{
		// A duplicate ID returns early, so the list holds each friend once and SetFriend runs only
		// for a new entry.
		foreach (int val in m_oListFriend)
		{
			if (val == userId)
			{
				return;
			}
		}
		m_oListFriend.Add(userId);
		LocalUserData userData = APIAgent.Instance.GetLocalUser(userId);
		// The user record is flagged as well as the list, so friend state lives in two places,
		// which RemoveFriend resets together.
		userData.SetFriend();
	}

	/// <summary>
	/// フレンド申請追加.
	/// </summary>
	/// <param name="userId">ユーザーID.</param>
	public void AddFriendRequest(int userId)
	{
		foreach (int val in m_oListFriendRequest)
		{
			if (val == userId)
			{
				return;
			}
		}
		// Unlike AddFriend, no user record is touched for requests.
		m_oListFriendRequest.Add(userId);
	}

	/// <summary>
	/// 申請されたフレンド追加.
	/// </summary>
	/// <param name="userId">ユーザーID.</param>
	public void AddFriendRequested(int userId)
	{
		foreach (int val in m_oListFriendRequested)
		{
			if (val == userId)
			{
				return;
			}
		}
		m_oListFriendRequested.Add(userId);
	}

	/// <summary>
	/// 申請されたフレンド承認.
	/// </summary>
	/// <param name="userId">ユーザーID.</param>
	public void AcceptFriendRequested(int userId)
	{
		// Removal comes first, and AddFriend still runs when the ID was not a pending received
		// request.
		RemoveFriendRequested(userId);
		AddFriend(userId);
	}

	/// <summary>
	/// フレンド削除.
	/// </summary>
	/// <param name="userId">ユーザーID.</param>
	public void RemoveFriend(int userId)
	{
		foreach (int val in m_oListFriend)
		{
			if (val == userId)
			{
				LocalUserData userData = APIAgent.Instance.GetLocalUser(userId);
				userData.ResetFriend();
				// The break is required, because removing from the list while the foreach
				// enumerator is live would throw on the next step. Only one occurrence is removed,
				// which matches the no-duplicate rule kept by AddFriend.
				m_oListFriend.Remove(userId);
				break;
			}
		}
	}

	/// <summary>
	/// フレンド申請削除.
	/// </summary>
	/// <param name="userId">ユーザーID.</param>
	public void RemoveFriendRequest(int userId)
	{
		foreach (int val in m_oListFriendRequest)
		{
			if (val == userId)
			{
				// Same remove-then-break pattern as RemoveFriend, with no change to any user
				// record.
				m_oListFriendRequest.Remove(userId);
				break;
			}
		}
	}

	/// <summary>
	/// 申請されたフレンド削除.
	/// </summary>
	/// <param name="userId">ユーザーID.</param>
	public void RemoveFriendRequested(int userId)
	{
		foreach (int val in m_oListFriendRequested)
		{
			if (val == userId)
			{
				m_oListFriendRequested.Remove(userId);
				break;
			}
		}
	}

	/// <summary>
	/// フレンドコードで対象プレイヤーを検索結果へ追加.
	/// </summary>
	/// <param name="strUserCode">フレンドコード.</param>
	public void SearchFriendByUserCode(string strUserCode)
	{
		LocalUserMgr localUserMgr = APIAgent.Instance.GetLocalUserMgr();
		LocalUserData userData = localUserMgr.SearchByUserCode(strUserCode);
		// The results are cleared even when the code matches nobody, leaving an empty list.
		m_oListSearchResult.Clear();
		if (userData != null)
		{
			m_oListSearchResult.Add(userData.m_nId);
		}
	}
	
	/// <summary>
	/// シェイクで検索結果へ追加.
	/// </summary>
	/// <param name="num">num.</param>
	public void SearchFriendByShake(int num)
	{
		List<LocalUserData> localUserList = APIAgent.Instance.GetLocalUserList();
		// Clearing before the num check means a zero or negative num yields empty results.
		m_oListSearchResult.Clear();
		if (num <= 0)
		{
			return;
		}
		for (int i = 0; i < localUserList.Count; i++)
		{
			// Collects, in table order, users whose friend status is OTHER, stopping once num have
			// been found. For example, num 2 keeps the first two such users and ignores the rest.
			if (localUserList[i].GetFriendStatusForUserData() == userData.FRIEND_STATUS.OTHER)
			{
				m_oListSearchResult.Add(localUserList[i].m_nId);
				if (--num <= 0)
				{
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// オートで検索結果へ追加.
	/// </summary>
	/// <param name="num">num.</param>
	public void SearchFriendByAuto(int num)
	{
		// Auto search shares the shake logic unchanged.
		SearchFriendByShake(num);
	}

	/// <summary>
	/// お気に入りの設定.
	/// </summary>
	/// <param name="userId">ユーザーID.</param>
	/// <param name="type">お気に入り設定(0 or 1).</param>
	public void SetFavorite(int userId, int type)
	{
		LocalUserData userData = APIAgent.Instance.GetLocalUser(userId);
		if (userData != null)
		{
			// Type 0 sets the favorite flag and type 1 clears it; any other value, or a user ID
			// with no record, changes nothing.
			if (type == 0)
			{
				userData.SetFavorite();
			}
			else
			if (type == 1)
			{
				userData.ResetFavorite();
			}
		}
	}

	/// <summary>
	/// 送信用ユーザーデータのリスト作成(フレンド).
	/// </summary>
	/// <returns>送信用ユーザーデータのリスト.</returns>
	public List<userFriendData> createUserFriendDataList()
	{
		List<userFriendData> aFriendList = new List<userFriendData>();
		// One entry per stored ID, in list order; each ID is resolved through APIAgent, so the
		// output reflects the user records' current state.
		foreach (int val in m_oListFriend)
		{
			LocalUserData userData = APIAgent.Instance.GetLocalUser(val);
			aFriendList.Add(userData.CreateUserFriendData());
		}
		return aFriendList;
	}
	
	/// <summary>
	/// 送信用ユーザーデータのリスト作成(フレンド申請).
	/// </summary>
	/// <returns>送信用ユーザーデータのリスト.</returns>
	public List<userFriendData> createUserFriendDataListForRequest()
	{
		List<userFriendData> aFriendList = new List<userFriendData>();
		foreach (int val in m_oListFriendRequest)
		{
			LocalUserData userData = APIAgent.Instance.GetLocalUser(val);
			aFriendList.Add(userData.CreateUserFriendData());
		}
		return aFriendList;
	}
	
	/// <summary>
	/// 送信用ユーザーデータのリスト作成(申請されたフレンド).
	/// </summary>
	/// <returns>送信用ユーザーデータのリスト.</returns>
	public List<userFriendData> createUserFriendDataListForRequested()
	{
		List<userFriendData> aFriendList = new List<userFriendData>();
		foreach (int val in m_oListFriendRequested)
		{
			LocalUserData userData = APIAgent.Instance.GetLocalUser(val);
			aFriendList.Add(userData.CreateUserFriendData());
		}
		return aFriendList;
	}
	
	/// <summary>
	/// 送信用ユーザーデータのリスト作成(フレンド検索結果).
	/// </summary>
	/// <returns>送信用ユーザーデータのリスト.</returns>
	public List<userFriendData> createUserFriendDataListForSearchResult()
	{
		List<userFriendData> aFriendList = new List<userFriendData>();
		foreach (int val in m_oListSearchResult)
		{
			LocalUserData userData = APIAgent.Instance.GetLocalUser(val);
			aFriendList.Add(userData.CreateUserFriendData());
		}
		return aFriendList;
	}

	/// <summary>
	/// 送信用プレイヤーフレンドステータスの作成.
	/// </summary>
	/// <returns>送信用プレイヤーフレンドステータス.</returns>
	public PlayerFriendStatus CreatePlayerFriendStatus()
	{
		PlayerFriendStatus playerFriendStatus = new PlayerFriendStatus();
		LocalUserData userData = APIAgent.Instance.GetLocalPlayer();
		// Counts come straight from the lists; the maximum comes from the local player's record,
		// and FriendFreeCount is a fixed value.
		playerFriendStatus.FriendCount = m_oListFriend.Count;
		playerFriendStatus.FriendMaxCount = userData.m_nFriendMax;
		playerFriendStatus.FriendRequestCount = m_oListFriendRequest.Count;
		playerFriendStatus.FriendRequestedCount = m_oListFriendRequested.Count;
		playerFriendStatus.AddFriendDeckCost = CalcUser.GetCostMaxBonus();
		playerFriendStatus.FriendFreeCount = 10;
		return playerFriendStatus;
	}

	/// <summary>
	/// 送信用プレイヤーフレンド招待フラグの作成.
	/// </summary>
	/// <returns>送信用プレイヤーフレンド招待フラグ.</returns>
	public bool CreatePlayerFriendInvitationFlag()
	{
		// Always reports the flag as set.
		return true;
	}

	/// <summary>
	/// ローカルテスト用フレンドデータ数取得.
	/// </summary>
	/// <returns>フレンドデータ数.</returns>
	public int GetFriendNum()
	{
		// Counts by building the full export list, so the result equals the friend list length but
		// also resolves every stored ID.
		List<userFriendData> aFriendList = createUserFriendDataList();
		return aFriendList.Count;
	}

	/// <summary>
	/// ローカルテスト用フレンド申請データ数取得.
	/// </summary>
	/// <returns>フレンド申請データ数.</returns>
	public int GetFriendRequestNum()
	{
		List<userFriendData> aFriendList = createUserFriendDataListForRequest();
		return aFriendList.Count;
	}

	/// <summary>
	/// ローカルテスト用申請されたフレンドデータ数取得.
	/// </summary>
	/// <returns>申請されたフレンドデータ数.</returns>
	public int GetFriendRequestedNum()
	{
		List<userFriendData> aFriendList = createUserFriendDataListForRequested();
		return aFriendList.Count;
	}
}
