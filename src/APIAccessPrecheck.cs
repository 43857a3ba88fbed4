/*
 * Maps a numeric request id to the precheck routine for that request and returns whatever the
 * routine reports. Routines are grouped by feature class, and each one receives the same request
 * and parameter object. The switch only chooses which routine runs. An id with no case, and the
 * reserved id 9900, leave the result at null.
 */
using UnityEngine;

public class APIAccessPrecheck
{
	/// <summary>
	/// Each case assigns and then breaks, so one precheck at most runs for an id. Because the
	/// result starts as null and there is no default branch, an unknown id such as 600 returns null
	/// without any check. A new request id needs its own case here, or its precheck never runs
	/// through this method.
	/// </summary>
	public static CheckDataErrorItem Precheck( APIRequest request, int id, APIAccessParameter param )
	{
		// The initial null is what comes back for every id that matches no case.
		CheckDataErrorItem result = null;

		switch( id )
		{
		// System.
		case 500: result = APIAccessForSystem.precheck_START					( request, param ); break;
		// System ids run from 500 to 525 and all of them route to APIAccessForSystem.
		case 501: result = APIAccessForSystem.precheck_GET_PLAYER_INFO			( request, param ); break;
		case 502: result = APIAccessForSystem.precheck_GET_MONSTER_INFO			( request, param ); break;
		case 503: result = APIAccessForSystem.precheck_GET_PLAYER_AND_MONSTER_INFO	( request, param ); break;
		case 504: result = APIAccessForSystem.precheck_SET_OPTION				( request, param ); break;
		case 505: result = APIAccessForSystem.precheck_SET_USER_NAME			( request, param ); break;
		case 506: result = APIAccessForSystem.precheck_LOGIN					( request, param ); break;
		case 507: result = APIAccessForSystem.precheck_GET_MY_PAGE_STATUS		( request, param ); break;
		case 508: result = APIAccessForSystem.precheck_ADD_MONSTER_MAX			( request, param ); break;
		case 509: result = APIAccessForSystem.precheck_GET_INFORMATION_LIST		( request, param ); break;
		case 510: result = APIAccessForSystem.precheck_GET_PRESENT_LIST			( request, param ); break;
		case 511: result = APIAccessForSystem.precheck_RECIEVE_PRESENT			( request, param ); break;
		case 512: result = APIAccessForSystem.precheck_GET_ALBUM_PRESENT_LIST	( request, param ); break;
		case 513: result = APIAccessForSystem.precheck_RECIEVE_ALBUM_PRESENT	( request, param ); break;
		case 514: result = APIAccessForSystem.precheck_GET_MASTER_DATA_INFO		( request, param ); break;
		case 515: result = APIAccessForSystem.precheck_GET_ASSET_BUNDLE_INFO_VOLATILE		( request, param ); break;
		case 516: result = APIAccessForSystem.precheck_GET_ASSET_BUNDLE_INFO_FOR_FIRST		( request, param ); break;
		// 525 sits between 516 and 517 instead of at the end. A switch matches each label by
		// value, so the order of cases has no effect, and placing the asset bundle queries
		// together changes nothing.
		case 525: result = APIAccessForSystem.precheck_GET_ASSET_BUNDLE_INFO_FOR_SEPARATE	( request, param ); break;
		case 517: result = APIAccessForSystem.precheck_RECOVER_STAMINA_ALL		( request, param ); break;
		case 518: result = APIAccessForSystem.precheck_GET_TRANSFER_CODE		( request, param ); break;
		case 519: result = APIAccessForSystem.precheck_SEND_TRANSFER_CODE		( request, param ); break;
		case 520: result = APIAccessForSystem.precheck_SEND_PRE_REGISTER_CODE	( request, param ); break;
		case 521: result = APIAccessForSystem.precheck_GET_HELP_LIST			( request, param ); break;
		case 522: result = APIAccessForSystem.precheck_GET_STAR_PIECE_INFO		( request, param ); break;
		case 523: result = APIAccessForSystem.precheck_GET_COMPASS_SUPPORT_URL	( request, param ); break;
		case 524: result = APIAccessForSystem.precheck_SET_USER_NAME_AND_MESSAGE	( request, param ); break;

		// Monster.
		case 1000: result = APIAccessForMonster.precheck_SELL					( request, param ); break;
		// Monster ids 1000 to 1010 route to APIAccessForMonster. Ids 1013 and 1014 fall in this
		// numeric range but are handled further down by colosseum prechecks.
		case 1001: result = APIAccessForMonster.precheck_POWER_UP				( request, param ); break;
		case 1002: result = APIAccessForMonster.precheck_EVOLUTION				( request, param ); break;
		case 1003: result = APIAccessForMonster.precheck_FUSION					( request, param ); break;
		case 1004: result = APIAccessForMonster.precheck_SET_PARTY_ALL			( request, param ); break;
		case 1005: result = APIAccessForMonster.precheck_GET_ALBUM				( request, param ); break;
		case 1006: result = APIAccessForMonster.precheck_GET_ALBUM_FOR_OTHER	( request, param ); break;
		case 1007: result = APIAccessForMonster.precheck_GET_DROP_INFO			( request, param ); break;
		case 1008: result = APIAccessForMonster.precheck_SKILL_POWER_UP			( request, param ); break;
		case 1009: result = APIAccessForMonster.precheck_SET_ENDLESS_PARTY_ALL	( request, param ); break;
		case 1010: result = APIAccessForMonster.precheck_SET_FAVORITE			( request, param ); break;
		
		// Shake Monster.
		case 1300: result = APIAccessForShakeMonster.precheck_SEND_REQUEST			( request, param ); break;
		// Shake monster ids 1300 to 1310 all route to APIAccessForShakeMonster.
		case 1301: result = APIAccessForShakeMonster.precheck_SELECT_USER			( request, param ); break;
		case 1302: result = APIAccessForShakeMonster.precheck_WAIT_RESULT			( request, param ); break;
		case 1303: result = APIAccessForShakeMonster.precheck_GET_USER_HISTORY_LIST	( request, param ); break;
		case 1304: result = APIAccessForShakeMonster.precheck_GET_MONSTER_HISTORY_LIST( request, param ); break;
		case 1305: result = APIAccessForShakeMonster.precheck_GET_MONSTER_HISTORY_DETAIL(request, param ); break;
		case 1306: result = APIAccessForShakeMonster.precheck_GET_TOP_INFO			( request, param ); break;
		case 1307: result = APIAccessForShakeMonster.precheck_GET_ALBUM				( request, param ); break;
		case 1308: result = APIAccessForShakeMonster.precheck_GET_REWARD_LIST		( request, param ); break;
		case 1309: result = APIAccessForShakeMonster.precheck_ADJUST_AFTER_SHAKE	( request, param ); break;
		case 1310: result = APIAccessForShakeMonster.precheck_CANCEL				( request, param ); break;

		// World.
		case 1400: result = APIAccessForWorld.precheck_DUNGEON_START	( request, param ); break;
		// World ids run from 1400 to 1425 with gaps. 1411 and 1414 have no case, so they return
		// null like any unmatched id.
		case 1401: result = APIAccessForWorld.precheck_DUNGEON_RESULT	( request, param ); break;
		case 1402: result = APIAccessForWorld.precheck_GET_FELLOW_LIST	( request, param ); break;
		case 1403: result = APIAccessForWorld.precheck_GET_RANKING_LIST	( request, param ); break;
		case 1404: result = APIAccessForWorld.precheck_GET_MONSTER_RANKING_LIST	( request, param ); break;
		case 1405: result = APIAccessForWorld.precheck_GET_DUNGEON_INFO			( request, param ); break;
		case 1406: result = APIAccessForWorld.precheck_GET_DAILY_DUNGEON_INFO	( request, param ); break;
		case 1407: result = APIAccessForWorld.precheck_DUNGEON_CONTINUE			( request, param ); break;
		case 1408: result = APIAccessForWorld.precheck_RECIEVE_STAR_REWARD		( request, param ); break;
		case 1409: result = APIAccessForWorld.precheck_GET_EVENT_DUNGEON_INFO	( request, param ); break;
		case 1410: result = APIAccessForWorld.precheck_EVENT_DUNGEON_START		( request, param ); break;
		case 1412: result = APIAccessForWorld.precheck_GET_ENDLESS_DUNGEON_INFO	( request, param ); break;
		case 1413: result = APIAccessForWorld.precheck_ENDLESS_DUNGEON_START	( request, param ); break;
		case 1415: result = APIAccessForWorld.precheck_GET_ENDLESS_RANKING_LIST	( request, param ); break;
		case 1416: result = APIAccessForWorld.precheck_GET_ENDLESS_HISTORY_LIST	( request, param ); break;
		case 1417: result = APIAccessForWorld.precheck_DUNGEON_ADVENT_START		( request, param ); break;
		case 1418: result = APIAccessForWorld.precheck_DUNGEON_ADVENT_RESULT	( request, param ); break;
		case 1419: result = APIAccessForWorld.precheck_GET_GUERRILLA_DUNGEON_INFO( request, param ); break;
		case 1420: result = APIAccessForWorld.precheck_GUERRILLA_DUNGEON_START	( request, param ); break;
		case 1421: result = APIAccessForWorld.precheck_GUERRILLA_DUNGEON_RESULT	( request, param ); break;
		case 1422: result = APIAccessForWorld.precheck_DUNGEON_RESUME			( request, param ); break;
		case 1423: result = APIAccessForWorld.precheck_GET_MULTI_INFO			( request, param ); break;
		case 1424: result = APIAccessForWorld.precheck_START_MULTI_DUNGEON		( request, param ); break;
		// 1425 calls the same precheck_GET_MULTI_INFO as 1423, so any rule added to that routine
		// applies to both ids.
		case 1425: result = APIAccessForWorld.precheck_GET_MULTI_INFO			( request, param ); break;

		// Gacha.
		case 1500: result = APIAccessForGacha.precheck_GET_LIST					( request, param ); break;
		// Gacha ids 1500 to 1502 route to APIAccessForGacha.
		case 1501: result = APIAccessForGacha.precheck_PLAY						( request, param ); break;
		case 1502: result = APIAccessForGacha.precheck_GET_HISTORY_LIST			( request, param ); break;

		// Friend.
		case 1600: result = APIAccessForFriend.precheck_GET_LIST				( request, param ); break;
		// Friend ids run from 1600 to 1614. The shake steps 1611 to 1614 use friend routines of
		// their own, separate from the shake monster routines at 1301 to 1310.
		case 1601: result = APIAccessForFriend.precheck_REQUEST					( request, param ); break;
		case 1602: result = APIAccessForFriend.precheck_RESPONSE				( request, param ); break;
		case 1603: result = APIAccessForFriend.precheck_CANCEL_REQUEST			( request, param ); break;
		case 1604: result = APIAccessForFriend.precheck_REMOVE					( request, param ); break;
		case 1605: result = APIAccessForFriend.precheck_SEARCH_BY_ID			( request, param ); break;
		case 1606: result = APIAccessForFriend.precheck_SEARCH_BY_SHAKE			( request, param ); break;
		case 1607: result = APIAccessForFriend.precheck_GET_LIST_ALL			( request, param ); break;
		case 1608: result = APIAccessForFriend.precheck_SEARCH_BY_AUTO			( request, param ); break;
		case 1609: result = APIAccessForFriend.precheck_REQUEST_AT_ONCE			( request, param ); break;
		case 1610: result = APIAccessForFriend.precheck_GET_STATUS				( request, param ); break;
		case 1611: result = APIAccessForFriend.precheck_SHAKE_SELECT_USER		( request, param ); break;
		case 1612: result = APIAccessForFriend.precheck_SHAKE_WAIT_RESULT		( request, param ); break;
		case 1613: result = APIAccessForFriend.precheck_SHAKE_CANCEL			( request, param ); break;
		case 1614: result = APIAccessForFriend.precheck_SHAKE_ADJUST_AFTER_SHAKE( request, param ); break;

		// Shop.
		case 1700: result = APIAccessForShop.precheck_GET_LIST					( request, param ); break;
		// Shop ids 1700 to 1703 route to APIAccessForShop.
		case 1701: result = APIAccessForShop.precheck_DUMMY_PURCHASE			( request, param ); break;
		case 1702: result = APIAccessForShop.precheck_EXCHANGE					( request, param ); break;
		case 1703: result = APIAccessForShop.precheck_CHECK_AGE					( request, param ); break;

		// Profile.
		case 1800: result = APIAccessForProfile.precheck_GET_TOP				( request, param ); break;
		// Profile ids 1800 to 1811 route to APIAccessForProfile.
		case 1801: result = APIAccessForProfile.precheck_GET_DETAIL				( request, param ); break;
		case 1802: result = APIAccessForProfile.precheck_GET_COMMENT_LIST		( request, param ); break;
		case 1803: result = APIAccessForProfile.precheck_SET_MESSAGE			( request, param ); break;
		case 1804: result = APIAccessForProfile.precheck_SEND_COMMENT			( request, param ); break;
		case 1805: result = APIAccessForProfile.precheck_SET_FAVORITE			( request, param ); break;
		case 1806: result = APIAccessForProfile.precheck_REMOVE_COMMENT			( request, param ); break;
		case 1807: result = APIAccessForProfile.precheck_SET_LEADER_MONSTER		( request, param ); break;
		case 1808: result = APIAccessForProfile.precheck_GET_PLAY_DATA			( request, param ); break;
		case 1809: result = APIAccessForProfile.precheck_GET_FAVORITE_LIST		( request, param ); break;
		case 1810: result = APIAccessForProfile.precheck_GET_FAVORITE_MONSTER_LIST	( request, param ); break;
		case 1811: result = APIAccessForProfile.precheck_SET_FAVORITE_MONSTER_LIST	( request, param ); break;

		// Tutorial.
		case 1900: result = APIAccessForTutorial.precheck_SET_STEP				( request, param ); break;
		// Tutorial ids 1900 and 1901 route to APIAccessForTutorial.
		case 1901: result = APIAccessForTutorial.precheck_END					( request, param ); break;

		// Colosseum.
		case 2000: result = APIAccessForColosseum.precheck_GET_INFO				( request, param ); break;
		// Colosseum ids run from 2000 to 2021 but are not all in numeric order here. The value of
		// each label decides the routing, not where the case is placed.
		case 2001: result = APIAccessForColosseum.precheck_PVP_GET_INFO			( request, param ); break;
		case 2002: result = APIAccessForColosseum.precheck_PVP_START			( request, param ); break;
		case 2003: result = APIAccessForColosseum.precheck_PVP_RESULT			( request, param ); break;
		case 2004: result = APIAccessForColosseum.precheck_PVP_SEARCH_BY_SHAKE	( request, param ); break;
		case 2005: result = APIAccessForColosseum.precheck_PVP_SHAKE_SELECT_USER( request, param ); break;
		case 2006: result = APIAccessForColosseum.precheck_PVP_SHAKE_WAIT_RESULT( request, param ); break;
		case 2007: result = APIAccessForColosseum.precheck_PVP_SHAKE_CANCEL		( request, param ); break;
		case 2008: result = APIAccessForColosseum.precheck_PVP_GET_HISTORY		( request, param ); break;
		case 2009: result = APIAccessForColosseum.precheck_LEAGUE_GET_INFO		( request, param ); break;
		case 2010: result = APIAccessForColosseum.precheck_LEAGUE_SEARCH_BY_AUTO( request, param ); break;
		case 2011: result = APIAccessForColosseum.precheck_LEAGUE_SELECT_USER	( request, param ); break;
		// 2017 appears before 2012. As with 525 above, this order does not change which routine an
		// id reaches.
		case 2017: result = APIAccessForColosseum.precheck_LEAGUE_REPLAY		( request, param ); break;
		case 2012: result = APIAccessForColosseum.precheck_LEAGUE_GET_HISTORY	( request, param ); break;
		// 1013 and 1014 dispatch to the colosseum league party setters even though their numbers
		// sit in the monster range. Searching for these routines by id range will miss them.
		case 1013: result = APIAccessForColosseum.precheck_LEAGUE_SET_PARTY_ATTACK		( request, param ); break;
		case 1014: result = APIAccessForColosseum.precheck_LEAGUE_SET_PARTY_DEFENSE	( request, param ); break;
		case 2015: result = APIAccessForColosseum.precheck_LEAGUE_START			( request, param ); break;
		case 2016: result = APIAccessForColosseum.precheck_LEAGUE_RECOVER_BP_ALL( request, param ); break;
		case 2018: result = APIAccessForColosseum.precheck_LEAGUE_REVENGE		( request, param ); break;
		case 2019: result = APIAccessForColosseum.precheck_LEAGUE_REVENGE_MATCHING		( request, param ); break;
		case 2020: result = APIAccessForColosseum.precheck_LEAGUE_GET_RANKING_LIST		( request, param ); break;
		case 2021: result = APIAccessForColosseum.precheck_LEAGUE_GET_RANKING_DECK		( request, param ); break;

		// Mission.
		case 2100: result = APIAccessForMission.precheck_GET_PANEL_MISSION_INFO	( request, param ); break;
		// Mission ids 2100 and 2101 route to APIAccessForMission.
		case 2101: result = APIAccessForMission.precheck_GET_PANEL_MISSION_REWARD( request, param ); break;

		// Multi
		case 2200: result = APIAccessForMulti.precheck_CHECK_ROOM_COMMENT( request, param ); break;
		// Multi ids 2200 to 2202 route to APIAccessForMulti.
		case 2201: result = APIAccessForMulti.precheck_GET_ITEM_INFO( request, param ); break;
		case 2202: result = APIAccessForMulti.precheck_EXCHANGE_ITEM( request, param ); break;
	

		// 予約リクエストはここで投げない.
		case 9900: result = null; break;
		}
		
		// Returned unchanged, since the switch never inspects the routine's result. A routine that
		// returns null looks the same to the caller as an unmatched id or 9900.
		return result;
	}
}
