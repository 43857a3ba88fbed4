/*
 * Builds outgoing online API requests and applies their replies, both keyed by the same integer
 * access ID. SetAccessRequest first attaches values that many calls share: the play time gathered
 * in APIAgent.Instance, the client version, an API sequence ID and a start ID. It then either sets
 * a request ID directly for master data reads or hands the request to a builder in a per-area
 * class. UpdateResult runs a fixed series of common updaters on every reply and then calls the one
 * handler chosen by the ID. The two switches are matched by hand, so an ID added to one needs a
 * case in the other. The only state this code reads or changes itself is the play-time counter on
 * APIAgent.Instance, which is read and then cleared while a request is built.
 */
using UnityEngine;

/// <summary>
/// Holds no fields and only static methods. All it keeps is the mapping, written out twice, from
/// each APIAccessId to a request builder and to a reply updater in the APIAccessFor* classes. The
/// only shared state it reaches by itself is APIAgent.Instance. Anything else is changed by the
/// builders and updaters it calls.
/// </summary>
public class APIAccessOnline
{
	//		パラメータ設定
	public static void SetAccessRequest( APIRequest request, int id, APIAccessParameter param, int apiSequnceId = 0, int startId = 0 )
	{
		//	マイページ状態取得にかこつけてプレイ時間送信
		if( id == APIAccessId.SYSTEM_GET_MY_PAGE_STATUS )
		{
			// The cast drops the fraction, so 2.9 seconds is sent as playTime 2. Anything under
			// one second becomes 0 and skips this block, leaving the pending time for a later
			// call.
			int iTimePast = (int)APIAgent.Instance.GetTimePast();
			// A negative elapsed value also fails this test. For example, -0.4 casts to 0 and -3.7
			// casts to -3. In that case nothing is sent and ClearTimePast is not called, so the
			// stored value is left for a later call.
			if( iTimePast >= 1 )
			{
				// The accumulated time is cleared as soon as it is attached, so the same seconds
				// are not reported by the next status call.
				APIAgent.Instance.ClearTimePast();
				// The value is sent as whole seconds only: 75.4 seconds goes out as playTime 75.
				// The 0.4 dropped by the cast is not added back to the agent anywhere in this
				// method.
				request.AddRequestParam( "playTime", iTimePast );
				// This runs before the switch below, so the my-page builder is called on a request
				// that already carries playTime and this request ID.
				request.SetRequestId( APIRequest.REQUEST_ID.ADD_PLAY_TIME );
			}
		}

		//	バージョンチェック用がある場合はパラメータに付ける
		if( param != null && param.m_version > 0 )
		{
			// This logs on every call that carries a version.
			Debug.Log( "AddRequestParam version=" + param.m_version );
			// The version is attached for every ID, master reads included, whenever param is
			// non-null and m_version is above zero. A version of 0 or below counts as absent and
			// sends no clientVersion key.
			request.AddRequestParam( "clientVersion", param.m_version );
		}
		
		//	APIシーケンスIDがある場合はパラメータに付ける
		if( apiSequnceId > 0 )
		{
			// The default of 0 means no sequence ID. Zero and negative values both add nothing, so
			// a caller that wants the key sent must pass a positive number.
			request.AddRequestParam( "apiSequenceId", apiSequnceId );
		}

		//	開始IDがある場合はパラメータに付ける
		if( startId > 0 )
		{
			// This follows the same rule as the sequence ID: with startId at 0 (the default) or
			// below, no startId key is added. The three optional keys are tested separately, so
			// one request can carry any mix of clientVersion, apiSequenceId and startId.
			request.AddRequestParam( "startId", startId );
		}
		
		// The shared values above are already attached when the per-ID builder runs. An ID with no
		// case here leaves the request with only those values and no request ID from this switch.
		switch( id )
		{
			//	テスト用
			case	APIAccessId.TEST:					request.SetRequestId( APIRequest.REQUEST_ID.TEST );												break;

			//	マスターデータ取得
			case	APIAccessId.MASTER_GET_LOGIN_BONUS:				request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_LOGIN_BONUS );				break;
			// Master data reads only pick a request ID and add no parameters of their own beyond
			// the shared ones above.
			case	APIAccessId.MASTER_GET_LOGIN_BONUS_REWARD:		request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_LOGIN_BONUS_REWARD );		break;
			case	APIAccessId.MASTER_GET_ASSET_CATEGORY:			request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_ASSET_CATEGORY );			break;
			case	APIAccessId.MASTER_GET_MARQUEE:		            request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_MARQUEE );					break;

			// Each master case pairs an APIAccessId member with the APIRequest.REQUEST_ID member
			// of the same name. These are constants of two different types, so a new master table
			// needs an entry in both, a case here and a matching case in UpdateResult.
			case	APIAccessId.MASTER_GET_MONSTER:					request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_MONSTER );					break;
			case	APIAccessId.MASTER_GET_MONSTER_AUTO_SKILL:		request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_MONSTER_AUTO_SKILL );		break;
			case	APIAccessId.MASTER_GET_MONSTER_ACTION_SKILL:		request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_MONSTER_ACTION_SKILL );		break;
			case	APIAccessId.MASTER_GET_MONSTER_EVOLUTION:			request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION );		break;
			case	APIAccessId.MASTER_GET_MONSTER_EVOLUTION_ULTIMATE:request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EVOLUTION_ULTIMATE );	break;
			case	APIAccessId.MASTER_GET_MONSTER_EXPERIENCE:		request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_MONSTER_EXPERIENCE );		break;
			case	APIAccessId.MASTER_GET_MONSTER_SCALE:				request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_MONSTER_SCALE );			break;
			case	APIAccessId.MASTER_GET_MONSTER_PUZZLE_SKILL:		request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_MONSTER_PUZZLE_SKILL );		break;
			case	APIAccessId.MASTER_GET_SHAKE_MONSTER_QUEST:		request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_SHAKE_MONSTER_QUEST );		break;

			// The user enhance and user experience cases appear in the reverse order in
			// UpdateResult. Case order in a C# switch never changes which branch a given ID takes.
			case	APIAccessId.MASTER_GET_USER_ENHANCE:				request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_USER_ENHANCE );			break;

			case	APIAccessId.MASTER_GET_USER_EXPERIENCE:			request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_USER_EXPERIENCE );			break;

			// World master tables use the same pattern: one REQUEST_ID each, no builder call and
			// nothing taken from param.
			case	APIAccessId.MASTER_GET_WORLD_STAR:				request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_WORLD_STAR );				break;
			case	APIAccessId.MASTER_GET_WORLD:						request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_WORLD );					break;
			case	APIAccessId.MASTER_GET_WORLD_AREA:				request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_WORLD_AREA );				break;
			case	APIAccessId.MASTER_GET_WORLD_STAGE:				request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_WORLD_STAGE );				break;
			case	APIAccessId.MASTER_GET_WORLD_DUNGEON:				request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_WORLD_DUNGEON );			break;
			// Long names are wrapped onto a second line here. Each case is still a single
			// SetRequestId call followed by its break.
			case	APIAccessId.MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE:
																request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE );	break;
			case	APIAccessId.MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD:
																request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD );	break;
			// The material master read is the last case that sets a request ID directly. From the
			// system group on, every case delegates to a builder method instead.
			case	APIAccessId.MASTER_GET_MATERIAL:				request.SetRequestId( APIRequest.REQUEST_ID.MASTER_GET_MATERIAL );					break;
			
			//	システム
			case	APIAccessId.SYSTEM_START:							APIAccessForSystem.setRequestOnline_START( request, param );							break;
			// From here on, each case passes request and param unchanged to a static builder in a
			// per-area class. The param value is passed even when it is null. The version test
			// near the top is the only null check in this method, so how a null param is treated
			// is up to each builder.
			case	APIAccessId.SYSTEM_GET_PLAYER_INFO:				APIAccessForSystem.setRequestOnline_GET_PLAYER_INFO( request, param );					break;
			case	APIAccessId.SYSTEM_GET_MONSTER_INFO:				APIAccessForSystem.setRequestOnline_GET_MONSTER_INFO( request, param );				break;
			case	APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO:	APIAccessForSystem.setRequestOnline_GET_PLAYER_AND_MONSTER_INFO( request, param );		break;
			case	APIAccessId.SYSTEM_SET_OPTION:					APIAccessForSystem.setRequestOnline_SET_OPTION( request, param );						break;
			case	APIAccessId.SYSTEM_SET_USER_NAME:					APIAccessForSystem.setRequestOnline_SET_USER_NAME( request, param );					break;
			case	APIAccessId.SYSTEM_LOGIN:							APIAccessForSystem.setRequestOnline_LOGIN( request, param );							break;
			// If less than one whole second had built up, this builder gets a request with no
			// playTime and no request ID set by this method. Otherwise it gets both, as set in the
			// play-time block.
			case	APIAccessId.SYSTEM_GET_MY_PAGE_STATUS:				APIAccessForSystem.setRequestOnline_GET_MY_PAGE_STATUS( request, param );				break;
			case	APIAccessId.SYSTEM_ADD_MONSTER_MAX:				APIAccessForSystem.setRequestOnline_ADD_MONSTER_MAX( request, param );					break;
			case	APIAccessId.SYSTEM_GET_INFORMATION_LIST:			APIAccessForSystem.setRequestOnline_GET_INFORMATION_LIST( request, param );				break;
			case	APIAccessId.SYSTEM_GET_PRESENT_LIST:				APIAccessForSystem.setRequestOnline_GET_PRESENT_LIST( request, param );					break;
			case	APIAccessId.SYSTEM_RECIEVE_PRESENT:				APIAccessForSystem.setRequestOnline_RECIEVE_PRESENT( request, param );					break;
			case	APIAccessId.SYSTEM_GET_ALBUM_PRESENT_LIST:		APIAccessForSystem.setRequestOnline_GET_ALBUM_PRESENT_LIST( request, param );			break;
			case	APIAccessId.SYSTEM_RECIEVE_ALBUM_PRESENT:			APIAccessForSystem.setRequestOnline_RECIEVE_ALBUM_PRESENT( request, param );			break;
			case	APIAccessId.SYSTEM_GET_MASTER_DATA_INFO:			APIAccessForSystem.setRequestOnline_GET_MASTER_DATA_INFO( request, param );				break;
			// The three asset bundle variants (volatile, first and separate) each have their own
			// access ID and builder. They are told apart only by these case labels.
			case	APIAccessId.SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_VOLATILE:
																						APIAccessForSystem.setRequestOnline_GET_ASSET_BUNDLE_INFO_FOR_VOLATILE( request, param );			break;
			case	APIAccessId.SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_FIRST:
																						APIAccessForSystem.setRequestOnline_GET_ASSET_BUNDLE_INFO_FOR_FIRST( request, param );			break;
			// The access ID is spelled SEPARETE but the builder called is spelled SEPARATE. The
			// updater in UpdateResult keeps the SEPARETE spelling, so a text search for one form
			// will not find all three names.
			case	APIAccessId.SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_SEPARETE:
																						APIAccessForSystem.setRequestOnline_GET_ASSET_BUNDLE_INFO_FOR_SEPARATE( request, param );			break;
			case	APIAccessId.SYSTEM_RECOVER_STAMINA_ALL:			APIAccessForSystem.setRequestOnline_RECOVER_STAMINA_ALL( request, param );				break;
			case	APIAccessId.SYSTEM_GET_TRANSFER_CODE:				APIAccessForSystem.setRequestOnline_GET_TRANSFER_CODE( request, param );				break;
			case	APIAccessId.SYSTEM_SEND_TRANSFER_CODE:			APIAccessForSystem.setRequestOnline_SEND_TRANSFER_CODE( request, param );				break;
			case	APIAccessId.SYSTEM_SEND_PRE_REGISTER_CODE:		APIAccessForSystem.setRequestOnline_SEND_PRE_REGISTER_CODE( request, param );			break;
 			case	APIAccessId.SYSTEM_GET_HELP_LIST:					APIAccessForSystem.setRequestOnline_GET_HELP_LIST( request, param );					break;
			case	APIAccessId.SYSTEM_GET_STAR_PIECE_INFO:			APIAccessForSystem.setRequestOnline_GET_STAR_PIECE_INFO( request, param );				break;
			case	APIAccessId.SYSTEM_GET_COMPASS_SUPPORT_URL:		APIAccessForSystem.setRequestOnline_GET_COMPASS_SUPPORT_URL( request, param );			break;
            case	APIAccessId.SYSTEM_SET_USER_NAME_AND_MESSAGE:		APIAccessForSystem.setRequestOnline_SET_USER_NAME_AND_MESSAGE( request, param );		break;
            // Version checking has its own builder. The clientVersion key from the top of this
            // method is added separately, whenever param carries a positive m_version, for this ID
            // as for any other.
            case	APIAccessId.SYSTEM_CHECK_VERSION:					APIAccessForSystem.setRequestOnline_CHECK_VERSION( request, param );					break;

			//	モンスター
			case	APIAccessId.MONSTER_SELL:							APIAccessForMonster.setRequestOnline_SELL( request, param );							break;
			// Monster operations such as selling, power-up, evolution and fusion all go to
			// APIAccessForMonster, one builder per ID.
			case	APIAccessId.MONSTER_POWER_UP:						APIAccessForMonster.setRequestOnline_POWER_UP( request, param );						break;
			case	APIAccessId.MONSTER_EVOLUTION:					APIAccessForMonster.setRequestOnline_EVOLUTION( request, param );						break;
			case	APIAccessId.MONSTER_FUSION:						APIAccessForMonster.setRequestOnline_FUSION( request, param );							break;
			case	APIAccessId.MONSTER_SET_PARTY_ALL:				APIAccessForMonster.setRequestOnline_SET_PARTY_ALL( request, param );					break;
			case	APIAccessId.MONSTER_GET_ALBUM:					APIAccessForMonster.setRequestOnline_GET_ALBUM( request, param );						break;
			case	APIAccessId.MONSTER_GET_ALBUM_FOR_OTHER:			APIAccessForMonster.setRequestOnline_GET_ALBUM_FOR_OTHER( request, param );				break;
			case	APIAccessId.MONSTER_GET_DROP_INFO:				APIAccessForMonster.setRequestOnline_GET_DROP_INFO( request, param );					break;
			case	APIAccessId.MONSTER_SKILL_POWER_UP:				APIAccessForMonster.setRequestOnline_SKILL_POWER_UP( request, param );					break;
			case	APIAccessId.MONSTER_SET_ENDLESS_PARTY_ALL:		APIAccessForMonster.setRequestOnline_SET_ENDLESS_PARTY_ALL( request, param );			break;
			// This builder belongs to APIAccessForMonster. PROFILE_SET_FAVORITE_FRIEND further
			// down calls a builder with the same name, setRequestOnline_SET_FAVORITE, but on
			// APIAccessForProfile, so the two are unrelated methods.
			case	APIAccessId.MONSTER_SET_FAVORITE:					APIAccessForMonster.setRequestOnline_SET_FAVORITE( request, param );					break;
			
			//	揺らせ
			case	APIAccessId.SHAKE_MONSTER_SEND_REQUEST:					APIAccessForShakeMonster.setRequestOnline_SEND_REQUEST( request, param );				break;
			// Shake-monster steps go to APIAccessForShakeMonster. The FRIEND_SHAKE_* cases further
			// down use builders in APIAccessForFriend instead, even for steps with matching names:
			// SELECT_USER, WAIT_RESULT, CANCEL and ADJUST_AFTER_SHAKE.
			case	APIAccessId.SHAKE_MONSTER_SELECT_USER:					APIAccessForShakeMonster.setRequestOnline_SELECT_USER( request, param );				break;
			case	APIAccessId.SHAKE_MONSTER_WAIT_RESULT:					APIAccessForShakeMonster.setRequestOnline_WAIT_RESULT( request, param );				break;
			case	APIAccessId.SHAKE_MONSTER_GET_USER_HISTORY_LIST:			APIAccessForShakeMonster.setRequestOnline_GET_USER_HISTORY_LIST( request, param );		break;
			case	APIAccessId.SHAKE_MONSTER_GET_MONSTER_HISTORY_LIST:		APIAccessForShakeMonster.setRequestOnline_GET_MONSTER_HISTORY_LIST( request, param );	break;
			case	APIAccessId.SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL:		APIAccessForShakeMonster.setRequestOnline_GET_MONSTER_HISTORY_DETAIL( request, param );	break;
			case	APIAccessId.SHAKE_MONSTER_GET_TOP_INFO:					APIAccessForShakeMonster.setRequestOnline_GET_TOP_INFO( request, param );				break;
			case	APIAccessId.SHAKE_MONSTER_GET_ALBUM:						APIAccessForShakeMonster.setRequestOnline_GET_ALBUM( request, param );					break;
			case	APIAccessId.SHAKE_MONSTER_GET_REWARD_LIST:				APIAccessForShakeMonster.setRequestOnline_GET_REWARD_LIST( request, param );			break;
			case	APIAccessId.SHAKE_MONSTER_ADJUST_AFTER_SHAKE:				APIAccessForShakeMonster.setRequestOnline_ADJUST_AFTER_SHAKE( request, param );			break;
			case	APIAccessId.SHAKE_MONSTER_CANCEL:							APIAccessForShakeMonster.setRequestOnline_CANCEL( request, param );						break;
			
			//	ワールド
			case	APIAccessId.WORLD_DUNGEON_START:					APIAccessForWorld.setRequestOnline_DUNGEON_START( request, param );						break;
			// World calls go to APIAccessForWorld. Normal, event, endless, advent and guerrilla
			// dungeons each have their own start and result IDs, and each ID calls its own
			// builder.
			case	APIAccessId.WORLD_DUNGEON_RESULT:					APIAccessForWorld.setRequestOnline_DUNGEON_RESULT( request, param );					break;
			case	APIAccessId.WORLD_GET_FELLOW_LIST:				APIAccessForWorld.setRequestOnline_GET_FELLOW_LIST( request, param );					break;
			case	APIAccessId.WORLD_GET_RANKING_LIST:				APIAccessForWorld.setRequestOnline_GET_RANKING_LIST( request, param );					break;
			case	APIAccessId.WORLD_GET_MONSTER_RANKING_LIST:		APIAccessForWorld.setRequestOnline_GET_MONSTER_RANKING_LIST( request, param );			break;
			case	APIAccessId.WORLD_GET_DUNGEON_INFO:				APIAccessForWorld.setRequestOnline_GET_DUNGEON_INFO( request, param );					break;
			case	APIAccessId.WORLD_GET_DAILY_DUNGEON_INFO:			APIAccessForWorld.setRequestOnline_GET_DAILY_DUNGEON_INFO( request, param );			break;
			case	APIAccessId.WORLD_DUNGEON_CONTINUE:				APIAccessForWorld.setRequestOnline_DUNGEON_CONTINUE( request, param );					break;
			case	APIAccessId.WORLD_RECIEVE_STAR_REWARD:			APIAccessForWorld.setRequestOnline_RECIEVE_STAR_REWARD( request, param );				break;
			case	APIAccessId.WORLD_GET_EVENT_DUNGEON_INFO:			APIAccessForWorld.setRequestOnline_GET_EVENT_DUNGEON_INFO( request, param );			break;
			case	APIAccessId.WORLD_EVENT_DUNGEON_START:			APIAccessForWorld.setRequestOnline_EVENT_DUNGEON_START( request, param );				break;
			case	APIAccessId.WORLD_EVENT_DUNGEON_RESULT:			APIAccessForWorld.setRequestOnline_EVENT_DUNGEON_RESULT( request, param );				break;
			case	APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO:		APIAccessForWorld.setRequestOnline_GET_ENDLESS_DUNGEON_INFO( request, param );			break;
			case	APIAccessId.WORLD_ENDLESS_DUNGEON_START:			APIAccessForWorld.setRequestOnline_ENDLESS_DUNGEON_START( request, param );				break;
			case	APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT:			APIAccessForWorld.setRequestOnline_ENDLESS_DUNGEON_RESULT( request, param );			break;
			case	APIAccessId.WORLD_GET_ENDLESS_RANKING_LIST:		APIAccessForWorld.setRequestOnline_GET_ENDLESS_RANKING_LIST( request, param );			break;
			case	APIAccessId.WORLD_GET_ENDLESS_HISTORY_LIST:		APIAccessForWorld.setRequestOnline_GET_ENDLESS_HISTORY_LIST( request, param );			break;
			case	APIAccessId.WORLD_DUNGEON_ADVENT_START:			APIAccessForWorld.setRequestOnline_DUNGEON_ADVENT_START( request, param );				break;
			case	APIAccessId.WORLD_DUNGEON_ADVENT_RESULT:			APIAccessForWorld.setRequestOnline_DUNGEON_ADVENT_RESULT( request, param );				break;
			case	APIAccessId.WORLD_GET_GUERRILLA_DUNGEON_INFO:		APIAccessForWorld.setRequestOnline_GET_GUERRILLA_DUNGEON_INFO( request, param );		break;
			case	APIAccessId.WORLD_GUERRILLA_DUNGEON_START:		APIAccessForWorld.setRequestOnline_GUERRILLA_DUNGEON_START( request, param );			break;
			case	APIAccessId.WORLD_GUERRILLA_DUNGEON_RESULT:		APIAccessForWorld.setRequestOnline_GUERRILLA_DUNGEON_RESULT( request, param );			break;
			// Resume is built like any other world call. On the reply side its handler takes only
			// the result, with no extra flag.
			case	APIAccessId.WORLD_DUNGEON_RESUME:					APIAccessForWorld.setRequestOnline_DUNGEON_RESUME( request, param );					break;
			case	APIAccessId.WORLD_GET_MULTI_INFO:                 APIAccessForWorld.setRequestOnline_GET_MULTI_INFO( request, param );					break;
			case	APIAccessId.WORLD_START_MULTI_DUNGEON:                   APIAccessForWorld.setRequestOnline_START_MULTI_DUNGEON( request, param );			break;
			// This ID uses the same builder as ID_WORLD_GET_MULTI_INFO.
			case	APIAccessId.WORLD_GET_MULTI_INFO_FROM_RESULT:             APIAccessForWorld.setRequestOnline_GET_MULTI_INFO( request, param );			break;

			//	ガチャ
			case	APIAccessId.GACHA_GET_LIST:						APIAccessForGacha.setRequestOnline_GET_LIST( request, param );							break;
			// Gacha list, play and history each have one builder in APIAccessForGacha.
			case	APIAccessId.GACHA_PLAY:							APIAccessForGacha.setRequestOnline_PLAY( request, param );								break;
			case	APIAccessId.GACHA_GET_HISTORY_LIST:				APIAccessForGacha.setRequestOnline_GET_HISTORY_LIST( request, param );					break;
					
			//	フレンド
			case	APIAccessId.FRIEND_GET_LIST:						APIAccessForFriend.setRequestOnline_GET_LIST( request, param );							break;
			// Friend calls go to APIAccessForFriend. Listing, requests, responses, removal and the
			// three search kinds each have their own ID.
			case	APIAccessId.FRIEND_REQUEST:						APIAccessForFriend.setRequestOnline_REQUEST( request, param );							break;
			case	APIAccessId.FRIEND_RESPONSE:						APIAccessForFriend.setRequestOnline_RESPONSE( request, param );							break;
			case	APIAccessId.FRIEND_CANCEL_REQUEST:				APIAccessForFriend.setRequestOnline_CANCEL_REQUEST( request, param );					break;
			case	APIAccessId.FRIEND_REMOVE:						APIAccessForFriend.setRequestOnline_REMOVE( request, param );							break;
			case	APIAccessId.FRIEND_SEARCH_BY_ID:					APIAccessForFriend.setRequestOnline_SEARCH_BY_ID( request, param );						break;
			case	APIAccessId.FRIEND_SEARCH_BY_SHAKE:				APIAccessForFriend.setRequestOnline_SEARCH_BY_SHAKE( request, param );					break;
			case	APIAccessId.FRIEND_GET_LIST_ALL:					APIAccessForFriend.setRequestOnline_GET_LIST_ALL( request, param );						break;
			case	APIAccessId.FRIEND_SEARCH_BY_AUTO:				APIAccessForFriend.setRequestOnline_SEARCH_BY_AUTO( request, param );					break;
			case	APIAccessId.FRIEND_REQUEST_AT_ONCE:				APIAccessForFriend.setRequestOnline_REQUEST_AT_ONCE( request, param );					break;
			case	APIAccessId.FRIEND_GET_STATUS:					APIAccessForFriend.setRequestOnline_GET_STATUS( request, param );						break;
			// The friend shake flow has its own IDs and builders, kept apart from the
			// shake-monster group above. The two groups never share a case.
			case	APIAccessId.FRIEND_SHAKE_SELECT_USER:				APIAccessForFriend.setRequestOnline_SHAKE_SELECT_USER( request, param );				break;
			case	APIAccessId.FRIEND_SHAKE_WAIT_RESULT:				APIAccessForFriend.setRequestOnline_SHAKE_WAIT_RESULT( request, param );				break;
			case	APIAccessId.FRIEND_SHAKE_CANCEL:					APIAccessForFriend.setRequestOnline_SHAKE_CANCEL( request, param );					break;
			case	APIAccessId.FRIEND_SHAKE_ADJUST_AFTER_SHAKE:		APIAccessForFriend.setRequestOnline_SHAKE_ADJUST_AFTER_SHAKE( request, param );		break;

			//	ショップ
			case	APIAccessId.SHOP_GET_LIST:						APIAccessForShop.setRequestOnline_GET_LIST( request, param );							break;
			// The dummy purchase has its own builder and updater, and this method treats it like
			// any other shop call.
			case	APIAccessId.SHOP_DUMMY_PURCHASE:					APIAccessForShop.setRequestOnline_DUMMY_PURCHASE( request, param );						break;
			case	APIAccessId.SHOP_EXCHANGE:						APIAccessForShop.setRequestOnline_EXCHANGE( request, param );							break;
			case	APIAccessId.SHOP_CHECK_AGE:						APIAccessForShop.setRequestOnline_CHECK_AGE( request, param );							break;
			
			//	プロフィール
			case	APIAccessId.PROFILE_GET_TOP:						APIAccessForProfile.setRequestOnline_GET_TOP( request, param );							break;
			case	APIAccessId.PROFILE_GET_DETAIL:					APIAccessForProfile.setRequestOnline_GET_DETAIL( request, param );						break;	
			case	APIAccessId.PROFILE_GET_COMMENT_LIST:				APIAccessForProfile.setRequestOnline_GET_COMMENT_LIST( request, param );				break;
			case	APIAccessId.PROFILE_SET_MESSAGE:					APIAccessForProfile.setRequestOnline_SET_MESSAGE( request, param );						break;	
			case	APIAccessId.PROFILE_SEND_COMMENT:					APIAccessForProfile.setRequestOnline_SEND_COMMENT( request, param );					break;	
			// The ID is named FAVORITE_FRIEND, but the builder it calls is
			// setRequestOnline_SET_FAVORITE on APIAccessForProfile. UpdateResult keeps the same
			// pairing.
			case	APIAccessId.PROFILE_SET_FAVORITE_FRIEND:					APIAccessForProfile.setRequestOnline_SET_FAVORITE( request, param );					break;	
			case	APIAccessId.PROFILE_REMOVE_COMMENT:				APIAccessForProfile.setRequestOnline_REMOVE_COMMENT( request, param );					break;	
			case	APIAccessId.PROFILE_SET_LEADER_MONSTER:			APIAccessForProfile.setRequestOnline_SET_LEADER_MONSTER( request, param );				break;
			case	APIAccessId.PROFILE_GET_PLAY_DATA:				APIAccessForProfile.setRequestOnline_GET_PLAY_DATA( request, param );					break;
			case	APIAccessId.PROFILE_GET_FAVORITE_LIST:			APIAccessForProfile.setRequestOnline_GET_FAVORITE_LIST( request, param );				break;
			case	APIAccessId.PROFILE_GET_FAVORITE_MONSTER_LIST:	APIAccessForProfile.setRequestOnline_GET_FAVORITE_MONSTER_LIST( request, param );		break;
			case	APIAccessId.PROFILE_SET_FAVORITE_MONSTER_LIST:	APIAccessForProfile.setRequestOnline_SET_FAVORITE_MONSTER_LIST( request, param );		break;
			
			//	闘技場
			case	APIAccessId.COLOSSEUM_GET_INFO:					APIAccessForColosseum.setRequestOnline_GET_INFO( request, param );						break;
			// Colosseum calls go to APIAccessForColosseum. The plain GET_INFO has its own ID, and
			// all other IDs here belong to the league group.
			case	APIAccessId.COLOSSEUM_LEAGUE_GET_INFO:				APIAccessForColosseum.setRequestOnline_LEAGUE_GET_INFO( request, param );				break;
			case	APIAccessId.COLOSSEUM_LEAGUE_SEARCH_BY_AUTO:		APIAccessForColosseum.setRequestOnline_LEAGUE_SEARCH_BY_AUTO( request, param );			break;
			case	APIAccessId.COLOSSEUM_LEAGUE_SELECT_USER:			APIAccessForColosseum.setRequestOnline_LEAGUE_SELECT_USER( request, param );			break;
			// Replay is built here in the middle of the league group. Its reply case appears
			// later, near the end of the colosseum block in UpdateResult.
			case	APIAccessId.COLOSSEUM_LEAGUE_REPLAY:				APIAccessForColosseum.setRequestOnline_LEAGUE_REPLAY( request, param );					break;
			case	APIAccessId.COLOSSEUM_LEAGUE_GET_HISTORY:			APIAccessForColosseum.setRequestOnline_LEAGUE_GET_HISTORY( request, param );			break;
			case	APIAccessId.COLOSSEUM_LEAGUE_SET_PARTY_ATTACK:	APIAccessForColosseum.setRequestOnline_LEAGUE_SET_PARTY_ATTACK( request, param );		break;
			case	APIAccessId.COLOSSEUM_LEAGUE_SET_PARTY_DEFENSE:	APIAccessForColosseum.setRequestOnline_LEAGUE_SET_PARTY_DEFENSE( request, param );		break;
			case	APIAccessId.COLOSSEUM_LEAGUE_START:				APIAccessForColosseum.setRequestOnline_LEAGUE_START( request, param );					break;
			case	APIAccessId.COLOSSEUM_LEAGUE_RECOVER_BP_ALL:		APIAccessForColosseum.setRequestOnline_LEAGUE_RECOVER_BP_ALL( request, param );		break;
			case	APIAccessId.COLOSSEUM_LEAGUE_REVENGE:				APIAccessForColosseum.setRequestOnline_LEAGUE_REVENGE( request, param );				break;
			case	APIAccessId.COLOSSEUM_LEAGUE_REVENGE_MATCHING:	APIAccessForColosseum.setRequestOnline_LEAGUE_REVENGE_MATCHING( request, param );		break;
			case	APIAccessId.COLOSSEUM_LEAGUE_GET_RANKING_LIST:	APIAccessForColosseum.setRequestOnline_LEAGUE_GET_RANKING_LIST( request, param );		break;
			// Ranking list and ranking deck are the last colosseum builders. Both have matching
			// updaters in UpdateResult.
			case	APIAccessId.COLOSSEUM_LEAGUE_GET_RANKING_DECK:	APIAccessForColosseum.setRequestOnline_LEAGUE_GET_RANKING_DECK( request, param );		break;

			//	チュートリアル
			case	APIAccessId.TUTORIAL_SET_STEP:					APIAccessForTutorial.setRequestOnline_SET_STEP( request, param );						break;
			// Tutorial step and tutorial end each have one builder in APIAccessForTutorial.
			case	APIAccessId.TUTORIAL_END:							APIAccessForTutorial.setRequestOnline_END( request, param );							break;
			
			//	ミッション
			case	APIAccessId.MISSION_GET_PANEL_MISSION_INFO:		APIAccessForMission.setRequestOnline_GET_PANEL_MISSION_INFO( request, param );			break;
			// Panel mission info and reward each have one builder in APIAccessForMission.
			case	APIAccessId.MISSION_GET_PANEL_MISSION_REWARD:		APIAccessForMission.setRequestOnline_GET_PANEL_MISSION_REWARD( request, param );		break;

            //  マルチ
            case    APIAccessId.MULTI_CHECK_ROOM_COMMENT:             APIAccessForMulti.setRequestOnline_CHECK_ROOM_COMMENT( request, param );                break;
            // Multi calls go to APIAccessForMulti, one builder per ID. Each has a matching updater
            // in UpdateResult.
            case    APIAccessId.MULTI_GET_ITEM_INFO:                  APIAccessForMulti.setRequestOnline_GET_ITEM_INFO( request, param );                     break;
            case    APIAccessId.MULTI_EXCHANGE_ITEM:                  APIAccessForMulti.setRequestOnline_EXCHANGE_ITEM( request, param );                     break;
            case    APIAccessId.MULTI_DEBUG_ADD_ITEM:                 APIAccessForMulti.setRequestOnline_DEBUG_ADD_ITEM( request, param );                    break;
            // After this comes DEBUG_SYNC. Its builder is in APIAccessForSystem even though it
            // sits under its own heading. The switch has no default, so an unknown ID falls
            // through with only the shared keys added.
            case    APIAccessId.MULTI_GET_ROOM_LIST:                  APIAccessForMulti.setRequestOnline_GET_ROOM_LIST( request, param );                     break;

			//	デバッグ
			case	APIAccessId.DEBUG_SYNC:							APIAccessForSystem.setRequestOnline_DEBUG_SYNC( request, param );						break;
      }
	}

	//		結果の処理
	public static void UpdateResult( int id, APIRequestResult result )
	{
		//	システム核を更新
		APIAccessForSystem.updateOnline_COMMON_GET_USER_INFO( result );
		// Every reply, whatever its ID, goes through all the common updaters in this fixed order
		// before the per-ID handler runs. There are five system updaters, then six world ones,
		// four friend ones and finally guerrilla dungeon info. Whether an updater changes anything
		// for a reply that lacks its data is decided inside that updater, not here.
		APIAccessForSystem.updateOnline_COMMON_GET_USER_MONSTER( result );
		APIAccessForSystem.updateOnline_COMMON_GET_USER_PARTY( result );
		APIAccessForSystem.updateOnline_COMMON_GET_USER_ENDLESS_PARTY( result );
		// The colosseum league party updater runs as a common step for every ID. It is not limited
		// to the colosseum cases below.
		APIAccessForSystem.updateOnline_COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY( result );

		//	ワールド核を更新
		APIAccessForWorld.updateOnline_COMMON_WORLD_GET_STATUS( result );
		// The world updaters start only after all five system updaters have been called with this
		// same result. A later updater therefore runs with the user, monster and party data from
		// this reply already applied.
		APIAccessForWorld.updateOnline_COMMON_WORLD_GET_DUNGEON_INFO( result );
		APIAccessForWorld.updateOnline_COMMON_WORLD_GET_DAILY_DUNGEON_INFO( result );
		APIAccessForWorld.updateOnline_COMMON_WORLD_GET_EVENT_DUNGEON_INFO( result );
		APIAccessForWorld.updateOnline_COMMON_WORLD_GET_ENDLESS_DUNGEON_INFO( result );
		// Star reward list is the last of the six world updaters in this group. Guerrilla dungeon
		// info is handled separately, after the friend group.
		APIAccessForWorld.updateOnline_COMMON_WORLD_GET_STAR_REWARD_LIST( result );
		
		//	フレンド核を更新
		APIAccessForFriend.updateOnline_COMMON_FRIEND_GET_STATUS( result );
		// The friend updaters run after the world group. The status updater comes first, then the
		// full list, then the two request lists.
		APIAccessForFriend.updateOnline_COMMON_FRIEND_GET_LIST( result );
		APIAccessForFriend.updateOnline_COMMON_FRIEND_GET_LIST_REQUEST( result );
		// The guerrilla updater called after this one belongs to APIAccessForWorld but runs last,
		// after the friend group. So every per-ID handler below sees its effect.
		APIAccessForFriend.updateOnline_COMMON_FRIEND_GET_LIST_REQUESTED( result );

        //  ゲリラダンジョン情報を更新
        APIAccessForWorld.updateOnline_COMMON_WORLD_GET_GUERRILLA_DUNGEON_INFO( result );

		//	個別
		switch( id )
		{
			//	マスターデータ取得
			case	APIAccessId.MASTER_GET_LOGIN_BONUS:				APIAccessForMaster.updateOnline_GET_LOGIN_BONUS( result );				break;
			// The switch has no default, so a reply whose ID has no case gets only the common
			// updates above and raises no error here. Master replies go to APIAccessForMaster,
			// although their requests were built inline with SetRequestId.
			case	APIAccessId.MASTER_GET_LOGIN_BONUS_REWARD:		APIAccessForMaster.updateOnline_GET_LOGIN_BONUS_REWARD( result );		break;
			// TEST has a case in SetAccessRequest but none in this switch, so a TEST reply passes
			// only through the common updaters.
			case	APIAccessId.MASTER_GET_ASSET_CATEGORY:			APIAccessForMaster.updateOnline_GET_ASSET_CATEGORY( result );			break;
			case	APIAccessId.MASTER_GET_MARQUEE:					APIAccessForMaster.updateOnline_GET_MARQUEE( result );					break;

			// Monster master replies map one ID to one APIAccessForMaster updater each, in the
			// same grouping as the request side.
			case	APIAccessId.MASTER_GET_MONSTER:					APIAccessForMaster.updateOnline_GET_MONSTER( result );					break;
			case	APIAccessId.MASTER_GET_MONSTER_AUTO_SKILL:		APIAccessForMaster.updateOnline_GET_MONSTER_AUTO_SKILL( result );		break;
			case	APIAccessId.MASTER_GET_MONSTER_ACTION_SKILL:		APIAccessForMaster.updateOnline_GET_MONSTER_ACTION_SKILL( result );		break;
			case	APIAccessId.MASTER_GET_MONSTER_EVOLUTION:			APIAccessForMaster.updateOnline_GET_MONSTER_EVOLUTION( result );		break;
			case	APIAccessId.MASTER_GET_MONSTER_EVOLUTION_ULTIMATE:APIAccessForMaster.updateOnline_GET_MONSTER_EVOLUTION_ULTIMATE( result ); break;
			case	APIAccessId.MASTER_GET_MONSTER_EXPERIENCE:		APIAccessForMaster.updateOnline_GET_MONSTER_EXPERIENCE( result );		break;
			case	APIAccessId.MASTER_GET_MONSTER_SCALE:				APIAccessForMaster.updateOnline_GET_MONSTER_SCALE( result );			break;
			case	APIAccessId.MASTER_GET_MONSTER_PUZZLE_SKILL:		APIAccessForMaster.updateOnline_GET_MONSTER_PUZZLE_SKILL( result );		break;
			case	APIAccessId.MASTER_GET_SHAKE_MONSTER_QUEST:		APIAccessForMaster.updateOnline_GET_SHAKE_MONSTER_QUEST( result );		break;

			// This case and the next are listed in the opposite order from the request switch.
			// Order has no effect on which handler runs.
			case	APIAccessId.MASTER_GET_USER_EXPERIENCE:			APIAccessForMaster.updateOnline_GET_USER_EXPERIENCE( result );			break;
			case	APIAccessId.MASTER_GET_USER_ENHANCE:				APIAccessForMaster.updateOnline_GET_USER_ENHANCE( result );				break;
			
			// World master replies, including the wrapped floor message and endless reward cases
			// below, each go to one updater of the same name.
			case	APIAccessId.MASTER_GET_WORLD_STAR:				APIAccessForMaster.updateOnline_GET_WORLD_STAR( result );				break;
			case	APIAccessId.MASTER_GET_WORLD:						APIAccessForMaster.updateOnline_GET_WORLD( result );					break;
			case	APIAccessId.MASTER_GET_WORLD_AREA:				APIAccessForMaster.updateOnline_GET_WORLD_AREA( result );				break;
			case	APIAccessId.MASTER_GET_WORLD_STAGE:				APIAccessForMaster.updateOnline_GET_WORLD_STAGE( result );				break;
			case	APIAccessId.MASTER_GET_WORLD_DUNGEON:				APIAccessForMaster.updateOnline_GET_WORLD_DUNGEON( result );			break;
			case	APIAccessId.MASTER_GET_WORLD_DUNGEON_FLOOR_MESSAGE:
																APIAccessForMaster.updateOnline_GET_WORLD_DUNGEON_FLOOR_MESSAGE( result );	break;
			case	APIAccessId.MASTER_GET_WORLD_ENDLESS_DUNGEON_REWARD:
																APIAccessForMaster.updateOnline_GET_WORLD_ENDLESS_DUNGEON_REWARD( result );	break;
			case	APIAccessId.MASTER_GET_MATERIAL:				APIAccessForMaster.updateOnline_GET_MATERIAL( result );					break;
			
			//	システム

			case	APIAccessId.SYSTEM_START:							APIAccessForSystem.updateOnline_START( result );						break;
			// System replies go to APIAccessForSystem updaters. Their names mostly mirror the
			// builders, with the asset bundle exceptions noted below.
			case	APIAccessId.SYSTEM_GET_PLAYER_INFO:				APIAccessForSystem.updateOnline_GET_PLAYER_INFO( result );				break;
			case	APIAccessId.SYSTEM_GET_MONSTER_INFO:				APIAccessForSystem.updateOnline_GET_MONSTER_INFO( result );				break;
			case	APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO:	APIAccessForSystem.updateOnline_GET_PLAYER_AND_MONSTER_INFO( result );	break;
			case	APIAccessId.SYSTEM_SET_OPTION:					APIAccessForSystem.updateOnline_SET_OPTION( result );					break;
			case	APIAccessId.SYSTEM_SET_USER_NAME:					APIAccessForSystem.updateOnline_SET_USER_NAME( result );				break;
			case	APIAccessId.SYSTEM_LOGIN:							APIAccessForSystem.updateOnline_LOGIN( result );						break;
			// This handler runs for the my-page reply whether or not play time was attached when
			// the request was built. Nothing in this method looks at the ADD_PLAY_TIME request ID.
			case	APIAccessId.SYSTEM_GET_MY_PAGE_STATUS:			APIAccessForSystem.updateOnline_GET_MY_PAGE_STATUS( result );			break;
			case	APIAccessId.SYSTEM_ADD_MONSTER_MAX:				APIAccessForSystem.updateOnline_ADD_MONSTER_MAX( result );				break;
			case	APIAccessId.SYSTEM_GET_INFORMATION_LIST:			APIAccessForSystem.updateOnline_GET_INFORMATION_LIST( result );			break;
			case	APIAccessId.SYSTEM_GET_PRESENT_LIST:				APIAccessForSystem.updateOnline_GET_PRESENT_LIST( result );				break;
			case	APIAccessId.SYSTEM_RECIEVE_PRESENT:				APIAccessForSystem.updateOnline_RECIEVE_PRESENT( result );				break;
			case	APIAccessId.SYSTEM_GET_ALBUM_PRESENT_LIST:		APIAccessForSystem.updateOnline_GET_ALBUM_PRESENT_LIST( result );		break;
			case	APIAccessId.SYSTEM_RECIEVE_ALBUM_PRESENT:			APIAccessForSystem.updateOnline_RECIEVE_ALBUM_PRESENT( result );		break;
			case	APIAccessId.SYSTEM_GET_MASTER_DATA_INFO:			APIAccessForSystem.updateOnline_GET_MASTER_DATA_INFO( result );			break;
			// The volatile updater is named updateOnline_GET_ASSET_BUNDLE_INFO_VOLATILE, without
			// the FOR_ that appears in the builder's name.
			case	APIAccessId.SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_VOLATILE:
																						APIAccessForSystem.updateOnline_GET_ASSET_BUNDLE_INFO_VOLATILE( result );	break;
			case	APIAccessId.SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_FIRST:
																						APIAccessForSystem.updateOnline_GET_ASSET_BUNDLE_INFO_FOR_FIRST( result );	break;
			// This updater keeps the SEPARETE spelling of the access ID, while the builder called
			// in SetAccessRequest is spelled SEPARATE.
			case	APIAccessId.SYSTEM_GET_ASSET_BUNDLE_INFO_FOR_SEPARETE:
																						APIAccessForSystem.updateOnline_GET_ASSET_BUNDLE_INFO_FOR_SEPARETE( result );	break;
			case	APIAccessId.SYSTEM_RECOVER_STAMINA_ALL:			APIAccessForSystem.updateOnline_RECOVER_STAMINA_ALL( result );			break;
			case	APIAccessId.SYSTEM_GET_TRANSFER_CODE:				APIAccessForSystem.updateOnline_GET_TRANSFER_CODE( result );			break;
			case	APIAccessId.SYSTEM_SEND_TRANSFER_CODE:			APIAccessForSystem.updateOnline_SEND_TRANSFER_CODE( result );			break;
			case	APIAccessId.SYSTEM_SEND_PRE_REGISTER_CODE:		APIAccessForSystem.updateOnline_SEND_PRE_REGISTER_CODE( result );		break;
            case	APIAccessId.SYSTEM_GET_HELP_LIST:					APIAccessForSystem.updateOnline_GET_HELP_LIST( result );				break;
			case	APIAccessId.SYSTEM_GET_STAR_PIECE_INFO:			APIAccessForSystem.updateOnline_GET_STAR_PIECE_INFO( result );			break;
			case	APIAccessId.SYSTEM_GET_COMPASS_SUPPORT_URL:		APIAccessForSystem.updateOnline_GET_COMPASS_SUPPORT_URL( result );		break;
            case    APIAccessId.SYSTEM_SET_USER_NAME_AND_MESSAGE:		APIAccessForSystem.updateOnline_SET_USER_NAME_AND_MESSAGE( result );	break;
            // The version check reply is applied here after the common updaters have already run
            // on it.
            case    APIAccessId.SYSTEM_CHECK_VERSION:					APIAccessForSystem.updateOnline_CHECK_VERSION( result );				break;
			
			//	モンスター
			case	APIAccessId.MONSTER_SELL:							APIAccessForMonster.updateOnline_SELL( result );						break;
			// Monster replies go to APIAccessForMonster. The favorite case below is the monster
			// one and is separate from the profile favorite case further down.
			case	APIAccessId.MONSTER_POWER_UP:						APIAccessForMonster.updateOnline_POWER_UP( result );					break;
			case	APIAccessId.MONSTER_EVOLUTION:					APIAccessForMonster.updateOnline_EVOLUTION( result );					break;
			case	APIAccessId.MONSTER_FUSION:						APIAccessForMonster.updateOnline_FUSION( result );						break;
			case	APIAccessId.MONSTER_SET_PARTY_ALL:				APIAccessForMonster.updateOnline_SET_PARTY_ALL( result );				break;
			case	APIAccessId.MONSTER_GET_ALBUM:					APIAccessForMonster.updateOnline_GET_ALBUM( result );					break;
			case	APIAccessId.MONSTER_GET_ALBUM_FOR_OTHER:			APIAccessForMonster.updateOnline_GET_ALBUM_FOR_OTHER( result );			break;
			case	APIAccessId.MONSTER_GET_DROP_INFO:				APIAccessForMonster.updateOnline_GET_DROP_INFO( result );				break;
			case	APIAccessId.MONSTER_SKILL_POWER_UP:				APIAccessForMonster.updateOnline_SKILL_POWER_UP( result );				break;
			case	APIAccessId.MONSTER_SET_ENDLESS_PARTY_ALL:		APIAccessForMonster.updateOnline_SET_ENDLESS_PARTY_ALL( result );		break;
			case	APIAccessId.MONSTER_SET_FAVORITE:					APIAccessForMonster.updateOnline_SET_FAVORITE( result );				break;
			
			//	揺らせ
			case	APIAccessId.SHAKE_MONSTER_SEND_REQUEST:					APIAccessForShakeMonster.updateOnline_SEND_REQUEST( result );			break;
			// Shake-monster replies mirror the request switch case for case, all in
			// APIAccessForShakeMonster.
			case	APIAccessId.SHAKE_MONSTER_SELECT_USER:					APIAccessForShakeMonster.updateOnline_SELECT_USER( result );			break;
			case	APIAccessId.SHAKE_MONSTER_WAIT_RESULT:					APIAccessForShakeMonster.updateOnline_WAIT_RESULT( result );			break;
			case	APIAccessId.SHAKE_MONSTER_GET_USER_HISTORY_LIST:			APIAccessForShakeMonster.updateOnline_GET_USER_HISTORY_LIST( result );	break;
			case	APIAccessId.SHAKE_MONSTER_GET_MONSTER_HISTORY_LIST:		APIAccessForShakeMonster.updateOnline_GET_MONSTER_HISTORY_LIST( result ); break;
			case	APIAccessId.SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL:		APIAccessForShakeMonster.updateOnline_GET_MONSTER_HISTORY_DETAIL( result );	break;
			case	APIAccessId.SHAKE_MONSTER_GET_TOP_INFO:					APIAccessForShakeMonster.updateOnline_GET_TOP_INFO( result );			break;
			case	APIAccessId.SHAKE_MONSTER_GET_ALBUM:						APIAccessForShakeMonster.updateOnline_GET_ALBUM( result );				break;
			case	APIAccessId.SHAKE_MONSTER_GET_REWARD_LIST:				APIAccessForShakeMonster.updateOnline_GET_REWARD_LIST( result );		break;
			case	APIAccessId.SHAKE_MONSTER_ADJUST_AFTER_SHAKE:				APIAccessForShakeMonster.updateOnline_ADJUST_AFTER_SHAKE( result );		break;
			case	APIAccessId.SHAKE_MONSTER_CANCEL:							APIAccessForShakeMonster.updateOnline_CANCEL( result );					break;
			
			//	ワールド
			case	APIAccessId.WORLD_DUNGEON_START:					APIAccessForWorld.updateOnline_DUNGEON_START( result, false );			break;
			// The normal dungeon start above and the endless start below are the only handlers in
			// this switch given a second argument. Both pass the constant false, and every other
			// handler takes the result alone.
			case	APIAccessId.WORLD_DUNGEON_RESULT:					APIAccessForWorld.updateOnline_DUNGEON_RESULT( result );				break;
			case	APIAccessId.WORLD_GET_FELLOW_LIST:				APIAccessForWorld.updateOnline_GET_FELLOW_LIST( result );				break;
			case	APIAccessId.WORLD_GET_RANKING_LIST:				APIAccessForWorld.updateOnline_GET_RANKING_LIST( result );				break;
			case	APIAccessId.WORLD_GET_MONSTER_RANKING_LIST:		APIAccessForWorld.updateOnline_GET_MONSTER_RANKING_LIST( result );		break;
			case	APIAccessId.WORLD_GET_DUNGEON_INFO:				APIAccessForWorld.updateOnline_GET_DUNGEON_INFO( result );				break;
			case	APIAccessId.WORLD_GET_DAILY_DUNGEON_INFO:			APIAccessForWorld.updateOnline_GET_DAILY_DUNGEON_INFO( result );		break;
			case	APIAccessId.WORLD_DUNGEON_CONTINUE:				APIAccessForWorld.updateOnline_DUNGEON_CONTINUE( result );				break;
			case	APIAccessId.WORLD_RECIEVE_STAR_REWARD:			APIAccessForWorld.updateOnline_RECIEVE_STAR_REWARD( result );			break;
			case	APIAccessId.WORLD_GET_EVENT_DUNGEON_INFO:			APIAccessForWorld.updateOnline_GET_EVENT_DUNGEON_INFO( result );		break;
			case	APIAccessId.WORLD_EVENT_DUNGEON_START:			APIAccessForWorld.updateOnline_EVENT_DUNGEON_START( result );			break;
			case	APIAccessId.WORLD_EVENT_DUNGEON_RESULT:			APIAccessForWorld.updateOnline_EVENT_DUNGEON_RESULT( result );			break;
			case	APIAccessId.WORLD_GET_ENDLESS_DUNGEON_INFO:		APIAccessForWorld.updateOnline_GET_ENDLESS_DUNGEON_INFO( result );		break;
			// This passes false as its second argument, just like the normal dungeon start.
			case	APIAccessId.WORLD_ENDLESS_DUNGEON_START:			APIAccessForWorld.updateOnline_ENDLESS_DUNGEON_START( result, false );	break;
			case	APIAccessId.WORLD_ENDLESS_DUNGEON_RESULT:			APIAccessForWorld.updateOnline_ENDLESS_DUNGEON_RESULT( result );		break;
			case	APIAccessId.WORLD_GET_ENDLESS_RANKING_LIST:		APIAccessForWorld.updateOnline_GET_ENDLESS_RANKING_LIST( result );		break;
			case	APIAccessId.WORLD_GET_ENDLESS_HISTORY_LIST:		APIAccessForWorld.updateOnline_GET_ENDLESS_HISTORY_LIST( result );		break;
			case	APIAccessId.WORLD_DUNGEON_ADVENT_START:			APIAccessForWorld.updateOnline_DUNGEON_ADVENT_START( result );			break;
			case	APIAccessId.WORLD_DUNGEON_ADVENT_RESULT:			APIAccessForWorld.updateOnline_DUNGEON_ADVENT_RESULT( result );			break;
			// Guerrilla start and result have cases here, but WORLD_GET_GUERRILLA_DUNGEON_INFO
			// does not. That reply is applied only by the common guerrilla updater called before
			// this switch.
			case	APIAccessId.WORLD_GUERRILLA_DUNGEON_START:		APIAccessForWorld.updateOnline_GUERRILLA_DUNGEON_START( result );		break;
			case	APIAccessId.WORLD_GUERRILLA_DUNGEON_RESULT:		APIAccessForWorld.updateOnline_GUERRILLA_DUNGEON_RESULT( result );		break;
			case	APIAccessId.WORLD_DUNGEON_RESUME:					APIAccessForWorld.updateOnline_DUNGEON_RESUME( result );				break;
			// The plain multi info reply. FROM_RESULT further down is routed to this same updater.
			case	APIAccessId.WORLD_GET_MULTI_INFO:                 APIAccessForWorld.updateOnline_GET_MULTI_INFO( result );				break;
			// Multi start is built and applied under the START_MULTI_DUNGEON names, not the ID's
			// own name.
			case	APIAccessId.WORLD_START_MULTI_DUNGEON:                   APIAccessForWorld.updateOnline_START_MULTI_DUNGEON( result );			break;
			// This reply goes to the same handler as ID_WORLD_GET_MULTI_INFO, matching the builder
			// choice in SetAccessRequest.
			case	APIAccessId.WORLD_GET_MULTI_INFO_FROM_RESULT:             APIAccessForWorld.updateOnline_GET_MULTI_INFO( result );			break;

			//	ガチャ
			case	APIAccessId.GACHA_GET_LIST:						APIAccessForGacha.updateOnline_GET_LIST( result );						break;
			// Gacha play and history replies each go to their own APIAccessForGacha updater.
			case	APIAccessId.GACHA_PLAY:							APIAccessForGacha.updateOnline_PLAY( result );							break;
			case	APIAccessId.GACHA_GET_HISTORY_LIST:				APIAccessForGacha.updateOnline_GET_HISTORY_LIST( result );				break;
			
			//	フレンド
			case	APIAccessId.FRIEND_GET_LIST:						APIAccessForFriend.updateOnline_GET_LIST( result );						break;
			// Friend replies go to APIAccessForFriend. This is in addition to the four common
			// friend updaters that have already run on the same result.
			case	APIAccessId.FRIEND_REQUEST:						APIAccessForFriend.updateOnline_REQUEST( result );						break;
			case	APIAccessId.FRIEND_RESPONSE:						APIAccessForFriend.updateOnline_RESPONSE( result );						break;
			case	APIAccessId.FRIEND_CANCEL_REQUEST:				APIAccessForFriend.updateOnline_CANCEL_REQUEST( result );				break;
			case	APIAccessId.FRIEND_REMOVE:						APIAccessForFriend.updateOnline_REMOVE( result );						break;
			case	APIAccessId.FRIEND_SEARCH_BY_ID:					APIAccessForFriend.updateOnline_SEARCH_BY_ID( result );					break;
			case	APIAccessId.FRIEND_SEARCH_BY_SHAKE:				APIAccessForFriend.updateOnline_SEARCH_BY_SHAKE( result );				break;
			case	APIAccessId.FRIEND_GET_LIST_ALL:					APIAccessForFriend.updateOnline_GET_LIST_ALL( result );					break;
			case	APIAccessId.FRIEND_SEARCH_BY_AUTO:				APIAccessForFriend.updateOnline_SEARCH_BY_AUTO( result );				break;
			case	APIAccessId.FRIEND_REQUEST_AT_ONCE:				APIAccessForFriend.updateOnline_REQUEST_AT_ONCE( result );				break;
			case	APIAccessId.FRIEND_GET_STATUS:					APIAccessForFriend.updateOnline_GET_STATUS( result );					break;
			// Friend shake replies stay in APIAccessForFriend, separate from the shake-monster
			// updaters above.
			case	APIAccessId.FRIEND_SHAKE_SELECT_USER:				APIAccessForFriend.updateOnline_SHAKE_SELECT_USER( result );			break;
			case	APIAccessId.FRIEND_SHAKE_WAIT_RESULT:				APIAccessForFriend.updateOnline_SHAKE_WAIT_RESULT( result );			break;
			case	APIAccessId.FRIEND_SHAKE_CANCEL:					APIAccessForFriend.updateOnline_SHAKE_CANCEL( result );					break;
			case	APIAccessId.FRIEND_SHAKE_ADJUST_AFTER_SHAKE:		APIAccessForFriend.updateOnline_SHAKE_ADJUST_AFTER_SHAKE( result );		break;

			//	ショップ
			case	APIAccessId.SHOP_GET_LIST:						APIAccessForShop.updateOnline_GET_LIST( result );						break;
			// Shop replies, dummy purchase included, each go to one APIAccessForShop updater.
			case	APIAccessId.SHOP_DUMMY_PURCHASE:					APIAccessForShop.updateOnline_DUMMY_PURCHASE( result );					break;
			case	APIAccessId.SHOP_EXCHANGE:						APIAccessForShop.updateOnline_EXCHANGE( result );						break;
			case	APIAccessId.SHOP_CHECK_AGE:						APIAccessForShop.updateOnline_CHECK_AGE( result );						break;
			
			//	プロフィール
			case	APIAccessId.PROFILE_GET_TOP:						APIAccessForProfile.updateOnline_GET_TOP( result );						break;
			case	APIAccessId.PROFILE_GET_DETAIL:					APIAccessForProfile.updateOnline_GET_DETAIL( result );					break;	
			case	APIAccessId.PROFILE_GET_COMMENT_LIST:				APIAccessForProfile.updateOnline_GET_COMMENT_LIST( result );			break;	
			case	APIAccessId.PROFILE_SET_MESSAGE:					APIAccessForProfile.updateOnline_SET_MESSAGE( result );					break;	
			case	APIAccessId.PROFILE_SEND_COMMENT:					APIAccessForProfile.updateOnline_SEND_COMMENT( result );				break;	
			// As on the request side, the FAVORITE_FRIEND ID goes to
			// APIAccessForProfile.updateOnline_SET_FAVORITE, not to the monster favorite updater.
			case	APIAccessId.PROFILE_SET_FAVORITE_FRIEND:					APIAccessForProfile.updateOnline_SET_FAVORITE( result );				break;	
			case	APIAccessId.PROFILE_REMOVE_COMMENT:				APIAccessForProfile.updateOnline_REMOVE_COMMENT( result );				break;	
			case	APIAccessId.PROFILE_SET_LEADER_MONSTER:			APIAccessForProfile.updateOnline_SET_LEADER_MONSTER( result );			break;	
			case	APIAccessId.PROFILE_GET_PLAY_DATA:				APIAccessForProfile.updateOnline_GET_PLAY_DATA( result );				break;
			case	APIAccessId.PROFILE_GET_FAVORITE_LIST:			APIAccessForProfile.updateOnline_GET_FAVORITE_LIST( result );			break;
			case	APIAccessId.PROFILE_GET_FAVORITE_MONSTER_LIST:	APIAccessForProfile.updateOnline_GET_FAVORITE_MONSTER_LIST( result );	break;
			case	APIAccessId.PROFILE_SET_FAVORITE_MONSTER_LIST:	APIAccessForProfile.updateOnline_SET_FAVORITE_MONSTER_LIST( result );	break;
			
			//	闘技場
			case	APIAccessId.COLOSSEUM_GET_INFO:					APIAccessForColosseum.updateOnline_GET_INFO( result );					break;
			// Colosseum replies go to APIAccessForColosseum. The league party updater has already
			// run for every reply as a common step.
			case	APIAccessId.COLOSSEUM_LEAGUE_GET_INFO:				APIAccessForColosseum.updateOnline_LEAGUE_GET_INFO( result );			break;
			case	APIAccessId.COLOSSEUM_LEAGUE_SEARCH_BY_AUTO:		APIAccessForColosseum.updateOnline_LEAGUE_SEARCH_BY_AUTO( result );		break;
			case	APIAccessId.COLOSSEUM_LEAGUE_SELECT_USER:			APIAccessForColosseum.updateOnline_LEAGUE_SELECT_USER( result );		break;
			case	APIAccessId.COLOSSEUM_LEAGUE_GET_HISTORY:			APIAccessForColosseum.updateOnline_LEAGUE_GET_HISTORY( result );		break;
			case	APIAccessId.COLOSSEUM_LEAGUE_SET_PARTY_ATTACK:	APIAccessForColosseum.updateOnline_LEAGUE_SET_PARTY_ATTACK( result );	break;
			case	APIAccessId.COLOSSEUM_LEAGUE_SET_PARTY_DEFENSE:	APIAccessForColosseum.updateOnline_LEAGUE_SET_PARTY_DEFENSE( result );	break;
			case	APIAccessId.COLOSSEUM_LEAGUE_START:				APIAccessForColosseum.updateOnline_LEAGUE_START( result );				break;
			case	APIAccessId.COLOSSEUM_LEAGUE_RECOVER_BP_ALL:		APIAccessForColosseum.updateOnline_LEAGUE_RECOVER_BP_ALL( result );		break;
			case	APIAccessId.COLOSSEUM_LEAGUE_REVENGE:				APIAccessForColosseum.updateOnline_LEAGUE_REVENGE( result );			break;
			case	APIAccessId.COLOSSEUM_LEAGUE_REVENGE_MATCHING:	APIAccessForColosseum.updateOnline_LEAGUE_REVENGE_MATCHING( result );	break;
			// Replay sits later in this switch than in the request switch. The order of cases does
			// not change which handler runs.
			case	APIAccessId.COLOSSEUM_LEAGUE_REPLAY:				APIAccessForColosseum.updateOnline_LEAGUE_REPLAY( result );				break;
			// Ranking list and ranking deck close the colosseum block, matching the last two
			// colosseum builders.
			case	APIAccessId.COLOSSEUM_LEAGUE_GET_RANKING_LIST:	APIAccessForColosseum.updateOnline_LEAGUE_GET_RANKING_LIST( result );	break;
			case	APIAccessId.COLOSSEUM_LEAGUE_GET_RANKING_DECK:	APIAccessForColosseum.updateOnline_LEAGUE_GET_RANKING_DECK( result );	break;
			
			//	チュートリアル
			case	APIAccessId.TUTORIAL_SET_STEP:					APIAccessForTutorial.updateOnline_SET_STEP( result );					break;
			// Tutorial step and end replies each go to one APIAccessForTutorial updater.
			case	APIAccessId.TUTORIAL_END:							APIAccessForTutorial.updateOnline_END( result );						break;
			
			//	ミッション
			case	APIAccessId.MISSION_GET_PANEL_MISSION_INFO:		APIAccessForMission.updateOnline_GET_PANEL_MISSION_INFO( result );		break;
			// The panel mission reward reply goes to its own updater, separate from the info reply
			// above.
			case	APIAccessId.MISSION_GET_PANEL_MISSION_REWARD:		APIAccessForMission.updateOnline_GET_PANEL_MISSION_REWARD( result );	break;

            //  マルチ
            case    APIAccessId.MULTI_CHECK_ROOM_COMMENT:             APIAccessForMulti.updateOnline_CHECK_ROOM_COMMENT( result );            break;
            // Multi replies go to APIAccessForMulti and mirror the request cases one for one.
            case    APIAccessId.MULTI_GET_ITEM_INFO:                  APIAccessForMulti.updateOnline_GET_ITEM_INFO( result );                 break;
            case    APIAccessId.MULTI_EXCHANGE_ITEM:                  APIAccessForMulti.updateOnline_EXCHANGE_ITEM( result );                 break;
            case    APIAccessId.MULTI_DEBUG_ADD_ITEM:                 APIAccessForMulti.updateOnline_DEBUG_ADD_ITEM( result );                break;
            // DEBUG_SYNC follows, and its reply goes to APIAccessForSystem just as its request
            // did. It is the last case, and no default follows it.
            case    APIAccessId.MULTI_GET_ROOM_LIST:                  APIAccessForMulti.updateOnline_GET_ROOM_LIST( result );                 break;
            
			//	デバッグ
			case	APIAccessId.DEBUG_SYNC:							APIAccessForSystem.updateOnline_DEBUG_SYNC( result );					break;
		}
	}

}
