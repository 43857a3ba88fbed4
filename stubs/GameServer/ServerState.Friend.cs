// Stand-in of the game's server: the friends' part of its state — other players who are not signed
// in here (a second friend, two who have sent each new player a friend request, two that each new
// player has asked, one to be found by id), the players' profile comments, favourite friends, option settings and monster shakes.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Player
	{
		public List<Comment> Comments = new List<Comment>();			// コメント (プロフィールに書かれたもの)
		public int[] PushFlags = { 1, 1, 1, 1 };						// プッシュ通知の設定 (SET_OPTION)
		public int CollectionView = 1;								// ドロップアイテム表示 (SET_OPTION)
		public List<Shake> Shakes = new List<Shake>();				// モンスターシェイク (相手と、来たモンスター)
		public List<int> FavoriteUsers = new List<int>();				// お気に入りフレンド (UIUserFave)
	}

	public class Comment
	{
		public int CommentId, FromUserId;
		public string Message;
		public System.DateTime Time;
	}

	public class Shake
	{
		public int ShakeId, PartnerUserId, MonsterId;
		public bool Got;
		public System.DateTime Time;
	}

	public partial class ServerState
	{
		public int NextShakeId = 1;
		public const int FRIEND2_USER_ID = 20002, APPLICANT_USER_ID = 20003, APPLICANT2_USER_ID = 20004, ASKED_USER_ID = 20005, ASKED2_USER_ID = 20006, STRANGER_USER_ID = 20007;
		public int NextCommentId = 1;

		static Player Npc(int id, string name, string description, int level, int monsterId)
		{
			return new Player { UserId = id, UserCode = id.ToString() + "0001", Nickname = name, Description = description, Level = level, TutorialStatus = 1,
				Monsters = { new OwnedMonster { UserMonsterId = 1, MonsterId = monsterId, Level = level, ActionSkillId = 1 } },
				Decks = Enumerable.Range(0, 5).Select(i => new[] { 1, 0, 0, 0, 0 }).ToArray() };
		}

		// 他のプレイヤー (このサーバーにサインインしない人たち): 最初のプレイヤーの登録で、登録プレイヤーの一覧に入る
		static Player[] Npcs() { return new[] {
			Npc(FRIEND2_USER_ID, "ナカマ", "いっしょにがんばろう", 8, 3),
			Npc(APPLICANT_USER_ID, "シンセイ", "フレンドになってください", 5, 1),
			Npc(APPLICANT2_USER_ID, "オネガイ", "よろしくおねがいします", 3, 3),
			Npc(ASKED_USER_ID, "マチビト", "まってます", 7, 2),
			Npc(ASKED2_USER_ID, "ヨビダシ", "", 4, 1),
			Npc(STRANGER_USER_ID, "タビビト", "ID検索で見つけてね", 9, 2),
		}; }

		// 新しいプレイヤーのともだち関係: ともだち2人、届いた申請2つ、出した申請2つ、前のシェイク2回、コメント2つ
		void FriendsOfNewPlayer(Player p)
		{
			if (!Players.ContainsKey(FRIEND2_USER_ID)) foreach (Player n in Npcs()) if (!Players.ContainsKey(n.UserId)) Players[n.UserId] = n;
			p.Friends.Add(FRIEND2_USER_ID);
			p.FavoriteUsers.AddRange(new[] { FRIEND_USER_ID, FRIEND2_USER_ID });
			Players[APPLICANT_USER_ID].FriendRequestsSent.Add(p.UserId);
			Players[APPLICANT2_USER_ID].FriendRequestsSent.Add(p.UserId);
			p.FriendRequestsSent.Add(ASKED_USER_ID);
			p.FriendRequestsSent.Add(ASKED2_USER_ID);
			p.Shakes.Add(new Shake { ShakeId = NextShakeId++, PartnerUserId = FRIEND2_USER_ID, MonsterId = 1, Got = true, Time = System.DateTime.Now.AddDays(-2) });
			p.Shakes.Add(new Shake { ShakeId = NextShakeId++, PartnerUserId = STRANGER_USER_ID, MonsterId = 3, Got = true, Time = System.DateTime.Now.AddDays(-1) });
			p.Comments.Add(new Comment { CommentId = NextCommentId++, FromUserId = FRIEND_USER_ID, Message = "はじめまして！", Time = System.DateTime.Now.AddHours(-2) });
			p.Comments.Add(new Comment { CommentId = NextCommentId++, FromUserId = FRIEND2_USER_ID, Message = "またあそぼう", Time = System.DateTime.Now.AddHours(-1) });
		}
	}
}
