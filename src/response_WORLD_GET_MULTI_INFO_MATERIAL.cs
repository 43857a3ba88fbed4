/*
 * Reads a dungeon id and its monster material list from a server JSON object into AssetData
 * entries, which Create hands on inside a MultiMonsterMaterial. After construction assets is never
 * null: a missing or failing list yields a zero-length array, so Create and DumpLog can read its
 * Length.
 */
using JsonFx.Json;
using UnityEngine;

/**
 *	@brief	ワールドInfoのレスポンスデータ
 */
public class response_WORLD_GET_MULTI_INFO_MATERIAL : responseBase
{
	public response_WORLD_GET_MULTI_INFO_MATERIAL( JSONObject json )
	{
		this.dungeonId	= json.GetInt( "dungeonId" );

		JSONObject jsonAssets = json.GetJSONObject( "monsterMaterialList" );
		if( jsonAssets != null && jsonAssets.IsProperArray( "assetCategoryId" ) ) {
			this.assets	= new AssetData[ jsonAssets.Count ];
			for( int i = 0; i < this.assets.Length; i++ ) {
				// The third argument is always 1 here, whatever the JSON holds. The category id is
				// cast to AssetData.CATEGORY and assetValue is passed through.
				this.assets[ i ]	= new AssetData(
					(AssetData.CATEGORY)jsonAssets[ i ].GetInt( "assetCategoryId" ),
					jsonAssets[ i ].GetInt( "assetValue" ),
					1 );
			}
		} else {
			this.assets	= new AssetData[ 0 ];
		}
	}

	// ---------------------------------------------------------------------------
	// External interface

	/**
	 *	@fn		Create
	 *	@brief	クラス生成.
	 *	@param	なし.
	 *	@return	"MultiMonsterMaterial".
	 */
	public MultiMonsterMaterial Create()
	{
		// The same array instance is shared, not copied, so later edits through either object show
		// in both.
		return new MultiMonsterMaterial {
			assets = this.assets
		};
	}

	public void DumpLog()
	{
		string str = "## response_WORLD_GET_MULTI_INFO_MATERIAL";
		str += "# dungeonId = " + this.dungeonId + "\n";
		str += "# asset num = " + this.assets.Length + "\n";
		for( int i = 0; i < this.assets.Length; i++ ) {
			str += this.assets[ i ].DumpLogStr( i );
		}
		Debug.Log( str );
	}

	// ---------------------------------------------------------------------------
	// server response implements

	public int					dungeonId;
	public AssetData[]			assets;
}
