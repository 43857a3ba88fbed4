/*
 * Runs the launch sequence that gives the app a persistent device identity and an authenticated
 * OAuth session. The encrypted uuid in PlayerPrefs decides the branch. If it is missing, a new
 * UUID is generated and authenticated, and only then stored together with the returned userId;
 * otherwise the stored uuid is authenticated again. launchProcess does this as a coroutine and
 * launchProcessVoid as a blocking call, and both throw when authentication fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

/// <summary>
/// 起動時プロセスを制御するスクリプト.
/// </summary>
public class NpLaunchProcess : MonoBehaviour
{
	private const double CURRENT_VERSION = 1.0d;
	
	private double latestVersion;

    public static void launchProcessVoid() {
        NpDebugLogController.Log ("launchProcessVoid");
        string uuid = null;
        // DecryptRJ256 returns string.Empty both when no uuid is stored and when the stored value
        // cannot be decrypted, so either case leads to a new UUID.
        uuid = NpAesController.DecryptRJ256(PlayerPrefs.GetString("uuid"));
        
        // UUID新規生成フェーズ
        if (uuid == string.Empty)
        {
                uuid = NpUUIDController.GenerateUUID ();
                if (NpOAuthController.oauthInitialize (uuid) == false) {
                    throw new Exception ();
                }
                // Storage happens only after authentication succeeds, so a failed first launch
                // leaves nothing stored and the next launch generates another UUID.
                int userId = NpOAuthController.getUserId ();
                //ローカルストレージ生成
                PlayerPrefs.SetString ("uuid", NpAesController.EncryptRJ256 (uuid));
                PlayerPrefs.SetString ("userId", NpAesController.EncryptRJ256 (userId.ToString ()));
                PlayerPrefs.Save ();
        } else {
                NpDebugLogController.Log ("uuid:" + uuid);
                NpDebugLogController.Log ("user_id:" + NpAesController.DecryptRJ256 (PlayerPrefs.GetString ("userId")));

                //OAuth認証
                if (NpOAuthController.oauthInitialize (uuid) == false) {
                        throw new Exception ();
                }
        }
    }

	
	/// <summary>
	/// 起動時のプロセスを実行する
	/// 
	/// </summary>
	/// <returns>
	/// true: プロセスに完了.
	/// </returns>
	public IEnumerator launchProcess() {
		NpDebugLogController.Log("launchProcess() start");

        string uuid = null;

		// AESキー:ローカルストレージを解除			
		uuid = NpAesController.DecryptRJ256(PlayerPrefs.GetString("uuid"));
	
		// UUID新規生成フェーズ
		if(uuid == string.Empty){
            // UUID新規生成
            uuid = NpUUIDController.GenerateUUID();
            NpDebugLogController.Log ("NpUUIDController.GenerateUUID");
			// OAuth認証
			if(!NpOAuthController.isInitialized()) {
				NpDebugLogController.Log ("NpOAuthController.oauthInitializeSC");
				// oauthInitializeSC reports through static state rather than a return value, so
				// only the isInitialized check after it detects a failed login.
				yield return StartCoroutine(NpOAuthController.oauthInitializeSC(uuid));
			}
			NpDebugLogController.Log ("NpOAuthController.oauthInitializeSC finish");

			if(!NpOAuthController.isInitialized()) {
				throw new Exception();
			}
			NpDebugLogController.Log ("NpOAuthController.getUserId");
			int userId = NpOAuthController.getUserId();
			
			//ローカルストレージ生成
			PlayerPrefs.SetString("uuid", NpAesController.EncryptRJ256(uuid));
			// Written after authentication for the same reason as in launchProcessVoid: a failure
			// leaves no uuid behind.
			PlayerPrefs.SetString("userId", NpAesController.EncryptRJ256(userId.ToString()));
			PlayerPrefs.Save();
			
		}else{
			// UUID生成済み（アプデ後起動）
			NpDebugLogController.Log ("uuid:"+uuid);
			NpDebugLogController.Log ("user_id:"+NpAesController.DecryptRJ256(PlayerPrefs.GetString("userId")));
			
			//OAuth認証
			if(!NpOAuthController.isInitialized ()) {
                NpDebugLogController.Log ("NpOAuthController.oauthInitializeSC");
                yield return StartCoroutine(NpOAuthController.oauthInitializeSC(uuid));
            }
            NpDebugLogController.Log ("NpOAuthController.oauthInitializeSC finish");

			if(!NpOAuthController.isInitialized()) {
				throw new Exception();
			}

            NpDebugLogController.Log ("LocalStorage.initialized");
        }

		yield return 1;
		NpDebugLogController.Log("launchProcess() end");
    }
	
    /**
     * クライアント内で保持しているデータを全て削除し初期化する。
     * 
     * 
     * @return IEnumerator
     */
    public IEnumerator clearAllLocalData() {
        // Deleting every key, including uuid and userId, makes the next launchProcess treat the
        // device as new.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        yield return 1;
    }
	
    /**
     * 初回起動時の処理
     * 
     * 
     * @return IEnumerator
     */
    public IEnumerator firstLaunch() {
        yield return 1;
    }

    /**
     * 引き継ぎ時の処理
     * 
     * 
     * @return IEnumerator
     */
    public IEnumerator takeOverData() {
        yield return 1;
    }
}
