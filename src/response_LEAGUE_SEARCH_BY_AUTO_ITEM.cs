/*
 * Parses one colosseum league opponent for two responses that name some keys differently, and
 * builds a ColosseumLeagueUserHeader or a ColosseumLeagueUserDetail from it. Each deck monster is
 * parsed by response_LEAGUE_SEARCH_BY_AUTO_ITEM_MONSTER and stored at once as a
 * ColosseumLeagueDeckMonster, so the parsed monster objects are not kept.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// コロシアム/リーグ戦/非同期リーグ/検索処理
/// </summary>
public class response_LEAGUE_SEARCH_BY_AUTO_ITEM : responseBase
{
	public int userId;								//	ユーザーID
	public string nickName;							//	ユーザーネーム
	public int rank;								//	リーグ段位
	public int winPoint;							//	勝利ポイント
	public int losePoint;							//	敗北ポイント
	public int defenseWinCount;						//	防御した回数
	public int defenseLoseCount;					//	防御された回数
	public int leaderMonsterId;						//	リーダーモンスター
	public ColosseumLeagueDeckMonster[] monsters;	// デッキに紐付くモンスター一覧
	public string comment;							// 挑発コメント
	public int beforeRank;							// 変動前のランク
	public int afterRank;							// 変動後のランク
	public int beforeLeaguePoint;					// 変動前のリーグポイント
	public int afterLeaguePoint;					// 変動後のリーグポイント

	//	コンストラクタ
	public response_LEAGUE_SEARCH_BY_AUTO_ITEM(JSONObject json)
	{
		// リーグ挑戦者リスト と 防衛ユーザー情報取得 で userId 項目名が異なっている
		if (json.GetInt("userId") > 0)
		{
			// リーグ挑戦者リスト の場合
			this.userId = json.GetInt("userId");
		}
		else if (json.GetInt("targetUserId") > 0)
		{
			// 防衛ユーザー情報取得 の場合
			this.userId = json.GetInt("targetUserId");
		}
		else
		{
			// userId falls back to 0 when neither userId nor targetUserId is positive; when both
			// are positive, userId wins.
			this.userId = 0;
		}
		this.nickName = json.GetString("nickname");
		this.rank = json.GetInt("rank");
		this.winPoint = json.GetInt("winLeaguePoint");
		this.losePoint = json.GetInt("loseLeaguePoint");
		this.defenseWinCount = json.GetInt("defenseWinCount");
		this.defenseLoseCount = json.GetInt("defenseLoseCount");
		this.leaderMonsterId = json.GetInt("leaderMonsterId");
		this.comment = json.GetString("comment");
		// デッキ情報
		JSONObject deck_monster_list = json.GetJSONObject("deckMonsterList");
		// The deck is accepted only when it is present and passes IsProperArray with "monsterId".
		// Otherwise monsters is an empty array, which both Create methods then hand out as the
		// deck.
		if (deck_monster_list != null && deck_monster_list.IsProperArray("monsterId"))
		{
			this.monsters = new ColosseumLeagueDeckMonster[deck_monster_list.Count];
			for (int i = 0; i < deck_monster_list.Count; ++i)
			{
				this.monsters[i] = (new response_LEAGUE_SEARCH_BY_AUTO_ITEM_MONSTER(deck_monster_list[i])).CreateLeagueUnknownDeckMonster();
			}
		}
		else
		{
			this.monsters = new ColosseumLeagueDeckMonster[0];
		}
		this.beforeRank = json.GetInt("beforeRank");
		this.afterRank = json.GetInt("afterRank");
		this.beforeLeaguePoint = json.GetInt("beforeLeaguePoint");
		this.afterLeaguePoint = json.GetInt("afterLeaguePoint");
	}

	//	ユーザーヘッダー情報作成
	public ColosseumLeagueUserHeader CreateUserHeader()
	{
		// Deck = { Monsters = ... } is a nested initializer: it sets Monsters on the Deck object
		// the header already holds, so Deck must be non-null after construction.
		return new ColosseumLeagueUserHeader
		{
			UserId = this.userId,
			UserName = this.nickName,
			Rank = this.rank,
			LeaderMonsterId = this.leaderMonsterId,
			WinPoint = this.winPoint,
			LosePoint = this.losePoint,
			DefenseWinCount = this.defenseWinCount,
			DefenseLoseCount = this.defenseLoseCount,
			Deck =
			{
				Monsters = this.monsters
			},
			Comment = this.comment
		};
	}

	//	ユーザー詳細情報取得
	public ColosseumLeagueUserDetail CreateUserDetail()
	{
		// The detail puts the same monsters array in both MonsterDeck and Deck, so both share one
		// array instance. beforeRank and afterRank feed BeforeRate and AfterRate.
		return new ColosseumLeagueUserDetail
		{
			UserId = this.userId,
			UserName = this.nickName,
			Rank = this.rank,
			BeforeRate = this.beforeRank,
			AfterRate = this.afterRank,
			BeforeLeaguePoint = this.beforeLeaguePoint,
			AfterLeaguePoint = this.afterLeaguePoint,
			LeaderMonsterId = this.leaderMonsterId,
			MonsterDeck =
			{
				Monsters = this.monsters
			},
			WinPoint = this.winPoint,
			LosePoint = this.losePoint,
			DefenseWinCount = this.defenseWinCount,
			DefenseLoseCount = this.defenseLoseCount,
			Deck =
			{
				Monsters = this.monsters
			}
		};
	}
}

//	モンスターJSON解釈
public class response_LEAGUE_SEARCH_BY_AUTO_ITEM_MONSTER : responseBase
{
	public int monsterId;							// モンスターID
	/// <summary>
	/// Holds hiddenFlg or deathFlg, whichever is positive first, and is later cast to
	/// ColosseumLeagueDeckMonster.FLAG.
	/// </summary>
	public int flg;									// 不明フラグ

	public response_LEAGUE_SEARCH_BY_AUTO_ITEM_MONSTER(JSONObject json)
	{
		// モンスター情報
		monsterId = json.GetInt("monsterId");

		// リーグ挑戦者リスト と 防衛ユーザー情報取得 で deathFlg 項目名が異なっている
		if (json.GetInt("hiddenFlg") > 0)
		{
			// リーグ挑戦者リスト の場合
			flg = json.GetInt("hiddenFlg");
		}
		else if (json.GetInt("deathFlg") > 0)
		{
			// 防衛ユーザー情報取得 の場合
			flg = json.GetInt("deathFlg");
		}
		else
		{
			// With neither flag positive, flg is 0; a positive hiddenFlg takes precedence over
			// deathFlg.
			flg = 0;
		}
	}

	public ColosseumLeagueDeckMonster CreateLeagueUnknownDeckMonster()
	{
		// The int is cast without a range check, so a value outside the FLAG members still becomes
		// a FLAG value.
		return new ColosseumLeagueDeckMonster() { MonsterId = monsterId, Flg = (ColosseumLeagueDeckMonster.FLAG)flg };
	}
}
