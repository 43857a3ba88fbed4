/// <summary>
/// Parses the multiplayer info response into private fields, and Create builds a MultiInfo from
/// them. Each section (URL, dungeon list, open term, settings, drop materials, user, items) is read
/// only when its object is present and passes its check; otherwise it gets a default object or a
/// zero-length array. openTerm is the exception and stays null. Create converts the dungeons and
/// settings, indexes drop materials by dungeon id and copies the rest.
/// </summary>
public class response_WORLD_GET_MULTI_INFO : responseBase
{
	private response_WORLD_GET_MULTI_INFO_URL url;
	private response_WORLD_GET_MULTI_INFO_DUNGEON[] dungeons;
	private string openTerm;
	private response_WORLD_GET_MULTI_INFO_SETTING setting;
	private response_WORLD_GET_MULTI_INFO_MATERIAL[] monsterMaterials;
	private response_WORLD_GET_MULTI_INFO_USER user;
	private int[] newExchangeIds;
	private AssetData[] items;

	public response_WORLD_GET_MULTI_INFO( JSONObject json )
	{
		JSONObject jsonUrlInfo = json.GetJSONObject( "urlInfo" );
		// A section is accepted when it is present and holds its marker field, so a section
		// missing "wsRootUrl" falls back to the default URL object even if it has other fields.
		if ( jsonUrlInfo != null && jsonUrlInfo.HasField( "wsRootUrl" ) ) {
			this.url = new response_WORLD_GET_MULTI_INFO_URL( jsonUrlInfo );
		} else {
			this.url = new response_WORLD_GET_MULTI_INFO_URL();
		}

		JSONObject jsonDungeonList = json.GetJSONObject( "dungeonList" );
		if ( jsonDungeonList != null && jsonDungeonList.IsProperArray( "dungeonId" ) ) {
			int num = jsonDungeonList.Count;
			this.dungeons = new response_WORLD_GET_MULTI_INFO_DUNGEON[num];
			for ( int n = 0; n < num; ++n ) {
				this.dungeons[n] = new response_WORLD_GET_MULTI_INFO_DUNGEON( jsonDungeonList[n] );
			}
		} else {
			this.dungeons = new response_WORLD_GET_MULTI_INFO_DUNGEON[0];
		}

		JSONObject jsonOpenInfo = json.GetJSONObject( "openInfo" );
		// Without "openTerm" the field keeps its default null, and Create passes that null to
		// MultiInfo.
		if ( jsonOpenInfo != null && jsonOpenInfo.HasField( "openTerm" ) ) {
			this.openTerm = jsonOpenInfo.GetString( "openTerm" );
		}

		JSONObject jsonSettingInfo = json.GetJSONObject( "settingInfo" );
		if ( jsonSettingInfo != null && jsonSettingInfo.HasField( "puzzleMoveTime" ) ) {
			this.setting = new response_WORLD_GET_MULTI_INFO_SETTING( jsonSettingInfo );
		} else {
			this.setting = new response_WORLD_GET_MULTI_INFO_SETTING();
		}

		JSONObject jsonDropMonsterMaterialList = json.GetJSONObject( "dropMonsterMaterialList" );
		if ( jsonDropMonsterMaterialList != null && jsonDropMonsterMaterialList.IsProperArray( "dungeonId" ) ) {
			this.monsterMaterials = new response_WORLD_GET_MULTI_INFO_MATERIAL[jsonDropMonsterMaterialList.Count];
			for ( int i = 0; i < this.monsterMaterials.Length; ++i ) {
				this.monsterMaterials[i] = new response_WORLD_GET_MULTI_INFO_MATERIAL( jsonDropMonsterMaterialList[i] );
			}
		} else {
			this.monsterMaterials = new response_WORLD_GET_MULTI_INFO_MATERIAL[0];
		}

		JSONObject jsonUserInfo = json.GetJSONObject( "userInfo" );
		if ( jsonUserInfo != null && jsonUserInfo.HasField( "dungeonLevel" ) ) {
			this.user = new response_WORLD_GET_MULTI_INFO_USER( jsonUserInfo );
		} else {
			this.user = new response_WORLD_GET_MULTI_INFO_USER();
		}

		// This is read straight from GetIntArray with no fallback, so whatever it returns for a
		// missing key is passed to MultiInfo.
		this.newExchangeIds = json.GetIntArray( "newExchangeIds" );

		JSONObject jsonItemInfo = json.GetJSONObject( "itemInfo" );
		if ( jsonItemInfo != null && jsonItemInfo.IsProperArray( "assetCategoryId" ) ) {
			this.items = new AssetData[jsonItemInfo.Count];
			for ( int i = 0; i < this.items.Length; ++i ) {
				// The integer "assetCategoryId" is cast to AssetData.CATEGORY, and the value and
				// count come from "assetValue" and "assetNum".
				this.items[i] = new AssetData(
					(AssetData.CATEGORY)jsonItemInfo[i].GetInt( "assetCategoryId" ),
					jsonItemInfo[i].GetInt( "assetValue" ),
					jsonItemInfo[i].GetInt( "assetNum" )
				);
			}
		} else {
			this.items = new AssetData[0];
		}
	}

	public MultiInfo Create()
	{
		var multiInfo = new MultiInfo();
		var dungeons = new MultiDungeonInfo[this.dungeons.Length];
		for ( int m = 0; m < this.dungeons.Length; ++m ) {
			dungeons[m] = this.dungeons[m].Create();
		}
		multiInfo.dungeons = dungeons;
		multiInfo.openTerm = this.openTerm;

		MultiDungeonSetting multiDungeonSetting = new MultiDungeonSetting();
		multiDungeonSetting = this.setting.Create();
		multiInfo.setting = multiDungeonSetting;
		var monsterMaterials = new System.Collections.Generic.Dictionary<int, MultiMonsterMaterial>();
		for ( int i = 0; i < this.monsterMaterials.Length; ++i ) {
			var monsterMatereial = this.monsterMaterials[i].Create();
			int dungeonId = this.monsterMaterials[i].dungeonId;
			// Only the first material for a dungeon id is kept. For example, entries for dungeons
			// 5, 5 and 7 give two keys: 5 from the first entry, and 7.
			if ( !monsterMaterials.ContainsKey( dungeonId ) ) {
				monsterMaterials.Add( dungeonId, monsterMatereial );
			}
		}
		// MultiInfo gets a new dictionary holding the same entries, not the local one.
		multiInfo.monsterMaterials = new System.Collections.Generic.Dictionary<int, MultiMonsterMaterial>( monsterMaterials );
		multiInfo.dungeonLevel = this.user.dungeonLevel;
		multiInfo.newExchangeIds = this.newExchangeIds;
		multiInfo.itemDatas = this.items;
		// DumpLog runs on the finished object, after every field is set.
		multiInfo.DumpLog();
		return multiInfo;
	}
}
