// Stand-in of the game's server: the colosseum league's and PvP's state — an open season, each
// player's league rank, points, battle points, attack and defense parties and battle history, and
// the league's opponents (a few computer-held players, and the other players of this server).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class LeagueBattle
	{
		public int Id, AttackerId, DefenderId, Status;		// Status: 攻めた側から見た結果 (1 勝ち, 2 負け, 0 引き分け)
		public DateTime Date = DateTime.Now;
		public bool Revenged;
		public JObject Detail;								// battleSetup, battleTurn, battleFinish, turn (リプレイ用)
		public int[] AttackerBefore, AttackerAfter, DefenderBefore, DefenderAfter;	// 各側の対戦前後の { rank, point } (戦歴用)
	}

	public partial class Player
	{
		public int LeagueRank = 1, LeaguePoint = 1000, SumWinLeaguePoint, AttackWin, AttackLose, DefenseWin, DefenseLose;
		public int Bp = ServerState.LEAGUE_BP_MAX;
		public int[] LeagueAttackDeck, LeagueDefenseDeck;		// userMonsterIds (null: 選択中のパーティ)
		public List<int> MatchedOpponents = new List<int>();
		public int MatchingId, NewDefenseHistoryCount;
		public string LeagueComment = "よろしく！";
	}

	public partial class ServerState
	{
		public const int LEAGUE_BP_MAX = 5, LEAGUE_MAX_TURN = 5, LEAGUE_WIN_POINT = 30, LEAGUE_LOSE_POINT = 15, LEAGUE_REWARD_POINT = 30, LEAGUE_INVALID_ACTION_SKILL = 1, LEAGUE_REWARD_MONEY = 100;
		public const string LEAGUE_EVENT_NAME = "第1回 コロシアムリーグ", LEAGUE_PREVIOUS_EVENT_NAME = "プレシーズン";
		public readonly DateTime LeagueStart = DateTime.Today.AddDays(-1), LeagueEnd = DateTime.Today.AddDays(13);

		public List<LeagueBattle> LeagueBattles = new List<LeagueBattle>();
		int nextBattleHistoryId = 1, nextMatchingId = 1;
		public int NewBattleHistoryId() { return nextBattleHistoryId++; }
		public int NewMatchingId() { return nextMatchingId++; }

		// リーグの相手 (コンピューターが持つプレイヤー)
		public static readonly Player[] LeagueNpcs = {
			Npc(30001, "コロシアムの番人", 8, 1060, "かかってこい！", new[] { 3, 3 }),
			Npc(30002, "はじめての剣士", 3, 980, "おてやわらかに", new[] { 1 }),
			Npc(30003, "森の主", 15, 1200, "森を守る！", new[] { 2, 2, 3 }),
		};

		static Player Npc(int userId, string name, int level, int point, string comment, int[] monsterIds)
		{
			var p = new Player { UserId = userId, UserCode = userId + "0001", Nickname = name, Level = level, LeaguePoint = point, LeagueComment = comment, TutorialStatus = 1 };
			foreach (int m in monsterIds)
				p.Monsters.Add(new OwnedMonster { UserMonsterId = p.NextUserMonsterId++, MonsterId = m, Level = level, ActionSkillId = 1 });
			p.Decks[0] = p.Monsters.Select(x => x.UserMonsterId).Concat(new int[5]).Take(5).ToArray();
			return p;
		}

		public Player LeaguePlayer(int userId)
		{
			Player p = LeagueNpcs.FirstOrDefault(n => n.UserId == userId);
			if (p == null) Players.TryGetValue(userId, out p);
			return p;
		}
	}
}
