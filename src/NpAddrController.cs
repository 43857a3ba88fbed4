/// <summary>
/// Node JSのアドレス管理クラス
/// </summary>

public class NpAddrController {
	public const string OBB_ROOT_URL = "http://cdn.game.example/";
	public const string API_ROOT_URL = "http://api.game.example/";
	public const string RES_ROOT_URL = "http://api.game.example/res/";
	public const string WEBSOCKET_OAUTH_URL = "http://api.game.example/socket/Index";
	/// <summary>
	/// GetWebSocketUrl only prefixes a root URL, so the {0} after me= is still there for the caller
	/// to format.
	/// </summary>
	public const string WEBSOCKET_POST_URL = "venus4.0_websocket-1.0-SNAPSHOT/online?me={0}&projectid=develop.gsmonsteregg&oauth=true";
	
	public const string OFFICIAL_SITE_URL = "http://www.game.example";
	
	/// <summary>
	/// NpOAuthController puts these consumer credentials into every OAuthRequest it signs, both
	/// with and without a token.
	/// </summary>
	public const string COUNSUMER_KEY = "YOUR_CONSUMER_KEY";
	public const string COUNSUMER_SECRET = "YOUR_CONSUMER_SECRET";
	
	/// <summary>
	/// NpAesController turns the key and IV into UTF-8 bytes for a 256-bit key and a 256-bit block,
	/// so each must encode to exactly 32 bytes.
	/// </summary>
	public const string AES_KEY = "YOUR_AES_KEY_32_CHARACTERS_HERE!";
	public const string AES_IV = "YOUR_AES_IV_32_CHARACTERS_HERE!!";	
	
	public const string OAUTH_INITIALIZE_API_URL = "http://api.game.example/appApi/AuthUserByUuid";
	
	
	public const string PURCHASE_API_URL = "http://api.game.example/app/ActiveController";

    public const string TEST_API_URL = "http://api.game.example/Test/Test";

    public const string PURCHASE_API_IA_DEBUG = "false";
	public const string PURCHASE_API_ACTIVITYID = "060103";
	
	public const string PUSH_API_ACTIVITYID = "000201";
	public const string PUSH_API_SENDERID = "YOUR_GCM_SENDER_ID"; // GCM
	
	/// <summary>
	/// Starts with '&amp;', so it forms a valid query only when it is appended after other
	/// parameters.
	/// </summary>
	public const string REQUIRED_PARAMS = "&disabledVC=1";
	
	public static string GetWebSocketUrl(string rootUrl){
		return rootUrl + WEBSOCKET_POST_URL;
	}
}
