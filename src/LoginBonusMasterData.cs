/// <summary>
/// Holds one read-only login bonus master record: an id, a name, a type and open and close times
/// kept as strings. Instances come from the five-argument constructor or from makeInstance.
/// makeInstance reads camelCase keys when isFromServer is true and snake_case keys otherwise; name
/// and type use the same key either way.
/// </summary>
public class LoginBonusMasterData
{
		//- ログインボーナスマスタID
		private int login_bonus_id;

		//- ログインボーナス名
		private string name;

		//- 種類
		private int type;

		//- 開始時間
		private string open_time;
		
		//- 終了
		private string close_time;


		/// <summary>
		/// Private, so only makeInstance can start from an empty record and fill the fields one by
		/// one.
		/// </summary>
		private LoginBonusMasterData()
		{
		}
		
		public LoginBonusMasterData(int _id, string _name, int _type, string _open, string _close)
		{
			login_bonus_id = _id;
			name = _name;
			type = _type;
			open_time = _open;
			close_time = _close;
		}

		// Property
		public int LoginBonusId
		{
			get { return login_bonus_id; }
		}
		
		public string Name
		{
			get { return name; }
		}

		public int Type
		{
			get { return type; }
		}

		public string OpenTime
		{
			get { return open_time; }
		}

		public string CloseTime
		{
			get { return close_time; }
		}


		// JSON から作成する
		public static LoginBonusMasterData makeInstance(JSONObject json, bool isFromServer, int i)
		{
			LoginBonusMasterData ret = new LoginBonusMasterData();
			if ( isFromServer )
			{
				ret.login_bonus_id = json.GetInt("loginBonusId");
				ret.name = json.GetString("name");
				// Stored as a plain int; the TYPE enum below numbers NORMAL 1 and SPECIAL 2, but
				// nothing here converts it.
				ret.type = json.GetInt("type");
				ret.open_time = json.GetString("openTime");
				ret.close_time = json.GetString("closeTime");
			}
			else
			{
				ret.login_bonus_id = json.GetInt("login_bonus_id");
				ret.name = json.GetString("name");
				ret.type = json.GetInt("type");
				ret.open_time = json.GetString("open_time");
				ret.close_time = json.GetString("close_time");
			}
			
			return ret;
		}

        public void DumpLog(int i)
        {
        }
		
		public enum TYPE
		{
			NONE = 0,	//! 不明
			NORMAL,	//! 普通
			SPECIAL	//! 特別
		}
}
