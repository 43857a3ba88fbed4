// Stand-in of the game's server: the shake-monster requests — the players near by (the other
// players of ServerState.Friend.cs), a partner chosen, the monster got from the shake, the histories
// of monsters and partners, the top counts, the album and the reward list. (The friends' and
// profile's requests are in HandlersOther.cs, the options and help in Handlers.cs.)
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using static GameServer.ServerState;

namespace GameServer
{
	public static partial class Handlers
	{
		const int SHAKE_MAX_APPLICATION = 3;

		static partial void FriendHandlers()
		{
			On("010501", (c, q) => J("resultStatus", 1));							// SHAKE_MONSTER_UPDATE_GPS
			On("010502", (c, q) => J("rangeUserList", new JArray(NearBy(c).Select(o => J(	// SHAKE_MONSTER_GET_LIST: 近くの人
				"userData", UserData(o), "monsterData", Leader(o), "shakeCount", c.P.Shakes.Count(s => s.PartnerUserId == o.UserId),
				"remainingApplication", SHAKE_MAX_APPLICATION - c.P.Shakes.Count(s => s.PartnerUserId == o.UserId), "remainingApplicationPartner", SHAKE_MAX_APPLICATION,
				"maxRemainingApplication", SHAKE_MAX_APPLICATION, "isSelected", 0)))));
			On("010503", (c, q) => {												// SHAKE_MONSTER_REQUEST: 近くにいない相手なら resultStatus 0
				int partner = Int(q, "partnerUserId");
				if (!NearBy(c).Any(o => o.UserId == partner) || c.P.Shakes.Count(s => s.PartnerUserId == partner) >= SHAKE_MAX_APPLICATION)
					return J("resultStatus", 0, "shakeId", 0);
				var shake = new Shake { ShakeId = c.S.NextShakeId++, PartnerUserId = partner, MonsterId = GachaMonsters[c.S.Roll(GachaMonsters.Length)], Time = DateTime.Now };
				c.P.Shakes.Add(shake);
				return J("resultStatus", 1, "shakeId", shake.ShakeId);
			});
			On("010506", (c, q) => {												// SHAKE_MONSTER_GET_MONSTER_HISTORY_DETAIL: 相手が応じてモンスターが来る
				Shake s = c.P.Shakes.FirstOrDefault(x => x.ShakeId == Int(q, "shakeId"));
				if (s == null) return new JObject();								// shakeMonster が無い: まだ
				if (!s.Got) { c.S.AddMonster(c.P, s.MonsterId); s.Got = true; }
				Player partner = Other(c, s.PartnerUserId);
				int count = c.P.Shakes.Count(x => x.PartnerUserId == s.PartnerUserId);
				return J("shakeCount", count, "shakeMonster", s.MonsterId, "shakeTime", Time(s.Time), "remainingApplication", SHAKE_MAX_APPLICATION - count,
					"maxRemainingApplication", SHAKE_MAX_APPLICATION, "shakeQuestId", 0,
					"userDatas", new JArray(new[] { c.P, partner }.Select(u => J("userId", u.UserId, "nickname", u.Nickname, "leaderMonsterId", (int)Leader(u)["monsterId"]))));
			});
			On("010512", (c, q) => { c.P.Shakes.RemoveAll(s => s.ShakeId == Int(q, "shakeId") && !s.Got); return new JObject(); });	// SHAKE_MONSTER_CANCEL
			On("010504", (c, q) => throw new ApiError("E-SM01", "相手がいません"));	// SHAKE_MONSTER_EXE (クライアントは送らない)

			// 履歴: 捕まえたモンスターと、いっしょにシェイクした相手
			On("010505", (c, q) => new JArray(c.P.Shakes.Where(s => s.Got).Reverse().Select(s => {	// SHAKE_MONSTER_GET_MONSTER_HISTORY
				Player o = Other(c, s.PartnerUserId);
				return J("shakeUserHistoryId", s.ShakeId, "userId", c.P.UserId, "partnerUserId", o.UserId, "shakeUserApplicationId", s.ShakeId,
					"assetCategoryId", ASSET_MONSTER, "assetValue", s.MonsterId, "assetNum", 1, "leaderMonsterId", (int)Leader(o)["monsterId"],
					"partnerCount", c.P.Shakes.Count(x => x.PartnerUserId == o.UserId), "createTime", Time(s.Time), "nickname", o.Nickname, "level", o.Level);
			})));
			On("010508", (c, q) => new JArray(c.P.Shakes.Where(s => s.Got).GroupBy(s => s.PartnerUserId).Select(g => {	// SHAKE_MONSTER_GET_USER_HISTORY
				Player o = Other(c, g.Key);
				return J("userId", o.UserId, "nickname", o.Nickname, "level", o.Level, "shakeCount", g.Count(), "lastMonsterId", g.Last().MonsterId,
					"remainingApplication", SHAKE_MAX_APPLICATION - g.Count(), "maxRemainingApplication", SHAKE_MAX_APPLICATION);
			})));
			On("010509", (c, q) => J("shakeCount", c.P.Shakes.Count(s => s.Got),	// SHAKE_MONSTER_GET_TOP_INFO
				"shakePartnerCount", c.P.Shakes.Where(s => s.Got).Select(s => s.PartnerUserId).Distinct().Count()));
			On("010510", (c, q) => J("shakeCollectionList", new JArray(c.P.Shakes.Where(s => s.Got).Select(s => J(	// SHAKE_MONSTER_GET_ALBUM
				"shakeUserCollectionId", s.ShakeId, "userId", s.PartnerUserId, "monsterId", s.MonsterId)))));
			// SHAKE_MONSTER_GET_REWARD_LIST: 1回・3回のシェイクで達成 (status 1)
			On("010511", (c, q) => J("shakeQuestList", new JArray(new[] { 1, 3 }.Select((need, i) => J("shakeQuestId", i + 1,
				"shakeQuestStatus", c.P.Shakes.Count(s => s.Got) >= need ? 1 : 0, "shakeUserHistory", J("assetValue", need))))));
		}

		// 近くにいる人: 自分以外の、ともだちでない人とともだちの他のプレイヤー
		static Player[] NearBy(Call c)
		{
			return c.S.Players.Values.Where(o => o != c.P && o.UserId >= FRIEND_USER_ID).Take(4).ToArray();
		}
	}
}
