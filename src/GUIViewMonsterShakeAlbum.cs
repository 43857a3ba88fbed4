/*
 * Shows the monster shake album as a dialog. ShowGUI loads the album list panel and its parts
 * prefab, registers the panel in multilistViewObject slot 0, fills it from the shake album data
 * held by masterDataManager and starts the open animation. The panel is hidden before the close
 * animation and reactivated in FinishShow, which also clears the stage transition flag.
 */
using UnityEngine;
using System;

public class GUIViewMonsterShakeAlbum : GUICommonMultiViewAppend
{
	public static GUIViewMonsterShakeAlbum instance;

	/// <summary>
	/// Static, so it is shared across instances and reassigned by each SetCommonUI and cbSuccess
	/// call.
	/// </summary>
	[SerializeField]
	private static ShakeMonsterAlbumSelectListPanelDialog shakeMonsterAlbumPanel;

	GameObject SelectedObject = null;

	private bool bDisableButton = false;

	// 起動
	protected override void Awake()
	{
		// インスタンスにデータ設定
		instance = this;

		// リストビュー作成
		base.Awake();

		// 見えないところに配置
		transform.position = new Vector3(0.0f, 0.0f, -200.0f);
		// 最初は小さい状態にしておき、ダイアログを表示するときに拡大
		transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// Gives slot 0's panel the child named "ShakeMonsterAlbum" from parts as its selectParts; does
	/// nothing if no child has that name.
	/// </summary>
	void SetParts(GameObject parts)
	{
		foreach (Transform child in parts.transform)
		{
			if(child.gameObject.name == "ShakeMonsterAlbum")
			{
				multilistViewObject[0].GetComponent<ShakeMonsterAlbumSelectListPanelDialog>().selectParts = child.gameObject;
			}
		}
	}

	void SetCommonUI()
	{
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		// 共通リストパーツ読み込み
		GameObject listPanelPrefab = GUIManager.LoadCommonGUI("Shake/ShakeMonsterAlbumSelectListPanel", this.gameObject);
		GameObject partsObj = GUIManager.LoadCommonGUI("Shake/GUIListPartsShakeMonsterAlbum", this.gameObject);

		shakeMonsterAlbumPanel = listPanelPrefab.GetComponent<ShakeMonsterAlbumSelectListPanelDialog>();
		shakeMonsterAlbumPanel.SetParentListView2( this.gameObject );

		foreach (Transform child in partsObj.transform)
		{
			if(child.gameObject.name == "ShakeMonsterAlbum")
			{
				listPanelPrefab.GetComponent<ShakeMonsterAlbumSelectListPanelDialog>().selectParts = child.gameObject;
			}
		}
		// The parts prefab here only supplies selectParts, so it is hidden once the lookup is
		// done.
		partsObj.SetActive(false);

		// リストビューにプレハブを登録
		multilistViewObject[0] = listPanelPrefab;
		cbSuccess();
	}

	void cbSuccess()
	{		
		if (multilistViewObject != null)
			foreach (GameObject listViewObj in multilistViewObject)
			{
				print( "listViewObj : " + listViewObj );
				// Each matching panel is rebuilt from the album data with initLocation set;
				// ShowDialog then runs even if no panel matched.
				if (listViewObj.name.EndsWith("Panel"))
				{
					// モンスターリストの場合は再度モンスターを設定
					shakeMonsterAlbumPanel = listViewObj.GetComponent<ShakeMonsterAlbumSelectListPanelDialog>();
					if( shakeMonsterAlbumPanel != null )
					{
						shakeMonsterAlbumPanel.initLocation = true;
						shakeMonsterAlbumPanel.AllBuild( masterDataManager.Instance.shakeData.shakeMonsterAlbumData );
					}
				}
			}
		
		ShowDialog();
	}



	// ---------------------------------------------------------------
	// 表示、非表示


	// 表示
	public override void ShowGUI()
	{
		base.ShowGUI();

		// 共通のリストパーツを登録
		SetCommonUI();
	}

	// 非表示
	public override void HideGUI()
	{
		base.HideGUI();
	}

	// 戻るボタンを押したときの処理
	public void PushCloseButton()
	{
		//閉じるアニメーション前に非アクティブにして
		//アニメーションを確実に動かす様にする
		if(shakeMonsterAlbumPanel != null)
		{
			shakeMonsterAlbumPanel.gameObject.SetActive(false);
		}
		HideDialog(0);
	}









	public void FinishShow()
	{
		//表示
		GUIScreenStageCommon.isInTransition = false;
		// Reactivates the panel that PushCloseButton or the close path deactivated.
		shakeMonsterAlbumPanel.gameObject.SetActive(true);
	}
	public void FinishHide()
	{
		this.CloseView();
	}
}
