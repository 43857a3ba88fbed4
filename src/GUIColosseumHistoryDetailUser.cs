/*
 * Fills one side of a colosseum match-history detail. SetUpData picks the own or the opponent
 * detail from the history item, and dims the leader icon when that side lost. It then fills
 * points, arrows, name and monster icons through SetCommonUI, and shows the attack or defense
 * background. Dimming uses a fresh copy of matMono with _brightness set to 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIColosseumHistoryDetailUser : MonoBehaviour
{
	[SerializeField]
	Material	matNormal	= null;
	[SerializeField]
	Material	matMono		= null;	
	[SerializeField]
	exSprite	sprLeaderIcon	= null;
	[SerializeField]
	GameStringsFont gsfUserName	= null;
	[SerializeField]
	GUIColosseumPt	uiColosseumPtBefore;		//	開始時のポイント
	[SerializeField]
	GUIColosseumPt	uiColosseumPtAfter;		//	終了時のポイント
	[SerializeField]
	GameObject	goUpArrow			= null;	// システム上の矢印
	[SerializeField]
	GameObject	goDownArrow			= null;	// システム上の矢印
	[SerializeField]
	GameObject	goBgLeftAttack		= null;
	[SerializeField]
	GameObject	goBgLeftDefense		= null;
	// モンスター
	[SerializeField]
	private List<exSprite> sprMonsterList	= new List<exSprite>();
	// KO
	[SerializeField]
	private List<exSprite> sprNockoutList	= new List<exSprite>();

	public void SetUpData( ColosseumLeagueHistoryItem _data, bool _isOwn )
	{
		ColosseumLeagueHistoryItem				headerData		= _data;		// 詳細の方
		// _isOwn selects DetailOwn, otherwise Detail; _data is also read directly below for the
		// result and the attack flag.
		ColosseumLeagueUserDetail				userDetail		= _isOwn ? _data.DetailOwn : _data.Detail;		// ユーザーの情報

		// 勝利情報セット
		bool	bIsWin	=	(headerData.MatchResult == ColosseumQuestData.MATCH_RESULT.WIN) == _isOwn;
		SetActiveWin( bIsWin );

		// 共通UI設定
		SetCommonUI( userDetail );

		// 攻防<<自信が攻撃>>
		if( _data.IsAttackFlg ){
			goBgLeftAttack.SetActive( true );
			goBgLeftDefense.SetActive( false );
		} else {
			goBgLeftAttack.SetActive( false );
			goBgLeftDefense.SetActive( true );
		}
	}

	private void SetCommonUI( ColosseumLeagueUserDetail _userDetail ){
		_userDetail.DumpLog();								// ログったり

		// When uiColosseumPtBefore is assigned, uiColosseumPtAfter and both arrows must be
		// assigned too. When it is not, the point and arrow block is skipped.
		if( uiColosseumPtBefore ){
			// ポイント
			uiColosseumPtBefore.SetNum( _userDetail.BeforeLeaguePoint); 
			// The after display is given both values, so it can show the change from before to
			// after.
			uiColosseumPtAfter.	SetNum( _userDetail.BeforeLeaguePoint, _userDetail.AfterLeaguePoint, false ); 

			//矢印フラグ処理
			if( _userDetail.BeforeLeaguePoint < _userDetail.AfterLeaguePoint ){
				// 増
				goUpArrow.SetActive( true );
				// Exactly one arrow shows for a rise or a fall, and neither shows when the points
				// are equal.
				goDownArrow.SetActive( false );
			} else if( _userDetail.BeforeLeaguePoint == _userDetail.AfterLeaguePoint ){
				// 同じ
				goUpArrow.SetActive( false );
				goDownArrow.SetActive( false );
			} else {
				// 減
				goUpArrow.SetActive( false );
				goDownArrow.SetActive( true );
			}
		}

		// ユーザー名
		gsfUserName.text 	= _userDetail.UserName.ToString(); 						

		// リーダーアイコン
		ChangeMonsterIcon( sprLeaderIcon, _userDetail.LeaderMonsterId );

		// パーティモンスターアイコン
		for( int i = 0; i < sprMonsterList.Count; i++ )
		{
			// Slots past the deck length get icon id 0. Slots within it also index sprNockoutList,
			// so that list must be at least as long as the deck part used.
			if( i < _userDetail.MonsterDeck.Monsters.Length) {
				// KOフラグ
				if( (int)ColosseumLeagueDeckMonster.FLAG.DEATH == (int)_userDetail.MonsterDeck.Monsters[i].Flg ) {
					// KOフラグ表示
					sprNockoutList[i].gameObject.SetActive( true );
					// KOの時はアイコンをモノクロにする
					sprMonsterList[i].gameObject.renderer.material	= new Material(matMono);
					// A new material is created on each call, from matMono rather than from the
					// sprite's current material.
					sprMonsterList[i].gameObject.renderer.material.SetFloat("_brightness", 1f);
				} else {
					// 非KO
					sprNockoutList[i].gameObject.SetActive( false );
				}
				// アイコン
				ChangeMonsterIcon( sprMonsterList[i], _userDetail.MonsterDeck.Monsters[i].MonsterId );
			}else{
				// モンスターがいない時は空にする
				ChangeMonsterIcon( sprMonsterList[i], 0 );
			}
		}
	}

	/// <summary>
	/// 勝利表示の表示/非表示切替
	/// </summary>
	private void SetActiveWin( bool _isWin ){
		// 負けは全体を暗く
		if( false == _isWin ){
			// リーダーアイコンをモノクロにする
			sprLeaderIcon.gameObject.renderer.material = new Material( matMono );
			// A win leaves the leader material unchanged, and only a loss replaces it.
			sprLeaderIcon.gameObject.renderer.material.SetFloat("_brightness", 1f);
		}
	}

	// ユーザーアイコン切り替え
	private void ChangeMonsterIcon( exSprite exsp, int _id ){
		// モンスターアイコン切り替え
		MonsterManager.SetMonsterIconTexture( exsp.gameObject.renderer.material, _id );
	}		
}
