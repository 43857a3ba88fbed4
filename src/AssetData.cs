/// <summary>
/// Describes one reward or holding as a category, a value and a count, and turns it into display
/// text or a pipe-separated string. Monster and material names come from their own masters; other
/// categories take the title from the category master table that SetMasterData stores in a static
/// field shared by all instances. LoadDataString reads the three integers back in the same order
/// GetDataString pushes them. Two predicates tell the caller whether the asset changes user or
/// monster info.
/// </summary>
public class AssetData : LocalBaseData
{
	// Enum
	// ------------------------------------------------------
	//! アセットカテゴリ
	public enum CATEGORY
	{
		// -------------------------------------------
		// ! 不明
		NONE = 0,

		// -------------------------------------------
		// ! 怪物
		MONSTER,

		// -------------------------------------------
		// ! スターピース
		STAR_PIECE,

		// -------------------------------------------
		// ! フレンドポイント
		FRIEND_POINT,

		// -------------------------------------------
		// ! コイン
		GAME_MONEY,

		// -------------------------------------------
		// ! ユーザ経験値
		USER_EXP,

		// -------------------------------------------
		// ! アイテム
		// -------------------------------------------
		ITEM,

		// -------------------------------------------
		// ! 取得数プラス
		MAX_MONSTER,
		MAX_COST,
		MAX_FRIEND,
		MAX_STAMINA,

		// -------------------------------------------
		// ! ガチャチケット
		GACHA_TICKET,

		// -------------------------------------------
		// ! モンスターマテリアル
		MULTI_MATERIAL,
	}

	//サーバーのマスタ
	public static AssetCategoryMasterData[] s_oaMasterData = null;
	
	//-アイテムカテゴリー
	private CATEGORY asset_category_id;
	
	//-モンスターマスタID or 素材マスタID or 経験値の量
	private int asset_value;
	
	//-モンスターは匹数 素材は個数
	private int asset_num;

	//デフォルト ------	
	public AssetData()	
	{
		asset_category_id = CATEGORY.NONE;
		asset_value = 0;
		asset_num = 0;
		// Each constructor passes "|" to SetSepVal, so loading and saving use the same separator
		// whichever constructor built the instance.
		SetSepVal( "|" );
	}

	public AssetData(CATEGORY category, int val, int num)
	{
		asset_category_id = category;
		asset_value = val;
		asset_num = num;
		SetSepVal( "|" );
	}

	/// <summary>
	/// Copies the three values through the other instance's properties; a null argument throws a
	/// NullReferenceException.
	/// </summary>
	public AssetData(AssetData _data)
	{
		asset_category_id = _data.AssetCategoryId;
		asset_value = _data.AssetValue;
		asset_num = _data.AssetNum;
		SetSepVal( "|" );
	}

	// AssetCategoryMasterデータをセットする
	public static void	SetMasterData( AssetCategoryMasterData[] aMasters )
	{
		// Replaces the table for every instance at once. While it is null, GetAssetName returns an
		// empty string for any category that got no name from the monster or material master.
		s_oaMasterData = aMasters;
	}

	// Property
	
	// アイテムカテゴリ
	public CATEGORY AssetCategoryId
	{
		get { return asset_category_id; }
		set { asset_category_id = value; }
	}
	
	// モンスターマスタID or 素材マスタID
	public int AssetValue
	{
		get { return asset_value; }
		set { asset_value = value; }
	}
	
	// モンスターは匹数 素材は個数
	public int AssetNum
	{
		get { return asset_num; }
		set { asset_num = value; }
	}

	public string AssetName
	{
		get 
		{
			return GetAssetName( (int)asset_category_id, asset_value );
		}
	}

	public string AssetNameAndNum
	{
		get
		{
			string str = GetAssetName( ( int )asset_category_id, asset_value );
			
			// Coins put the count before the name, so 500 gives "500" followed by the name. Every
			// other category appends "x" and the count, so 3 gives the name followed by "x3".
			if ( asset_category_id == CATEGORY.GAME_MONEY )
			{
				str = asset_num + str;
			}
			else
			{
				str += "x" + asset_num;
			}
			
			return str;
		}
	}

	//	デバッグログ出力
	public void DumpLog()
	{
	}

	public string DumpLogStr(int id)
	{
		string str = "# AssetData[" + id + "]";
		str += "# asset_category_id = " + asset_category_id + "\n";
		str += "# asset_value = " + asset_value + "\n";
		str += "# asset_num = " + asset_num + "\n";

		return str;
	}

	public static string GetAssetName( int category, int targetId )
	{
		// MONSTER and MULTI_MATERIAL look targetId up in their own master. If that lookup finds
		// nothing, they break out and fall through to the category table like every other
		// category.
		switch( (CATEGORY)category )
		{
			case CATEGORY.MONSTER:
			{
				monsterMasterData monsterMasterData = masterDataManager.Instance.getMonsterMasterData( targetId );
				if ( monsterMasterData != null )
				{
					return monsterMasterData.MonsterName;
				}
				break;
			}
			case CATEGORY.MULTI_MATERIAL:
			{
				MaterialMasterData materialMasterData = masterDataManager.Instance.getMaterialMasterData( targetId );
				if ( materialMasterData != null )
				{
					return materialMasterData.MaterialName;
				}
				break;
			}
		}

		if ( s_oaMasterData != null )
		{
			// Linear scan where the first entry with a matching id wins, so a later entry with the
			// same id is never reached. No match gives an empty string.
			for ( int i = 0 ; i < s_oaMasterData.Length ; ++i )
			{
				if ( s_oaMasterData[i].AssetCategoryId == category )
				{
					return s_oaMasterData[i].AssetTitle;
				}
			}
		}
		return string.Empty;
	}
	
	//取得数の単位は増殖するので
	public static string GetAssetNum( int category, int num )
	{
		switch( (CATEGORY)category )
		{
			case CATEGORY.MONSTER:
				return "x" + num;
			case CATEGORY.STAR_PIECE:
				return num + "個";
			case CATEGORY.FRIEND_POINT:
				return num + "Pt";
			case CATEGORY.GAME_MONEY:
				return num + "G";
			case CATEGORY.GACHA_TICKET:
				return num + "枚";
		}

		return string.Empty;
	}

	public static string GetAssetNameAndNum( int category, int targetId, int num )
	{
		return GetAssetName( category, targetId ) + GetAssetNum( category, num );
	}

	// USER情報をUpdateする必要があるかどうか
	public bool IsUpdateNeedForUserInfo()
	{
		// Only currency, experience and limit categories count, and only with a positive count; a
		// zero or negative amount returns false.
		switch ( asset_category_id )
		{
		case CATEGORY.STAR_PIECE:
		case CATEGORY.FRIEND_POINT:
		case CATEGORY.GAME_MONEY:
		case CATEGORY.USER_EXP:
		case CATEGORY.MAX_MONSTER:
		case CATEGORY.MAX_COST:
		case CATEGORY.MAX_FRIEND:
		case CATEGORY.MAX_STAMINA:
			if ( asset_num > 0 ) 
				return true;
			break;
		}

		return false;
	}

	// MONSTER情報をUpdateする必要があるかどうか
	public bool IsUpdateNeedForMonsterInfo()
	{
		// Needs a monster id and a count both above zero.
		if ( asset_category_id == CATEGORY.MONSTER &&
		    asset_value > 0 && asset_num > 0 )
		{
			return true;
		}
		
		return false;
	}

	public override bool LoadDataString( string strData )
	{
		SetStringData( strData );
		// The pop order must match the push order in GetDataString: category, value, count.
		asset_category_id = ( CATEGORY )PopInt();
		asset_value = PopInt();
		asset_num = PopInt();
		return true;
	}

	public override string GetDataString()
	{
		ResetWork();
		PushData( (int)asset_category_id );
		PushData( asset_value );
		PushData( asset_num );
		
		return m_oStrData;
	}


}
