/*
 * Forwards leaderboard and achievement requests to methods on the current Android activity.
 * InitLeaderboard must run first, because it is the only method that sets currentActivity. Every
 * other call uses that field, so calling one earlier throws a NullReferenceException.
 */
using UnityEngine;

public class NpLeaderBoardController {
	
	static AndroidJavaObject currentActivity;
	static AndroidJavaClass player;
	
	
	// App 起動時に LeaderBoard を初期化
	public static void InitLeaderboard()
	{
		player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call ("signIn");
	}
	
	// App 終了時に LeaderBoard を破棄
	public static void DestroyLeaderboard()
	{
	}
	
	// google play　から戻ってきた時のコールバック
	public static void GetAuthenticateLocalPlayer()
	{
		
		// Sign-in is repeated on the activity that InitLeaderboard saved.
		currentActivity.Call ("signIn");
		
	}

	// LeaderBoard を表示
	public static void ShowLeaderboard( )
	{
		currentActivity.Call ("showLeaderboards");
	}
	
	public static void ShowLeaderboardOptions(string category, int timeScope)
	{
	}

	// LeaderBoard へスコア送信
	public static void ReportScore( long score, string leaderboardId )
	{
		
		// The Java method takes the leaderboard ID before the score, the reverse of this method's
		// parameter order.
		currentActivity.Call ("submitScore",leaderboardId,score);
		
	}

	// アチーブメントを表示
	public static void ShowAchivement()
	{
		currentActivity.Call ("showAchievements");
	}

	public static void ResetAchievements()
	{
	}
	
	// アチーブメントの到達率を送信
	public static void AddPoint(string achivementIdentifier, float percent, bool showBanner)
	{
		// The cast truncates toward zero, so 42.9 is sent as 42.
		currentActivity.Call ("incrementAchievement",achivementIdentifier,(int)percent);
	}

	// アチーブメントをアンロック
	public static void UnLockAchievement(string achivementIdentifier)
	{
		currentActivity.Call ("unlockAchievement", achivementIdentifier);

	}

	// サインアウト
	public static void signOut()
	{
			
		currentActivity.Call ("signOut");

	}

	public static void ShowLeaderboardFromId(string leaderboardId)
	{
		currentActivity.Call ("showLeaderBoardsFromId",leaderboardId);	
	}

	public static string LoadAllLeaderboardMetadata(){
		string list = string.Empty;
		// The Java side returns a single string, which is logged and returned unchanged.
		list = currentActivity.Call<string>("loadAllLeaderboardMetadata");
		
		NpDebugLogController.Log(list);
		return list;
	}
	
	public static string LoadAllAchievementMetadata(){
		string list = string.Empty;
		list = currentActivity.Call<string>("loadAllAchievementMetadata");
		
		NpDebugLogController.Log(list);
		return list;
	}

	
	public static void AddPointAchivementList(string achivementIdentifier, float percent, bool showBanner)
	{
	}
	
	public static void SendAchivementlist()
	{
	}
	
}
