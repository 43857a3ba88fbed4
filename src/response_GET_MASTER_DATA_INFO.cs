/*
 * Parses the master data version response into two parts: a version block from
 * "versionManagerMaster" and per-table entries from "dataVersionList".
 * CreateMasterDataVersionInfoDict turns the entries into a dictionary keyed by table name.
 */
using System.Collections.Generic;
public class response_GET_MASTER_DATA_INFO : responseBase
{
	public response_VERSION_INFO version;
	public response_GET_MASTER_DATA_INFO_ITEM[] dataVersionList; 

    public response_GET_MASTER_DATA_INFO(JSONObject json)
    {
        version = new response_VERSION_INFO(json.GetJSONObject("versionManagerMaster"));

        JSONObject dataVersionListJSON = json.GetJSONObject("dataVersionList");
        // Only an array that IsProperArray accepts with "tableName" is parsed. Otherwise
        // dataVersionList is empty, and the dictionary comes back empty.
        if (dataVersionListJSON.IsProperArray("tableName")) {
            dataVersionList = new response_GET_MASTER_DATA_INFO_ITEM[dataVersionListJSON.Count];
            for (int i = 0; i < dataVersionListJSON.Count; i++) {
                dataVersionList [i] = new response_GET_MASTER_DATA_INFO_ITEM (dataVersionListJSON [i]);
            }
        } else {
            dataVersionList = new response_GET_MASTER_DATA_INFO_ITEM [0];
        }
    }

    public Dictionary<string, MasterDataVersionInfo> CreateMasterDataVersionInfoDict()
    {
        Dictionary<string, MasterDataVersionInfo> dict = new Dictionary<string, MasterDataVersionInfo>();
        for (int i = 0; i < dataVersionList.Length; i++)
        {
            MasterDataVersionInfo info = dataVersionList[i].CreateMasterDataVersionInfo();
            // Dictionary.Add throws ArgumentException if two entries share a TableName, so table
            // names must be unique in the response.
            dict.Add(info.TableName, info);
        }
        return dict;
    }
}
