/// <summary>
/// Holds one asset bundle entry read from JSON by key and maps it onto an AssetBundleVersionInfo.
/// assetbundlePath becomes FileName, version becomes VersionNo, assetbundleGroup becomes SaveType
/// and accessPath becomes SaveDirectory, while osType is read but not carried into the result.
/// </summary>
public class response_GET_ASSET_BUNDLE_INFO_ITEM : responseBase
{
	public string assetbundlePath; 
	public string assetbundleGroup; 
	public int osType;
	public int version; 
	public string accessPath; 

	public response_GET_ASSET_BUNDLE_INFO_ITEM(JSONObject json){
		this.assetbundlePath = json.GetString ("assetbundlePath"); 
		this.assetbundleGroup = json.GetString ("assetbundleGroup"); 
		this.osType = json.GetInt ("osType");
		this.version = json.GetInt ("version"); 
		this.accessPath = json.GetString ("accessPath"); 
	}

    public AssetBundleVersionInfo CreateAssetBundleVersionInfo()
    {
        return new AssetBundleVersionInfo()
        {
            FileName = this.assetbundlePath,
            VersionNo = this.version,
            SaveType = this.assetbundleGroup,
            SaveDirectory = this.accessPath
        };
    }
}
