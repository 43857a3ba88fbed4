/*
 * Holds one user's profile and resource counters and turns them into the view objects the screens
 * read. The constructor takes the level, picks a random experience value inside that level and
 * gets every per-level maximum from CalcUser, then fills stamina, BP and duel points to those
 * maxima. Update is fed frame time and refills the three meters one point per period: stamina
 * every 300 s, BP every 600 s and duel points every 60 s. The Use and Add methods spend resources,
 * clamp the meters and restart those same timers. The Create methods branch on IsPlayer: the
 * player's data comes from masterDataManager, and other users get values derived from m_nId.
 * LoadDataString and GetDataString read and write the fields in one shared order.
 */
using System.Collections.Generic;

public class LocalUserData : LocalBaseData
{
	/// <summary>
	/// Four-digit code set to m_nId % 10000 in the constructor, so id 123456 gives 3456, which is
	/// displayed as "0000 3456".
	/// </summary>
	public int		m_nUserCode;
	public string	m_oStrName;
	public string	m_oStrMessage;
	public int		m_nLevel;
	public int		m_nStamina;
	public int		m_nStaminaMax;
	public int		m_nBp;
	public int		m_nBpMax;
	public int		m_nDuelPoint;
	public int		m_nDuelPointMax;
	public int		m_nMagicStone;
	public int		m_nGameMoney;
	public int		m_nFriendPoint;
	public int		m_nExp;
	public int		m_nNextLevelExp;//←未使用
	public int		m_nCurLevelExp; //←未使用
	public int		m_nCostMax;
	public int		m_nFriendMax;
	public int		m_nFriendFlag;			//フレンド登録フラグ(1ならプレイヤーとフレンド状態を表す)
	public int		m_nFavoriteFlag;		//お気にいりフラグ(1ならプレイヤがお気に入り登録中を表す)
	public int		m_nMonsterMax;			//ベースレベルにより決定する所持可能数
	public int		m_nMonsterMaxAdditional;//追加トレーニング等で加算する分
	public int		m_nFavoriteMonsterId;	//お気に入りモンスターID(モンスターセレクトの対象となる)
	public bool     is_view_collection;     // コレクションページ表示ON/OFF

	/// <summary>
	/// Seconds left until the next stamina, BP and duel point. Update counts each one down only
	/// while its meter is below its maximum. The Add and Set methods set a timer to zero when its
	/// meter reaches its maximum.
	/// </summary>
	public float m_fTimerForStamina;
	public float m_fTimerForBp;
	public float m_fTimerForDuelPoint;

	/// <summary>
	/// Party monster master ids for users other than the player. The profile builders copy this
	/// array for non-player users, while the player's party is read from masterDataManager.
	/// </summary>
	public int[]	m_naPartyMonsterMasterIds;

	/// <summary>
	/// Values returned as the ranking Score by CreateDungeonRankingItem, which picks one or the
	/// other through isRank.
	/// </summary>
	public int		m_nDummyScore;
	public int		m_nDummyFloor;

	public enum COOP_STATUS
	{
		NONE = 0,
		/// <summary>
		/// ロビー入場。
		/// </summary>
		JOIN,
		/// <summary>
		/// 準備完了。
		/// </summary>
		READY,
		/// <summary>
		/// クエスト中。
		/// </summary>
		QUEST,
	}

	//------------------------------------------------------------

	public LocalUserData( string name, int level )
	{
		// m_nId is read here, so the base class must assign it before this body runs. The code,
		// favourite monster and several profile numbers all follow from it.
		m_nUserCode = m_nId % 10000;
		m_nFriendFlag = 0;
		m_nFavoriteFlag = 0;
		m_nMonsterMaxAdditional = 0;

		m_oStrName = name;
		m_oStrMessage = "長いメッセージ長いメッセージ長いメッセージ長いメッセージ"+name;
		// Gives 1 to 16; for example, id 37 gives 1 + 5 = 6.
		m_nFavoriteMonsterId = 1 + (m_nId % 16);

		// The level is limited first because the experience and every maximum below are derived
		// from it.
		m_nLevel = CalcUser.LimitLevel( level );
		m_nExp = CalcUser.CalcExp( m_nLevel );
		// Random.Range on ints excludes the upper bound, so experience lands in [CalcExp(L),
		// CalcExp(L+1)). When that span is 0, the extra amount is 0.
		int v = CalcUser.CalcExp( m_nLevel+1 );
		v -= m_nExp;
		v = UnityEngine.Random.Range( 0, v );
		m_nExp += v;

		// The maxima must exist before the next lines fill the meters up to them.
		FixParameter();
		m_nMagicStone = 100;
		m_nGameMoney = 5000000;
		m_nFriendPoint = 10000;
		m_nStamina = m_nStaminaMax;
		m_nBp = m_nBpMax;
		m_nDuelPoint = m_nDuelPointMax;

		// All three meters start full, so every recovery timer starts at zero.
		m_fTimerForStamina = 0.0f;
		m_fTimerForBp = 0.0f;
		m_fTimerForDuelPoint = 0.0f;

		// Starts as an empty array rather than null.
		m_naPartyMonsterMasterIds = new int[0];

		m_nDummyScore = 0;

		is_view_collection = true;
	}

	//------------------------------------------------------------

	private void FixParameter()
	{
		// Recomputes every level-dependent value from m_nLevel and m_nMonsterMaxAdditional.
		// AddExpForLevelUp and AddMonsterMaxAdditional call it again after changing either one.
		// Current meter values are left untouched.
		m_nStaminaMax = CalcUser.CalcStaminaMax( m_nLevel );
		m_nBpMax = CalcUser.CalcBpMax( m_nLevel );
		m_nDuelPointMax = CalcUser.CalcDuelPointMax( m_nLevel );
		m_nCostMax = CalcUser.CalcCostMax( m_nLevel );
		m_nFriendMax = CalcUser.CalcFriendMax( m_nLevel );
		m_nNextLevelExp = CalcUser.CalcExp( m_nLevel + 1 );
		m_nCurLevelExp = CalcUser.CalcExp( m_nLevel );
		m_nMonsterMax = CalcUser.CalcMonsterMax( m_nLevel, m_nMonsterMaxAdditional );
	}

	//------------------------------------------------------------

	public void Update( float deltaTime )
	{
		// All three meters follow the same rule. The timer only counts down while the meter is
		// below its maximum. When the timer reaches zero, one point is added and the timer
		// restarts at the period, or drops to zero if that point filled the meter. A single call
		// adds at most one point: stamina 8/10 with 10 s left and a deltaTime of 12 becomes 9 with
		// a timer of 300.
		if ( m_nStamina < m_nStaminaMax )
		{
			m_fTimerForStamina -= deltaTime;
			if ( m_fTimerForStamina <= 0.0f )
			{
				m_nStamina++;
				if ( m_nStamina < m_nStaminaMax )
				{
					m_fTimerForStamina = 5.0f * 60.0f;
				}
				else
				{
					m_fTimerForStamina = 0.0f;
				}
			}
		}

		// Same scheme with a 60 s period.
		if ( m_nDuelPoint < m_nDuelPointMax )
		{
			m_fTimerForDuelPoint -= deltaTime;
			if ( m_fTimerForDuelPoint <= 0.0f )
			{
				m_nDuelPoint++;
				if ( m_nDuelPoint < m_nDuelPointMax )
				{
					m_fTimerForDuelPoint = 1.0f * 60.0f;		// 60秒に1回復
				}
				else
				{
					m_fTimerForDuelPoint = 0.0f;
				}
			}
		}

		// Same scheme with a 600 s period.
		if ( m_nBp < m_nBpMax )
		{
			m_fTimerForBp -= deltaTime;
			if ( m_fTimerForBp <= 0.0f )
			{
				m_nBp++;
				if ( m_nBp < m_nBpMax )
				{
					m_fTimerForBp = 10.0f * 60.0f;		// 10分に1回復
				}
				else
				{
					m_fTimerForBp = 0.0f;
				}
			}
		}
	}
	
	//------------------------------------------------------------
	// スタミナ関連
	//------------------------------------------------------------

	// スタミナは足りていますか？
	public bool HasStamina( int val )
	{
		return m_nStamina >= val;
	}

	public void AddStamina( int val )
	{
		// Negative values spend stamina, and the result is clamped to 0..max. For example, 8 + 5
		// with a maximum of 10 gives 10 and clears the timer. Dropping below the maximum does not
		// start the timer here; UseStamina does that beforehand.
		m_nStamina += val;
		if ( m_nStamina < 0 ) m_nStamina = 0;
		else if ( m_nStamina > m_nStaminaMax ) m_nStamina = m_nStaminaMax;
		if ( m_nStamina >= m_nStaminaMax )
		{
			m_fTimerForStamina = 0.0f;
		}
	}

	public bool UseStamina( int val )
	{
		if ( HasStamina( val ) )
		{
			// When stamina is full its timer sits at 0, so without this restart at 300 s the next
			// Update would grant a point at once.
			if ( m_nStamina >= m_nStaminaMax )
			{
				m_fTimerForStamina = 5.0f * 60.0f;
			}
			AddStamina( -val );
			return true;
		}
		return false;
	}

	public bool RecoverStaminaFull()
	{
		// Returns false and changes nothing when stamina is already full; the timer is not touched
		// either way.
		if ( m_nStamina < m_nStaminaMax )
		{
			m_nStamina = m_nStaminaMax;
			return true;
		}
		return false;
	}

	//------------------------------------------------------------

	// BPは足りていますか？
	public bool HasBp( int val )
	{
		return m_nBp >= val;
	}

	public void SetBp( int val ) {
		// Assigns rather than adds, with the same 0..m_nBpMax clamp and the same timer clear at
		// full as AddBp.
		m_nBp = val;
		if ( m_nBp < 0 ) m_nBp = 0;
		else if ( m_nBp > m_nBpMax ) m_nBp = m_nBpMax;
		if ( m_nBp >= m_nBpMax )
		{
			m_fTimerForBp = 0.0f;
		}
	}

	public void AddBp( int val )
	{
		m_nBp += val;
		if ( m_nBp < 0 ) m_nBp = 0;
		else if ( m_nBp > m_nBpMax ) m_nBp = m_nBpMax;
		if ( m_nBp >= m_nBpMax )
		{
			m_fTimerForBp = 0.0f;
		}
	}

	public bool UseBp( int val )
	{
		if ( HasBp( val ) )
		{
			// Same restart as for stamina, here with the 600 s BP period.
			if ( m_nBp >= m_nBpMax )
			{
				m_fTimerForBp = 10.0f * 60.0f;
			}
			AddBp( -val );
			return true;
		}
		return false;
	}

	public bool RecoverBpFull()
	{
		if ( m_nBp < m_nBpMax )
		{
			m_nBp = m_nBpMax;
			return true;
		}
		return false;
	}

	//------------------------------------------------------------

	// 決闘ポイントは足りていますか？
	public bool HasDuelPoint( int val )
	{
		return m_nDuelPoint >= val;
	}

	public void AddDuelPoint( int add )
	{
		m_nDuelPoint += add;
		if( m_nDuelPoint < 0 ) m_nDuelPoint = 0;
		else if ( m_nDuelPoint > m_nDuelPointMax) m_nDuelPoint = m_nDuelPointMax;
		if ( m_nDuelPoint >= m_nDuelPointMax)
		{
			m_fTimerForDuelPoint = 0.0f;
		}
	}

	public bool UseDuelPoint( int val )
	{
		if ( HasDuelPoint( val ) )
		{
			// Same restart, with the 60 s duel point period.
			if ( m_nDuelPoint >= m_nDuelPointMax )
			{
				m_fTimerForDuelPoint = 1.0f * 60.0f;
			}
			AddDuelPoint( -val );
			return true;
		}
		return false;
	}

	// マジックストーンは足りていますか？
	public bool HasMagicStone( int val )
	{
		return m_nMagicStone >= val;
	}

	public void AddMagicStone( int val )
	{
		// Unlike the meters, the bound comes from CalcUser.LimitMagicStone rather than from a
		// stored maximum; game money and friend points below work the same way.
		m_nMagicStone += val;
		m_nMagicStone = CalcUser.LimitMagicStone( m_nMagicStone );
	}

	public bool UseMagicStone( int val )
	{
		// Spending fails and changes nothing when the balance is short; for example, 30 stones
		// cannot pay 50.
		if ( HasMagicStone( val ) )
		{
			AddMagicStone( -val );
			return true;
		}
		return false;
	}

	//------------------------------------------------------------

	// ゲーム内通貨は足りていますか？
	public bool HasGameMoney( int val )
	{
		return m_nGameMoney >= val;
	}

	public void AddGameMoney( int val )
	{
		m_nGameMoney += val;
		m_nGameMoney = CalcUser.LimitGameMoney( m_nGameMoney );
	}

	public bool UseGameMoney( int val )
	{
		if ( HasGameMoney( val ) )
		{
			AddGameMoney( -val );
			return true;
		}
		return false;
	}

	//------------------------------------------------------------

	// フレンドポイントは足りていますか？
	public bool HasFriendPoint( int val )
	{
		return m_nFriendPoint >= val;
	}

	public void AddFriendPoint( int val )
	{
		m_nFriendPoint += val;
		m_nFriendPoint = CalcUser.LimitFriendPoint( m_nFriendPoint );
	}

	public bool UseFriendPoint( int val )
	{
		if ( HasFriendPoint( val ) )
		{
			AddFriendPoint( -val );
			return true;
		}
		return false;
	}

	//------------------------------------------------------------

	// 引数で与えた経験値で、レベルアップ可能な場合は、レベルアップする。
	// レベルアップし終えて、還流しうる余剰経験値を返す。
	public int AddExpForLevelUp( int exp )
	{
		// At maximum level all the experience is stored through AddExpDirect and 0 is returned, so
		// a caller that loops on the result stops.
		if ( CalcUser.IsLevelMax( m_nLevel ) )
		{
			AddExpDirect( exp );
			return 0;
		}

		// At most one level is gained per call, and the caller feeds the returned surplus back in.
		// For example, with CalcExp(L+1)=1000, m_nExp=900 and exp=250, necessaryExp is 100, the
		// level becomes L+1 and 150 is returned.
		int nextNecessaryExp = CalcUser.CalcExp( m_nLevel + 1 );
		int necessaryExp = nextNecessaryExp - m_nExp;
		// Keeps experience that is already past the next threshold from producing a negative
		// amount to add.
		if ( necessaryExp < 0 )
		{
			necessaryExp = 0;
		}

		if ( exp >= necessaryExp )
		{
			AddExpDirect( necessaryExp );
			exp -= necessaryExp;

			// Levelling up recomputes the maxima and refills stamina to the new maximum.
			m_nLevel ++;
			FixParameter();
			m_nStamina = m_nStaminaMax;
		}
		else
		{
			AddExpDirect( exp );
			exp = 0;
		}
		return exp;
	}

	//------------------------------------------------------------

	public bool CheckUserCode( string strUserCode )
	{
		// The converted long is cast to int and compared with the stored four-digit code.
		int v = (int)CalcUser.ConvUserCodeStringToLong( strUserCode );
		return (v == m_nUserCode);
	}

	public void SetFavoriteMonster( int monsterId )
	{
		m_nFavoriteMonsterId = monsterId;
	}

	private int AddExpDirect( int exp )
	{
		m_nExp += exp;
		m_nExp = CalcUser.LimitExp( m_nExp );
		return m_nExp;
	}

	public bool IsPlayer()
	{
		// Compares against the logged-in user id in APIAgent. Every leader monster and party
		// lookup in this class branches on this result.
		return (m_nId == APIAgent.Instance.userId);
	}

	public bool IsFriend()
	{
		return (m_nFriendFlag == 1);
	}

	public void SetFriend()
	{
		m_nFriendFlag = 1;
	}

	public void ResetFriend()
	{
		m_nFriendFlag = 0;
	}

	public bool IsFavorite()
	{
		return (m_nFavoriteFlag == 1);
	}

	public void SetFavorite()
	{
		m_nFavoriteFlag = 1;
	}

	public void ResetFavorite()
	{
		m_nFavoriteFlag = 0;
	}

	const int MaxMonster = 500;
	public bool AddMonsterMaxAdditional( int addVal )
	{
		// The limit is checked before adding, so a call made while m_nMonsterMax is under 500
		// succeeds whatever addVal is. The new maximum then comes from FixParameter.
		if ( m_nMonsterMax >= MaxMonster )
		{
			return false;
		}
		m_nMonsterMaxAdditional += addVal;
		FixParameter();
		return true;
	}

	/// <summary>
	/// プロフィールメッセージをセットします.
	/// </summary>
	public void SetMessage(string message) {
		m_oStrMessage = message;
	}
	
	//------------------------------------------------------------

	public void DumpLog() {
	}

	//------------------------------------------------------------
	// ユーザ情報クラスとの連携
	//------------------------------------------------------------

	public userData CreateUserData()
	{
		userData o = new userData();
		// Shares UpdateUserData, so a new object and a refreshed object receive the same fields.
		UpdateUserData( o );
		return o;
	}

	public void UpdateUserData( userData data )
	{
		data.UserId = m_nId;
		// Four zero-padded digits follow the prefix, so code 42 becomes "0000 0042".
		data.UserCode = "0000 "+m_nUserCode.ToString("0000");
		data.Lv = m_nLevel;
		data.Name = m_oStrName;
		data.Description = m_oStrMessage;
		data.StarPiece = m_nMagicStone;
		data.Stamina = m_nStamina;
		data.StaminaMax = m_nStaminaMax;
		// Total seconds until stamina is full, taken from GetTimeForStaminaRecovery.
		data.RecoverySec = GetTimeForStaminaRecovery();
		          
		data.Exp = m_nExp;
		data.Gamemoney = m_nGameMoney;
		data.FriendPoint = m_nFriendPoint;
		data.UnitLimitMax = m_nMonsterMax;
		data.FriendLimitMax = m_nFriendMax;
		data.PartyCostMax = m_nCostMax;

		data.LeaderUserMonsterId = m_nFavoriteMonsterId;

		data.FixTimeForStaminaRecovery();
	}

	//------------------------------------------------------------

	public void UpdateColosseumBp()
	{
		ColosseumBp obj = masterDataManager.Instance.colosseumQuestData.leagueBp;
		// Does nothing when the colosseum data has no leagueBp object. Otherwise it copies the BP
		// state and the total refill time into it.
		if ( obj == null ) return;
		obj.Bp = m_nBp;
		obj.BpMax = m_nBpMax;
		obj.RecoveryBpSec = GetTimeForBpRecovery();
		obj.FixTimeForBpRecovery();
	}

	//------------------------------------------------------------

	public void UpdateColosseumPromotionDeadline( bool isSetup = true )
	{
		ColosseumLeaguePromotionLimit obj = masterDataManager.Instance.colosseumQuestData.leaguePromitionLimit;
		if ( obj == null ) return;
		// isSetup true sets the deadline to 3600 seconds; false sets it to 0.
		obj.PromitionDeadlineSec = isSetup ? 3600 : 0;
		obj.FixtimeForPromotionDeadline();
	}

	//------------------------------------------------------------
	// for FriendList
	//------------------------------------------------------------

	public userData.FRIEND_STATUS GetFriendStatusForUserData()
	{
		// Checks run in priority order: the player first, then friendship with or without
		// favourite, then requests pending in either direction in the local friend manager, and
		// OTHER last.
		if ( IsPlayer() ) return userData.FRIEND_STATUS.PLAYER;
		if ( IsFriend() )
		{
			if ( IsFavorite() ) return userData.FRIEND_STATUS.FRIEND_FAVORITE;
			else return userData.FRIEND_STATUS.FRIEND;
		}
		LocalFriendMgr friendMgr = APIAgent.Instance.GetLocalFriendMgr();
		if ( friendMgr.SearchFriendRequest( m_nId ) != null ) return userData.FRIEND_STATUS.FRIEND_REQUEST;
		if ( friendMgr.SearchFriendRequested( m_nId ) != null ) return userData.FRIEND_STATUS.FRIEND_REQUESTED;
		return userData.FRIEND_STATUS.OTHER;
	}

	public int GetTimeForStaminaRecovery()
	{
		int t = 0;
		if ( m_nStamina < m_nStaminaMax )
		{
			// Each missing point after the one in progress costs a full period, plus whatever is
			// left on the current timer. Stamina 7 of 10 with 120 s on the timer gives
			// (10-7-1)*300 + 120 = 720 s. The result is 0 when full.
			t = ( m_nStaminaMax - m_nStamina - 1 ) * 5 * 60;
			t += (int)m_fTimerForStamina;
		}
		return t;
	}

	public int GetTimeForBpRecovery()
	{
		int t = 0;
		if ( m_nBp < m_nBpMax )
		{
			// Same formula with a 600 s period.
			t = ( m_nBpMax - m_nBp - 1 ) * 10 * 60;
			t += (int)m_fTimerForBp;
		}
		return t;
	}

	public int GetTimeForDuelPointRecovery()
	{
		int t = 0;
		if ( m_nDuelPoint < m_nDuelPointMax )
		{
			// Same formula with a 60 s period.
			t = ( m_nDuelPointMax - m_nDuelPoint - 1 ) * 1 * 60;
			t += (int)m_fTimerForDuelPoint;
		}
		return t;
	}

	//------------------------------------------------------------

	public userFriendData CreateUserFriendData()
	{
		userFriendData o = new userFriendData();

		o.UserId = m_nId;
		o.UserName = m_oStrName;
		o.Description = m_oStrMessage;
		o.UserLevel = m_nLevel;
		o.LoginTime = "3日前";
		o.LoginTimeSort = 4320;
		o.IsFavorite = IsFavorite();

		userMonsterData m = new userMonsterData();
		// The player's leader comes from their owned monster data through m_nFavoriteMonsterId.
		// Other users get a new LocalMonsterData built from the leader master id.
		if ( IsPlayer() )
		{
			m = GetLeaderMonsterIfPlayer();
		}
		else
		{
			int monsterMasterId = GetLeaderMonsterMasterId();
			var paramMon = new LocalMonsterData( monsterMasterId, 1, 1 );
			m = paramMon.CreateUserMonsterData();
		}
		o.LeaderMonster = m;

		return o;
	}

	//------------------------------------------------------------

	public DungeonFellowListItem CreateDungeonFellowListItem()
	{

		DungeonFellowListItem o = new DungeonFellowListItem();

		o.UserId = m_nId;
		o.UserName = m_oStrName;
		o.Description = m_oStrMessage;
		o.UserLevel = m_nLevel;
		o.FriendFlg = IsFriend() ? 1 : 0;
		// Friends give 20 points and other users give 10.
		o.FriendPoint = IsFriend() ? 20 : 10;
		o.LoginTime = "3日前";
		o.LoginTimeSort = 4320;

		// Friends whose level is not a multiple of 3 get 0 points and random reset times, so a
		// level-7 friend gets 0 while a level-9 friend keeps 20. Range excludes its upper bound,
		// so minutes run 5 to 1439 and the next reset runs 60 to 1799.
		if ( IsFriend() && (m_nLevel%3) != 0 )
		{
			o.FriendPoint = 0;
			o.ResetTimeInMinute = UnityEngine.Random.Range( 5, 24*60 );
			o.ResetTimeForNext = UnityEngine.Random.Range( 60, 30*60 );
		}

		userMonsterData m = new userMonsterData();
		if ( IsPlayer() )
		{
			m = GetLeaderMonsterIfPlayer();
		}
		else
		{
			int monsterMasterId = GetLeaderMonsterMasterId();
			var paramMon = new LocalMonsterData( monsterMasterId, 1, 1 );
			m = paramMon.CreateUserMonsterData();
		}
		o.LeaderMonster = m;

		return o;
	}

	//------------------------------------------------------------

	public ProfileDetailData CreateProfileDetailData( int commentNum )
	{

		ProfileDetailData o = new ProfileDetailData();

		o.Type = GetFriendStatusForUserData();
		o.UserId = m_nId;
		o.UserIdForDisp = "0000 "+m_nUserCode.ToString("0000");
		o.Name = m_oStrName;
		o.Level = m_nLevel;
		o.Exp = m_nExp;
		o.Message = m_oStrMessage;

		o.LeaderMonsterData = GetLeaderMonster();
		// For the player, these fields are read straight from whatever getMonsterData returned for
		// the favourite id.
		o.LeaderMonsterMasterId = o.LeaderMonsterData.MonsterId;
		o.LeaderMonsterLevel = o.LeaderMonsterData.Level;
		o.LoginTime = "3日前";
		o.LoginTimeSort = 4320;
		o.IsFriend = IsFriend();
		o.IsFavorite = IsFavorite();
		o.CommentNum = commentNum;

		o.QuestClearNum = 9999;
		// Gives 1 to 6 from the id; for example, id 100 gives 5.
		o.PuzzleRank = 1+m_nId%6;
		o.QuestLatestWorldId = 2;
		o.QuestMaxChainNum = 999;
		o.QuestMaxDamage = 999999;
		o.QuestStarNum = 9999;
		o.QuestTotalStarNum = 9999;
		o.EndlessMaxFloor = 99;

		if ( IsPlayer() )
		{
			// プレイヤのパーティ情報
			userMonsterPartyData pd = masterDataManager.Instance.userMonster.getMonsterPartyData( 1 );
			// The player's profile always shows party 1 of their own data.
			o.MonsterMasterIds = pd.GetMonsterMasterIds();
		}
		else
		{
			// サーバデータのパーティ情報
			o.MonsterMasterIds = Misc.DuplicateData( m_naPartyMonsterMasterIds );
		}

		// Derived from the id: id 100 gives 1000 + 51*1 + 13*33 = 1480.
		o.BattlePower = 1000 + 51*(m_nId%33) + 13*(m_nId%67);
		o.IsViewCollection = is_view_collection;

		return o;
	}

	//------------------------------------------------------------

	public ProfileCommentListItem CreateProfileCommentListItem()
	{
		ProfileCommentListItem o = new ProfileCommentListItem() {
			CommentId = m_nId,
			NewFlg = 0,
			UserId = m_nId,
			Name = m_oStrName,
			Comment = "ダミーコメント："+m_oStrName,
			RecieveTime = "2013/11/11 11:11",
			LeaderMonsterMasterId = GetLeaderMonsterMasterId(),
		};
		return o;
	}

	//------------------------------------------------------------

	public ProfilePlayData CreateProfilePlayData()
	{

		ProfilePlayData o = new ProfilePlayData();

		if ( IsPlayer() )
		{
			// プレイヤのパーティ情報
			userMonsterPartyData pd = masterDataManager.Instance.userMonster.getMonsterPartyData( 1 );
			o.MonsterMasterIds = pd.GetMonsterMasterIds();
			o.MonsterLevels = pd.GetMonsterLevels();
		}
		else
		{
			// サーバデータのパーティ情報
			o.MonsterMasterIds = Misc.DuplicateData( m_naPartyMonsterMasterIds );
			// Non-player users get five level-1 entries whatever the length of the party array.
			o.MonsterLevels = new int[]{1,1,1,1,1};
		}

		o.Level = m_nLevel;
		o.Exp	= m_nExp;

		o.PuzzleTechnique = 5;
		o.QuestClearNum = 9999;
		o.QuestLatestWorldId = 2;
		o.QuestMaxChainNum = 999;
		o.QuestMaxDamage = 999999;
		o.QuestStarNum = 9999;
		o.QuestTotalStarNum = 9999;
		o.OtherShakeNum = 99999;
		o.OtherShakeUserNum = 9999;
		o.OtherTotalPlayTime = 60 * 60 * 9999;
		o.EndlessMaxFloor = 99;
		o.AdventDefeatNum = 99;

		List<LocalUserData> userList = APIAgent.Instance.GetLocalUserList();

		const int max = 5;
		ProfilePlayDataFellowListItem[] arr = new ProfilePlayDataFellowListItem[ max ];
		// Each of the five slots picks a random user from the local list and rejects only this
		// user, so the same other user can fill several slots. FellowTime runs from 1 to 5 hours.
		for ( int i = 0; i < max; i ++ )
		{
			LocalUserData user = null;
			while( user == null )
			{
				user = userList[ UnityEngine.Random.Range( 0, userList.Count ) ];
				if ( user.m_nId == m_nId ) user = null;
			}

			var item = new ProfilePlayDataFellowListItem();
			item.UserId = user.m_nId;
			item.Name = user.m_oStrName;
			item.Level = user.m_nLevel;
			item.FellowTime = (1+i).ToString()+"時間前";
			item.LeaderMonsterId = user.GetLeaderMonsterMasterId();
			arr[ i ] = item;
		}
		o.QuestClientFellowItems = arr;

		return o;
	}

	//------------------------------------------------------------

	public ProfileFavoriteUserListItem CreateProfileFavoriteUserListItem()
	{
		var o = new ProfileFavoriteUserListItem();
		o.UserId = m_nId;
		o.UserName = m_oStrName;
		o.Description = m_oStrMessage;
		o.Level = m_nLevel;
		userMonsterData m;
		if ( IsPlayer() )
		{
			m = GetLeaderMonsterIfPlayer();
		}
		else
		{
			int monsterMasterId = GetLeaderMonsterMasterId();
			var paramMon = new LocalMonsterData( monsterMasterId, 1, 1 );
			m = paramMon.CreateUserMonsterData();
		}
		o.LeaderMonster = m;
		o.LoginTime = "3日前";
		o.LoginTimeSort = 4320;
		return o;
	}

	//------------------------------------------------------------

	public DungeonRankingListItem CreateDungeonRankingItem( int rank, bool isRank = true )
	{
		// isRank picks which stored value is reported as Score: m_nDummyScore when true,
		// m_nDummyFloor otherwise.
		return new DungeonRankingListItem() {
			UserId = m_nId,
			UserName = m_oStrName,
			Score = isRank ? m_nDummyScore : m_nDummyFloor,
			Rank = rank,
			Level = m_nLevel,
			LeaderMonsterId = GetLeaderMonsterMasterId(),
		};
	}

	//------------------------------------------------------------

	private userMonsterData GetLeaderMonsterIfPlayer()
	{
		// Returns null for non-players; for the player it returns whatever getMonsterData gives
		// for the favourite id.
		if ( IsPlayer() )
		{
			userMonsterData o = masterDataManager.Instance.userMonster.getMonsterData( m_nFavoriteMonsterId );
			return o;
		}
		return null;
	}

	//------------------------------------------------------------

	private userMonsterData GetLeaderMonster()
	{
		userMonsterData o;
		if ( IsPlayer() )
		{
			o = masterDataManager.Instance.userMonster.getMonsterData( m_nFavoriteMonsterId );
		}
		else
		{
			o = new userMonsterData();
			o.MonsterId = m_nFavoriteMonsterId;
			o.Level = 1;
			o.Exp = 0;
			o.ActionSkillLevel = 1;
		}
		return o;
	}

	public int GetLeaderMonsterMasterId()
	{
		if ( IsPlayer() )
		{
			userMonsterData m = GetLeaderMonsterIfPlayer();
			if ( m != null )
			{
				return m.MonsterId;
			}
			// Falls back to master id 1 when the player's favourite monster is not found.
			return 1;
		}
		return m_nFavoriteMonsterId;
	}

	public int GetLeaderMonsterLevel()
	{
		if ( IsPlayer() )
		{
			userMonsterData m = GetLeaderMonsterIfPlayer();
			if ( m != null )
			{
				return m.Level;
			}
			return 1;
		}
		// Leaders of non-player users are reported as level 1, matching the level-1 monsters the
		// Create methods build for them.
		return 1;
	}

	//------------------------------------------------------------
	// 保存・復元関連
	//------------------------------------------------------------
	public override bool LoadDataString( string strData )
	{
		// Fields are popped in exactly the order GetDataString pushes them. Adding or moving a
		// field in one method without the other shifts every later value.
		SetStringData( strData );
		m_nId = PopInt();
		m_nUserCode = PopInt();
		m_oStrName = PopString();
		m_oStrMessage = PopString();
		m_nLevel = PopInt();
		m_nStamina = PopInt();
		m_nStaminaMax = PopInt();
		m_nDuelPoint = PopInt();
		m_nDuelPointMax = PopInt();
		m_nMagicStone = PopInt();
		m_nGameMoney = PopInt();
		m_nFriendPoint = PopInt();
		m_nExp = PopInt();
		m_nNextLevelExp = PopInt();
		m_nCurLevelExp = PopInt();
		m_nCostMax = PopInt();
		m_nFriendMax = PopInt();
		m_nFriendFlag = PopInt();
		m_nFavoriteFlag = PopInt();
		m_nMonsterMax = PopInt();
		m_nMonsterMaxAdditional = PopInt();
		m_nFavoriteMonsterId = PopInt();
		m_fTimerForStamina = PopFloat();
		m_fTimerForDuelPoint = PopFloat();
		m_naPartyMonsterMasterIds = PopIntArray();
		m_nDummyScore = PopInt();
		m_nDummyFloor = PopInt();
		ResetWork();
		return true;
	}
	public override string GetDataString()
	{
		ResetWork();
		// This push order is the format LoadDataString reads back; keep both lists identical.
		PushData( m_nId );
		PushData( m_nUserCode );
		PushData( m_oStrName );
		PushData( m_oStrMessage );
		PushData( m_nLevel );
		PushData( m_nStamina );
		PushData( m_nStaminaMax );
		PushData( m_nDuelPoint );
		PushData( m_nDuelPointMax );
		PushData( m_nMagicStone );
		PushData( m_nGameMoney );
		PushData( m_nFriendPoint );
		PushData( m_nExp );
		PushData( m_nNextLevelExp );
		PushData( m_nCurLevelExp );
		PushData( m_nCostMax );
		PushData( m_nFriendMax );
		PushData( m_nFriendFlag );
		PushData( m_nFavoriteFlag );
		PushData( m_nMonsterMax );
		PushData( m_nMonsterMaxAdditional );
		PushData( m_nFavoriteMonsterId );
		PushData( m_fTimerForStamina );
		PushData( m_fTimerForDuelPoint );
		PushData( m_naPartyMonsterMasterIds );
		PushData( m_nDummyScore );
		PushData( m_nDummyFloor );

		return m_oStrData;
	}
}
