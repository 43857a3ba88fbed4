/*
 * Parses the monster album and keeps only entries that have a non-zero status and whose monster id
 * appears in the loaded monster master data.
 */
using System.Collections.Generic;
using JsonFx.Json;

public class response_MONSTER_GET_ALBUM : responseBase
{
	public response_MONSTER_GET_ALBUM_ITEM[] userCollectionList;
	
	public response_MONSTER_GET_ALBUM (JSONObject json)
	{
		JSONObject collectionJson = json.GetJSONObject ("userCollectionList");
		// An album list that fails IsProperArray with "monsterId" becomes empty.
		if(collectionJson.IsProperArray ("monsterId")){
			userCollectionList = new response_MONSTER_GET_ALBUM_ITEM[collectionJson.Count];
			
			for( int i = 0; i < collectionJson.Count; i++ ) {
				userCollectionList[i] = new response_MONSTER_GET_ALBUM_ITEM( collectionJson[i] );
			}
		}
		else{
			userCollectionList = new response_MONSTER_GET_ALBUM_ITEM[0];
		}
	}

	public List<monsterAlbumData> CreateMonsterAlbumDataList()
	{
		List< monsterAlbumData > tmp = new List<monsterAlbumData> ();
		for (int i = 0; i < userCollectionList.Length; i++) {
			// Discovered (1) and got (2) entries are kept, only when the monster id exists in the
			// master data.
			if (userCollectionList [i].collection_status != 0) {
				bool isHit = false;
				// Searches every master entry for each album entry, so the cost grows with album
				// size times master size. Duplicate album entries are kept as separate items.
				foreach( KeyValuePair< int, monsterMasterData > dataPair in masterDataManager.Instance.monsterMasterDataList ) {
					if( dataPair.Value.MonsterId == userCollectionList[i].monster_id ) {
						isHit = true;
						break;
					}
				}
				if( isHit ) {
					tmp.Add( userCollectionList[i].CreateMonsterAlbumData( ) );
				}
			}
		}

		return tmp;
	}
}
