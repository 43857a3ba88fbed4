/*
 * Keeps an in-memory list of user records, seeded with thirty generated users plus the player, and
 * builds the profile, fellow and favourite list items the screens read from that list. SaveData
 * and LoadData persist the list to PlayerPrefs as one count and one string of records joined by
 * SaveDataMgr.s_cSepObj. Several builders map a user id of zero or less to
 * APIAgent.Instance.userId and search the list by id. Favourite monsters are held in a separate
 * list that is not saved here.
 */
using System.Collections.Generic;
using System.Text;
using System;

using UnityEngine;

//
//
//
public class LocalUserMgr
{
	//
	//
	//
	public LocalUserMgr()
	{
		m_oListUser = new List<LocalUserData>();
		m_nFavoriteMonsterList = new List<ProfileFavoriteMonsterListItem>();
		// Starting number of comment items that CreateProfileCommentListItems returns;
		// AddProfileComment later clamps it.
		m_nProfileCommentNum = 8;
	}
	
	//
	//
	//
	public void Construct( LocalUserData player )
	{
		// The generated users go in first, so the player always ends up as the last entry.
		CreateDummyUsers();
		m_oListUser.Add( player );
	}
	
	//
	// データの保存.
	//
	public bool SaveData()
	{
		int nNum;
		string strSave = string.Empty;
		
		nNum = m_oListUser.Count;
		foreach ( LocalUserData data in m_oListUser )
		{
			// Each record gets a trailing separator. The Substring below then removes one
			// character, which assumes the separator is a single character.
			strSave += ( data.GetDataString() + SaveDataMgr.s_cSepObj );
		}
		if ( strSave.Length > 0 )
		{
			strSave = strSave.Substring( 0, strSave.Length - 1 );
		}
		
		PlayerPrefs.SetInt( KEY_USER_DATA_SIZE, nNum );
		PlayerPrefs.SetString( KEY_USER_DATA_ARRAY, strSave );
		
		return true;
	}
	
	//
	// データの読み込み.
	//
	public bool LoadData()
	{
		// Both keys must exist. If either is missing, the list is left untouched and the call
		// returns false.
		if ( false == PlayerPrefs.HasKey( KEY_USER_DATA_SIZE ) )
		{
			return false;
		}
		if ( false == PlayerPrefs.HasKey( KEY_USER_DATA_ARRAY ) )
		{
			return false;
		}
		
		// The list is cleared before parsing. If any later check fails, it keeps only the records
		// read so far, or none at all.
		m_oListUser.Clear();
		
		
		int nSaveNum = PlayerPrefs.GetInt( KEY_USER_DATA_SIZE );
		string strLoad = PlayerPrefs.GetString( KEY_USER_DATA_ARRAY );
		string[] arrStrLoad = strLoad.Split( SaveDataMgr.s_cSepObj.ToCharArray() );
		
		// With zero saved users the stored string is empty, Split yields one empty piece, so the
		// count 0 does not match 1 and the load returns false.
		if ( nSaveNum != arrStrLoad.Length )
		{
			return false;
		}
		
		for ( int i=0; i<nSaveNum; ++i )
		{
			// These constructor values are placeholders that LoadDataString overwrites.
			LocalUserData data = new LocalUserData( string.Empty, 1 );
			
			if ( false == data.LoadDataString( arrStrLoad[i] ) )
			{
				return false;
			}
			
			m_oListUser.Add( data );
		}
		
		return true;
	}
	
	//
	//
	//
	private void CreateDummyUsers()
	{
		// Each generated user gets the next block of five consecutive party ids, so user 00 gets 1
		// to 5 and user 29 gets 146 to 150.
		AddUser( "ユーザー００", 1, 1100, 12, 41, 0+1, 1+1, 2+1, 3+1, 4+1, 820, 1 );
		AddUser( "ユーザー０１", 2, 1150, 4, 15, 5+1, 6+1, 7+1, 8+1, 9+1, 1080, 1 );
		AddUser( "ユーザー０２", 3, 1200, 6, 9,  10+1, 11+1, 12+1, 13+1, 14+1, 1430, 2 );
		AddUser( "ユーザー０３", 4, 1250, 8, 10, 15+1, 16+1, 17+1, 18+1, 19+1, 2210, 3 );
		AddUser( "ユーザー０４", 5, 1320, 10, 12, 21, 22, 23, 24, 25, 2560, 4 );
		AddUser( "ユーザー０５", 6, 1340, 12, 14, 26, 27, 28, 29, 30, 2890, 5 );
		AddUser( "ユーザー０６", 7, 1360, 16, 18, 31, 32, 33, 34, 35, 3090, 6 );
		AddUser( "ユーザー０７", 8, 1380, 20, 19, 36, 37, 38, 39, 40, 3770, 7 );
		AddUser( "ユーザー０８", 9, 1420, 17, 17, 41, 42, 43, 44, 45, 4200, 8 );
		AddUser( "ユーザー０９", 10, 1440, 38, 44, 46, 47, 48, 49, 50, 4600, 9 );
		AddUser( "ユーザー１０", 12, 1460, 29, 26, 51, 52, 53, 54, 55, 4970, 10 );
		AddUser( "ユーザー１１", 14, 1480, 21, 10, 56, 57, 58, 59, 60, 5560, 11 );
		AddUser( "ユーザー１２", 16, 1520, 32, 28, 61, 62, 63, 64, 65, 6100, 12 );
		AddUser( "ユーザー１３", 18, 1550, 40, 39, 66, 67, 68, 69, 70, 6390, 13 );
		AddUser( "ユーザー１４", 20, 1580, 36, 30, 71, 72, 73, 74, 75, 6820, 14 );
		AddUser( "ユーザー１５", 22, 1600, 56, 59, 76, 77, 78, 79, 80, 7300, 15 );
		AddUser( "ユーザー１６", 24, 1630, 43, 35, 81, 82, 83, 84, 85, 7860, 16 );
		AddUser( "ユーザー１７", 26, 1680, 34,  9, 86, 87, 88, 89, 90, 8090, 17 );
		AddUser( "ユーザー１８", 28, 1720, 43, 32, 91, 92, 93, 94, 95, 8590, 18 );
		AddUser( "ユーザー１９", 30, 1760, 46, 40, 96, 97, 98, 99, 100, 8970, 19 );
		AddUser( "ユーザー２０", 34, 1790, 52, 41, 101, 102, 103, 104, 105, 9230, 20 );
		AddUser( "ユーザー２１", 38, 1860, 56, 48, 106, 107, 108, 109, 110, 9540, 21 );
		AddUser( "ユーザー２２", 42, 2000, 59, 40, 111, 112, 113, 114, 115, 9890, 22 );
		AddUser( "ユーザー２３", 46, 2220, 65, 45, 116, 117, 118, 119, 120, 10040, 23 );
		AddUser( "ユーザー２４", 50, 2460, 70, 56, 121, 122, 123, 124, 125, 10330, 24 );
		AddUser( "ユーザー２５", 58, 2940, 74, 44, 126, 127, 128, 129, 130, 10890, 25 );
		AddUser( "ユーザー２６", 66, 3080, 79, 40, 131, 132, 133, 134, 135, 11400, 26 );
		AddUser( "ユーザー２７", 74, 3310, 86, 36, 136, 137, 138, 139, 140, 12090, 27 );
		AddUser( "ユーザー２８", 82, 3670, 97, 42, 141, 142, 143, 144, 145, 12320, 28 );
		AddUser( "ユーザー２９", 90, 4450, 121, 48, 146, 147, 148, 149, 150, 13900, 29 );
	}
	
	//
	//
	//
	private void AddUser( string name, int level, int pvpBp, int pvpWin, int pvpLose, int cmId0, int cmId1, int cmId2, int cmId3, int cmId4, int score, int floor )
	{
		// Only the name, level, party ids, score and floor are stored on the record.
		LocalUserData user = new LocalUserData( name, level );
		user.m_naPartyMonsterMasterIds = new int[]{ cmId0, cmId1, cmId2, cmId3, cmId4 };
		user.m_nDummyScore = score;
		user.m_nDummyFloor = floor;
		m_oListUser.Add( user );
	}
	
	//
	//
	//
	public void DumpLogForAll()
	{
	}
	
	//
	//
	//
	public void Update( float deltaTime )
	{
	}
	
	//
	//
	//
	public LocalUserData GetUser( int id )
	{
		// Linear search that returns the first record whose id matches, or null if none does.
		foreach ( LocalUserData user in m_oListUser )
		{
			if ( id == user.m_nId )
			{
				return user;
			}
		}
		
		return null;
	}
	
	//
	//
	//
	public LocalUserData SearchByUserCode( string strUserCode )
	{
		foreach ( LocalUserData data in m_oListUser )
		{
			// Returns the first record whose CheckUserCode accepts the code, or null.
			if ( true == data.CheckUserCode( strUserCode ) )
			{
				return data;
			}
		}
		
		return null;
	}
	
	//
	//
	//
	public List<LocalUserData> GetUserList()
	{
		// Returns the live list, so callers that add or remove entries change this manager's data.
		return m_oListUser;
	}
	
#region DEBUG
	//
	//
	//
	public void DumpAllUser()
	{
		foreach ( LocalUserData user in m_oListUser )
		{
			user.DumpLog();
		}
	}
#endregion
	
	//
	//
	//
	public DungeonFellowListItem[] CreateDungeonFellowListItems( int num )
	{
		DungeonFellowListItem[] items = new DungeonFellowListItem[num];
		
		int aryIdx = 0;
		// Range with integers excludes the upper bound, so the start is a valid index. The
		// pre-increment below means the first pick is the next user. For example, with 31 users
		// and a start of 30, the index wraps to 0.
		int userIdx = UnityEngine.Random.Range( 0, m_oListUser.Count );
		while ( aryIdx < num )
		{
			if ( ++userIdx >= m_oListUser.Count )
			{
				userIdx = 0;
			}
			
			// The current user is skipped. Picks keep cycling through the list, so a num larger
			// than the other users repeats entries.
			if ( m_oListUser[userIdx].m_nId == APIAgent.Instance.userId ) continue;
			
			items[aryIdx++] = m_oListUser[userIdx].CreateDungeonFellowListItem();
		}
		
		return items;
	}
	
	//
	//
	//
	public ProfileDetailData CreateProfileDetailData( int userId )
	{
		// A userId of zero or less means the current user.
		if ( userId <= 0 )
		{
			userId = APIAgent.Instance.userId;
		}
		
		LocalUserData user = GetUser( userId );
		
		return user.CreateProfileDetailData( m_nProfileCommentNum );
	}
	
	//
	//
	//
	public void AddProfileComment( int add )
	{
		m_nProfileCommentNum += add;
		
		// Clamps the count to the range 0 to Count-1. For example, with 31 users, 8 plus 30 gives
		// 38, which is cut to 30. This leaves room for the player entry that
		// CreateProfileCommentListItems skips.
		if ( m_nProfileCommentNum < 0 )
		{
			m_nProfileCommentNum = 0;
		}
		else if ( m_nProfileCommentNum > m_oListUser.Count - 1 )
		{
			m_nProfileCommentNum = m_oListUser.Count - 1;
		}
	}
	
	//
	//
	//
	public ProfileCommentListItem[] CreateProfileCommentListItems( int userId )
	{
		LocalUserData[] users = m_oListUser.ToArray();
		ProfileCommentListItem[] items = new ProfileCommentListItem[m_nProfileCommentNum];
		
		int userIdx = 0;
		int i = 0;
		// Walks users in list order and skips the player until the requested number of items is
		// filled.
		while ( i < m_nProfileCommentNum )
		{
			LocalUserData user = users[userIdx++];
			if ( user.IsPlayer() ) continue;
			
			items[i++] = user.CreateProfileCommentListItem();
		}
		
		return items;
	}
	
	//
	//
	//
	public ProfilePlayData CreateProfilePlayData( int userId )
	{
		// A userId of zero or less means the current user.
		if ( userId <= 0 )
		{
			userId = APIAgent.Instance.userId;
		}
		
		LocalUserData user = GetUser( userId );
		
		return user.CreateProfilePlayData();
	}
	
	//
	//
	//
	public ProfileFavoriteUserListItem[] CreateProfileFavoriteUserListItems()
	{
		LocalUserData[] users = m_oListUser.ToArray();
		
		int num = 0;
		// The first pass counts favourites so the array is sized exactly. The second pass fills it
		// in list order.
		for ( int i=0; i<users.Length; ++i )
		{
			if ( users[i].IsFavorite() ) ++num;
		}
		
		int aryIdx = 0;
		ProfileFavoriteUserListItem[] favorites = new ProfileFavoriteUserListItem[num];
		for ( int i=0; i<users.Length; ++i )
		{
			if ( users[i].IsFavorite() )
			{
				favorites[aryIdx++] = users[i].CreateProfileFavoriteUserListItem();
			}
		}
		
		return favorites;
	}
	
	//
	//
	//
	public List<ProfileFavoriteMonsterListItem> GetFavoriteMonsterList()
	{
		return m_nFavoriteMonsterList;
	}
	
	public void SetFavoriteMonster( int monsterId, int flag )
	{
		// A positive flag appends an entry without checking for an existing one. A zero or
		// negative flag removes every entry with that MonsterUserId, so duplicates are cleared
		// together.
		if ( 0 < flag )
		{
			ProfileFavoriteMonsterListItem data = new ProfileFavoriteMonsterListItem();
			data.MonsterUserId = monsterId;
			m_nFavoriteMonsterList.Add( data );
		}
		else
		{
			m_nFavoriteMonsterList.RemoveAll( (ProfileFavoriteMonsterListItem s) => {
				return ( monsterId == s.MonsterUserId );
			} );
		}
	}
	
	
	/// <summary>
	/// PlayerPrefs keys that SaveData writes and LoadData reads.
	/// </summary>
	public const string KEY_USER_DATA_SIZE			= "ld_UserDataSize";
	public const string KEY_USER_DATA_ARRAY			= "ld_UserDataArray";
	
	//
	//
	//
	private List<LocalUserData>		m_oListUser;
	/// <summary>
	/// Number of comment items to build, kept between 0 and Count-1 once AddProfileComment has been
	/// called.
	/// </summary>
	private int		m_nProfileCommentNum;
	
	
	public List<ProfileFavoriteMonsterListItem> m_nFavoriteMonsterList;
}
