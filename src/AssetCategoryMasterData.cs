/// <summary>
/// Holds one read-only asset category record, an id paired with a display title. It is built either
/// by the two-argument constructor or from JSON by makeInstance, which reads camelCase keys when
/// isFromServer is true and snake_case keys otherwise.
/// </summary>
public class AssetCategoryMasterData
{
		// Property
		public int AssetCategoryId
		{
			get { return asset_category_id; }
		}

		public string AssetTitle
		{
			get { return asset_title; }
		}

		// Field
		// ---------------------------------------------------------
		// アイテムカテゴリー	
		// AssetData.CATEGORYを参照	
		private int asset_category_id;

		// タイトル	
		private string asset_title;

		/// <summary>
		/// Private, so an empty record can only come from makeInstance, which fills both fields
		/// straight away.
		/// </summary>
		private AssetCategoryMasterData() { }
		
		public AssetCategoryMasterData(int _id, string _name)
		{
			asset_category_id = _id;
			asset_title = _name;
		}

		// JSON から作成する
		public static AssetCategoryMasterData makeInstance(JSONObject json, bool isFromServer, int i)
		{
			AssetCategoryMasterData ret = new AssetCategoryMasterData();
			if ( isFromServer )
			{
				ret.asset_category_id = json.GetInt("assetCategoryId");
				ret.asset_title = json.GetString("assetTitle");
			}
			else
			{
				ret.asset_category_id = json.GetInt("asset_category_id");
				ret.asset_title = json.GetString("asset_title");
			}
			
			return ret;
		}

        public void DumpLog(int i)
        {
        }
}
