/*
 * Reads a player's profile and stats from a JSON object into public fields, then builds the game's
 * userData from them. The constructor fills all twenty fields only when userId is present and
 * leaves zeros and nulls otherwise. CreateUserData copies a subset under new names and then lets
 * userData adjust its stamina recovery timing.
 */
using UnityEngine;

/// <summary>
/// ユーザーデータ.
/// </summary>
public class response_USER_DATA : responseBase {
	public int 		userId           ;
	public string 	userCode         ;
	public int 		level            ;
	public string 	nickname         ;
	public string 	description      ;
	public string 	lastLoginTime    ;
	public string 	loginTime        ;
	public int 		loginTimeSort    ;
	public int 		starPiece        ;
	public int 		stamina          ;
	public int 		staminaMax       ;
	public int 		recovery         ;
	public int 		exp              ;
	public int 		gamemoney        ;
	public int 		friendPoint      ;
	public int 		unitLimitMax     ;
	public int 		friendLimitMax   ;
	public int 		deckMaxCost      ;
	public int 		gemePlayTime     ;
	public int 		loginCount       ;

	public response_USER_DATA (JSONObject json) {
		// userId alone gates every read; once it exists, the other nineteen keys are read without
		// checks of their own.
		if (json != null && json.HasField("userId")) {
			this.userId           = json.GetInt    ("userId"        );
			this.userCode         = json.GetString ("userCode"      );
			this.level            = json.GetInt    ("level"         );
			this.nickname         = json.GetString ("nickname"      );
			this.description      = json.GetString ("description"   );
			this.lastLoginTime    = json.GetString ("lastLoginTime" );
			this.loginTime        = json.GetString ("loginTime"     );
			this.loginTimeSort    = json.GetInt    ("loginTimeSort" );
			this.starPiece        = json.GetInt    ("starPiece"     );
			this.stamina          = json.GetInt    ("stamina"       );
			this.staminaMax       = json.GetInt    ("staminaMax"    );
			this.recovery         = json.GetInt    ("recovery"      );
			this.exp              = json.GetInt    ("exp"           );
			this.gamemoney        = json.GetInt    ("gamemoney"     );
			this.friendPoint      = json.GetInt    ("friendPoint"   );
			this.unitLimitMax     = json.GetInt    ("unitLimitMax"  );
			this.friendLimitMax   = json.GetInt    ("friendLimitMax");
			this.deckMaxCost      = json.GetInt    ("deckMaxCost"   );
			this.gemePlayTime     = json.GetInt    ("gemePlayTime"  );
			this.loginCount       = json.GetInt    ("loginCount"    );
		}
	}

	public userData CreateUserData() {
		userData ret = new userData();

		// Renames on the way: level to Lv, nickname to Name, recovery to RecoverySec, deckMaxCost
		// to PartyCostMax. lastLoginTime, loginTime, loginTimeSort, gemePlayTime and loginCount
		// are not copied.
		ret.UserId                  = userId;
		ret.UserCode                = userCode;
		ret.Lv                      = level;
		ret.Name                    = nickname;
		ret.Description             = description;
		ret.StarPiece               = starPiece;
		ret.Stamina                 = stamina;
		ret.StaminaMax              = staminaMax;
		ret.RecoverySec             = recovery;
		ret.Exp                     = exp;
		ret.Gamemoney               = gamemoney;
		ret.FriendPoint             = friendPoint;
		ret.UnitLimitMax            = unitLimitMax;
		ret.FriendLimitMax          = friendLimitMax;
		ret.PartyCostMax            = deckMaxCost;

		// Called after every assignment, so whatever stamina fields it reads already hold this
		// response's values.
		ret.FixTimeForStaminaRecovery();
		
		return ret;
	}
}
