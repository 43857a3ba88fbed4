/*
 * Holds one player's account values behind plain accessors and works out stamina recovery timing.
 * FixTimeForStaminaRecovery turns recoverySec into a wall-clock target, seeds the remaining-time
 * counters and schedules a local push through APIAgent; the copy constructor calls it, so a copy
 * restarts the countdown from the current time. UpdateOnClient then recomputes remaining seconds
 * and current stamina from that target, and the text properties format those counters. Leader
 * properties fall back on masterDataManager's monster list, and GetDiff gives per-field changes
 * between two snapshots.
 */
using UnityEngine;
using System;

#region ユーザーデータ

/// <summary>
/// ユーザーデータ.
/// </summary>
public class userData
{
	
	//--------------------------
	// 内部データ
	//--------------------------
	
	private int		userId;				// ユーザID
	private string	userCode;			// ユーザ識別コード
	private int		lv;					// レベル
	private string	name;				// 名前
	private string	description;		// 一言コメント
	private int		starPiece;			// スターピース
	private int		stamina;			// スタミナ現在値
	private int		staminaMax;			// スタミナ最大値
	private int		recoverySec;		// スタミナ全回復までの時間（秒）
	private int		exp;				// 経験値
	private int		gamemoney;			// ゲーム内通貨
	private int		friendPoint;		// フレンドポイント
	private int		unitLimitMax;		// ユニット所持数上限
	private int		friendLimitMax;		// フレンド登録数上限
	private int		partyCostMax;		// パーティコスト限界値
	private int		leader_user_monster_id;	// リーダー使用モンスターID

	private DateTime	dateForStaminaRecoveryFull;			// スタミナが全回復する日時
	private int		timeForStaminaRecoveryFull;				// スタミナが全回復する時刻（システムタイム）
	private int		restTimeForStaminaRecovery;				// スタミナが全回復するまでの残り時間
	/// <summary>
	/// Seconds left until stamina is full: set from recoverySec by FixTimeForStaminaRecovery and
	/// recounted from the wall clock by UpdateOnClient; zero when nothing is recovering.
	/// </summary>
	private int		timeForRecovery;

	/// <summary>
	/// Leaves the timing fields at their defaults and schedules no push.
	/// </summary>
	public userData()
	{
		this.userId		 			= 0;
		this.userCode	 			= string.Empty;
		this.lv			 			= 0;
		this.name		 			= string.Empty;
		this.description			= string.Empty;
		
		this.starPiece	 			= 0;
		this.stamina	 			= 0;
		this.staminaMax	 			= 0;
		this.recoverySec 			= 0;
		this.exp		 			= 0;
		this.gamemoney	 			= 0;
		this.friendPoint		 	= 0;
		this.unitLimitMax		 	= 0;
		this.friendLimitMax		 	= 0;
		this.partyCostMax		 	= 0;
		this.leader_user_monster_id = 0;
	}

	public userData( userData data )
	{
		this.userId		 			= data.userId;
		this.userCode	 			= data.userCode;
		this.lv			 			= data.lv;
		this.name		 			= data.name;
		this.description			= data.description;

		this.starPiece	 			= data.starPiece;
		this.stamina	 			= data.stamina;
		this.staminaMax	 			= data.staminaMax;
		this.recoverySec 			= data.recoverySec;
		this.exp		 			= data.exp;
		this.gamemoney	 			= data.gamemoney;
		this.friendPoint		 	= data.friendPoint;
		this.unitLimitMax		 	= data.unitLimitMax;
		this.friendLimitMax		 	= data.friendLimitMax;
		this.partyCostMax		 	= data.partyCostMax;
		this.leader_user_monster_id = data.leader_user_monster_id;

		// Rebuilds the timing fields from recoverySec against the current time and reschedules the
		// local push, so copying has that side effect.
		this.FixTimeForStaminaRecovery();
	}
	
	//--------------------------
	// アクセッサ
	//--------------------------

	public int UserId
	{
		get{ return this.userId; }
		set{ this.userId = value; }
	}
	
	public string UserCode
	{
		get{ return this.userCode; }
		set{ this.userCode = value; }
	}

	public int Lv
	{
		get{ return this.lv; }
		set{ this.lv = value; }
	}
	
	public string Name
	{
		get{ return this.name; }
		set{ this.name = value; }
	}

	public string Description
	{
		get{ return this.description; }
		set{ this.description = value; }
	}

	public int StarPiece
	{
		get{ return this.starPiece; }
		set{ this.starPiece = value; }
	}

	/// <summary>
	/// Read-only alias of starPiece.
	/// </summary>
	public int Magicstone
	{
		get{ return this.starPiece; }
	}

	public int Stamina
	{
		get{ return this.stamina; }
		set{ this.stamina = value; }
	}
	
	public int StaminaMax
	{
		get{ return this.staminaMax; }
		set{ this.staminaMax = value; }
	}
	
	public int RecoverySec
	{
		get{ return this.recoverySec; }
		set{ this.recoverySec = value; }
	}

	public int Exp
	{
		get{ return this.exp; }
		set{ this.exp = value; }
	}
	
	public int Gamemoney
	{
		get{ return this.gamemoney; }
		set{ this.gamemoney = value; }
	}
	
	public int FriendPoint
	{
		get{ return this.friendPoint; }
		set{ this.friendPoint = value; }
	}
	
	public int UnitLimitMax
	{
		set{ this.unitLimitMax = value; }
		get{ return this.unitLimitMax; }
	}
	
	public int FriendLimitMax
	{
		set{ this.friendLimitMax = value; }
		get{ return this.friendLimitMax; }
	}
	
	public int PartyCostMax
	{
		set{ this.partyCostMax = value; }
		get{ return this.partyCostMax; }
	}
	
	/// <summary>
	/// リーダーに設定しているモンスター
	/// </summary>
	public int LeaderUserMonsterId
	{
		get
		{
			// A stored id above zero wins; otherwise the first monster in the user's list is used,
			// and 0 when the list gives none. Setting 0 or a negative value brings the fallback
			// back.
			if( this.leader_user_monster_id > 0 )
			{
				return this.leader_user_monster_id;
			}
			var monsterData = masterDataManager.Instance.userMonster.GetMonsterDataAt(0);
			if (monsterData != null)
			{
				return monsterData.UserMonsterId;
			}
			return 0;
		}
		set{ this.leader_user_monster_id = value; }
	}

	
	/// <summary>
	/// リーダーモンスターのマスターID
	/// </summary>
	public int LeaderMasterMonsterId
	{
		get
		{
			var monsterData = masterDataManager.Instance.userMonster.getMonsterData(this.LeaderUserMonsterId);
			if (monsterData != null)
			{
				return monsterData.MonsterId;
			}
			// Falls back to 1 when no monster matches the leader id.
			return 1;
		}
	}

	/// <summary>
	/// 先頭モンスターの属性
	/// </summary>
	public int LeaderMonsterAttribute
	{
		get
		{
			var monsterData = masterDataManager.Instance.userMonster.getMonsterData(this.LeaderUserMonsterId);
			if (monsterData != null)
			{
				return monsterData.Attribute;
			}
			return 1;
		}
	}

	public int NextExp
	{
		get
		{
			// Experience threshold of the next level from CalcUser.CalcExp; LevelExp gives that of
			// the current level.
			return CalcUser.CalcExp(this.lv + 1);
		}
	}

	public int LevelExp
	{
		get
		{
			return CalcUser.CalcExp(this.lv);
		}
	}

	public int TimeForRecovery
	{
		get{ return this.timeForRecovery; }
		set{ this.timeForRecovery = value; }
	}

	/// <summary>
	/// スタミナ回復時間（テキスト表示用）
	/// </summary>
	public string StaminaRecovery
	{
		get
		{
			if( this.stamina >= this.staminaMax )
			{
				return string.Empty;
			}

			// Splits the rest value by 60, e.g. 125 becomes "あと02:05".
			var hour = this.restTimeForStaminaRecovery / 60;
			var minute = this.restTimeForStaminaRecovery % 60;
			var str = "あと" + hour.ToString("00") + ":" + minute.ToString("00");

			return str;
		}
	}
	
	public string TimeForRecoveryRestText
	{
		get
		{
			var rest = this.timeForRecovery;
			int hour,min,sec;
			// Splits seconds into hours, minutes and seconds, e.g. 3725 gives "01:02:05". Any
			// negative input prints "00:00:00", since each negative part is clamped to 0; hours
			// above 99 print with more digits.
			hour = rest/(60*60); if(hour<0){hour=0;} rest = rest - hour*60*60;
			min = rest/(60);     if(min<0){min=0;}   rest = rest - min*60;
			sec = rest;          if(sec<0){sec=0;}
			string hh,mm,ss;
			hh=hour.ToString("00"); mm=min.ToString("00"); ss=sec.ToString("00");
			string ans = hh + ":" + mm + ":" + ss;
			return ans;
		}
	}
	public string TimeForRecoveryRestMessage
	{
		get
		{
			var message = "全回復まで " + this.TimeForRecoveryRestText;
			return message;
		}
	}
	

	//--------------------------
	// メソッド
	//--------------------------

	/// <summary>
	/// userデータを差分データ（diff）として仮取り扱い
	/// thisとの差分を取り今のthisを更新したい
	/// </summary>
	/// <returns>The diff.</returns>
	/// <param name="after">After.</param>
	public userData GetDiff( userData after )
	{
		// An initializer may set private fields from inside the class; fields not listed, such as
		// stamina, userId and name, stay at the default constructor's zero or empty values. A drop
		// gives a negative value, e.g. starPiece 10 to 7 gives -3.
		userData diff = new userData{
			lv				= after.lv				- this.lv,
			starPiece		= after.starPiece		- this.starPiece,
			gamemoney		= after.gamemoney		- this.gamemoney,
			friendPoint		= after.friendPoint		- this.friendPoint,
			exp				= after.exp				- this.exp,
			staminaMax		= after.staminaMax		- this.staminaMax,
			unitLimitMax	= after.unitLimitMax	- this.unitLimitMax,
			friendLimitMax	= after.friendLimitMax	- this.friendLimitMax,
			partyCostMax	= after.partyCostMax	- this.partyCostMax
		};
		return diff;
	}

	public void DumpLog()
	{
	}

	public void FixTimeForStaminaRecovery()
	{
		// A zero or negative recoverySec means nothing is recovering; zeroed counters also stop
		// UpdateOnClient from recounting.
		if( this.recoverySec <= 0 )
		{
			this.timeForStaminaRecoveryFull = 0;
			this.restTimeForStaminaRecovery = 0;
			this.timeForRecovery = 0;
		}
		else
		{
			// The DateTime target drives UpdateOnClient; the integer target is only tested there
			// for being above zero.
			this.dateForStaminaRecoveryFull = DateTime.Now.AddSeconds(this.recoverySec);
			this.timeForStaminaRecoveryFull = (int)Time.realtimeSinceStartup + this.recoverySec;
			this.restTimeForStaminaRecovery = CalcUser.CalcStaminaRestTime(this.recoverySec);
			this.timeForRecovery = this.recoverySec;
		}
		// Runs on both branches, so a zero timeForRecovery is also passed to the push scheduler.
		this.SetLocalPush();
	}

	public void UpdateOnClient(float deltaTime)
	{
		// Does nothing until FixTimeForStaminaRecovery has set a positive target.
		if( this.timeForStaminaRecoveryFull > 0 )
		{
			TimeSpan span = dateForStaminaRecoveryFull.Subtract(DateTime.Now);
			// The cast truncates toward zero, so a last partial second counts as 0.
			this.timeForRecovery = (int)span.TotalSeconds;
			int lostStamina = CalcUser.CalcLostStamina(this.timeForRecovery);
			// When no stamina is missing for the remaining time, stamina is set full and every
			// counter cleared, ending updates until the next FixTimeForStaminaRecovery; otherwise
			// stamina is max minus the missing amount, e.g. max 50 with 3 missing gives 47.
			if( lostStamina <= 0 )
			{
				this.stamina = this.staminaMax;
				this.timeForRecovery = 0;
				this.timeForStaminaRecoveryFull = 0;
				this.restTimeForStaminaRecovery = 0;
			}
			else
			{
				this.stamina = this.staminaMax - lostStamina;
				this.restTimeForStaminaRecovery = CalcUser.CalcStaminaRestTime(this.timeForRecovery);
			}
		}
	}

	public void SetLocalPush()
	{
		APIAgent.Instance.LocalPushForStaminaRecovery(this.timeForRecovery);
	}

	#region 列挙
	
	public enum FRIEND_STATUS
	{
		PLAYER,				// Player
		FRIEND_REQUESTED,	// 申請した
		FRIEND_REQUEST,		// 申請された
		FRIEND,				// 友達になった
		FRIEND_FAVORITE,	// お気に入り
		OTHER				// その他
	}

	
	#endregion
	
}


#endregion
