// Stand-in of the game's server: the colosseum league in an open season — its header (rank, points,
// battle points), the parties, automatic matching with opponents, the battle worked out here turn by
// turn (battleSetup / battleTurn / battleFinish as the client's response_BATTLE_DETAIL reads them),
// its result on both players' points and histories, replay, revenge, the ranking and its decks,
// and battle-point recovery with a star piece.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		static partial void LeagueHandlers()
		{
			On("080101", (c, q) => LeagueHeader(c));								// COLOSSEUM_LEAGUE_GET_INFO
			// この期のリーグではアクションスキル1が使えない (対戦前のパーティ確認 ColosseumPartyCheckView が一覧にする)
			On("080001", (c, q) => J("invalidActionSkillIds", new JArray(LEAGUE_INVALID_ACTION_SKILL), "invalidAutoSkillIds", new JArray(),	// COLOSSEUM_GET_INFO
				"nextNeedLeaguePoints", new JArray(LEAGUE_REWARD_POINT, LEAGUE_REWARD_POINT * 2, LEAGUE_REWARD_POINT * 3),
				"notificationInfo", J("winCount", c.P.DefenseWin, "loseCount", c.P.DefenseLose,
					"defenseHistoryList", new JArray(DefenseHistory(c).Take(c.P.NewDefenseHistoryCount).Select(b => HistoryItem(c, b, false))))));

			On("080104", (c, q) => J("attack", J("userMonsterId", LeagueDeck(c.P, true)), "defense", J("userMonsterId", LeagueDeck(c.P, false))));	// COMMON_GET_USER_COLOSSEUM_LEAGUE_PARTY
			On("080105", (c, q) => {												// COLOSSEUM_LEAGUE_SET_PARTY: deckType 1 攻撃, 2 防御
				int[] ids = Ints(q, "deckData");
				if (ids.All(id => id == 0)) throw new ApiError("E-CL05", "パーティにモンスターがいません");
				foreach (int id in ids) if (id != 0) Own(c, id);
				if (Int(q, "deckType") == 2) c.P.LeagueDefenseDeck = ids; else c.P.LeagueAttackDeck = ids;
				return new JObject();
			});

			// 自動マッチング: 近いリーグポイントの相手を3人
			On("080106", (c, q) => {												// COLOSSEUM_LEAGUE_SEARCH_BY_AUTO
				var list = Opponents(c).OrderBy(o => Math.Abs(o.LeaguePoint - c.P.LeaguePoint)).Take(3).ToList();
				c.P.MatchedOpponents = list.Select(o => o.UserId).ToList();
				c.P.MatchingId = c.S.NewMatchingId();
				return J("matchingUserList", new JArray(list.Select(o => UserHeader(o, "userId"))), "matchingId", c.P.MatchingId);
			});
			On("080107", (c, q) => new JObject());								// COLOSSEUM_LEAGUE_SELECT_USER (GET_INFO と一緒)

			On("080109", (c, q) => {												// COLOSSEUM_LEAGUE_START
				if (Int(q, "matchingId") != c.P.MatchingId || !c.P.MatchedOpponents.Contains(Int(q, "targetUserId")))
					throw new ApiError("E-CL02", "対戦相手の情報が古くなりました。｜もう一度相手を探してください。");
				return LeagueBattleReply(c, c.S.LeaguePlayer(Int(q, "targetUserId")), null);
			});
			On("080110", (c, q) => {												// COLOSSEUM_LEAGUE_REVENGE: 攻めてきた相手に
				LeagueBattle old = c.S.LeagueBattles.FirstOrDefault(b => b.Id == Int(q, "battleHistoryId") && b.DefenderId == c.P.UserId);
				if (old == null || old.Revenged) throw new ApiError("E-CL03", "リベンジできません");
				return LeagueBattleReply(c, c.S.LeaguePlayer(old.AttackerId), old);
			});
			On("080111", (c, q) => {												// COLOSSEUM_LEAGUE_REVENGE_MATCHING
				Player o = c.S.LeaguePlayer(Int(q, "targetUserId"));
				if (o == null) throw new ApiError("E-CL04", "相手が見つかりません");
				c.P.MatchingId = c.S.NewMatchingId();
				return J("matchingUserList", new JArray(UserHeader(o, "userId")), "matchingId", c.P.MatchingId);
			});
			On("080103", (c, q) => {												// COLOSSEUM_LEAGUE_REPLAY
				LeagueBattle b = c.S.LeagueBattles.FirstOrDefault(x => x.Id == Int(q, "battleHistoryId") && (x.AttackerId == c.P.UserId || x.DefenderId == c.P.UserId));
				if (b == null) throw new ApiError("E-CL06", "この対戦は見られません");
				return b.Detail.DeepClone();
			});
			On("080102", (c, q) => {												// COLOSSEUM_LEAGUE_GET_HISTORY: 見たので新着は消える
				c.P.NewDefenseHistoryCount = 0;
				return J("attackWinCount", c.P.AttackWin, "attackLoseCount", c.P.AttackLose, "defenseWinCount", c.P.DefenseWin, "defenseLoseCount", c.P.DefenseLose,
					"attack", new JArray(c.S.LeagueBattles.Where(b => b.AttackerId == c.P.UserId).OrderByDescending(b => b.Id).Select(b => HistoryItem(c, b, true))),
					"defense", new JArray(DefenseHistory(c).Select(b => HistoryItem(c, b, false))),
					"listNewLimit", 20, "listDayLimit", 7);
			});
			On("080108", (c, q) => {												// COLOSSEUM_LEAGUE_RECOVER_BP_ALL: スターピース1つ
				if (c.P.Bp >= LEAGUE_BP_MAX) throw new ApiError("E-CL07", "BPは満タンです");
				if (c.P.StarPiece < 1) throw new ApiError("E-SP01", "スターピースが足りません");
				c.P.StarPiece -= 1;
				c.P.Bp = LEAGUE_BP_MAX;
				return new JObject();
			});

			// ランキング: type 1 今のシーズン, 2 前のシーズン (このサーバーのプレイヤーと相手たち)
			On("080112", (c, q) => {												// COLOSSEUM_LEAGUE_GET_RANKING_LIST
				var all = c.S.Players.Values.Concat(LeagueNpcs).OrderByDescending(p => p.LeaguePoint).ThenBy(p => p.UserId).ToList();
				Func<Player, JObject> item = p => J("userId", p.UserId, "nickname", p.Nickname, "level", p.Level, "rank", all.IndexOf(p) + 1,
					"score", p.LeaguePoint, "leaderMonsterId", LeagueMonsters(p, false).Select(m => m.MonsterId).DefaultIfEmpty(1).First());
				return J("ranking", new JArray(all.Select(item)), "userData", item(c.P), "eventName", LEAGUE_EVENT_NAME, "previousEventName", LEAGUE_PREVIOUS_EVENT_NAME);
			});
			On("080113", (c, q) => {												// COLOSSEUM_LEAGUE_GET_RANKING_DECK
				Player o = c.S.LeaguePlayer(Int(q, "targetUserId"));
				if (o == null) throw new ApiError("E-CL04", "相手が見つかりません");
				return J("deckMonsterList", new JArray(LeagueMonsters(o, false).Select(m => J("monsterId", m.MonsterId))));
			});
		}

		// リーグの報酬一覧のページ (UIColosseumLeagueTop の報酬一覧ボタンが WebView で開く): 勝利ポイントの合計の節目ごとの宝箱と、
		// 受け取り済みか (p は署名の無いときは null)
		public static string LeaguePage(Player p, string path)
		{
			if (!path.EndsWith("/colosseum/ColosseumReward")) return null;
			int sum = p == null ? 0 : p.SumWinLeaguePoint;
			return "<h1>報酬一覧</h1><ul>" + string.Concat(Enumerable.Range(1, 3).Select(i => "<li>勝利ポイント合計 " + i * LEAGUE_REWARD_POINT + "pt: スターピース 1, コイン "
				+ LEAGUE_REWARD_MONEY + (sum >= i * LEAGUE_REWARD_POINT ? " (受け取り済み)" : "") + "</li>")) + "</ul>";
		}

		static JObject LeagueHeader(Call c)
		{
			var s = c.S;
			// status 2: ランキング期間 (OPEN_RANKING) — the season's rewards (treasure boxes) come in it only
			return J("openInfo", J("status", 2, "message", "", "remainSecond", (int)(s.LeagueEnd - DateTime.Now).TotalSeconds,
					"startTime", s.LeagueStart.ToString("M/d H:mm"), "endTime", s.LeagueEnd.ToString("M/d H:mm")),
				"rank", c.P.LeagueRank, "leaguePoint", c.P.LeaguePoint, "sumWinLeaguePoint", c.P.SumWinLeaguePoint,
				"attackWinCount", c.P.AttackWin, "attackLoseCount", c.P.AttackLose,
				"battlePointInfo", J("max", LEAGUE_BP_MAX, "current", c.P.Bp, "recoveryTime", 600,	// remaining: until full, 10 minutes a point (CalcUser.BP_RECOVERY_SEC)
					"remainingRecoveryTime", (LEAGUE_BP_MAX - c.P.Bp) * 600),
				"nextRewardInfo", J("needWinLeaguePoint", LEAGUE_REWARD_POINT - c.P.SumWinLeaguePoint % LEAGUE_REWARD_POINT),
				"rankInfo", J("latest", J("rank", c.P.LeagueRank, "status", 0, "leaguePoint", c.P.LeaguePoint)),
				"newDefenseHistoryCount", c.P.NewDefenseHistoryCount);
		}

		static int[] LeagueDeck(Player p, bool attack)
		{
			return (attack ? p.LeagueAttackDeck : p.LeagueDefenseDeck) ?? p.Decks[p.SelectDeckNum];
		}

		static List<OwnedMonster> LeagueMonsters(Player p, bool attack)
		{
			return LeagueDeck(p, attack).Where(id => id != 0).Select(id => p.Monsters.FirstOrDefault(m => m.UserMonsterId == id)).Where(m => m != null).ToList();
		}

		// 相手: コンピューターの相手と、ほかのプレイヤー
		static IEnumerable<Player> Opponents(Call c)
		{
			return LeagueNpcs.Concat(c.S.Players.Values.Where(p => p != c.P && p.TutorialStatus == 1));
		}

		static IEnumerable<LeagueBattle> DefenseHistory(Call c)
		{
			return c.S.LeagueBattles.Where(b => b.DefenderId == c.P.UserId).OrderByDescending(b => b.Id);
		}

		static JObject UserHeader(Player o, string idKey, int[] before = null, int[] after = null)
		{
			before = before ?? new[] { o.LeagueRank, o.LeaguePoint };
			after = after ?? before;
			return J(idKey, o.UserId, "nickname", o.Nickname, "rank", o.LeagueRank, "winLeaguePoint", LEAGUE_WIN_POINT, "loseLeaguePoint", LEAGUE_LOSE_POINT,
				"defenseWinCount", o.DefenseWin, "defenseLoseCount", o.DefenseLose, "comment", o.LeagueComment,
				"leaderMonsterId", LeagueMonsters(o, false).Select(m => m.MonsterId).DefaultIfEmpty(1).First(),
				"deckMonsterList", new JArray(LeagueMonsters(o, false).Select(m => J("monsterId", m.MonsterId, "hiddenFlg", 0, "deathFlg", 0))),
				"beforeRank", before[0], "afterRank", after[0], "beforeLeaguePoint", before[1], "afterLeaguePoint", after[1]);
		}

		static JObject HistoryItem(Call c, LeagueBattle b, bool attack)
		{
			Player me = c.S.LeaguePlayer(attack ? b.AttackerId : b.DefenderId), other = c.S.LeaguePlayer(attack ? b.DefenderId : b.AttackerId);
			int status = attack ? b.Status : (b.Status == 1 ? 2 : b.Status == 2 ? 1 : 0);
			int minutes = (int)(DateTime.Now - b.Date).TotalMinutes;
			return J("battleStatus", status, "battleHistoryId", b.Id, "battleDate", Time(b.Date), "agoTime", minutes < 1 ? "たった今" : minutes + "分前",
				"isRevengeEnabled", !attack && !b.Revenged ? 1 : 0, "isReplayEnabled", 1, "isWinBattle", status == 1 ? 1 : 0,
				"user", UserHeader(me, "userId", attack ? b.AttackerBefore : b.DefenderBefore, attack ? b.AttackerAfter : b.DefenderAfter),
				"targetUser", UserHeader(other, "targetUserId", attack ? b.DefenderBefore : b.AttackerBefore, attack ? b.DefenderAfter : b.AttackerAfter));
		}

		// 対戦: 1 BP を使い、先攻 (自分) と後攻が順に先頭の相手を攻撃する。全滅か最大ターンで終わる。
		static JObject LeagueBattleReply(Call c, Player o, LeagueBattle revenge)
		{
			if (o == null || o == c.P) throw new ApiError("E-CL04", "相手が見つかりません");
			if (c.P.Bp < 1) throw new ApiError("E-CL01", "BPが足りません");
			var own = LeagueMonsters(c.P, true);
			if (own.Count == 0) throw new ApiError("E-CL05", "パーティにモンスターがいません");
			c.P.Bp--;

			var sides = new[] { Fighters(c.P, own), Fighters(o, LeagueMonsters(o, false)) };
			var setup = J("common", J("maxTurn", LEAGUE_MAX_TURN, "userId", c.P.UserId, "userLeaderMonsterId", own[0].MonsterId, "userNickname", c.P.Nickname,
					"targetUserId", o.UserId, "targetUserLeaderMonsterId", sides[1].Select(f => f.Monster.MonsterId).DefaultIfEmpty(1).First(), "targetUserNickname", o.Nickname),
				"config", J("actionEndWaitTime", 0.2, "atkEffectMoveTime", 0.2, "addAtkCounterTime", 0.1, "attackParticleDelayTime", 0.1, "battleEndWaitTime", 0.5,
					"damageEffectViewTime", 0.3, "skillNameFadeinTime", 0.1, "skillNameFadeoutTime", 0.1, "skillNameViewTime", 0.3, "turnChangeWaitTime", 0.3,
					"turnEndActionBeforeWaitTime", 0.1, "turnEndActionWaitTime", 0.1, "unitAtkEndMoveTime", 0.1, "unitAtkStartMoveTime", 0.1, "unitAtkWaitTime", 0.1, "timeScaleFast", 2.0),
				"user", new JArray(sides[0].Select(f => f.Setup())), "targetUser", new JArray(sides[1].Select(f => f.Setup())),
				"userRank", c.P.LeagueRank, "userAttackWinCount", c.P.AttackWin, "userAttackLoseCount", c.P.AttackLose,
				"targetUserRank", o.LeagueRank, "targetUserWinCount", o.DefenseWin, "targetUserLoseCount", o.DefenseLose);
			var turns = new JArray();
			int turn = 0;
			while (turn < LEAGUE_MAX_TURN && sides.All(s => s.Any(f => f.Hp > 0)))
			{
				turn++;
				turns.Add(J("first", Attacks(sides[0], sides[1]), "post", Attacks(sides[1], sides[0]),
					"end", J("user", new JArray(sides[0].Select(f => f.End())), "targetUser", new JArray(sides[1].Select(f => f.End())),
						"userAutoSkill", J("userId", c.P.UserId, "autoSkillId", 0, "autoSkillId2", 0, "position", 0),
						"targetUserAutoSkill", J("userId", o.UserId, "autoSkillId", 0, "autoSkillId2", 0, "position", 0))));
			}
			Func<Fighter[], double> left = s => s.Sum(f => f.Hp) / (double)Math.Max(1, s.Sum(f => f.MaxHp));
			int status = left(sides[0]) > left(sides[1]) ? 1 : left(sides[0]) < left(sides[1]) ? 2 : 0;

			int[] attackerBefore = { c.P.LeagueRank, c.P.LeaguePoint }, defenderBefore = { o.LeagueRank, o.LeaguePoint };
			int move = status == 1 ? LEAGUE_WIN_POINT : status == 2 ? -LEAGUE_LOSE_POINT : 0;
			c.P.LeaguePoint += move;
			o.LeaguePoint -= status == 1 ? LEAGUE_LOSE_POINT : status == 2 ? -LEAGUE_WIN_POINT : 0;
			if (status == 1) { c.P.AttackWin++; o.DefenseLose++; c.P.SumWinLeaguePoint += move; }
			if (status == 2) { c.P.AttackLose++; o.DefenseWin++; }
			c.P.LeagueRank = Math.Max(1, 1 + (c.P.LeaguePoint - 1000) / 100);
			o.NewDefenseHistoryCount++;
			var rewards = new JArray();
			if (status == 1 && c.P.SumWinLeaguePoint % LEAGUE_REWARD_POINT == 0)
			{
				c.S.Give(c.P, ASSET_STAR_PIECE, 0, 1);
				rewards.Add(Asset(ASSET_STAR_PIECE, 0, 1));
				c.S.Give(c.P, ASSET_MONEY, 0, LEAGUE_REWARD_MONEY);		// 宝箱はスターピースとコイン
				rewards.Add(Asset(ASSET_MONEY, 0, LEAGUE_REWARD_MONEY));
			}
			if (revenge != null) revenge.Revenged = true;
			c.P.MatchedOpponents.Remove(o.UserId);

			var finish = J("user", new JArray(sides[0].Select(f => f.Finish())), "targetUser", new JArray(sides[1].Select(f => f.Finish())),
				"userRank", c.P.LeagueRank, "userWinLeaguePoint", LEAGUE_WIN_POINT, "userLoseLeaguePoint", -LEAGUE_LOSE_POINT,
				"targetUserRank", o.LeagueRank, "targetUserWinLeaguePoint", LEAGUE_WIN_POINT, "targetUserLoseLeaguePoint", -LEAGUE_LOSE_POINT);	// 負けの移動は負の数 (結果画面が前の点をこれから逆算する)
			var b = new LeagueBattle { Id = c.S.NewBattleHistoryId(), AttackerId = c.P.UserId, DefenderId = o.UserId, Status = status,
				AttackerBefore = attackerBefore, AttackerAfter = new[] { c.P.LeagueRank, c.P.LeaguePoint }, DefenderBefore = defenderBefore, DefenderAfter = new[] { o.LeagueRank, o.LeaguePoint },
				Detail = J("battleSetup", setup, "battleTurn", turns, "battleFinish", finish, "turn", turn) };
			c.S.LeagueBattles.Add(b);
			return J("battleSetup", setup, "battleTurn", turns, "battleFinish", finish, "turn", turn, "battleHistoryId", b.Id, "battleStatus", status,
				"leaguePoint", c.P.LeaguePoint, "sumWinLeaguePoint", c.P.SumWinLeaguePoint,
				"nextSumWinLeaguePoint", c.P.SumWinLeaguePoint + LEAGUE_REWARD_POINT - c.P.SumWinLeaguePoint % LEAGUE_REWARD_POINT, "rewardList", rewards);
		}

		class Fighter
		{
			public Player User;
			public OwnedMonster Monster;
			public JObject Master;
			public int Position, Hp, MaxHp, Attack;
			public JObject Setup()
			{
				return J("monsterId", Monster.MonsterId, "position", Position, "userMonsterId", Monster.UserMonsterId, "actionSkillId", Monster.ActionSkillId,
					"autoSkillId", Master["autoSkillId"], "actionSkillChargeTime", Master["actionSkillId"] != null ? 5 : 0, "actionSkillInitialChargeTime", 5, "maxHp", MaxHp);
			}
			public JObject End() { return J("userId", User.UserId, "position", Position, "beforeHp", Hp, "afterHp", Hp, "actionSkillChargeTime", 5); }
			public JObject Finish() { return J("userId", User.UserId, "position", Position, "hp", Hp, "actionSkillChargeTime", 5); }
		}

		static Fighter[] Fighters(Player p, List<OwnedMonster> monsters)
		{
			return monsters.Select((m, i) => {
				JObject mm = Master(MonsterM, "monsterId", m.MonsterId);
				int hp = Stat(mm, "hp", m.Level);
				return new Fighter { User = p, Monster = m, Master = mm, Position = i, Hp = hp, MaxHp = hp, Attack = Stat(mm, "attack", m.Level) };
			}).ToArray();
		}

		// 生きている一人ずつが、相手の先頭で生きているものを攻撃する
		static JArray Attacks(Fighter[] from, Fighter[] to)
		{
			var list = new JArray();
			foreach (Fighter f in from.Where(x => x.Hp > 0))
			{
				Fighter t = to.FirstOrDefault(x => x.Hp > 0);
				if (t == null) break;
				int before = t.Hp, damage = Math.Min(t.Hp, f.Attack);
				t.Hp -= damage;
				list.Add(J("turnUnitType", 0, "actionType", 1, "userId", f.User.UserId, "userMonsterId", f.Monster.UserMonsterId, "monsterId", f.Monster.MonsterId,	// turnUnitType 0: 攻める側の行動 (1 は守る側のオートスキル)
					"monsterName", f.Master["monsterName"], "position", f.Position, "attack", f.Attack, "magic", f.Master["magic"], "attribute", f.Master["attribute"],
					"actionSkillId", 0, "actionSkillName", "", "actionSkillChargeTime", 5, "actionSkillInitialChargeTime", 5,
					"target", new JArray(J("userId", t.User.UserId, "user_monster_id", t.Monster.UserMonsterId, "monsterId", t.Monster.MonsterId,
						"monsterName", t.Master["monsterName"], "position", t.Position, "attribute", t.Master["attribute"], "effectAttribute", f.Master["attribute"],
						"beforeHp", before, "afterHp", t.Hp, "damage", damage, "initialHp", t.MaxHp, "isAlive", t.Hp > 0 ? 1 : 0,
						"beforeActionSkillChargeTime", 5, "afterActionSkillChargeTime", 5))));
			}
			return list;
		}
	}
}
