/// <summary>
/// Holds one read-only login bonus reward record: the bonus it belongs to, the login day, and an
/// asset category, value and count as ints. makeInstance fills it from JSON, reading camelCase keys
/// when isFromServer is true and snake_case keys otherwise. The six-argument constructor sets the
/// same fields directly.
/// </summary>
public class LoginBonusRewardMasterData
{
		//- ログインボーナス報酬マスタID
		private int login_bonus_reward_id;

		//- ログインボーナスマスタID
		private int login_bonus_id;

		//- ログイン日数
		private int login_count;
		
		//- 報酬カテゴリー
		private int asset_category_id;
		
		//- 報酬値
		private int asset_value;

		//- 個数
		private int asset_num;

		/// <summary>
		/// Private, so only makeInstance creates an empty record and then fills it.
		/// </summary>
		private LoginBonusRewardMasterData()
		{
		}
		
		/// <summary>
		/// Arguments map to fields in order: reward id, bonus id, login count, category, value,
		/// count.
		/// </summary>
		public LoginBonusRewardMasterData(int _id, int _login_bonus_id, int _count, int _asset_category_id, int _asset_value, int _asset_num)
		{
			login_bonus_reward_id = _id;
			login_bonus_id = _login_bonus_id;
			login_count = _count;
			asset_category_id = _asset_category_id;
			asset_value = _asset_value;
			asset_num = _asset_num;
		}

		// Property
		public int LoginBonusRewardId
		{
			get { return login_bonus_reward_id; }
		}
		
		public int LoginBonusId
		{
			get { return login_bonus_id; }
		}

		public int LoginCount
		{
			get { return login_count; }
		}
		
		/// <summary>
		/// A raw int, so it can be passed straight to AssetData.GetAssetName, which takes the
		/// category as an int.
		/// </summary>
		public int AssetCategoryId
		{
			get { return asset_category_id; }
		}
		
		public int AssetValue
		{
			get { return asset_value; }
		}

		public int AssetNum
		{
			get { return asset_num; }
		}


		// JSON から作成する
		public static LoginBonusRewardMasterData makeInstance(JSONObject json, bool isFromServer, int i)
		{
			LoginBonusRewardMasterData ret = new LoginBonusRewardMasterData();
			if ( isFromServer )
			{
				// Server keys are camelCase forms of the field names; the local branch below uses
				// the snake_case field names themselves.
				ret.login_bonus_reward_id = json.GetInt("loginBonusRewardId");
				ret.login_bonus_id = json.GetInt("loginBonusId");
				ret.login_count = json.GetInt("loginCount");
				ret.asset_category_id = json.GetInt("assetCategoryId");
				ret.asset_value = json.GetInt("assetValue");
				ret.asset_num = json.GetInt("assetNum");
			}
			else
			{
				ret.login_bonus_reward_id = json.GetInt("login_bonus_reward_id");
				ret.login_bonus_id = json.GetInt("login_bonus_id");
				ret.login_count = json.GetInt("login_count");
				ret.asset_category_id = json.GetInt("asset_category_id");
				ret.asset_value = json.GetInt("asset_value");
				ret.asset_num = json.GetInt("asset_num");
			}
			
			return ret;
		}

        public void DumpLog(int i)
        {
        }
}
