/// <summary>
/// Holds one consecutive-login reward: the day it is given and an asset category, value and count,
/// all kept as plain ints. All four start at zero and are read and written through simple
/// properties.
/// </summary>
public class ContinuationLoginBonusData
{
		//- ログイン日数
		private int day;
		
		//- 連続ログインボーナス報酬カテゴリー
		private int asset_category;

		//- 連続ログインボーナス報酬値
		private int asset_value;

		//- 連続ログインボーナス獲得数
		private int asset_num;

		public ContinuationLoginBonusData()
		{
			day = 0;
			asset_category = 0;
			asset_value = 0;
			asset_num = 0;
		}

		public int Day
		{
			get { return day; }
			set { day = value; }
		}

		public int AssetCategory
		{
			get { return asset_category; }
			set { asset_category = value; }
		}

		public int AssetValue
		{
			get { return asset_value; }
			set { asset_value = value; }
		}

		public int AssetNum
		{
			get { return asset_num; }
			set { asset_num = value; }
		}


        public void DumpLog()
        {
        }
}
