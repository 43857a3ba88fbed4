using UnityEngine;
using System;
using System.IO;

public class ObbSetupScene : StateContextBase<ObbSetupScene, ObbSetupScene.IdleState>
{
	[SerializeField]
	private string _NextScene = "MEMain";

	private string error_message_ = string.Empty;

	/// <summary>
	/// 準備完了
	/// </summary>
	private void OnObbSetuped()
	{
		Debug.Log ("OnObbSetuped " );


		SetState<LoadState>();
	}

	/// <summary>
	/// エラー
	/// </summary>
	public class ErrorState : StateBase<ObbSetupScene>
	{
		public override void OnEnter()
		{
			Debug.LogError(Owner.error_message_);
		}
	}

	/// <summary>
	/// OBB検索状態
	/// </summary>
	public class IdleState : StateBase<ObbSetupScene>
	{

		/// <summary>
		/// OBB検索
		/// </summary>
		public override void OnEnter()
		{
#if !UNITY_EDITOR
			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{
				// ハンドラの作成
				AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
				
				currentActivity.Call("startDownloadObb", new object[]{"http://cdn.game-assets.example/"});
			}
#endif
		}
	}
	

	/// <summary>
	/// OBBロード状態
	/// </summary>
	public class LoadState : StateBase<ObbSetupScene>
	{
		private WWW loader_;

		public override void OnEnter()
		{
			// OBBファイルのファイルパスを設定する
			string expPath = NpGooglePlayDownloader.GetExpansionFilePath();
			string mainPath = NpGooglePlayDownloader.GetMainOBBPath(expPath);
			Debug.Log ("Obb path :" + mainPath);

			if (mainPath == null)
			{
				Owner.error_message_ = "OBB パスを正しく取得できませんでした";
				Owner.SetState<ErrorState>();
				return;
			}

			var fileInfo = new System.IO.FileInfo(mainPath);
			Debug.Log("Obb file size :"+fileInfo.Length);
			if (0 == fileInfo.Length)
			{
				Debug.Log("Obb file size is 0");
				Owner.SetState<IdleState>();
				return;
			}

			// ファイル先を設定する
			Debug.Log("Obb path :"+mainPath);             
			Debug.Log(String.Format("OBB Path [file://{0}]", mainPath));
			loader_ = WWW.LoadFromCacheOrDownload("file://" + mainPath, 0);
		}

		public override void OnUpdate()
		{
			// ロード中
			if (!loader_.isDone)
			{
				return;
			}

			// ロードできない
			if (loader_.error != null)
			{
				Owner.error_message_ = loader_.error;
				Owner.SetState<ErrorState>();
				return;
			}

			// ロード完了
			Owner.SetState<SceneTransState>();
		}

		public override void OnExit()
		{
		}
	}

	/// <summary>
	/// シーン遷移
	/// </summary>
	public class SceneTransState : StateBase<ObbSetupScene>
	{
		public override void OnEnter() 
		{
			Application.LoadLevel(Owner._NextScene);
		}
	}
}
