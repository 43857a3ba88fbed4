/*
 * Asks Android through JNI for the app's OBB folder and builds the main expansion file path from
 * the package name and version code. GetMainOBBPath takes GetExpansionFilePath's result, so a null
 * from unavailable storage passes straight through. The static fields are overwritten on every
 * call and carry nothing from one call to the next.
 */
using UnityEngine;

/// <summary>
/// Google Play 拡張ファイル(OBB)のパスを扱うクラス
/// </summary>
public class NpGooglePlayDownloader
{
	private static AndroidJavaClass environment;
	private static AndroidJavaClass player;
	private static AndroidJavaObject currentActivity;

	/// <summary>
	/// 拡張ファイルの置き場所 (外部ストレージの Android/obb/パッケージ名)
	/// </summary>
	/// <returns>
	/// フォルダパス。外部ストレージが使えなければ null
	/// </returns>
	public static string GetExpansionFilePath()
	{
		environment = new AndroidJavaClass("android.os.Environment");
		// Any storage state other than mounted, including read-only, counts as unavailable.
		if (environment.CallStatic<string>("getExternalStorageState") != "mounted") {
			return null;
		}
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject obbDir = currentActivity.Call<AndroidJavaObject>("getObbDir");
		return obbDir.Call<string>("getPath");
	}

	/// <summary>
	/// メイン拡張ファイルのパス (main.バージョンコード.パッケージ名.obb)
	/// <para>ファイルがまだ無くても、置くべきパスを返す</para>
	/// </summary>
	/// <param name='expansionFilePath'>
	/// GetExpansionFilePath() のフォルダパス
	/// </param>
	/// <returns>
	/// ファイルパス。フォルダパスが null なら null
	/// </returns>
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null) {
			return null;
		}
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		string packageName = currentActivity.Call<string>("getPackageName");
		AndroidJavaObject packageInfo = currentActivity.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
		// Read from the PackageInfo field of the running package, queried with no extra flags.
		int versionCode = packageInfo.Get<int>("versionCode");
		// For example folder /x, version 5 and package a.b give /x/main.5.a.b.obb.
		return string.Format("{0}/main.{1}.{2}.obb", expansionFilePath, versionCode, packageName);
	}
}
