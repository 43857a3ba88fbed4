/*
 * Reads one album entry and converts it to monsterAlbumData, casting the status int directly to
 * monsterAlbumData.STATUS without a range check.
 */
using JsonFx.Json;

public class response_MONSTER_GET_ALBUM_ITEM : responseBase
{
	// モンスター図鑑ID
	public int monster_id;
	//　コレクションステータス
	public int collection_status;

	public response_MONSTER_GET_ALBUM_ITEM (JSONObject json)
	{
		monster_id = json.GetInt ("monsterId");
		collection_status = json.GetInt ("collectionStatus");
	}

	public monsterAlbumData CreateMonsterAlbumData()
	{
		return new monsterAlbumData(){
			MonsterId = monster_id,
			Status = (monsterAlbumData.STATUS)collection_status
		};
	}
}
