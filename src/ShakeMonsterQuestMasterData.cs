/// <summary>
/// Holds one Shake quest's master record: ID, priority, display name, release name and reward
/// assets, all read-only once built. The public constructor uses the ID as the priority too, and
/// sizes the reward array to only the positive inputs. For example, monster 5 with 0 star pieces
/// gives a single MONSTER asset with count 1. makeInstance starts from the empty private
/// constructor and, when isFromServer is set, reads each field from JSON. If shakeQuestReward is
/// missing or not a proper array, it falls back to an empty reward array. Both paths pass the names
/// through Misc.AdjustReturnKeyWord.
/// </summary>
public class ShakeMonsterQuestMasterData
{
	private int shakeQuestId;
	private int shakeQuestPriority;
	private string shakeQuestName;
	private string shakeQuestReleaseName;
	// 報酬アイテム
	private AssetData[] shakeQuestReward;	// itemList

	private ShakeMonsterQuestMasterData()
	{
	}

	public ShakeMonsterQuestMasterData(int id, string name, string releaseName, int monsterId, int numStarPiece)
	{
		shakeQuestId = id;
		shakeQuestPriority = id;
		shakeQuestName = Misc.AdjustReturnKeyWord(name);
		shakeQuestReleaseName = Misc.AdjustReturnKeyWord(releaseName);

		int num = 0;
		if(monsterId>0) num++;
		if(numStarPiece>0) num++;
		
		int index = 0;
		shakeQuestReward = new AssetData[num];

		if(monsterId>0) shakeQuestReward[index++] = new AssetData(AssetData.CATEGORY.MONSTER, monsterId, 1);
		if(numStarPiece>0) shakeQuestReward[index++] = new AssetData(AssetData.CATEGORY.STAR_PIECE, 0, numStarPiece);
	}

	public int ShakeQuestId
	{
		get { return shakeQuestId; }
	}

	public int ShakeQuestPriority
	{
		get { return shakeQuestPriority; }
	}

	public string ShakeQuestName
	{
		get { return shakeQuestName; }
	}

	public string ShakeQuestReleaseName
	{
		get { return shakeQuestReleaseName; }
	}

	public AssetData[] ShakeQuestReward
	{
		get { return shakeQuestReward; }
	}

	public static ShakeMonsterQuestMasterData makeInstance(JSONObject json, bool isFromServer, int i)
	{
		ShakeMonsterQuestMasterData master = new ShakeMonsterQuestMasterData();

		if( isFromServer )
		{
			master.shakeQuestId = json.GetInt( "shakeQuestId" );
			master.shakeQuestPriority = json.GetInt( "shakeQuestPriority" );
			master.shakeQuestName = json.GetString( "shakeQuestName" );
			master.shakeQuestReleaseName = json.GetString( "shakeQuestReleaseName" );
			
			JSONObject items = json.GetJSONObject( "shakeQuestReward" );
			if( items != null && items.IsProperArray( "assetCategoryId" ) ) {
				master.shakeQuestReward = new AssetData[items.Count];
				for( int j = 0; j < items.Count; j++ ) {
					response_ASSET_DATA responseItem = new response_ASSET_DATA( items[j] );
					master.shakeQuestReward[j] = responseItem.CreateAssetData();
				}
			}
			else {
				master.shakeQuestReward = new AssetData[0];
			}
		}

		master.shakeQuestName = Misc.AdjustReturnKeyWord( master.shakeQuestName );
		master.shakeQuestReleaseName = Misc.AdjustReturnKeyWord( master.shakeQuestReleaseName );
		
		return master;
	}

	public void DumpLog(int i)
	{
	}
}
