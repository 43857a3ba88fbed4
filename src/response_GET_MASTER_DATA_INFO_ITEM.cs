/// <summary>
/// Holds one table's name and version, read from the "tableName" and "version" keys, and copies
/// them into a MasterDataVersionInfo.
/// </summary>
public class response_GET_MASTER_DATA_INFO_ITEM : responseBase
{
	public string table_name; 
	public int version;

    public response_GET_MASTER_DATA_INFO_ITEM(JSONObject json)
    {
        this.table_name = json.GetString("tableName");
        this.version = json.GetInt("version");
    }

    public MasterDataVersionInfo CreateMasterDataVersionInfo()
    {
        return new MasterDataVersionInfo()
        {
            TableName = this.table_name,
            Version = this.version
        };
    }
}
