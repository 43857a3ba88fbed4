/*
 * Parses the asset bundle version response into two parts: a version block from
 * "versionManagerAsset" and per-bundle entries from "assetBundleVersionList".
 * CreateAssetBundleVersionInfoDict then turns the entries into a dictionary keyed by bundle file
 * name.
 */
using System.Collections.Generic;
public class response_GET_ASSET_BUNDLE_INFO : responseBase
{
	public response_VERSION_INFO version; 
	public response_GET_ASSET_BUNDLE_INFO_ITEM[] assetBundleVersionList; 

    public response_GET_ASSET_BUNDLE_INFO(JSONObject json)
    {
		this.version = new response_VERSION_INFO (json.GetJSONObject ("versionManagerAsset"));

        JSONObject assetBundleVersionListJSON = json.GetJSONObject ("assetBundleVersionList");
        // An array that IsProperArray does not accept with "assetbundlePath" yields an empty list
        // rather than null, and the dictionary then comes back empty.
        if (assetBundleVersionListJSON.IsProperArray ("assetbundlePath")) {
            assetBundleVersionList = new response_GET_ASSET_BUNDLE_INFO_ITEM[assetBundleVersionListJSON.Count];
            for (int i = 0; i < assetBundleVersionListJSON.Count; i++) {
                assetBundleVersionList [i] = new response_GET_ASSET_BUNDLE_INFO_ITEM (assetBundleVersionListJSON [i]);
            }
        } else {
            assetBundleVersionList = new response_GET_ASSET_BUNDLE_INFO_ITEM[0];
        }
    }

    public Dictionary<string, AssetBundleVersionInfo> CreateAssetBundleVersionInfoDict()
    {
        Dictionary<string, AssetBundleVersionInfo> dict = new Dictionary<string, AssetBundleVersionInfo>();
        for (int i = 0; i < assetBundleVersionList.Length; i++)
        {
            AssetBundleVersionInfo info = assetBundleVersionList[i].CreateAssetBundleVersionInfo();
            // Dictionary.Add throws ArgumentException when two entries share a FileName, so each
            // assetbundlePath must be unique in the response. A null path throws
            // ArgumentNullException.
            dict.Add(info.FileName, info);
        }
        return dict;
    }
}
