/// <summary>
/// Holds one login bonus as shown to the player: its state, name, login count, open and close times
/// and its reward list. Asset returns the first reward; for an empty list it returns a new default
/// AssetData whose category is NONE.
/// </summary>
public class LoginBonusItem
{
		/// <summary>
		/// YET marks a bonus not yet taken; GET marks one already taken and shown.
		/// </summary>
		public enum STATUS
		{
			NONE = 0,	// 初期状態
			YET,	// 未取得 - GET
			GET,	// 取得・表示済
			DONE	// 終了
		}

		//ログインボーナス状態
		public STATUS status;

		//ログインボーナス名
		private string name;
		
		//ログイン日数
		private int loginCount;
		
		//ログインボーナスの開始時間
		private string openTime;
		
		//ログインボーナスの終了時間
		private string closeTime;
		
		//ログインボーナス報酬内容
		private AssetData[] assets;


		public LoginBonusItem()
		{
			//ログインボーナス状態
			status = STATUS.NONE;
			//ログインボーナス名
			name = string.Empty;
			//ログイン日数
			loginCount = 0;
			//ログインボーナスの開始時間
			openTime = string.Empty;
			//ログインボーナスの終了時間
			closeTime = string.Empty;
			//ログインボーナス報酬内容
			assets = new AssetData[0];
		}
		
	
		public STATUS Status
		{
			get { return status; }
			set { status = value; }
		}	

		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		
		public int LoginCount
		{
			get { return loginCount; }
			set { loginCount = value; }
		}

		public string OpenTime
		{
			get { return openTime; }
			set { openTime = value; }
		}

		public string CloseTime
		{
			get { return closeTime; }
			set { closeTime = value; }
		}

		public AssetData[] Assets
		{
			get { return assets; }
			set { assets = value; }
		}

		public AssetData Asset
		{
			get 
			{
				// For an empty list a new instance is made on every read, so changes to it are
				// never kept in assets.
				if ( assets.Length > 0 ) 
					return assets[0];

				return new AssetData();
			}
		}


		public void DumpLog(int id)
        {
        }
}
