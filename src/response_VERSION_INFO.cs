/*
 * Holds one version record from the server as four integers, read straight from the JSON with no
 * null or field-presence check.
 */
using UnityEngine;

/// <summary>
/// バージョン情報
/// </summary>
public class response_VERSION_INFO : responseBase {
	public int versionManagerId	;
	public int versionManagerType;
	public int osType			;
	public int version			;

	public response_VERSION_INFO(JSONObject json) {
		this.versionManagerId    = json.GetInt("versionManagerId");
		this.versionManagerType  = json.GetInt("versionManagerType");
		this.osType              = json.GetInt("osType");
		this.version             = json.GetInt("version");
	}
}
