/*
 * Manages the app's OAuth 1.0 session. It authenticates a device uuid against the initialize
 * endpoint, keeps the returned token key, secret and user id in static fields, and signs later
 * requests with them. Initialization runs either as a coroutine (oauthInitializeSC) or as a
 * blocking call (oauthInitialize); both reset the error state, post x_uuid with a consumer-only
 * signature, and set initialized from whether the response carried x_user_id. Only after that do
 * the header builders and WWW helpers work, since they throw while initialized is false. The
 * helpers differ in how the body is built and which values enter the signature.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Collections.Specialized;
using System.Text;

using UnityEngine;
using OAuth;
using JsonFx.Json;


/// <summary>
/// OAuth Controller
/// </summary>
public class NpOAuthController {

	public enum OAUTH_ERROR_CODE: int {
		OAUTH_ERROR_CODE_NONE = 0, //!< OAUTH_ERROR_CODE_NONE.
		OAUTH_ERROR_CODE_CONNECT, //!< OAUTH_ERROR_CODE_CONNECT.
		OAUTH_ERROR_CODE_AUTHENTICATION //!< OAUTH_ERROR_CODE_AUTHENTICATION.
	};

	/// <summary>
	/// Set only by a successful initialization and cleared by clearInitialized or a failed attempt;
	/// every signed-request helper requires it.
	/// </summary>
	private static bool initialized;

	private static bool initializedErr;
	private static int initializedErrCode = 0;
	private static string initializedErrMsg = string.Empty;

	/// <summary>
	/// Token credentials from the last initialize response, used to sign every later request.
	/// </summary>
	private static string tokenKey;
	private static string tokenSecret;
	/// <summary>
	/// -1 marks a response without x_user_id, and that is what makes initialization fail.
	/// </summary>
	private static int userId;
	/// <summary>
	/// uuid holds the x_uuid returned by the server, while guid and countryCode hold device values;
	/// each is sent as a header only when it is non-empty.
	/// </summary>
	private static string uuid;
	private static string guid;
	private static string countryCode;

	private static bool isFinishOAuth;

	/// <summary>
	/// Signs with consumer credentials only, without a token, and puts x_uuid into the signed
	/// parameters to match the form field that the callers post.
	/// </summary>
	private static string genereateOAuthInitialRequestHeaderString(string uuid){
		NameValueCollection values = new NameValueCollection();
		values.Add("x_uuid", uuid);
		OAuthRequest oauth = new OAuthRequest {
			Method = "POST",
			ConsumerKey = NpAddrController.COUNSUMER_KEY,
			ConsumerSecret = NpAddrController.COUNSUMER_SECRET,
			
			RequestUrl = string.Format(NpAddrController.OAUTH_INITIALIZE_API_URL, "request_token")
		};

		string generatedHeader = oauth.GetAuthorizationHeader(values);
		//debug
		NpDebugLogController.Log("generatedHeader created");

		return generatedHeader;

	}
	
	/// <summary>
	/// Builds an OAuth Authorization value for an authenticated request, and throws unless
	/// initialization has succeeded. Query-string pairs in url are always signed: for example,
	/// ...?a=1&amp;b=2 signs a=1 and b=2. For any method other than GET, the parameters dictionary
	/// is signed too, with keys and values escaped by Uri.EscapeUriString. The method string only
	/// selects GET; every other value is signed as POST.
	/// </summary>
	public static string genereateOAuthRequestHeaderString(string requestMethod, string url, Dictionary<string,object> parameters = null){
		if (initialized == false) {
			throw new Exception ();
		}
		string generatedHeader = null;
		if(requestMethod == "GET"){
			
			WebParameterCollection values = new WebParameterCollection();
			int queryStringStartIndex = url.IndexOf('?');

			if(queryStringStartIndex == -1){
			} else {
				string paramsString = url.Substring(queryStringStartIndex + 1);
				string[] pairs = paramsString.Split('&');
				foreach (string pair in pairs) {
					string[] kv = pair.Split('=');
					values.Add(kv[0], kv[1]);
				}
			}
			// RequestUrl is url run through string.Format, so a {0} in it would become
			// request_token. The token pair from initialization completes the signature.
			OAuthRequest oauth = new OAuthRequest {
				Method = "GET",
				ConsumerKey = NpAddrController.COUNSUMER_KEY,
				ConsumerSecret = NpAddrController.COUNSUMER_SECRET,
				RequestUrl = string.Format(url, "request_token"),
				Token = tokenKey,
				TokenSecret = tokenSecret,
			};
			generatedHeader = oauth.GetAuthorizationHeader(values);
			
		} else {
			WebParameterCollection values = new WebParameterCollection();
			
			int queryStringStartIndex = url.IndexOf('?');
			if(queryStringStartIndex == -1){
			} else {
				string paramsString = url.Substring(queryStringStartIndex + 1);
				string[] pairs = paramsString.Split('&');
				foreach (string pair in pairs) {
					string[] kv = pair.Split('=');
					values.Add(kv[0], kv[1]);
				}
			}
			if(parameters != null){
				foreach (KeyValuePair<string,object> pair in parameters) {
					// Each value is turned into text with ToString and escaped before it is
					// signed.
					values.Add(Uri.EscapeUriString(pair.Key), Uri.EscapeUriString(pair.Value.ToString()));
				}
			}
			OAuthRequest oauth = new OAuthRequest {
				Method = "POST",
				ConsumerKey = NpAddrController.COUNSUMER_KEY,
				ConsumerSecret = NpAddrController.COUNSUMER_SECRET,
				RequestUrl = string.Format(url, "request_token"),
				Token = tokenKey,
				TokenSecret = tokenSecret,
			};
			generatedHeader = oauth.GetAuthorizationHeader(values);
		}

		return generatedHeader;
	}
	
	/// <summary>
	/// Wraps the signature in the header set that every API call sends: Authorization and X-AppVer
	/// always, plus x-guid, x-uuid and country_code when those fields are non-empty.
	/// </summary>
	public static Hashtable genereateOAuthRequestHeader(string requestMethod, string url, Dictionary<string,object> parameters = null){
		string generatedHeader = NpOAuthController.genereateOAuthRequestHeaderString(requestMethod, url, parameters);
		
		Hashtable ht = new Hashtable ();
		ht ["Authorization"] = generatedHeader;
		ht ["X-AppVer"] = NpDeviceInfoController.GetAppVersion ();
		if (guid != null && guid.Length != 0) {
			ht ["x-guid"] = guid;
		}
		
		if (uuid != null && uuid.Length != 0) {
			ht ["x-uuid"] = uuid;
		}
		
		if (countryCode != null && countryCode.Length != 0) {
			ht ["country_code"] = countryCode;
		}

		return ht;
	}

	/// <summary>
	/// Parses an initialize response the same way the initialize methods do, resetting missing
	/// fields to empty or -1. It only raises isFinishOAuth and leaves initialized unchanged, and
	/// invalid JSON throws to the caller because nothing here catches it.
	/// </summary>
	public static void OAuthInitializeCallback(string response){
		Dictionary<string, object> ret = JsonReader.Deserialize<Dictionary<string, object>>(response);
		tokenKey = string.Empty;
		tokenSecret = string.Empty;
		userId = -1;
		uuid = string.Empty;		
		object transferObject;
		if (ret.TryGetValue("token_key", out transferObject))
		{
			tokenKey = Convert.ToString(transferObject);
		}
		
		if (ret.TryGetValue("token_secret", out transferObject))
		{
			tokenSecret = Convert.ToString(transferObject);
		}
		
		if (ret.TryGetValue("x_user_id", out transferObject))
		{
			userId = Convert.ToInt32(transferObject);
		}
		
		if (ret.TryGetValue("x_uuid", out transferObject))
		{
			uuid = Convert.ToString(transferObject);
		}
		
		isFinishOAuth = true;
	}
	
	/// <summary>
	/// Determines whether this instance is initialized.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is initialized; otherwise, <c>false</c>.
	/// </returns>
	public static bool isInitialized() {
		return  initialized;
	}
	
	/// <summary>
	/// Determines whether this instance is initialized err.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is initialized err; otherwise, <c>false</c>.
	/// </returns>
	public static bool isInitializedErr() {
		return initializedErr;
	}

	/// <summary>
	/// Gets the initialized err code.
	/// </summary>
	/// <returns>
	/// The initialized err code.
	/// </returns>
	public static int getInitializedErrCode() {
		return initializedErrCode;
	}

	/// <summary>
	/// Gets the initialized err message.
	/// </summary>
	/// <returns>
	/// The initialized err message.
	/// </returns>
	public static string getInitializedErrMsg() {
		return initializedErrMsg;
	}

	/// <summary>
	/// Clears the initialized.
	/// </summary>
	public static void clearInitialized() {
		// Only the flag is reset. Tokens and userId stay, but the signing helpers refuse to run,
		// and oauthInitialize no longer returns early, until a new initialization succeeds.
		NpOAuthController.initialized = false;
	}

    /// <summary>
    /// OAuth initialize function.
    /// </summary>
    /// <param name="uuid">Application UUID.</param>
    /// <returns></returns>
    public static IEnumerator oauthInitializeSC(string uuid) {
		// Error state is reset first, so a caller sees only this attempt's outcome.
		initializedErr = false;
		initializedErrCode = 0;
		initializedErrMsg = string.Empty;
		
		guid = NpDeviceInfoController.GetGuid();
        countryCode = NpDeviceInfoController.GetLocaleCountryCode();

		string authHeader = genereateOAuthInitialRequestHeaderString(uuid);
		WWWForm form = new WWWForm();
		form.AddField("x_uuid", uuid);
        // Body and headers come from one WWWForm, so the body carries the x_uuid the signature
        // expects; the auth and app headers are added to the form's own header table.
        Hashtable headers = form.headers;
        byte[] rawData = form.data;
        
        headers["Authorization"] = authHeader;
        headers["X-AppVer"] = NpDeviceInfoController.GetAppVersion();
		if (guid != null && guid.Length != 0) {
			headers["x-guid"]=guid;
		}
		if (countryCode != null && countryCode.Length != 0) {
			headers["country_code"]=countryCode;
		}
		// Unlike oauthInitialize, this path also sends the request uuid as an x-uuid header.
		headers ["x-uuid"] = uuid;

		NpWWWPlus www = new NpWWWPlus (NpAddrController.OAUTH_INITIALIZE_API_URL, rawData, headers);
		
		// The request runs as a coroutine on the shared NpLaunchProcess component from
		// NpComponentManager, which is created if it is missing.
		NpLaunchProcess launchProcess = NpComponentManager.GetComponent<NpLaunchProcess>();
		yield return launchProcess.StartCoroutine(www.send());

        if (www.error == null) {
            string response = www.text;
            NpDebugLogController.Log("done! with no error");

            try {
			    Dictionary<string, object> ret  = JsonReader.Deserialize<Dictionary<string, object>>(response);
			    tokenKey = string.Empty;
			    tokenSecret = string.Empty;
			    userId = -1;
			    // Here uuid is the parameter, which shadows the static field. The field is written
			    // only through NpOAuthController.uuid below, so it keeps its old value when x_uuid
			    // is absent.
			    uuid = string.Empty;
			    
				object operation;
				if (ret.TryGetValue("token_key", out operation)) {
				  tokenKey = Convert.ToString(operation);
				}

				if (ret.TryGetValue("token_secret", out operation)) {
				  tokenSecret = Convert.ToString(operation);
				}

				if (ret.TryGetValue("x_user_id", out operation)) {
				  userId = Convert.ToInt32(operation);
				}

				if (ret.TryGetValue("x_uuid", out operation)) {
				  NpOAuthController.uuid = Convert.ToString(operation);
				}
				// Success depends only on x_user_id: a response with tokens but no user id still
				// fails with "no user_id".
				if (userId != -1) {
				    initialized = true;
				    initializedErr = false;
				    initializedErrCode = (int)OAUTH_ERROR_CODE.OAUTH_ERROR_CODE_AUTHENTICATION;
				    initializedErrMsg = string.Empty;
				}else{
				    initialized = false;
				    initializedErr = true;
				    initializedErrCode = (int)OAUTH_ERROR_CODE.OAUTH_ERROR_CODE_AUTHENTICATION;
				    initializedErrMsg = "no user_id";
				}
			} catch(Exception ex){
				// Malformed JSON or a non-numeric x_user_id ends up here and is reported with the
				// exception's message.
				initialized = false;
			    initializedErr = true;
			    initializedErrCode = (int)OAUTH_ERROR_CODE.OAUTH_ERROR_CODE_AUTHENTICATION;
			    initializedErrMsg = ex.Message;
			}
        } else {
            NpDebugLogController.Log("done! with error " + www.error);
			initialized = false;
			initializedErr = true;
			initializedErrCode = (int)OAUTH_ERROR_CODE.OAUTH_ERROR_CODE_CONNECT;
			initializedErrMsg = www.error;
        }
    }

    /// <summary>
    /// OAuth initialize function.
    /// </summary>
    /// <param name="uuid">Application UUID.</param>
    /// <returns></returns>
    public static bool oauthInitialize(string uuid) {
		// Blocking variant: it returns true at once when already initialized, and otherwise
		// performs the same request and parsing as oauthInitializeSC and returns the resulting
		// initialized flag.
		if(initialized == true){
		    return true;
		}
		initializedErr = false;
		initializedErrCode = (int)OAUTH_ERROR_CODE.OAUTH_ERROR_CODE_NONE;
		initializedErrMsg = string.Empty;
		
		guid = NpDeviceInfoController.GetGuid();
        countryCode = NpDeviceInfoController.GetLocaleCountryCode();

		string authHeader = genereateOAuthInitialRequestHeaderString(uuid);
		WWWForm form = new WWWForm();
		form.AddField("x_uuid", uuid);
        Hashtable headers = form.headers;
        byte[] rawData = form.data;
        
        headers["Authorization"] = authHeader;
        headers["X-AppVer"] = NpDeviceInfoController.GetAppVersion();
		if (guid != null && guid.Length != 0) {
			headers["x-guid"]=guid;
		}
		if (countryCode != null && countryCode.Length != 0) {
			headers["country_code"]=countryCode;
		}

		// The empty loop after this spins until isDone, blocking the calling thread for the whole
		// request.
		WWW www = new WWW(NpAddrController.OAUTH_INITIALIZE_API_URL, rawData, headers);

		while (!www.isDone); // wait for url response

        if (www.error == null) {
            string response = www.text;
            NpDebugLogController.Log("done! with no error");

            try {
			    Dictionary<string, object> ret  = JsonReader.Deserialize<Dictionary<string, object>>(response);
			    tokenKey = string.Empty;
			    tokenSecret = string.Empty;
			    userId = -1;
			    // As in oauthInitializeSC, this clears the parameter, not the static uuid field.
			    uuid = string.Empty;
			    
				object operation;
				if (ret.TryGetValue("token_key", out operation)) {
				  tokenKey = Convert.ToString(operation);
				}

				if (ret.TryGetValue("token_secret", out operation)) {
				  tokenSecret = Convert.ToString(operation);
				}

				if (ret.TryGetValue("x_user_id", out operation)) {
				  userId = Convert.ToInt32(operation);
				}

				if (ret.TryGetValue("x_uuid", out operation)) {
				  NpOAuthController.uuid = Convert.ToString(operation);
				}
				if (userId != -1) {
				    initialized = true;
				    initializedErr = false;
				    initializedErrCode = (int)OAUTH_ERROR_CODE.OAUTH_ERROR_CODE_AUTHENTICATION;
				    initializedErrMsg = string.Empty;
				}else{
				    initialized = false;
				    initializedErr = true;
				    initializedErrCode = (int)OAUTH_ERROR_CODE.OAUTH_ERROR_CODE_AUTHENTICATION;
				    initializedErrMsg = "no user_id";
				}
			} catch(Exception ex){
				initialized = false;
			    initializedErr = true;
			    initializedErrCode = (int)OAUTH_ERROR_CODE.OAUTH_ERROR_CODE_AUTHENTICATION;
			    initializedErrMsg = ex.Message;
			}
        } else {
            NpDebugLogController.Log("done! with error " + www.error);
			initialized = false;
			initializedErr = true;
			initializedErrCode = (int)OAUTH_ERROR_CODE.OAUTH_ERROR_CODE_CONNECT;
			initializedErrMsg = www.error;
        }
        
        return initialized;
    }
	
	/// <summary>
	/// Gets the user identifier.
	/// </summary>
	/// <returns>
	/// The user identifier.
	/// </returns>
	public static int getUserId() {
		// Returns -1 after a response without x_user_id, and 0 before any response has been
		// parsed.
		return userId;
	}
								
	/// <summary>
	/// Gets the uuid.
	/// </summary>
	/// <returns>
	/// The uuid.
	/// </returns>
	public static string getUuid() {
		return uuid;
	}
		
	/// <summary>
	/// Gets the guid.
	/// </summary>
	/// <returns>
	/// The guid.
	/// </returns>
	public static string getGuid() {
		return guid;
	}
		
	/// <summary>
	/// Gets the country code.
	/// </summary>
	/// <returns>
	/// The country code.
	/// </returns>
	public static string getCountryCode() {
		return countryCode;
	}


	/// <summary>
	/// OAuthを用いた通信処理(POST)。
	/// </summary>
	/// <returns>
	/// The throug auth.
	/// </returns>
	/// <param name='url'>
	/// URL.
	/// </param>
	/// <param name='postData'>
	/// Post data.
	/// </param>
	public static WWW WWWthroughOAuth(string url, Dictionary<string,object> postData = null){
		// post body
		byte[] urlEncodedBytes = null;
		
		// A null or empty body is replaced by a new dictionary with a single dummy=Dummy field,
		// leaving the caller's dictionary untouched; that field is then signed as well.
		if (postData == null || postData.Count == 0) {
			postData = new Dictionary<string, object>();
			postData["dummy"]="Dummy";
		}
		
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string, object> pair in postData) {
            form.AddField(pair.Key, Convert.ToString(pair.Value));
        }
		urlEncodedBytes = form.data;
		
		// The same dictionary feeds both the form body and the signature.
		WWW www = new WWW(url, urlEncodedBytes, NpOAuthController.genereateOAuthRequestHeader("POST", url, postData)); // with POST
		return www;
	}

	/// <summary>
	/// OAuthを用いた通信処理(GET)。<br></br>
	/// 両方対応しているように見えて、GETにしか対応していない。
	/// </summary>
	/// <returns>
	/// The throug auth.
	/// </returns>
	/// <param name='url'>
	/// URL.
	/// </param>
	public static NpWWWPlus WWWPlusThroughOAuth(string url){
		// Signs as GET, using only the query string of url.
		NpWWWPlus npWWW = new NpWWWPlus (url, NpOAuthController.genereateOAuthRequestHeader("GET", url));
		return npWWW;
	}

	/// <summary>
	/// OAuthを用いた通信処理(POST)。
	/// </summary>
	/// <returns>
	/// The throug auth.
	/// </returns>
	/// <param name='url'>
	/// URL.
	/// </param>
	/// <param name='postData'>
	/// Post data.
	/// </param>
	public static NpWWWPlus WWWPlusThroughOAuth(string url, Dictionary<string,object> postData){
		// Empty data throws here, whereas WWWthroughOAuth substitutes a dummy field instead.
		if (postData == null || postData.Count == 0) {
			throw new Exception("OAuth on POST and empty post data is unsupported.");
		}
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string,object> pair in postData) {
			// Int32 values use the integer AddField overload, and everything else is converted
			// with Convert.ToString.
			if(pair.Value.GetType().ToString() == "System.Int32"){
				form.AddField(pair.Key, (int)pair.Value);
			}else{
				form.AddField(pair.Key, Convert.ToString(pair.Value));
			}
		}
		NpWWWPlus npWWW = new NpWWWPlus (url, form, NpOAuthController.genereateOAuthRequestHeader("POST", url, postData));
		return npWWW;
	}

	/// <summary>
	/// OAuthを用いた通信処理(POST)。<br></br>
	/// body_hash対応。
	/// </summary>
	/// <returns>
	/// The throug auth.
	/// </returns>
	/// <param name='url'>
	/// URL.
	/// </param>
	/// <param name='postBodyStr'>
	/// Post body.
	/// </param>
	public static NpWWWPlus WWWPlusThroughOAuth(string url, string postBodyStr){
		if (postBodyStr == null || postBodyStr.Length == 0) {
			throw new Exception("OAuth with empty post data is unsupported.");
		}
		// The string body is sent as UTF-8 bytes and signed through its body hash.
		return WWWPlusThroughOAuth(url, Encoding.UTF8.GetBytes(postBodyStr));
	}

	/// <summary>
	/// OAuthを用いた通信処理(POST)。<br></br>
	/// body_hash対応。
	/// </summary>
	/// <returns>
	/// The throug auth.
	/// </returns>
	/// <param name='url'>
	/// URL.
	/// </param>
	/// <param name='bytes'>
	/// Post body.
	/// </param>
	public static NpWWWPlus WWWPlusThroughOAuth(string url, byte[] bytes){
		if (bytes == null || bytes.Length == 0) {
			throw new Exception("OAuth with empty post data is unsupported.");
		}
		
		// A raw body does not enter the signature as form parameters, so its SHA-1 digest is
		// signed as oauth_body_hash instead. The 20 digest bytes become 28 Base64 characters.
		SHA1 sha1 = SHA1.Create();
		string computed = Convert.ToBase64String(sha1.ComputeHash(bytes));

		
		Dictionary<string,object> parameters = new Dictionary<string, object>();
		parameters.Add("oauth_body_hash", Uri.EscapeUriString(computed));

		NpWWWPlus npWWW = new NpWWWPlus (url, bytes, NpOAuthController.genereateOAuthRequestHeader("POST", url, parameters));;
		return npWWW;
	}
	
	/// <summary>
	/// OAuthを用いた通信処理(POST)。<br></br>
	/// ファイル送信はmultipart/form-data固定であるため、Content-Typeが「multipart/form-data」以外のものを指定すると例外を送出する。
	/// </summary>
	/// <returns>
	/// The throug auth.
	/// </returns>
	/// <param name='url'>
	/// URL.
	/// </param>
	/// <param name='form'>
	/// Form.
	/// </param>
	public static NpWWWPlus WWWPlusThroughOAuth(string url, WWWForm form){
		// Any other content type throws. With this overload the form fields stay out of the
		// signature, and only url's query string is signed.
		string contentType = form.headers["Content-Type"].ToString();

		if (!contentType.StartsWith("multipart/form-data")) {
			throw new Exception("WWWPlusThroughOAuth(string url, WWWForm form) can be used on multipart/form-data only.");
		}

		NpWWWPlus npWWW = new NpWWWPlus (url, form, NpOAuthController.genereateOAuthRequestHeader("POST", url));
		return npWWW;
	}
}
