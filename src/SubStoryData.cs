/*
 * Groups the screen data for the sub story event: the event balloons, the parent list, the child
 * list, the detail view and the clear reward. STATUS is the shared state type for the list items
 * and the detail. The constructor gives each part an empty instance, and SetDummyData replaces all
 * five parts with new objects filled with fixed sample values.
 */
using UnityEngine;
/**
 * サブストーリーイベントのデータリスト
 * @class SubStoryData
 */
public class SubStoryData {
	
	/// <summary>
	/// Shared state enum for SubStoryListItem, SubStorySubListItem and SubStoryDetail; NONE is the
	/// default each of those constructors sets.
	/// </summary>
	public enum STATUS{
		NONE = 0,
		LOCKED,
		OPEN,
		OPEN_NEW,
		CLEAR,
	}

	public SubStoryEvent eventData;		//!< イベントバルーンのデータ
	public SubStoryList listData;			//!< 親リストのデータ
	public SubStorySubList subListData;	//!< 子リストのデータ
	public SubStoryDetail detailData;		//!< 詳細のデータ
	public SubStoryClearReward clearRewardData;			//!< クリア報酬受け取りのデータ

	/// <summary>
	/// Every part is created here, so callers can read any field without a null check before real
	/// data is assigned.
	/// </summary>
	public SubStoryData( ) {
		eventData = new SubStoryEvent( );
		listData = new SubStoryList( );
		subListData = new SubStorySubList( );
		detailData = new SubStoryDetail( );
		clearRewardData = new SubStoryClearReward( );
	}

	/// <summary>
	/// Builds new objects instead of editing the existing ones, so references taken to the old
	/// parts before this call keep their old contents.
	/// </summary>
	public void SetDummyData() {
		// DUMMY
		SubStoryEventBalloon[] balloons = new SubStoryEventBalloon[ 2 ];
		balloons[ 0 ] = new SubStoryEventBalloon( );
		balloons[ 0 ].IconNo = 1;
		balloons[ 0 ].Name = "シリウス";
		balloons[ 0 ].Message = "スタッシーがしゃべるらしいよ。スタッシーがしゃべるらしいよ。スタッシーがしゃべるらしいよ。";
		balloons[ 1 ] = new SubStoryEventBalloon( );
		balloons[ 1 ].IconNo = 2;
		balloons[ 1 ].Name = "村人A";
		balloons[ 1 ].Message = "村人がしゃべるらしいよ。村人がしゃべるらしいよ。村人がしゃべるらしいよ。村人がしゃべるらしいよ。";
		// eventData is replaced with a fresh instance before the title and balloons are set.
		eventData = new SubStoryEvent( );
		eventData.Balloons = balloons;
		eventData.Title = "タイトル要素 24px";
		// Five parent entries with ids 1 to 5, mixing CLEAR, OPEN and OPEN_NEW states.
		SubStoryListItem[] items = new SubStoryListItem[ 5 ];
		items[ 0 ] = new SubStoryListItem( );
		items[ 0 ].SubStoryParentId = 1;
		items[ 0 ].IconNo = 1;
		items[ 0 ].Status = STATUS.CLEAR;
		items[ 0 ].Title = "親サブストーリータイトル";
		items[ 1 ] = new SubStoryListItem( );
		items[ 1 ].SubStoryParentId = 2;
		items[ 1 ].IconNo = 1;
		items[ 1 ].Status = STATUS.OPEN;
		items[ 1 ].Title = "はじめてのおつかい";
		items[ 2 ] = new SubStoryListItem( );
		items[ 2 ].SubStoryParentId = 3;
		items[ 2 ].IconNo = 1;
		items[ 2 ].Status = STATUS.OPEN_NEW;
		items[ 2 ].Title = "イノベーションのジレンマ";
		items[ 3 ] = new SubStoryListItem( );
		items[ 3 ].SubStoryParentId = 4;
		items[ 3 ].IconNo = 1;
		items[ 3 ].Status = STATUS.OPEN_NEW;
		items[ 3 ].Title = "資本主義の洗礼〜先行き不透明〜";
		items[ 4 ] = new SubStoryListItem( );
		items[ 4 ].SubStoryParentId = 5;
		items[ 4 ].IconNo = 1;
		items[ 4 ].Status = STATUS.OPEN;
		items[ 4 ].Title = "サンプルテキストサンプルテキスト";
		listData = new SubStoryList( );
		listData.Items = items;
		// Six child entries; the last two are LOCKED and get no title or world name, so they keep
		// the empty strings set by the constructor.
		SubStorySubListItem[] sub_items = new SubStorySubListItem[ 6 ];
		sub_items[ 0 ] = new SubStorySubListItem( );
		sub_items[ 0 ].SubStoryId = 1;
		sub_items[ 0 ].Status = STATUS.CLEAR;
		sub_items[ 0 ].Title = "はじめてのおつかい";
		sub_items[ 0 ].WorldName = "ワールド3";
		sub_items[ 1 ] = new SubStorySubListItem( );
		sub_items[ 1 ].SubStoryId = 2;
		sub_items[ 1 ].Status = STATUS.CLEAR;
		sub_items[ 1 ].Title = "車にきをつけて";
		sub_items[ 1 ].WorldName = "ワールド3";
		sub_items[ 2 ] = new SubStorySubListItem( );
		sub_items[ 2 ].SubStoryId = 3;
		sub_items[ 2 ].Status = STATUS.CLEAR;
		sub_items[ 2 ].Title = "おつりはもらった？";
		sub_items[ 2 ].WorldName = "ワールド1";
		sub_items[ 3 ] = new SubStorySubListItem( );
		sub_items[ 3 ].SubStoryId = 4;
		sub_items[ 3 ].Status = STATUS.OPEN_NEW;
		sub_items[ 3 ].Title = "まっすぐかえろう";
		sub_items[ 3 ].WorldName = "ワールド2";
		sub_items[ 4 ] = new SubStorySubListItem( );
		sub_items[ 4 ].SubStoryId = 5;
		sub_items[ 4 ].Status = STATUS.LOCKED;
		sub_items[ 5 ] = new SubStorySubListItem( );
		sub_items[ 5 ].SubStoryId = 6;
		sub_items[ 5 ].Status = STATUS.LOCKED;
		subListData = new SubStorySubList( );
		subListData.IconNo = 1;
		subListData.Message = "親サブストーリー";
		subListData.Items = sub_items;
		// The detail copies the title and world name of child entry 4 but sets SubStoryId to 1.
		detailData = new SubStoryDetail( );
		detailData.SubStoryId = 1;
		detailData.IconNo = 1;
		detailData.Message = "親サブストーリー";
		detailData.Status = STATUS.OPEN_NEW;
		detailData.Title = "まっすぐかえろう";
		detailData.WorldName = "ワールド2";
		detailData.TextDetail = "ストーリー詳細ストーリー詳細ストーリー詳細ストーリー詳細ストーリー詳細ストーリー詳細ストーリー詳細ストーリー詳細ストーリー詳細ストーリー詳細ストーリー詳細ストーリー詳細";
		detailData.TextPlace = "始まりの大陸＞曲がりくねった川＞ステージ名ステージ名ステージ名ステージ名";
		detailData.TextCondition = "モンスター名モンスター名をパーティーに入れて特定クエストをクリア";
		// Two MONSTER rewards followed by STAR_PIECE, FRIEND_POINT and USER_EXP entries; the last
		// three pass 0 as their second argument.
		AssetData[] rewards = new AssetData[ 5 ];
		rewards[ 0 ] = new AssetData( AssetData.CATEGORY.MONSTER, 220, 1 );
		rewards[ 1 ] = new AssetData( AssetData.CATEGORY.MONSTER, 229, 1 );
		rewards[ 2 ] = new AssetData( AssetData.CATEGORY.STAR_PIECE, 0, 1 );
		rewards[ 3 ] = new AssetData( AssetData.CATEGORY.FRIEND_POINT, 0, 1 );
		rewards[ 4 ] = new AssetData( AssetData.CATEGORY.USER_EXP, 0, 500 );
		clearRewardData = new SubStoryClearReward( );
		clearRewardData.Title = "村人Aから報酬をもらった！";
		clearRewardData.Rewards = rewards;
	}
}
