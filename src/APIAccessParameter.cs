/*
 * Holds request inputs for many features in one object made only of public fields, with no logic
 * of its own. Fields that are never set keep the type defaults of zero, null or false. A filled
 * object is what APIAccessPrecheck.Precheck receives with a request id, and what APIAccessReserve
 * and APIAccessStash hold for a request. The nested enums and constants give names to values that
 * some of the int fields take.
 */
using UnityEngine;

public class APIAccessParameter
{
	public string	m_oStrNewPlayerName;
	public int		m_nItemIdForConsume;
	public int		m_nItemNumForConsume;
	public int		m_nPresentRecieveType;
	/// <summary>
	/// Stays null until a caller assigns an array, and so does every other array field here.
	/// </summary>
	public int[]	m_naPresentRecieveIds;
	public int		m_nAlbumPresentRewardId;
	public string	m_oStrTransferCode;
	public string	m_oStrTransferUserCode;
	public string	m_oStrPreRegisterCode;
	public int		m_nTransferUserId;
	public int		m_nMonsterTargetId;
	public int		m_nMonsterIdForFusionPartner;
	public int[]	m_naMonsterIdsForConsume;
	public int		m_nMonsterAlbumUserId;	// 0で自管理、1以上で相手の情報.
	public int		m_nMonsterPartyDefaultNo;
	public int[]	m_naMonsterPartyNos;
	/// <summary>
	/// Jagged array: the outer array and each inner array may be null or of different lengths, so
	/// code reading it must check each level.
	/// </summary>
	public int[][]	m_naaMonsterIdsForPartys;
	public int		m_nMonsterFavoriteFlag;

	/// <summary>
	/// Jagged like m_naaMonsterIdsForPartys, so each floor's inner array can hold a different
	/// number of ids.
	/// </summary>
	public int[][]		m_naaPvpMyFloorUserMonsterIds;
	public int			m_nPvpUserId;
	public int			m_nPvpDeckNo;
	public int			m_nPvpReachFloor;
	public int			m_nPvpBeatMonsterNum;
	public int[][]		m_naaPvpDefeatMonsterFlags;

	public int			m_nCoopTargetQustMasterId;
	public int			m_nCoopTargetTeamId;
	public int			m_nCoopTargetPartyNo;

	public int			m_nShakeMonsterTargetUserId;
	public int			m_nShakeMonsterHistoryId;

	public int		m_nWorldId;
	public int		m_nWorldDungeonIdForStart;
	public int		m_nWorldDeckNoForStart;
	public int		m_nWorldFellowUserIdForStart;
	public int		m_nWorldDungeonBattleResult;
	public int		m_nWorldDungeonBattleScore;
	public int		m_nWorldDungeonBattleMaxChain;
	public int		m_nWorldDungeonBattleMaxDamage;
	public int		m_nWorldDungeonBattleFloorReached;
	public int		m_nWorldDungeonIdForRanking;
	public int		m_nWorldRewardStarNum;
	public int[]	m_naWorldDungeonLogCounts;
	public int[]	m_naWorldDungeonLogScores;	// クリア時のスコア.

	/// <summary>
	/// Members take values 0 to 17 in order, so MAX is 18 and equals the count of real entries,
	/// which makes it usable as an array length with these members as indices.
	/// </summary>
	public enum PUZZLE_LOG_COUNT{
		PIECE,
		BOMB,
		CHAIN,
		TURN,
		CONTINUE			,// コンティニュー回数
		SKILL_ID			,// 使用スキルのID
		SKILL_USE_NUM		,// 使用回数
		ENEMY_DAMAGE		,// 敵に与えたダメージ
		PLAYER_DAMAGE		,// 自分に受けたダメージ
		PLAYER_RECOVER		,// 自分の回復量
		ENEMY_DAMAGE_RECOVER	,// 敵の回復量
		ATTACK_TOTAL_DAMAGE	,// ATTACK総ダメージ
		PLAYER_TOTAL_DAMAGE	,// PlAYER総ダメージ
		BOMB_BOMB,
		RAINBOW_BOMB,
		RAINBOW_RAINBOW,
		TURN_KILL			,//1ターンで倒した敵の数
		CLEAR_NUM			,// おじゃま　クリア数

		MAX,
	};

	/// <summary>
	/// A shorter list in which MAX is 12. A member with the same name as one in PUZZLE_LOG_COUNT
	/// can hold a different number: ATTACK_TOTAL_DAMAGE is 5 here but 11 there. Casting an int
	/// index from one enum to the other therefore changes its meaning.
	/// </summary>
	public enum PUZZLE_LOG_DETAIL{
		PIECE,
		BOMB,
		CHAIN,
		TURN,
		CONTINUE			,// コンティニュー回数
		ATTACK_TOTAL_DAMAGE	,// ATTACK総ダメージ
		PLAYER_TOTAL_DAMAGE	,// PlAYER総ダメージ
		BOMB_BOMB,
		RAINBOW_BOMB,
		RAINBOW_RAINBOW,
		TURN_KILL			,//1ターンで倒した敵の数
		CLEAR_NUM			,// おじゃま
		
		MAX,
	};

	public int		m_nStartId;
	public int		m_nContinueCount;

	public int		m_nGachaId;
	public int		m_nGachaPlayNum;
	public int		m_nGachaPrice;
	public int		m_nGachaPriceType;

	public int		m_nFriendTargetUserId;
	public int[]	m_naFriendTargetUserIds;
	/// <summary>
	/// Typed with PlayerFriendData enums instead of int, unlike most fields. An unset value is the
	/// enum's zero value.
	/// </summary>
	public PlayerFriendData.LIST_TYPE		m_nFriendListType;
	public PlayerFriendData.RESPONSE_TYPE	m_nFriendResponseType;
	public string							m_oStrFriendCodeForSearch;

	public int		m_nShopAssetIdForPurchase;
	public int		m_nShopAssetIdForExchange;
	public int		m_nShopAgeType;

	public int		m_nProfileTargetUserId;
	public int		m_nProfileTargetMonsterId;
	public int		m_nProfileTargetUserMonsterId;
	public string	m_oStrProfileMessage;
	public string	m_oStrProfileComment;
	/// <summary>
	/// Stored as int, so a PUT_PROFILE_FAVORITE_SET_TYPE value must be cast with (int) when it is
	/// assigned.
	/// </summary>
	public int		m_nProfileFavoriteSetType;
	/// <summary>
	/// Takes one of the PROFILE_FAVORITE_SET_UPDATE_ID constants, which are plain ints, so no cast
	/// is needed.
	/// </summary>
	public int		m_nProfileFavoriteSetUpdateType;
	/// <summary>m_nProfileFavoriteSetType（isDeleteFlg として送る）: 0 = お気に入り登録, 1 = 解除</summary>
	public enum PUT_PROFILE_FAVORITE_SET_TYPE { ON = 0, OFF = 1 };
	/// <summary>m_nProfileFavoriteSetUpdateType: 設定のあとに取り直す情報（DETAIL = プロフィールトップ, NO_UPDATE = なし（お気に入り一覧から開いたとき）, FAVORITE_LIST = お気に入り一覧, ALL = 両方）</summary>
	public static class PROFILE_FAVORITE_SET_UPDATE_ID { public const int DETAIL = 0; public const int NO_UPDATE = 1; public const int FAVORITE_LIST = 2; public const int ALL = 3; }
	public int		m_nProfileCommentId;

	public int		m_nTutorialStep;

	public int		m_nColosseumPvpUserId;
	public int		m_nColosseumLeagueUserId;
	public int[]	m_naColosseumMonsterIdsForPartys;
	public ColosseumLeagueDisplayMonsterDeck	m_naColosseumMonsterDeck;
	public int		m_nColosseumReplayId;
	public ColosseumQuestData.RANKING_TYPE	m_nColosseumRankingType;
	
	public int		m_nGuerrilaDungeonId;

	public int	m_version;
	
	// パネルミッション.
	public int		m_nPanelMissionId;
	
	// マルチ.
	public string	m_oStrMultiRoomComment;
	/// <summary>
	/// Defaults to false, so user info is only flagged for update when a caller sets it to true.
	/// </summary>
	public bool		m_bUpdateUserInfo;
	public int		m_nMultiExchangeId;
	public int[]	m_nMultiDebugAddItemId;
	public int[]	m_nMultiDebugAddItemNum;

	public int		m_nMultiRoomNumber;
	public int		m_nMultiRoomPolicy;
	public int		m_nMultiRecruitmentPolicy;
	public int		m_nMultiDungeonLevel;
	public int		m_nMultiIsShowClearedQuest;
}
